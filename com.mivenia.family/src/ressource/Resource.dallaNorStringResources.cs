// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.family.Resource
{
    public static class dallaNorStringResources
    {
        public static string CommunicationError => "Die Tabelle fehlt.";
        public static string DlgKategorieversion_GKO_Execute_WrongObjectType => "Falscher Objekttyp.";
    }
}
