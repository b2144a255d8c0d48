namespace com.mivenia.family.dialog.anwendungsdialog.person.relative
{
    /// <summary>
    /// Separators and flags of the partner footprint; RestoreFootprint splits on the same characters.
    /// </summary>
    internal static class Constants
    {
        public const string FOOTPRINT_DELIMITER = ",";
        public const string FOOTPRINT_SUB_DELIMITER = ";";
        public const string FOOTPRINT_TRUE = "true";
        public const string FOOTPRINT_FALSE = "false";
    }
}
