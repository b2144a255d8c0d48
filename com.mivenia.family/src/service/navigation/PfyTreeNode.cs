/*
 * Wraps one WinForms TreeNode behind the ITreeNode and INodeCollection interfaces, passing text,
 * images, tooltip, tag and child operations through to it. Parent, NodeAt and Insert each return a
 * new wrapper, so two wrappers of the same node must compare equal; Equals and GetHashCode
 * therefore delegate to the wrapped node. Inner exposes that node to ObjectTreeView for selection
 * and to Remove for detaching children.
 */
using System.Windows.Forms;

namespace com.mivenia.family.service.navigation
{
    public class PfyTreeNode : ITreeNode, INodeCollection
    {
        private readonly TreeNode treeNode;

        public PfyTreeNode(TreeNode treeNode)
        {
            this.treeNode = treeNode;
        }

        internal TreeNode Inner => treeNode;

        /// <summary>
        /// Two wrappers are equal when they wrap the same TreeNode, which lets dictionaries and
        /// list lookups keyed by ITreeNode find nodes obtained through separate calls; any other
        /// object is equal only to itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            var n = obj as PfyTreeNode;
            return n != null ? treeNode.Equals(n.treeNode) : ReferenceEquals(this, obj);
        }

        protected bool Equals(PfyTreeNode other)
        {
            return object.Equals(this.treeNode, other.treeNode);
        }

        public override int GetHashCode()
        {
            // Matches Equals: wrappers of the same TreeNode yield the same hash, and a wrapper
            // around null hashes to 0.
            return treeNode == null ? 0 : treeNode.GetHashCode();
        }

        public override string ToString()
        {
            return treeNode == null ? "NULL" : treeNode.Text;
        }

        #region ITreeNode Members

        public object Tag
        {
            get => treeNode.Tag;
            set => treeNode.Tag = value;
        }

        public bool IsExpanded
        {
            get => treeNode.IsExpanded;
        }

        public ITreeNode Parent
        {
            // A root node yields null rather than a wrapper around null.
            get => treeNode.Parent == null ? null : new PfyTreeNode(treeNode.Parent);
        }
        
        public string Text
        {
            get => treeNode.Text;
            set => treeNode.Text = value;
        }

        public int NodeCount
        {
            get => treeNode.Nodes.Count;
        }
        
        public ITreeNode NodeAt(int index)
        {
            return new PfyTreeNode(treeNode.Nodes[index]);
        }
        public int ImageIndex
        {
            get => treeNode.ImageIndex;
            set => treeNode.ImageIndex = value;
        }

        public string ToolTipText
        {
            get => treeNode.ToolTipText;
            set => treeNode.ToolTipText = value;
        }

        public int SelectedImageIndex
        {
            get => treeNode.SelectedImageIndex;
            set => treeNode.SelectedImageIndex = value;
        }

        public void Expand(bool expand)
        {
            if (expand) treeNode.Expand();
            else treeNode.Collapse();
        }
        
        public void EnsureVisible()
        {
            treeNode.EnsureVisible();
        }

        /************************************************************************
        /* Extensions of ITreeNode and INodeCollection as implemented by TreeNode
        /***********************************************************************/

        #region ITreeNode and INodeCollection Extensions

        public ITreeNode Insert(int index, string key, string text)
        {
            return new PfyTreeNode(treeNode.Nodes.Insert(index, key, text));
        }

        public int IndexOfKey(string key)
        {
            return treeNode.Nodes.IndexOfKey(key);
        }

        public void Remove(ITreeNode treeNode)
        {
            // Only a PfyTreeNode can be detached; any other ITreeNode is turned into null before
            // being passed to the child collection.
            this.treeNode.Nodes.Remove((treeNode as PfyTreeNode)?.Inner);
        }

        public void Clear()
        {
            treeNode.Nodes.Clear();
        }

        #endregion

        #endregion
    }

}
