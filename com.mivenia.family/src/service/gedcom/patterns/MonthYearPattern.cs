/*
 * Recognises a month and year in a prepared date string, such as "MAR 1901" or "5.1890", and turns
 * it into a technical year-and-month date. Match stores the regex result that Apply reads, so
 * Match must run first.
 */
#region

using System;
using System.Globalization;
using System.Text.RegularExpressions;

using com.mivenia.family.businessobjects.person.ereignis;

#endregion

namespace com.mivenia.family.service.gedcom.patterns
{
    internal class MonthYearPattern : IDatePattern
    {
        private Match matchResult;

        public bool Match(string s) {
            // Any separator is accepted, for example "5-1890"; parsing then depends on the current
            // culture.
            // A GEDCOM month and year ("MAR 1901") matches too.
            matchResult = new Regex(@"\d{1,2}.\d{4}|" + DatePattern.GEDCOM_MONTH + @" \d{4}", RegexOptions.IgnoreCase).Match(s);
            return matchResult.Success;
        }

        public IEventTime Apply() {
            DateTime date;
            // The GEDCOM form is parsed exactly with the invariant culture, and other forms fall
            // back to culture-dependent parsing. For example, "MAR 1901" gives "1901#3", with the
            // month not zero-padded. Text that neither parse accepts gives EventTime.Empty.
            if (!DateTime.TryParseExact(matchResult.Value, "MMM yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                && !DateTime.TryParse(matchResult.Value, out date))
                return EventTime.Empty;
            IEventTime eventTime = new EventTime(string.Format(@"{0:0000}#{1}", date.Year, date.Month));
            return eventTime;
        }
    }
}
