/*
 * Builds a navigation-tree node for the calendar month of a date, ignoring its day and year, so
 * every date in March gives the same node key. The month number picks a resource key. That key is
 * stored as Key and also passed to the resource manager, which supplies the Display label. Tag
 * holds the month number as an int, and IntTagNodeComparer is set as the node comparer. The
 * birthdays icon is shared with year nodes.
 */
using System;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.family.Properties;

namespace com.mivenia.family.service.navigation.infos
{
  using dialog.anwendungsdialog.navigation;

  internal class MonthNodeInfo : INodeInfo
  {
    #region private constants

    private const string January = "januar";
    private const string February = "februar";
    private const string March = "maerz";
    private const string April = "april";
    private const string May = "mai";
    private const string June = "juni";
    private const string July = "juli";
    private const string August = "august";
    private const string September = "september";
    private const string October = "oktober";
    private const string November = "november";
    private const string December = "dezember";

    #endregion private constants

    #region public constructors

    public MonthNodeInfo(DateTime dateTime, IResourceManager resources)
    {
      var key = GetKey(dateTime.Month);

      this.Key = key;
      // Display is looked up once, in the constructor, and is not refreshed if the resource
      // manager's labels change later.
      this.Display = resources.GetLabel(key);
      this.IsTranslatable = true;
      this.ToolTip = null;
      this.ImageIndex = PersonTreeIcons.ImageIndex(PersonTreeIcons.Birthdays);
      // Tag is the month number (1 to 12), not the key; the key is a resource identifier.
      this.Tag = dateTime.Month;
      this.NodeComparer = new comparer.IntTagNodeComparer();
    }

    #endregion public constructors

    #region private methods

    /// <summary>
    /// Maps a month number to its resource key after the range assertion; for example 3 gives
    /// KEY_MARCH and 12 gives KEY_DECEMBER.
    /// </summary>
    private static string GetKey(int idx)
    {
      Assert.AssertInsideRange(idx, nameof(idx), 1, 12);

      switch (idx)
      {
        case 1:
          return Resources.KEY_JANUARY;
        case 2:
          return Resources.KEY_FEBRUARY;
        case 3:
          return Resources.KEY_MARCH;
        case 4:
          return Resources.KEY_APRIL;
        case 5:
          return Resources.KEY_MAY;
        case 6:
          return Resources.KEY_JUNE;
        case 7:
          return Resources.KEY_JULY;
        case 8:
          return Resources.KEY_AUGUST;
        case 9:
          return Resources.KEY_SEPTEMBER;
        case 10:
          return Resources.KEY_OCTOBER;
        case 11:
          return Resources.KEY_NOVEMBER;
        case 12:
          return Resources.KEY_DECEMBER;
      }

      // Reached only by a value outside 1 to 12 that gets past the assertion; the constructor
      // never passes one, since DateTime.Month is always in range.
      return string.Empty;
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
