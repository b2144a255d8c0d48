/*
 * Builds a birthday-year node whose key is "YYY_" followed by the year and whose display is the
 * year in invariant culture; 1984 gives key "YYY_1984" and display "1984". Tag holds the year as
 * an int, and IntTagNodeComparer is set as the node comparer.
 */
using System;
using System.Globalization;

namespace com.mivenia.family.service.navigation.infos
{
  using dialog.anwendungsdialog.navigation;

  internal class YearNodeInfo : INodeInfo
  {
    #region public constructors

    public YearNodeInfo(DateTime dateTime)
    {
      // The "YYY_" prefix gives year keys a form of their own, separate from the month resource
      // keys used under the same birthday icon.
      this.Key = string.Format("YYY_{0}", dateTime.Year);
      this.Display = dateTime.Year.ToString(CultureInfo.InvariantCulture);
      this.IsTranslatable = false;
      this.ToolTip = null;
      this.ImageIndex = PersonTreeIcons.ImageIndex(PersonTreeIcons.Birthdays);
      this.Tag = dateTime.Year;
      this.NodeComparer = new comparer.IntTagNodeComparer();
    }

    #endregion public constructors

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
