/*
 * Builds address parts of a Location from its LocationComponents, picking each by Granularity;
 * missing components yield empty text. It also builds a comma-joined path of custom names from a
 * location up through its parents. Before joining, CorrectCustomPath drops one entry that repeats
 * a street name already present with a house number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace com.mivenia.family.businessobjects.location
{
    public static class LocationHelper
    {
        /// <summary>
        /// Returns the name of the first component with this granularity, in list order, so later
        /// duplicates are ignored; returns empty text when none matches.
        /// </summary>
        private static string ComponentOfGranularity(this Location location, Granularity granularity)
        {
            foreach(var locationComponent in location.LocationComponents)
            {
                if(locationComponent.Granularity == granularity)
                {
                    return locationComponent.Name;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gives route plus house number, the route alone, or the Place component when there is no
        /// route; a house number without a route is dropped.
        /// </summary>
        public static string StreetHnr(this Location location)
        {
            var route = location.ComponentOfGranularity(Granularity.Route);

            if (!string.IsNullOrEmpty(route))
            {
                var housenumber = location.ComponentOfGranularity(Granularity.Housenumber);
                return !string.IsNullOrEmpty(housenumber) ? string.Format("{0} {1}", route, housenumber) : route;
            }

            return location.ComponentOfGranularity(Granularity.Place);
        }

        /// <summary>
        /// Example: place "Airport", route "Main Street" and number "5" give "Airport, Main Street
        /// 5". With a number but no route, the route part becomes " 5", with a leading space.
        /// </summary>
        public static string Place(this Location location)
        {
            var place = location.ComponentOfGranularity(Granularity.Place);
            var route = location.ComponentOfGranularity(Granularity.Route);
            var housenumber = location.ComponentOfGranularity(Granularity.Housenumber);
            var routeAndHn = string.IsNullOrEmpty(housenumber) ? route : string.Format("{0} {1}", route, housenumber);

            if (!string.IsNullOrEmpty(place))
            {
                return !string.IsNullOrEmpty(routeAndHn) ? string.Format("{0}, {1}", place, routeAndHn) : place;
            }

            return routeAndHn;
        }

        public static string PostalCode(this Location location)
        {
            return location.ComponentOfGranularity(Granularity.PostalCode);
        }

        public static string Locality(this Location location)
        {
            return location.ComponentOfGranularity(Granularity.Locality);
        }

        public static string AdminZone1(this Location location)
        {
            return location.ComponentOfGranularity(Granularity.Admin1);
        }

        public static string Country(this Location location)
        {
            return location.ComponentOfGranularity(Granularity.Country);
        }

        /// <summary>
        /// Names run from the given location up to its root, innermost first; a null location gives
        /// empty text.
        /// </summary>
        public static string HierarchicalPath(this Location location)
        {
            List<string> lstLocationCustomNames = new List<string>();

            while (location != null)
            {
                lstLocationCustomNames.Add(location.CustomName);
                location = location.ParentLocation;
            }

            CorrectCustomPath(ref lstLocationCustomNames);
            
            return string.Join(",", lstLocationCustomNames.ToArray());
        }

        /// <summary>
        /// Digits followed by any letters pass the first pattern, but only one trailing letter is
        /// stripped. "10c" gives 10 and true, while "10ab" fails int.TryParse and gives false, as
        /// does a digit run too large for int.
        /// </summary>
        internal static bool IsHouseNumber(string number)
        {
            //3a8a  10c 10 8 a

            if (Regex.IsMatch(number, @"^\d+[A-Za-z]*$"))
            {
                string numberWithoutLetterAtEnd = number;
                //hausnummer kann ein Buchstaben im ende enthalten
                if (Regex.IsMatch(number, @"^\d+[A-Za-z]$"))
                    numberWithoutLetterAtEnd = number.Substring(0, number.Length - 1);

                int i;
                if (int.TryParse(numberWithoutLetterAtEnd, out i))
                    return true;
            }

            return false;
        }

        internal static void CorrectCustomPath(ref List<string> lstLocations)
        {
         
            //damit Einträge wie", 1080, Wien,09-Alsergrund,Wien," korrigiert werden in ",1080,Wien,09-Alsergrund,Wien"
            List<string> lstItemsToRemove = new List<string>();

            // Because of the break, only the first name whose last space-separated word is a house
            // number is used; the text before the number, trimmed, becomes the entry to remove.
            foreach (var customName in lstLocations)
            {
                var sepCustomName = customName.Split(' ');
                if (sepCustomName.Length > 1)
                {
                    var possibleHousenumber = sepCustomName[sepCustomName.Length - 1];
                    if (IsHouseNumber(possibleHousenumber))
                    {
                        string withoutHnr =
                            customName.Substring(0, customName.Length - possibleHousenumber.Length);
                        lstItemsToRemove.Add(withoutHnr.Trim());
                        break;
                    }
                }
            }

            foreach (var item in lstItemsToRemove)
                {
                    // List.Remove deletes only the first equal entry, and the numbered name itself
                    // stays: ["Main Street 5", "Main Street", "Town"] becomes ["Main Street 5",
                    // "Town"].
                    lstLocations.Remove(item);
                }
            }
    }
}
