#region

using System.Globalization;

#endregion

namespace com.mivenia.gedcom.structures
{
    /// <summary>
    /// A PLAC with the coordinates of its MAP structure.
    /// </summary>
    public class GedcomPlaceStructure : GedcomStructure
    {
        public string Place => Value;

        /// <summary>
        /// LATI "N50.5" or "S50.5" and LONG "E8.25" or "W8.25"; false when either is missing or unreadable.
        /// </summary>
        public bool TryGetCoordinates(out double latitude, out double longitude)
        {
            var map = Child("MAP");
            return Coordinate(map?.ValueOf("LATI"), 'S', out latitude) & Coordinate(map?.ValueOf("LONG"), 'W', out longitude);
        }

        private static bool Coordinate(string text, char negative, out double value)
        {
            value = 0;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            var sign = char.ToUpperInvariant(text[0]) == negative ? -1 : 1;
            var found = double.TryParse(char.IsLetter(text[0]) ? text.Substring(1) : text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
            value *= sign;
            return found;
        }
    }
}
