namespace com.mivenia.gedcom.structures
{
    /// <summary>
    /// An OBJE link: the file with its format and title, which stand below OBJE (5.5) or below FILE (5.5.1).
    /// </summary>
    public class GedcomMultimediaStructure : GedcomStructure
    {
        public string FileReference => ValueOf("FILE");

        public string Format => Or(ValueOf("FORM"), Child("FILE")?.ValueOf("FORM"));

        public string Title => Or(ValueOf("TITL"), Child("FILE")?.ValueOf("TITL"));

        private static string Or(string value, string fallback)
        {
            return string.IsNullOrEmpty(value) ? fallback ?? string.Empty : value;
        }
    }
}
