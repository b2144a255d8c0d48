namespace com.mivenia.gedcom.records.nonstandard
{
    /// <summary>
    /// Texts put in place of missing names.
    /// </summary>
    public static class Resources
    {
        public const string TEXT_MISSINING_STRING = "N.N.";

        /// <summary>
        /// {0} is the record id; the leading "*" marks the last name as missing.
        /// </summary>
        public const string FALLBACK_LASTNAME = "*{0}";
    }
}
