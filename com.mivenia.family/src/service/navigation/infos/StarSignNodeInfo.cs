/*
 * Builds a zodiac-sign node from the month and day of a date, ignoring the year. The constructor
 * first finds the sign by testing the date against each sign's range. It then derives the resource
 * key, the translated label and a "dd.MM. - dd.MM." tooltip from that sign. LocalDateBuilder is
 * the single table of ranges, used both to find the sign and to build the tooltip, so editing a
 * range changes both. Tag holds the StarSign enum value, and StarSignNodeComparer is set as the
 * node comparer.
 */
using System;
using System.Linq;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.family.Properties;

namespace com.mivenia.family.service.navigation.infos
{
  using dialog.anwendungsdialog.navigation;

  internal class StarSignNodeInfo : INodeInfo
  {
    #region private constants

    private const string Aries = "widder";
    private const string Taurus = "stier";
    private const string Gemini = "zwillinge";
    private const string Cancer = "krebs";
    private const string Leo = "loewe";
    private const string Virgo = "jungfrau";
    private const string Libra = "waage";
    private const string Scorpio = "skorpion";
    private const string Sagittarius = "schuetze";
    private const string Capricorn = "steinbock";
    private const string Aquarius = "wassermann";
    private const string Pisces = "fische";

    #endregion private constants

    #region public constructors

    public StarSignNodeInfo(DateTime dateTime, IResourceManager resources)
    {
      // The sign must be set first, because key, display, tooltip and tag are all derived from it.
      this.StarSign = GetStarSignForBirthday(dateTime);
      this.Key = GetKey(StarSign);
      this.Display = resources.GetLabel(GetKey(StarSign));
      this.IsTranslatable = true;
      // The tooltip shows the sign's day range, for example "21.03. - 20.04." for Aries.
      this.ToolTip = GetStarSignDateRange(StarSign);
      this.ImageIndex = PersonTreeIcons.ImageIndex(PersonTreeIcons.StarSigns);
      this.Tag = StarSign;
      this.NodeComparer = new comparer.StarSignNodeComparer();
    }

    #endregion public constructors

    #region public properties

    /// <summary>
    /// Exposes the sign in typed form; Tag carries the same value boxed as object.
    /// </summary>
    public StarSign StarSign { get; private set; }

    #endregion public properties

    #region private methods

    private static string GetKey(StarSign starSign)
    {
      switch (starSign)
      {
        case StarSign.Aries:
          return Resources.KEY_ARIES;
        case StarSign.Taurus:
          return Resources.KEY_TAURUS;
        case StarSign.Gemini:
          return Resources.KEY_GEMINI;
        case StarSign.Cancer:
          return Resources.KEY_CANCER;
        case StarSign.Leo:
          return Resources.KEY_LEO;
        case StarSign.Virgo:
          return Resources.KEY_VIRGO;
        case StarSign.Libra:
          return Resources.KEY_LIBRA;
        case StarSign.Scorpio:
          return Resources.KEY_SCORPIO;
        case StarSign.Sagittarius:
          return Resources.KEY_SAGITTARIUS;
        case StarSign.Capricorn:
          return Resources.KEY_CAPRICORN;
        case StarSign.Aquarius:
          return Resources.KEY_AQUARIUS;
        case StarSign.Pisces:
          return Resources.KEY_PISCES;
        default:
          // StarSign.Unknown and undefined values land here, so a date outside every range makes the
          // constructor throw.
          throw new ArgumentOutOfRangeException(nameof(starSign));
      }
    }

    /// <summary>
    /// Formats a sign's inclusive range; Capricorn gives "22.12. - 20.01.", with the dots taken
    /// literally from the format string.
    /// </summary>
    private static string GetStarSignDateRange(StarSign starSign)
    {
      LocalDateBuilder(starSign, out int fromMonth, out int fromDay, out int toMonth, out int toDay);

      /* we don't need a specific year -> year 2000 */
      var startDate = new DateTime(2000, fromMonth, fromDay);
      // The year plays no part in the output; 2000 just makes a valid DateTime for every month and
      // day in the table.
      var endDate = new DateTime(2000, toMonth, toDay);
      return string.Format("{0} - {1}", startDate.ToString("dd.MM."), endDate.ToString("dd.MM."));
    }

