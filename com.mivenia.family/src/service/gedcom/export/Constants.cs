
/*
 * Holds fixed values for GEDCOM export: the declared GEDCOM version, lineage-linked form and UTF-8
 * character set, plus the line separator the notes parser puts between joined note texts.
 */
namespace com.mivenia.family.service.gedcom.export
{
    public static class Constants
    {
        public const string Provider = "dallaNor";
        public const string Corporation = "mivenia GbR";
        public const string Phone = "+49 000 0000000";
        public const string WebSite = "www.mivenia.example";
        public const string GedcomVersion = "5.5.1";
        public const string GedcomFormat = "LINEAGE-LINKED";
        public const string CharacterSet = "UTF-8";
        public const string Yes = "Y";

        /// <summary>
        /// Joins the notes of a person read from a file.
        /// </summary>
        public static readonly string LineFeed = System.Environment.NewLine;

        public static string[] Address = new[] {@"Monacensia 7", "81925 Munich", GedcomVersion};
    }
}
