// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.family.dialog.ressources
{
    public static class miveniaResources
    {
        /// <summary>The area the main window's commands belong to.</summary>
        public static string FAMILIENDATEN => "FAMILIENDATEN";
    }
}
