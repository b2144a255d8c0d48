// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.family.resources.labels.dialog
{
    public static class Labels
    {
        public static string Dlg_Info_UnavailablePhoto => "Vor dem Export prüfen, ob alle Fotos da sind?";
        public static string Dlg_Info_UnavailablePhotoQuestion => "Fotos prüfen";
        public static string dlg_ExportedLocation_Create => "anlegen";
        public static string dlg_ExportedLocation_OverWrite => "überschreiben";
    }
}
