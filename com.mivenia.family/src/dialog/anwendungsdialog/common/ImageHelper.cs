/*
 * Drag-and-drop, picture-dialog and mouse-hit helpers for picture fields. AcceptImages and
 * DroppedImageFile apply the same rule: exactly one dropped file whose extension matches the JPEG,
 * PNG, BMP or GIF constants, ignoring case. AcceptImages uses it to set the Copy effect while
 * dragging, and DroppedImageFile uses it to return the path on drop. CutToFrame opens the
 * cut-to-size dialog for a picture origin. Magnify and Navigate report whether a click hit the
 * magnifier or an arrow and act on it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dialog.anwendungsdialog.tools;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	public static class ImageHelper
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(ImageHelper));

		public static void AcceptImages(this DragEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (!e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					return;
				}
				string[] sourceFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
				// Several files or none leave Effect as it was, so the drop is not switched to
				// Copy.
				if (sourceFiles.Length != 1)
				{
					return;
				}
				string pictureFile = Path.GetExtension(sourceFiles[0]);
				if (!string.IsNullOrEmpty(pictureFile))
				{
					if (pictureFile.Equals(Constants.JPEG, StringComparison.OrdinalIgnoreCase) ||
						pictureFile.Equals(Constants.PNG, StringComparison.OrdinalIgnoreCase) ||
						pictureFile.Equals(Constants.BMP, StringComparison.OrdinalIgnoreCase) ||
						pictureFile.Equals(Constants.GIF, StringComparison.OrdinalIgnoreCase))
					{
						e.Effect = DragDropEffects.Copy;
					}
				}
			}
		}

		public static string DroppedImageFile(this DragEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				string[] sourceFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
				if (sourceFiles.Length != 1)
				{
					// A rejected drop gives an empty string, not null; for example, two dropped
					// files return string.Empty.
					return string.Empty;
				}
				string pictureFile = Path.GetExtension(sourceFiles[0]);
				if (string.IsNullOrEmpty(pictureFile))
				{
					return string.Empty;
				}
				if (!(pictureFile.Equals(Constants.JPEG, StringComparison.OrdinalIgnoreCase) ||
					  pictureFile.Equals(Constants.PNG, StringComparison.OrdinalIgnoreCase) ||
					  pictureFile.Equals(Constants.BMP, StringComparison.OrdinalIgnoreCase) ||
					  pictureFile.Equals(Constants.GIF, StringComparison.OrdinalIgnoreCase)))
				{
					return string.Empty;
				}
				return sourceFiles[0];
			}
		}

		public static IRelativeFrame CutToFrame(this PictureOrigin origin, Action fileNotFoundMessage, IResourceManager ressourceManager)
		{
			// A missing origin or a failed image check calls the supplied message action and
			// returns null, the same result as a cancelled dialog.
			if (origin == null || !PictureLoader.CheckImage(origin))
			{
				fileNotFoundMessage ();
				return null;
			}

			using (var dialog = new DlgCutToSize(origin.FileName, ressourceManager) { Frame = origin.Frame })
			{
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					var frame = dialog.Frame;
					// An OK with an invalid frame also returns null, so callers receive only valid
					// frames.
					return frame.Valid ? frame : null;
				}
				return null;
			}
		}

		public static bool Magnify(this MouseEventArgs e, IImageProvider provider, PictureChangeState state)
		{
			if (!state.HitsMagnifier(e.Location))
			{
				return false;
			}
			PictureOrigin origin = state.PictureOrigin();
			if (origin == null || !PictureLoader.CheckImage(origin))
			{
				// A magnifier hit with no loadable picture still returns true, so the click counts
				// as handled without opening a dialog.
				return true;
			}
			using (var dlg = new DlgDisplayItemImage(state, provider.ImageTitle))
			{
				dlg.ShowDialog();
			}
			return true;
		}

		public static bool Navigate(this MouseEventArgs e, PictureChangeState state)
		{
			if (!state.HitsArrow(e.Location, out bool toPrevious))
			{
				return false;
			}
			state.Navigate(toPrevious);
			return true;
		}

		public static string PhotoPath(this IImageProvider provider, int imageIndex)
		{
			string[] pictures = provider.PhotoPathes.ToArray();
			// An index at or past the end, such as 3 with three paths, yields an empty string.
			return imageIndex < pictures.Length ? pictures[imageIndex] : string.Empty;
		}
	}
}
