using System;
using System.Collections.Generic;
using System.Linq;

using com.mivenia.framework.authorization;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.navigation;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.service.gedcom;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.family.service.pictures;
using com.mivenia.family.service.webresult;

namespace com.mivenia.family.service {

    public class LocationService : ILocationService {

        #region Dependency Injection

        protected static IResourceManager ResourceManager {
            get { return _resourceManager ?? (_resourceManager = Application.Instanz.GetRootService<IResourceManager>()); }
        }
        private static IResourceManager _resourceManager;

        #endregion

        #region Event declarations

        /// <summary>
        /// wird ausgelöst, wenn die History geändert wird.
        /// </summary>
        public event ChangedEventHandler<Location> LocationHistoryChanged;

        /// <summary>
        /// wird ausgelöst, wenn eine Location ausgewählt wird.
        /// </summary>
        public event Action<Location> LocationSelected;

        /// <summary>
        /// wird ausgelöst, wenn sich die Anzahl der Locations ändert.
        /// </summary>
        public event Action<int> CountChanged;

        private int _localCount;

        /// <summary>
        /// CountChanged is raised only when the number of non-empty locations differs from the last
        /// value reported. Repeated calls with no net change stay silent, for example 5 → 5. Each
        /// call still enumerates all locations through Count.
        /// </summary>
        private void FireCountChanged() {
            var curCount = Count;
            if(curCount == _localCount)
                return;
            _localCount = curCount;
            if(CountChanged != null)
                CountChanged(curCount);
        }

        /// <summary>
        /// wird ausgelöst, wenn eine Location ausgewählt wurde.
        /// </summary>
        public event Action<Location> AfterLocationSelected;

        #endregion

        #region Private data declarations

        /// <summary>
        /// verwaltet die ,in der GUI, besuchten Locations durch den Anwender.
        /// letzte, wird bei Auswahl einer Location hinzugefügt!
        /// </summary>
        private readonly NavigationHistory<Location> _history = new NavigationHistory<Location>();

        /// <summary>
        /// verwaltet alle Snapshots, die als Ausgangsbasis für Änderungen angesehen werden.
        /// dient ebenso zur Feststellung, ob sich eine Location-Objekt geändert hat.
        /// key of dictionary is id of location.
        /// </summary>
        /// <remarks>
        /// Das Objekt BoSnapshot wird benutzt da ich die Interfacebeschreibung nicht erweitern möchte.
        /// Ansonsten kann ich ein Clone() wie bei BoAction verwenden.
        /// </remarks>
        private readonly IDictionary<Guid, BoSnapshot> _snapshots = new Dictionary<Guid, BoSnapshot>();

        /// <summary>
        /// verwaltet alle Locations.
        /// key of dictionary is id of location.
        /// </summary>
        private readonly IDictionary<Guid, Location> _locations = new Dictionary<Guid, Location>();

        #endregion

        #region Service Setup

        public LocationService(ITreeNavigation<ILocation, LocationTreeSection> locationNavigation, IPersonNavigation personNavigation) {
            using(LogManager.GetTracer(_log)) {
                LocationNavigation = locationNavigation;
                PersonNavigation = personNavigation;
                _history.Changed += FireHistoryChanged;
                ResourceManager.LanguageChangedEvent += OnLanguageChanged;
            }
        }

        /// <summary>
        /// Installs static delegates on PersonEvent and PersonAddress, so the most recently
        /// configured service instance answers every lookup made through them.
        /// </summary>
        public void Configure(IPersonService personService) {
            using(LogManager.GetTracer(_log)) {
                PersonService = personService;
                PersonEvent.CreateLocation = CreateLocation;
                PersonEvent.GetLocation = GetLocation;
                PersonAddress.GetLocation = GetLocation;
            }
        }

        #endregion

        #region Business Logic

        /// <summary>
        /// ruft alle bekannten Locations ab.
        /// </summary>
        public IEnumerable<Location> AllLocations {
            // Empty locations stay in the dictionary but are hidden here, so they are never
            // counted or listed. Count and UnusedLocations both build on this filter.
            get { return _locations.Values.Where(l => !l.IsEmpty()); }
        }

