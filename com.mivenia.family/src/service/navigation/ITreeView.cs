/*
 * Abstracts a tree control over TObj items, with top-level nodes added by key, a settable selected
 * node, paired layout suspend and resume, and a drag event.
 */
using System;
using System.Windows.Forms;
using com.mivenia.family.service.navigation.infos;

namespace com.mivenia.family.service.navigation
{
  public interface ITreeView<TObj> : INodeCollection
  {
    event Action<TObj> ObjectDrag;
    
    ITreeNode SelectedNode
    {
      get;
      set;
    }

    void SuspendLayout();

    void ResumeLayout();

    void Refresh();    

    ITreeNode Add(String key, String text);

    void Clear();
  }
}
