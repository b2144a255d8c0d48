/*
 * Adds five location-navigation icons to a caller-supplied ImageList under fixed string keys and
 * offers a static lookup from key to list index; Create must run before ImageIndex, which
 * otherwise returns -1.
 */
using System.Windows.Forms;
using com.mivenia.family.Properties;

namespace com.mivenia.family.dialog.anwendungsdialog.navigation
{
    public class LocationTreeIcons : TreeIcons
    {
        public const string Location = "LocationIcon";
        public const string Locations = "LocationsIcon";
        public const string Cities = "CitiesIcon";
        public const string PostCodes = "PostCodesIcon";
        public const string Countries = "CountriesIcon";

        static TreeIcons _instance;

        LocationTreeIcons(ImageList imageList) : base(imageList) { }

        public static void Create(ImageList imageList)
        {
            _instance = new LocationTreeIcons(imageList);
        }

        /// <summary>
        /// Get index in ImageList for a given unique key
        /// </summary>
        /// <param name="key">unique key of image</param>
        /// <returns>index in ImageList or -1 if not found</returns>
        public static int ImageIndex(string key)
        {
            return _instance == null ? -1 : _instance.IndexOfKey(key);
        }
        
        /// <summary>
        /// The keys here are literals equal to the constants above, so renaming one side alone
        /// makes ImageIndex return -1; on an empty list "LocationsIcon" gets index 0 and
        /// "CountriesIcon" index 4.
        /// </summary>
        protected override void FillImageList()
        {
            AddImageList("LocationsIcon", Resources.PLZ_16);

            AddImageList("LocationIcon", Resources.Location_16);

            AddImageList("CitiesIcon", Resources.City_16);

            AddImageList("PostCodesIcon", Resources.Adresse_16);
            
            AddImageList("CountriesIcon", Resources.Country_16);
        }

    }
}
