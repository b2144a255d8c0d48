/*
 * Exposes one person for editing and display by forwarding almost every property to the wrapped
 * IPerson at the moment of access, so reads show the person's current state and writes change it
 * at once. Gender is translated between the domain Gender and the editing enumeration, always
 * passing through the Geschlecht property. Birth and death dates are written through the static
 * SetBirth and SetDeath, which update the event and then raise change notifications on the
 * concrete Person. Events and addresses are rebuilt as new wrappers on every read, and Wohnort and
 * AddressShort build on the address list and take its first entry.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.attributes;

namespace com.mivenia.family.dto
{
    /// <summary>
    /// Binding wrapper over an IPerson; nearly every property reads or writes the wrapped person
    /// directly, so edits take effect right away.
    /// </summary>
    public class PersonDto : IPersonDto, ITechnicalService, IApplicationService
    {
        /// <summary>
        /// Nothing is cached beside this field; each property reads the person when it is called,
        /// so the DTO never holds values that can go stale.
        /// </summary>
        private readonly IPerson person;

        /// <summary>
        /// There is no null check; with a null person every forwarding member throws a
        /// NullReferenceException on first use.
        /// </summary>
        public PersonDto(IPerson person)
        {
            this.person = person;
        }

        /// <summary>
        /// Returns the very instance held in the field, so changes made through it are seen by this
        /// wrapper as well.
        /// </summary>
        public IPerson EncapsulatedPerson => person;

        [Family.Enumerations.KnownGender]
        public enumerations.GeschlechtType GeschlechtEnum
        {
            // Maps the domain Gender to the enumeration used for editing; any value outside the
            // three known ones throws rather than being shown as a default.
            get
            {
                // A new GeschlechtType is built on every read, so setting Value on the returned
                // object does not reach the person; only assigning GeschlechtEnum does.
                enumerations.GeschlechtType geschlechtEnum = new enumerations.GeschlechtType();
                switch (Geschlecht)
                {
                    case Gender.Male:
                        geschlechtEnum.Value = enumerations.GeschlechtType.Geschlecht.GeschlechtMaennlich;
                        break;
                    case Gender.Female:
                        geschlechtEnum.Value = enumerations.GeschlechtType.Geschlecht.GeschlechtWeiblich;
                        break;
                    case Gender.Unknown:
                        geschlechtEnum.Value = enumerations.GeschlechtType.Geschlecht.GeschlechtUnbekannt;
                        break;
                    default:
                        // For example, a Gender cast from an int outside the three handled values
                        // ends here instead of being shown as unknown.
                        throw new System.ArgumentOutOfRangeException();
                }

                return geschlechtEnum;
            }
            set
            {
                // The reverse mapping goes through Geschlecht, so the write lands on the person.
                switch (value.Value)
                {
                    case enumerations.GeschlechtType.Geschlecht.GeschlechtMaennlich:
                        Geschlecht = Gender.Male;
                        break;
                    case enumerations.GeschlechtType.Geschlecht.GeschlechtWeiblich:
                        Geschlecht = Gender.Female;
                        break;
                    case enumerations.GeschlechtType.Geschlecht.GeschlechtUnbekannt:
                        Geschlecht = Gender.Unknown;
                        break;
                    default:
                        // Because the throw happens before any assignment, an unmapped value
                        // leaves the person's gender unchanged.
                        throw new System.ArgumentOutOfRangeException();
                }
            }
        }

        public string NamensVorsatz
        {
            get { return person.NamensVorsatz; }
            set { person.NamensVorsatz = value; }
        }

        public string Rufname
        {
            get { return person.Rufname; }
            set { person.Rufname = value; }
        }

        [StringCase(needsUppercase: true, Severity = Severity.Warning)]
        [Mandatory]
        public string Vornamen
        {
            get { return person.Vornamen; }
            set { person.Vornamen = value; }
        }

        [StringCase(needsUppercase: true, Severity = Severity.Warning)]
        public string Spitzname
        {
            get { return person.Spitzname; }
            set { person.Spitzname = value; }
        }

        /// <summary>
        /// The image is chosen from the person's Silhouette on every read, so it follows changes to
        /// it without a refresh step here.
        /// </summary>
        public Image Icon => PersonTreeIcons.SihouetteIcon(person.Silhouette);

        [StringCase(needsUppercase: true, Severity = Severity.Warning)]
        [Mandatory]
        public string Nachname
        {
            get { return person.Nachname; }
            set { person.Nachname = value; }
        }

        public string NamensZusatz
        {
            get { return person.NamensZusatz; }
            set { person.NamensZusatz = value; }
        }

        /// <summary>
        /// Name, ExpliziterRufname and WeitereVornamen have no setter here; they can only change
        /// through the editable name properties above.
        /// </summary>
        public string Name => person.Name;

        public string ExpliziterRufname => person.ExpliziterRufname;

        public string WeitereVornamen => person.WeitereVornamen;

        public string Geburtsname
        {
            get { return person.Geburtsname; }
            set { person.Geburtsname = value; }
        }

        public Gender Geschlecht
        {
            get { return person.Geschlecht; }
            set { person.Geschlecht = value; }
        }

        /// <summary>
        /// Lebt allows null beside true and false, while IstVerstorben is a separate plain bool;
        /// both are forwarded on their own and no consistency between them is enforced here.
        /// </summary>
        public bool? Lebt
        {
            get { return person.Lebt; }
            set { person.Lebt = value; }
        }

        public bool IstVerstorben
        {
            get { return person.IstVerstorben; }
            set { person.IstVerstorben = value; }
        }

        /// <summary>
        /// Null whenever the person reports no age.
        /// </summary>
        public int? Alter => person.Age;

        public string KinderAngabe => person.KinderAngabe;

        public string GeschwisterAngabe => person.GeschwisterAngabe;

        public string PartnerAngabe => person.PartnerDescription;

        public string BestPartner => person.BestPartner;

        public string LebensDaten => person.LebensDaten;

        public string Altersangabe => person.Altersangabe;

        public string BiologicalMother => person.BiologicalMotherDescription;

        public string BiologicalFather => person.BiologicalFatherDescription;

        /// <summary>
        /// Unlike PersonEvents and Addresses, these relationship lists are passed on exactly as the
        /// person returns them, without wrapping.
        /// </summary>
        public List<Relationship> Eltern => person.Eltern;

        public List<Relationship> Muetter => person.Muetter;

        /// <summary>
        /// The property name differs from the member it reads: EigeneVaeter returns person.Vaeter.
        /// </summary>
        public List<Relationship> EigeneVaeter => person.Vaeter;

        public IEnumerable<Relationship> Verwandte => person.Relationships;

        public List<Relationship> DirekteVerwandte => person.DirekteVerwandte;

        public List<Relationship> NaheVerwandte => person.NaheVerwandte;

        public List<Relationship> Vorfahren => person.Vorfahren;

        public List<Relationship> VorfahrenVaeterlicherseits => person.VorfahrenVaeterlicherseits;

        public List<Relationship> VorfahrenMuetterlicherseits => person.VorfahrenMuetterlicherseits;

        public List<PartnerRelationship> Partner => person.Partner;

        /// <summary>
        /// Geschwister returns person.AllSiblings.
        /// </summary>
        public List<Relationship> Geschwister => person.AllSiblings;

        public List<Relationship> Kinder => person.Kinder;

        public List<Relationship> Nachkommen => person.Nachkommen;

        /// <summary>
        /// Entries that are not Person become null in the list, because of the as cast.
        /// </summary>
        public List<Person> Freunde => person.Freunde.ConvertAll(p => p as Person);

        public List<IPersonEventDto> PersonEvents
        {
            get
            {
                // A new list of new wrappers on each read; adding to or removing from the returned
                // list does not change the person.
                var erg = new List<IPersonEventDto>();
                foreach (var personEvent in person.PersonEvents)
                {
                    erg.Add(new PersonEventDto(personEvent));
                }

                return erg;
            }
        }

        /// <summary>
        /// The hard cast throws InvalidCastException when Application.Instanz is not a
        /// DallaNorApplication.
        /// </summary>
        public List<IPersonAddressDto> Addresses
        {
            get
            {
                // The location service is fetched from the main dialog of the running application,
                // so this getter needs the application and its main dialog to exist.
                var locationService = ((DallaNorApplication)Application.Instanz).MainDialog.GetService<ILocationService>();
                // One service instance is fetched per read and shared by every wrapper in the
                // returned list.
                var erg = new List<IPersonAddressDto>();
                foreach (var personAddress in person.AddressLocations)
                {
                    // Wrappers follow the order of person.AddressLocations, which decides which
                    // address Wohnort and AddressShort treat as the first.
                    erg.Add(new PersonAddressDto(locationService,personAddress));
                }

                return erg;
            }
        }

        public string EducationDegree
        {
            get { return person.EducationDegree; }
            set { person.EducationDegree = value; }
        }

        public string EducationLocation
        {
            get { return person.EducationLocation; }
            set { person.EducationLocation = value; }
        }

        public string EducationDate
        {
            get { return person.EducationDate; }
            set { person.EducationDate = value; }
        }

        public string OccupationOne
        {
            get { return person.OccupationOne; }
            set { person.OccupationOne = value; }
        }

        public string OccupationTwo
        {
            get { return person.OccupationTwo; }
            set { person.OccupationTwo = value; }
        }

        /// <summary>
        /// The order matters: the birth event is set first, then change notification, then the name
        /// notification, so listeners read the new date.
        /// </summary>
        public static void SetBirth(IPerson person, IEventTime eventTime)
        {
            // No factory is passed here, unlike in SetDeath, so how a missing Birth event is made
            // is left to PersonEventManagement; the following cast to Person throws
            // InvalidCastException for any other IPerson.
            PersonEventManagement.SetEventTechnicalDate(person,
                                                           EventType.Birth,
                                                           eventTime);
            ((Person) person).OnPersonChange();
            // Raised after a birth change too, since displayed names may include life dates.
            Person.OnPersonNameGeaendert(((Person)person), person.Name);
        }

        /// <summary>
        /// The getter returns the birth event's technical date text, the same form the setter
        /// accepts.
        /// </summary>
        public string Geburt
        {
            get { return PersonEventHelper.TechnicalDate(person.Birth); }
            // Each assignment builds an EventTime from the entered text and goes through SetBirth
            // with its notifications.
            set { SetBirth(person, new EventTime(value)); }
        }

        /// <summary>
        /// Both come from the same Birth event as Geburt, so they change after every Geburt
        /// assignment; they are null when the helper gives no value.
        /// </summary>
        public System.DateTime? Geburtstag => PersonEventHelper.YearMonthDay(person.Birth);
        public int? GeburtsJahr => PersonEventHelper.YearOfDate(person.Birth);

        /// <summary>
        /// A Death event is created with empty extra texts when none exists; unlike SetBirth, no
        /// name notification is raised.
        /// </summary>
        public static void SetDeath(IPerson person, IEventTime eventTime)
        {
            PersonEventManagement.SetEventTechnicalDate(person,
                                                           EventType.Death,
                                                           eventTime, (type, date) =>
                                                                              {
                                                                                  // The factory ignores the event type and builds a
                                                                                  // Death holding only the given date, with all three
                                                                                  // text fields empty.
                                                                                  return new Death(date,
                                                                                                      string.Empty,
                                                                                                      string.Empty,
                                                                                                      string.Empty );
                                                                              });
            ((Person) person).OnPersonChange();
        }

        /// <summary>
        /// Mirrors Geburt: the getter returns the death's technical date, and each assignment goes
        /// through SetDeath with its change notification.
        /// </summary>
        public string Tod
        {
            get { return PersonEventHelper.TechnicalDate(person.Death); }
            set { SetDeath(person, new EventTime(value)); }
        }

        /// <summary>
        /// Derived from the same Death event as Tod, so they follow each Tod assignment.
        /// </summary>
        public System.DateTime? Todestag => PersonEventHelper.YearMonthDay(person.Death);
        public int? TodesJahr => PersonEventHelper.YearOfDate(person.Death);


        public System.Guid Id => person.Id;

        /// <summary>
        /// Written straight into the person; no format check is made here.
        /// </summary>
        public string GedcomId
        {
            get { return person.GedcomId; }
            set { person.GedcomId = value; }
        }


        /// <summary>
        /// None of the setters in this class write LastChange themselves; it changes only when
        /// assigned here or by the person.
        /// </summary>
        public System.DateTime? LastChange
        {
            get { return person.LastChange; }
            set { person.LastChange = value; }
        }

        /// <summary>
        /// Reads and writes person.Note under a different name.
        /// </summary>
        public string NotizenAlsString
        {
            get { return person.Note; }
            set { person.Note = value; }
        }

        /// <summary>
        /// The contact list is returned as the person provides it, without wrapping.
        /// </summary>
        public List<IContact> ContactData => person.ContactData;

        // ReSharper disable once ConvertIfStatementToReturnStatement
        public string Wohnort
        {
            get
            {
                // Only the first address counts as the place of residence; with no address or an
                // unresolved location the result is an empty string.
                var addressDto = Addresses.FirstOrDefault();
                // Reading Addresses rebuilds every address wrapper even though only the first is
                // used.
                if (addressDto?.Address == null)
                {
                    return string.Empty;
                }

                // Address asks the location service again here, a second lookup after the null
                // check.
                return addressDto.Address.ToString();
            }
        }

        public string AddressShort
        {
            get
            {
                // Same rule as Wohnort: only the first address counts, and a missing address or
                // location gives an empty string.
                var addressDto = Addresses.FirstOrDefault();
                if (addressDto?.Address == null)
                {
                    return string.Empty;
                }

                // Gives the location's short form instead of its full ToString text.
                return addressDto.Address.Short;
            }
        }
    }
}
