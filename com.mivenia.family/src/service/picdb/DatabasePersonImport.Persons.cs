/*
 * Imports reviewed persons from family databases in two passes. The first pass saves each kept
 * person, attaches its pictures, adds its events and residences, and records the person per
 * database under its database id. The second pass reads each database's relation rows and links
 * every pair whose two ends were recorded in the first pass. Lookup tables for persons, places and
 * roles are kept across the whole run, so later rows can reuse what earlier rows produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.core;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.service.picdb
{
    public static partial class DatabasePersonImport
    {
        /// <summary>
        /// Takes the selected persons into the person service with their events and residences,
        /// then links the persons by the relation rows of their database. Persons marked for
        /// removal are left out; every problem is reported and skips only its own part.
        /// </summary>
        private static List<IPerson> ImportPersons(IPersonService service, ILocationService locations, List<PersonReview> list,
            Func<FamilyImage, string> retrieveImage, Func<string, string> registerImage, DatabaseImportReport report,
            Func<IPerson, PersonEvent, PersonEvent, bool, bool> useImportedChristening)
        {
            var imported = new List<IPerson>();
            // For each database, maps the database id of every saved person to that person. The
            // relationship pass resolves both ends of a row through this table.
            var persons = new Dictionary<FamilyDatabase, Dictionary<int, IPerson>>();
            // A per-database place table, passed to ImportLocation for every place id of that
            // database.
            var places = new Dictionary<FamilyDatabase, Dictionary<int, Location>>();
            // The same dictionary is passed to every RelationRole call, across all databases.
            var roles = new Dictionary<string, RoleOfRelationship>();

            for (int index = 0; index < list.Count; index++)
            {
                PersonReview review = list[index];
                IPerson person = review.Person;
                FamilyDatabasePerson data = review.DatabasePerson;
                // Progress runs from 0 to just under 90 in integer steps; for example, index 4 of
                // 10 entries gives 90*4/10 = 36. An empty list never reaches this line, so there
                // is no division by zero.
                report.UpdateProgress(person.Name, 90 * index / list.Count);
                // These entries are skipped before anything is saved, so they appear neither in
                // the result nor in the relation lookup.
                if (review.ToRemove || data == null || review.Database == null) continue;

                // A person the service knows already keeps its place; its christening is the one
                // that may conflict with the imported one.
                bool known = service.IsKnownPerson(person);
                // A failed save skips the whole person: its pictures, events, residences and,
                // since it is never recorded, its relations.
                if (!report.Attempt("Person", person.Name, new string[0], new string[0], () => service.SavePerson(person))) continue;
                // Both tables are created together for a database, so Place can index
                // places[review.Database] without a check.
                if (!persons.ContainsKey(review.Database))
                {
                    persons[review.Database] = new Dictionary<int, IPerson>();
                    places[review.Database] = new Dictionary<int, Location>();
                }
                persons[review.Database][data.Id] = person;
                imported.Add(person);

                // The person's own pictures; its events' pictures share the chunks under other owners.
                List<FamilyImage> images = data.Attributes.TryGetValue(Core.FamilyImagesAttribute, out List<string> chunks)
                    ? ImportedImages(chunks, report, person.Name) : null;
                if (images != null)
                    AttachImagesTo(person, images.Where(i => i.Owner == "person"), retrieveImage, registerImage, report, person.Name);

                // An id whose integer value is 0 means no place and yields null. Events pass
                // row[2] here and residences pass row[1].
                Location Place(string id) => Core.FamilyInteger(id) == 0 ? null
                    : ImportLocation(review.Database, Core.FamilyInteger(id), locations, places[review.Database], retrieveImage, registerImage, report);

                foreach (string[] row in data.Events)
                {
                    report.Attempt("Ereignis", person.Name, new string[0], row, () =>
                    {
                        PersonEvent personEvent = ReadEvent(row, person);
                        // Birth and death came in with the preview already.
                        if (personEvent.EventType == EventType.Birth || personEvent.EventType == EventType.Death) return;
                        // An event without a place gets Guid.Empty as its location id.
                        personEvent.LocationId = Place(row[2])?.Id ?? Guid.Empty;
                        if (images != null)
                            AttachImagesTo(personEvent, images.Where(i => i.Owner == Core.FamilyEventImageOwner(personEvent)), retrieveImage, registerImage, report, person.Name);
                        // Only the first christening already on the person is considered. For
                        // other event types this lookup goes unused.
                        PersonEvent existing = person.PersonEvents.OfType<PersonEvent>().FirstOrDefault(e => e.EventType == EventType.Christening);
                        if (personEvent.EventType == EventType.Christening && existing != null)
                        {
                            // Without a callback, or when the callback returns false, the existing
                            // christening stays and the imported one is dropped. Otherwise the old
                            // christening is removed before the new one is added.
                            if (useImportedChristening == null || !useImportedChristening(person, existing, personEvent, known)) return;
                            person.RemovePersonEvent(existing);
                        }
                        service.AddPersonEvent(person, personEvent);
                    });
                }

                foreach (string[] row in data.Residences)
                {
                    report.Attempt("Wohnort", person.Name, new string[0], row, () =>
                    {
                        Location location = Place(row[1]);
                        // A place already among the person's addresses is skipped, so the same
                        // residence is not added twice.
                        if (location == null || person.AddressLocations.Any(a => a.LocationId == location.Id)) return;
                        person.AddAddressLocation(location.Id, ParseDate(row[2]));
                        locations.AddAddressToPerson(location, person);
                    });
                }
            }

            // Runs after every person is in, so a relative listed later in the review list can
            // still be found.
            foreach (var database in persons)
            {
                // ReadRelationships is called before Relationships is enumerated. This happens
                // once per database that has at least one saved person.
                database.Key.ReadRelationships();
                foreach (string[] row in database.Key.Relationships)
                {
                    // Only relations between two imported persons are linked.
                    if (!database.Value.TryGetValue(Core.FamilyInteger(row[0]), out IPerson ego)
                        || !database.Value.TryGetValue(Core.FamilyInteger(row[1]), out IPerson relative)) continue;
                    // Links in one direction only: row[0] is taken as the ego and row[1] as the
                    // relative, both read as integers.
                    report.Attempt("Beziehung", DatabaseImportReport.Relationship(database.Key, row), RelationColumns, row,
                        () => ego.AddRelative(relative, RelationRole(row, roles)));
                }
            }

            // The persons that were saved, in the order of the review list.
            return imported;
        }
    }
}
