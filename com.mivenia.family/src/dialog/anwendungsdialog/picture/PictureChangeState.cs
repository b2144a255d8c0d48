/*
 * Keeps the pictures of one image provider as a single comma-separated string of locators in
 * modelContent and shows one of them at a time in a PictureBox. Each edit splits that string into
 * a list, changes it, joins it again, passes it to SetContent and then raises ImageChange. The
 * protected overrides are where modelContent is written and pushed to the provider, and where the
 * current entry is drawn or replaced by a silhouette. initialContent and undoneContent give one
 * level of undo and redo. DisplayCurrentContent reads imageProvider.Silhouette, so SetProvider has
 * to run before anything is displayed.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.framework.states.custom;
using System;
using com.mivenia.family.businessobjects.common;

namespace com.mivenia.family.dialog.anwendungsdialog.picture
{
	/// <summary>
	/// Cover for picture editors
	/// </summary>
	public class PictureChangeState :
		   CustomChangeState<string>
	{
		/// <summary>
		/// The box that shows the current picture; its Paint event draws the overlays and its
		/// context menu items are enabled or disabled after each load.
		/// </summary>
		private readonly PictureBox pictureControl;

		private readonly PictureDecorator decorator;

		private readonly IPictureService service;

		private IImageProvider imageProvider;

		/// <summary>
		/// Zero-based position in the split modelContent; PictureOrigin treats a position past the
		/// end as no picture.
		/// </summary>
		private int currentIndex;

		/// <summary>
		/// Saved baseline that CompareToInitial compares against and UndoContent returns to.
		/// </summary>
		private string initialContent;

		private string modelContent;

		/// <summary>
		/// Content captured by UndoContent so that RedoContent can put it back.
		/// </summary>
		private string undoneContent;

		/// <summary>
		/// Raised with the provider after every successful list edit.
		/// </summary>
		public event Action<IImageProvider> ImageChange;

		private void OnImageChange()
		{
			if (null != ImageChange) ImageChange.Invoke(imageProvider);
		}

		public PictureChangeState(PictureBox pictureBox, IPictureService pictureService, bool extendedStyle)
		{
			Name = pictureBox.Name;
			pictureControl = pictureBox;
			decorator = new PictureDecorator(pictureBox, extendedStyle);
			// Removing before adding keeps a single subscription if the same box is wrapped again;
			// removing a handler that was never added does nothing.
			pictureControl.Paint -= new PaintEventHandler(PictureControl_Paint);
			pictureControl.Paint += new PaintEventHandler(PictureControl_Paint);
			service = pictureService;
		}

		public bool HasNextImage
		{
			get
			{
				// For "a,b,c" the count is 3, so a next image exists while the index is 0 or 1.
				int count = CommaSeparated.SplitFromString(modelContent).ToList().Count;
				return currentIndex < count - 1;
			}
		}

		public bool HasPreviousImage
		{
			get
			{
				return currentIndex > 0;
			}
		}

		public bool IsFullFrame
		{
			get
			{
				PictureOrigin po = PictureOrigin();
				// No picture, or a picture without a frame, counts as full frame.
				if (null != po && null != po.Frame)
					return po.Frame.IsFull;
				else
					return true;
			}
		}

		public void RefreshImage()
		{
			DisplayCurrentContent();
		}

		/// <summary>
		/// Resets to the first entry and loads the provider's PhotoPathes, joined, with the flag
		/// true, inside a PictureLoader.Lazy(false) scope that the using disposes after SetContent.
		/// </summary>
		public void SetProvider(IImageProvider provider)
		{
			imageProvider = provider;
			currentIndex = 0;
			using (PictureLoader.Lazy(false))
			{
				SetContent(true, JoinPhotoPathes());
			} // using (PictureLoader.Lazy(false))
		}

		public void AddPicture(string fileName, bool deleteAfterUsage)
		{
			// GetLocator reuses the locator of an origin that is already registered. The new entry
			// becomes current: with two pictures it lands at index 2.
			var locator = GetLocator(new PictureOrigin { FileName = fileName }, deleteAfterUsage);
			var stringList = CommaSeparated.SplitFromString(modelContent).ToList();
			stringList.Add(locator);
			currentIndex = stringList.Count - 1;

			SetContent(false, CommaSeparated.JoinFromArray(stringList));
			OnImageChange();
		}

		public void RemovePicture()
		{
			var stringList = CommaSeparated.SplitFromString(modelContent).ToList();
			// With an index past the end the list is joined back unchanged, but SetContent and the
			// event still run.
			if (currentIndex < stringList.Count)
			{
				stringList.RemoveAt(currentIndex);
				// After a removal the first remaining picture is shown.
				currentIndex = 0;
			}

			SetContent(false, CommaSeparated.JoinFromArray(stringList));
			OnImageChange();
		}

		public void BringToFront()
		{
			var stringList = CommaSeparated.SplitFromString(modelContent).ToList();
			if (currentIndex < stringList.Count)
			{
				var locator = stringList[currentIndex];
				stringList.RemoveAt(currentIndex);
				// For [a,b,c] at index 2 the result is [c,a,b], and c stays current at index 0.
				stringList.Insert(0, locator);
				currentIndex = 0;
			}

			SetContent(false, CommaSeparated.JoinFromArray(stringList));
			OnImageChange();
		}

		public void BringToBack()
		{
			var stringList = CommaSeparated.SplitFromString(modelContent).ToList();
			if (currentIndex < stringList.Count)
			{
				var locator = stringList[currentIndex];
				stringList.RemoveAt(currentIndex);
				// For [a,b,c] at index 0 the result is [b,c,a]; the index returns to 0, so b is
				// shown.
				stringList.Add(locator);
				currentIndex = 0;
			}

			SetContent(false, CommaSeparated.JoinFromArray(stringList));
			OnImageChange();
		}

		public bool RotatePicture(Family.Enumerations.Rotation direction)
		{
			// Returns false and leaves the list alone when there is no current picture or
			// PictureLoader.CheckImage rejects it.
			var po = PictureOrigin();
			if (null == po)
				return false;
			if (!PictureLoader.CheckImage(po))
				return false;

			switch (direction)
			{
				// RotationAngle counts quarter turns in 0..3. Adding 3 is one step back modulo 4,
				// e.g. 0 turned left becomes 3.
				case Family.Enumerations.Rotation.ToTheRight: po.RotationAngle = (po.RotationAngle + 1) % 4; break;
				case Family.Enumerations.Rotation.ToTheLeft: po.RotationAngle = (po.RotationAngle + 3) % 4; break;
			}

			// The rotation lives on the origin, so the changed origin gets its own locator, which
			// replaces the current entry.
			var locator = GetLocator(po, false);

			var stringList = CommaSeparated.SplitFromString(modelContent).ToList();
			stringList[currentIndex] = locator;

			SetContent(false, CommaSeparated.JoinFromArray(stringList));
			OnImageChange();
			return true;
		}

		public void CutToFramePicture(IRelativeFrame frame)
		{
			var po = PictureOrigin();
			if (null != po)
			{
				// Same pattern as rotation: the frame is set on the origin and the current entry
				// is replaced by its locator.
				po.Frame = frame;
				var locator = GetLocator(po, false);

				var stringList = CommaSeparated.SplitFromString(modelContent).ToList();
				stringList[currentIndex] = locator;

				SetContent(false, CommaSeparated.JoinFromArray(stringList));
				OnImageChange();
			} // if (null != po)
		}

		public bool HitsMagnifier(Point point) 
		{
			return decorator.HitsMagnifier(point);
		}

		public bool HitsArrow(Point point, out bool left)
		{
			return decorator.HitsArrow(point, out left);
		}

		public void Navigate(bool previous)
		{
			// Moves one step without checking bounds here and redraws.
			var increment = previous ? -1 : 1;
			currentIndex += increment;
			DisplayCurrentContent();
		}

		public void ToLocator(string locator)
		{
			// Needs an exact string match; an unknown locator leaves the index and the display
			// unchanged.
			var index = CommaSeparated.SplitFromString(modelContent).ToList().IndexOf(locator);
			if (index >= 0)
			{
				currentIndex = index;
				DisplayCurrentContent();
			} // if (index >= 0)
		}

		public PictureOrigin PictureOrigin()
		{
			var stringList = CommaSeparated.SplitFromString(modelContent).ToList();
			// An index past the end or an empty entry yields null, which callers read as nothing
			// to show.
			var locator = currentIndex < stringList.Count ? stringList[currentIndex] : null;
			if (string.IsNullOrEmpty(locator))
				return null;
			return service.LookupOrigin(locator);
		}

		protected override void InitializeContent(string content)
		{
			initialContent = content;
		}

		protected override bool CompareToInitial(string content)
		{
			return content == initialContent;
		}

		protected override void SetCurrentContent(string content)
		{
			SetModelContent(content);
		}

		protected override void DisplayCurrentContent()
		{
			// Menu items stay disabled unless the image really loads, so that actions never apply
			// to the silhouette.
			SetEnabled(false);
			var silhouette = imageProvider.Silhouette;
			var origin = PictureOrigin();
			if (null != origin && PictureLoader.CheckImage(origin))
			{
				try
				{
					PictureLoader.LoadImage(service, pictureControl, origin, silhouette);
					SetEnabled(true);
				}
				catch (ArgumentException) // a real NET.Image, but showing it fails => silhouette
				{
					PictureLoader.ShowSilhouette(pictureControl, silhouette);
				}
			}
			else
			{
				PictureLoader.ShowSilhouette(pictureControl, silhouette);
			}
		}

		protected override void SaveContent()
		{
			// The current content becomes the new baseline, so CompareToInitial then reports it as
			// unchanged.
			initialContent = modelContent;
		}

		protected override void UndoContent()
		{
			// Keeps only the latest undone value, so a second undo overwrites what redo would
			// restore.
			undoneContent = modelContent;
			SetModelContent(initialContent);
		}

		protected override void RedoContent()
		{
			SetModelContent(undoneContent);
		}

		public override Control WatchedControl
		{
			get
			{
				return pictureControl;
			}
		}

		private void SetModelContent(string content)
		{
			modelContent = content;
			// Keeps the provider's PhotoPathes in step with the string; before SetProvider only
			// the field is updated.
			if (null != imageProvider)
				imageProvider.PhotoPathes = CommaSeparated.SplitFromString(modelContent).ToArray();
		}

		private void PictureControl_Paint(object sender, PaintEventArgs e)
		{
			// The arrows follow the same rules as HasPreviousImage and HasNextImage. NotifyContent
			// gets the three flags even when the list is empty.
			var count = CommaSeparated.SplitFromString(modelContent).Count();

			if (count > 0)
			{
				decorator.DrawMagnifier(e.Graphics, e.ClipRectangle);
				if (currentIndex > 0)
					decorator.DrawLeftArrow(e.Graphics, e.ClipRectangle);
				if (currentIndex < count - 1)
					decorator.DrawRightArrow(e.Graphics, e.ClipRectangle);
			}

			decorator.NotifyContent(count > 0, currentIndex > 0, currentIndex < count - 1);
		}

		private string GetLocator(PictureOrigin origin, bool deleteAfterUsage)
		{
			// A persistent locator is reused when one exists; otherwise the origin is registered
			// and deleteAfterUsage is passed on.
			var existingLocator = service.LookupPersistentLocator(origin);
			if (null != existingLocator)
				return existingLocator;
			return service.RegisterOrigin(origin, deleteAfterUsage);
		}

		private void SetEnabled(bool enabled)
		{
			// Without a context menu there is nothing to enable or disable.
			if (null != pictureControl.ContextMenuStrip)
			{
				foreach (var item in pictureControl.ContextMenuStrip.Items)
				{
					((ToolStripItem)item).Enabled = enabled;
				}//foreach
			}
		}

		private string JoinPhotoPathes()
		{
			return CommaSeparated.JoinFromArray(imageProvider.PhotoPathes);
		}
	}
}
