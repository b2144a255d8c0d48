/*
 * Recognises a four-digit year followed by a month and builds a technical year-and-month date.
 * Apply uses the match from the last Match call.
 */
#region

using System;
using System.Text.RegularExpressions;

using com.mivenia.family.businessobjects.person.ereignis;

#endregion

namespace com.mivenia.family.service.gedcom.patterns
{
    internal class YearMonthPattern : IDatePattern
    {
        private Match matchResult;

        public bool Match(string s) {
            matchResult = new Regex(@"\d{4}.\d{1,2}").Match(s);
            return matchResult.Success;
        }

        public IEventTime Apply() {
            // The regex accepts any separator, but Split cuts only at a dot. So "1890-5" yields a
            // single part and gives EventTime.Empty.
            var parts = matchResult.Value.Split('.');
            if (parts.Length <= 1)
                return EventTime.Empty;
            // "1890.5" gives the technical date "1890#5".
            IEventTime eventTime = new EventTime(string.Format(@"{0}#{1}", parts[0], parts[1]));
            return eventTime;
        }
    }
}
