namespace com.mivenia.family.service.gedcom
{
    /// <summary>
    /// Tags and values of GEDCOM lines the import looks for.
    /// </summary>
    internal static class GedcomTokens
    {
        public const string Event = "EVEN";

        /// <summary>
        /// TYPE of an EVEN of a family that stands for living together unmarried, as the export writes it.
        /// </summary>
        public const string EventNotMarried = "LivingTogether";

        public const string ExtensionJpg = "jpg";
        public const string ExtensionJpeg = "jpeg";
        public const string ExtensionBmp = "bmp";
    }
}
