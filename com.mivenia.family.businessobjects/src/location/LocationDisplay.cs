/*
 * Wraps a Location for display. The name fields pass straight through. Each address field uses the
 * location's own value unless NullIfEmpty yields null; in that case it falls back to
 * LocationHelper's component lookup, which returns empty text when no component matches.
 */
using com.mivenia.family.businessobjects.common;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.location
{
    public class LocationDisplay
    {
        private readonly Location _location;

        public LocationDisplay(Location location)
        {
            _location = location;
        }

        public Location Location { get { return _location; } }

        public string Name
        {
            get{return _location.Name;}
        }

        public string CustomName
        {
            get { return _location.CustomName; }
        }

        public string StreetHnr
        {
            // Falls back to Place, which puts the place name before the route and house number.
            get { return _location.StreetHnr.NullIfEmpty() ?? LocationHelper.Place(_location); }
        }

        public string PostCode
        {
            get { return _location.PostCode.NullIfEmpty() ?? LocationHelper.PostalCode(_location); }
        }

        public string City
        {
            get { return _location.City.NullIfEmpty() ?? LocationHelper.Locality(_location); }
        }

        public string State
        {
            get { return _location.State.NullIfEmpty() ?? LocationHelper.AdminZone1(_location); }
        }

        public string Country
        {
            get { return _location.Country.NullIfEmpty() ?? LocationHelper.Country(_location); }
        }

        public GeoCoordinate CenterCoordinate
        {
            get { return _location.CenterCoordinate; }
        }
    }
}
