/*
 * Wraps a Location for display in a selectable list. It pairs the location with a mutable Selected
 * flag, and each address property reads straight from the wrapped location on every call, so later
 * edits to that location show up on the next read. The location is fixed at construction, and only
 * Selected can change afterwards.
 */
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.dialog.anwendungsdialog.person.addresses
{
    /// <summary>
    /// Wraps a location together with its selection state.
    /// </summary>
    public class AddressReview
    {
        public AddressReview(Location location, bool selected)
        {
            Location = location;
            Selected = selected;
        }
        public Location Location { get; private set; }

        public bool Selected { get; set; }

        public string CustomName {
            get { return Location.CustomName; }
        }

        public string StreetHnr
        {
            get { return Location.StreetHnr; }
        }

        public string PostCode
        {
            get { return Location.PostCode; }
        }

        public string City
        {
            get { return Location.City; }
        }

        public string State
        {
            get { return Location.State; }
        }

        public string Country
        {
            get { return Location.Country; }
        }
    }
}
