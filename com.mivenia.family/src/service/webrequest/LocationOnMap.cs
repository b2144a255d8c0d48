/*
 * Puts a location on the map service and regenerates the Google map, choosing how the location is
 * shown from the people linked to it. AddForUrl turns a URL into a location identifier and passes
 * any Location it finds to Add.
 */
using System.Linq;
using com.mivenia.family.service.interfaces;
using System;
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.service.webrequest
{
    public class LocationOnMap
    {
        private readonly IMapService mapService;
        private readonly ILocationService locationService;
        private readonly IPersonService personService;


        public LocationOnMap(IMapService mapService, ILocationService locationService, IPersonService personService)
        {
            this.mapService = mapService;
            this.locationService = locationService;
            this.personService = personService;
        }

        public void AddForUrl(string url)
        {
            // An empty Guid, or a lookup that yields no Location, stops here, so nothing is added
            // and the map is not regenerated.
            Guid id = LocationDrag.UrlToGuid(url);

            Location location = null;
            if (id != Guid.Empty)
                location = this.locationService.GetLocation(id) as Location;

            if (location != null)
                Add(location);
        }

        public void Add(Location location)
        {
            // A location already on the map is not added again, but the map is still regenerated
            // below.
            bool mapReady = this.mapService.ContainsLocation(location);
            if (!mapReady)
            {
                var persons = this.personService.PersonsAtAddress(location).ToList();
                var parents = this.personService.EventsAtLocation(location);

                // Two or more residents become one family item and exactly one becomes an address
                // item for that person. With no residents, each event at the location is added
                // under its key, and with no events the bare address is added.
                if (persons.Count > 1)
                {
                    this.mapService.AddMapDisplay(new MapFamily(this.personService, this.locationService, location, persons));
                }
                else if (persons.Any())
                {
                    this.mapService.AddMapDisplay(new MapAddress(this.personService, location, persons.First()));
                }

                else if (parents.Any())
                {
                    foreach (var ancestor in parents)
                    {
                        foreach (var personEvent in ancestor.Value)
                        {
                            this.mapService.AddPersonEventToMap(personEvent, ancestor.Key);
                        }
                    }
                }

                else
                {
                    this.mapService.AddAdressToMap(location, null);
                }
            }

            this.mapService.GenerateGoogleMap();
        }
    }
}
