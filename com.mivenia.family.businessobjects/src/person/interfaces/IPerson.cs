/*
 * Full person contract built on IPersonData, adding the operations that change a person's links to
 * others. Addresses are kept as PersonAddress entries tied to location Guids, relatives as
 * Relationship objects with a RoleOfRelationship, and partners through PartnerInformation and
 * Partnership records. Friend, partner, child, sibling and parent links each have a CanBe… check
 * and an Is… query beside their mutators. Person events are added, updated and removed here, and
 * EventDateChange carries a person, an event and two IEventTime values.
 */
using System;
using System.Collections.Generic;

using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.interfaces;

namespace com.mivenia.family.businessobjects.person.interfaces
{

    public interface IPerson : IPersonData
    {
        event Action<IPerson, IPersonEvent, IEventTime, IEventTime> EventDateChange;

        #region addresses

        /// <summary>
        /// Links a location by Guid; the move-in date is passed as a string, not as an IEventTime.
        /// </summary>
        void AddAddressLocation(Guid locationId, string dateMovedIn);

        void RemoveAddressLocationId(Guid locationId);
        
        /// <summary>
        /// Swaps one address location id for another in a single call, taking a move-in date string
        /// as AddAddressLocation does.
        /// </summary>
        void ExchangeAddressId(Guid removeGuid, Guid addGuid, string dateMovedIn);

        PersonAddress PrimaryAddress { get; }

        IList<PersonAddress> AddressLocations { get; }

        /// <summary>
        /// HasNextAddress and HasPrevAddress test the neighbours of an entry, and together with
        /// AddressAt and AddressIndexOf they allow stepping through AddressLocations by index.
        /// </summary>
        bool HasNextAddress(PersonAddress personAddress);

        bool HasPrevAddress(PersonAddress personAddress);

        PersonAddress AddressAt(int idx);

        int AddressIndexOf(PersonAddress address);
        
        #endregion

        #region Relationship

        /// <summary>
        /// Creates a description of the relationship of this person to another person, such as "sister" <br/>
        /// "my" is not included;, 
        /// If no relation can be found the returned description is empty
        /// </summary>
        /// <param name="person"></param>
        /// <returns></returns>
        RelationDescription DescribRelationToPerson(Person person);

        /// <summary>
        /// Ergänzt eine Beziehung zur Disk des Families (nur beim ersten Mal möglich)
        /// </summary>
        /// <param name="relationship"></param>
        void AddRelationship(Relationship relationship);

        /// <summary>
        /// Ergänzt einen Verwandten (auch dem Verwandten selbst)
        /// </summary>
        /// <param name="relative"></param>
        /// <param name="role"></param>
        /// <returns></returns>
        bool AddRelative(IPerson relative, RoleOfRelationship role);

        /// <summary>
        /// das ist die einzige Codestelle die die Verwandtschafte aus der Disk löschen darf!
        /// </summary>
        /// <param name="relationship"></param>
        void RemoveRelationship(Relationship relationship);

        /// <summary>
        /// Two overloads: this one removes by Guid and returns nothing, the next takes the person
        /// itself and returns a bool.
        /// </summary>
        void RemoveRelative(Guid guid);

        bool RemoveRelative(IPerson verwandter);

        /// <summary>
        /// RemoveAllRelatives, RemoveAllRelations and ClearRelationships are three separate bulk
        /// removals with identical signatures, so choose by what each implementation does.
        /// </summary>
        void RemoveAllRelatives();

        void RemoveAllRelations();

        void ClearRelationships();
       
        bool IsAncestorOf(IPerson other);

        bool IsDescendantOf(IPerson other);

        /// <summary>
        /// Typed as List, unlike Relationships in IPersonData, which is only an IEnumerable.
        /// </summary>
        List<Relationship> CloseRelatives { get; }

        List<Relationship> LeiblicheKinder { get; }

        #endregion Relationship

        #region friend

        void RemoveFriend(IPerson freund);

        void RemoveAllFriends();

        void AddFriend(IPerson freund);

        bool CanBeFriendOf(IPerson testPerson);

        bool IsFriendOf(IPerson testPerson);

        #endregion friend

        #region partner

        /// <summary>
        /// Try pattern: the bool tells whether an active partnership exists, and the out parameter
        /// then holds its date.
        /// </summary>
        bool TryGetDateOfActivePartnership(out IEventTime activePartnerDate);

        bool UpdatePartnerInfo(IPerson partner, IEventTime startDate);

        void AddPartnerInfo(PartnerInformation partnerInfo);

        bool RemovePartnerInfo(IPerson partner);

        void AddPartner(IPerson partner, IEventTime date);

