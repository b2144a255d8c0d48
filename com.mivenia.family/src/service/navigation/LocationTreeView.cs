/*
 * Listens for drags started on the wrapped WinForms tree and raises ObjectDrag only when the
 * dragged node's Tag is a LocationNodeInfo holding an ILocation; any other drag is ignored.
 */
using System.Windows.Forms;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.navigation.infos;

namespace com.mivenia.family.service.navigation
{
    public class LocationTreeView : ObjectTreeView<ILocation>
    {
        public LocationTreeView(TreeView treeView) : base(treeView) 
        {
            treeView.ItemDrag += OnTreeView_ItemDrag;
        }

        private void OnTreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (!(((TreeNode) e.Item).Tag is LocationNodeInfo info)) return;
            if (!(info.Location is ILocation location)) return;
            OnObjectDrag(location);
        }
    }
}
