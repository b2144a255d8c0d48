/*
 * Collects the items shown on a map (single persons, families, addresses and events) and writes
 * them into an HTML map file. Add methods geocode their input through the location service when
 * needed, then compare a ClusteredCoordinate of the new item with those already held, so that each
 * clustered position is normally occupied by one item. Configure must run before persons,
 * addresses or events are added, because those paths call the person and location services.
 * GenerateGoogleMap copies script and image folders into the map folder, builds a GoogleMapRequest
 * over this service, writes big.html when the request reports items, and raises
 * LocationMapChanged. Progress steps from the request are relayed through LocationMapCreatedStep,
 * where a true return from the handler means cancel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.files;
using com.mivenia.family.service.extensions;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.webrequest;
using com.mivenia.framework.common;
using com.mivenia.framework.common.files;
using com.mivenia.framework.common.logging;
using Path=System.IO.Path;

namespace com.mivenia.family.service
{
    /// <summary>
    /// Map Consolidating all Items to display as Map
    /// </summary>
    public class MapService : IMapService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(MapService));
       
        /// <summary>
        /// Holds every item on the map; position lookups scan it in insertion order and return the
        /// first item whose clustered coordinate matches.
        /// </summary>
        private readonly List<IMapItem> mapItems = new List<IMapItem>();
        /// <summary>
        /// Set by Configure; the add methods dereference these services without a null check.
        /// </summary>
        private IPersonService personService;
        private ILocationService locationService;
        /// <summary>
        /// Replaced by each GenerateGoogleMap call, so CountCoordinates and MapfileName describe
        /// the last generated map rather than the current item list.
        /// </summary>
        private IHtmlRequest request;
        /// <summary>
        /// Set only through SetCenterRadius and reset by ClearCoordinates.
        /// </summary>
        private IMapItem center;
        private Distance radius;
        
        /// <summary>
        /// Informs that the Location Map files are generated.
        /// </summary>
        public event Action LocationMapChanged;

        /// <summary>
        /// Generates an event for the Change of the location map
        /// </summary>
        private void OnLocationMapChanged()
        {
            using (log.GetTracer())
            {
                // Raising the event with no subscribers would throw, so it is skipped.
                if (LocationMapChanged != null)
                {
                    LocationMapChanged();
                }
            }
        }
        /// <summary>
        /// informs that one more step has been calculated
        /// </summary>
        public event Func<int, string,bool> LocationMapCreatedStep;

        /// <summary>
        /// Generates an event for the Change of the location map
        /// </summary>
        private void OnLocationMapCreatedStep(int level, string what, out bool cancel)
        {
            using (log.GetTracer())
            {
                // Without handlers cancel is false; with several handlers a multicast Func yields
                // only the last handler's result.
                cancel = LocationMapCreatedStep != null && LocationMapCreatedStep(level,what);
            }
        }

        /// <summary>
        /// Show alive People
        /// </summary>
        public bool IncludeAlive { get; set; }
        /// <summary>
        /// Show dead people
        /// </summary>
        public bool IncludeDead { get; set; }
        /// <summary>
        /// Show Male People
        /// </summary>
        public bool IncludeMale { get; set; }
        /// <summary>
        /// Show female people
        /// </summary>
        public bool IncludeFemale { get; set; }
        /// <summary>
        /// Show people with unknown gender
        /// </summary>
        public bool IncludeUnknownGender { get; set; }
        /// <summary>
        /// Show people of an unknown age
        /// </summary>
        public bool IncludeUnknownAge { get; set; }
        /// <summary>
        /// Show underaged people
        /// </summary>
        public bool IncludeUnderage { get; set; }
        /// <summary>
        /// Show adult people
        /// </summary>
        public bool IncludeAdult { get; set; }

        /// <summary>
        /// Every filter starts enabled, so nothing is excluded until a caller clears a flag.
        /// </summary>
        public MapService()
        {
            IncludeAdult = true;
            IncludeUnderage = true;
            IncludeUnknownAge = true;
            IncludeUnknownGender = true;
            IncludeFemale = true;
            IncludeMale = true;
            IncludeDead = true;
            IncludeAlive = true;
        }

        /// <summary>
        /// Configure all required Services
        /// </summary>
        /// <param name="personService"></param>
        /// <param name="locationService"></param>
        public void Configure(IPersonService personService, ILocationService locationService)
        {
            using (log.GetTracer())
            {
                this.personService = personService;
                this.locationService = locationService;
            }
        }

        /// <summary>
        /// Calculates the Total Steps required to create the Browser Image Map with a number of Images displayed.
        /// </summary>
        /// <param name="coutIimages">Number of images displayed in the map.</param>
        /// <returns>The complete number of breakpoints the service will return till completion.</returns>
        public int StepsToCreateImageMap(int coutIimages)
        {
            return GoogleMapRequest.StepsToCreateImageMap(coutIimages);
        }
        
        public string MapfileName
        {
            get
            {
                // An empty name tells GenerateGoogleMap to skip writing; before the first
                // generation CountCoordinates is 0, so the name is empty.
                return CountCoordinates <= 0 ? string.Empty : Path.Combine(FileNames.MapFolder, "big.html");
            }
        }

        public int CountCoordinates
        {
            // Zero until GenerateGoogleMap has created a request.
            get { return request == null ? 0 : request.NumberOfItems; }
        }

        public IEnumerable<IMapItem> MapItems
        {
            // The read-only wrapper stops callers from changing the list, but it still reflects
            // later adds and removals.
            get { return mapItems.AsReadOnly(); }
        }

        /// <summary>
        /// All coordinates items in this Map
        /// </summary>
        public IEnumerable<GeoCoordinate> CoordinatesOnMap
        {
            get
            {
                // Deferred query, re-evaluated on each enumeration, skipping null items and items
                // without a coordinate.
                return
                    from mapItem in mapItems
                    let geoCoordinate = mapItem == null ? null : mapItem.Coordinate
                    where geoCoordinate != null
                    select geoCoordinate;
            }
        }

        /// <summary>
        /// Clears the MapService of all stored Coordinates
        /// </summary>
        public void ClearCoordinates()
        {
            using (log.GetTracer())
            {
                mapItems.Clear();
                center = null;
                // Center and radius describe the old item set, so they are cleared with it.
                radius = null;
            }
        }

        /// <summary>
        /// Person may only be exactly at one Locaiton.
        /// Each Location may contain Multiple Persons.
        /// Each person, location pair is in the Map
        /// </summary>
        /// <param name="person"></param>
        /// <returns>Success of Adding the Person Locaiton</returns>
        public bool AddPersonLocationsToMap(IPerson person)
        {
            using (log.GetTracer())
            {
                Assert.AssertNotNull(person, "person not null");
                // False when the person has no primary address or the service returns something
                // that is not a Location.
                var loc = person.PrimaryAddress == null
                    ? null
                    : locationService.GetLocation(person.PrimaryAddress.LocationId) as Location;
                if (loc == null)
                {
                    return false;
                }
                if (loc.CenterCoordinate == null)
                {
                    // Geocodes on demand; the first result is stored on the location so later
                    // calls find a CenterCoordinate directly.
                    var geoLocations = locationService.GetGeoCoordinatesForLocation(loc);
                    if (geoLocations == null || !geoLocations.Any())
                    {
                        return false;
                    }
                    loc.CopyGeocoded(geoLocations.First());
                }

                GeoCoordinate geoCoordinate = loc.CenterCoordinate;
                // Equality of ClusteredCoordinate decides whether two items share one map
                // position.
                var clustered = new ClusteredCoordinate(geoCoordinate);

                var exists = mapItems.FirstOrDefault(i => new ClusteredCoordinate(i.Coordinate).Equals(clustered));
                if (exists != null)
                {
                    // Persons at one position are merged rather than rejected. With A already at
                    // P, adding B at P replaces A's MapPerson with a MapFamily of A and B. Adding
                    // C at P then extends that family.
                    if (exists is MapPerson)
                    {
                        var old = (exists as MapPerson).Person;
                        if (old == person)
                        {
                            // Adding the same person again leaves the list unchanged and reports
                            // false.
                            return false;
                        }
                        mapItems.Remove(exists);
                        mapItems.Add(new MapFamily(personService, locationService, loc, new[] { old, person }));
                        return true;
                    }
                    if (exists is MapFamily)
                    {
                        (exists as MapFamily).AddPerson(person);
                        return true;
                    }

                    // Any other item kind at that position, such as an address or event, blocks
                    // the person.
                    return false;
                }

                mapItems.Add(new MapPerson(personService, locationService, loc, person));
                return true;
            }
        }

        public bool AddAdressToMap(Location addressLocation, IPerson person)
        {
            using (log.GetTracer())
            {
                Assert.AssertNotNull(addressLocation, "address must not be null");
                // Geocoding runs only when the location has neither a precise coordinate nor a
                // range.
                if (addressLocation.PreciseCoordinate == null
                    && addressLocation.Range == null)
                {
                    if (!locationService.GeocodeLocation(addressLocation))
                        return false;
                }

                var mapItem = new MapAddress(personService, addressLocation, person);
                // Duplicates are detected through MapAddress equality, not by clustered position,
                // so an address can share a position with another item.
                if(mapItems.Contains(mapItem))
                {
                    return false;
                }
                // Geocoding can succeed yet leave no center coordinate; such an address is not
                // placed.
                if (addressLocation.CenterCoordinate == null)
                {
                    return false;
                }
                mapItems.Add(mapItem);
                return true;
            }
        }

        public bool AddPersonEventToMap(IPersonEvent personEvent, IPerson person)
        {
            using(log.GetTracer())
            {
                Assert.AssertNotNull(personEvent, "Cannot Add Null Event as Item");
                var mapItem = new MapEvent(personService, personEvent, person);
                // Unlike persons, an event is never merged: any item already at the same clustered
                // position causes a false result.
                if (!mapItem.GeoCode(locationService)
                    || mapItem.Coordinate == null)
                    return false;

                var existing = ConflictingItem(mapItem);
                if (existing != null)
                    return false;

                AddMapDisplay(mapItem);
                return true;
            }
        }

        /// <summary>
        /// Returns the first held item at the same clustered position. The result is null for a
        /// null item, an item without a coordinate, or a free position.
        /// </summary>
        public IMapItem ConflictingItem(IMapItem mapItem)
        {
            using (log.GetTracer())
            {
                var geo = mapItem == null ? null : mapItem.Coordinate;
                if (geo == null)
                    return null;

                var clustered = new ClusteredCoordinate(geo);
                foreach (var i in mapItems)
                {
                    var geoCoordinate = i == null ? null : i.Coordinate;
                    if (geoCoordinate != null && new ClusteredCoordinate(geoCoordinate).Equals(clustered))
                        return i;
                }
                return null;
            }
        }

        /// <summary>
        /// Add a MapDisplay item to the services display list
        /// </summary>
        /// <param name="mapItem"></param>
        public void AddMapDisplay(IMapItem mapItem)
        {
            using (log.GetTracer())
            {
                // Items without a coordinate are dropped silently; no position conflict is checked
                // here.
                if (mapItem.Coordinate != null)
                {
                    mapItems.Add(mapItem);
                }
            }
        }

        /// <summary>
        /// Generates a Google Map for the Coordinates in this map
        /// </summary>
        public void GenerateGoogleMap()
        {
            using (log.GetTracer())
            {
                var folder =FileNames.MapFolder;
                // The directory of the executing assembly's first module is the source of the
                // JavaScript and images/map folders copied into the map folder.
                var assemblyFolder=Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
                CopyHelper.CopyFolderFlat(assemblyFolder, folder, "JavaScript");
                CopyHelper.CopyFolderFlat(assemblyFolder, folder, Path.Combine("images", "map"));

                // A new request is built on every call, and its NumberOfItems becomes
                // CountCoordinates.
                request = CreateMapRequest();

                // With no items no file is written, but LocationMapChanged is still raised.
                if (!string.IsNullOrEmpty(MapfileName))
                {
                    using (var stream = new com.mivenia.framework.common.streams.FileStream(MapfileName))
                    {
                        request.ToHtml(stream);
                    }                    
                }
                OnLocationMapChanged();
            }
        }

        public IEnumerable<IPerson> PersonsOnMap()
        {
            var persons = new List<IPerson>();
            // Each coordinate resolves to the first item at its clustered position. Items sharing
            // a position therefore report that first item's persons, and Distinct removes the
            // repeats.
            foreach(var coordinate in CoordinatesOnMap)
            {
                foreach(var person in PersonsAtCoordinate(coordinate))
                {
                    persons.Add(person);
                }
            }
            return persons.Distinct();
        }

        public IEnumerable<IPerson> PersonsAtCoordinate(GeoCoordinate coordinate)
        {
            using (log.GetTracer())
            {
                IMapItem item = LocatableOfCoordinate(coordinate);
                // An empty array stands for a free position; otherwise the item computes its
                // persons using this service.
                return item == null
                    ? new IPerson[0]
                    : item.Persons(this);
            }
        }

        /// <summary>
        /// Test of a Location is already on the map
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        public bool ContainsLocation(Location location)
        {
            using (log.GetTracer())
            {
                // A null location or one without a center coordinate gives false.
                var coordinate = location == null ? null : location.CenterCoordinate;
                var clustered = coordinate == null ? null : new ClusteredCoordinate(coordinate);

                if (clustered != null)
                    foreach (var m in mapItems)
                    {
                        if (m != null
                            && m.Coordinate != null
                            && new ClusteredCoordinate(m.Coordinate).Equals(clustered))
                            return true;
                    }

                return false;
            }
        }

        /// <summary>
        /// Get a map Item of a coordinate directly from the service
        /// </summary>
        /// <param name="coordinate"></param>
        /// <returns></returns>
        public IMapItem LocatableOfCoordinate(GeoCoordinate coordinate)
        {
            using (log.GetTracer())
            {
                if (coordinate == null)
                {
                    return null;
                }

                var clustered = new ClusteredCoordinate(coordinate);
                foreach (var m in mapItems)
                {
                    if(m!=null && m.Coordinate != null && new ClusteredCoordinate(m.Coordinate).Equals(clustered))
                    {
                        return m;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Get the corresponding MapItem by its Id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IMapItem GetMapDisplay(string id)
        {
            using(log.GetTracer())
            {
                // String equality; the first item with that Id wins, and the result is null when
                // none matches.
                return mapItems.FirstOrDefault(mapItem => mapItem.Id == id);
            }
        }

        /// <summary>
        /// Replace any Map Display Item at the same Location as the mapDisplay
        /// </summary>
        /// <param name="mapItem"></param>
        public void ReplaceMapDisplay(IMapItem mapItem)
        {
            // Items without a coordinate are ignored. Otherwise every item at the same clustered
            // position is removed and the new one is appended. For example, a MapFamily at P and
            // an event at P are both replaced by one item at P.
            var clustered = mapItem.Coordinate == null ? null : new ClusteredCoordinate(mapItem.Coordinate);
            if (clustered == null)
            {
                return;
            }

            mapItems.RemoveAll(i => new ClusteredCoordinate(i.Coordinate).Equals(clustered));

            mapItems.Add(mapItem);
        }

        public void SetCenterRadius(IMapItem center, Distance radius)
        {
            // Stored only; nothing else in this class reads these values except the two getters.
            this.center = center;
            this.radius = radius;
        }

        public Distance GetRadius()
        {
            return radius;
        }

        public IMapItem GetCenter()
        {
            return center;
        }

        private IHtmlRequest CreateMapRequest()
        {
            // The request receives this service as its data source. Each call subscribes a fresh
            // request, so older requests keep their own subscription.
            GoogleMapRequest mapRequest = new GoogleMapRequest(this);
            mapRequest.LocationMapCreatedStep += OnLocationMapCreatedStep;
            return mapRequest;
        }

        /// <summary>
        /// Adapts the out-parameter form to the Func&lt;int, string, bool&gt; signature expected by
        /// the request's event.
        /// </summary>
        private bool OnLocationMapCreatedStep(int level, string what)
        {
            bool cancel;
            OnLocationMapCreatedStep(level, what, out cancel);
            return cancel;
        }
    }
}
