/*
 * Builds Google Maps image URLs for a Location. Depending on the caller's choice, these are static
 * maps at the coordinate or the address, or a Street View panorama image. The internal static
 * builders take a meta flag that switches to the metadata endpoint.
 */
namespace com.mivenia.family.service.webresult
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using com.mivenia.family.businessobjects.location;

    internal class GoogleMapsStreetview
    {
        private const String ApiKey = "YOUR_GOOGLE_MAPS_API_KEY";

        /// <summary>
        /// If byUserData is false, the map is built from the coordinate. If it is true and there is
        /// no heading, the map comes from the address text. Only when byUserData is true and a
        /// heading is given is the panorama used.
        /// </summary>
        public String CreateUri(Location location, Boolean byUserData, String panoId, Int32? heading)
        {
            if (!byUserData)
            {
                return CreateCustomUri(location,false);
            }
            else if (heading == null)
            {
                return CreateGoogleUri(location, false);
            }

            return CreateStreetviewUri(panoId, heading.Value, false);
        }

        /// <summary>
        /// The meta flag asks for the street view metadata (JSON) of the place instead of the image.
        /// </summary>
        internal static String CreateGoogleUri(Location location, Boolean meta)
        {
            // Parts run from most specific to least specific; null and empty parts are removed
            // before joining.
            var placeNames = new List<String>();
                placeNames.Add(location.CustomName);
                placeNames.Add(location.StreetHnr);
                placeNames.Add(location.PostCode);
                placeNames.Add(location.City);
                placeNames.Add(location.State);
                placeNames.Add(location.Country);
                placeNames.RemoveAll(e=>String.IsNullOrEmpty(e));


            // Location.Name is used only when every address part is empty.
            var query = placeNames.Any() ? String.Join(",", placeNames.ToArray()) : location.Name;

            // An empty query gives an empty string instead of a URL.
            return String.IsNullOrEmpty(query) ? String.Empty : String.Format("{3}/maps/api/{0}{1}&zoom=20&size=175x175&format=png&maptype=roadmap&markers=|border-width:2&key={2}", (meta) ? "streetview/metadata?location=" : "staticmap?center=", Uri.EscapeDataString(query), ApiKey, Properties.Settings.Default.GoogleMapsUrl);
        }

        internal static String CreateStreetviewUri(String panoId, Int32 heading, Boolean meta)
        {
            // With meta set, "/metadata" follows "streetview"; panoId and heading go into the URL
            // unescaped.
            return String.Format("{4}/maps/api/streetview{0}?size=175x175&pano={1}&heading={2}&key={3}", meta ? "/metadata" : "", panoId, heading, ApiKey, Properties.Settings.Default.GoogleMapsUrl);
        }

        internal static String CreateCustomUri(Location location, Boolean meta)
        {
            var center = location.CenterCoordinate;

            if (center == null)
            {
                return String.Empty;
            }

            // Returns an empty string when there is no center. Otherwise it builds a hybrid map at
            // zoom 18, or the metadata endpoint when meta is set.
            return String.Format("{4}/maps/api/{0}{1},{2}&zoom=18&size=175x175&format=png&maptype=hybrid&key={3}", (meta) ? "streetview/metadata?location=": "staticmap?center=", center.LatitudeAsString, center.LongitudeAsString, ApiKey, Properties.Settings.Default.GoogleMapsUrl);
        }
    }
}
