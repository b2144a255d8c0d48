/*
 * Adapts a WinForms TreeView to the tree-view interfaces the navigation code uses. Each node
 * access builds a new PfyTreeNode around the underlying TreeNode, so callers compare nodes with
 * Equals rather than by reference. Derived classes raise ObjectDrag through OnObjectDrag when a
 * drag starts on one of their objects.
 */
using System;
using System.Windows.Forms;

namespace com.mivenia.family.service.navigation
{
    public abstract class ObjectTreeView<TObj> : ITreeView<TObj>, INodeCollection
    {

        private readonly TreeView inner;

        protected ObjectTreeView(TreeView treeView)
        {
            inner = treeView;
        }

        public event Action<TObj> ObjectDrag;

        protected void OnObjectDrag(TObj obj)
        {
            ObjectDrag?.Invoke(obj);
        }

        #region ITreeView<TObj> Members

        public int NodeCount
        {
            get { return inner.Nodes.Count; }
        }

        public int IndexOfKey(string key)
        {
            return inner.Nodes.IndexOfKey(key);
        }

        public ITreeNode Add(string key, string text)
        {
            return new PfyTreeNode(inner.Nodes.Add(key, text));
        }

        public ITreeNode NodeAt(int index)
        {
            return new PfyTreeNode(inner.Nodes[index]);
        }

        public ITreeNode SelectedNode
        {
            get => inner.SelectedNode == null ? null : new PfyTreeNode(inner.SelectedNode);
            // A value that is not a PfyTreeNode, or null, clears the selection.
            set => inner.SelectedNode = (value as PfyTreeNode)?.Inner;
        }

        public void SuspendLayout()
        {
            // BeginUpdate stops repainting and SuspendLayout stops layout; ResumeLayout undoes
            // both, so the two calls are meant to be paired.
            inner.BeginUpdate();
            inner.SuspendLayout();
        }

        public void ResumeLayout()
        {
            // EndUpdate runs in finally so the tree starts repainting again even if ResumeLayout
            // throws.
            try
            {
                inner.ResumeLayout();
            }
            finally 
            {
                inner.EndUpdate();
            }
        }

        public void Refresh()
        {
            inner.Refresh();
        }

        public void Clear()
        {
            inner.Nodes.Clear();
        }

        #endregion
    }
}
