/*
 * Names the seven tabs of the person dialog as string constants and maps each name to a zero-based
 * tab position, in the order the constants are declared.
 */
namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    public static class DlgPersonTabs
    {
        public const string General = "General";
        public const string Relatives = "Relatives";
        public const string Partner = "Partner";
        public const string Friends = "Friends";
        public const string Events = "Events";
        public const string Addresses = "Addresses";
        public const string Education = "Education";

        /// <summary>
        /// Matching is exact and case-sensitive, so "Events" gives 4, while "events", null or any
        /// other string falls through to -1.
        /// </summary>
        public static int ToIndex(string name)
        {
            switch (name)
            {
                case General:
                    return 0;
                case Relatives:
                    return 1;
                case Partner:
                    return 2;
                case Friends:
                    return 3;
                case Events:
                    return 4;
                case Addresses:
                    return 5;
                case Education:
                    return 6;
                default:
                    return -1;
            }
        }
    }
}
