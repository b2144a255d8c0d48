// The resource texts and images of the original are missing; these are plain placeholders (a key for the ResourceManager holds its own name).
namespace com.mivenia.framework.gui.resources
{
    public static class Res
    {
        /// <summary>The text given with its id.</summary>
        public static string _(string id, string text) => text;
    }
}

namespace com.mivenia.framework.gui.resources.labels.gui
{
    public static class Labels
    {
        public static string vdobtnHeimatortJe_TextKey => "vdobtnHeimatortJe_TextKey";
    }
}
