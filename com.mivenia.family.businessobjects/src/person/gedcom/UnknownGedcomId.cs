/*
 * Hands out placeholder ids of the form "unknown N" from one static counter. Create increments the
 * counter, Register moves it past ids already in use, and Clear resets it to 1.
 */
using System.Text.RegularExpressions;

namespace com.mivenia.family.businessobjects.person.gedcom
{
    public static class UnknownGedcomId
    {
        private const string Pattern = "unknown {0}";
        private const string UnknownPattern = "(?<=unknown )\\d+";

        private static int _nextId = 1;

        public static void Clear()
        {
            _nextId = 1;
        }

        public static string Create()
        {
            var result = string.Format(Pattern, _nextId);
            _nextId++;
            return result;
        }

        public static void Register(string s)
        {
            var m = new Regex(UnknownPattern).Match(s);
            if (m.Success)
            {
                // With the counter at 3, Register("unknown 7") sets it to 8, while a lower number
                // leaves it unchanged. A digit run too large for int makes int.Parse throw.
                var id = int.Parse(m.Value);
                if (id >= _nextId)
                {
                    _nextId = id + 1;
                }
            }
        }
    }
}
