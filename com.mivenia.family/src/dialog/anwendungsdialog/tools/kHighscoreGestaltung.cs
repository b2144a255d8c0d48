// Stand-in for a lookup of hidden strings: nothing is decoded, each member gives back only its own name.
namespace com.mivenia.family.dialog.anwendungsdialog.tools
{
    internal static class kHighscoreGestaltung
    {
        internal static string tggz9hc() => nameof(tggz9hc);
        internal static string gpqzm8j() => nameof(gpqzm8j);
        internal static string vvdjwkj() => nameof(vvdjwkj);
    }
}
