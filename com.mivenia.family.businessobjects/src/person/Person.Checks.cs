/*
 * Gives Person its equality comparison with a readable reason for the first difference,
 * plausibility checks run when relationships or moving places are added, and its serialization
 * description. Attributes and Nodes describe the scalar values and child collections. CreateFor
 * builds the same child nodes with element factories, and AfterLoad then links each read
 * relationship back to this person. The nested RelationEngine holds static switches and, on its
 * first use, attaches the BirthOfChildCalculation handlers to Person's static relationship and
 * birthday events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.@event;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using System.Globalization;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.assertions;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.family.businessobjects.interfaces;

namespace com.mivenia.family.businessobjects.person {
    public partial class Person : SerializableObject, IPerson {
        /// <summary>
        /// Compares this person with obj step by step and stops at the first mismatch, writing a
        /// German description of it into unterschied. The relationship check is driven by this
        /// person's list: each relative is looked up in p by name. Then given names, surname,
        /// primary address, age statement and age are compared in that order.
        /// </summary>
        public bool IsEqualTo(object obj, out string unterschied) {
            using (LogManager.GetTracer(Logger.Logger)) {
                // Starts empty so callers get an empty string on every successful path, including
                // the same-reference shortcut below.
                unterschied = string.Empty;
                if (obj == null) {
                    unterschied = "Vergleichsobjekt ist null";
                    return false;
                }
                if (obj == this) {
                    return true;
                }
                Person p = obj as Person;
                if (p == null) {
                    unterschied = "Vergleichsobjekt ist keine Person";
                    return false;
                }
                foreach (Relationship relations in Relationships) {
                    // Matches by the relative's Name, not by object identity, so the two persons
                    // may hold different relative objects as long as the names agree.
                    Relationship pTo = p.FindeVerwandschaftZu(relations.Relative.Name);
                    if (pTo == null) {
                        unterschied = "Verwandschaft des Vergleichsobjektes zu " + relations.Relative.Name + " ist null";
                        return false;
                    }
                    if (!relations.RelationDescription.Short.Equals(pTo.RelationDescription.Short)) {
                        unterschied = "Verwandschaftsbeziehung des Vergleichsobjektes zu " + relations.Relative.Name + " ist " + pTo.RelationDescription.Short + " statt " + relations.RelationDescription.Short;
                        return false;
                    }
                    if (relations.RoleAsString != pTo.RoleAsString) {
                        unterschied = "Verwandschaftsrolle des Vergleichsobjektes zu " + relations.Relative.Name + " ist " + pTo.RoleAsString + " statt " + relations.RoleAsString;
                        return false;
                    }
                    // Relative and Ego are compared by their ToString text, not by reference.
                    if (relations.Relative.ToString() != pTo.Relative.ToString()) {
                        unterschied = "Verwandschaft des Vergleichsobjektes zu " + relations.Relative.Name + " ist " + pTo.Relative.ToString() + " statt " + relations.Relative.ToString();
                        return false;
                    }
                    if (relations.Ego.ToString() != pTo.Ego.ToString()) {
                        unterschied = "Verwandschaft der Ausgangsperson des Vergleichsobjektes zu " + relations.Relative.Name + " ist " + pTo.Ego.ToString() + " statt " + relations.Ego.ToString();
                        return false;
                    }
                    if (!relations.Age.Equals(pTo.Age)) {
                        unterschied = "VW Alter ist " + pTo.Age.ToString() + " statt " + relations.Age.ToString();
                        return false;
                    }
                    if (!relations.Alive.Equals(pTo.Alive)) {
                        unterschied = "VW Lebt ist " + pTo.Alive.ToString() + " statt " + relations.Alive.ToString();
                        return false;
                    }
                }
                if (Vornamen != p.Vornamen) {
                    unterschied = "Vornamen ist " + p.Vornamen + " statt " + Vornamen;
                    return false;
                }
                if (Nachname != p.Nachname) {
                    unterschied = "Nachname ist " + p.Nachname + " statt " + Nachname;
                    return false;
                }
                // XOR is true when exactly one side has a primary address, e.g. this null and p
                // set gives true ^ false = true, so the persons differ; both null passes.
                if (this.PrimaryAddress == null ^ p.PrimaryAddress == null) {
                    unterschied = "Adressen sind unterschiedlich";
                    return false;
                }
                // When both addresses exist only their LocationId is compared; other address
                // fields do not count.
                if (this.PrimaryAddress != null && p.PrimaryAddress != null && this.PrimaryAddress.LocationId != p.PrimaryAddress.LocationId) {
                    unterschied = "Adressen sind unterschiedlich";
                    return false;
                }
                if (this.Altersangabe != p.Altersangabe) {
                    unterschied = "Altersangabe " + p.Altersangabe + " statt " + this.Altersangabe;
                    return false;
                }
                // Age is nullable, so the lifted != treats null and null as equal and null against
                // any value as different; the message prints "null" for a missing side.
                if (this.Age != p.Age) {
                    // Invariant culture keeps the number text independent of the current thread
                    // culture.
                    unterschied = "Alter ist " + (p.Age.HasValue ? p.Age.Value.ToString(CultureInfo.InvariantCulture) : "null") + " statt " + (this.Age.HasValue ? this.Age.Value.ToString(CultureInfo.InvariantCulture) : "null");
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Meldet den Ort an, sofern er benannt und noch nicht vorhanden ist.
        /// </summary>
        private void AddMoveToPlace(MoveToPlace ort) {
            // Both guards return silently, so a nameless or already known place is never reported
            // through OnPersonOrtAngelegt.
            using (LogManager.GetTracer(Logger.Logger)) {
                if (string.IsNullOrEmpty(ort.LocationName))
                    return;
                if (MoveToPlaceExists(ort))
                    return;

                OnPersonOrtAngelegt(ort, this);
            }
        }

        /// <summary>
        /// Filters the person's events by runtime type; the query is lazy and reads _personEvents
        /// anew on each enumeration.
        /// </summary>
        private IEnumerable<MoveToPlace> MoveToPlaces() {
            return this._personEvents.OfType<MoveToPlace>();
        }

        /// <summary>
        /// Runs only for a biological child role: any other role and a step child return at once.
        /// Without a registered status facility from the application's root services no rule runs
        /// at all. Otherwise the parents' minimum age and the father's and mother's maximum age
        /// rules are validated against this person, in that order.
        /// </summary>
        private void PruefungAlterEltern(RoleOfRelationship rolle) {
            using (LogManager.GetTracer(Logger.Logger)) {
                Kind k = rolle as Kind;
                if (k == null)
                    return;

                if (k.IstStiefKind)
                    return;

                var statusFacility = Application.Instanz.GetRootService<IBusinessobjectStatusFacility<IPerson>>();
                if (statusFacility != null) {
                    PersonRulesEngine.Rule("Mindestalter Eltern").Validate(statusFacility, this);
                    PersonRulesEngine.Rule("Hoechstalter Vater").Validate(statusFacility, this);
                    PersonRulesEngine.Rule("Hoechstalter Mutter").Validate(statusFacility, this);
                }
            }
        }

        /// <summary>
        /// Applies only to full siblings: step and half siblings are skipped, since they need not
        /// share both parents.
        /// </summary>
        private void PruefungGeschwisternUndEltern(IPersonData verwandter, RoleOfRelationship rolle) {
            using (LogManager.GetTracer(Logger.Logger)) {
                Geschwister g = rolle as Geschwister;
                if (g == null)
                    return;

                if (g.IstStiefGeschwister || g.IstHalbGeschwister)
                    return;

                IPerson mum = this.BiologicalMother;
                IPerson vmum = verwandter.BiologicalMother;
                // Reference comparison of the biological mothers; e.g. own mother A and the
                // sibling's mother B log a warning, while an unknown mother on either side logs
                // nothing. The relationship is not rejected.
                if (mum != null && vmum != null && mum != vmum)
                    Logger.WarnFormat("Die Mutter {0} des angegebenen Geschwisters {1} ist nicht plausibel zur eigenen Mutter {2}",
                        vmum.Name, verwandter.Name, mum.Name);

                IPerson dad = this.BiologicalFather;
                IPerson vdad = verwandter.BiologicalFather;
                // Same check for the fathers, also only a warning.
                if (dad != null && vdad != null && dad != vdad)
                    Logger.WarnFormat("Der Vater {0} des angegebenen Geschwisters {1} ist nicht plausibel zum eigenen Vater {2}",
                        vdad.Name, verwandter.Name, dad.Name);
            }
        }

        /// <summary>
        /// Looks for an existing moving place with exactly the same name, using ordinal,
        /// case-sensitive string equality. A nameless event always yields false, so nameless places
        /// are never treated as duplicates.
        /// </summary>
        private bool MoveToPlaceExists(PersonEvent movingToPlace) {
            using (LogManager.GetTracer(Logger.Logger)) {
                if (!string.IsNullOrEmpty(movingToPlace.LocationName)) {
                    IEnumerable<MoveToPlace> marriages = this.MoveToPlaces();
                    foreach (MoveToPlace m in marriages) {
                        if (m.LocationName == movingToPlace.LocationName)
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Runs each assertion from Assertions.PersonAssertions against this person in the order
        /// the sequence yields them.
        /// </summary>
        internal void AssertValid() {
            using (LogManager.GetTracer(Logger.Logger)) {
                foreach (var assertion in Assertions.PersonAssertions()) {
                    assertion.Assert(this);
                }
            }
        }

        /// <summary>
        /// &amp;&amp; binds tighter than ||, so a marriage matches with this person as husband and
        /// partner as wife, or the other way round; both sides are compared by reference.
        /// </summary>
        public bool HasMarriageWith(IPersonRouting partner) {
            return EventsOfType(EventType.Marriage).OfType<Marriage>().Any(m => m.Husband == this && m.Wife == partner || m.Wife == this && m.Husband == partner);
        }

        #region IPerson Members

        /// <summary>
        /// The display name is simply Name.
        /// </summary>
        public string DisplayingName {
            get { return this.Name; }
        }

        public bool IsMale {
            get { return this.Geschlecht == Gender.Male; }
        }
        /// <summary>
        /// Each access builds a new dictionary keyed by the relative with the role's attributes as
        /// value; ToDictionary throws ArgumentException if the same relative appears twice in
        /// Eltern.
        /// </summary>
        public IDictionary<IPersonRouting, RelationAttributes> Parents {
            get { return this.Eltern.ToDictionary<Relationship, IPersonRouting, RelationAttributes>((p) => { return p.Relative; }, (p) => { return p.Role.RoleAttributes; }); }
        }

        /// <summary>
        /// Same construction over Kinder, with the same duplicate-key rule.
        /// </summary>
        public IDictionary<IPersonRouting, RelationAttributes> Children {
            get { return this.Kinder.ToDictionary<Relationship, IPersonRouting, RelationAttributes>((p) => { return p.Relative; }, (p) => { return p.Role.RoleAttributes; }); }
        }

        /// <summary>
        /// Same construction over AllSiblings, so step and half siblings are included if that list
        /// holds them.
        /// </summary>
        public IDictionary<IPersonRouting, RelationAttributes> Siblings {
            get { return this.AllSiblings.ToDictionary<Relationship, IPersonRouting, RelationAttributes>((p) => { return p.Relative; }, (p) => { return p.Role.RoleAttributes; }); }
        }

        public IDictionary<IPersonRouting, RelationAttributes> Partners {
            // A partner whose CurrentPartner is this relationship's Ego gets
            // RelationAttributes.None, any other partner is marked Ex.
            get { return this.Partner.ToDictionary<PartnerRelationship, IPersonRouting, RelationAttributes>((p) => { return p.Relative; }, (p) => { return p.Ego == p.Relative.CurrentPartner ? RelationAttributes.None() : RelationAttributes.Ex(); }); }
        }

        /// <summary>
        /// OfType drops friends that do not implement IPersonRouting, and null entries.
        /// </summary>
        public IEnumerable<IPersonRouting> Friends {
            get { return this.Freunde.OfType<IPersonRouting>(); }
        }

        #endregion

        /// <summary>
        /// Reports a fixed version, creating a new ObjectVersion on every read.
        /// </summary>
        public override ObjectVersion Version {
            get { return new ObjectVersion("1.0.0"); }
        }

        public override Guid Id {
            get { return this._id; }
            set { this._id = value; }
        }

        /// <summary>
        /// Lazily yields one attribute per stored value. Each carries its serialized name, the
        /// current value and a lambda that writes a read value back to the same field or property.
        /// </summary>
        public override IEnumerable<IAttribute> Attributes {
            get {
                yield return new StringAttribute("fotoPath", true, this.PhotoPathesJoined, (s) => { this.PhotoPathesJoined = s; });
                yield return new StringAttribute("fotoDescr", true, this.PhotoDescriptionsJoined, (s) => { this.PhotoDescriptionsJoined = s; });
                yield return new NullableBoolAttribute("alive", true, this._lebt, (b) => { this._lebt = b; });
                yield return new EnumAttribute<Gender>("gender", this._geschlecht, (g) => { this._geschlecht = g; });
                yield return new DateTimeAttribute("lastChange", true, this.LastChange, (d) => { this.LastChange = d; });
                yield return new StringAttribute("gedcomId", true, this.GedcomId, (s) => { this.GedcomId = s; });
                yield return new StringAttribute("preName", true, this._namensVorsatz, (s) => { this._namensVorsatz = s; });
                yield return new StringAttribute("givenName", true, this._rufname, (s) => { this._rufname = s; });
                yield return new StringAttribute("nickName", true, this._spitzname, (s) => { this._spitzname = s; });
                yield return new StringAttribute("surName", true, this._nachname, (s) => { this._nachname = s; });
                yield return new StringAttribute("nameAtBirth", true, this._geburtsname, (s) => { this._geburtsname = s; });
                // A missing value read back is stored as false through GetValueOrDefault, since
                // the field itself is not nullable.
                yield return new NullableBoolAttribute("birthNameSuppressed", true, this._birthNameSuppressed, (b) => { this._birthNameSuppressed = b.GetValueOrDefault(); });
                yield return new StringAttribute("title", true, this._namensZusatz, (s) => { this._namensZusatz = s; });
                yield return new StringAttribute("note", true, this.Note, (s) => { this.Note = s; });
                yield return new StringAttribute("educationDegree", true, this.EducationDegree, (s) => { this.EducationDegree = s; });
                yield return new StringAttribute("educationLocation", true, this.EducationLocation, (s) => { this.EducationLocation = s; });
                yield return new StringAttribute("educationDate", true, this.EducationDate, (s) => { this.EducationDate = s; });
                yield return new StringAttribute("occupation1", true, this.OccupationOne, (s) => { this.OccupationOne = s; });
                yield return new StringAttribute("occupation2", true, this.OccupationTwo, (s) => { this.OccupationTwo = s; });
                yield return new GuidAttribute("fatherId", true, this.FatherId, (s) => { this.FatherId = s; });
                yield return new GuidAttribute("motherId", true, this.MotherId, (s) => { this.MotherId = s; });
            }
        }

        /// <summary>
        /// Child collections for serialization; each name here must match a case in CreateFor,
        /// which builds the same nodes with element factories.
        /// </summary>
        public override IEnumerable<ISerializable> Nodes {
            get {
                yield return new SerializableStringList("GivenNames", ListeVornamen, AddVorname);
                yield return new SerializableList<PersonAddress>("AddressLocations", _addressLocations, false);
                yield return new SerializableList<IContact>("ContactData", _contactData, false);
                yield return new SerializableList<PersonEvent>("Events", _personEvents, false);
                yield return new SerializableList<Relationship>("Relatives", _relationships, false);
                yield return new SerializableList<IPerson>("Friends", _friends, false);
                yield return new SerializableReference("PartnerInfos", this._partnerInfos);
            }
        }

        /// <summary>
        /// Maps a child node name to a node that can rebuild its elements; any name not listed
        /// throws ArgumentException naming the node and this type.
        /// </summary>
        public override ISerializable CreateFor(string nodeName) {
            switch (nodeName) {
                case "GivenNames":
                    return new SerializableStringList(nodeName, ListeVornamen, AddVorname);
                case "AddressLocations":
                    return new SerializableList<PersonAddress>(nodeName, _addressLocations,
                        n => new PersonAddress() { GetPerson = () => { return this; } }, false);
                case "ContactData":
                    return new SerializableList<IContact>(nodeName, _contactData, n => {
                        // Picks the contact type by the element's node name; any other name
                        // produces null.
                        switch (n) {
                            case "PhoneNumber": return new PhoneNumber();
                            case "EmailAddress": return new EmailAddress();
                            case "Website": return new Website();
                        }
                        return null;
                    }, false);
                case "Events":
                    return new SerializableList<PersonEvent>(nodeName, _personEvents, n => {
                        // Each event is created from its node name, subscribed to
                        // OnEventDateChange and given its owner before being returned to the list.
                        PersonEvent evt = PersonEvent.Create(n);

                        evt.DateChange += OnEventDateChange;
                        evt.GetPerson = () => { return this; };
                        return evt;
                    }, false);
                case "Relatives":
                    // Relationships are created without their Ego; AfterLoad sets it once loading
                    // is done.
                    return new SerializableList<Relationship>(nodeName, _relationships, n => new Relationship(), false);
                case "Friends":
                    return new SerializableList<IPerson>(nodeName, _friends, n => new Person(), false);
                case "PartnerInfos":
                    return new SerializableReference(nodeName,
                        t => _partnerInfos = new partners.PartnerInformations(), null);
            }
            throw new ArgumentException(String.Format("nodeName=<{0}> unknown for {1}", nodeName,
                this.GetType().Name));
        }

        /// <summary>
        /// Setzt nach der Deserialisierung fuer alle Beziehungen die Ausgangsperson.
        /// </summary>
        public override void AfterLoad() {
            // Needs the Relatives list to be filled first; relationships created in CreateFor have
            // no Ego until this loop runs.
            foreach (var relationship in this._relationships) {
                relationship.SetEgo(this);
            }
        }

        public partial class RelationEngine
        {
            /// <summary>
            /// Static switches shared by all callers in the process, not per person.
            /// </summary>
            public static bool FastRelations { get; set; }
            public static bool PlausiChecks { get; set; }
            public static bool Update { get; set; }
            public static ICommonChildren CommonChildren { get; set; }

            /// <summary>
            /// Runs once, before the first access to any RelationEngine static member. It sets the
            /// default switches and subscribes the BirthOfChildCalculation handlers to Person's
            /// static events, so those handlers are attached only once.
            /// </summary>
            static RelationEngine() {
                FastRelations = false;
                PlausiChecks = true;
                Update = false;

                Person.RelationshipAdded += BirthOfChildCalculation.RelationshipAdded;
                Person.RelationshipRemoving += BirthOfChildCalculation.RelationshipRemoving;
                Person.PersonGeburtstagGespeichert += BirthOfChildCalculation.BirthdayDefined;
                Person.PersonGeburtstagGeloescht += BirthOfChildCalculation.BirthdayRemoved;
            }

            /// <summary>
            /// Restores the three switches to the static constructor's defaults; CommonChildren and
            /// the event subscriptions stay as they are.
            /// </summary>
            internal static void InitForTest() {
                FastRelations = false;
                PlausiChecks = true;
                Update = false;
            }

            /// <summary>
            /// Separate controller instances, one for adding and one for removing relations.
            /// </summary>
            private static readonly RelationController ControllerAddRelations = new RelationController();
            private static readonly RelationController ControllerRemoveRelations = new RelationController();
            
            /// <summary>
            /// Formats the message once to ask AssertionContext whether it is suppressed, and logs
            /// the warning with the same format and arguments only if it is not.
            /// </summary>
            private static void WarnFormatOnce(string format, params object[] parameters) {
                if (!AssertionContext<IPerson>.Suppressed(string.Format(format, parameters)))
                    Logger.WarnFormat(format, parameters);
            }
            /// <summary>
            /// Maps any parent, sibling or child role to the shared basic object of its kind,
            /// dropping step or half detail; any other role is returned unchanged.
            /// </summary>
            private static RoleOfRelationship BasicRole(RoleOfRelationship role) {
                using (LogManager.GetTracer(Logger.Logger)) {
                    if (role is Eltern)
                        return verwandschaft.eltern.Eltern.Objekt;
                    if (role is Geschwister)
                        return Geschwister.GeschwisterObjekt;
                    if (role is Kind)
                        return Kind.Objekt;
                    return role;
                }
            }
            /// <summary>
            /// A role counts as step only if it is a step parent, step child or step sibling; any
            /// other role, and null, gives false.
            /// </summary>
            public bool IstStief(RoleOfRelationship role) {
                Eltern eltern = role as Eltern;
                if (eltern != null) {
                    return eltern.IstStiefEltern;
                }
                Kind kind = role as Kind;
                if (kind != null) {
                    return kind.IstStiefKind;
                }
                Geschwister g = role as Geschwister;
                return g != null && g.IstStiefGeschwister;
            }
            /// <summary>
            /// Only a sibling role can be half; anything else, including null, gives false.
            /// </summary>
            public bool IstHalb(RoleOfRelationship p) {
                Geschwister g = p as Geschwister;
                return g != null && g.IstHalbGeschwister;
            }

            /// <summary>
            /// Returns the role of the first relationship of ego whose relative is the same object
            /// as verwandter, or null if none matches; only verwandter is asserted not null.
            /// </summary>
            public RoleOfRelationship Verwandtschaftsrolle(IPersonData ego, IPerson verwandter) {
                using (LogManager.GetTracer(Logger.Logger)) {
                    Assert.AssertNotNull(verwandter, "AssertNotNull verwandter");
                    foreach (Relationship r in ego.Relationships) {
                        if (r.Relative == verwandter)
                            return r.Role;
                    }
                    return null;
                }
            }
        }
    }
}
