/*
 * Turns text copied from a map link into a Location. The name comes from the "/place/" path or the
 * "q=" query, and the coordinate from the "@lat,lon" part. Either one is enough. A link with only
 * a coordinate gives a location with an empty name. Null or unmatched text throws with the
 * localized message.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using com.mivenia.family.businessobjects.location;
using com.mivenia.framework.gui.dialog;

namespace com.mivenia.family.dialog.anwendungsdialog.person.addresses
{
    /// <summary>
    /// Reads a map link copied to the clipboard: "@lat,lon" gives the coordinate, "/place/name" or
    /// "q=name" the name. A text with neither throws.
    /// </summary>
    internal static class GoogleMapsClipboard
    {
        private static readonly Regex Coordinate = new Regex(@"@(-?\d+(?:\.\d+)?),(-?\d+(?:\.\d+)?)");
        private static readonly Regex Place = new Regex(@"/place/([^/@?]+)|[?&]q=([^&]+)");

        public static Location GetLocationFromUrl(string url)
        {
            Match place = Place.Match(url ?? string.Empty);
            Match coordinate = Coordinate.Match(url ?? string.Empty);
            if (!place.Success && !coordinate.Success)
                throw new InvalidOperationException(DialogBase.ResourceManager.GetMessage("dlgSelectLocations.exception.InvalidUrl"));
            // Group 1 holds the "/place/" name and group 2 the "q=" name. Only the alternative
            // that matched has a successful group.
            string name = place.Success ? (place.Groups[1].Success ? place.Groups[1].Value : place.Groups[2].Value) : string.Empty;
            // '+' is turned into a blank before unescaping, because UnescapeDataString leaves '+'
            // as it is. For example, "Bad+Ems%20Nord" becomes "Bad Ems Nord".
            Location location = Location.FromUser(Uri.UnescapeDataString(name.Replace('+', ' ')));
            // The numbers are parsed with the invariant culture, so the decimal point is read as a
            // point under any user locale. For example, "@50.33,-7.71" gives 50.33 and -7.71.
            if (coordinate.Success)
                location.AddPreciseCoordinate(GeoCoordinate.FromDoubles(
                    double.Parse(coordinate.Groups[1].Value, CultureInfo.InvariantCulture),
                    double.Parse(coordinate.Groups[2].Value, CultureInfo.InvariantCulture)));
            return location;
        }
    }
}