        /// <summary>
        /// gibt Anzahl aller unbenutzten Locations zurück.
        /// </summary>
        public int UnusedLocations {
            // Asks the person service once for each non-empty location, so the cost grows with the
            // number of locations times the cost of LocationInUse.
            get {
                var count = 0;
                foreach(var l in AllLocations)
                    if(!PersonService.LocationInUse(l)) count++;
                return count;
            }
        }

        /// <summary>
        /// ruft die Anzahl der Locations ab.
        /// </summary>
        /// <remarks>
        /// Macht bei großen Datenmengen keinen Spaß.
        /// Performance leidet erheblich.
        /// Lösung bei zukünftigen großen Datenmengen muss anders gesucht werden.
        /// </remarks>
        public int Count {
            get { return AllLocations.Count(); }
        }

        /// <summary>
        /// take all Locations from serializable object.
        /// </summary>
        public void SetFromPersistency(IEnumerable<Location> locations) {
            using(LogManager.GetTracer(_log)) {
                Clear();
                foreach(var l in locations)
                    Register(l);
            }
        }

        /// <summary>
        /// retrieves Location from registered locations based on id.
        /// </summary>
        public ILocation GetLocation(Guid id) {
            using(LogManager.GetTracer(_log)) {
                // An unknown id, including Guid.Empty, yields a new NullLocation instead of null,
                // so callers never receive null from this method.
                return _locations.TryGetValue(id, out var result) ? result : new NullLocation();
            }
        }

        /// <summary>
        /// retrieves Location from known locations.
        /// </summary>
        public Location Registered(Location location) {
            using(LogManager.GetTracer(_log)) {
                // Registered matches by CompareTo, not by id, so an equal location with a
                // different id counts as already known. The scan is linear over all locations.
                return _locations.Values.FirstOrDefault(a => a.CompareTo(location) == 0);
            }
        }

        /// <summary>
        /// registers location into dictionary.
        /// </summary>
        public Location Register(Location location) {
            using(LogManager.GetTracer(_log)) {
                // A location with the same id may already be registered. Its Changed handler is
                // detached before the entry is replaced, so the old instance no longer raises
                // count updates and one id never carries two handlers.
                if(_locations.TryGetValue(location.Id, out var registeredLocation))
                    registeredLocation.Changed -= FireLocationChanged;
                _locations[location.Id] = location;
                location.Changed += FireLocationChanged;
                FireCountChanged();
                // The snapshot is taken at registration and serves as the baseline for HasChanged
                // and GetOriginal. Registering again resets that baseline to the current state.
                _snapshots[location.Id] = location.CreateSnapshot();
                GedcomTransaction.RegisterLocation(location);
                // if we are importing don't add to tree.
                if(!SimpleContext.InContextOf("IMPORT"))
                    LocationNavigation.AddObject(location);
                else
                    _locationsToBeAdded.Add(location);
                return location;
            }
        }

        /// <summary>
        /// Returns at once while an "IMPORT" context is active, so the deferred tree additions wait
        /// until that context has ended. Once outside it, the count is refreshed first, since
        /// Register skipped its tree work during import.
        /// </summary>
        public void CompleteDatabaseImport() {
            if(SimpleContext.InContextOf("IMPORT"))
                return;
            else
                FireCountChanged();
            if(_locationsToBeAdded.Count == 0)
                return;

            // The layout is suspended while the queued locations are added in one pass, and the
            // queue is emptied inside that scope, so a second call adds nothing twice.
            using(LocationNavigation.SuspendLayout()) {
                foreach(var location in _locationsToBeAdded) {
                    LocationNavigation.AddObject(location);
                }
                _locationsToBeAdded.Clear();
            }
        }
        /// <summary>
        /// Locations registered during import wait here for CompleteDatabaseImport. Being a set, a
        /// location registered twice during one import is queued only once.
        /// </summary>
        private readonly HashSet<Location> _locationsToBeAdded = new HashSet<Location>();

