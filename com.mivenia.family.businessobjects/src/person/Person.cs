/*
 * Holds one person of a family tree: identity, given names and surnames, addresses, life status
 * and age, plus localized summary texts about children, siblings and partner. The static
 * constructor resolves a resource manager and a person rules engine from the application's root
 * services, and the Lebt, Age and label properties depend on them. Each name setter captures the
 * old Name, stores the new value, then raises the static PersonNameGeaendert event.
 * InitializePerson sets the import-preview flag before assigning any names, so every event that
 * checks that flag stays silent for preview persons. KinderAngabe, GeschwisterAngabe and
 * PartnerDescription combine relationship queries with resource labels into display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.@event;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.gedcom;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.person.partners;
using com.mivenia.family.businessobjects.person.relations;
using com.mivenia.family.businessobjects.rules;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.businessobjects.person
{
    public partial class Person : SerializableObject, IComparable, IPerson, IPersonData, IImageProvider, INullable, ISerializable, IPersonRouting, IPersonMarriageRouting, IShortDisplay
    {
        #region Fields
        public static ILogAdapter Logger = new LogAdapter(LogManager.GetLogger(typeof(Person)));
        public const string ContextRelationCheck = "relationCheck";

        /// <summary>
        /// Set once in InitializePerson. When true, it blocks PersonCreated, both birthday events,
        /// PersonNameGeaendert and PersonChanged, but not PersonOrtAngelegt, PersonRelationTouched
        /// or EventDateChange.
        /// </summary>
        bool _isImportPreview;

        /// <summary>
        /// Static, so one mode applies to every person. It is written through the BirthNameMode
        /// setter and read by the Geburtsname getter, whose default branch logs an error for any
        /// unlisted value.
        /// </summary>
        private static BirthNameModeType _birthNameMode;

        protected static IResourceManager ResourceManager;
        /// <summary>
        /// Global switch checked by OnPersonCreated, OnPersonGeburtstagGeloescht,
        /// OnPersonNameGeaendert and OnPersonChange; OnPersonGeburtstagGespeichert does not check
        /// it.
        /// </summary>
        static bool _eventsEnabled = true;

        public static readonly IRulesEngine<IPerson> PersonRulesEngine;

        private Guid _id;
        private string _gedcomId;

        #endregion

        #region Events

        public static event PersonCreated PersonCreated;

        /// <summary>
        /// Raises only when there are subscribers, events are enabled and the person is not an
        /// import preview.
        /// </summary>
        private static void OnPersonCreated(Person person)
        {
            if (PersonCreated != null && _eventsEnabled && !person._isImportPreview)
                PersonCreated.Invoke(person);
        }

        public static event PersonOrtAngelegt PersonOrtAngelegt;

        public static void OnPersonOrtAngelegt(MoveToPlace ort, Person person)
        {
            PersonOrtAngelegt?.Invoke(ort, person);
        }

        public static event PersonGeburtstagAenderung PersonGeburtstagGespeichert;

        /// <summary>
        /// Only the preview flag suppresses this event; _eventsEnabled is not consulted here.
        /// </summary>
        internal static void OnPersonGeburtstagGespeichert(DateTime geburtstag, Person person)
        {
            if (!person._isImportPreview)
                PersonGeburtstagGespeichert?.Invoke(geburtstag, person);
        }

        public static event PersonGeburtstagAenderung PersonGeburtstagGeloescht;

        internal static void OnPersonGeburtstagGeloescht(DateTime geburtstag, Person person)
        {
            if (PersonGeburtstagGeloescht != null && _eventsEnabled && !person._isImportPreview)
                PersonGeburtstagGeloescht.Invoke(geburtstag, person);
        }

        public static event PersonNameGeaendert PersonNameGeaendert;

        /// <summary>
        /// nameAlt is the Name captured before the change, and the event fires only if the composed
        /// Name now differs. A change to a part that Name does not include therefore raises
        /// nothing.
        /// </summary>
        public static void OnPersonNameGeaendert(Person person, string nameAlt)
        {
            if (PersonNameGeaendert == null || !_eventsEnabled || person._isImportPreview)
                return;

            if (!nameAlt.Equals(person.Name))
                PersonNameGeaendert.Invoke(person, nameAlt);
        }

        public event PersonChange PersonChanged;

        /// <summary>
        /// Also requires both Vornamen and Nachname to be non-empty, so a person that is still
        /// unnamed does not notify listeners.
        /// </summary>
        public void OnPersonChange()
        {
            if (PersonChanged == null || !_eventsEnabled || _isImportPreview)
                return;

            if (!string.IsNullOrEmpty(Vornamen) && !string.IsNullOrEmpty(Nachname))
                PersonChanged.Invoke(this);
        }

        public event PersonChange PersonRelationTouched;

        /// <summary>
        /// Raised unconditionally, with no check of _eventsEnabled or the preview flag.
        /// </summary>
        private void OnPersonRelationTouched()
        {
            PersonRelationTouched?.Invoke(this);
        }

        public static event Action<IPerson, IPersonEvent> PersonEventAdded;

        public event Action<IPerson, IPersonEvent, IEventTime, IEventTime> EventDateChange;

        /// <summary>
        /// Forwards the event together with its old and new time, with no suppression checks.
        /// </summary>
        private void OnEventDateChange(IPersonEvent personEvent, IEventTime fromDate, IEventTime toDate)
        {
            EventDateChange?.Invoke(this, personEvent, fromDate, toDate);
        }

        public static event Action<IPerson, Relationship> RelationshipAdded;

        public static event Action<IPerson, Relationship> RelationshipRemoving;

        #endregion

        #region Ctor & read only static properties

        /// <summary>
        /// Runs once, before Person is first used, so Application.Instanz must already provide
        /// IResourceManager and IRulesEngine&lt;IPerson&gt;. Rules.CollectPersonRules then
        /// registers the person rules that Lebt and Age query by name.
        /// </summary>
        static Person()
        {
            Settings = new PersonSettings();
            using (LogManager.GetTracer(Logger.Logger))
            {
                ResourceManager = Application.Instanz.GetRootService<IResourceManager>();
                PersonRulesEngine = Application.Instanz.GetRootService<IRulesEngine<IPerson>>();
                Rules.CollectPersonRules(PersonRulesEngine);
            }
        }

        /// <summary>
        /// Empty on purpose: calling any static member triggers the static constructor, so callers
        /// can force service lookup and rule registration at a point they choose.
        /// </summary>
        public static void ForceInitialize()
        {
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The given-name string goes through the Vornamen setter, so "Anna Maria" is split into
        /// Rufname "Anna" and two list entries.
        /// </summary>
        public Person(string vornanem, string name, Gender geschlecht)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                InitializePerson(vornanem, name, geschlecht);
            }
        }

        public Person(string vornanem, string name)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                InitializePerson(vornanem, name, Gender.Unknown);
            }
        }

        /// <summary>
        /// With empty names the Vornamen setter leaves Rufname "" and ListeVornamen empty, because
        /// AddVorname skips empty strings.
        /// </summary>
        public Person()
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                InitializePerson(string.Empty, string.Empty, Gender.Unknown);
            }
        }

        #endregion

        /// <summary>
        /// The preview flag must be read first so the later setters and OnPersonCreated see it.
        /// Gender is written to the field to bypass the Geschlecht setter's events. For a
        /// non-preview person the Vornamen and Nachname setters can raise PersonNameGeaendert
        /// before PersonCreated is raised.
        /// </summary>
        private void InitializePerson(string vornamen, string name, Gender geschlecht)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                _isImportPreview = SimpleContext.InContextOf(TestImportContext);

                _id = Guid.NewGuid();
                GedcomId = UnknownGedcomId.Create();
                _geschlecht = geschlecht;
                Vornamen = vornamen;
                Nachname = name;

                if (!_isImportPreview) OnPersonCreated(this);
            }
        }

        #region Addresses

        /// <summary>
        /// Each LocationId appears at most once, because AddAddressLocation asserts this before it
        /// adds.
        /// </summary>
        private readonly List<PersonAddress> _addressLocations = new List<PersonAddress>();

        /// <summary>
        /// Asserts that the location is not already listed, then gives the new address a
        /// back-reference to this person through the GetPerson delegate.
        /// </summary>
        public void AddAddressLocation(Guid locationId, string dateMovedIn)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                Assert.AssertFalse(_addressLocations.Any(addr => addr.LocationId == locationId), "Adresse schon in der Liste enthalten.");

                PersonAddress address = new PersonAddress(locationId, dateMovedIn);
                _addressLocations.Add(address);

                address.GetPerson = () => this;
            }
        }

        /// <summary>
        /// Asserts that the id is present, then removes every entry that has it.
        /// </summary>
        public void RemoveAddressLocationId(Guid locationId)
        {
            using (LogManager.GetTracer(Logger.Logger))
            {
                Assert.AssertTrue(_addressLocations.Any(loc => loc.LocationId == locationId), "locationId not assigned to person");
                _addressLocations.RemoveAll(loc => loc.LocationId == locationId);
            }
        }

        /// <summary>
        /// If removeGuid is found, only the LocationId is replaced and the entry keeps its earlier
        /// move-in date, so dateMovedIn is used only when falling back to adding a new entry.
        /// </summary>
        public void ExchangeAddressId(Guid removeGuid, Guid addGuid, string dateMovedIn)
        {
            int index = _addressLocations.FindIndex(addr => addr.LocationId == removeGuid);
            if (index >= 0)
                _addressLocations[index].LocationId = addGuid;
            else
                AddAddressLocation(addGuid, dateMovedIn);
        }

        #endregion

        #region Statics

        /// <summary>
        /// Name of the SimpleContext that InitializePerson checks to mark new persons as import
        /// previews.
        /// </summary>
        public static string TestImportContext { get; set; }

        /// <summary>
        /// Write-only. "Father" and "None" select their modes; any other string, null included,
        /// selects TakeMother.
        /// </summary>
        public static string BirthNameMode
        {
            set
            {
                switch (value)
                {
                    case "Father":
                        _birthNameMode = BirthNameModeType.TakeFather;
                        break;
                    case "None":
                        _birthNameMode = BirthNameModeType.TakeNone;
                        break;
                    default:
                        _birthNameMode = BirthNameModeType.TakeMother;
                        break;
                }
            }
        }

        #endregion

        #region Member

        private PartnerInformations _partnerInfos = new PartnerInformations();

        private readonly List<IContact> _contactData = new List<IContact>();
        private readonly RelationEngine _relationEngine = new RelationEngine();
        private readonly List<PersonEvent> _personEvents = new List<PersonEvent>();
        private readonly List<Relationship> _relationships = new List<Relationship>();
        private readonly List<IPerson> _friends = new List<IPerson>();

        /// <summary>
        /// Created in the static constructor before the services are resolved.
        /// </summary>
        public static PersonSettings Settings { get; }

        #endregion

        #region Namen

        private string _namensVorsatz = string.Empty;
        /// <summary>
        /// Every name setter reads Name before storing the value so OnPersonNameGeaendert can
        /// compare old and new; the same pattern repeats below.
        /// </summary>
        public string NamensVorsatz
        {
            get => _namensVorsatz;
            set
            {
                string nameAlt = Name;
                _namensVorsatz = value;
                OnPersonNameGeaendert(this, nameAlt);
            }
        }

        private string _rufname = string.Empty;
        public string Rufname
        {
            get => _rufname;
            set
            {
                string nameAlt = Name;
                _rufname = value;
                OnPersonNameGeaendert(this, nameAlt);
            }
        }


        /// <summary>
        /// Non-empty only when there are several given names: for "Anna Maria Luise" it returns
        /// "Anna", for "Anna" it returns "".
        /// </summary>
        public string ExpliziterRufname => ListeVornamen.Count > 1 ? Rufname : string.Empty;

        public List<string> ListeVornamen { get; } = new List<string>();
        /// <summary>
        /// Dropping empty parts keeps blank entries out of the list when separators repeat;
        /// "Anna,,Maria" yields two entries.
        /// </summary>
        void AddVorname(string s)
        {
            if (!string.IsNullOrEmpty(s))
                ListeVornamen.Add(s);
        }

        public string Vornamen
        {
            // With several names it joins the list with spaces; otherwise it returns Rufname, so a
            // Rufname set directly shows up here even if the list says otherwise.
            get
            {
                string value = string.Empty;
                if (ListeVornamen.Count > 1)
                {
                    foreach (string s in ListeVornamen)
                        value += " " + s;
                }
                else
                    value = Rufname;

                return value.Trim();
            }

            // A comma takes precedence over a space as separator. For "Anna Maria, Luise" the
            // split is on the comma, so Rufname becomes "Anna Maria", the list holds "Anna Maria"
            // and "Luise", and the getter returns "Anna Maria Luise". A null value throws at
            // Contains. Rufname is assigned before the list is rebuilt, so its name-change event
            // fires while the old list is still in place.
            set
            {
                char trenner = ' ';
                bool trenner_gefunden = false;

                if (value.Contains(","))
                {
                    trenner = ',';
                    trenner_gefunden = true;
                }
                else if (value.Contains(" "))
                {
                    trenner = ' ';
                    trenner_gefunden = true;
                }

                if (trenner_gefunden)
                {
                    string[] spl = value.Split(trenner);
                    Rufname = spl[0].Trim();

                    ListeVornamen.Clear();
                    foreach (string s in spl) AddVorname(s.Trim());

                }
                else
                {
                    Rufname = value.Trim();

                    ListeVornamen.Clear();
                    AddVorname(Rufname);

                }


            }
        }

        /// <summary>
        /// Cuts Rufname's length off the front of the joined string. With Rufname "Anna" and
        /// Vornamen "Anna Maria Luise" this gives "Maria Luise". With a single name it returns
        /// Vornamen itself. This relies on the joined text starting with Rufname, which the
        /// Vornamen setter arranges.
        /// </summary>
        public string WeitereVornamen
        {
            get
            {
                string value = Vornamen;
                if (ListeVornamen.Count > 1)
                {
                    value = value.Substring(Rufname.Length);
                    value = value.Trim();
                }

                return value;
            }
        }

        private string _spitzname = string.Empty;
        public string Spitzname
        {
            get => _spitzname;
            set
            {
                string nameAlt = Name;
                _spitzname = value;
                OnPersonNameGeaendert(this, nameAlt);
            }
        }

        private string _nachname = string.Empty;
        public string Nachname
        {
            get => _nachname;
            set
            {
                string nameAlt = Name;
                _nachname = value;
                OnPersonNameGeaendert(this, nameAlt);
            }
        }

        private string _namensZusatz = string.Empty;
        public string NamensZusatz
        {
            get => _namensZusatz;
            set
            {
                string nameAlt = Name;
                _namensZusatz = value;
                OnPersonNameGeaendert(this, nameAlt);
            }
        }

        /// <summary>
        /// Empty parts are trimmed only at the ends: Rufname "Anna" and Nachname "Meier" give "Anna
        /// Meier", but prefix "von", empty Rufname and "Meier" give "von  Meier" with a double
        /// space.
        /// </summary>
        public string Name => (NamensVorsatz + " " + Rufname + " " + Nachname + " " + NamensZusatz).Trim();

        private string _geburtsname = string.Empty;
        /// <summary>
        /// Set once a birth name that was showing is explicitly cleared, so the derived parent
        /// surname does not reappear.
        /// </summary>
        private bool _birthNameSuppressed;

        public string Geburtsname
        {
            // A stored value wins, then suppression, then the mode. Under TakeMother, a married
            // person named "Schmidt" whose biological mother is "Meier" gets "Meier". There is no
            // derived name without a marriage event, a known parent, or a differing surname.
            get
            {
                if (!string.IsNullOrEmpty(_geburtsname))
                    return _geburtsname;

                if (_birthNameSuppressed)
                    return string.Empty;

                switch (_birthNameMode)
                {
                    case BirthNameModeType.TakeMother:
                        if (HasEventOfType(EventType.Marriage) && BiologicalMother != null && Nachname != BiologicalMother.Nachname)
                            return BiologicalMother.Nachname;
                        break;
                    case BirthNameModeType.TakeFather:
                        if (HasEventOfType(EventType.Marriage) && BiologicalFather != null && Nachname != BiologicalFather.Nachname)
                            return BiologicalFather.Nachname;
                        break;
                    case BirthNameModeType.TakeNone:
                        break;
                    default:
                        Logger.Error("unerwarteter case..." + _birthNameMode);
                        break;
                }

                return string.Empty;
            }
            // Clearing suppresses only if a birth name currently shows, and the getter runs before
            // _geburtsname is overwritten. Clearing a showing derived "Meier" sets suppression,
            // further clears keep it, and any non-empty value lifts it.
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    _birthNameSuppressed = _birthNameSuppressed || !string.IsNullOrEmpty(Geburtsname);
                }
                else
                {
                    _birthNameSuppressed = false;
                }
                _geburtsname = value;
            }
        }

        #endregion

        #region Partnerschafen und Ehen

        /// <summary>
        /// Filters events by type and then by class, so an event of the Marriage type that is not a
        /// Marriage object is dropped.
        /// </summary>
        public IEnumerable<Marriage> Marriages => EventsOfType(EventType.Marriage).OfType<Marriage>();

        public IEnumerable<Partnership> Partnerships => EventsOfType(EventType.Partnership).OfType<Partnership>();

        #endregion

        #region Laufendes

        /// <summary>
        /// Both Rufname and Nachname are needed; otherwise the localized new-person label is
        /// returned.
        /// </summary>
        public string ShortDisplay
        {
            get
            {
                if (string.IsNullOrEmpty(Rufname) || string.IsNullOrEmpty(Nachname))
                    return ResourceManager.GetLabel("neue_person");
                return $"{Rufname} {Nachname}";
            }
        }

        /// <summary>
        /// When Age is null the lifted comparison is false, so a person of unknown age never counts
        /// as under age.
        /// </summary>
        public bool IsUnderAge => (Age < 18);

        /// <summary>
        /// Any() on the string tests for characters, so this requires empty given names, empty
        /// surname and unknown gender.
        /// </summary>
        public bool IsTempPerson => Geschlecht == Gender.Unknown && !Vornamen.Any() && string.IsNullOrEmpty(Nachname);

        private Gender _geschlecht;
        public Gender Geschlecht
        {
            get => _geschlecht;
            set
            {
                // An unchanged value returns early so no change or name events are raised.
                if (_geschlecht == value)
                    return;

                _geschlecht = value;
                OnPersonChange();
                OnPersonNameGeaendert(this, Name);
            }
        }

        /// <summary>
        /// Explicit life status; null means the getter derives it.
        /// </summary>
        private bool? _lebt;
        public bool? Lebt
        {
            // Derivation: a death event means false; a known birth date means Age below the rule
            // limit; otherwise null. If the rule is enabled and the age exceeds its limit, Age is
            // null, so the comparison yields false.
            get
            {
                if (_lebt != null)
                    return _lebt;

                bool? value = null;
                if (Death != null)
                    value = false;
                else if (Birth.HasDate())
                    value = Age < PersonRulesEngine.Rule("Hoechstalter lebende Person").GetIntLimit();

                return value;
            }
            // Only a switch from an explicit false to true removes the death event, so a stored
            // death does not contradict the new status. A derived false with _lebt null removes
            // nothing, and setting null restores derivation.
            set
            {
                if (_lebt == value)
                    return;

                if (_lebt.HasValue && !_lebt.Value && value.HasValue && value.Value)
                {
                    IPersonEvent death = PersonEventManagement.EventOfType(this, EventType.Death);
                    if (death != null)
                    {
                        RemovePersonEvent(death);
                    }
                }

                _lebt = value;
                OnPersonChange();
                OnPersonNameGeaendert(this, Name);

            }
        }

        /// <summary>
        /// An unknown status reads as not deceased. The setter always stores an explicit value,
        /// never null.
        /// </summary>
        public bool IstVerstorben
        {
            get
            {
                if (Lebt.HasValue)
                    return !Lebt.Value;
                return false;
            }

            set
            {
                Lebt = !value;
            }
        }

        /// <summary>
        /// Counts years to today when there is no death event, otherwise years from birth to death.
        /// When the age rule is enabled and the limit is exceeded the result becomes null, so an
        /// age of 130 against a limit of 110 is reported as unknown.
        /// </summary>
        public int? Age
        {
            get
            {
                int? age = null;
                if (Birth.HasDate())
                {
                    age = Death == null ? Birth.YearsSince() : Death.YearsBetween(Birth);

                    if (age != null && PersonRulesEngine.Enabled("Hoechstalter lebende Person") && age.Value > PersonRulesEngine.Rule("Hoechstalter lebende Person").GetIntLimit())
                        age = null;

                }
                return age;
            }

        }

        #region KinderUndGeschwisterAngaben
        /// <summary>
        /// The checks run in this order: no children, then the stepchild wording when the stepchild
        /// and child counts are equal, then all sons, all daughters, and finally mixed. Children of
        /// unknown gender count toward neither sons nor daughters, so they force the mixed label.
        /// With exactly one child its name is appended, using only Rufname when the surname matches
        /// this person's.
        /// </summary>
        public string KinderAngabe
        {
            get
            {
                List<Relationship> sohntoechterStief = Kinder;
                List<Relationship> stiefStief = StiefKinder;

                int anzahlsohntoechterStief = sohntoechterStief.Count;
                int anzahlstiefStief = stiefStief.Count;

                int anzahlToechterStief = sohntoechterStief.Count(r => r.Relative.Geschlecht == Gender.Female);
                int anzahlSoehneStief = sohntoechterStief.Count(r => r.Relative.Geschlecht == Gender.Male);
                int anzahlToechterStiefStief = stiefStief.Count(r => r.Relative.Geschlecht == Gender.Female);
                int anzahlSoehneStiefStief = stiefStief.Count(r => r.Relative.Geschlecht == Gender.Male);

                string name = string.Empty;
                bool einKind = false;

                if (anzahlsohntoechterStief == 1)
                {
                    Person per1 = sohntoechterStief[0].Relative;
                    name = per1.Nachname != Nachname ? per1.Name : per1.Rufname;
                    einKind = true;
                }

                if (anzahlsohntoechterStief == 0)
                {
                    Logger.Debug("Kinderangabe zu '" + Name + "' - keine Kinder.");
                    return ResourceManager.GetLabel("keine_kinder");
                }

                if (anzahlstiefStief == anzahlsohntoechterStief)
                {
                    if (anzahlSoehneStiefStief == anzahlstiefStief)
                    {
                        Logger.Debug("Kinderangabe zu '" + Name + "' - " + anzahlSoehneStiefStief + " Stiefsöhne.");
                        return !einKind
                            ? anzahlSoehneStiefStief + " " + ResourceManager.GetLabel("stiefsoehne")
                            : ResourceManager.GetLabel("einen_stiefsohn") + " (" + name + ")";
                    }

                    if (anzahlToechterStiefStief == anzahlstiefStief)
                    {
                        Logger.Debug("Kinderangabe zu '" + Name + "' - " + anzahlToechterStiefStief + " Stieftöchter.");
                        return !einKind
                            ? anzahlToechterStiefStief + " " + ResourceManager.GetLabel("stieftoechter")
                            : ResourceManager.GetLabel("eine_stieftochter") + " (" + name + ")";
                    }


                    Logger.Debug("Kinderangabe zu '" + Name + "' - " + anzahlstiefStief + " Stiefkinder.");
                    return !einKind
                        ? anzahlstiefStief + " " + ResourceManager.GetLabel("stiefkinder")
                        : ResourceManager.GetLabel("ein_stiefkind") + " (" + name + ")";

                }


                if (anzahlSoehneStief == anzahlsohntoechterStief)
                {
                    Logger.Debug("Kinderangabe zu '" + Name + "' - " + anzahlSoehneStief + " Söhne.");
                    return !einKind
                        ? anzahlSoehneStief + " " + ResourceManager.GetLabel("soehne")
                        : ResourceManager.GetLabel("einen_sohn") + " (" + name + ")";
                }

                if (anzahlToechterStief == anzahlsohntoechterStief)
                {
                    Logger.Debug("Kinderangabe zu '" + Name + "' - " + anzahlToechterStief + " Töchter.");
                    return !einKind
                        ? anzahlToechterStief + " " + ResourceManager.GetLabel("toechter")
                        : ResourceManager.GetLabel("eine_tochter") + " (" + name + ")";
                }

                Logger.Debug("Kinderangabe zu '" + Name + "' - " + anzahlsohntoechterStief + " Kinder.");
                return !einKind
                    ? anzahlsohntoechterStief + " " + ResourceManager.GetLabel("kinder")
                    : ResourceManager.GetLabel("ein_kind") + " (" + name + ")";
            }
        }

        /// <summary>
        /// Full-sibling counts subtract the half and step counts from the GeschwisterObjekt
        /// results, so that query is treated as including them. For example, 4 sisters found there,
        /// with 1 half and 1 step sister, leaves 2 full sisters.
        /// </summary>
        public string GeschwisterAngabe
        {
            get
            {
                IEnumerable<IPerson> sistersVoll = FindRelativesWithRole(Geschwister.GeschwisterObjekt, Gender.Female).Persons();
                IEnumerable<IPerson> sistersHalb = FindRelativesWithRole(Geschwister.HalbGeschwisterObjekt, Gender.Female).Persons();
                IEnumerable<IPerson> sistersStief = FindRelativesWithRole(Geschwister.StiefGeschwisterObjekt, Gender.Female).Persons();

                IEnumerable<IPerson> brothersVoll = FindRelativesWithRole(Geschwister.GeschwisterObjekt, Gender.Male).Persons();
                IEnumerable<IPerson> brothersHalb = FindRelativesWithRole(Geschwister.HalbGeschwisterObjekt, Gender.Male).Persons();
                IEnumerable<IPerson> brothersStief = FindRelativesWithRole(Geschwister.StiefGeschwisterObjekt, Gender.Male).Persons();

                int anzahlStiefschwestern = sistersStief.Count();
                int anzahlHalbschwestern = sistersHalb.Count();
                int anzahlSchwestern = sistersVoll.Count() - anzahlStiefschwestern - anzahlHalbschwestern;

                int anzahlStiefbrueder = brothersStief.Count();
                int anzahlHalbbrueder = brothersHalb.Count();
                int anzahlBrueder = brothersVoll.Count() - anzahlStiefbrueder - anzahlHalbbrueder;

                if (anzahlBrueder + anzahlHalbbrueder + anzahlStiefbrueder + anzahlSchwestern + anzahlHalbschwestern +
                    anzahlStiefschwestern == 0)
                {
                    Logger.Debug("Geschwisterangabe zu '" + Name + "' - keine Geschwister.");
                    return ResourceManager.GetLabel("keine_geschwister");
                }

                // Parts are appended in a fixed order: step, half and full sisters, then half,
                // step and full brothers. A count above one uses the number with the plural label,
                // and exactly one uses the singular label.
                string sGeschwister = "";

                if (anzahlStiefschwestern > 0)
                {
                    sGeschwister += anzahlStiefschwestern > 1
                        ? anzahlStiefschwestern + " " + ResourceManager.GetLabel("stiefschwestern") + " "
                        : ResourceManager.GetLabel("eine_stiefschwester") + " ";
                }

                if (anzahlHalbschwestern > 0)
                {
                    sGeschwister += anzahlHalbschwestern > 1
                        ? anzahlHalbschwestern + " " + ResourceManager.GetLabel("halbschwestern") + " "
                        : ResourceManager.GetLabel("eine_halbschwester") + " ";
                }

                if (anzahlSchwestern > 0)
                {
                    sGeschwister += anzahlSchwestern > 1
                        ? anzahlSchwestern + " " + ResourceManager.GetLabel("schwestern") + " "
                        : ResourceManager.GetLabel("eine_schwester") + " ";
                }

                if (anzahlHalbbrueder > 0)
                {
                    sGeschwister += anzahlHalbbrueder > 1
                        ? anzahlHalbbrueder + " " + ResourceManager.GetLabel("halbbrueder") + " "
                        : ResourceManager.GetLabel("einen_halbbruder") + " ";
                }

                if (anzahlStiefbrueder > 0)
                {
                    sGeschwister += anzahlStiefbrueder > 1
                        ? anzahlStiefbrueder + " " + ResourceManager.GetLabel("stiefbrueder") + " "
                        : ResourceManager.GetLabel("einen_stiefbruder") + " ";
                }

                if (anzahlBrueder > 0)
                {
                    sGeschwister += anzahlBrueder > 1
                        ? anzahlBrueder + " " + ResourceManager.GetLabel("brueder") + " "
                        : ResourceManager.GetLabel("einen_bruder") + " ";
                }

                sGeschwister = sGeschwister.Trim();


                // A single sibling in AllSiblings adds its name in parentheses, shortened to
                // Rufname when the surname matches.
                if (AllSiblings.Count == 1)
                {
                    Person per1 = AllSiblings[0].Relative;

                    string name = per1.Nachname != Nachname ? per1.Name : per1.Rufname;
                    sGeschwister += " (" + name + ")";
                }

                Logger.Debug("Geschwisterangabe zu '" + Name + "' - " + sGeschwister);

                return sGeschwister;
            }
        }
        #endregion




        /// <summary>
        /// Takes the name of the first partner whose role is a PartnerBase and who is an active
        /// partner. If there is none it returns the localized no-partner label.
        /// </summary>
        public string PartnerDescription
        {
            get
            {
                string value = string.Empty;
                foreach (PartnerRelationship partnerInfo in Partner)
                {
                    if (partnerInfo.Role is PartnerBase && IsActivePartner(partnerInfo.Relative))
                    {
                        value = partnerInfo.Relative.Name;
                        break;
                    }
                }

                if (string.IsNullOrEmpty(value))
                    value = ResourceManager.GetLabel("kein_partner");

                value = value.Trim();

                Logger.Debug("Partmerangabe zu '" + Name + "' - " + value);

                return value;
            }
        }

        #endregion
    }
}
