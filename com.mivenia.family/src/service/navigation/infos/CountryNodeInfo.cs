/*
 * Describes a country node in the location tree. The trimmed name serves as both key and display
 * text, with the countries icon, no tooltip and no tag. Siblings are ordered by TextNodeComparer,
 * an ordinal comparison of display text.
 */
#region Usings

  using System;

  using com.mivenia.family.businessobjects.location;
  using com.mivenia.family.service.navigation.comparer;
  using com.mivenia.framework.common.serializing;

#endregion

namespace com.mivenia.family.service.navigation.infos {
	internal class CountryNodeInfo : INodeInfo {

		#region Constructor

		/// <summary>Initialisiert eine neue Instanz der <see cref="CountryNodeInfo"/>-Klasse</summary>
		/// <param name="name"></param>
		public CountryNodeInfo(string name) {

			// A null name throws on Trim. Because key and display are trimmed alike, " Italy" and
			// "Italy" give the same key.
			Key = name.Trim();
			Display = name.Trim();
			IsTranslatable = false;
			ToolTip = null;
			ImageIndex = dialog.anwendungsdialog.navigation.LocationTreeIcons.ImageIndex(dialog.anwendungsdialog.navigation.LocationTreeIcons.Countries);
			Tag = null;

			NodeComparer = new TextNodeComparer();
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