        /// <summary>
        /// checks if location in question is new or has changed.
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        public bool HasChanged(Location location) {
            using(LogManager.GetTracer(_log)) {
                // A location with no snapshot counts as changed, which covers locations never
                // registered.
                return (!_snapshots.TryGetValue(location.Id, out var snapshot)) || (!location.EqualsSnapshot(snapshot));
            }
        }

        /// <summary>
        /// restores original location based on id.
        /// </summary>
        /// <param name="location"></param>
        public Location GetOriginal(Location location) {
            using(LogManager.GetTracer(_log)) {
                var result = Location.FromUser(string.Empty);
                // Throws KeyNotFoundException when no snapshot exists for the id. A location must
                // be registered before this is called.
                result.RestoreFromSnapshot(_snapshots[location.Id]);
                return result;
            }
        }

        /// <summary>
        /// makes changes permanent by updating snapshot.
        /// </summary>
        /// <param name="changed"></param>
        /// <param name="original"></param>
        public void CommitChanges(Location changed, Location original) {
            using(LogManager.GetTracer(_log)) {
                // Committing makes the current state the new baseline, so HasChanged returns false
                // afterwards until the next edit.
                _snapshots[changed.Id] = changed.CreateSnapshot();
                FireCountChanged();
                PersonNavigation.AfterAddressChanged(changed, original);
            }
        }

        /// <summary>
        /// clears all locations from internal list and tree
        /// </summary>
        public void Clear() {
            using(LogManager.GetTracer(_log)) {
                // The empty location created here goes through AddLocation before the dictionary
                // is cleared. If an equal entry is found, nothing is added, so this call has no
                // lasting effect once the clearing below runs.
                AddLocation(Location.FromUser(string.Empty));
                // Handlers are detached from every instance before the dictionary is cleared, so
                // removed locations no longer call into this service.
                foreach(var location in _locations.Values)
                    location.Changed -= FireLocationChanged;
                _locations.Clear();
                // The count event is raised between clearing the locations and clearing the
                // snapshots, history and tree, so listeners see zero while those are still being
                // reset.
                FireCountChanged();
                _snapshots.Clear();
                _history.Clear();
                LocationNavigation.Clear();
            }
        }

        /// <summary>
        /// adds a completed Location to registered ones, if not already available.
        /// </summary>
        public Location AddLocation(Location location) {
            using(LogManager.GetTracer(_log)) {

                // AddLocation returns the already registered equal instance when one exists.
                // Callers must use the returned object, whose id may differ from the argument's.
                return
                    Registered(location) ??
                    Register(location);
            }
        }

        /// <summary>
        /// checks if location with given name has already been imported.
        /// </summary>
        /// <param name="customName"></param>
        /// <returns></returns>
        public Location LocationByCustomName(string customName) {
            using(LogManager.GetTracer(_log)) {
                // Uses exact, case-sensitive string equality and returns the first match in
                // dictionary order when several locations share a name.
                return (from l in _locations.Values where l.CustomName == customName select l).FirstOrDefault();
            }
        }

        /// <summary>
        /// constructs a guid as an id for location.
        /// </summary>
        /// <param name="customName"></param>
        /// <returns></returns>
        private Guid CreateLocation(string customName) {
            var result = Location.FromUser(customName);
            // A name that yields an empty location maps to Guid.Empty and registers nothing.
            // Otherwise the id returned is that of the registered equal location, which may
            // already exist.
            return result.IsEmpty() ? Guid.Empty : AddLocation(result).Id;
        }

        /// <summary>
        /// vervollständige alle Daten in der Address.
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        public bool GeocodeLocation(Location location) {
            using(LogManager.GetTracer(_log)) {
                var coordinates = GetGeoCoordinatesForLocation(location);
                // Only the first geocoding result is copied. An empty result leaves the location
                // untouched and returns false.
                var result = coordinates.Any();
                if(result)
                    location.CopyGeocoded(coordinates.First());
                return result;
            }
        }

