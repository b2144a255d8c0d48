using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace com.mivenia.framework.common.dates
{
    [TypeConverter(typeof(DateInformationTypeConverter))]
    public partial class DateInformation
    {
        /// <summary>
        /// The year anchors the date. Without it the instance is empty (IsNull), whatever month or
        /// day hold.
        /// </summary>
        private readonly int? _month;
        private readonly int? _day;
        private readonly int? _year;

        /// <summary>
        /// No checks are made here, so values are stored exactly as given.
        /// </summary>
        public DateInformation(int? year, int? month, int? day)
        {
            // Note: all parameters might be null!
            _year = year;
            _month = month;
            _day = day;
        }

        /// <summary>
        /// The time of day is dropped; only year, month and day are kept.
        /// </summary>
        public DateInformation(DateTime dateTime)
        {
            _year = dateTime.Year;
            _month = dateTime.Month;
            _day = dateTime.Day;
        }

		// internal format to store DateInformation
		public DateInformation(string info)
			: this(null, null, null)
		{
			// Null or empty text leaves all three parts null, the same as None.
			if (string.IsNullOrEmpty(info))
			{
				return;
			}

			// Expected form is "year#month#day" as written by AsInformation, e.g. "2010#3#24".
			// Trailing parts may be missing.
			var splitted = info.Split('#');
			int iYear;
			string reason;
			if (splitted.Length == 0 || !int.TryParse(splitted[0], out iYear) || !new DateValidation(iYear, 1, 1).IsValidYear(out reason))
			{
				// year is invital for date info
				// - (no further validation is required, because DateValidation.IsValidYear() validates all constrains)
				return;
			}

			_year = iYear;

			int iMonth;
			// A bad month stops parsing, so a day is never kept without a month. "2010#13#5" keeps
			// only 2010.
			if (splitted.Length <= 1 || !int.TryParse(splitted[1], out iMonth) || !new DateValidation(iYear, iMonth, 1).IsValidMonth(out reason))
			{
				return;
			}

			_month = iMonth;

			int iDay;
			// The day is checked against month and year. "2011#2#29" keeps 2011 and 2 but not the
			// day.
			if (splitted.Length <= 2 || !int.TryParse(splitted[2], out iDay) || !new DateValidation(iYear, iMonth, iDay).IsValidDay(out reason))
			{
				return;
			}

			_day = iDay;
		}

		public DateInformation()
		{
		}

	    public static bool IsValid(int year, int month, int day, out string reason)
	    {
		    return new DateValidation(year, month, day).IsValid(out reason);
	    }

	    /// <summary>
	    /// Neither argument may be null. Equal detail returns false, e.g. two year-only infos.
	    /// </summary>
	    public static bool IsMoreDetailled(DateInformation a, DateInformation b)
	    {
		    // that is the most detailled information... you can't be more precise
		    if (b.PreciseDate.HasValue) return false;

		    // other is precise but this one is not... and hence definitely more precise
		    if (a.PreciseDate.HasValue) return true;

		    // if none is precise, just the moe parts available, the more precise is a date info
		    return a.NumberOfPartsAvailable > b.NumberOfPartsAvailable;
	    }

	    public static bool operator <(DateInformation d1, DateInformation d2)
        {
			// Null or year-less operands are neither smaller nor greater, so < and > both return
			// false.
			if (null == d1 || d1.IsNull || null == d2 || d2.IsNull) return false;
            if (d1.PreciseDate != null && d2.PreciseDate != null) return d1.PreciseDate.Value < d2.PreciseDate.Value;
            // With a part missing, both sides compare as first of month or year. 2010 vs 2010#3#24
            // compares 1 Jan with 24 Mar, and 2010 vs 2010#1#1 is neither < nor >.
            if (d1.ApproximatedDate != null && d2.ApproximatedDate != null) return d1.ApproximatedDate < d2.ApproximatedDate;
		    return false;
        }
        public static bool operator >(DateInformation d1, DateInformation d2)
        {
			if (null == d1 || d1.IsNull || null == d2 || d2.IsNull) return false;
	        if (d1.PreciseDate != null && d2.PreciseDate != null) return d1.PreciseDate.Value > d2.PreciseDate.Value;
            if (d1.ApproximatedDate != null && d2.ApproximatedDate != null) return d1.ApproximatedDate > d2.ApproximatedDate;
		    return false;
        }

	    /// <summary>
	    /// A new empty instance on every call, so test with IsNull rather than by reference.
	    /// </summary>
	    public static DateInformation None { get { return new DateInformation(null, null, null); } }

		/// <summary>
		/// Count how much information of date is available: 
		/// At least the year shpuld be given ... but even this is optional!
		/// </summary>
        public int NumberOfPartsAvailable
        {
            get
            {
                int nr = 0;
                if (Year != null) nr++;
                if (Month != null) nr++;
                if (Day != null) nr++;
                return nr;
            }
        }

        // note: often one or all may be null and this still may be a valid date info
        public int? Year { get { return _year; } }
        public int? Month { get { return _month; } }
        public int? Day { get { return _day; } }

        /// <summary>
        /// Only the year decides emptiness.
        /// </summary>
        public bool IsNull { get { return !_year.HasValue; } }

		/// <summary>
		/// Read back by the string constructor. The day is written only together with the month,
		/// and the result is empty without a year.
		/// </summary>
		public string AsInformation
		{
			get
			{
				if (!_year.HasValue) return string.Empty;

				var lst = new List<string> { Convert.ToString(_year.Value) };
				if (_month.HasValue) lst.Add(Convert.ToString(_month.Value));
				if (_month.HasValue && _day.HasValue) lst.Add(Convert.ToString(_day.Value));

				// note: This format is exclusively used internally, hence other cultures may be ignored
				return string.Join("#", lst.ToArray());
			}
		}

		/// <summary>
		/// Missing month or day default to 1, so year 2010 alone gives 1 Jan 2010. Null when that
		/// filled-in date does not validate.
		/// </summary>
		public DateTime? ApproximatedDate
		{
			get
			{
				if (!_year.HasValue)
				{
					return null;
				}

				var month = Month.GetValueOrDefault(1);
				var day = Day.GetValueOrDefault(1);
				var year = _year.Value;

				string reason;
				return IsValid(year, month, day, out reason) ? new DateTime(year, month, day) : (DateTime?)null;
			}
		}

        public DateTime? PreciseDate
        {
            // A value only when all three parts are present.
            get { return !_year.HasValue || !_month.HasValue || !_day.HasValue ? (DateTime?)null : new DateTime(_year.Value, _month.Value, _day.Value); }
        }

        public static bool TryParse(string text, out DateInformation dateInformation)
        {
			

			if (string.IsNullOrEmpty(text))
			{
				dateInformation = None;
				return true;
			}

	        var str = text;

			int? year = null, month = null, day = null;
            bool converted = !string.IsNullOrEmpty(str);
            if (converted)
            {
                string[] parts = SplitDateElements(str);
                switch (parts.Count())
                {
                    // Parts run from day to year, with the year always last.
                    case 1: // 2010
                        converted = TryParseYear(parts[0], out year);
                        break;
                    case 2: // 3 2010
                        converted = TryParseYear(parts[1], out year) && TryParseMonth(parts[0], out month);
                        break;
                    case 3: // 24 3 2010
                        converted = TryParseYear(parts[2], out year) && TryParseMonth(parts[1], out month) && TryParseDay(parts[0], out day) && new DateValidation(year.Value, month.Value, day.Value).IsValidDay(out string reason);
                        break;
                    case 0: // only separators stay an empty date, as an empty text
                        break;
                    default: // more than three parts are no date
                        converted = false;
                        break;
                }
            }

	        // The out value is set even on failure, to None.
	        dateInformation = converted ? new DateInformation(year, month, day) : None;
            return converted;
        }

        /// <summary>
        /// Splits a typed date such as "24.3.2010", "3/2010" or "März 2010" into its elements.
        /// </summary>
        private static string[] SplitDateElements(string text)
        {
            return text.Split(new[] { ' ', '.', '/', '-', ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static bool TryParseYear(string sYear, out int? iYear)
        {
			int year;
			if (int.TryParse(sYear, out year))
			{
				// 2-digit rule: up to the current year --> this century, above --> previous century
				if (sYear.Length <= 2)
				{
					var currentYear = DateTime.Now.Year;
					var curMod = currentYear%100;
					var curNum = currentYear/100;
					var inc = year > curMod ? 1 : 0;
					var century = (curNum - inc) * 100;
					year += century;
				}

				string reason;
				// The 1000..9999 range is checked after the century is added.
				if (new DateValidation(year, 1, 1).IsValidYear(out reason))
				{
					iYear = year;
					return true;
				}
			}

            iYear = null;
            return false;
        }

		private static bool TryParseMonth(string sMonth, out int? iMonth)
        {
			// try number ...
			int month;
			// The year passed here has no effect on IsValidMonth; only 1..12 matters.
			if (int.TryParse(sMonth, out month) && new DateValidation(2000, month, 1).IsValidMonth(out string reason))
			{
	            iMonth = month;
                return true;
			}

			// ... otherwise try short and long names of the months
			var lookup = new Dictionary<string, int>();
			for (month = 1; month <= 12; month++)
			{
				var date = new DateTime(2000, month, 1);
				lookup[date.ToString("MMM", Converter.MyCultureInfo).ToLower()] = month;
				lookup[date.ToString("MMMM", Converter.MyCultureInfo).ToLower()] = month;
			}

			if (lookup.TryGetValue(sMonth.ToLower(), out month))
			{
				iMonth = month;
				return true;
			}

		    iMonth = null;
            return false;
        }

		private static bool TryParseDay(string sDay, out int? iDay)
		{
			int day;
			// Only the range 1 to 31 is checked here; TryParse checks the day against month and year.
			if (int.TryParse(sDay, out day) && day >= 1 && day <= 31)
			{
				iDay = day;
				return true;
			}

            iDay = null;
            return false;
        }
    }

	/// <summary>
	/// Converts between DateInformation and text via the TypeConverter attribute on the class.
	/// </summary>
	internal class DateInformationTypeConverter : TypeConverter
	{
		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			if (value is string str)
			{
				// Unparsable text yields None rather than an exception.
				if (!DateInformation.TryParse(str, out DateInformation res)) return DateInformation.None;
				return res;
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// A value already of the target type is returned unchanged.
			if (destinationType.IsInstanceOfType(value))
			{
				return value;
			}

			if (value is DateInformation dateInfo && destinationType == typeof(string))
			{
				if (null == dateInfo.Year) return string.Empty;
				if (null == dateInfo.Month) return dateInfo.Year.ToString();
				// Output depends on the parts present: year only, the culture's year-month
				// pattern, or its short date pattern.
				if (null == dateInfo.Day) return new DateTime(dateInfo.Year.Value, dateInfo.Month.Value, 1).ToString(culture.DateTimeFormat.YearMonthPattern, culture);
				return new DateTime(dateInfo.Year.Value, dateInfo.Month.Value, dateInfo.Day.Value).ToString(culture.DateTimeFormat.ShortDatePattern, culture);
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}
	}
}
