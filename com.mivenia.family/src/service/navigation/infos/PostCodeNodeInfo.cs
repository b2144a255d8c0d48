/*
 * Describes a postcode node in the location tree. The trimmed code serves as both key and display
 * text, with the postcodes icon, no tooltip and no tag. Siblings are ordered by TextNodeComparer.
 */
#region Usings

  using System;

  using com.mivenia.family.businessobjects.person.interfaces;
  using com.mivenia.family.dialog.anwendungsdialog.navigation;
  using com.mivenia.family.service.navigation.comparer;
  using com.mivenia.framework.common.serializing;
  using com.mivenia.framework.common.services.interfaces;

#endregion

namespace com.mivenia.family.service.navigation.infos {
	internal class PostCodeNodeInfo : INodeInfo {

    #region Constructor

    /// <summary>Initialisiert eine neue Instanz der <see cref="PostCodeNodeInfo"/>-Klasse</summary>
    /// <param name="name"></param>
    public PostCodeNodeInfo(string name) {

			// A null name throws on Trim. Codes compare as text, not numbers: "01067" sorts before
			// "10115", but "9" sorts after "10".
			Key = name.Trim();
			Display = name.Trim();
			IsTranslatable = false;
			ToolTip = null;
			ImageIndex = LocationTreeIcons.ImageIndex(LocationTreeIcons.PostCodes);
			Tag = null;

			NodeComparer = new TextNodeComparer();
		}

    #endregion

    #region Properties

      public string Key { get; private set; }

      public string Display { get; private set; }

      public bool IsTranslatable { get; private set; }

      public String ToolTip { get; private set; }

      public int ImageIndex { get; private set; }

      public object Tag { get; private set; }

      public INodeComparer NodeComparer { get; private set; }

    #endregion
  }
}
