/*
 * Maintains a person tree with sections for names, birthdays, star signs, locations, families and
 * last names, and keeps each section in step with person, address, birthday and relationship
 * changes. The public add, assign and remove methods all go through the base class's AddNodeInfo,
 * passing a flag that is true on the adding paths and false on the removing paths. The birthday
 * register and the birthday and address hierarchies hold the data needed to find or rebuild those
 * nodes. Address assignment runs inside a LocationSearch context so that OnNodeChanged can tag the
 * new nodes. Static Person relationship events drive family membership through FamilyBuilder, and
 * drags from the tree view are re-raised as ObjectDrag.
 */
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.family;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation.hierarchies;
using com.mivenia.family.service.navigation.infos;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.services.interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.service.navigation;

public class PersonNavigation : TreeNavigation<IPerson, PersonTreeSection>, IPersonNavigation, ITreeNavigation<IPerson, PersonTreeSection>
{
    /// <summary>
    /// Holds each person's registered birthday, including a null one. AddPerson and the tooltips
    /// read their birthday from here, not from the person.
    /// </summary>
    private readonly BirthdayRegister _birthdayRegister = new BirthdayRegister();

    private readonly BirthdayHierarchy _birthdayHierarchy;

    private readonly AddressHierarchy _addressHierarchy;

    /// <summary>
    /// When true, AddObjectToSections leaves deceased persons out of the Names section. The option
    /// menu on the Names node toggles it.
    /// </summary>
    private bool _hideDeceasedInNamesSection;

    private Action<IPerson> objectDrag;

    private IPersonService _personService;

    public event Action<IPerson> ObjectDrag
    {
        // Lock-free subscribe: the loop combines the handler with the delegate it read and swaps
        // that in only if the field is still unchanged. If another thread changed the field in
        // between, the loop retries with the newer value.
        add
        {
            Action<IPerson> action = objectDrag;
            Action<IPerson> action2;
            do
            {
                action2 = action;
                Action<IPerson> value2 = (Action<IPerson>)Delegate.Combine(action2, value);
                action = System.Threading.Interlocked.CompareExchange(ref objectDrag, value2, action2);
            }
            while (action != action2);
        }
        // Unsubscribes the same way, retrying the swap until no concurrent change has happened
        // between the read and the write.
        remove
        {
            Action<IPerson> action = objectDrag;
            Action<IPerson> action2;
            do
            {
                action2 = action;
                Action<IPerson> value2 = (Action<IPerson>)Delegate.Remove(action2, value);
                action = System.Threading.Interlocked.CompareExchange(ref objectDrag, value2, action2);
            }
            while (action != action2);
        }
    }

    public IPersonService PersonService
    {
        get
        {
            return _personService;
        }
        set
        {
            _personService = value;
        }
    }

    public PersonNavigation(ITreeView<IPerson> treeView, IResourceManager resources)
        : base(treeView, resources)
    {
        // Re-raises drags from the view through this class's own ObjectDrag event, so subscribers
        // never need to reach the tree view.
        treeView.ObjectDrag += OnObjectDrag;
        _birthdayHierarchy = new BirthdayHierarchy(this, resources);
        _addressHierarchy = new AddressHierarchy(this);
        // These static events are raised for every Person, so this navigation sees relationship
        // changes to any person, not only to those shown.
        Person.RelationshipAdded += onRelationshipAdded;
        Person.RelationshipRemoving += onRelationshipRemoving;
    }

    private void OnObjectDrag(IPerson draggedPerson)
    {
        if (objectDrag != null)
        {
            objectDrag(draggedPerson);
        }
    }

    /// <summary>
    /// Empties the birthday register and both hierarchies before clearing the tree itself, so
    /// nothing rebuilt later can see stale birthday or address registrations.
    /// </summary>
    public override void Clear()
    {
        BirthdayRegister birthdayRegister = _birthdayRegister;
        birthdayRegister.Clear();
        _birthdayHierarchy.Clear();
        _addressHierarchy.Clear();
        base.Clear();
    }

