/*
 * Builds a 200x200 satellite static map URL centred on a Location, or an empty string when the
 * Location has no center coordinate.
 */
namespace com.mivenia.family.service.webresult
{
    using System;
    using com.mivenia.family.businessobjects.location;

    internal class GoogleMapsSatellite
    {
        private const string ApiKey = "YOUR_GOOGLE_MAPS_API_KEY";

        public String CreateUri(Location location)
        {
            var center = location.CenterCoordinate;

            if (center == null)
            {
                return String.Empty;
            }

            // Without a range the zoom is fixed at 18; otherwise it comes from the range's
            // GoogleMapsZoom.
            var zoom = location.Range == null ? 18 : location.Range.GoogleMapsZoom;

            return String.Format("{4}/maps/api/staticmap?center={0},{1}&zoom={2}&size=200x200&format=png&maptype=satellite&key={3}", center.LatitudeAsString, center.LongitudeAsString, zoom, ApiKey, Properties.Settings.Default.GoogleMapsUrl);
        }
    }
}
