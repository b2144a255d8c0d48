// Stand-in for the lookup of the program's hidden strings: nothing is decoded, hqn(n) gives back only the number n as text.
using System.Globalization;

namespace dallaNorRessource
{
    public static class hg
    {
        public static string hqn(int n) => n.ToString(CultureInfo.InvariantCulture);
    }
}
