/*
 * Abstracts a single tree node that is also a node collection. It carries display text, normal and
 * selected image indexes, a tooltip and a free tag object. It knows its parent and whether it is
 * expanded. It can expand, scroll into view, insert children by key and text, and remove children.
 */
using System;
using System.Windows.Forms;
using com.mivenia.family.service.navigation.infos;

namespace com.mivenia.family.service.navigation
{
  public interface ITreeNode : INodeCollection
  {
    object Tag
    {
      get;
      set;
    }

    bool IsExpanded
    {
      get;
    }

    ITreeNode Parent
    {
      get;
    }

    String Text
    {
      get;
      set;
    }

    int NodeCount
    {
      get;
    }

    int ImageIndex
    {
      get;
      set;
    }


    string ToolTipText
    {
      get;
      set;
    }

    int SelectedImageIndex
    {
      get;
      set;
    }

    void Expand(bool expand);

    void EnsureVisible();

    ITreeNode Insert(int index, String key, String text);

    void Remove(ITreeNode treeNode);

    void Clear();   
  }
}
