namespace com.mivenia.framework.common
{
    /// <summary>
    /// Text pieces shared by the code that joins names and values for display.
    /// </summary>
    public static class XString
    {
        /// <summary>
        /// Goes between two entries of a displayed list.
        /// </summary>
        public const string Separator = ", ";
    }
}