    /// <summary>
    /// Only the Names, Birthdays and Locations section nodes have extra options. Any other node
    /// gets an empty array rather than null.
    /// </summary>
    public override HierarchyOptionItem[] AdditionalMenuItems(ITreeNode node)
    {
        if (Equals(node, SectionNode(PersonTreeSection.Names)))
        {
            // The single Names option is built from the current hide flag, and choosing it calls
            // onPersonNamesSectionOption.
            return new HierarchyOptionItem[1]
            {
                new HierarchyOptionItem(Resources.GetLabel("Menü.Peter1.Naviagation.Person.Elements.Options.HideDeceased"), _hideDeceasedInNamesSection, !_hideDeceasedInNamesSection, onPersonNamesSectionOption)
            };
        }
        if (Equals(node, SectionNode(PersonTreeSection.Birthdays)))
        {
            return _birthdayHierarchy.HierarchyOptionItems();
        }
        if (Equals(node, SectionNode(PersonTreeSection.Locations)))
        {
            return _addressHierarchy.HierarchyOptionItems();
        }
        return new HierarchyOptionItem[0];
    }

    public void AssignPersonToAddress(Location address, IPerson person)
    {
        // Nodes are only created for addresses the hierarchy can display. The registration below
        // still runs for every address, so PersonsAtAddress later finds this person either way.
        if (_addressHierarchy.CanBeDisplayed(address))
        {
            // While this context is active, OnNodeChanged writes the address into the Tag of every
            // node added or removed in this call.
            IDisposable disposable = ObjectContextHelper.DefineContext(this, ContextKeys.LocationSearch, address);
            // The try/finally ends the LocationSearch context even if AddNodeInfo throws. Without
            // it, later unrelated node changes would also be tagged with this address.
            try
            {
                AddNodeInfo(doRoot: true, PersonTreeSection.Locations, person, _addressHierarchy.GetNodeInfos(address));
            }
            finally
            {
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }
        _addressHierarchy.Register(register: true, person, address);
    }

    public void DeassignPersonFromAddress(Location address, IPerson person)
    {
        // Uses the same node infos as AssignPersonToAddress but with the flag false, and then
        // drops the registration.
        AddNodeInfo(doRoot: false, PersonTreeSection.Locations, person, _addressHierarchy.GetNodeInfos(address));
        _addressHierarchy.Register(register: false, person, address);
    }

    public void AfterAddressChanged(Location changed, Location original)
    {
        // ToList takes a snapshot of the persons, so both loops below visit the same set even
        // while nodes change.
        IEnumerable<IPerson> source = _addressHierarchy.PersonsAtAddress(changed).ToList();
        // All persons are first taken out of the nodes built from the original address, and only
        // then put under the nodes built from the changed one.
        foreach (IPerson item in source)
        {
            AddNodeInfo(doRoot: false, PersonTreeSection.Locations, item, _addressHierarchy.GetNodeInfos(original));
        }
        foreach (IPerson item2 in source)
        {
            AddNodeInfo(doRoot: true, PersonTreeSection.Locations, item2, _addressHierarchy.GetNodeInfos(changed));
        }
    }

    public void AddPersonToFamily(string family, IPerson person)
    {
        // A family is keyed only by its name string, so adding the same name twice targets the
        // same family node info.
        AddNodeInfo(doRoot: true, PersonTreeSection.Families, person, new FamilyNodeInfo[] { new FamilyNodeInfo(family) });
    }

    public void RemovePersonFromFamily(string family, IPerson person)
    {
        AddNodeInfo(doRoot: false, PersonTreeSection.Families, person, new FamilyNodeInfo[] { new FamilyNodeInfo(family) });
    }

    /// <summary>
    /// Stores the birthday first, even a null one, so that AddPerson can read the new value back
    /// from the register.
    /// </summary>
    public void AddBirthday(DateTime? birthday, IPerson person)
    {
        BirthdayRegister birthdayRegister = _birthdayRegister;
        birthdayRegister.Register(person, birthday);
        // A person gets birthday and star sign nodes only when a birthday is present and
        // PersonService knows the person. For example, a null birthday, or an unknown person,
        // takes the removal path below.
        if (birthday.HasValue && PersonService.IsKnownPerson(person))
        {
            AddPerson(person);
            AddNodeInfo(doRoot: true, PersonTreeSection.StarSigns, person, new StarSignNodeInfo[] { new StarSignNodeInfo(birthday.Value, Resources) });
            return;
        }
        // Removes the person from the Birthdays and StarSigns sections and from the birthday
        // hierarchy, so no stale date stays visible.
        RemoveFromSection(PersonTreeSection.Birthdays, null, person);
        _birthdayHierarchy.Deregister(person);
        RemoveFromSection(PersonTreeSection.StarSigns, null, person);
    }

    public void AddLastName(IPerson person)
    {
        // The flag is true only for a non-empty last name. An empty Nachname therefore takes the
        // person out of LastNames instead of creating an empty group.
        AddNodeInfo(StringHelper.NotEmpty(person.Nachname), PersonTreeSection.LastNames, person, new NameNodeInfo[] { new NameNodeInfo(person.Nachname) });
    }

    /// <summary>
    /// Does nothing for persons without a registered birthday. Otherwise it places the person under
    /// the birthday nodes and registers them with the birthday hierarchy.
    /// </summary>
    internal void AddPerson(IPerson person)
    {
        DateTime? birthday = _birthdayRegister.BirthdayOfPerson(person);
        if (!birthday.HasValue)
        {
            return;
        }
        AddNodeInfo(doRoot: true, PersonTreeSection.Birthdays, person, _birthdayHierarchy.GetNodeInfos(birthday.Value));
        _birthdayHierarchy.Register(person);
    }

    /// <summary>
    /// Runs for every node change but acts only inside a LocationSearch context whose value is an
    /// ILocation. Added nodes take the location only if they have no Tag yet, and removed nodes
    /// have their Tag cleared.
    /// </summary>
    protected override void OnNodeChanged(ITreeNode node, bool added)
    {
        object inContextOf;
        bool flag = ObjectContextHelper.InContextOf(this, ContextKeys.LocationSearch, out inContextOf);
        if (!flag)
        {
            return;
        }
        ILocation location = inContextOf as ILocation;
        if (location == null)
        {
            return;
        }
        if (added)
        {
            if (node.Tag == null)
            {
                node.Tag = location;
            }
            return;
        }
        node.Tag = null;
    }

    protected override PersonTreeSection NoSection
    {
        get
        {
            return PersonTreeSection.None;
        }
    }

    protected override IEnumerable<PersonTreeSection> TreeSections
    {
        get
        {
            return TreeNodeHelper.AllPersonNodeSections();
        }
    }

    protected override string SectionKey(PersonTreeSection section)
    {
        return TreeNodeHelper.SectionName(section);
    }

    protected override INodeInfo CreateNodeInfo(IPerson person, string tooltipTemplate)
    {
        return new PersonNodeInfo(PersonService, person, tooltipTemplate);
    }

    protected override void AddObjectToAdditionalSections(IPerson person)
    {
    }

    /// <summary>
    /// A person appears under Names only with a non-empty Name. When hiding is on, the person must
    /// also not be deceased: hide on with a deceased person gives false, and hide off gives true
    /// for any named person.
    /// </summary>
    protected override void AddObjectToSections(IPerson person)
    {
        AddNodeInfo(StringHelper.NotEmpty(person.Name) && (!_hideDeceasedInNamesSection || !person.IstVerstorben), PersonTreeSection.Names, person, new List<INodeInfo>());
    }

    /// <summary>
    /// After the base rename, this recomputes Names membership, since the new name may be empty or
    /// differ.
    /// </summary>
    public override void RenameObject(IPerson person)
    {
        base.RenameObject(person);
        AddObjectToSections(person);
    }

    /// <summary>
    /// option is cast straight to bool. KeepSelection and SuspendLayout wrap the rebuild so the
    /// selection survives and the tree is not redrawn for each person.
    /// </summary>
    private void onPersonNamesSectionOption(object option)
    {
        using (KeepSelection())
        {
            using (SuspendLayout())
            {
                _hideDeceasedInNamesSection = (bool)option;
                // The section is dropped and every person in PersonList is re-added, so the result
                // depends only on the new flag.
                RemoveSection(PersonTreeSection.Names);
                foreach (IPerson current in PersonService.PersonList)
                {
                    AddObjectToSections(current);
                }
            }
        }
    }

    protected override int SectionImageIndex(PersonTreeSection section)
    {
        return TreeNodeHelper.ImageIndex(section);
    }

    /// <summary>
    /// Grouping and section nodes, or nodes tagged with a location, yield null. Only nodes tagged
    /// with PersonNodeInfo map to a person.
    /// </summary>
    protected override IPerson ObjectOfNode(ITreeNode node)
    {
        if (!(node.Tag is PersonNodeInfo))
        {
            return null;
        }
        return (node.Tag as PersonNodeInfo).Person;
    }

    protected override string TooltipTemplate(PersonTreeSection section, IPerson person)
    {
        // Only the Birthdays and StarSigns sections get a tooltip, and only for a registered
        // birthday. Every other case returns an empty string.
        if (section == PersonTreeSection.Birthdays || section == PersonTreeSection.StarSigns)
        {
            DateTime? dateTime = _birthdayRegister.BirthdayOfPerson(person);
            if (dateTime.HasValue)
            {
                // The prefix is the localized label of a resource key followed directly by the date in short date format.
                return Resources.GetLabel("Menü.Peter1.Person.Tooltip.BirthdayPrefix") + dateTime.Value.ToShortDateString();
            }
        }
        return string.Empty;
    }

    protected override string TooltipTemplate(ITreeNode node)
    {
        if (node.Tag is PersonNodeInfo)
        {
            return (node.Tag as PersonNodeInfo).ToolTipTemplate;
        }
        return string.Empty;
    }

    private void onRelationshipAdded(IPerson person, Relationship relationship)
    {
        // Relationship changes made inside the Mivenia context are skipped here.
        if (SimpleContext.InContextOf(ContextKeys.Mivenia))
        {
            return;
        }
        // Only parent relationships (Eltern) affect families. FamilyBuilder reports each family of
        // the person and their biological parents to onFamilyAdded.
        if (!(relationship.Role is Eltern))
        {
            return;
        }
        FamilyBuilder familyBuilder = new FamilyBuilder(onFamilyAdded);
        familyBuilder.Add(person, person.BiologicalMother, person.BiologicalFather);
    }

    private void onFamilyAdded(string family, IPerson p)
    {
        AddPersonToFamily(family, p);
    }

    /// <summary>
    /// Mirrors onRelationshipAdded with the same inputs, so for unchanged parents FamilyBuilder
    /// reports the same family names, now to the removing callback.
    /// </summary>
    private void onRelationshipRemoving(IPerson person, Relationship relationship)
    {
        if (SimpleContext.InContextOf(ContextKeys.Mivenia))
        {
            return;
        }
        if (!(relationship.Role is Eltern))
        {
            return;
        }
        FamilyBuilder familyBuilder = new FamilyBuilder(onFamilyRemoved);
        familyBuilder.Add(person, person.BiologicalMother, person.BiologicalFather);
    }

    private void onFamilyRemoved(string family, IPerson p)
    {
        RemovePersonFromFamily(family, p);
    }
}
