/*
 * Pairs one location with a free-text operation label. The address strings are fetched through
 * LocationHelper each time they are read, while the custom name, custom path and center coordinate
 * come straight from the wrapped location.
 */
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    /// <summary>
    /// Wraps a location with an operation label for review. The address properties read live from
    /// the location and throw if it is null.
    /// </summary>
    public class LocationReview
    {
        private Location myLocation;
        private string myOperation;

        public Location Location
        {
            get { return myLocation; }
            // The setter is private, so only the constructors fix which location is wrapped, and
            // every derived property below reads that same object.
            private set { myLocation = value; }
        }
        public string Operation
        {
            get { return myOperation; }
            // The label has a public setter, so it can be set or changed after construction.
            set { myOperation = value; }
        }

        /// <summary>
        /// Nothing here is cached; each read calls LocationHelper anew with the wrapped location.
        /// </summary>
        public string StreetAndHouseNr
        {
            get { return LocationHelper.Place(Location); }
        }
        public string Place
        {
            get { return LocationHelper.Locality(Location); }
        }
        public string PostalCode
        {
            get { return LocationHelper.PostalCode(Location); }
        }
        public string AdminZone1
        {
            get { return LocationHelper.AdminZone1(Location); }
        }
        public string Country
        {
            get { return LocationHelper.Country(Location); }
        }

        //location from db
        public string CustomName
        {
            get { return Location.CustomName; }
        }
        public string CustomPath
        {
            get { return Location.CustomPath; }
        }

        //center coordinates
        public GeoCoordinate CenterCoordinate
        {
            // The value is passed through exactly as the location returns it, with no copy or
            // check added here.
            get { return Location.CenterCoordinate; }
        }

        public LocationReview(Location location, string operation)
        {
            Location = location;
            Operation = operation;
        }

        /// <summary>
        /// Leaves Operation null.
        /// </summary>
        public LocationReview(Location location)
        {
            Location = location;
        }
    }
}
