/*
 * Turns a parsed GEDCOM document into the application's person model. Parse first installs the
 * submitter as the global author, then parses every individual record and raises a progress event
 * per person. It then parses families while the children and parents caches are active. Only if
 * nothing was cancelled does it walk all individual and family records for place coordinates and
 * save through the person service. The static GedcomDocument.CancelRead flag is checked after each
 * individual and each family, and a cancel makes Parse return false without saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.gedcom;
using com.mivenia.gedcom.records;
using com.mivenia.gedcom.structures;

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomDocumentParser : GedcomParser
    {
        /// <summary>
        /// Used only at the end of a successful Parse to write the result to file; the other two
        /// services are handed to the individual parser.
        /// </summary>
        private readonly IPersonService _personService;
        private readonly ILocationService _locationService;
        private readonly IPictureService _pictureService;

        public event Action<IPerson> PersonAdded;
        /// <summary>
        /// Raised once per individual with the total count of individual records, so subscribers
        /// can report progress.
        /// </summary>
        public event PersonParsedEvent PersonParsed;
        public event Action DocumentParsed;
        public event Action<int, string> ProgressGroup;
        public event Action<string> ProgressStep;

        public GedcomDocumentParser(IPersonService personService, ILocationService locationService, 
            IPictureService pictureService, IDictionary<string, IPerson> mapPersons, GedcomDocument document) : base(mapPersons, document)
        {
            _personService = personService;
            _locationService = locationService;
            _pictureService = pictureService;
        }

        /// <summary>
        /// Returns true when all families were parsed and the data was saved, and false when a read
        /// was cancelled.
        /// </summary>
        public bool Parse()
        {
            var submitterRecord = GetSubmitterRecord();
            if (submitterRecord != null)
            {
                var submitterParser = new GedcomSubmitterParser(this);
                var author = submitterParser.Parse(submitterRecord);
                Author.Instance = author;
                Author.Instance.OnLoad();
            }

            var individualParser = new GedcomIndividualParser(_pictureService, _locationService, this);
            individualParser.PersonAdded += OnPersonAdded;

            // Materialized once so the count reported with each person stays fixed, and so the
            // same records can be walked again for coordinates.
            List<GedcomIndividualRecord> individualRecords = GetIndividualRecords().ToList();
            foreach (var individual in individualRecords)
            {
                var person = individualParser.Parse(individual);
                PersonParsed?.Invoke(person, individualRecords.Count);
                if (GedcomDocument.CancelRead)
                {
                    return false;
                }
            }

            bool result;

            // Both caches stay active for the whole family pass and for the DocumentParsed
            // handlers; they are disposed whether or not the pass was cancelled.
            using (ChildrenCache.Activate())
            using (ParentsCache.Activate())
            {
                result = ParseFamilies();
                DocumentParsed?.Invoke();
            }

            if (result)
            {
                // Individuals come first, then families; ParseRecord recurses into each record's
                // children to find place structures at any depth.
                foreach (var record in individualRecords.Cast<GedcomRecord>().Concat(GetFamilyRecords()))
                {
                    ParseRecord(record);
                }

                _personService.SaveToFile();
            }
            return result;
        }

        /// <summary>
        /// When a place structure has coordinates and a non-empty name, every distinct Location
        /// used by an event with that exact location name gets the coordinate. For example, a PLAC
        /// "Bonn" with coordinates updates each event location named "Bonn", and a place without
        /// coordinates changes nothing.
        /// </summary>
        private void ParseRecord(GedcomRecord record)
        {
            var place = record as GedcomPlaceStructure;
            if (place != null)
            {
                double latitude;
                double longitude;
                if (place.TryGetCoordinates(out latitude, out longitude) && !string.IsNullOrEmpty(place.Place))
                {
                    foreach (var location in Persons.Values.SelectMany(p => p.PersonEvents)
                                 .Where(e => e.LocationName == place.Place).Select(e => e.Location).OfType<Location>()
                                 .Distinct())
                    {
                        location.AddPreciseCoordinate(GeoCoordinate.FromDoubles(latitude, longitude));
                    }
                }
            }

            // When a record has a PLAC child, its "map" children are not recursed into.
            var childPlace = record.ChildRecords.Cast<GedcomRecord>().Any(r => r.Tag == "PLAC");
            foreach (GedcomRecord childRecord in record.ChildRecords)
            {
                if (childPlace && childRecord.Tag == "map")
                {
                    continue;
                }

                ParseRecord(childRecord);
            }
        }

        private GedcomSubmitterRecord GetSubmitterRecord()
        {
            return Document.SubmitterRecords.OfType<GedcomSubmitterRecord>().FirstOrDefault();
        }

        private IEnumerable<GedcomIndividualRecord> GetIndividualRecords()
        {
            return Document.IndividualRecords.OfType<GedcomIndividualRecord>()
                .Where(r => !NameHelper.SkipIndividualRecord(r));
        }

        private IEnumerable<GedcomFamilyRecord> GetFamilyRecords()
        {
            return Document.FamilyRecords.OfType<GedcomFamilyRecord>();
        }

        /// <summary>
        /// Reports the family count as a progress group before parsing, and forwards the family
        /// parser's step messages.
        /// </summary>
        private bool ParseFamilies()
        {
            var families = GetFamilyRecords().ToList();
            if (ProgressGroup != null)
            {
                ProgressGroup(families.Count, "Families");
            }

            var parser = new GedcomFamilyParser(this);
            parser.ProgressStep += OnProgressStep;
            foreach (var family in families)
            {
                parser.Parse(family);

                if (GedcomDocument.CancelRead)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The person is registered with GedcomTransaction only when some PersonAdded subscriber
        /// exists.
        /// </summary>
        private void OnPersonAdded(IPerson person)
        {
            if (PersonAdded != null)
            {
                PersonAdded(person);
                GedcomTransaction.RegisterPerson(person);
            }
        }

        private void OnProgressStep(string s)
        {
            if (ProgressStep != null)
            {
                ProgressStep(s);
            }
        }
    }
}
