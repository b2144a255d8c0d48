// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.family.service.gedcom.export
{
    public static class GedcomResources
    {
        public static string Preparation => "Vorbereitung";
        public static string GeneratingIdentifiers => "Kennungen werden erzeugt";
        public static string CapCreatingIndis => "Personen werden geschrieben";
        public static string CapPersonCreation => "Person: ";
        public static string CapPhotoCreation => "Foto ";
        public static string CapFor => " für ";
        /// <summary>The value of a DEAT line that only says the person is dead (GEDCOM 5.5).</summary>
        public static string Deceased => "Y";
        public static string FileUnavailable => "Die Fotodatei ist nicht da.";
        public static string PhotoExportWarning => "Foto {2} von {0} ({1}) nicht exportiert: {3}, Original {4}: {5}";
        public static string PhotoOriginMissing => "fehlt";
    }
}
