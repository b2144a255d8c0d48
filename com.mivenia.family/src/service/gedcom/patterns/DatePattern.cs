#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

using com.mivenia.gedcom.common;
using com.mivenia.family.businessobjects.person.ereignis;

#endregion

namespace com.mivenia.family.service.gedcom.patterns
{
    internal abstract class DatePattern : IDatePattern
    {
        /// <summary>
        /// Prefixes stripped from the front of a date, matched case-insensitively.
        /// </summary>
        static readonly IList<string> MONTHS = new[] { "jan", "feb", "mär" };
        /// <summary>
        /// the strings that a removed due to incompetibility
        /// </summary>
        static readonly IList<string> INCOMPETIBLE = new[] { "bef" };
        /// <summary>
        /// The months of a GEDCOM date ("12 MAR 1901", "MAR 1901"), as the export writes them.
        /// </summary>
        internal const string GEDCOM_MONTH = "(JAN|FEB|MAR|APR|MAY|JUN|JUL|AUG|SEP|OCT|NOV|DEC)";

        public abstract bool Match(string s);
        public abstract IEventTime Apply();

        /// <summary>
        /// The order matters: the most precise pattern is tested first; YearPattern matches any run
        /// of 3 or 4 digits, so it comes last.
        /// </summary>
        public static IEnumerable<IDatePattern> All {
            get {
                return new IDatePattern[] {
                    new DayMonthYearPattern(),
                    new MonthYearPattern(),
                    new YearMonthPattern(),
                    new YearPattern()
                };
            }
        }

        /// <summary>
        /// Strips a leading colon, month prefixes, the text from "bef" onward and leading zeros, so
        /// ": 0815 bef x" becomes "815".
        /// </summary>
        public static string Prepare(string raw) {
            var result = raw.TrimStart(':').Trim();
            // remove preceeded text
            foreach (var month in MONTHS)
            {
                // a GEDCOM month and year keeps its month
                if (result.ToLower().StartsWith(month) && !Regex.IsMatch(result, "^" + GEDCOM_MONTH + @" \d{4}$", RegexOptions.IgnoreCase))
                {
                    result = result.Substring(month.Length);
                }
            }
            // remove incompetible texts
            foreach (var incompetible in INCOMPETIBLE)
            {
                var idxOf = result.ToLower().IndexOf(incompetible, StringComparison.Ordinal);
                // A position of 0 is skipped, so a date beginning with "bef" is left intact.
                if (idxOf > 0)
                {
                    result = result.Substring(0, idxOf);
                }
            }
            // trim '0' from the beginning
            return result.TrimStart('0').Trim();
        }
    }
}
