/*
 * Declares the map service. It holds eight read-write Include flags and adders that place a
 * person, an address or a person event, each reporting success as a bool. It keeps the IMapItem
 * entries, such as MapEvent and MapFamily, together with the map file, centre and radius.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.service.interfaces
{
  /// <summary>
  /// Contract of the map service: the items shown on the map, the filters and the generated map
  /// file.
  /// </summary>
  public interface IMapService : IBusinessService
  {
    event Action LocationMapChanged;

    /// <summary>
    /// The flags group by attribute: alive/dead, male/female/unknown gender, and unknown
    /// age/underage/adult.
    /// </summary>
    bool IncludeAlive { get; set; }

    bool IncludeDead { get; set; }

    bool IncludeMale { get; set; }

    bool IncludeFemale { get; set; }

    bool IncludeUnknownGender { get; set; }

    bool IncludeUnknownAge { get; set; }

    bool IncludeUnderage { get; set; }

    bool IncludeAdult { get; set; }

    void Configure(IPersonService personService, ILocationService locationService);

    string MapfileName { get; }

    int CountCoordinates { get; }

    IEnumerable<IMapItem> MapItems { get; }

    void ClearCoordinates();

    bool AddPersonLocationsToMap(IPerson person);

    bool AddAdressToMap(Location addressLocation, IPerson person);

    bool AddPersonEventToMap(IPersonEvent personEvent, IPerson person);

    /// <summary>
    /// Accepts any IMapItem; MapEvent and MapFamily are two of the item kinds.
    /// </summary>
    void AddMapDisplay(IMapItem mapItem);

    void GenerateGoogleMap();

    IEnumerable<IPerson> PersonsOnMap();

    bool ContainsLocation(Location location);

    /// <summary>
    /// Looks items up by their string id. For MapEvent and MapFamily, the id is the text form of a
    /// Guid created in their constructor.
    /// </summary>
    IMapItem GetMapDisplay(string id);

    Distance GetRadius();

    IMapItem GetCenter();
  }
}