        /// <summary>
        /// ruft alle in der Nähe von center liegenden Locations ab.
        /// </summary>
        /// <param name="center"></param>
        /// <remarks>
        /// Werden natürlich vom jeweiligen Anbieter abhängige Informationen zurückgegeben.
        /// Hier Google Maps verwendet!
        /// </remarks>
        public IList<Location> GetLocationsForGeoCoordinate(GeoCoordinate center) {
            using(LogManager.GetTracer(_log)) {
                Assert.AssertNotNull(center, "center");
                // The assertion stops the lookup before any request is built when the application
                // is offline.
                Assert.AssertTrue(Application.Instanz.NetworkConnectionAvailability.IsOnline, "Not available in off-line mode");
                var par = new GoogleMapsReverseGeocoding();
                var request = par.CreateRequest(center);
                _log.Info("WebRequest: " + request);
                var webResult = new StringWebRequest(new Uri(request));
                var xmlResult = webResult.Execute();
                // An empty or null response yields an empty list instead of being handed to the
                // parser.
                if(string.IsNullOrEmpty(xmlResult))
                    return new List<Location>();
                par.SetXmlResponse(xmlResult);
                return par.GetLocations();
            }
        }

        /// <summary>
        /// ruft alle bekannten GeoCoordinaten auf Basis der übergebenen Location ab.
        /// es dürfen nicht alle Felder mit Inhalt vorliegen.
        /// abhängig von den Daten kann die Anzahl der Locations sehr groß sein!
        /// </summary>
        /// <param name="location"></param>
        public IList<Location> GetGeoCoordinatesForLocation(ILocation location) {
            using(LogManager.GetTracer(_log)) {
                var par = new GoogleMapsGeocoding();
                var addr = location as Location;
                if(addr != null)
                    foreach(var request in par.CreateRequests(location as Location).ToArray()) {
                        _log.Info("WebRequest: " + request);
                        var webResult = new StringWebRequest(new Uri(request));
                        var xmlResult = webResult.Execute();
                        if(string.IsNullOrEmpty(xmlResult))
                            continue;
                        par.SetXmlResponse(xmlResult);
                        var locations = par.GetLocations();
                        if(!locations.Any())
                            continue;
                        return locations;
                    }
                // Non-Location inputs and exhausted requests both return an empty array, never
                // null.
                return new Location[0];
            }
        }

        /// <summary>
        /// liefert Liste von Images, die zur location passen.
        /// </summary>
        public IEnumerable<string> GetImagesForLocation(ILocation location) {
            using(LogManager.GetTracer(_log)) {
                var address = location as Location;
                if(address == null)
                    return new string[0];
                _log.Info("WebRequest: Meta");

                // The metadata decides whether a street view exists. The satellite image is
                // requested regardless of it.
                var metaResult = new MetaWebRequest(address).Available();
                var result = new List<string>();
                // first make GM-SatelitteView
                var uri = new GoogleMapsSatellite().CreateUri(address);
                if(!string.IsNullOrEmpty(uri)) {
                    var mediaRequest = new MediaWebRequest(new Uri(uri));
                    result.Add(mediaRequest.Execute());
                }
                // now makeGM-Streetview
                if(metaResult.Available) {
                    uri = new GoogleMapsStreetview().CreateUri(address, metaResult.ByUserData, null, null);
                    if(!string.IsNullOrEmpty(uri)) {
                        var mediaRequest = new MediaWebRequest(new Uri(uri));
                        result.Add(mediaRequest.Execute());
                    }
                }
                // now make for potential more directions.
                foreach(var heading in metaResult.Headings) {
                    uri = new GoogleMapsStreetview().CreateUri(address, metaResult.ByUserData, metaResult.PanoId, heading);
                    if(!string.IsNullOrEmpty(uri)) {
                        var mediaRequest = new MediaWebRequest(new Uri(uri));
                        result.Add(mediaRequest.Execute());
                    }
                }
                // remove emptys - only interested in real photos....
                return from i in result where !string.IsNullOrEmpty(i) select i;
            }
        }

