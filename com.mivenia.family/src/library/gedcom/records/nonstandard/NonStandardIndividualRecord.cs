namespace com.mivenia.gedcom.records.nonstandard
{
    /// <summary>
    /// Individuals outside the standard: a record whose full name starts with NO_NAMES_TEXT stands for no person.
    /// </summary>
    public static class NonStandardIndividualRecord
    {
        public const string NO_NAMES_TEXT = "NO NAMES";
    }
}
