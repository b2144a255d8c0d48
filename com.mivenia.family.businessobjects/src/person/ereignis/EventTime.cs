/*
 * Holds the date of a person event as either an exact timestamp or a textual date, and derives
 * day, month and year views from whichever one is set. GetYearMonthDay is the single place both
 * sources are read, and the YearMonthDay, YearMonth and Year properties build on it. The
 * comparisons go through MostPreciseDates, which picks the finest of those views that both times
 * share. CompareTo orders by date first, then by precision, and puts undated values last.
 * Instances cannot change after construction.
 */
using System;
using System.Globalization;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.family.businessobjects.person.routing.descriptions;
using com.mivenia.framework.common.dates;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.ereignis
{
  public class EventTime : IEventTime, IComparable
  {
    /// <summary>
    /// Each constructor fills one source and clears the other, and GetYearMonthDay prefers the
    /// timestamp whenever it is set.
    /// </summary>
    private readonly DateTime? _timeStamp;
    private readonly string _technicalDate;

    /// <summary>
    /// Passing null yields a time with no value, since the text is set empty.
    /// </summary>
    public EventTime(DateTime? timeStamp)
    {
      _timeStamp = timeStamp;
      _technicalDate = string.Empty;
    }

    public EventTime(string technicalDate)
    {
      _timeStamp = null;
      _technicalDate = technicalDate;
    }

    public static IEventTime Now
    {
      get
      {
        // Evaluated on each read, so two reads give different times.
        return new EventTime(DateTime.Now);
      }
    }

    public static IEventTime Empty
    {
      get
      {
        // Returns a new instance on every read.
        return new EmptyEventTime();
      }
    }

    public void Copy(out DateTime? timeStamp, out string technicalDate)
    {
      // Hands out the raw stored fields, not the DateInformation form that TechnicalDate produces.
      timeStamp = _timeStamp;
      technicalDate = _technicalDate;
    }

    public string TechnicalDate
    {
      get
      {
        // DateInformation is built from the timestamp when one is present, otherwise from the
        // stored text, so either constructor yields output through the same path.
        DateInformation dateInformation = _timeStamp == null
                                            ? new DateInformation(_technicalDate)
                                            : new DateInformation(_timeStamp.Value);
        return dateInformation.AsInformation;
      }
    }

    public DateTime? TimeStamp
    {
      get
      {
        return _timeStamp;
      }
    }

    public DateTime? YearMonthDay
    {
      get
      {
        int? year;
        int? month;
        int? day;
        GetYearMonthDay(out year, out month, out day);
        // Null unless all three parts are known; a text date with only a year or a month gives
        // null here.
        if (year == null || month == null || day == null)
          return null;

        return new DateTime(year.Value, month.Value, day.Value);
      }
    }
    
    public DateTime? YearMonth
    {
      get
      {
        int? year;
        int? month;
        int? day;
        GetYearMonthDay(out year, out month, out day);
        // The day is ignored and fixed at 1, e.g. 15 June 1990 becomes 1 June 1990.
        if (year == null || month == null)
          return null;

        return new DateTime(year.Value, month.Value, 1);
      }
    }

    public DateTime? Year
    {
      get
      {
        int? year;
        int? month;
        int? day;
        GetYearMonthDay(out year, out month, out day);
        // Month and day are fixed at 1 January, so only the year carries meaning.
        if (year == null)
          return null;

        return new DateTime(year.Value, 1, 1);
      }
    }

    public bool HasValue
    {
      get
      {
        // True for any timestamp or non-empty text, whether or not the text yields a year.
        return _timeStamp != null || !string.IsNullOrEmpty(_technicalDate);
      }
    }

    /// <summary>
    /// Counts full years up to today and takes one off when this year's anniversary has not been
    /// reached. When only the year is known, no correction is made. Example: 15 June 1990, read on
    /// 10 March 2020, gives 30, then 29 because March comes before June.
    /// </summary>
    public int? YearsSince()
    {
      int? anyDateGuaranteedYear;
      int? anyDateGuaranteedMonth;
      int? anyDateGuaranteedDay;
      GetYearMonthDay(out anyDateGuaranteedYear, out anyDateGuaranteedMonth, out anyDateGuaranteedDay);
      if (anyDateGuaranteedYear == null)
        return null;

      // Uses local time.
      DateTime now = DateTime.Now;
      int result = now.Year - anyDateGuaranteedYear.Value;
      if (anyDateGuaranteedMonth != null)
      {
        if (now.Month < anyDateGuaranteedMonth.Value
            || (anyDateGuaranteedDay != null && now.Month == anyDateGuaranteedMonth.Value && now.Day < anyDateGuaranteedDay.Value))
        {
          --result;
        }
      }
      return result;
    }

    /// <summary>
    /// Error safe way to calculate the years between this event and another one.
    /// Try to calculate with the most precise values available.
    /// </summary>
    /// <param name="otherTime"></param>
    /// <returns>Full years</returns>
    public int? YearsBetween(IEventTime otherTime)
    {
      int? anyDateGuaranteedYear;
      int? anyDateGuaranteedMonth;
      int? anyDateGuaranteedDay;
      GetYearMonthDay(out anyDateGuaranteedYear, out anyDateGuaranteedMonth, out anyDateGuaranteedDay);
      if (anyDateGuaranteedYear == null)
        return null;

      if (otherTime.Year == null)
        return null;

      // Starts from the year difference and subtracts one when this month comes before the
      // other's, or the months are equal and this day is earlier. The month test needs the month
      // on both sides, and the day test needs the day on both. Example: 10 March 2020 against 15
      // June 1990 gives 30 - 1 = 29.
      int result = anyDateGuaranteedYear.Value - otherTime.Year.Value.Year;
      if (anyDateGuaranteedMonth != null)
      {
        if (otherTime.YearMonth != null 
          && (anyDateGuaranteedMonth < otherTime.YearMonth.Value.Month 
              || (anyDateGuaranteedDay != null && otherTime.YearMonthDay != null && anyDateGuaranteedMonth == otherTime.YearMonth.Value.Month && anyDateGuaranteedDay < otherTime.YearMonthDay.Value.Day)))
          --result;
      }
      return result;
    }

    /// <summary>
    /// Implement a minimum distance function.
    /// </summary>
    /// <param name="otherTime"></param>
    /// <returns>minimum days between this and otherTime</returns>
	  public int? MinimumDaysBetween(IEventTime otherTime)
    {
      int? anyDateGuaranteedYear;
      int? anyDateGuaranteedMonth;
      int? anyDateGuaranteedDay;
      GetYearMonthDay(out anyDateGuaranteedYear, out anyDateGuaranteedMonth, out anyDateGuaranteedDay);
      if (anyDateGuaranteedYear == null)
        return null;

      if (otherTime.Year == null)
        return null;

      // Missing parts of this date default to the earliest values, the first month and the first
      // day.
      int currMonth = anyDateGuaranteedMonth ?? 1;
      int currDay = anyDateGuaranteedDay ?? 1;

      DateTime thisDate = new DateTime(anyDateGuaranteedYear.Value, currMonth, currDay);

      // Missing parts of the other date default to late values: December, and day 28 in February
      // or day 30 otherwise. Example: this "1990" against other "1980" compares 1 Jan 1990 with 30
      // Dec 1980 and gives 3289 days.
      int thatMonth = (otherTime.YearMonth != null) ? otherTime.YearMonth.Value.Month : 12;

      int thatDay = otherTime.YearMonthDay != null 
                      ? otherTime.YearMonthDay.Value.Day 
                      : thatMonth == 2 ? 28 : 30;

      DateTime otherDate = new DateTime(otherTime.Year.Value.Year, thatMonth, thatDay);
      // Whole days only; positive when this date lies after the other, negative when before.
      var days = (thisDate - otherDate).Days;
      
      return days;
    }

    public string DateDisplay()
    {
      // Uses the most precise view available: a full day as dd.MM.yyyy, else the month name and
      // year in the current culture, else the year; empty when no view is available.
      DateTime? dateTime = YearMonthDay;
      if (dateTime != null)
        return string.Format("{0:dd.MM.yyyy}", dateTime.Value);

      dateTime = YearMonth;
      if (dateTime != null)
        return string.Format("{0:MMMM yyyy}", dateTime.Value);

      dateTime = Year;
      if (dateTime != null)
        return string.Format("{0:yyyy}", dateTime.Value);

      return string.Empty;
    }

    public string GedcomDisplay()
    {
      // Same cascade as DateDisplay, but in a fixed en-US culture and upper-cased as GEDCOM writes
      // dates, e.g. 5 March 1990 becomes "5 MAR 1990".
      DateTime? dateTime = YearMonthDay;
      if (dateTime != null)
        return dateTime.Value.ToString("d MMM yyyy", new CultureInfo("en-US")).ToUpper();

      dateTime = YearMonth;
      if (dateTime != null)
        return dateTime.Value.ToString("MMM yyyy", new CultureInfo("en-US")).ToUpper();

      dateTime = Year;
      if (dateTime != null)
        return dateTime.Value.ToString("yyyy", new CultureInfo("en-US")).ToUpper();

      return string.Empty;
    }

    /// <summary>
    /// True at the first level, from timestamp down to year, that this time has and the other
    /// lacks. Example: this known to the month and the other only to the year gives true. When both
    /// reach the same levels, both directions return false.
    /// </summary>
    public bool MorePreciseThan(IEventTime thanTime)
    {
      if (_timeStamp != null)
      {
        if (thanTime.TimeStamp == null)
          return true;
      }
      if (YearMonthDay != null)
      {
        if (thanTime.YearMonthDay == null)
          return true;
      }
      if (YearMonth != null)
      {
        if (thanTime.YearMonth == null)
          return true;
      }
      if (Year != null)
      {
        if (thanTime.Year == null)
          return true;
      }
      return false;
    }

    public bool LaterThan(IEventTime thanTime)
    {
      DateTime? thisDate;
      DateTime? otherDate;
      MostPreciseDates(thanTime, out thisDate, out otherDate);
      // False whenever the two share no level, so an undated side makes every one of these
      // comparisons false.
      return thisDate != null && otherDate != null && thisDate > otherDate;
    }

    public bool EarlierThan(IEventTime thanTime)
    {
      DateTime? thisDate;
      DateTime? otherDate;
      MostPreciseDates(thanTime, out thisDate, out otherDate);
      return thisDate != null && otherDate != null && thisDate < otherDate;
    }

    public bool NotLaterThan(IEventTime thanTime)
    {
      DateTime? thisDate;
      DateTime? otherDate;
      MostPreciseDates(thanTime, out thisDate, out otherDate);
      return thisDate != null && otherDate != null && thisDate <= otherDate;
    }
    
    public bool NotEarlierThan(IEventTime thanTime)
    {
      DateTime? thisDate;
      DateTime? otherDate;
      MostPreciseDates(thanTime, out thisDate, out otherDate);
      return thisDate != null && otherDate != null && thisDate >= otherDate;
    }

    /// <summary>
    /// Picks the finest level both times share, so a full date against a year-only date is compared
    /// by year. Example: 15 June 1990 against "1990" becomes 1 Jan 1990 against 1 Jan 1990, neither
    /// later nor earlier. Time of day counts only when both sides have a timestamp.
    /// </summary>
    private void MostPreciseDates(IEventTime other, out DateTime? thisDate, out DateTime? otherDate)
    {
      if (_timeStamp != null)
      {
        if (other.TimeStamp != null)
        {
          thisDate = _timeStamp;
          otherDate = other.TimeStamp;
          return;
        }
      }
      if (YearMonthDay != null)
      {
        if (other.YearMonthDay != null)
        {
          thisDate = YearMonthDay;
          otherDate = other.YearMonthDay;
          return;
        }
      }
      if (YearMonth != null)
      {
        if (other.YearMonth != null)
        {
          thisDate = YearMonth;
          otherDate = other.YearMonth;
          return;
        }
      }
      if (Year != null)
      {
        if (other.Year != null)
        {
          thisDate = Year;
          otherDate = other.Year;
          return;
        }
      }
      // Both stay null when no level is shared, which every caller turns into false.
      thisDate = null;
      otherDate = null;
    }

    /// <summary>
    /// All three parts stay null when neither source is set. The timestamp fills all three and
    /// stops; otherwise the text is read through DateInformation.
    /// </summary>
    private void GetYearMonthDay(out int? year, out int? month, out int? day)
    {
      year = null;
      month = null;
      day = null;

      if (_timeStamp != null)
      {
        year = _timeStamp.Value.Year;
        month = _timeStamp.Value.Month;
        day = _timeStamp.Value.Day;
        return;
      }
      if (!string.IsNullOrEmpty(_technicalDate))
      {
        DateInformation info = new DateInformation(_technicalDate);
        year = info.Year;
        month = info.Month;
        day = info.Day;
      }
    }

    #region IComparable Members

    public int CompareTo(object obj)
    {
      // Anything that is not an IEventTime, including null, compares as smaller than this.
      var otherEventTime = obj as IEventTime;
      if (otherEventTime == null)
        return 1; // empty always weakest.

      if (!HasValue && !otherEventTime.HasValue)
        return 0; // consider equal

      if (!HasValue)
        return 1; // no value weaker then anything
      if (!otherEventTime.HasValue)
        return -1; // anything stronger than no value

      // Dated values compare by date at their shared level first. When that shows no difference,
      // the more precise one compares greater, e.g. 15 June 1990 against "1990" returns 1.
      if (LaterThan(otherEventTime))
        return 1;
      if (otherEventTime.LaterThan(this))
        return -1;
      if (MorePreciseThan(otherEventTime))
        return 1;
      if (otherEventTime.MorePreciseThan(this))
        return -1;
      return 0;
    }

    #endregion
  }
}
