/*
 * Holds a location's name and path as two settable strings, with no checks on them; either may be
 * null.
 */
namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    public class ImportLocationReview
    {
        private string myLocationNameDB;
        private string myLocationPathDB;

        public string LocationNameDB
        {
            get { return myLocationNameDB; }
            set { myLocationNameDB = value; }
        }
        public string LocationPathDB
        {
            get { return myLocationPathDB; }
            set { myLocationPathDB = value; }
        }
    }
}
