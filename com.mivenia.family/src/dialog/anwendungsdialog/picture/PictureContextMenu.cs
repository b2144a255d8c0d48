/*
 * Wraps the thirteen menu items of the picture context menu and, on each Configure call, sets
 * their icons, labels and enabled states from the state of a PictureEditor. Nearly every action is
 * tied to how many photo paths the editor holds, while add, reorder, navigation and remove-cut
 * follow their own editor flags.
 */
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.picture
{
	public class PictureContextMenu
	{
		private readonly ToolStripMenuItem rotateLeftItem;

		private readonly ToolStripMenuItem rotateRightItem;

		private readonly ToolStripMenuItem cutToSizeItem;

		private readonly ToolStripMenuItem removeCutItem;

		private readonly ToolStripMenuItem removeItem;

		private readonly ToolStripMenuItem addItem;

		private readonly ToolStripMenuItem bringToFrontItem;

		private readonly ToolStripMenuItem bringToBackItem;

		private readonly ToolStripMenuItem zoomInItem;

		private readonly ToolStripMenuItem moveNextItem;

		private readonly ToolStripMenuItem movePrevItem;

		private readonly ToolStripMenuItem lightBoxItem;

		private readonly ToolStripMenuItem lightBoxRemoveManyItem;

		public PictureContextMenu(ToolStripMenuItem rotateLeft, ToolStripMenuItem rotateRight, ToolStripMenuItem cutToSize, ToolStripMenuItem removeCut, ToolStripMenuItem remove, ToolStripMenuItem add,
			ToolStripMenuItem bringToFront, ToolStripMenuItem bringToBack, ToolStripMenuItem zoomIn, ToolStripMenuItem moveNext, ToolStripMenuItem movePrev, ToolStripMenuItem lightBox, ToolStripMenuItem lightBoxRemoveMany)
		{
			rotateLeftItem = rotateLeft;
			rotateRightItem = rotateRight;
			cutToSizeItem = cutToSize;
			removeCutItem = removeCut;
			removeItem = remove;
			addItem = add;
			bringToFrontItem = bringToFront;
			bringToBackItem = bringToBack;
			zoomInItem = zoomIn;
			moveNextItem = moveNext;
			movePrevItem = movePrev;
			lightBoxItem = lightBox;
			lightBoxRemoveManyItem = lightBoxRemoveMany;
		}

		public void Configure(PictureEditor editor, IResourceManager resourceManager)
		{
			// Rotate, cut, remove and zoom need at least one photo path.
			var count = editor.PhotoPathes.Count();

			rotateLeftItem.Image = editor.RotateLeftIcon;
			rotateLeftItem.Enabled = count > 0;
			rotateRightItem.Image = editor.RotateRightIcon;
			rotateRightItem.Enabled = count > 0;
			cutToSizeItem.Image = editor.CutToSizeIcon;
			cutToSizeItem.Enabled = count > 0;
			// Enabled only when the current picture is cropped to a partial frame; with no picture
			// IsFullFrame is true, so this item stays disabled.
			removeCutItem.Enabled = !editor.IsFullFrame;
			removeItem.Image = editor.RemoveIcon;
			removeItem.Enabled = count > 0;
			addItem.Image = editor.InsertIcon;
			addItem.Text = resourceManager.GetLabel(editor.InsertText);
			// Adding depends only on whether a provider is set, not on how many pictures there
			// are.
			addItem.Enabled = editor.ProviderIsNotNull;
			bringToFrontItem.Text = resourceManager.GetLabel("PictureContextMenu.bringToFront");
			// Moving to the front makes sense only when the current picture is not already first,
			// which is the condition for a previous image; moving to the back likewise needs a
			// next image.
			bringToFrontItem.Enabled = editor.HasPrevImage;
			bringToBackItem.Text = resourceManager.GetLabel("PictureContextMenu.bringToBack");
			bringToBackItem.Enabled = editor.HasNextImage;
			zoomInItem.Enabled = count > 0;
			moveNextItem.Enabled = editor.HasNextImage;
			movePrevItem.Enabled = editor.HasPrevImage;

			// The light box actions need more than two pictures, so three is the smallest count
			// that enables them.
			lightBoxItem.Enabled = count > 2;
			lightBoxRemoveManyItem.Enabled = count > 2;
		}
	}
}
