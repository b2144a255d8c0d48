/*
 * Describes a domicile node in the person tree. The location string serves as both key and display
 * text, with the domiciles icon, no tooltip and no tag. Siblings are ordered by TextNodeComparer.
 */
#region Usings
using System;

using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.service.navigation.comparer;
using com.mivenia.framework.common.services.interfaces;


#endregion

namespace com.mivenia.family.service.navigation.infos {

	internal class DomicilesNodeInfo : INodeInfo {
		#region Constructor
    
    /// <summary>Initialisiert eine neue Instanz der <see cref="DomicilesNodeInfo"/>-Klasse</summary>
    /// <param name="location"></param>
    public DomicilesNodeInfo(String location) {

      // The string is used as given, without trimming: "Rome " and "Rome" give different keys. A
      // null location is accepted and yields a null Key and Display.
      Key = location;
      Display = location;
			IsTranslatable = false;
			ToolTip = null;
			ImageIndex = PersonTreeIcons.ImageIndex(PersonTreeIcons.Domiciles);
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
