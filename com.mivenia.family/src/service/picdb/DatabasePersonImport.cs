/*
 * Builds preview persons from rows of a foreign family database, imports the selected previews and
 * resolves the role of each foreign relation row. Preview picks the gender, fills names,
 * attributes, contact data and birth and death, and returns a PersonReview that keeps the source
 * database and row. Import wraps the image callbacks in caches that live for one call, hands the
 * selection to ImportPersons and then completes the location and person services in a finally
 * block. ReadEvent, ImportLocation and the image helpers convert single rows. Role resolution
 * filters a reflection-built list of roles and caches the results per normalized row description.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using com.mivenia.core;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister.schwager;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder.schwiegerkinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.person.verwandschaft.partner.schwiegereltern;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.dto;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.context;

namespace com.mivenia.family.service.picdb
{
    /// <summary>
    /// Logic for a database-to-database person import: turning the foreign
    /// data into a preview person (<see cref="Preview"/>), importing the
    /// selected persons (<see cref="Import"/>) and resolving the role of a
    /// foreign relation row (<see cref="ResolveRole"/>).
    /// </summary>
    public static partial class DatabasePersonImport
    {
        private static readonly string[] RelationColumns =
        {
            Std.Hack(36629), Std.Hack(36619), Std.Hack(36728), Std.Hack(36720), Std.Hack(36716),
            Std.Hack(36696), Std.Hack(36703), Std.Hack(36692), Std.Hack(36681)
        };

        /// <summary>
        /// Lazy defers the reflection scan in CreateRoles to the first ResolveRole call and runs it
        /// once. The default Lazy mode also makes that first initialization thread-safe.
        /// </summary>
        private static readonly Lazy<List<RoleOfRelationship>> AllRoles = new Lazy<List<RoleOfRelationship>>(CreateRoles);

        /// <summary>
        /// The gender code must be 0 to 2: 1 is male, 2 is female, and 0 derives the gender from
        /// the first name. If the service already knows a person with the same first and last name,
        /// a separate Person object is built instead of asking the service to create one. Null
        /// comes back only when CreatePerson returns null.
        /// </summary>
        public static PersonReview Preview(IPersonService service, FamilyDatabase database, FamilyDatabasePerson data)
        {
            using SimpleContext log = SimpleContext.Define(Std.Hack(13901));

            // For example, a code of 3 or -1 throws before any person is created.
            if (data.Gender < 0 || data.Gender > 2)
            {
                throw new InvalidOperationException(Std.Hack(35328));
            }

            // With code 0 and the first name blank, the gender is Unknown.
            Gender gender = data.Gender == 1 ? Gender.Male : data.Gender == 2 ? Gender.Female : GenderOfFirstName(data.FirstName);

            IPerson person = (service.GetPerson(data.FirstName, data.LastName) == null) ?
                service.CreatePerson(data.FirstName, data.LastName, gender) :
                new Person(data.FirstName, data.LastName, gender);

            // A constructor never yields null, so only the CreatePerson branch can stop here.
            if (person == null) return null;

            ApplyData(person, data);

            // When data.Birth is empty, the birth text comes from the first event row whose label
            // is the birth event name.
            PersonDto.SetBirth(person, new EventTime(BirthOfPerson(data, EventType.Birth, data.Birth)));

            // The death date is found the same way through BirthOfPerson, with data.Death as the
            // preferred value.
            PersonEventManagement.SetEventTechnicalDate(person,
                EventType.Death,
                new EventTime(BirthOfPerson(data, EventType.Death, data.Death)));

            // The database and the row stay on the review so that the later import can reach the
            // foreign data again.
            return new PersonReview(person)
            {
                Database = database,
                DatabasePerson = data
            };
        }

        /// <summary>The gender derived from the first name; unknown for an empty name.</summary>
        private static Gender GenderOfFirstName(string firstName)
        {
            if (string.IsNullOrWhiteSpace(firstName)) return Gender.Unknown;

            // The "mostly" and "if first part" answers count as the full gender; any other answer
            // gives Unknown.
            return NameMachine.Instance.QueryGender(firstName) switch
            {
                NameMachine.Gender.Male or NameMachine.Gender.MostlyMale or NameMachine.Gender.MaleIfFirstPart => Gender.Male,
                NameMachine.Gender.Female or NameMachine.Gender.MostlyFemale or NameMachine.Gender.FemaleIfFirstPart => Gender.Female,
                _ => Gender.Unknown
            };
        }

        /// <summary>
        /// A non-empty baseDate wins. Otherwise the first row of data.Events is used whose column
        /// 1, with trailing spaces removed, equals the converter text for the type exactly and with
        /// case. Columns 3, 4 and 5 go to Core.FamilyDate. The result is "" when no row matches.
        /// </summary>
        private static string BirthOfPerson(FamilyDatabasePerson data, EventType type, string baseDate)
        {
            if (!string.IsNullOrEmpty(baseDate)) return baseDate;
            string label = (string)new EventTypeConverter().ConvertTo(type, typeof(string));
            string[] row = data.Events.FirstOrDefault(r => r[1].TrimEnd() == label);
            return row != null ? Core.FamilyDate(row[3], row[4], row[5]) : "";
        }

        private static void ApplyData(IPerson person, FamilyDatabasePerson data)
        {
            // This is a direct cast, so a person that does not implement IPersonData throws
            // InvalidCastException.
            var personData = (IPersonData)person;

            // Only a non-empty list replaces the first-name list. The call name is then set to the
            // row's first name.
            if (data.Attributes.TryGetValue(Std.Hack(35089), out List<string> firstNames) && firstNames.Count > 0)
            {
                personData.ListeVornamen.Clear();
                personData.ListeVornamen.AddRange(firstNames);
                personData.Rufname = data.FirstName;
            }

            // Each of these overwrites the person's value with whatever data.Attribute returns for
            // its key.
            personData.Spitzname = data.Attribute(Std.Hack(35083));
            personData.NamensVorsatz = data.Attribute(Std.Hack(35076));
            personData.NamensZusatz = data.Attribute(Std.Hack(35199));
            personData.Geburtsname = data.Attribute(Std.Hack(35177));
            personData.OccupationOne = data.Attribute(Std.Hack(35171));
            personData.OccupationTwo = data.Attribute(Std.Hack(35166));
            personData.Note = data.Attribute(Std.Hack(35146));
            // The person counts as deceased when the attribute equals one fixed marker or when a
            // death date is present.
            personData.IstVerstorben = data.Attribute(Std.Hack(35136)) == Std.Hack(36542) || !string.IsNullOrEmpty(data.Death);

            // Two different attributes both become plain phone numbers; blank values add nothing.
            AddContact(person, data.Attribute(Std.Hack(36528)), EmailAddress.Create);
            AddContact(person, data.Attribute(Std.Hack(36524)), Website.Create);
            AddContact(person, data.Attribute(Std.Hack(36516)), PhoneNumber.Phone);
            AddContact(person, data.Attribute(Std.Hack(36496)), PhoneNumber.Phone);
            AddContact(person, data.Attribute(Std.Hack(36493)), PhoneNumber.Fax);
        }

        private static void AddContact(IPerson person, string value, Func<string, IContact> create)
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                person.ContactData.Add(create(value));
            }
        }

        /// <summary>The per-target report wrapper: a person whose preview
        /// failed is reported and not returned.</summary>
        public static PersonReview Preview(IPersonService service, FamilyDatabase database, FamilyDatabasePerson data,
            DatabaseImportReport report)
        {
            PersonReview result = null;

            // Attempt gets the person's name as context and the id, gender, birth and death as
            // labelled values. result is assigned only inside the action, so a failure before the
            // assignment leaves null. A null from Preview is turned into an exception so that
            // Attempt sees a failure; result already holds null then, and that null is returned.
            report.Attempt(Std.Hack(35426), data.FirstName + Std.Hack(13521) + data.LastName,
                new[] { Std.Hack(35411), Std.Hack(35407), Std.Hack(35770), Std.Hack(35761) },
                new[] { data.Id.ToString(), data.Gender.ToString(), data.Birth, data.Death },
                () =>
                {
                    result = Preview(service, database, data);
                    if (result == null) throw new InvalidOperationException(Std.Hack(36684));
                });

            return result;
        }

        #region Real import

        /// <summary>
        /// Imports the previewed persons. Extracted image files are reused per
        /// image, registered image files per file; every problem is reported.
        /// </summary>
        public static List<IPerson> Import(IPersonService service, ILocationService locations,
            System.Collections.Generic.IEnumerable<PersonReview> selection,
            Func<FamilyImage, string> retrieveImage = null,
            Func<string, string> registerImage = null,
            DatabaseImportReport report = null,
            Func<IPerson, PersonEvent, PersonEvent, bool, bool> useImportedChristening = null)
        {
            // The default registration applies only when neither callback is given. When only
            // retrieveImage is supplied, registerImage stays null and AttachImagesTo stores raw
            // file paths.
            if (retrieveImage == null && registerImage == null)
            {
                registerImage = path => DatabaseImageTransfer.Register(service.PictureService, path);
            }

            // The caller's reader is captured before retrieveImage is replaced; without this the
            // wrapper below would call itself.
            Func<FamilyImage, string> readImage = retrieveImage ?? Core.RetrieveFamilyImage;

            // extracted image files are deduplicated per image item, registered
            // image files per file, not per person
            var imageFiles = new Dictionary<int, string>();

            // A cached path is reused only while its file still exists; otherwise the image is
            // read again. Only existing paths are cached. For example, image 7 is extracted once
            // for the first person who has it and reused for every later person in the same call.
            // It is extracted again if its file disappeared in between.
            retrieveImage = image =>
            {
                if (!imageFiles.TryGetValue(image.Id, out string path) || !File.Exists(path))
                {
                    path = readImage(image);

                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        imageFiles[image.Id] = path;
                    }
                }

                return path;
            };

            // register holds the original function so the wrapper does not recurse. Keys ignore
            // case, so one file spelled in two casings is registered once. Empty locators are not
            // cached, so a failed registration is tried again next time.
            if (registerImage != null)
            {
                Func<string, string> register = registerImage;
                var locators = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

                registerImage = file =>
                {
                    if (!locators.TryGetValue(file, out string locator))
                    {
                        locator = register(file);

                        if (!string.IsNullOrEmpty(locator))
                        {
                            locators[file] = locator;
                        }
                    }

                    return locator;
                };
            }

            // Without a caller-supplied report the counters are still kept, but nobody outside can
            // read them.
            report = report ?? new DatabaseImportReport();

            // The selection is enumerated once, for both the count and the import.
            var list = selection.ToList();

            report.SelectedPersons = list.Count;
            report.UpdateProgress(Std.Hack(35765), 0);

            // An empty selection returns before the try block, so the finally steps and the
            // completion calls do not run.
            if (list.Count == 0) return new List<IPerson>();

            try
            {
                using SimpleContext log = SimpleContext.Define(Std.Hack(12674));

                // The wrapped callbacks are passed on, so their caches are shared by every person
                // of this call.
                var imported = ImportPersons(service, locations, list, retrieveImage, registerImage,
                    report, useImportedChristening);

                // When ImportPersons throws, ImportedPersons is not set, but the finally block
                // still runs.
                report.ImportedPersons = imported.Count;

                return imported;
            }
            finally
            {
                // This runs on success and on failure. Locations are completed before persons,
                // each inside its own Attempt, and progress moves through 96, 98 and 100.
                report.UpdateProgress(Std.Hack(35729), 96);
                report.Attempt(Std.Hack(35729), Std.Hack(35715), Array.Empty<string>(), Array.Empty<string>(), locations.CompleteDatabaseImport);
                report.UpdateProgress(Std.Hack(35827), 98);
                report.Attempt(Std.Hack(35827), Std.Hack(35715), Array.Empty<string>(), Array.Empty<string>(), service.CompleteDatabaseImport);
                report.UpdateProgress(Std.Hack(35801), 100);
            }
        }

        /// <summary>
        /// Decodes the foreign images; null when decoding failed, which is reported.
        /// </summary>
        private static List<FamilyImage> ImportedImages(System.Collections.Generic.IEnumerable<string> chunks,
            DatabaseImportReport report, string context)
        {
            List<FamilyImage> images = null;

            // images stays null if the decode action throws before the assignment.
            report.Attempt(Std.Hack(35318), context, new[] { Std.Hack(35292) }, new[] { Std.Hack(35025) },
                () => images = FamilyImage.Decode(chunks));

            return images;
        }

        /// <summary>
        /// Each image is handled in its own Attempt, so one bad image does not stop the others.
        /// paths and descriptions are appended together only after both checks pass, so they stay
        /// parallel.
        /// </summary>
        private static void AttachImagesTo(IImageProvider provider, System.Collections.Generic.IEnumerable<FamilyImage> images, Func<FamilyImage, string> retrieve, Func<string, string> register, DatabaseImportReport report, string context)
        {
            var paths = new List<string>();
            var descriptions = new List<string>();

            List<FamilyImage> list = images.ToList();

            foreach (FamilyImage image in list)
            {
                report.Attempt(Std.Hack(35285), context,
                    new[] { Std.Hack(35270), Std.Hack(35134), Std.Hack(35112), Std.Hack(35109) },
                    new[] { image.Id.ToString(), image.Owner, image.Description, image.Extension },
                    () =>
                    {
                        // With no retrieve function, the shared default reader is used.
                        string path = (retrieve ?? Core.RetrieveFamilyImage)(image);

                        if (string.IsNullOrEmpty(path) || !File.Exists(path))
                        {
                            throw new IOException(Std.Hack(36077));
                        }

                        // Without a register function, the file path itself serves as the locator.
                        string locator = register == null ? path : register(path);

                        if (string.IsNullOrEmpty(locator))
                        {
                            throw new IOException(Std.Hack(35896));
                        }

                        paths.Add(locator);
                        descriptions.Add(image.Description);
                    });
            }

            // The provider's lists are replaced when at least one image succeeded or none were
            // given. For example, with three images of which two fail, the provider gets the one
            // success. If all three fail, its previous lists are kept.
            if (paths.Count > 0 || list.Count == 0)
            {
                provider.PhotoPathes = paths;
                provider.PhotoDescriptions = descriptions;
            }
        }

        /// <summary>
        /// Reads an event row of the foreign database; an unknown event name
        /// becomes a user-defined event.
        /// </summary>
        public static PersonEvent ReadEvent(string[] row, IPerson person)
        {
            // Row layout used here: column 1 is the event label, columns 3 to 5 hold the date
            // parts and column 6 holds the remark.
            string label = row[1].TrimEnd();
            EventTime time = new EventTime(Core.FamilyDate(row[3], row[4], row[5]));
            EventType type = EventType.UserDefined;
            EventTypeConverter converter = new EventTypeConverter();

            // Every enum value is compared case-insensitively and the loop never breaks, so the
            // last matching value wins. An unmatched label stays UserDefined and keeps the label
            // as its name.
            foreach (EventType value in Enum.GetValues(typeof(EventType)))
            {
                if (string.Equals((string)converter.ConvertTo(value, typeof(string)), label, StringComparison.OrdinalIgnoreCase))
                {
                    type = value;
                }
            }

            PersonEvent personEvent;

            // Some types get their own class; Partnership gets the person and no partner yet. Any
            // other known type becomes a GeneralEvent.
            switch (type)
            {
                case EventType.Death:
                    personEvent = new Death();
                    break;
                case EventType.EducationDegree:
                    personEvent = new EducationDegree();
                    break;
                case EventType.MoveToPlace:
                    personEvent = new MoveToPlace();
                    break;
                case EventType.Marriage:
                    personEvent = new Marriage();
                    break;
                case EventType.Engagement:
                    personEvent = new Engagement();
                    break;
                case EventType.Partnership:
                    personEvent = new Partnership(person, null, time);
                    break;
                case EventType.BirthOfChild:
                    personEvent = new BirthOfChild();
                    break;
                case EventType.UserDefined:
                    personEvent = new UserDefinedEvent(label, time, "", "");
                    break;
                default:
                    personEvent = new GeneralEvent(type, time, "");
                    break;
            }

            // The time is set on every branch, including those whose constructor already received
            // it.
            personEvent.EventTime = time;
            // Only trailing spaces are removed from the remark.
            personEvent.Bemerkung = row[6].TrimEnd(' ');

            return personEvent;
        }

        /// <summary>
        /// Imports a foreign location once; later requests for the same id are
        /// answered from the cache.
        /// </summary>
        private static Location ImportLocation(FamilyDatabase database, int id, ILocationService service,
            IDictionary<int, Location> cache, Func<FamilyImage, string> retrieveImage,
            Func<string, string> registerImage, DatabaseImportReport report)
        {
            // A cache hit skips the location service entirely.
            if (cache.TryGetValue(id, out Location location)) return location;

            FamilyDatabaseLocation data = database.Locations[id];

            // Only attributes present in the row are assigned; absent keys leave the new
            // location's defaults.
            location = Location.FromUser(data.Name);

            void Assign(string key, Action<string> assign)
            {
                if (data.Attributes.TryGetValue(key, out string value))
                {
                    assign(value);
                }
            }

            Assign(Std.Hack(36448), s => location.StreetHnr = s);
            Assign(Std.Hack(36454), s => location.PostCode = s);
            Assign(Std.Hack(36433), s => location.City = s);
            Assign(Std.Hack(36426), s => location.State = s);
            Assign(Std.Hack(35250), s => location.Country = s);

            // The object returned by AddLocation replaces the local one and is used from here on.
            location = service.AddLocation(location);

            // The name and id form the context of every report entry for this location.
            string context = Std.Hack(36769) + data.Name + Std.Hack(36774) + id.ToString() + Std.Hack(31921);

            if (data.Coordinates != null)
            {
                // Coordinates that fail to restore are reported, and the location is still cached
                // and returned. Fatal exceptions pass on to the caller.
                try
                {
                    data.RestoreCoordinates(location);
                }
                catch (Exception ex) when (!DatabaseImportReport.Fatal(ex))
                {
                    report.Add(Std.Hack(36421), context,
                        new[] { Std.Hack(36758), Std.Hack(36737), Std.Hack(36860), Std.Hack(36855), Std.Hack(36837), Std.Hack(36819), Std.Hack(36801) },
                        data.Coordinates, ex);
                }
            }

            // The location is cached before its images, so an image problem still leaves it cached
            // and returned.
            cache[id] = location;

            if (data.ImageChunks.Count != 0)
            {
                // A decode failure yields null and the images are skipped.
                List<FamilyImage> images = ImportedImages(data.ImageChunks, report, context);

                if (images != null)
                {
                    AttachImagesTo(cache[id], images, retrieveImage, registerImage, report, context);
                }
            }

            return cache[id];
        }

        private static string ParseDate(string value)
        {
            // A blank value gives "" without parsing.
            if (string.IsNullOrWhiteSpace(value)) return "";

            // Only one exact format with the invariant culture is accepted; any other text throws
            // with the value appended. The parts reach Core.FamilyDate as plain integers, so day 5
            // becomes "5".
            if (!DateTime.TryParseExact(value.Trim(), Std.Hack(36671), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                throw new InvalidOperationException(Std.Hack(36650) + value);
            }

            return Core.FamilyDate(date.Day.ToString(), date.Month.ToString(), date.Year.ToString());
        }

        private static List<RoleOfRelationship> CreateRoles()
        {
            var roles = new List<RoleOfRelationship>();

            // The scan covers every concrete subclass in the assembly of RoleOfRelationship. A
            // parameterless constructor adds one instance, and a bool constructor adds two, for
            // false and true. A type with both adds three; a type with neither adds none.
            foreach (Type type in typeof(RoleOfRelationship).Assembly.GetTypes()
                .Where(t => !t.IsAbstract && typeof(RoleOfRelationship).IsAssignableFrom(t)))
            {
                if (type.GetConstructor(Type.EmptyTypes) != null)
                {
                    roles.Add((RoleOfRelationship)Activator.CreateInstance(type));
                }

                if (type.GetConstructor(new[] { typeof(bool) }) != null)
                {
                    roles.Add((RoleOfRelationship)Activator.CreateInstance(type, new object[] { false }));
                    roles.Add((RoleOfRelationship)Activator.CreateInstance(type, new object[] { true }));
                }
            }

            // This object is added on top of the scanned instances, so list order decides which of
            // several equal matches ResolveRole returns.
            roles.Add((RoleOfRelationship)Geschwister.HalbGeschwisterObjekt);

            return roles;
        }

        /// <summary>
        /// The role of a relation row. Resolving the role is expensive and the
        /// same role occurs again and again, so the results are cached per
        /// normalized role description.
        /// </summary>
        private static RoleOfRelationship RelationRole(string[] row, Dictionary<string, RoleOfRelationship> cache)
        {
            // The key joins columns 2 onward, each trimmed, so rows that differ only in spacing or
            // in columns 0 and 1 share one entry. When ResolveRole throws, nothing is cached.
            string description = string.Join(Std.Hack(36487), row.Skip(2).Select(s => s.Trim()));

            if (!cache.TryGetValue(description, out RoleOfRelationship role))
            {
                cache[description] = role = ResolveRole(row);
            }

            return role;
        }

        /// <summary>
        /// Resolves a relation row to its role: by key, degree, step, half and
        /// ex flags, then by the role noun of the row.
        /// </summary>
        public static RoleOfRelationship ResolveRole(string[] row)
        {
            // Candidates must match the key in column 2 and the degree in column 5. Columns 6, 7
            // and 8 count as true when non-zero, and they must match the step, half and ex flags.
            List<RoleOfRelationship> relations = AllRoles.Value.Where(r => r.Key == row[2].Trim() && r.Degree == Core.FamilyInteger(row[5])
                && r.Step == (Core.FamilyInteger(row[6]) != 0) && r.Half == (Core.FamilyInteger(row[7]) != 0)
                && r.Ex == (Core.FamilyInteger(row[8]) != 0)).ToList();

            // several roles share the key and the degree: the noun names the exact form
            bool SameGender(RoleOfRelationship r) => new[] { Gender.Unknown, Gender.Male, Gender.Female }.Any(g => NormalizedDescription(r.Nominativ(g)) == NormalizedDescription(row[3]));

            // The order is: a single candidate, then a noun match in any gender, then a compound
            // description, then the prefix rule when column 4 is zero. Otherwise it throws with
            // the noun appended. No candidates always end in the exception.
            if (relations.Count == 1) return relations[0];

            RoleOfRelationship relation = relations.FirstOrDefault(SameGender);

            if (relation != null) return relation;

            relation = relations.FirstOrDefault(r => DescriptionMatches(r, row[3]));

            if (relation != null) return relation;

            if (Core.FamilyInteger(row[4]) == 0)
            {
                relation = relations.FirstOrDefault(r => DescriptionMatchesRole(r, row[3]));

                if (relation != null) return relation;
            }

            throw new InvalidOperationException(Std.Hack(36601) + row[3]);
        }

        private static bool DescriptionMatchesRole(RoleOfRelationship role, string description)
        {
            // Only a consanguine role with one fixed key is considered. The normalized description
            // must start with one of two prefixes, which are cut off by 6 or 5 characters. The
            // remainder must equal the role's nominative in some gender.
            if (role.Key == Std.Hack(36558) && role.Consanguine)
            {
                string name = NormalizedDescription(description);

                if (name.StartsWith(Std.Hack(36547), StringComparison.Ordinal)) name = name.Substring(6);
                else if (name.StartsWith(Std.Hack(36410), StringComparison.Ordinal)) name = name.Substring(5);
                else return false;

                return new[] { Gender.Unknown, Gender.Male, Gender.Female }.Any(g => NormalizedDescription(role.Nominativ(g)) == name);
            }

            return false;
        }

        private static string NormalizedDescription(string text)
        {
            // The text must not be null, or Trim throws. The six replacements run in sequence, so
            // each one sees the output of the ones before it.
            return text.Trim().ToLowerInvariant()
                .Replace(Std.Hack(36400), Std.Hack(36403))
                .Replace(Std.Hack(36406), Std.Hack(36393))
                .Replace(Std.Hack(36396), Std.Hack(36399))
                .Replace(Std.Hack(36386), Std.Hack(36389))
                .Replace(Std.Hack(36376), Std.Hack(36363))
                .Replace(Std.Hack(36359), Std.Hack(36471));
        }

        private static bool DescriptionMatches(RoleOfRelationship role, string description)
        {
            // The first test lets the role be either part of a compound with partner or
            // ex-partner. The type tests that follow give the remaining forms: sibling with
            // partner in both orders, parent or Eltern.StiefElternObjekt of a partner, partner of
            // a child or Kind.StiefKindObjekt, sibling of a parent, and child of a sibling.
            var partners = new PartnerBase[] { PartnerBase.PartnerObjekt, PartnerBase.ExPartnerObjekt };

            Geschwister sibling = Geschwister.GeschwisterObjekt;
            Eltern parent = Eltern.Objekt;
            Kind child = Kind.Objekt;

            if (partners.Any(partner => DescriptionMatches(description, role, partner) || DescriptionMatches(description, partner, role)))
            {
                return true;
            }

            if (role is SchwagerBase)
            {
                return partners.Any(partner => DescriptionMatches(description, partner, sibling) || DescriptionMatches(description, sibling, partner));
            }
            if (role is Schwiegereltern)
            {
                return partners.Any(partner => DescriptionMatches(description, parent, partner) || DescriptionMatches(description, Eltern.StiefElternObjekt, partner));
            }
            if (role is Schwiegerkind)
            {
                return partners.Any(partner => DescriptionMatches(description, partner, child) || DescriptionMatches(description, partner, Kind.StiefKindObjekt));
            }
            if (role is OnkelBase)
            {
                return DescriptionMatches(description, sibling, parent);
            }
            if (role is NeffeBase)
            {
                return DescriptionMatches(description, child, sibling);
            }

            return false;
        }

        /// <summary>Whether the description names the outer role of the inner role's relative.</summary>
        private static bool DescriptionMatches(string description, RoleOfRelationship outer, RoleOfRelationship inner)
        {
            // Outer nominative and inner genitive are joined with the same separator placed
            // between first and last name in Preview, then normalized as a whole. All four
            // male/female pairings are tried; unlike SameGender, Unknown is not.
            string normalized = NormalizedDescription(description);

            return new[] { Gender.Male, Gender.Female }.Any(a =>
                new[] { Gender.Male, Gender.Female }.Any(b =>
                    NormalizedDescription(outer.Nominativ(a) + Std.Hack(13521) + inner.Genitiv(b)) == normalized));
        }

        #endregion
    }
}
