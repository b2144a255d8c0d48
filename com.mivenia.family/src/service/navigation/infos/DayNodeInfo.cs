/*
 * Describes the day level under a month in the birthday grouping. Its key holds day and month
 * without the year, and its int Tag lets IntTagNodeComparer order days by number.
 */
#region Usings

  using System;

  using com.mivenia.family.service.navigation.comparer;
  using com.mivenia.framework.common.serializing;
  using com.mivenia.family.dialog.anwendungsdialog.navigation;

#endregion

namespace com.mivenia.family.service.navigation.infos {
	internal class DayNodeInfo : INodeInfo {

    #region Constructor

    /// <summary>Initialisiert eine neue Instanz der <see cref="DayNodeInfo"/>-Klasse</summary>
    /// <param name="dateTime">Geburtsdatum</param>
		public DayNodeInfo(DateTime dateTime) {

			// For 14 March the key is "14.3."; the year is left out, so the same day in different
			// years shares one key.
			Key = String.Format("{0}.{1}.", dateTime.Day, dateTime.Month);
			// Display is the bare day number, "14", formatted independent of culture.
			Display = dateTime.Day.ToString(System.Globalization.CultureInfo.InvariantCulture);
			IsTranslatable = false;
			// The tooltip uses the current culture's month name, for example "14. March" under an
			// English culture.
			ToolTip = dateTime.ToString("d. MMMM"); 
			ImageIndex = PersonTreeIcons.ImageIndex(PersonTreeIcons.Birthdays);
			// The day is stored as an int so IntTagNodeComparer sorts 2 before 10, where an
			// ordinal text comparison would put "10" first.
			Tag = dateTime.Day;

			NodeComparer = new IntTagNodeComparer();
		}

    #endregion

    #region Properties

      public string Key { get; private set; }

      public string Display { get; private set; }

      public bool IsTranslatable { get; private set; }

      public string ToolTip { get; private set; }

      public int ImageIndex { get; private set; }

      public object Tag { get; private set; }

      public INodeComparer NodeComparer { get; private set; }

    #endregion
  }
}
