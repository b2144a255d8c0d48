// Stand-in for the lookup of the program's hidden strings: nothing is decoded, Hack(n) gives back only the number n as text.
using System.Globalization;

namespace com.mivenia.family.service.picdb
{
    internal static class Std
    {
        public static string Hack(int n) => n.ToString(CultureInfo.InvariantCulture);
    }
}
