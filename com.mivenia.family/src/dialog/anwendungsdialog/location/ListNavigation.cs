/*
 * Steps through the location list from the service, remembering the current location by Id rather
 * than by position. Every move re-reads and copies AllLocations, so additions, removals or
 * reordering since the last call are honoured. Sync aligns the cursor with a location chosen
 * elsewhere.
 */
using System;
using System.Linq;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.location;

internal class ListNavigation
{
    private readonly ILocationService _locationService;
    /// <summary>
    /// Id of the current location, or Guid.Empty after Sync with null.
    /// </summary>
    private Guid _current;

    public ListNavigation(ILocationService locationService)
    {
        _locationService = locationService;
    }

    public void Sync(Location location)
    {
        _current = location?.Id ?? Guid.Empty;
    }

    public Location MoveNext()
    {
       var locations = _locationService.AllLocations.ToArray();
       // If the current Id is no longer in the list, GetIndex gives -1, so MoveNext starts at
       // index 0. Past the end it returns null and keeps the cursor.
       var position  = GetIndex(locations) + 1;
       return position < locations.Count() ? SetCurrent(locations, position) : null;
    }

    public Location MovePrev()
    {
        var locations = _locationService.AllLocations.ToArray();
        // An unknown current Id gives -2 here, so MovePrev returns null instead of jumping to some
        // location.
        var position  = GetIndex(locations) - 1;
        return position >= 0 ? SetCurrent(locations, position) : null;
    }

    public Location MoveFirst()
    {
        var locations = _locationService.AllLocations.ToArray();
        return locations.Any() ? SetCurrent(locations, 0) : null;
    }

    public Location MoveLast()
    {
        var locations = _locationService.AllLocations.ToArray();
        return locations.Any() ? SetCurrent(locations, locations.Length - 1) : null;
    }

    private Location SetCurrent(Location[] locations, int position)
    {
        var current = locations[position];
        _current = current.Id;
        return current;
    }

    private int GetIndex(Location[] locations)
    {
        for (var i = 0; i < locations.Length; i++)
        {
            if (locations[i].Id == _current)
            {
                return i;
            }
        }

        return -1;
    }
}
