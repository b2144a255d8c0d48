#region

using System;
using System.Globalization;
using System.Text.RegularExpressions;

using com.mivenia.family.businessobjects.person.ereignis;

#endregion

namespace com.mivenia.family.service.gedcom.patterns
{
    internal class DayMonthYearPattern : IDatePattern
    {
        private Match matchResult;

        public bool Match(string s) {
            // The dots are unescaped and match any character, so "12/05/1890" also matches; a GEDCOM
            // date such as "12 MAR 1901" matches too.
            matchResult = new Regex(@"\d{2}.\d{2}.\d{4}|\d{1,2} " + DatePattern.GEDCOM_MONTH + @" \d{4}", RegexOptions.IgnoreCase).Match(s);
            return matchResult.Success;
        }

        public IEventTime Apply() {
            DateTime date;
            // DateTime.TryParse uses the current culture, so day-month order depends on the
            // machine's settings; the GEDCOM form has English month names.
            if (!DateTime.TryParseExact(matchResult.Value, "d MMM yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                && !DateTime.TryParse(matchResult.Value, out date))
                return EventTime.Empty;
            IEventTime eventTime = new EventTime(string.Format(@"{0:0000}#{1}#{2}", date.Year, date.Month,
                date.Day));
            return eventTime;
        }
    }
}
