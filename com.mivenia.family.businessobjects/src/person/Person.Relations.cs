/*
 * Implements the relation side of a person: notes, address sharing with family, partners, parents,
 * friends, relatives, life events, validity checks and display/sorting. Most kinship queries and
 * changes go to the shared _relationEngine, partnership dates and the active flag go to
 * _partnerInfos, and the direct relationship list _relationships is kept here with events raised
 * around changes. Several operations cascade: marking a partner inactive removes the stepchildren
 * that came from that partner, and recording a death marks the active partner inactive. Event
 * adding and removal call hooks on the event object after the list change and roll back or
 * validate around them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.gedcom;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.partners;
using com.mivenia.family.businessobjects.person.relations;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person
{
    public partial class Person : SerializableObject, 
                          IComparable, 
                          IPerson
    {
        #region IPerson Members        

        public string GedcomId
        {
            get
            {
                return _gedcomId;
            }
            set
            {
                // Every assignment, including a repeated or null value, is passed on to
                // UnknownGedcomId.Register after the field is stored.
                _gedcomId = value;
                UnknownGedcomId.Register(value);
            }
        }

        public bool IsRootPerson
        {
            get
            {
                // The root person is a single global setting, so at most one person reports true
                // at a time.
                return Equals(GeneralSettings.Instance.RootPerson); 
            }
            set
            {
                // Setting false clears the global root even when another person currently holds
                // it.
                GeneralSettings.Instance.RootPerson = value ? this : null;
            }
        }
        public DateTime? LastChange { get; set; }
        public string Note { get; set; }

        public bool IsNotNull
        {
            get { return true; }
        }
        public void Update()
        {
            // Only raises the change notification; no state is modified here.
            OnPersonChange();
        }

        public void AddNote(string note)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                // A first note is stored as given, without trimming.
                if(String.IsNullOrEmpty(Note))
                {
                    Note = note;
                }
                else
                {
                    // The duplicate test uses the untrimmed argument while the appended text is
                    // trimmed, so Note "A" plus AddNote("B ") gives "A - B", and a later
                    // AddNote("B ") is then skipped because "A - B" does not contain "B ".
                    if (!Note.Contains(note))
                    {
                        Note = Note + " - " + note.Trim();
                    }
                }
            }
        }

        /// <summary>
        /// Shares this person's primary address with close family members who have none yet; every
        /// person who actually received it is appended to assignedTo, which may be null.
        /// </summary>
        public void AssignAddressToFamily(List<IPerson> assignedTo, bool includeAdultChildren = false)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                if (this.PrimaryAddress == null)
                {
                    Logger.Warn("Person hat keine aktive Adresse");
                    return;
                }
                // A minor passes the address upward to the biological parents only and returns, so
                // partner and children are never considered for an under-age person.
                if (this.IsUnderAge)
                {
                    if (BiologicalMother != null)
                    {
                        if (CopyPrimaryAddressTo(BiologicalMother))
                        {
                            assignedTo?.Add(BiologicalMother);
                        }
                    }

                    if (BiologicalFather == null)
                        return;
                    if (CopyPrimaryAddressTo(BiologicalFather))
                    {
                        assignedTo?.Add(BiologicalFather);
                    }

                    return;
                }

                // For adults the current partner gets the address, then children: minors always,
                // adult children only when includeAdultChildren is set.
                if (CurrentPartner != null)
                {
                    if (CopyPrimaryAddressTo(CurrentPartner))
                    {
                        assignedTo?.Add(CurrentPartner);
                    }
                }

                foreach (var child in Kinder)
                {
                    if (child.Relative.IsUnderAge || includeAdultChildren)
                    {
                        if (CopyPrimaryAddressTo(child.Relative))
                        {
                            assignedTo?.Add(child.Relative);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns false and changes nothing when the target already has a primary address, so an
        /// existing address is never overwritten.
        /// </summary>
        private bool CopyPrimaryAddressTo(IPerson otherPerson)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                if (null != otherPerson.PrimaryAddress)
                {
                    Logger.InfoFormat("{0} hat bereits eine primäre Adresse, darum wurde keine Adresse zugeordnet.", otherPerson.Name);
                    return false;
                }
                var sMoveInDate = PrimaryAddress.DateMovedIn;
                if (!string.IsNullOrEmpty(sMoveInDate))
                {
                    // The move-in date is clamped so the copy never predates the target's birth:
                    // moved in 1990 and target born 1995 gives the 1995 birth date's technical
                    // form; without a known birth the original date string is kept.
                    if (otherPerson.Birth?.EventTime != null)
                    {
                        IEventTime dDate = new EventTime(PrimaryAddress.DateMovedIn);
                        if (dDate.EarlierThan(otherPerson.Birth.EventTime))
                            dDate = otherPerson.Birth.EventTime;
                        sMoveInDate = dDate.TechnicalDate;
                    }
                }
                // An empty move-in date is passed through as it is.
                otherPerson.AddAddressLocation(PrimaryAddress.LocationId, sMoveInDate);
                return true;
            }
        }

        /// <summary>
        /// Lazily yields each biological child shared with otherPerson by comparing Relative
        /// references in a nested loop; the tracer scope stays open until enumeration ends, and a
        /// child listed twice on either side is yielded more than once.
        /// </summary>
        public IEnumerable<IPerson> CommonChildrenWith(IPerson otherPerson)
        {
            using (LogManager.GetTracer(Logger.Logger))
                if (LeiblicheKinder.Any() && otherPerson.LeiblicheKinder.Any())
                        foreach (var kind in LeiblicheKinder)
                            foreach (var otherKind in otherPerson.LeiblicheKinder)
                                    if (kind.Relative == otherKind.Relative)
                                    {
                                        yield return kind.Relative;
                                    }
        }

        /// <summary>
        /// Yields this person's stepchildren that are biological children of otherPerson, matching
        /// by reference as in CommonChildrenWith; SetActivePartner uses it to find the stepchildren
        /// to drop.
        /// </summary>
        public IEnumerable<IPerson> StiefChildrenFrom(IPerson otherPerson)
        {
            using (LogManager.GetTracer(Logger.Logger))
                if (StiefKinder.Any() && otherPerson.LeiblicheKinder.Any())
                    foreach (var stiefkind in StiefKinder)
                        foreach (var otherKind in otherPerson.LeiblicheKinder)
                            if (stiefkind.Relative == otherKind.Relative)
                            {
                                yield return stiefkind.Relative;
                            }
        }

        /// <summary>
        /// Tries the full analyzer first; only when it finds no relation does it fall back to a
        /// direct entry in _relationships, and with neither it returns an empty, non-consanguine
        /// description rather than null.
        /// </summary>
        public RelationDescription DescribRelationToPerson(Person person)
        {
            using (LogManager.GetTracer(Logger.Logger))
            { 
                // Consanguine
                var relationInfo = RelationAnalyzer.Complete.Analyze(this, person);

                if (relationInfo != null)
                    return new RelationDescription(relationInfo.Short, relationInfo.Detailed, relationInfo.Consanguine);

                // Indirect
                var relative = _relationships.FirstOrDefault(r => r.Relative == person);
                if(relative != null)
                {
                    // The role word is inflected by the other person's gender, and the detailed
                    // text reads "<role> von <DisplayingName>" using this person's name.
                    var role = relative.Role.Nominativ(person.Geschlecht);
                    var displayText = $"{role} von {DisplayingName}";
                    var consanguine = relative.Role.Consanguine;

                    return new RelationDescription(role, displayText, consanguine);
                }
               return new RelationDescription(string.Empty, string.Empty, false);
            }
        }

        public string SagtZu(Person person)
        {
            // Returns only the short form of the description.
            var result = DescribRelationToPerson(person);

            return result == null ? string.Empty : result.Short;
        }

        public IEnumerable<PartnerInformation> GetPartnerInformations()
        {
            return _partnerInfos.GetPartnerInformations();
        }

        public bool TryGetDateOfActivePartnership(out IEventTime activePartnerDate)
        {
            return _partnerInfos.TryGetDateOfActivePartnership(out activePartnerDate);
        }

        public bool UpdatePartnerInfo(IPerson partner, IEventTime startDate)
        {
            return _partnerInfos.UpdateInfo(this, partner, startDate);
        }

        public void AddPartnerInfo(PartnerInformation partnerInfo)
        {
            _partnerInfos.AddInfo(this, partnerInfo);
        }

        public bool RemovePartnerInfo(IPerson partner)
        {
            return _partnerInfos.RemoveInfo(partner);
        }

        /// <summary>
        ///   Fügt ein Ehepartnerschaft zwischen <paramref name = "partner" /> und der Person hinzu.
        /// </summary>
        public void AddPartner(IPerson partner, IEventTime date)
        {
            // Adding and removing partners is left entirely to the relation engine.
            using (LogManager.GetTracer(Logger.Logger))
                _relationEngine.AddPartner(this, partner, date);
        }

        public bool RemovePartner(IPerson partner)
        {
            using (LogManager.GetTracer(Logger.Logger))
                return _relationEngine.RemovePartner(this, partner);
        }

        public bool SetFather(IPerson father)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                // Only the id is stored; a null father resets FatherId to Guid.Empty, and the
                // method returns true in every case.
                if (father != null && father.Id == FatherId) return true;
                FatherId = father != null ? father.Id : Guid.Empty;
                return true;
            }
        }

        public Guid FatherId { get; set; }

        public bool SetMother(IPerson mother)
        {
            // Same id handling as SetFather: a matching id leaves MotherId unchanged, null clears
            // it, and the result is always true.
            if (mother != null && mother.Id == MotherId) return true;
            MotherId = mother != null ? mother.Id : Guid.Empty;
            return true;
        }
        public Guid MotherId { get; set; }

        public bool IsActivePartner(IPerson partner)
        {
            using (LogManager.GetTracer(Logger.Logger))
                return _relationEngine.IsActivePartner(this, partner);
        }

        public bool IsPartner(Person partner)
        {
            using (LogManager.GetTracer(Logger.Logger))
                return _relationEngine.IsPartner(this, partner);
        }

        public bool SetActivePartner(IPerson partner, bool isActive)
        {
            using (var tracer = LogManager.GetTracer(Logger.Logger))
            {
                // Before a partnership is marked inactive, stepchildren who are the partner's
                // biological children are removed as relatives.
                if (!isActive)
                {
                    foreach (var stiefpartner in StiefChildrenFrom(partner))
                    {
                        if (RemoveRelative(stiefpartner))
                            continue;
                        // The first failed removal stops the loop and returns false; stepchildren
                        // already removed stay removed and the partner flag is not changed.
                        Logger.Error("Das Stiefkind konnte nicht entfernt werden: " + stiefpartner.Name);
                        return false;
                    }
                }
                // Reached only when every stepchild removal succeeded or the partnership is being
                // activated.
                _partnerInfos.SetActivePartner(this, partner, isActive);
                return true;
            }
        }

        /// <summary>
        ///   Fügt einen Freund der Person hinzu/ Wird benötigt für die Verwandtschaftsanalyse
        /// </summary>
        public void AddFriend(IPerson freund)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                // Friendship is kept symmetric by adding each person to the other's set before the
                // notifications fire.
                Freunde.Add(freund);
                freund.Freunde.Add(this);

                OnPersonRelationTouched();
                OnPersonChange();
            }
        }

        public void RemoveFriend(IPerson freund)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                // Removes both directions, mirroring AddFriend, then raises the same two
                // notifications.
                Freunde.Remove(freund);
                freund.Freunde.Remove(this);

                OnPersonRelationTouched();
                OnPersonChange();          
            }
        }

        public void RemoveAllFriends()
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                // Freunde is copied first because RemoveFriend removes entries from it, which
                // would otherwise change the set while it is being enumerated.
                var friends = new List<IPerson>();

                foreach (var person in Freunde)
                {
                    friends.Add(person);
                }

                // Only friends that are Person instances are removed; the removal runs through
                // each friend's RemoveFriend, which also drops the friend from this person's set.
                foreach (var friend in friends.OfType<Person>())
                {
                    friend.RemoveFriend(this);
                }

                OnPersonChange();
            }
        }

        public void AddRelationship(Relationship relationship)
        {
            _relationships.Add(relationship);
            // Subscribers are told after the relationship is already in the list.
            RelationshipAdded?.Invoke(this, relationship);
        }

        public void RemoveRelationship(Relationship relationship)
        {
            // Subscribers are told before removal, so handlers still see the relationship in the
            // list.
            if(RelationshipRemoving != null)
                RelationshipRemoving(this, relationship);
            _relationships.Remove(relationship);
        }

        public void RemoveRelative(Guid guid)
        {
            // Drops every entry whose relative has this id, without raising RelationshipRemoving,
            // unlike RemoveRelationship and ClearRelationships.
            _relationships.RemoveAll(r => r.Relative.Id == guid);
        }

        public void ClearRelationships()
        {
            // Each relationship is announced before the list is emptied in one step.
            if(RelationshipRemoving != null)
                foreach (var relationship in _relationships)
                {
                    RelationshipRemoving(this, relationship);
                }
            _relationships.Clear();
        }

        /// <summary>
        /// Fügt eine Verwandschaft zwischen zwei Personen ein. Die Rolle bestimmt, wie das Verhältnis im Detail beschaffen ist.
        /// </summary>
        public bool AddRelative(IPerson relative, RoleOfRelationship role)
        {
            // The Linker must succeed first; if it refuses the role, the engine is never asked and
            // false is returned.
            var linker = new Linker(this, relative);
            if (!linker.Link(role))
                return false;
            return _relationEngine.AddRelative(this, relative, role);
        }

        public void CompleteRelationships()
        {
            _relationEngine.VerwandschaftErgaenzen(this);
        }

        /// <summary>
        ///   Entfernt die Verwandschaft einer Person, wenn vorhanden.
        /// </summary>
        public bool RemoveRelative(IPerson relative)
        {
            // Unlinking runs unconditionally and its result is ignored; the engine's answer
            // decides the return value.
            var linker = new Linker(this, relative);
            linker.Unlink();            
            return _relationEngine.RemoveRelative(this, relative);
        }

        /// <summary>
        /// Entfernt alle Verwandten
        /// </summary>
        public void RemoveAllRelatives()
        {
            _relationEngine.AlleVerwandtenEntfernen(this);
        }

        public void RemoveAllRelations()
        {
            using (LogManager.GetTracer(Logger.Logger))
            using (Scope.KeepProperty(typeof(Person), "Settings.EventsEnabled"))
            {
                // Event raising is switched off for the removals below inside the scope taken on
                // Settings.EventsEnabled.
                Settings.EventsEnabled = false;

                // Relatives are removed before friends.
                RemoveAllRelatives();
                RemoveAllFriends();
            }
        }

        public Relationship FindRelationshipWith(IPerson person)
        {
            return _relationEngine.FindeVerwandschaftZu(this, person);
        }

        public Relationship FindeVerwandschaftZu(string personName)
        {
            return _relationEngine.FindeVerwandschaftZu(this, personName);
        }

        public IPerson FindOnlyRelativeWithRole(RoleOfRelationship roleToFind, Gender genderToFind)
        {
            // Materialised into an array so the count can be checked before a single person is
            // returned.
            var relatedPersons = _relationEngine.FindRelatedPersons(this, roleToFind, genderToFind).Persons().ToArray();
            // More than one match is an error; no match returns null through FirstOrDefault.
            if (relatedPersons.Length > 1)
            {
                throw new ArgumentException(
                    ResourceManager.GetMessage(
                        "zur_person_0_sind_mehrere_perssonen_mit_der_rolle_1_definiert_",
                        new object[] { Name, roleToFind }));
            }
            return relatedPersons.FirstOrDefault();
        }

        public IEnumerable<Relationship> FindRelativesWithRole(RoleOfRelationship roleToFind, Gender genderToFind)
        {
            return _relationEngine.FindRelatedPersons(this, roleToFind, genderToFind);
        }

        /// <summary>
        /// Results are written into the caller's collection rather than returned.
        /// </summary>
        public void FindAncestors(ICollection<Relationship> lst)
        {
            _relationEngine.FindeVorfahren(this, lst);
        }

        /// <summary>
        ///   Löscht die Person
        /// </summary>
        public void Delete()
        {
            // Deleting only removes relations and friendships; the person's own data stays as it
            // is.
            using (LogManager.GetTracer(Logger.Logger))
                RemoveAllRelations();
        }

        public bool HasEventOfType(EventType typ)
        {
            return EventsOfType(typ).Any();
        }

        public IPersonEvent GetEvent(int eventIndex)
        {
            // An index outside the list yields null instead of throwing.
            if (eventIndex < 0 || eventIndex >= _personEvents.Count)
                return null;
            return _personEvents[eventIndex];
        }

        public bool AddPersonEvent(PersonEvent personEvent)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                // An event already in the list is rejected with false rather than an exception.
                if (PersonEvents.Contains(personEvent))
                    return false;
                // Birth and death may each occur once per person, and a second one throws.
                if (personEvent.EventType == EventType.Birth)
                {
                    if (HasEventOfType(EventType.Birth))
                    {
                        throw new ArgumentException(
                            ResourceManager.GetMessage(
                                "fuer_die_person_0_wurde_bereits_ein_geburt_ereignis_definiert_",
                                new object[] { Name }));
                    }
                }
                else if (personEvent.EventType == EventType.Death)
                {
                    if (HasEventOfType(EventType.Death))
                    {
                        throw new ArgumentException(
                            ResourceManager.GetMessage(
                                "fuer_die_person_0_wurde_bereits_ein_todes_ereignis_definiert_",
                                new object[] { Name }));
                    }
                    // Recording a death ends the active partnership, which in turn can remove the
                    // partner's biological children as stepchildren.
                    var partner = PartnerInformations.ActivePartnerOf(this);
                    if (partner != null)
                        SetActivePartner(partner, false);
                }
                else if (personEvent.EventType == EventType.Christening && HasEventOfType(EventType.Christening))
                    throw new ArgumentException(
                        ResourceManager.GetMessage("zur_person_0_sind_mehrere_ereignisse_vom_typ_1_definiert_",
                                                   new object[]
                                                       {
                                                           Name,
                                                           Converter.ConvertToString<EventType>(EventType.Christening)
                                                       }));
                // Moves are registered through AddMoveToPlace before the event joins the list.
                var moveToPlace = personEvent as MoveToPlace;
                if (moveToPlace != null)
                    AddMoveToPlace(moveToPlace);

                // Subscribing before the add lets date changes on this event reach
                // OnEventDateChange from then on.
                personEvent.DateChange += OnEventDateChange;

                _personEvents.Add(personEvent);

                // The back reference to the owning person is set before PersonEventAdded and
                // AfterAdd run, so both can reach this person through the event.
                personEvent.GetPerson = () => this;
                PersonEventAdded?.Invoke(this, personEvent);

                // A place notification is only raised for moves that carry a location name.
                if (moveToPlace != null && (personEvent.LocationName != null))
                {
                    OnPersonOrtAngelegt(moveToPlace, this);
                }

                // The event's own follow-up result is returned, but only after AssertValid has
                // checked the person.
                var ergebnis = personEvent.AfterAdd(this);
                this.AssertValid();

                return ergebnis;
            }
        }

        public bool UpdatePersonEvent(IPersonEvent personEvent, IEventTime fromDate, IEventTime toDate)
        {
            // The new time is stored first, and the previous time is handed to AfterUpdate so it
            // can compare old and new.
            personEvent.EventTime = toDate;
            return personEvent.AfterUpdate(this, fromDate);
        }

        public bool RemovePersonEvent(IPersonEvent personEvent)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                var personEventObj = personEvent as PersonEvent;
                // The position is captured before removal so a rejected removal can put the event
                // back in the same place.
                var index = _personEvents.IndexOf(personEventObj);

                if (!_personEvents.Remove(personEventObj))
                    return false;

                // If the event refuses its own removal, it is reinserted at its old index and
                // false is returned.
                if (!personEvent.AfterRemove(this))
                {
                    _personEvents.Insert(index, personEventObj);

                    return false;
                }

                return true;
            }
        }

        #endregion

        #region Eigene Members

        /// <summary>
        /// fährt einige Plausibilitätschecks, die für den Kern unabhängig sind 
        /// </summary>
        public void PlausibilityChecks(IBusinessobjectStatusFacility<IPerson> bosf)
        {
            using (LogManager.GetTracer(Logger.Logger))
            { 
                // Core validity is asserted before any rule runs.
                AssertValid();
                // Rules laufen lassen.
                foreach (var rule in PersonRulesEngine.Rules)
                {
                    // Every registered rule reports into the same status facility.
                    rule.Validate(bosf, this);
                }
            }
        }

        /// <summary>
        /// Ist CanBeSaved nicht confom gibt es eine Fehlermeldung.
        /// </summary>
        public bool CanBeSaved(out string message)
        {
            using (LogManager.GetTracer(Logger.Logger))
            { 
                // On success the message is empty; on failure it holds a resource key, not display
                // text.
                message = "";
                // A missing or empty name is the only reason checked for refusing a save.
                if (string.IsNullOrEmpty(Name))
                {
                    message = "die_person_verfuegt_ueber_keinen_namen_";
                    return false;
                }
                return true;
            }
        }

        public bool CanBeSaved()
        {
            using (LogManager.GetTracer(Logger.Logger))
            { 
            string message;
            return CanBeSaved(out message);
            }
        }

        /// <summary>
        /// Prüft, obn die Person mit <paramref name="related"/> verwandt ist.
        /// </summary>
        /// <param name="related">Der Verwandschaftkandidat</param>
        /// <returns>true, wenn related die Person in irgendeiner Form verwandt ist</returns>
        public bool IsRelationshipDefined(IPerson related, RoleOfRelationship role)
        {
            // A person is never treated as related to itself; the same self check guards the other
            // relationship queries below.
            if (related == this) return false;
            return _relationEngine.IstVerwandtschaftDefiniert(this, related, role);
        }

        public bool IsRelationshipDefined(IPerson related)
        {
            if (related == this) return false;
            return _relationEngine.IstVerwandtschaftDefiniert(this, related);
        }

        public bool IsConsanguineRelationshipDefined(IPerson related)
        {
            if (related == this) return false;
            return _relationEngine.IstBlutsVerwandtschaftDefiniert(this, related);
        }

        public bool IsIndirectRelationshipDefined(IPerson related)
        {
            if (related == this) return false;
            return _relationEngine.IstIndirekteVerwandtschaftDefiniert(this, related);
        }

        public bool CanBeFriendOf(IPerson testPerson)
        {
            return _relationEngine.CanBeFriendOf(this, testPerson);
        }

        public bool IsFriendOf(IPerson testPerson)
        {
            // Answers from this person's own friend set, without asking the engine.
            return Freunde.Contains(testPerson);
        }

        public bool CanBePartnerOf(IPerson testPerson)
        {
            return _relationEngine.CanBePartnerOf(this, testPerson);
        }

        public bool IsPartnerOf(IPerson testPerson)
        {
            return _relationEngine.IsPartner(this, testPerson);
        }

        public bool CanRemovePartner(IPerson testPerson, ICommonChildren commonChildren)
        {
            // True when the test person is non-null and currently a partner.
            return testPerson != null && IsPartnerOf(testPerson);
        }
        public bool CanRemovePartner(IPerson testPerson)
        {
            return CanRemovePartner(testPerson, null);
        }

        public bool CanBeChildOf(IPerson testPerson, RelationRoleContext context)
        {
            return _relationEngine.CanBeChildOf(this, testPerson, context);
        }

        public bool IsChildOf(IPerson testPerson)
        {
            // Looks at the other person's children list, so the answer depends on that side's
            // relationships.
            return testPerson.Kinder.Any(r => r.Relative == this);
        }

        public bool CanBeSiblingOf(IPerson testPerson)
        {
            return _relationEngine.CanBeSiblingOf(this, testPerson);
        }

        public bool IsSiblingOf(IPerson testPerson)
        {
            // Checks all kinds of siblings held in AllSiblings.
            return AllSiblings.Any(r => r.Relative == testPerson);
        }

        public bool CanBeParentOf(IPerson testPerson, RelationRoleContext context)
        {
            return _relationEngine.CanBeParentOf(this, testPerson, context);
        }

        public bool IsParentOf(IPerson testPerson)
        {
            // Mirrors IsChildOf by scanning the other person's parents list.
            return testPerson.Eltern.Any(r => r.Relative == this);
        }

        #endregion

        #region Object Overrides

        public override string ToString()
        {
            using (LogManager.GetTracer(Logger.Logger))
            { 
            // Builds the display text: Rufname R, Spitzname S, Nachname N, Geburtsname G, born
            // 1900, died 1970 gives "R (S) N [G] (1900-1970)".
            var ergebnis = Rufname;

            if (!string.IsNullOrEmpty(Spitzname))
                ergebnis += " (" + Spitzname + ")";

            ergebnis += " " + Nachname;

            // The birth name is shown only when it is set and differs from the current surname.
            if ((Nachname != Geburtsname) && (!string.IsNullOrEmpty(Geburtsname)))
                ergebnis += " [" + Geburtsname + "]";

            var geburtsdatum = PersonEventHelper.YearOfDate(Birth);
            var sterbedatum = PersonEventHelper.YearOfDate(Death);

            // Only a birth year gives " *1900", only a death year gives " +1970", and with neither
            // no year is added.
            if (geburtsdatum != null)
                if (sterbedatum != null)
                    ergebnis += " (" + geburtsdatum.Value + "-" + sterbedatum.Value + ")";
                else
                    ergebnis += " *" + geburtsdatum.Value;
            else if (sterbedatum != null)
                    ergebnis += " +" + sterbedatum.Value;

                return ergebnis;
            }
        }

        //  Vergleiche die beiden Objekte und gibt für den Vergleich einen Wert zurück.
        public int CompareTo(object obj)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                // A null argument sorts before any person.
                if (obj == null) return 1;

                if (obj == this) return 0;

                // Comparing with anything other than a Person throws rather than returning an
                // order.
                if (!(obj is Person personObj))
                    throw new ArgumentException(string.Format("Ungültiger Objekttyp '{0}'", obj), "obj");

                // Ordering is by the ToString display text, ignoring case, so two different
                // persons with the same name and years compare as equal.
                return String.Compare(ToString(), personObj.ToString(), StringComparison.OrdinalIgnoreCase);
            }
        }

        #endregion

    }
}
