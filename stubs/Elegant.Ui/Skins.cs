// Stand-in for Elegant.Ui: theme loading; the theme is kept but the look does not change.
namespace Elegant.Ui
{
    public enum EmbeddedTheme
    {
    }

    public enum Product
    {
        RibbonForm
    }

    public static class SkinManager
    {
        /// <summary>The theme last loaded.</summary>
        public static EmbeddedTheme LoadedTheme { get; private set; }

        public static void LoadEmbeddedTheme(EmbeddedTheme theme, Product product)
        {
            LoadedTheme = theme;
        }
    }
}
