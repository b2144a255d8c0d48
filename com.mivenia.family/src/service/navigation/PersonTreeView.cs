/*
 * Wraps a WinForms TreeView for persons: it selects a person node when the left button is released
 * over that node's image or label, and reports a dragged person node through OnObjectDrag.
 */
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.navigation.infos;

namespace com.mivenia.family.service.navigation;

public class PersonTreeView : ObjectTreeView<IPerson>
{
    public PersonTreeView(TreeView treeView)
        : base(treeView)
    {
        // Selecting on release, not on press, lets a press start dragging a person without opening
        // that person first, so the drop goes to the person shown.
        treeView.MouseUp += TreeView_MouseUp;
        treeView.ItemDrag += TreeView_ItemDrag;
    }

    private void TreeView_MouseUp(object sender, MouseEventArgs e)
    {
        // Only left-button releases select a node.
        if (e.Button != MouseButtons.Left)
        {
            return;
        }
        TreeView treeView = (TreeView)sender;
        TreeViewHitTestInfo treeViewInfo = treeView.HitTest(e.Location);
        if (treeViewInfo.Node == null)
        {
            return;
        }
        if (!(treeViewInfo.Node.Tag is PersonNodeInfo))
        {
            return;
        }
        // Clicks on the indent, the plus/minus button or the empty space to the right of a node
        // are ignored; only the image or the label counts.
        if ((treeViewInfo.Location & (TreeViewHitTestLocations.Image | TreeViewHitTestLocations.Label)) == 0)
        {
            return;
        }
        treeView.SelectedNode = treeViewInfo.Node;
    }

    private void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
    {
        // Items without a PersonNodeInfo tag, such as section nodes, give a null person, and no
        // drag is reported for them.
        PersonNodeInfo personNodeInfo = ((TreeNode)e.Item).Tag as PersonNodeInfo;
        IPerson person = (personNodeInfo != null) ? personNodeInfo.Person : null;
        if (person != null)
        {
            OnObjectDrag(person);
        }
    }
}