        /// <summary>
        /// complete address data.
        /// </summary>
        public void CompleteAddressData(Location address) {
            using(LogManager.GetTracer(_log)) {
                var coordinates = GetGeoCoordinatesForLocation(address);
                if(coordinates != null && coordinates.Any()) {
                    var c = coordinates.First();
                    address.CopyGeocoded(c);
                    new LocationUpdate(address, c).UpdateAddressData();
                }
            }
        }

        /// <summary>
        /// fires LocationSelected event.
        /// </summary>
        public void OnLocationSelected(Location location) {
            using(LogManager.GetTracer(_log)) {
                if(LocationSelected != null)
                    LocationSelected(location);
                // The event fires first, and the history gains an entry only when the location
                // differs from the current item. Reselecting the same place, or navigating back
                // and forward, therefore adds nothing.
                if(location != _history.CurrentItem)
                    _history.Add(location);
                if(AfterLocationSelected != null)
                    AfterLocationSelected(location);
            }
        }

        /// <summary>
        /// adds personal address to all people which are mentioned in location.
        /// </summary>
        public void AddAddressToPerson(Location address, IPerson person) {
            if (SimpleContext.InContextOf("IMPORT")) return; // do not show during import.
            using (LogManager.GetTracer(_log)) {
                PersonNavigation.AssignPersonToAddress(address, person);
            }
        }

        /// <summary>
        /// removes address from given Person.
        /// </summary>
        public void RemoveAddressFromPerson(Location address, IPerson person) {
            using(LogManager.GetTracer(_log)) {
                PersonNavigation.DeassignPersonFromAddress(address, person);
                var service = DialogManagerBase.Instanz.GetService<ILocationCommand>();
                if(service != null)
                    service.UpdateBindingForLocation(address);
            }
        }

        /// <summary>
        /// displays the address(locations) used in given Person.
        /// </summary>
        public void DisplayPersonAddresses(IPerson person) {
            if(SimpleContext.InContextOf("IMPORT")) return; // do not show during import.
            using(LogManager.GetTracer(_log)) {
                foreach(var addressLocationId in (from pa in person.AddressLocations select pa.LocationId)) {
                    var aLocation = GetLocation(addressLocationId);
                    if(aLocation is Location)
                        AddAddressToPerson(aLocation as Location, person);
                }
            }
        }


        /// <summary>
        /// remove Location from dictionary and tree.
        /// call back in order to set all people to default.
        /// </summary>
        /// <param name="location"></param>
        /// <param name="forced">if the location is forced to be removed.</param>
        /// <returns><c>true</c>if location has been removed; otherwise <c>false</c></returns>
        /// <remarks>
        /// this method has severe inpact on the data.
        /// </remarks>
        public bool RemoveLocation(Location location, bool forced) {
            using(LogManager.GetTracer(_log)) {
                // Usage is checked before anything is changed. A forced removal dereferences the
                // location from every person before it leaves the dictionary, snapshots, history
                // and tree.
                var inUse = PersonService.LocationInUse(location);
                // do not remove location if it's being used by a person and it's not a forced delete operation!!
                if(!forced && inUse)
                    return false;
                PersonService.DereferenceLocation(location);
                // The handler is detached from the registered instance, which may be a different
                // object than the argument with the same id.
                if(_locations.TryGetValue(location.Id, out var autoUnregisteredLocationInstance))
                    autoUnregisteredLocationInstance.Changed -= FireLocationChanged;
                _locations.Remove(location.Id);
                FireCountChanged();
                _snapshots.Remove(location.Id);
                _history.Remove(location);
                LocationNavigation.RemoveObject(location);
                return true;
            }
        }

        /// <summary>
        /// remove locations obsolete due to merge
        /// </summary>
        /// <param name="person"></param>
        public void MergePerson(IPerson person) {
            using(LogManager.GetTracer(_log)) {
                // The ids are materialised with ToList before the loop, because
                // RemoveAddressLocationId changes the collection being read. Only ids no longer
                // registered are removed.
                foreach(var id in (
                    from pa in person.AddressLocations
                    select pa.LocationId into id
                    where IsPersonstillInUse(id)
                    select id).ToList()) {
                    person.RemoveAddressLocationId(id);
                }
            }
        }

