namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// What all map items share.
    /// </summary>
    internal static class MapItem
    {
        /// <summary>
        /// A script variable name for an item id: "m" followed by the id's letters and digits.
        /// </summary>
        public static string ConvertForCoding(string id)
        {
            return "m" + id.Replace("-", string.Empty);
        }
    }
}
