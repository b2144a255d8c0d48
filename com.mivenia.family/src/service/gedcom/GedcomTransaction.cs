/*
 * Tracks the persons and locations created during a GEDCOM import so they can be deleted if the
 * import fails. Create stores both services in static fields and installs a fresh current
 * instance. RegisterPerson and RegisterLocation add to that instance, and Rollback deletes
 * everything registered. Once the instance is disposed, registration and rollback do nothing.
 */
#region

using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;

#endregion

namespace com.mivenia.family.service.gedcom
{
    /// <summary>
    /// takes care that all created locations and persons will
    /// be deleted, when the person service will could not
    /// load the whole document
    /// </summary>
    public class GedcomTransaction : IDisposable
    {
        private static GedcomTransaction instance;
        private static IPersonService personService;
        private static ILocationService locationService;
        private readonly IList<IPerson> persons = new List<IPerson>();
        private readonly IList<Location> locations = new List<Location>();

        private GedcomTransaction()
        {
        }

        public static IDisposable Create(IPersonService personService, ILocationService locationService) {
            GedcomTransaction.personService = personService;
            GedcomTransaction.locationService = locationService;
            // A second Create replaces the current instance, so anything registered in the earlier
            // one is no longer reachable.
            GedcomTransaction.instance = new GedcomTransaction();
            return instance;
        }

        public static void RegisterPerson(IPerson person) {
            if (instance != null)
                instance.persons.Add(person);
        }

        public static void RegisterLocation(Location location) {
            if (instance != null)
                instance.locations.Add(location);
        }

        /// <summary>
        /// Persons are deleted before locations. The lists are not cleared here; they are kept
        /// until Dispose drops the instance.
        /// </summary>
        public static void Rollback() {
            if (instance != null)
            {
                foreach (var person in instance.persons) {
                    personService.DeletePerson(person);
                }
                foreach (var location in instance.locations) {
                    locationService.RemoveLocation(location, true);
                }

            }
        }

        /// <summary>
        /// Dispose only clears the static reference and deletes nothing.
        /// </summary>
        public void Dispose() { instance = null; }
    }
}
