/*
 * Builds a last-name node whose trimmed name serves as both key and display text, shown
 * untranslated with the last-names icon and ordered by TextNodeComparer.
 */
using System;

namespace com.mivenia.family.service.navigation.infos
{
  using dialog.anwendungsdialog.navigation;

  internal class NameNodeInfo : INodeInfo
  {
    #region public constructors

    public NameNodeInfo(string name)
    {
      // Trimming gives names that differ only in surrounding whitespace the same key; a null name
      // throws NullReferenceException here.
      this.Key = name.Trim();
      this.Display = name.Trim();
      this.IsTranslatable = false;
      this.ToolTip = null;
      this.ImageIndex = PersonTreeIcons.ImageIndex(PersonTreeIcons.LastNames);
      this.Tag = null;
      this.NodeComparer = new comparer.TextNodeComparer();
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