    /// <summary>
    /// Each range crosses exactly one month boundary, so a date matches when it is in the start
    /// month on or after fromDay, or in the end month on or before toDay. Checking months instead
    /// of comparing dates lets Capricorn wrap the year: 1 January has month 1, which equals
    /// toMonth, and 1 &lt;= 20, so it gives Capricorn. 20 May gives Taurus because 20 &lt;= 20,
    /// while Gemini starts on day 21.
    /// </summary>
    private static StarSign GetStarSignForBirthday(DateTime birthday)
    {
      /* ignore year, just find star sign by date range */
      foreach (var starSign in Enum.GetValues(typeof(StarSign)).OfType<StarSign>().Except(new[] { StarSign.Unknown }))
      {
        // Any enum value other than Unknown and the twelve listed signs reaches the default case
        // of LocalDateBuilder and throws here.
        LocalDateBuilder(starSign, out int fromMonth, out int fromDay, out int toMonth, out int toDay);
        /* if the birthday of the person is within one of the date ranges, return that star sign */
        if (birthday.Month == fromMonth && birthday.Day >= fromDay)
        {
          return starSign;
        }

        if (birthday.Month == toMonth && birthday.Day <= toDay)
        {
          return starSign;
        }
      }

      // The twelve ranges meet without gap or overlap, so a valid DateTime never reaches this
      // line, and enum order does not change the result.
      return StarSign.Unknown;
    }

    /// <summary>
    /// Returns a sign's inclusive start and end as month and day; each range ends in the month
    /// after it starts, with Capricorn running from December into January.
    /// </summary>
    private static void LocalDateBuilder(StarSign starSign, out int fromMonth, out int fromDay, out int toMonth, out int toDay)
    {
      switch (starSign)
      {
        case StarSign.Aries:
          fromMonth = 3;
          fromDay = 21;
          toMonth = 4;
          toDay = 20;
          break;
        case StarSign.Taurus:
          fromMonth = 4;
          fromDay = 21;
          toMonth = 5;
          toDay = 20;
          break;
        case StarSign.Gemini:
          fromMonth = 5;
          fromDay = 21;
          toMonth = 6;
          toDay = 21;
          break;
        case StarSign.Cancer:
          fromMonth = 6;
          fromDay = 22;
          toMonth = 7;
          toDay = 22;
          break;
        case StarSign.Leo:
          fromMonth = 7;
          fromDay = 23;
          toMonth = 8;
          toDay = 23;
          break;
        case StarSign.Virgo:
          fromMonth = 8;
          fromDay = 24;
          toMonth = 9;
          toDay = 23;
          break;
        case StarSign.Libra:
          fromMonth = 9;
          fromDay = 24;
          toMonth = 10;
          toDay = 23;
          break;
        case StarSign.Scorpio:
          fromMonth = 10;
          fromDay = 24;
          toMonth = 11;
          toDay = 22;
          break;
        case StarSign.Sagittarius:
          fromMonth = 11;
          fromDay = 23;
          toMonth = 12;
          toDay = 21;
          break;
        case StarSign.Capricorn:
          fromMonth = 12;
          fromDay = 22;
          toMonth = 1;
          toDay = 20;
          break;
        case StarSign.Aquarius:
          fromMonth = 1;
          fromDay = 21;
          toMonth = 2;
          toDay = 19;
          break;
        case StarSign.Pisces:
          fromMonth = 2;
          fromDay = 20;
          toMonth = 3;
          toDay = 20;
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(starSign));
      }
    }

    #endregion private methods

    #region INodeInfo members

    public string Key { get; private set; }

    public string Display { get; private set; }

    public bool IsTranslatable { get; private set; }

    public string ToolTip { get; private set; }

    public int ImageIndex { get; private set; }

    public object Tag { get; private set; }

    public comparer.INodeComparer NodeComparer { get; private set; }

    #endregion INodeInfo members
  }
}
