/*
 * Read-only queries on a person in the family tree. They build display texts for partner, life
 * dates and age, derive lists of relatives from the stored relationships, look up contacts and
 * addresses, and choose a silhouette image. Relative lists come from FindRelativesWithRole or from
 * the relation engine held in _relationEngine. Ancestor and descendant results are passed through
 * Clone(this) so they are anchored on this person. Several getters build on each other:
 * BestPartner and CurrentPartner walk Partner, GrundUnbekanntesAlter re-evaluates Altersangabe,
 * and Blutsverwandte merges Vorfahren, Nachkommen and AllSiblings. Each access recomputes its
 * result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.enumerations;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.grosseltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.cousinBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.schwager;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.enkel;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.schwiegerkinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.person.verwandschaft.partner.schwiegereltern;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.dates;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.businessobjects.person
{

    /// <summary>
    ///     Zentrale Implementierung einer Person im Stammbaum. 
    ///     Liefert Stammbaum-fachliche Methoden zur Bestimmung von Verwandtschaftsverhältnissen.
    /// </summary>
    public partial class Person : SerializableObject, IPerson
    {
        /// <summary>
        /// Backing store for PhotoPathes, holding the sequence as one string joined by
        /// CommaSeparated; the public property splits it again on every read.
        /// </summary>
        private string PhotoPathesJoined { get; set; }

        /// <summary>
        /// Backing store for PhotoDescriptions, kept in the same joined form as PhotoPathesJoined.
        /// </summary>
        private string PhotoDescriptionsJoined { get; set; }

        /// <summary>
        /// Returns the trimmed name of the first active partner as soon as one is found. Otherwise
        /// it returns the first partner seen with " (Ex-Partner)" appended, or the "kein_partner"
        /// label if there are no PartnerBase partners. Example: partners A (inactive) then B
        /// (active) gives "B"; A alone and inactive gives "A (Ex-Partner)".
        /// </summary>
        public string BestPartner
        {
            get
            {
                string partnerName = string.Empty;
                // Keeps only relationships whose Role is a PartnerBase; the is check also admits
                // subclasses of PartnerBase.
                IEnumerable<PartnerRelationship> activePartnerQuery = from p in Partner
                    where p.Role is PartnerBase
                    select p;
                foreach (PartnerRelationship partnerRelationship in activePartnerQuery)
                {
                    if (IsActivePartner(partnerRelationship.Relative))
                    {
                        string activeName = partnerRelationship.Relative.Name.Trim();
                        Logger.Debug("Partnerangabe zu '" + Name + "' - " + activeName);
                        return activeName;
                    }
                    // Only the first non-active partner is remembered, so the order of Partner
                    // decides which former partner's name is shown.
                    if (string.IsNullOrEmpty(partnerName))
                    {
                        partnerName = partnerRelationship.Relative.Name.Trim();
                    }
                }
                if (!string.IsNullOrEmpty(partnerName))
                {
                    return string.Format("{0} (Ex-Partner)", partnerName);
                }
                return ResourceManager.GetLabel("kein_partner");
            }
        }

        /// <summary>
        /// Uses the same filter as BestPartner but returns the person itself. It gives the first
        /// active partner in Partner order, or null when none is active.
        /// </summary>
        public IPerson CurrentPartner
        {
            get
            {
                IEnumerable<PartnerRelationship> activePartnerQuery = from p in Partner
                    where p.Role is PartnerBase
                    select p;
                foreach (PartnerRelationship partnerRelationship in activePartnerQuery)
                {
                    if (IsActivePartner(partnerRelationship.Relative))
                    {
                        return partnerRelationship.Relative;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Builds "*&lt;birth&gt;" and may append a death part. Without a birth date it writes "* "
        /// plus the "unbekannt" label. A dated death appends "  +&lt;date&gt;". Without a death
        /// date, " + unbekannt " is appended only when Lebt is explicitly false; when Lebt is null
        /// or true nothing is appended.
        /// </summary>
        public string LebensDaten
        {
            get
            {
                string lebensdaten;
                if (PersonEventHelper.HasDate(Birth))
                {
                    // The event's technical date is wrapped in a DateInformation and formatted by
                    // Converter, so the text follows that converter's date format.
                    lebensdaten = string.Format("*{0}", Converter.ConvertToString<DateInformation>(new DateInformation(PersonEventHelper.TechnicalDate(Birth))));
                }
                else
                {
                    lebensdaten = string.Format("* {0} ", ResourceManager.GetLabel("unbekannt"));
                }
                if (PersonEventHelper.HasDate(Death))
                {
                    lebensdaten += string.Format("  +{0}", Converter.ConvertToString<DateInformation>(new DateInformation(PersonEventHelper.TechnicalDate(Death))));
                }
                else if (Lebt.HasValue)
                {
                    if (!Lebt.Value)
                    {
                        lebensdaten += string.Format(" + {0} ", ResourceManager.GetLabel("unbekannt"));
                    }
                }
                Logger.Debug("Lebensdaten zu '" + Name + "' - " + lebensdaten);
                return lebensdaten;
            }
        }

        /// <summary>
        /// Starts from the "alter_unbekannt" label and replaces it only when Age has a value above
        /// 0 and the person is not marked deceased without a Death event. Living persons (Lebt
        /// true) get present-tense messages, and all others get past-tense ones. Both use a
        /// gendered pronoun, or a neutral message for other genders.
        /// </summary>
        public string Altersangabe
        {
            get
            {
                string altersangabe = ResourceManager.GetLabel("alter_unbekannt");
                int? age = Age;
                // A person flagged as deceased but lacking a Death event would have an age counted
                // up to today, so the age is kept as unknown.
                bool hasUnknownDeath = IstVerstorben && Death == null;
                // Age 0 or a null age falls through and the text stays "alter_unbekannt".
                if (age.HasValue && !hasUnknownDeath && age > 0)
                {
                    if (Lebt.HasValue && Lebt.Value)
                    {
                        // GetIntLimit yields an int?, and a lifted >= against null is false in C#.
                        // An enabled rule without a limit therefore never replaces the age text.
                        if (PersonRulesEngine.Enabled("Hoechstalter lebende Person") &&
                            age >= PersonRulesEngine.Rule("Hoechstalter lebende Person").GetIntLimit())
                        {
                            altersangabe = ResourceManager.GetLabel("unbekannter_geburtstag");
                        }
                        else
                        {
                            switch (Geschlecht)
                            {
                                case Gender.Male:
                                    altersangabe = ResourceManager.GetMessage("_0_ist_1_jahre_alt", ResourceManager.GetLabel("er"), age);
                                    break;
                                case Gender.Female:
                                    altersangabe = ResourceManager.GetMessage("_0_ist_1_jahre_alt", ResourceManager.GetLabel("sie"), age);
                                    break;
                                default:
                                    altersangabe = ResourceManager.GetMessage("ist_0_jahre_alt", age);
                                    break;
                            }
                        }
                    }
                    else if (PersonRulesEngine.Enabled("Hoechstalter lebende Person") &&
                             age >= PersonRulesEngine.Rule("Hoechstalter lebende Person").GetIntLimit())
                    {
                        // With a birth date present, an implausibly high age is put down to a
                        // missing death date; without one, it is put down to the birth date.
                        altersangabe = ResourceManager.GetLabel(PersonEventHelper.HasDate(Birth)
                            ? "unbekannter_todestag"
                            : "unbekannter_geburtstag");
                    }
                    else
                    {
                        switch (Geschlecht)
                        {
                            case Gender.Male:
                                altersangabe = ResourceManager.GetMessage("_0_wurde_1_jahre_alt", ResourceManager.GetLabel("er"), age);
                                break;
                            case Gender.Female:
                                altersangabe = ResourceManager.GetMessage("_0_wurde_1_jahre_alt", ResourceManager.GetLabel("sie"), age);
                                break;
                            default:
                                altersangabe = ResourceManager.GetMessage("wurde_0_jahre_alt", age);
                                break;
                        }
                    }
                }
                Logger.Debug("Altersangabe zu '" + Name + "' - " + altersangabe);
                return altersangabe;
            }
        }

        /// <summary>
        /// Returns a resource key, not a translated label, explaining why Altersangabe is unknown.
        /// It returns an empty string when an age text was produced. Checks run in this order:
        /// missing birth date, age above the rule limit, then missing death date.
        /// </summary>
        public string GrundUnbekanntesAlter
        {
            get
            {
                // Compares against the localized label, so it depends on Altersangabe returning
                // exactly that label in its unknown case.
                if (Altersangabe != ResourceManager.GetLabel("alter_unbekannt"))
                {
                    return string.Empty;
                }
                if (!PersonEventHelper.HasDate(Birth))
                {
                    return "unbekannter_geburtstag";
                }
                // Recomputes the age independently of Age: years since birth when there is no
                // Death event, otherwise years between death and birth.
                int? age = Death == null ? PersonEventHelper.YearsSince(Birth) : PersonEventHelper.YearsBetween(Death, Birth);
                if (age.HasValue && PersonRulesEngine.Enabled("Hoechstalter lebende Person"))
                {
                    int intAge = age.Value;
                    int? maxAgeRule = PersonRulesEngine.Rule("Hoechstalter lebende Person").GetIntLimit();
                    // Both operands are plain bools, so the non-short-circuit & gives the same
                    // result as &&. GetValueOrDefault avoids a lifted comparison, and HasValue
                    // requires a configured limit.
                    if (intAge > maxAgeRule.GetValueOrDefault() & maxAgeRule.HasValue)
                    {
                        return "das_errechnete_alter_ist_nicht_plausibel_nes_ist_groesser_als_der_maxumalwert_lebender_personen_gemaess_konfiguration_der_regeln";
                    }
                }
                // Reaching this point with a dated death means the age was unknown for another
                // reason, for example a computed age of 0, so no reason key is given.
                if (PersonEventHelper.HasDate(Death))
                {
                    return "";
                }
                return "unbekannter_todestag";
            }
        }

        /// <summary>
        /// Yields 0 when _partnerInfos has not been set.
        /// </summary>
        public int NumberOfActivePartners => _partnerInfos?.NumberOfActivePartners() ?? 0;

        /// <summary>
        /// Returns the first female parent whose role is an Eltern that is not a step-parent, in
        /// the order FindRelativesWithRole supplies them, or null if there is none.
        /// </summary>
        public IPerson BiologicalMother
        {
            get
            {
                foreach (Relationship r in FindRelativesWithRole(verwandschaft.eltern.Eltern.Objekt, Gender.Female))
                {
                    Eltern parentRelationship = r.Role as Eltern;
                    if (parentRelationship != null && !parentRelationship.IstStiefEltern)
                    {
                        return r.Relative;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Falls back to the "mutter_unbekannt" label when BiologicalMother finds no one.
        /// </summary>
        public string BiologicalMotherDescription
        {
            get
            {
                IPerson mutter = BiologicalMother;
                if (mutter == null)
                {
                    return ResourceManager.GetLabel("mutter_unbekannt");
                }
                return mutter.ToString();
            }
        }

        /// <summary>
        /// Same search as BiologicalMother, restricted to male parents.
        /// </summary>
        public IPerson BiologicalFather
        {
            get
            {
                foreach (Relationship r in FindRelativesWithRole(verwandschaft.eltern.Eltern.Objekt, Gender.Male))
                {
                    Eltern parentRelationship = r.Role as Eltern;
                    if (parentRelationship != null && !parentRelationship.IstStiefEltern)
                    {
                        return r.Relative;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Falls back to the "vater_unbekannt" label when BiologicalFather finds no one.
        /// </summary>
        public string BiologicalFatherDescription
        {
            get
            {
                IPerson vater = BiologicalFather;
                if (vater == null)
                {
                    return ResourceManager.GetLabel("vater_unbekannt");
                }
                return vater.ToString();
            }
        }

        /// <summary>
        /// Unlike BiologicalMother, this list keeps step-parent entries as well.
        /// </summary>
        public List<Relationship> Muetter => FindRelativesWithRole(verwandschaft.eltern.Eltern.Objekt, Gender.Female).ToList();

        public List<Relationship> Vaeter => FindRelativesWithRole(verwandschaft.eltern.Eltern.Objekt, Gender.Male).ToList();

        /// <summary>
        /// Same query as Muetter and Vaeter, but with Gender.Unknown passed instead of a specific
        /// gender.
        /// </summary>
        public List<Relationship> Eltern => FindRelativesWithRole(verwandschaft.eltern.Eltern.Objekt, Gender.Unknown).ToList();

        /// <summary>
        /// Exposes the internal _relationships collection typed as IEnumerable, with no copy taken.
        /// </summary>
        public IEnumerable<Relationship> Relationships => _relationships;

        /// <summary>
        /// Collects ancestors, descendants and siblings, skipping any role the relation engine
        /// reports as half (IstHalb). Entries are not deduplicated across the three sources.
        /// </summary>
        public List<Relationship> Blutsverwandte
        {
            get
            {
                List<Relationship> bloodyRelatives = new List<Relationship>();
                foreach (Relationship r in Vorfahren)
                {
                    if (!_relationEngine.IstHalb(r.Role))
                    {
                        bloodyRelatives.Add(r);
                    }
                }
                foreach (Relationship r in Nachkommen)
                {
                    if (!_relationEngine.IstHalb(r.Role))
                    {
                        bloodyRelatives.Add(r);
                    }
                }
                foreach (Relationship r in AllSiblings)
                {
                    if (!_relationEngine.IstHalb(r.Role))
                    {
                        // For siblings, the entry added is the one FindRelationshipWith returns
                        // for that relative, not the AllSiblings entry itself.
                        bloodyRelatives.Add(FindRelationshipWith(r.Relative));
                    }
                }
                return bloodyRelatives;
            }
        }

        /// <summary>
        /// Compares each Relative with other by reference and rebuilds the full Blutsverwandte list
        /// on every call.
        /// </summary>
        public bool IsBlutsverwandt(Person other)
        {
            foreach (Relationship r in Blutsverwandte)
            {
                if (r.Relative == other)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when other appears among this person's own ancestors (Vorfahren), compared by
        /// reference.
        /// </summary>
        public bool IsAncestorOf(IPerson other)
        {
            foreach (Relationship r in Vorfahren)
            {
                if (r.Relative == other)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when other appears among this person's own descendants (Nachkommen), compared by
        /// reference.
        /// </summary>
        public bool IsDescendantOf(IPerson other)
        {
            foreach (Relationship r in Nachkommen)
            {
                if (r.Relative == other)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Picks parents, children, children-in-law, siblings, grandchildren and grandparents from
        /// the stored relationships. Step roles are not filtered out here, unlike CloseRelatives.
        /// </summary>
        public List<Relationship> DirekteVerwandte
        {
            get
            {
                var relatives = new List<Relationship>();
                foreach (Relationship beziehung in Relationships)
                {
                    if (beziehung.Role is Eltern || beziehung.Role is Kind || beziehung.Role is Schwiegerkind ||
                        beziehung.Role is Geschwister || beziehung.Role is Enkelkind || beziehung.Role is Grosseltern)
                    {
                        relatives.Add(beziehung);
                    }
                }
                return relatives;
            }
        }

        /// <summary>
        ///     Liefert richtige Verwandte 1. Grades.
        ///     Stief-Beziehungen werden nicht als nahe Verwandtschaft zugeordnet.
        /// </summary>
        public List<Relationship> CloseRelatives
        {
            get
            {
                var relatives = new List<Relationship>();
                foreach (Relationship beziehung in Relationships)
                {
                    if (beziehung.Role is Eltern || beziehung.Role is Kind || beziehung.Role is Geschwister)
                    {
                        // IstStief is consulted only for the three roles above; because the role
                        // checks use is, subclasses of those roles are included too.
                        if (!_relationEngine.IstStief(beziehung.Role))
                        {
                            relatives.Add(beziehung);
                        }
                    }
                }
                return relatives;
            }
        }

        /// <summary>
        /// Collects uncle, nephew, cousin, parent-in-law and sibling-in-law roles, again matched
        /// with is, and applies no step filter.
        /// </summary>
        public List<Relationship> NaheVerwandte
        {
            get
            {
                var relatives = new List<Relationship>();
                foreach (Relationship beziehung in Relationships)
                {
                    if (beziehung.Role is OnkelBase || beziehung.Role is NeffeBase || beziehung.Role is CousinBase ||
                        beziehung.Role is Schwiegereltern || beziehung.Role is SchwagerBase)
                    {
                        relatives.Add(beziehung);
                    }
                }
                return relatives;
            }
        }

        /// <summary>
        /// FindAncestors fills the list, and each entry is then passed through Clone(this) so the
        /// returned relationships are anchored on this person.
        /// </summary>
        public List<Relationship> Vorfahren
        {
            get
            {
                var relationships = new List<Relationship>();
                FindAncestors(relationships);
                var clones = new List<Relationship>();
                foreach (Relationship r in relationships)
                {
                    clones.Add(r.Clone(this));
                }
                return clones;
            }
        }

        /// <summary>
        /// The relation engine searches only along the father's side; the results are anchored
        /// through Clone(this) as in Vorfahren.
        /// </summary>
        public List<Relationship> VorfahrenVaeterlicherseits
        {
            get
            {
                var relationships = new List<Relationship>();
                _relationEngine.FindeVorfahrenVaeterlicherseits(this, relationships);
                var clones = new List<Relationship>();
                foreach (Relationship r in relationships)
                {
                    clones.Add(r.Clone(this));
                }
                return clones;
            }
        }

        /// <summary>
        /// The maternal counterpart of VorfahrenVaeterlicherseits.
        /// </summary>
        public List<Relationship> VorfahrenMuetterlicherseits
        {
            get
            {
                var relationships = new List<Relationship>();
                _relationEngine.FindeVorfahrenMuetterlicherseits(this, relationships);
                var clones = new List<Relationship>();
                foreach (Relationship r in relationships)
                {
                    clones.Add(r.Clone(this));
                }
                return clones;
            }
        }

        /// <summary>
        /// Returns the internal _friends list itself, so changes made by a caller change this
        /// person's friends.
        /// </summary>
        public List<IPerson> Freunde => _friends;

        /// <summary>
        /// Wraps every partner relationship in a new PartnerRelationship on each access.
        /// </summary>
        public List<PartnerRelationship> Partner
        {
            get
            {
                return FindRelativesWithRole(PartnerBase.PartnerObjekt, Gender.Unknown)
                    .Select(r => new PartnerRelationship(r)).ToList();
            }
        }

        public List<Relationship> AllSiblings => FindRelativesWithRole(Geschwister.GeschwisterObjekt, Gender.Unknown).ToList();

        public List<Relationship> Kinder => FindRelativesWithRole(Kind.Objekt, Gender.Unknown).ToList();

        public List<Relationship> StiefKinder => FindRelativesWithRole(Kind.StiefKindObjekt, Gender.Unknown).ToList();

        /// <summary>
        /// Starts from Kinder and removes every entry that the step-child query also returns.
        /// List.Remove uses Equals and removes only the first match, so removal depends on both
        /// queries yielding equal relationship objects.
        /// </summary>
        public List<Relationship> LeiblicheKinder
        {
            get
            {
                List<Relationship> kinder = Kinder;
                foreach (Relationship r in FindRelativesWithRole(Kind.StiefKindObjekt, Gender.Unknown).ToList())
                {
                    kinder.Remove(r);
                }
                return kinder;
            }
        }

        /// <summary>
        /// The HashSet drops entries that are equal under Relationship's equality before they are
        /// cloned, and the result order follows the set's enumeration.
        /// </summary>
        public List<Relationship> Nachkommen
        {
            get
            {
                var relationships = new HashSet<Relationship>();
                _relationEngine.FindDescendants(this, relationships);
                var clones = new List<Relationship>();
                foreach (Relationship r in relationships)
                {
                    clones.Add(r.Clone(this));
                }
                return clones;
            }
        }

        /// <summary>
        /// Yields the events lazily, so the underlying collection type is not exposed to callers.
        /// </summary>
        public IEnumerable<PersonEvent> PersonEvents
        {
            get
            {
                foreach (PersonEvent ereignis in _personEvents)
                {
                    yield return ereignis;
                }
            }
        }

        /// <summary>
        /// Lazy filter: nothing is evaluated until the caller enumerates the result.
        /// </summary>
        public IEnumerable<IPersonEvent> EventsOfType(EventType type)
        {
            foreach (IPersonEvent r in _personEvents)
            {
                if (r.EventType == type)
                {
                    yield return r;
                }
            }
        }

        public string EducationDegree { get; set; }

        public string EducationLocation { get; set; }

        public string EducationDate { get; set; }

        public string OccupationOne { get; set; }

        public string OccupationTwo { get; set; }

        public IList<PersonAddress> AddressLocations => _addressLocations;

        public List<IContact> ContactData => _contactData;

        /// <summary>
        /// Matches number exactly against Display across landline and mobile entries, so formatting
        /// differences make the check fail.
        /// </summary>
        public bool HasPhone(string number)
        {
            foreach (IContact pc in Phones)
            {
                if (pc.Display == number)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Exact string match against Display of the e-mail contacts only.
        /// </summary>
        public bool HasEmail(string address)
        {
            foreach (IContact pc in EmailAddresses)
            {
                if (pc.Display == address)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Re-filters _contactData on every enumeration, so it reflects later changes to the
        /// contacts.
        /// </summary>
        public IEnumerable<IContact> Phones
        {
            get
            {
                return _contactData.Where(
                    c => c.Type == TypeOfContact.LandlinePhone || c.Type == TypeOfContact.MobilePhone);
            }
        }

        public IEnumerable<IContact> EmailAddresses
        {
            get { return _contactData.Where(c => c.Type == TypeOfContact.Email); }
        }

        /// <summary>
        /// The first stored address, or null when the list is empty.
        /// </summary>
        public PersonAddress PrimaryAddress => _addressLocations.FirstOrDefault();

        /// <summary>
        /// True only if the address is found and is not the last one. Example: with 3 addresses,
        /// index 1 gives true, index 2 gives false, and an absent address (-1) gives false.
        /// </summary>
        public bool HasNextAddress(PersonAddress personAddress)
        {
            int idx = _addressLocations.IndexOf(personAddress);
            return idx >= 0 && idx < _addressLocations.Count - 1;
        }

        /// <summary>
        /// False both for the first address (index 0) and for an absent one (-1).
        /// </summary>
        public bool HasPrevAddress(PersonAddress personAddress)
        {
            return _addressLocations.IndexOf(personAddress) > 0;
        }

        /// <summary>
        /// Returns null instead of throwing when idx is out of range.
        /// </summary>
        public PersonAddress AddressAt(int idx)
        {
            if (idx >= 0 && idx < _addressLocations.Count)
            {
                return _addressLocations[idx];
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when the address is not in the list.
        /// </summary>
        public int AddressIndexOf(PersonAddress address)
        {
            return _addressLocations.IndexOf(address);
        }

        /// <summary>
        /// Looked up through PersonEventManagement on each access; callers in this file check Death
        /// for null.
        /// </summary>
        public IPersonEvent Birth => PersonEventManagement.EventOfType(this, EventType.Birth);

        public IPersonEvent Death => PersonEventManagement.EventOfType(this, EventType.Death);

        /// <summary>
        /// The setter joins the whole sequence and replaces the stored string; each get splits that
        /// string again.
        /// </summary>
        public IEnumerable<string> PhotoPathes
        {
            get { return CommaSeparated.SplitFromString(PhotoPathesJoined); }
            set { PhotoPathesJoined = CommaSeparated.JoinFromArray(value); }
        }

        public IEnumerable<string> PhotoDescriptions
        {
            get { return CommaSeparated.SplitFromString(PhotoDescriptionsJoined); }
            set { PhotoDescriptionsJoined = CommaSeparated.JoinFromArray(value); }
        }

        /// <summary>
        /// Chooses an image by gender, then by age group (minor, 60 and over, other adult), then by
        /// living state. A null Lebt gives the Unknown variant, false gives Dead, and true gives
        /// the living image. Genders other than male or female give NoPerson.
        /// </summary>
        public Silhouette Silhouette
        {
            get
            {
                int? age;
                if (!PersonEventHelper.HasDate(Birth))
                {
                    age = null;
                }
                else
                {
                    // Same age formula as GrundUnbekanntesAlter; the age stays null when there is
                    // no birth date.
                    age = Death == null ? PersonEventHelper.YearsSince(Birth) : PersonEventHelper.YearsBetween(Death, Birth);
                }
                switch (Geschlecht)
                {
                    case Gender.Male:
                        // IsUnderAge is tested before the age bands, so a minor never reaches the
                        // senior check.
                        if (IsUnderAge)
                        {
                            if (!Lebt.HasValue)
                            {
                                return Silhouette.BoyUnknown;
                            }
                            if (!Lebt.Value)
                            {
                                return Silhouette.BoyDead;
                            }
                            return Silhouette.Boy;
                        }
                        // A null age makes the lifted comparison false, so an adult without a
                        // birth date falls to the regular adult images. Example: age 72, male,
                        // Lebt false gives MaleSeniorDead.
                        if (age >= 60)
                        {
                            if (!Lebt.HasValue)
                            {
                                return Silhouette.MaleSeniorUnknown;
                            }
                            if (!Lebt.Value)
                            {
                                return Silhouette.MaleSeniorDead;
                            }
                            return Silhouette.MaleSenior;
                        }
                        if (!Lebt.HasValue)
                        {
                            return Silhouette.MaleUnknown;
                        }
                        if (!Lebt.Value)
                        {
                            return Silhouette.MaleDead;
                        }
                        return Silhouette.Male;
                    case Gender.Female:
                        if (IsUnderAge)
                        {
                            if (!Lebt.HasValue)
                            {
                                return Silhouette.GirlUnknown;
                            }
                            if (!Lebt.Value)
                            {
                                return Silhouette.GirlDead;
                            }
                            return Silhouette.Girl;
                        }
                        if (age >= 60)
                        {
                            if (!Lebt.HasValue)
                            {
                                return Silhouette.FemaleSeniorUnknown;
                            }
                            if (!Lebt.Value)
                            {
                                return Silhouette.FemaleSeniorDead;
                            }
                            return Silhouette.FemaleSenior;
                        }
                        if (!Lebt.HasValue)
                        {
                            return Silhouette.FemaleUnknown;
                        }
                        if (!Lebt.Value)
                        {
                            return Silhouette.FemaleDead;
                        }
                        return Silhouette.Female;
                }
                return Silhouette.NoPerson;
            }
        }

        /// <summary>
        /// Localized portrait caption built from the person's Name.
        /// </summary>
        public string ImageTitle => ResourceManager.GetMessage("portrait_von_0_", Name);
    }
}