        /// <summary>
        /// indicates if a Location is displaying this image in web display.
        /// </summary>
        /// <param name="locatorId"></param>
        /// <returns></returns>
        public bool ImageInUse(string locatorId) {
            return _locations.Values.Any(l => l.PhotoPathes.Contains(locatorId));
        }

        /// <summary>
        /// removes locatot from all locations.
        /// </summary>
        /// <param name="locatorId"></param>
        public void RemoveImage(string locatorId) {
            foreach(var l in _locations.Values.Where(l => l.PhotoPathes.Contains(locatorId)))
                PhotoAvailability.RemoveReference(l, locatorId);
        }

        #endregion

        #region implements LocationHistory

        /// <summary>
        /// ruft ab ob man von aktueller Position weiter zurückblättern kann.
        /// </summary>
        public bool HasPrevLocationInHistory {
            get { return _history.BackItem != null; }
        }

        /// <summary>
        /// ruft ab ob man von aktueller Position weiter vorwärts blättern kann.
        /// </summary>
        public bool HasNextLocationInHistory {
            get { return _history.ForwardItem != null; }
        }

        /// <summary>
        /// Zurückblättern um definierte Anzahl von Elementen.
        /// </summary>
        public void NavigateBack(int nrOfSteps) {
            using(LogManager.GetTracer(_log)) {
                // Navigation happens only when a previous entry exists. The selected result passes
                // through OnLocationSelected, which does not add it again when it is already the
                // current item.
                if(HasPrevLocationInHistory)
                    OnLocationSelected(_history.GoBackwardSteps(nrOfSteps));
            }
        }

        /// <summary>
        /// Vorwätsblättern um defnierte Anzeahl von Elementen.
        /// </summary>
        public void NavigateForward(int nrOfSteps) {
            using(LogManager.GetTracer(_log)) {
                if(HasNextLocationInHistory)
                    OnLocationSelected(_history.GoForwardSteps(nrOfSteps));
            }
        }

        #endregion

        #region private code

        /// <summary>
        /// wird ausgelöst, wenn die Gesamthistorie sich ändert.
        /// </summary>
        /// <param name="args"></param>
        private void FireHistoryChanged(HistoryChangedArgs<Location> args) {
            using(LogManager.GetTracer(_log)) {
                if(LocationHistoryChanged != null)
                    LocationHistoryChanged(args);
            }
        }

        /// <summary>
        /// aktualisiert den Baum nach einem Sprachwechsel.
        /// </summary>
        private void OnLanguageChanged() {
            // The whole tree is redrawn inside one suspended layout after a language change.
            using(LocationNavigation.SuspendLayout()) {
                LocationNavigation.ResourceLanguageChange();
            }
        }

        #endregion

        #region Internal for test

        private static readonly ILog _log = LogManager.GetLogger(typeof(LocationService));

        /// <summary>
        /// fires when location has been updated.
        /// </summary>
        private void FireLocationChanged(Location location) {
            FireCountChanged();
        }

        /// <summary>
        /// checks if a location id is no longer registered (id is not within dictionary)
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool IsPersonstillInUse(Guid id) {
            // Returns true when the id is NOT registered. MergePerson relies on this inverted
            // meaning to find stale address references.
            return !_locations.ContainsKey(id);
        }
        #endregion

        #region ServiceInjection

        /// <summary>
        /// Person service used within Person method.
        /// </summary>
        private IPersonService PersonService { get; set; }

        /// <summary>
        /// LocationNavigation used within Location method.
        /// </summary>
        private readonly ITreeNavigation<ILocation, LocationTreeSection> LocationNavigation;

        /// <summary>
        /// PersonNavigation used within Person method.
        /// </summary>
        private readonly IPersonNavigation PersonNavigation;

        #endregion
    }
}
