/*
 * Takes the first run of three or four digits as a year, the last resort in DatePattern.All. For
 * example, "abt 1890" gives the technical date "1890".
 */
#region

using System.Text.RegularExpressions;

using com.mivenia.family.businessobjects.person.ereignis;

#endregion

namespace com.mivenia.family.service.gedcom.patterns
{
    internal class YearPattern : IDatePattern
    {
        private Match matchResult;

        public bool Match(string s) {
            matchResult = new Regex(@"\d{3,4}").Match(s);
            return matchResult.Success;
        }

        public IEventTime Apply() {
            return new EventTime(matchResult.Value);
        }
    }
}