        /// <summary>
        /// The isActive argument lets the same method both mark and unmark a partner; the result is
        /// a bool.
        /// </summary>
        bool SetActivePartner(IPerson partner, bool isActive);

        bool IsActivePartner(IPerson partner);

        /// <summary>
        /// Overload taking an ICommonChildren, the collaborator whose Announce accepts an
        /// IEnumerable of IPerson children; the next overload has no such argument.
        /// </summary>
        bool CanRemovePartner(IPerson testPerson, ICommonChildren commonChildren);

        bool CanRemovePartner(IPerson testPerson);

        IPerson CurrentPartner { get; }

        IEnumerable<Partnership> Partnerships { get; }

        bool CanBePartnerOf(IPerson testPerson);

        bool IsPartnerOf(IPerson person);

        IEnumerable<IPerson> CommonChildrenWith(IPerson otherPerson);

        IEnumerable<PartnerInformation> GetPartnerInformations();

        bool RemovePartner(IPerson partner);

        string PartnerDescription { get; }

        string BestPartner { get; }

        int NumberOfActivePartners { get;}

        #endregion partner

        #region mother, father, child relation

        /// <summary>
        /// The RelationRoleContext argument selects Normal, Halb or Stief, so the same test is
        /// asked per form of relation; CanBeParentOf takes it too.
        /// </summary>
        bool CanBeChildOf(IPerson testPerson, RelationRoleContext context);

        bool IsChildOf(IPerson testPerson);

        bool CanBeSiblingOf(IPerson testPerson);

        bool IsSiblingOf(IPerson testPerson);

        bool CanBeParentOf(IPerson testPerson, RelationRoleContext context);

        bool IsParentOf(IPerson person);

        /// <summary>
        /// SetMother and SetFather take a person and return bool, while MotherId and FatherId
        /// expose the Guid directly with a setter.
        /// </summary>
        bool SetMother(IPerson mother);

        Guid MotherId { get; set; }

        bool SetFather(IPerson father);

        Guid FatherId { get; set; }

        bool IsUnderAge { get; }

        #endregion mother, father, child relation 

        bool IsTempPerson { get; }

        void CompleteRelationships();

        /// <summary>
        /// Takes the same IBusinessobjectStatusFacility type that IRule.Validate receives, with
        /// IPerson as the type argument.
        /// </summary>
        void PlausibilityChecks(IBusinessobjectStatusFacility<IPerson> bosf);

        /// <summary>
        /// Overload pair: one hands back a message string through out, the other returns only the
        /// bool.
        /// </summary>
        bool CanBeSaved(out String message);

        bool CanBeSaved();

        void Delete();

        #region personEvent

        /// <summary>
        /// Adding takes the concrete PersonEvent, while update and remove accept any IPersonEvent.
        /// </summary>
        bool AddPersonEvent(PersonEvent personEvent);

        /// <summary>
        /// fromDate and toDate are passed alongside the event, matching the two IEventTime values
        /// that EventDateChange carries.
        /// </summary>
        bool UpdatePersonEvent(IPersonEvent personEvent, IEventTime fromDate, IEventTime toDate);

        bool RemovePersonEvent(IPersonEvent personEvent);

        IEnumerable<IPersonEvent> EventsOfType(EventType type);

        #endregion personEvent

        Relationship FindRelationshipWith(IPerson person);

        /// <summary>
        /// Returns a single IPerson for a role and gender, whereas FindRelativesWithRole returns
        /// every matching Relationship.
        /// </summary>
        IPerson FindOnlyRelativeWithRole(RoleOfRelationship roleToFind, enums.Gender genderToFind);

        IEnumerable<Relationship> FindRelativesWithRole(RoleOfRelationship roleToFind, enums.Gender genderToFind);

        bool IsRelationshipDefined(IPerson related, RoleOfRelationship role);

        bool IsRelationshipDefined(IPerson related);

        bool IsIndirectRelationshipDefined(IPerson related);

        bool IsConsanguineRelationshipDefined(IPerson related);

        List<IContact> ContactData { get; }

        bool HasPhone(string number);

        IEnumerable<IContact> Phones { get; }

        bool HasEmail(string mail);

        bool IsRootPerson { get; set; }

        IEnumerable<Marriage> Marriages { get; }

        void Update(); // to enable interceptors 

        /// <summary>
        /// Fills a collection supplied by the caller instead of returning a new one, so the caller
        /// picks the collection type.
        /// </summary>
        void FindAncestors(ICollection<Relationship> lst);

        /// <summary>
        /// assignedTo is a List&lt;IPerson&gt; from the caller; includeAdultChildren is false when
        /// the argument is left out.
        /// </summary>
        void AssignAddressToFamily(List<IPerson> assignedTo, bool includeAdultChildren = false);
    }
}
