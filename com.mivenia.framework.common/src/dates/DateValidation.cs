/*
 * Checks a year, month and day triple against calendar rules, each check giving a readable reason
 * through an out string that is empty on success. IsValid chains the year, month and day checks;
 * the day check honours 30-day months and the Gregorian leap rule for February.
 */
using System;

namespace com.mivenia.framework.common.dates
{
    public class DateValidation
    {
        private readonly int _year;
        private readonly int _month;
        private readonly int _day;

        public DateValidation(int year, int month, int day)
        {
            _year = year;
            _month = month;
            _day = day;
        }

	    public bool IsValid(out string reason)
	    {
		    // Short-circuits, so reason comes from the first failing check; e.g. (999, 13, 40)
		    // reports only the year message.
		    return IsValidYear(out reason) && IsValidMonth(out reason) && IsValidDay(out reason);
	    }

        public bool IsValidYear(out string reason)
        {
            reason = String.Empty;

            // Accepted years are 1000 through 9999 inclusive.
            if (_year < 1000)
            {
                reason = "year in date must not be smaller than 1000 in Mivenia";
                return false;
            }

            if (_year > 9999)
            {
                reason = "year in date must not be greater than 9999 in Mivenia";
                return false;
            }

            return true;
        }

        public bool IsValidMonth(out string reason)
        {
            reason = String.Empty;

            if (_month < 1)
            {
                reason = "month in date must not be smaller than 1";
                return false;
            }

            if (_month > 12)
            {
                reason = "month in date must not be greater than 12";
                return false;
            }

            return true;
        }

        public bool IsValidDay(out string reason)
        {
            reason = String.Empty;

            if (_day < 1)
            {
                reason = "day in date must not be smaller than 1";
                return false;
            }

            if (_day > 31)
            {
                reason = "day in date must not be greater than 31";
                return false;
            }

            // Only 30-day months and February get a tighter limit; every other month value keeps
            // the 1 to 31 range checked above.
            switch (_month)
            {
                case 4:
                case 6:
                case 9:
                case 11:
                    if (_day > 30)
                    {
                        // The day here is always 31, since larger days were already rejected.
                        reason = String.Format("there is no 31th of {0}", NamoOfMonth());
                        return false;
                    }
                    break;

                case 2:
                    // Example: day 29 fails in 1900, whose February has 28 days, and passes in
                    // 2000.
                    if (_day > DaysOfFebruary())
                    {
                        // Reached only for days 29 to 31.
                        reason = String.Format("there is no {0}th of febraury in year {1}", _day, _year);
                        return false;
                    }
                    break;
            }

            return true;
        }

        /// <summary>
        /// Divisible by 4 means leap unless divisible by 100 but not by 400; 2023 gives 28, 2024
        /// gives 29, 1900 gives 28 (1900 % 400 = 300), 2000 gives 29.
        /// </summary>
        public int DaysOfFebruary()
        {
            // leap year rules
            if (_year % 4 > 0) return 28;
            if (_year % 100 == 0 && _year % 400 > 0) return 28;
            return 29;
        }

        /// <summary>
        /// Returns the lowercase English month name for 1 to 12 and an empty string otherwise; used
        /// in the 31-day message.
        /// </summary>
        public string NamoOfMonth()
        {
            switch (_month)
            {
                case 1: return "january";
                case 2: return "february";
                case 3: return "march";
                case 4: return "april";
                case 5: return "may";
                case 6: return "june";
                case 7: return "july";
                case 8: return "august";
                case 9: return "september";
                case 10: return "october";
                case 11: return "november";
                case 12: return "december";
            }

            return string.Empty;
        }
    }
}
