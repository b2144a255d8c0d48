/*
 * Drives the person dialog's hover cards, its drag-and-drop relation areas and the switch to
 * another shown person, all built around the shared _selectedPerson. Tip handlers gather one or
 * more persons and open a DlgPersonTip at the mouse position. Each relation area has its own
 * handlers: DragEnter tests the dragged person against _selectedPerson and sets the drop effect or
 * shows a warning, DragOver puts the candidate's name in the area caption, and DragLeave and
 * DragDrop put the caption back. Every drop makes its change inside UpdateRelationships, which
 * turns Person events off for the change and then stores _selectedPerson through _personService.
 * SetPerson swaps _selectedPerson, rebinds it and moves the PersonChanged subscription, then
 * brings the related views and commands up to date.
 */
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.person.events;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.service.interfaces;
using dallaNorRessource.Controls.Dialogs.Person;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.dto;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.controls.helper;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        /// <summary>
        /// Matches the EventHandler signature, so it can be wired straight to a control event. It
        /// wraps the EventViews control in a SubDialog and moves to its current selection.
        /// </summary>
        private void ShowEventViews(object sender, EventArgs e)
        {
            new SubDialog(EventViews).NavigateSelection();
        }

        /// <summary>
        /// Works like ShowEventViews, but for the AddressViews control.
        /// </summary>
        private void ShowAddressViews(object sender, EventArgs e)
        {
            new SubDialog(AddressViews).NavigateSelection();
        }

        /// <summary>
        /// Turns relationships into the persons they point to and shows them all on one card. A
        /// relationship whose Relative is null is skipped. For example, three relationships where
        /// one has no Relative give a card with two persons. A list with no usable relative yields
        /// an empty array, so no card opens.
        /// </summary>
        private void ShowRelationshipTip(IEnumerable<Relationship> list)
        {
            List<IPerson> list2 = new List<IPerson>();
            foreach (Relationship item in list)
            {
                if (item.Relative != null)
                {
                    list2.Add(item.Relative);
                }
            }
            ShowPersonTip(list2.ToArray());
        }

        /// <summary>
        /// A null or empty array opens nothing. Otherwise one DlgPersonTip gets all the persons at
        /// the current mouse position. Show opens it without blocking the dialog.
        /// </summary>
        private void ShowPersonTip(params IPerson[] parameters)
        {
            if (parameters != null && parameters.Length != 0)
            {
                DlgPersonTip dlgPersonTip = new DlgPersonTip(Cursor.Position, _personService, _locationService, parameters);
                dlgPersonTip.Show();
            }
        }

        /// <summary>
        /// The sender is not used. The card lists every entry of _selectedPerson.AllSiblings with a
        /// Relative, so _selectedPerson must already be set when this runs.
        /// </summary>
        private void ShowSiblingsTip(object sender)
        {
            ShowRelationshipTip(_selectedPerson.AllSiblings);
        }

        /// <summary>
        /// Same as ShowSiblingsTip, but fed from the Kinder relationships of _selectedPerson.
        /// </summary>
        private void ShowChildrenTip(object sender)
        {
            ShowRelationshipTip(_selectedPerson.Kinder);
        }

        private void ShowLinkedPersonTip(object sender)
        {
            // The person comes from the link via GetSelectedPartner. A link without one shows no card.
            IPerson iPerson = GetSelectedPartner((LinkLabel)sender);
            if (iPerson != null)
            {
                // The single person is passed as one argument, so the params array holds exactly
                // one element.
                ShowPersonTip(iPerson as Person);
            }
        }

        private void ShowFatherTip(object sender)
        {
            // Only the biological father is used here. No card opens when none is set.
            if (_selectedPerson.BiologicalFather != null)
            {
                ShowPersonTip(_selectedPerson.BiologicalFather as Person);
            }
        }

        private void ShowMotherTip(object sender)
        {
            // Counterpart of ShowFatherTip for the biological mother.
            if (_selectedPerson.BiologicalMother != null)
            {
                ShowPersonTip(_selectedPerson.BiologicalMother as Person);
            }
        }

        /// <summary>
        /// The grid's rows are bound to Relationship objects. HoveredItem gives the item under the
        /// mouse. A hovered item that is not a Relationship, or one without a Relative, opens
        /// nothing. The tracer wraps the whole handler for logging, and the return statement inside
        /// it still disposes the tracer.
        /// </summary>
        private void ShowHoveredRelativeTip(object sender)
        {
            using (LogManager.GetTracer(log))
            {
                Relationship relationship = (sender as DataGridView).HoveredItem() as Relationship;
                IPerson relative = relationship != null ? relationship.Relative : null;
                if (relative == null)
                {
                    return;
                }
                DlgPersonTip dlgPersonTip = new DlgPersonTip(Cursor.Position, _personService, _locationService, relative);
                dlgPersonTip.Show();
            }
        }

        /// <summary>
        /// Counterpart of ShowHoveredRelativeTip for grids whose rows are bound straight to Person
        /// objects, so no Relationship needs to be unwrapped.
        /// </summary>
        private void ShowHoveredPersonTip(object sender)
        {
            using (LogManager.GetTracer(log))
            {
                Person person = (sender as DataGridView).HoveredItem() as Person;
                if (person != null)
                {
                    DlgPersonTip dlgPersonTip = new DlgPersonTip(Cursor.Position, _personService, _locationService, person);
                    dlgPersonTip.Show();
                }
            }
        }

        /// <summary>
        /// Decides whether the dragged person may become a child of _selectedPerson.
        /// DragHelper.GetPerson returns null when the drag carries no person, and the effect is
        /// then None. The check runs inside a context tied to relationCheckProblem, and that
        /// object's Message goes to the info panel when CanBeChildOf refuses.
        /// </summary>
        private void ChildrenDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    RelationCheckProblem relationCheckProblem = new RelationCheckProblem();
                    using (RelationCheckProblemContextHelper.DefineContext(person, dallaNorRessource.SchluesselWoerter.Support.DefineContext.RelationCheckContext, relationCheckProblem))
                    {
                        if (person.CanBeChildOf(_selectedPerson, RelationRoleContext.Normal))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            DialogBase.MessageService.InfoPanelWarningFormat(relationCheckProblem.Message);
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// DragOver fires again and again while the mouse moves over the area. The caption is
        /// rewritten and repainted only when its text really changes, so Refresh does not run on
        /// every event. With a label of Child and a person named Anna, the caption reads "Child:
        /// Anna". A person that fails the check leaves the caption as it was.
        /// </summary>
        private void ChildrenDragOver(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null && person.CanBeChildOf(_selectedPerson, RelationRoleContext.Normal))
                {
                    string text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Child) + ": " + person.Name;
                    if (_groupBoxChildren.Text != text)
                    {
                        _groupBoxChildren.Text = text;
                        _groupBoxChildren.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Besides putting the caption back, this clears the info panel by passing an empty string,
        /// so a warning from ChildrenDragEnter does not stay after the mouse leaves.
        /// </summary>
        private void ChildrenDragLeave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ResetChildrenCaption();
                DialogBase.MessageService.InfoPanelWarningFormat(string.Empty);
            }
        }

        /// <summary>
        /// Puts back the plain child label. Nothing is assigned or repainted when the caption
        /// already shows it.
        /// </summary>
        private void ResetChildrenCaption()
        {
            using (LogManager.GetTracer(log))
            {
                if (_groupBoxChildren.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Child))
                {
                    _groupBoxChildren.Text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Child);
                    _groupBoxChildren.Refresh();
                }
            }
        }

        /// <summary>
        /// Offers the dropped child to the current partner of _selectedPerson as well. When there
        /// is no current partner, nothing is asked.
        /// </summary>
        private void AskAddChildToPartner(IPerson child)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson currentPartner = _selectedPerson.CurrentPartner;
                if (currentPartner == null)
                {
                    return;
                }
                // flag becomes true if any of the partner's child relationships points at this
                // same child object. The loop keeps running over the whole list, so the question
                // is never put for a child the partner already has.
                bool flag = false;
                foreach (Relationship item in currentPartner.Kinder)
                {
                    if (item.Relative == child)
                    {
                        flag = true;
                    }
                }
                // The child takes the current partner as parent (from the child's side, as the drop
                // itself does) only if the user confirms.
                if (!flag && DialogBase.MessageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.CurrentLifePartner), DialogBase.ResourceManager.GetMessage(SchlüsselWörterRessource.GetMessage.CurrentLifePartnerSet, child.Name, currentPartner.Name)) == MessageResult.Yes)
                {
                    addParent(currentPartner, child, Eltern.Objekt);
                }
            }
        }

        /// <summary>
        /// The caption is put back before anything else, even when the drag carries no person. Both
        /// steps run in one UpdateRelationships call, so the question box appears while Person
        /// events are off, and only one UpdatePerson follows both changes.
        /// </summary>
        private void ChildrenDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ResetChildrenCaption();
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    // The dropped person takes _selectedPerson as parent (added from the child's side, as
                    // a parent drop does); then the child is offered to the current partner.
                    UpdateRelationships(delegate
                    {
                        addParent(_selectedPerson, person, Eltern.Objekt);
                        AskAddChildToPartner(person);
                    });
                }
            }
        }

        /// <summary>
        /// Same test as ChildrenDragEnter, but with CanBeParentOf. A failed check also sets the
        /// effect to None, so the drop is refused as well as explained.
        /// </summary>
        private void ParentsDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    RelationCheckProblem relationCheckProblem = new RelationCheckProblem();
                    using (RelationCheckProblemContextHelper.DefineContext(person, dallaNorRessource.SchluesselWoerter.Support.DefineContext.RelationCheckContext, relationCheckProblem))
                    {
                        if (person.CanBeParentOf(_selectedPerson, RelationRoleContext.Normal))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            DialogBase.MessageService.InfoPanelWarningFormat(relationCheckProblem.Message);
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// Shows "Parent: name" in the parents caption while an allowed person is over the area. As
        /// with the children area, the caption is repainted only when the text changes.
        /// </summary>
        private void ParentsDragOver(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null && person.CanBeParentOf(_selectedPerson, RelationRoleContext.Normal))
                {
                    string text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Parent) + ": " + person.Name;
                    if (_groupBoxParents.Text != text)
                    {
                        _groupBoxParents.Text = text;
                        _groupBoxParents.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Only the caption is put back here. Any warning in the info panel is left as it is.
        /// </summary>
        private void ParentsDragLeave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ResetParentsCaption();
            }
        }

        /// <summary>
        /// Puts back the plain parent label. Nothing is assigned or repainted when the caption
        /// already shows it.
        /// </summary>
        private void ResetParentsCaption()
        {
            using (LogManager.GetTracer(log))
            {
                if (_groupBoxParents.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Parent))
                {
                    _groupBoxParents.Text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Parent);
                    _groupBoxParents.Refresh();
                }
            }
        }

        /// <summary>
        /// The caption is put back first, even when the drag carries no person.
        /// </summary>
        private void ParentsDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ResetParentsCaption();
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    UpdateRelationships(delegate
                    {
                        // The dropped person is added as parent of _selectedPerson through
                        // getIfMale and getIfFemale, each given the same addParent call with the
                        // Eltern.Objekt role.
                        person.getIfMale(() => addParent(person, _selectedPerson, Eltern.Objekt));
                        person.getIfFemale(() => addParent(person, _selectedPerson, Eltern.Objekt));
                    });
                }
            }
        }

        /// <summary>
        /// Sibling version of the DragEnter test. It uses CanBeSiblingOf, which takes no
        /// RelationRoleContext. A failure shows the reason and sets the effect to None.
        /// </summary>
        private void SiblingsDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    RelationCheckProblem relationCheckProblem = new RelationCheckProblem();
                    using (RelationCheckProblemContextHelper.DefineContext(person, dallaNorRessource.SchluesselWoerter.Support.DefineContext.RelationCheckContext, relationCheckProblem))
                    {
                        if (person.CanBeSiblingOf(_selectedPerson))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            DialogBase.MessageService.InfoPanelWarningFormat(relationCheckProblem.Message);
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// The siblings caption is put back first. The dropped person then becomes a sibling of
        /// _selectedPerson in the GeschwisterObjekt role, through the same getIfMale and
        /// getIfFemale pattern as the parents drop.
        /// </summary>
        private void SiblingsDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ResetSiblingsCaption();
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    UpdateRelationships(delegate
                    {
                        person.getIfMale(() => addSibling(person, _selectedPerson, Geschwister.GeschwisterObjekt));
                        person.getIfFemale(() => addSibling(person, _selectedPerson, Geschwister.GeschwisterObjekt));
                    });
                }
            }
        }

        /// <summary>
        /// Shows "Sibling: name" in the siblings caption while an allowed person is over the area.
        /// The caption is repainted only when the text changes.
        /// </summary>
        private void SiblingsDragOver(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null && person.CanBeSiblingOf(_selectedPerson))
                {
                    string text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Sibling) + ": " + person.Name;
                    if (_groupBoxSiblings.Text != text)
                    {
                        _groupBoxSiblings.Text = text;
                        _groupBoxSiblings.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Only the siblings caption is put back. The info panel is not cleared.
        /// </summary>
        private void SiblingsDragLeave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                ResetSiblingsCaption();
            }
        }

        /// <summary>
        /// Puts back the plain sibling label. Nothing is assigned or repainted when the caption
        /// already shows it.
        /// </summary>
        private void ResetSiblingsCaption()
        {
            using (LogManager.GetTracer(log))
            {
                if (_groupBoxSiblings.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Sibling))
                {
                    _groupBoxSiblings.Text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Sibling);
                    _groupBoxSiblings.Refresh();
                }
            }
        }

        /// <summary>
        /// Friend version of the DragEnter test, using CanBeFriendOf. This area has no DragOver
        /// handler here, so its caption does not change during a drag.
        /// </summary>
        private void FriendsDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    RelationCheckProblem relationCheckProblem = new RelationCheckProblem();
                    using (RelationCheckProblemContextHelper.DefineContext(person, dallaNorRessource.SchluesselWoerter.Support.DefineContext.RelationCheckContext, relationCheckProblem))
                    {
                        if (person.CanBeFriendOf(_selectedPerson))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            DialogBase.MessageService.InfoPanelWarningFormat(relationCheckProblem.Message);
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// The drop adds the person as a friend only when IsFriendOf says it is not one yet, so
        /// dropping the same person twice adds nothing new. UpdatePerson still runs afterwards,
        /// even when nothing changed.
        /// </summary>
        private void FriendsDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    UpdateRelationships(delegate
                    {
                        if (!_selectedPerson.IsFriendOf(person))
                        {
                            _selectedPerson.AddFriend(person);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Partner version of the DragEnter test, using CanBePartnerOf. A failure shows the reason
        /// and sets the effect to None.
        /// </summary>
        private void PartnersDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    RelationCheckProblem relationCheckProblem = new RelationCheckProblem();
                    using (RelationCheckProblemContextHelper.DefineContext(person, dallaNorRessource.SchluesselWoerter.Support.DefineContext.RelationCheckContext, relationCheckProblem))
                    {
                        if (person.CanBePartnerOf(_selectedPerson))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            DialogBase.MessageService.InfoPanelWarningFormat(relationCheckProblem.Message);
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        /// <summary>
        /// The dropped person becomes a partner of _selectedPerson in the PartnerBase.PartnerObjekt
        /// role. It goes through setRelationship, with the same getIfMale and getIfFemale pattern
        /// as the other drops.
        /// </summary>
        private void PartnersDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    UpdateRelationships(delegate
                    {
                        person.getIfMale(() => setRelationship(person, _selectedPerson, PartnerBase.PartnerObjekt));
                        person.getIfFemale(() => setRelationship(person, _selectedPerson, PartnerBase.PartnerObjekt));
                    });
                }
            }
        }

        private void RelativesDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    // The general relations area accepts only a person with no relationship to _selectedPerson
                    // yet. It uses no RelationCheckProblem context, so its warning is built from
                    // the two names.
                    if (!_selectedPerson.IsRelationshipDefined(person))
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        DialogBase.MessageService.InfoPanelWarning(DialogBase.ResourceManager.GetMessage(SchlüsselWörterRessource.GetMessage.RelationshipConflict, _selectedPerson.Name, person.Name));
                        e.Effect = DragDropEffects.None;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        private void RelativesDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    // The role is chosen before any change is made. Cancelling the dialog leaves
                    // _selectedPerson untouched and skips the refresh.
                    DlgSelectRelationRole dlg = new DlgSelectRelationRole(_personService, _locationService, _selectedPerson, person);
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    UpdateRelationships(delegate
                    {
                        // UpdateRelationships already holds the same property scope around this
                        // delegate. This inner scope turns events off again just for the
                        // AddRelative call.
                        using (Scope.KeepProperty(typeof(Person), "Settings.EventsEnabled"))
                        {
                            Person.Settings.EventsEnabled = false;
                            // dlg.Verwandtschaftsrolle is read only after the dialog has closed
                            // with OK, so it holds the role the user picked.
                            _selectedPerson.AddRelative(person, dlg.Verwandtschaftsrolle);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// The dropped person becomes a parent, sibling or partner of ego in the given role.
        /// </summary>
        private static void addParent(IPerson parent, IPerson ego, RoleOfRelationship role) => ego.AddRelative(parent, role);

        /// <summary>
        /// Same shape as addParent: the relationship is added from ego's side with the given role.
        /// </summary>
        private static void addSibling(IPerson sibling, IPerson ego, RoleOfRelationship role) => ego.AddRelative(sibling, role);

        /// <summary>
        /// Same shape as addParent. The partner role comes from PartnersDragDrop.
        /// </summary>
        private static void setRelationship(IPerson partner, IPerson ego, RoleOfRelationship role) => ego.AddRelative(partner, role);

        /// <summary>
        /// Every drop change goes through here. Person.Settings.EventsEnabled is switched off for
        /// the change, so the PersonChanged handler that SetPerson attaches does not fire halfway
        /// through a change. The using scope covers the property while the delegate runs. The
        /// finally block runs even when the delegate throws, and the exception then propagates
        /// after the update.
        /// </summary>
        private void UpdateRelationships(Action updateRelationships)
        {
            try
            {
                using (Scope.KeepProperty(typeof(Person), "Settings.EventsEnabled"))
                {
                    Person.Settings.EventsEnabled = false;
                    updateRelationships();
                }
            }
            finally
            {
                // _selectedPerson is pushed back after every change because a drop can change relatives of _selectedPerson
                // and of the dropped person.
                _personService.UpdatePerson(_selectedPerson);
                // An empty first name or last name makes OnPersonChanged run again explicitly for _selectedPerson.
                if (string.IsNullOrEmpty(_selectedPerson.Vornamen) || string.IsNullOrEmpty(_selectedPerson.Nachname))
                {
                    OnPersonChanged(_selectedPerson);
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first, then the dialog starts on the person selected before it
            // was loaded, or else on a new person.
            base.OnLoad(e);
            if (_personService.CurrentPerson != null) OnPersonSelected(_personService.CurrentPerson);
            else NewPerson();
        }

        /// <summary>
        /// Switches the dialog to person. setInitialState is passed on to ShowPersonData. force
        /// reloads even when person is already _selectedPerson. The non-short-circuit | evaluates
        /// both operands, and the first branch runs when the person differs or force is true.
        /// </summary>
        private void SetPerson(IPerson person, bool setInitialState, bool force)
        {
            using (LogManager.GetTracer(log))
            {
                if ((person != _selectedPerson) | force)
                {
                    // The person shown before is let go: its later changes must not switch the dialog back to it.
                    if (_selectedPerson is Person previous)
                    {
                        previous.PersonChanged -= OnPersonChanged;
                    }
                    _selectedPerson = person;
                    // Bound before the handler is added: under Mono binding the person writes
                    // values back, and a refresh from that write-back would find no picture yet.
                    _bsPerson.DataSource = new PersonDto(_selectedPerson);
                    Person person2 = person as Person;
                    if (person2 != null)
                    {
                        // The handler is added each time this branch runs, including forced
                        // reloads of the same Person (after it was removed above).
                        person2.PersonChanged += OnPersonChanged;
                    }
                    _personService.ShowPersonInTrees(person);
                    _locationService.MergePerson(person);
                    EventViews.SelectPerson(person);
                    AddressViews.ShowAddress(person);
                    // Each time a person is loaded on this branch, the spelling button gets a
                    // visibility vote of false under this key.
                    ControlState.Visibility.Vote(hg.hqn(53847), _btnCheckSpelling, false);
                }
                else if (!base.IsReloading)
                {
                    // The same person without force, and outside a reload: the spell checker is
                    // deactivated and _bsPerson.Update is called, with no rebinding and no change
                    // to the event subscription.
                    _spellChecker.Activate(false);
                    _bsPerson.Update();
                }
                // These steps run on both paths, so captions, tooltip, link states and the Reload
                // command always match _selectedPerson afterwards.
                ShowPersonData(setInitialState);
                UpdateRelationButtons();
                base.SetSpecialTooltip(_lblPersonId, _selectedPerson.GrundUnbekanntesAlter);
                UpdateLinkEnablement();
                base.GetCommand("Reload").Status = CommandStatus.Enabled;
                UpdateMapCommands();
            }
        }

        /// <summary>
        /// Each link gets an enablement vote under the DesignTimeController voter name. The vote is
        /// true only when the link's text differs from the resource label passed for it, and false
        /// when the text equals that label. The labels are fetched again on every call.
        /// </summary>
        private void UpdateLinkEnablement()
        {
            using (LogManager.GetTracer(log))
            {
                ControlState.Enablement.Vote("DesignTimeController", _linkMotherCount, _linkMotherCount.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Father));
                ControlState.Enablement.Vote("DesignTimeController", llVater, llVater.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Mother));
                ControlState.Enablement.Vote("DesignTimeController", _linkChildren, (_linkChildren.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Children)));
                ControlState.Enablement.Vote("DesignTimeController", _linkSiblings, (_linkSiblings.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Siblings)));
                ControlState.Enablement.Vote("DesignTimeController", _linkPartner, (_linkPartner.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Friend)));
            }
        }
    }
}
