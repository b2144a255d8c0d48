/*
 * Writes a family tree as GEDCOM 5.5.1 text into a caller-supplied StreamWriter. The calls must
 * run in this order: header, individuals, families, trailer. ExportIndividuals allocates every
 * individual number and builds the families that ExportFamilies and each person's FAMS/FAMC links
 * read, so ExportFamilies writes nothing if it runs first. Families are keyed by their set of
 * parents, and couple events are written once per family, not once per partner. When a picture
 * service is given, each photo is cropped, rotated and saved as a PNG in a folder beside the
 * output file. Photos that fail are collected in PhotoWarnings instead of stopping the export.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.gui.message;

namespace com.mivenia.family.service.gedcom.export
{
    /// <summary>
    /// Holds the state of one export: the id maps, the families and the photo cache are filled once
    /// and never cleared, so each output file needs a new instance.
    /// </summary>
    public class GedcomExporter
    {
        /// <summary>
        /// Only written to and flushed here; the exporter never closes or disposes it.
        /// </summary>
        private readonly StreamWriter _streamWriter;
        /// <summary>
        /// Null when the one-argument constructor is used; then ExportPhotos writes nothing and the
        /// progress maximum counts no photos.
        /// </summary>
        private readonly IPictureService _pictureService;
        /// <summary>
        /// Folder the converted photos are saved to; set only together with the picture service.
        /// </summary>
        private readonly string _sweepPicturesFolder;
        private IProgressControl _progress;
        /// <summary>
        /// Maps an original photo path to the relative path written in FILE, so a photo shared by
        /// several persons is converted once. Only successful conversions are stored.
        /// </summary>
        private readonly Dictionary<string, string> _copiedPictures = new();
        /// <summary>
        /// Produces the submitter, individual and family identifiers; the numeric individual and
        /// family numbers used in the maps below are turned into tag strings through it.
        /// </summary>
        private readonly IdFactory _ids = new();
        /// <summary>
        /// Numeric individual number of every exported person; being a key here is what counts as
        /// "exported" for OnlyIfExported and the family building.
        /// </summary>
        private readonly Dictionary<IPerson, int> _individualOf = new();
        /// <summary>
        /// Families keyed by the number from _ids.NextFamilyId; filled in ExportIndividuals and
        /// read in ExportFamilies and ExportIndividual.
        /// </summary>
        private readonly Dictionary<int, GedcomFamily> _familyOf = new();

        /// <summary>
        /// Photos that are in the tree but can not be exported to the sweep folder – for example because the
        /// original file is not accessible any more or is broken. They are not linked in the exported file but would
        /// otherwise vanish silently. Every entry is a ready translated sentence naming the person who is affected.
        /// </summary>
        public readonly List<string> PhotoWarnings = new();


        /// <summary>
        /// Without a picture service no photos are exported.
        /// </summary>
        public GedcomExporter(StreamWriter streamWriter)
        {
            _streamWriter = streamWriter;
        }

        public GedcomExporter(StreamWriter streamWriter, IPictureService pictureService, string fileName) :
            this(streamWriter)
        {
            _pictureService = pictureService;
            // Example: a fileName of C:\data\tree.ged gives the folder C:\data\tree_med. A null
            // directory falls back to an empty string, which makes the folder relative to the
            // working directory.
            _sweepPicturesFolder = Path.Combine(
                Path.GetDirectoryName(Path.GetFullPath(fileName)) ?? string.Empty,
                Path.GetFileNameWithoutExtension(fileName) + "_med");
        }

        /// <summary>
        /// Optional; every progress call in this class checks for null first.
        /// </summary>
        public IProgressControl Progress
        {
            get => _progress;
            set => _progress = value;
        }

        /// <summary>
        /// Set Gedcom File Header
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="author"></param>
        public void ExportHeader(string fileName, Author author)
        {
            // The nested blocks mirror the GEDCOM level numbers of the lines inside them.
            ExportLine(0, "HEAD");
            {
                ExportLine(1, "SOUR", "TrusteePanorama");
                {
                    ExportLine(2, "NAME", "TrusteePanorama");
                    ExportLine(2, "VERS", new ProgramVersion().DetailVersion);
                    ExportLine(2, "CORP", "MIVENIA");
                    {
                        ExportLine(3, "ADDR", Constants.Address);
                        ExportLine(3, "PHON", "+490000000000");
                        ExportLine(3, "WWW", "www.vendor.example");
                    }
                }
                ExportLine(1, "DEST", "TrusteePanorama");
                ExportLine(1, "DATE", ExportDate(DateTime.Today));
                if (author != null)
                {
                    // The SUBM record below uses _ids.CurrentSubmitter(), so this pointer must be
                    // created first for the two to match.
                    ExportLine(1, "SUBM", _ids.NextSubmitter()); // create submitter
                }
                ExportLine(1, "FILE", fileName);
                ExportLine(1, "GEDC");
                {
                    ExportLine(2, "VERS", "5.5.1");
                    ExportLine(2, "FORM", "LINEAGE-LINKED");
                }
                ExportLine(1, "CHAR", "UTF-8");
            }

            if (author != null)
            {
                ExportLine(0, _ids.CurrentSubmitter(), "SUBM");
                ExportLine(1, "NAME", author.Name);
                // The street address may be empty or null; such entries are dropped before
                // writing.
                var addressLines = new List<string> { author.Address };
                // Postcode and city share one line when both are present, for example "10115" and
                // "Berlin" give "10115 Berlin"; otherwise whichever one exists stands alone.
                if (!string.IsNullOrEmpty(author.PostCode) && !string.IsNullOrEmpty(author.City))
                {
                    addressLines.Add($"{author.PostCode} {author.City}");
                }
                else if (!string.IsNullOrEmpty(author.City))
                {
                    addressLines.Add(author.City);

                }
                else if (!string.IsNullOrEmpty(author.PostCode))
                {
                    addressLines.Add(author.PostCode);

                }
                addressLines.Add(author.State);
                addressLines.Add(author.Country);
                // After filtering, the first remaining entry is the ADDR value and the rest become
                // CONT lines. If every field is empty, the array is empty and no ADDR line is
                // written at all.
                ExportLine(1, "ADDR", addressLines.Where(s => !string.IsNullOrEmpty(s)).ToArray());


                if (!string.IsNullOrEmpty(author.Phone))
                {
                    ExportLine(1, "PHON", author.Phone);

                }
                if (!string.IsNullOrEmpty(author.Email))
                {
                    ExportLine(1, "EMAIL", author.Email);
                }
            }
        }

        /// <summary>
        /// Set Gedcom File Individuals
        /// </summary>
        /// <param name="persons"></param>
        public void ExportIndividuals(IEnumerable<IPerson> persons)
        {
            // Duplicates are removed, so a person listed twice gets one number and one record.
            var individuals = persons.Distinct().ToList();
            // First phase: a single step while the identifiers and families are prepared.
            if (Progress != null)
            {
                Progress.Maximum = 1;
                Progress.Caption = GedcomResources.Preparation;
                Progress.PerformStep(GedcomResources.GeneratingIdentifiers, 0);
            }

            //allocate the id of every person; a gedcom id that is taken or unusable gets a new free one
            var taken = new HashSet<int>();
            // First pass: keep a person's stored GEDCOM id when it converts to a number that no
            // earlier person in the list has claimed. Persons with an unusable or already taken id
            // are left for the second pass.
            foreach (var person in individuals)
            {
                var id = _ids.IndividualIdOf(person.GedcomId);
                if (id != null && taken.Add(id.Value))
                {
                    _individualOf.Add(person, id.Value);
                }
            }

            // Second pass: hand out the lowest unused numbers. For example, with 1, 2 and 4 taken,
            // the remaining persons get 3, then 5, then 6.
            var nextFree = 1;
            foreach (var person in individuals.Where(p => !_individualOf.ContainsKey(p)))
            {
                while (taken.Contains(nextFree))
                {
                    nextFree++;
                }
                taken.Add(nextFree);
                _individualOf.Add(person, nextFree++);
            }

            //the biological family of every child: the parents it actually has in the tree
            foreach (var person in individuals)
            {
                // Parents who are not exported count as absent, so a child with only one exported
                // parent lands in a one-parent family.
                var father = OnlyIfExported(person.BiologicalFather);
                var mother = OnlyIfExported(person.BiologicalMother);
                if (father != null || mother != null)
                {
                    // Siblings with the same exported parents share one family, because
                    // FamilyOfParents returns an existing family with that parent set.
                    FamilyOfParents(father, mother).AddChild(person);
                }
            }

            foreach (var person in individuals)
            {
                // A partnership with an exported partner makes sure a family for the couple
                // exists, even without children. A–B and B–A resolve to the same family.
                foreach (var partnership in person.Partner)
                {
                    if (OnlyIfExported(partnership.Relative) != null)
                    {
                        FamilyOfParents(person, partnership.Relative);
                    }
                }
            }

            if (Progress != null)
            {
                // One step per person, one per family, one for the trailer and one per photo
                // entry. For example, 3 persons, 1 family and 2 photo paths give 7. Empty photo
                // paths are counted too, and ExportPhotos steps them as well.
                Progress.Maximum = individuals.Count + _familyOf.Count + 1 +
                                   (_pictureService == null ? 0 : individuals.Sum(p => ((IImageProvider)p).PhotoPathes?.Count() ?? 0));

                Progress.Caption = GedcomResources.CapCreatingIndis;
            }
            // Records are written in ascending individual number, so the output order does not
            // depend on the input order.
            foreach (var person in individuals.OrderBy(p => _individualOf[p]))
            {
                PerformStep(GedcomResources.CapPersonCreation + person.Name, 0);
                // The level-0 INDI line must come before ExportIndividual, which writes only
                // level-1 and deeper lines.
                ExportLine(0, IndividualId(person), "INDI");
                ExportIndividual(person);
                PerformStep(GedcomResources.CapPersonCreation + person.Name, 1);
            }
        }

        /// <summary>
        /// Set Gedcom File Families
        /// </summary>
        /// <param name="persons"></param>
        public void ExportFamilies(IEnumerable<IPerson> persons)
        {
            // Families are written in ascending family number; each one takes one progress step.
            foreach (var item in _familyOf.OrderBy(f => f.Key))
            {
                var family = item.Value;
                PerformStep("family @F" + item.Key, 0);
                ExportLine(0, _ids.FamilyIdOf(item.Key), "FAM");
                // Non-male parents sort first. With two parents the first is tagged WIFE and the
                // second HUSB, whatever their genders; a single parent is tagged by gender, with
                // HUSB only for a male.
                var parents = family.Parents.OrderBy(p => p.Geschlecht == Gender.Male ? 1 : 0).ToList();
                for (var index = 0; index < parents.Count; index++)
                {
                    ExportLine(1, parents.Count == 1
                        ? parents[index].Geschlecht == Gender.Male
                            ? "HUSB"
                            : "WIFE"
                        : index == 0
                            ? "WIFE"
                            : "HUSB", IndividualId(parents[index]));
                }
                // Children are listed in ascending individual number.
                foreach (var child in family.Children.OrderBy(c => _individualOf[c]))
                {
                    ExportLine(1, "CHIL", IndividualId(child));
                }

                //the marriage of the couple, written exactly once
                foreach (var marriage in parents
                             .SelectMany(p => p.PersonEvents)
                             .OfType<PromiseOfPartnership>()
                             .Where(e => family.HasParent(e.MalePartner) && family.HasParent(e.FemalePartner))
                             .GroupBy(e => e.EventType + "|" + e.TechnicalDate + "|" + e.LocationName))
                {
                    // Both partners usually carry the same event, so events are grouped by type,
                    // date and place, and one per group is written. Only events whose both
                    // partners are parents of this family count. Engagements use the custom _PARTS
                    // tag; every other promise of partnership is written as MARR.
                    ExportEvent(marriage.First(),
                        marriage.First().EventType == EventType.Engagement ? "_PARTS" : "MARR");
                }

                //the living together of the couple, written exactly once
                foreach (var living in parents
                             .SelectMany(p => p.PersonEvents)
                             .OfType<Partnership>()
                             .Where(e => family.HasParent(e.PartnerA) && family.HasParent(e.PartnerB))
                             .GroupBy(e => e.TechnicalDate + "|" + e.LocationName))
                {
                    // Living together has no standard tag, so it is written as a generic EVEN with
                    // TYPE LivingTogether, again one per date and place.
                    ExportEvent(living.First(), "EVEN", "LivingTogether");
                }
                PerformStep("family @F" + item.Key, 1);
            }
        }

        /// <summary>
        /// Ends the Gedcom Export
        /// </summary>
        public void ExportTrailer()
        {
            // TRLR closes the file and the writer is flushed. The stream stays open for the
            // caller.
            ExportLine(0, "TRLR");
            _streamWriter.Flush();
            // This is the extra step that the progress maximum reserves with its +1.
            PerformStep("End Export", 1);
        }

        /// <summary>
        /// The person if it is exported, otherwise null (the partner is not in the tree).
        /// </summary>
        /// <param name="person"></param>
        /// <returns></returns>
        private IPerson OnlyIfExported(IPerson person)
        {
            // Depends on the numbers allocated in ExportIndividuals; before that every person
            // yields null.
            return person != null && _individualOf.ContainsKey(person) ? person : null;
        }

        /// <summary>
        /// Gedcom Allocated-Identifier
        /// </summary>
        /// <param name="person"></param>
        /// <returns></returns>
        private string IndividualId(IPerson person)
        {
            // The dictionary indexer throws for a person who is not exported, so callers pass only
            // exported persons.
            return _ids.IndividualIdOf(_individualOf[person]);
        }

        /// <summary>
        /// The family in which the given people are parents, created if it does not exist yet (GEDCOM 5.5.1).
        /// </summary>
        /// <param name="first"></param>
        /// <param name="second"></param>
        /// <returns></returns>
        private GedcomFamily FamilyOfParents(IPerson first, IPerson second)
        {
            // Nulls and duplicates are removed, so (A, null) and (A, A) both give the one-parent
            // set {A}.
            var parents = new[] { first, second }.Where(p => p != null).Distinct().ToList();
            // The parent count must match as well, so the family of {A} is kept apart from the
            // family of {A, B}. The search is linear over all families.
            var existing = _familyOf.Values.FirstOrDefault(f => f.Parents.Count() == parents.Count && parents.All(f.HasParent));
            if (existing != null)
            {
                return existing;
            }

            var family = new GedcomFamily();
            foreach (var parent in parents)
            {
                family.AddParent(parent);
            }
            // A new family receives the next number from the factory, which then becomes its FAM
            // identifier.
            _familyOf.Add(_ids.NextFamilyId(), family);
            return family;
        }

        /// <summary>
        /// Allgemeine write methode
        /// </summary>
        /// <param name="level"></param>
        /// <param name="keyWord"></param>
        internal void ExportLine(int level, string keyWord)
        {
            // Writes a tag line without a value, such as "1 BIRT".
            _streamWriter.WriteLine("{0} {1}", level, keyWord);
        }


        /// <summary>
        /// Allgemeine write methode
        /// </summary>
        /// <param name="level"></param>
        /// <param name="keyWord"></param>
        /// <param name="value"></param>
        internal void ExportLine(int level, string keyWord, string value)
        {
            // Bell characters are removed and the value is split at line breaks. The first part
            // goes on the tag line and each further part goes on a CONT line one level deeper. For
            // example, NOTE with "a\nb" at level 1 gives "1 NOTE a" and "2 CONT b". A null value
            // gives the tag with an empty value.
            string[] lines = (value ?? string.Empty).Replace("\u0007", string.Empty).Replace('\r', '\n').Split(new[] { '\n' });
            _streamWriter.WriteLine("{0} {1} {2}", level, keyWord, lines[0]);

            foreach (string extraLine in lines.Skip(1))
            {
                _streamWriter.WriteLine("{0} CONT {1}", level + 1, extraLine);
            }
        }

        /// <summary>
        /// Allgemeine write methode für auflistungen, etwa für Anschrift einer Adresse
        /// </summary>
        /// <param name="level"></param>
        /// <param name="keyWord"></param>
        /// <param name="values"></param>
        internal void ExportLine(int level, string keyWord, string[] values)
        {
            // The first element carries the keyword; each later element becomes a CONT line one
            // level deeper, passing through the single-value overload.
            for (int i = 0; i < values.Length; i++)
            {
                ExportLine(i == 0 ? level : level + 1, i == 0 ? keyWord : "CONT", values[i]);
            }
        }


        #region GedcomWrite methods

        private void ExportIndividual(IPerson individual)
        {
            // Names are written first, through a NameExport that receives this exporter.
            var names = new NameExport(this);
            names.Export(individual);

            // A person who is neither female nor male gets no SEX line.
            if (individual.Geschlecht == Gender.Female)
            {
                ExportLine(1, "SEX", "F");
            }
            else if (individual.Geschlecht == Gender.Male)
            {
                ExportLine(1, "SEX", "M");
            }

            // CHAN is written only when a last change time exists; it uses the same DD MMM YYYY
            // form as the header.
            if (individual.LastChange is DateTime change)
            {
                ExportLine(1, "CHAN");
                ExportLine(2, "DATE", ExportDate(change));
            }

            //events in a gedcom sense – birth, baptism, death and so on
            var tags = new Dictionary<EventType, string>
            {
                {EventType.Birth, "BIRT"},
                {EventType.Death, "DEAT"},
                {EventType.Christening, "BAPM"},
                {EventType.Burial, "BURI"},
                {EventType.Confirmation, "CONF"},
                {EventType.StartOfOccupation, "OCCU"},
                {EventType.Emigration, "EMIG"},
                {EventType.BarMitzvah, "BARM"},
                {EventType.BatMitzvah, "BASM"},
                {EventType.MoveToPlace, "RESI"}
            };
            // Only event types in this table are written here; marriages and living together
            // belong to the family records. MoveToPlace and the address list both produce RESI
            // structures.
            foreach (var personEvent in individual.PersonEvents.Where(e => tags.ContainsKey(e.EventType)))
            {
                ExportEvent(personEvent, tags[personEvent.EventType]);
            }

            //the living-flag that is not already said by a death-event
            if (individual.Lebt.HasValue && !individual.Lebt.Value &&
                individual.PersonEvents.All(e => e.EventType != EventType.Death))
            {
                // Marks a person flagged as not living who has no death event. A null living flag
                // writes nothing.
                ExportLine(1, "DEAT", GedcomResources.Deceased);
            }

            if (!string.IsNullOrEmpty(individual.Note))
            {
                ExportLine(1, "NOTE", individual.Note);
            }

            // Order of the substructures: names, sex, change, events, note, addresses, photos,
            // then family links.
            ExportAddresses(individual);

            ExportPhotos(individual);

            //the families in which the person is a parent or a child
            foreach (var family in _familyOf.OrderBy(f => f.Key))
            {
                // A person can be a parent in several families and a child in another; every
                // family is checked, in family-number order.
                if (family.Value.HasParent(individual))
                {
                    ExportLine(1, "FAMS", _ids.FamilyIdOf(family.Key));
                }
                if (family.Value.HasChild(individual))
                {
                    ExportLine(1, "FAMC", _ids.FamilyIdOf(family.Key));
                }
            }
        }

        /// <summary>
        /// One address-location of a person, with the date the address is valid from, its postal data, and its position.
        /// </summary>
        /// <param name="individual"></param>
        private void ExportAddresses(IPerson individual)
        {
            // A null address list is treated as empty.
            foreach (var personAddress in individual.AddressLocations ?? Enumerable.Empty<PersonAddress>())
            {
                // Addresses whose location can not be resolved are skipped and write nothing.
                var location = PersonAddress.GetLocation(personAddress.LocationId);
                if (location == null)
                {
                    continue;
                }

                ExportLine(1, "RESI");
                if (!string.IsNullOrEmpty(personAddress.DateMovedIn))
                {
                    // The moved-in text is parsed into an EventTime and written in its GEDCOM
                    // form.
                    ExportLine(2, "DATE", new EventTime(personAddress.DateMovedIn).GedcomDisplay());
                }
                // The place name is the location's ToString; coordinates are added when the
                // location has a center.
                ExportCoordinates(location.ToString(), location.CenterCoordinate);
                // ADDR has no value here; its parts follow as level-3 children, each only when it
                // is present.
                ExportLine(2, "ADDR");
                if (!string.IsNullOrEmpty(location.StreetHnr))
                {
                    ExportLine(3, "ADR1", location.StreetHnr);
                }
                if (!string.IsNullOrEmpty(location.PostCode))
                {
                    ExportLine(3, "POST", location.PostCode);
                }
                if (!string.IsNullOrEmpty(location.City))
                {
                    ExportLine(3, "CITY", location.City);
                }
                if (!string.IsNullOrEmpty(location.State))
                {
                    ExportLine(3, "STAE", location.State);
                }
                if (!string.IsNullOrEmpty(location.Country))
                {
                    ExportLine(3, "CTRY", location.Country);
                }
            }
        }

        /// <summary>
        /// The place, and if it has coordinates, its MAP-structure with the children LATI and LONG.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="coordinate"></param>
        private void ExportCoordinates(string name, GeoCoordinate coordinate)
        {
            // The levels are fixed (PLAC at 2, MAP at 3), so this fits only under a level-1
            // structure.
            ExportLine(2, "PLAC", name);
            if (coordinate == null)
            {
                return;
            }

            ExportLine(3, "MAP");
            // Signs become hemisphere letters with at most six decimals and an invariant dot. For
            // example, -33.8688 gives S33.8688 and 151.2093 gives E151.2093. Zero counts as N and
            // E.
            ExportLine(4, "LATI", (coordinate.Latitude < 0 ? "S" : "N") + Math.Abs(coordinate.Latitude).ToString("0.######", CultureInfo.InvariantCulture));
            ExportLine(4, "LONG", (coordinate.Longitude < 0 ? "W" : "E") + Math.Abs(coordinate.Longitude).ToString("0.######", CultureInfo.InvariantCulture));
        }

        private void ExportEvent(IPersonEvent personEvent, string tag, string type = null)
        {
            // An event with no date, place or note is left out. A death is the exception: it still
            // writes a DEAT line so the person stays marked as deceased.
            var noDate = !personEvent.EventTime.HasValue;
            var noLocation = string.IsNullOrEmpty(personEvent.LocationName);
            var noRemark = string.IsNullOrEmpty(personEvent.Bemerkung);

            if (noDate && noLocation && noRemark)
            {
                if (tag == "DEAT")
                {
                    ExportLine(1, tag, GedcomResources.Deceased);
                }
                return;
            }

            // The optional type is used for generic EVEN records that need a TYPE line.
            ExportLine(1, tag);
            if (type != null)
            {
                ExportLine(2, "TYPE", type);
            }
            if (personEvent.EventTime.HasValue)
            {
                ExportLine(2, "DATE", personEvent.EventTime.GedcomDisplay());
            }
            if (!string.IsNullOrEmpty(personEvent.LocationName))
            {
                // The location object can be missing; then only PLAC is written, without MAP.
                ExportCoordinates(personEvent.LocationName, personEvent.Location?.CenterCoordinate);
            }
            if (!string.IsNullOrEmpty(personEvent.Bemerkung))
            {
                ExportLine(2, "NOTE", personEvent.Bemerkung);
            }
        }

        /// <summary>
        /// Exports the photos of a person as media objects.
        /// </summary>
        /// <param name="individual"></param>
        private void ExportPhotos(IPerson individual)
        {
            // Photos are only exported when a picture service was given in the constructor.
            if (_pictureService == null)
            {
                return;
            }

            // Descriptions match the paths by position; a path without a matching description gets
            // null.
            var descriptions = ((IImageProvider)individual).PhotoDescriptions?.ToArray() ?? Array.Empty<string>();
            var index = 0;
            foreach (var photoPath in ((IImageProvider)individual).PhotoPathes ?? Enumerable.Empty<string>())
            {
                var description = index < descriptions.Length ? descriptions[index] : null;
                index++;
                // The counter goes up before the text is built, so photos are numbered from 1 in
                // the progress and the warnings.
                var progressText = GedcomResources.CapPhotoCreation + index + GedcomResources.CapFor + individual.Name;
                PerformStep(progressText, 0);

                // An empty path writes nothing but still finishes its step, so the progress total
                // still matches.
                if (string.IsNullOrEmpty(photoPath))
                {
                    PerformStep(progressText, 1);
                    continue;
                }

                string sweepFile;
                // A path already converted for an earlier person reuses its file; nothing is read
                // or saved again.
                if (!_copiedPictures.TryGetValue(photoPath, out sweepFile))
                {
                    var original = _pictureService.LookupImage(photoPath);
                    try
                    {
                        // A missing original is raised as an exception so that it goes through the
                        // same warning path as a broken file.
                        if (original == null || !File.Exists(original.FileName))
                        {
                            throw new FileNotFoundException(GedcomResources.FileUnavailable);
                        }

                        Directory.CreateDirectory(_sweepPicturesFolder);
                        // A GUID in N format (32 hex digits, no hyphens) gives a unique name, so
                        // different photos can not overwrite each other in the folder.
                        var setFileName = $"{Guid.NewGuid():N}.png";
                        var setFile = Path.Combine(_sweepPicturesFolder, setFileName);
                        using (var image = Image.FromFile(original.FileName))
                        {
                            // The image is cropped only when its frame is valid and does not cover
                            // the whole image; otherwise the loaded image itself is rotated and
                            // saved.
                            var edited = original.Frame is { Valid: true } && !original.Frame.IsFull
                                ? _pictureService.CutImageToFrame(image, original.Frame)
                                : image;
                            try
                            {
                                // The rotation is stored in quarter turns, applied after cropping:
                                // 1 is 90°, 2 is 180°, 3 is 270°, and any other value leaves the
                                // image as is.
                                edited.RotateFlip(original.RotationAngle switch
                                {
                                    1 => RotateFlipType.Rotate90FlipNone,
                                    2 => RotateFlipType.Rotate180FlipNone,
                                    3 => RotateFlipType.Rotate270FlipNone,
                                    _ => RotateFlipType.RotateNoneFlipNone
                                });
                                edited.Save(setFile, ImageFormat.Png);
                            }
                            finally
                            {
                                // The loaded image is released by the using block; only a separate
                                // cropped image has to be disposed here.
                                if (edited != image)
                                {
                                    edited.Dispose();
                                }
                            }
                        }

                        // The path written to the file is relative, such as tree_med\<guid>.png,
                        // so the photos are found next to the GEDCOM file.
                        sweepFile = Path.Combine(Path.GetFileName(_sweepPicturesFolder), setFileName);
                        // Cached only after a successful save. A path that failed is tried again,
                        // and warned about again, for every person who references it.
                        _copiedPictures.Add(photoPath, sweepFile);
                    }
                    catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException ||
                                               ex is ArgumentException || ex is ExternalException ||
                                               ex is OutOfMemoryException)
                    {
                        //the photo is in the tree but can not be exported; the export goes on without it
                        PhotoWarnings.Add(string.Format(GedcomResources.PhotoExportWarning, individual.Name,
                            IndividualId(individual), string.IsNullOrEmpty(description) ? index.ToString() : description,
                            photoPath, original == null ? GedcomResources.PhotoOriginMissing : original.FileName,
                            ex.Message));
                        // The warning names the person, their id, the description or position, the
                        // path, the original file (or a missing-origin note) and the error. The
                        // step is finished and no OBJE is written for this photo.
                        PerformStep(progressText, 1);
                        continue;
                    }
                }

                //the media object of the photo
                ExportLine(1, "OBJE");
                // Every exported photo was saved as PNG, so the form is fixed.
                ExportLine(2, "FILE", sweepFile);
                ExportLine(3, "FORM", "image/png");
                if (!string.IsNullOrEmpty(description))
                {
                    // The title is written only when a description exists.
                    ExportLine(3, "TITL", description);
                }

                PerformStep(progressText, 1);
            }
        }

        private void PerformStep(string text, int steps)
        {
            // Does nothing when no progress control is attached.
            Progress?.PerformStep(text, steps);
        }

        /// <summary>
        /// Returns a date – for Gedcom – in the following style, 01 JAN 1900
        /// </summary>
        /// <param name="date">The date, you want to get from</param>
        /// <returns></returns>
        private static string ExportDate(DateTime date)
        {
            // The en-US culture gives English month abbreviations whatever the system language;
            // uppercasing turns "Mar" into "MAR", so a 7 March gives 07 MAR followed by the year.
            return date.ToString("dd MMM yyyy", new CultureInfo("en-US")).ToUpper();
        }

        #endregion

    }
}
