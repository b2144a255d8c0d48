/*
 * Describes a family-name node in the person tree. The trimmed family name serves as both key and
 * display text, with the families icon, no tooltip and no tag. Siblings are ordered by
 * TextNodeComparer, an ordinal comparison of display text.
 */
#region Usings

  using System;

  using com.mivenia.family.businessobjects.person;
  using com.mivenia.family.businessobjects.person.interfaces;
  using com.mivenia.family.dialog.anwendungsdialog.navigation;
  using com.mivenia.family.service.navigation.comparer;
  using com.mivenia.framework.common.services.interfaces;

#endregion

namespace com.mivenia.family.service.navigation.infos {

  internal class FamilyNodeInfo : INodeInfo {

    #region Constructor

    /// <summary>Initialisiert eine neue Instanz der <see cref="FamilyNodeInfo"/>-Klasse</summary>
    /// <param name="family"></param>
    public FamilyNodeInfo(string family) {

      // A null family throws on Trim. Trimming makes " Weber" and "Weber" share a key. Ordinal
      // comparison is case-sensitive, so "Zimmer" sorts before "de Boer".
      Key = family.Trim();
      Display = family.Trim();
      IsTranslatable = false;
      ToolTip = null;
			ImageIndex = PersonTreeIcons.ImageIndex(PersonTreeIcons.Families);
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
