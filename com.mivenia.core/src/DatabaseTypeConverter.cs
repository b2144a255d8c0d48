/*
 * Converts date strings between a stored text form, dotted display text and DateTime values.
 * DBDate turns a '#'-separated year, year#month or year#month#day value into dotted day.month.year
 * text, logging values of unexpected length but still returning them. The two TryParse overloads
 * check a fixed string shape first, then hand rebuilt text to DateTime.TryParse, which uses the
 * current culture. They report false with DateTime.MinValue when the shape check or the parse
 * fails.
 */
using System;
using com.mivenia.framework.common.logging;

namespace com.mivenia.core
{
    public class DatabaseTypeConverter
    {
        /// <summary>
        /// Shared by all calls; only DBDate writes to it.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DatabaseTypeConverter));
        
        /// <summary>
        /// Null or empty input, and input with more than three '#'-separated parts, yields an empty
        /// string. Length problems are only logged, so callers get the malformed text back.
        /// </summary>
        public static string DBDate(string technicalDate)
        {
            var tmpDate = "";

            if (!string.IsNullOrEmpty(technicalDate))
            {
                // The number of parts decides the output: one part is a bare year, two add a
                // month, three add a day.
                var vals = technicalDate.Split(new[] { '#' });
                switch (vals.Length)
                {
                    case 0:
                        tmpDate = technicalDate.Trim();
                        if (tmpDate.Length != 4)
                            Logger.Error("Jahresangabe in falschem Format: "+tmpDate);
                        break;
                    // No '#' is present, so the whole trimmed input is taken as the year, e.g. "
                    // 1950 " gives "1950".
                    case 1:
                        tmpDate = vals[0].Replace('#', ' ').Trim();
                        if (tmpDate.Length != 4)
                            Logger.Error("Jahresangabe in falschem Format: "+tmpDate);
                        break;
                    case 2:
                        var year = vals[0].Replace('#', ' ').Trim();
                        var month = vals[1].Replace('#', ' ').Trim();
                        // A one-digit month is padded, so "1950#3" becomes "03.1950"; an empty
                        // month only becomes "0" and then fails the length check.
                        if (month.Length < 2)
                        {
                            month = "0" + month;
                        }
                        tmpDate = month  + "." + year;
                        if (tmpDate.Length != 7)
                            Logger.Error("Jahresangabe+Monatsangabe in falschem Format: "+tmpDate);
                        break;
                    case 3:
                        year = vals[0].Replace('#', ' ').Trim();
                        month = vals[1].Replace('#', ' ').Trim();
                        var day = vals[2].Replace('#', ' ').Trim();
                        if (month.Length < 2)
                        {
                            month = "0" + month;
                        }
                        // Day padding works like month padding: "1950#3#7" gives "07.03.1950", ten
                        // characters.
                        if (day.Length < 2)
                        {
                            day = "0" + day;
                        }
                        tmpDate = day + "." + month + "." + year;
                        if (tmpDate.Length != 10)
                            Logger.Error("Jahresangabe+Monatsangabe+Tagesangabe in falschem Format: "+tmpDate);
                        break;
                }
            }

            return tmpDate;
        }

        /// <summary>
        /// Accepts only 26-character values with '-' at index 4, such as "1950-03-07
        /// 14:30:00.000000". The date part is reordered to "07.03.1950" and joined with the eight
        /// characters from index 11, so the fractional seconds are dropped.
        /// </summary>
        public static bool TryParse(string dbRepresentation, out DateTime date)
        {
            // MinValue is the result on every path that returns false.
            date = DateTime.MinValue;
            if (!string.IsNullOrEmpty(dbRepresentation))
            {
                if (dbRepresentation.Length == 26 && dbRepresentation[4] == '-')
                {
                    var dateVals = dbRepresentation.Substring(0, 10).Split(new[] { '-'});
                    if (DateTime.TryParse(dateVals[2] + "." + dateVals[1] + "." + dateVals[0] + " " + dbRepresentation.Substring(11, 8), out date))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks the date text's length and separator position before parsing. An empty time
        /// parses the date alone; otherwise the time must pass its own length and separator check,
        /// and any '.' in it becomes ':' before date and time are joined with a space.
        /// </summary>
        public static bool TryParse(string dbRepresentationDate, string dbRepresentationTime, out DateTime date)
        {

            date = DateTime.MinValue;
            if (!string.IsNullOrEmpty(dbRepresentationDate))
            {
                if (dbRepresentationDate.Length == 10 && dbRepresentationDate[3] == '.')
                {
                    if (string.IsNullOrEmpty(dbRepresentationTime))
                    {
                        return DateTime.TryParse(dbRepresentationDate, out date);    
                    }

                    if (dbRepresentationTime.Length == 8 && dbRepresentationTime[3] == ':')
                    {
                        if (DateTime.TryParse(dbRepresentationDate + " " + dbRepresentationTime.Replace('.',':'), out date))
                        {
                            return true;
                        }    
                    }

                }
            }
            return false;
        }
    }
}
