/*
 * Declares the location service as an IBusinessService. It covers a store of Location objects with
 * a count, plus four events for history, selection and count changes. It also tracks changes by
 * pairing a changed location with its original, offers geocoding and image look-ups, links
 * addresses to persons, and navigates back and forward by a number of steps.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.navigation;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.service.interfaces
{
  /// <summary>
  /// Contract of the location service: registered locations, their selection and history, geo
  /// look-ups and the addresses of persons.
  /// </summary>
  public interface ILocationService : IBusinessService
  {
    /// <summary>
    /// The history event uses the framework's ChangedEventHandler, and the other three are plain
    /// Actions. CountChanged passes an int; the others pass the Location concerned.
    /// </summary>
    event ChangedEventHandler<Location> LocationHistoryChanged;

    event Action<Location> LocationSelected;

    event Action<int> CountChanged;

    event Action<Location> AfterLocationSelected;

    void Configure(IPersonService personService);

    IEnumerable<Location> AllLocations { get; }

    int Count { get; }

    void SetFromPersistency(IEnumerable<Location> locations);

    ILocation GetLocation(Guid id);

    Location Registered(Location location);

    Location Register(Location location);

    void CompleteDatabaseImport();

    bool HasChanged(Location location);

    Location GetOriginal(Location location);

    /// <summary>
    /// The changed location comes first and its original second.
    /// </summary>
    void CommitChanges(Location changed, Location original);

    void Clear();

    Location AddLocation(Location location);

    Location LocationByCustomName(string customName);

    /// <summary>
    /// MapEvent calls this only when a location has no centre coordinate yet, and treats false as
    /// no coordinate found.
    /// </summary>
    bool GeocodeLocation(Location location);

    IList<Location> GetLocationsForGeoCoordinate(GeoCoordinate center);

    IList<Location> GetGeoCoordinatesForLocation(ILocation location);

    IEnumerable<string> GetImagesForLocation(ILocation location);

    void OnLocationSelected(Location location);

    /// <summary>
    /// The database import calls this right after the person's own AddAddressLocation with the same
    /// location. It does so only when none of the person's addresses already has that location's
    /// id.
    /// </summary>
    void AddAddressToPerson(Location address, IPerson person);

    void RemoveAddressFromPerson(Location address, IPerson person);

    void DisplayPersonAddresses(IPerson person);

    bool RemoveLocation(Location location, bool forced);

    void MergePerson(IPerson person);

    bool ImageInUse(string locatorId);

    void RemoveImage(string locatorId);

    void NavigateBack(int nrOfSteps);

    void NavigateForward(int nrOfSteps);
  }
}
