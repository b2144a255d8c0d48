/*
 * Turns picture-dialog commands and clicks into changes on a shared picture-change state, using an
 * image provider for the available photos. Each command delegates the actual change (add, rotate,
 * crop, navigate, remove, reorder) to the state. Several commands first check for a loadable
 * current picture and otherwise show an error through the message service. An editor without a
 * state acts as a null object, which IsNull detects and the guarded members treat as having no
 * picture. Subclasses supply the icons and insert text, and ConfigureContextMenu hands the
 * instance to a menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.lightbox;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service.interfaces;
using Rotation = com.mivenia.Family.Enumerations.Rotation;

namespace com.mivenia.family.dialog.anwendungsdialog.picture
{
	
	public abstract partial class PictureEditor
	{
		private readonly PictureChangeState mState;
		private readonly IImageProvider mProvider;
		private readonly IMessageService mMessageService;
		private readonly IResourceManager mResourceManager;

		protected PictureEditor(PictureChangeState state, IImageProvider provider, 
								IMessageService messageService, IResourceManager ressourceManager)
		{
			using (LogManager.GetTracer(sLog))
			{
				mState = state;
				mProvider = provider;
				mMessageService = messageService;
				mResourceManager = ressourceManager;
			}
		}

		public static PictureEditor NullEditor()
		{
			using (LogManager.GetTracer(sLog))
			{
				return new NullPictureEditor();
			}
		}

		/// <summary>
		/// A null state marks the null editor; the properties below test it too.
		/// </summary>
		public bool IsNull()
		{
			return mState == null;
		}

		/// <summary>
		/// With no state the picture counts as full frame, so no crop is reported.
		/// </summary>
		public bool IsFullFrame => mState == null || mState.IsFullFrame;

		public bool ProviderIsNotNull => mProvider != null && mProvider.IsNotNull;

		/// <summary>
		/// Falls back to an empty array so callers can enumerate without a null check.
		/// </summary>
		public IEnumerable<string> PhotoPathes => mProvider == null ? new string[0] : mProvider.PhotoPathes;

		public bool HasNextImage => mState != null && mState.HasNextImage;

		public bool HasPrevImage => mState != null && mState.HasPreviousImage;


		public void AddPicture(string fileName, bool deleteAfterUsage)
		{
			if (IsNull()) return;
			mState.AddPicture(fileName, deleteAfterUsage);
		}

		public void SelectNewImage(Func<IImageProvider, IMessageService, ILookupImages> lookup)
		{
			using (LogManager.GetTracer(sLog))
			{
				if (IsNull()) return;
				// The lookup is wrapped in a lambda, so it is built only when SelectImage invokes
				// it.
				var selectImage = new SelectImage(mMessageService, () => lookup(mProvider, mMessageService));
				var pathName = selectImage.Select();
				// An empty selection does nothing, and a file that fails CheckImage is reported
				// rather than added.
				if (!String.IsNullOrEmpty(pathName))
				{
					if (!PictureLoader.CheckImage(new PictureOrigin {FileName = pathName}))
					{
						mMessageService.ShowErrorBoxPlain(LS(SID.P_Format), String.Format(LS(SID.N_PathNotFound), pathName));
					}
					else
					{
						mState.AddPicture(pathName, false);
					}
				}
			}
		}

		public bool OnImageMouseClick(MouseEventArgs e)
		{
			using (LogManager.GetTracer(sLog))
			{
				if (IsNull()) return false;
				// Only left clicks count. The magnifier is tried first, and navigation only runs
				// if the magnifier did not handle the click, because || short-circuits. A true
				// result tells the caller the click was consumed.
				if (e.Button != MouseButtons.Left) return false;
				if (ImageHelper.Magnify(e, mProvider, mState)||
					ImageHelper.Navigate(e,mState)){ return true; }
				return false;
			}
		}

		public void RotateImageRight(string caption)
		{
			using (LogManager.GetTracer(sLog))
			{
				// A false result from RotatePicture is reported with the no-picture message.
				if (!mState.RotatePicture(Rotation.ToTheRight))
				{
					mMessageService.ShowErrorBox(caption, SID.N_NoPicture);
				}
			}
		}

		public void RotateImageLeft(string caption)
		{
			using (LogManager.GetTracer(sLog))
			{
				if (!mState.RotatePicture(Rotation.ToTheLeft))
				{
					mMessageService.ShowErrorBox(caption, SID.N_NoPicture);
				}
			}
		}

		public void ImageCutToSize(string caption)
		{
			using (LogManager.GetTracer(sLog))
			{
				// The null editor yields no original, so the crop is silently skipped.
				var pictureOriginal = IsNull() ? null : mState.PictureOrigin();
				if (pictureOriginal == null) return;
				// CutToFrame gets the error callback; a null result leaves the state's frame
				// untouched.
				var cuttedFrame = ImageHelper.CutToFrame(pictureOriginal,
					() => mMessageService.ShowErrorBox(caption, SID.N_NoPicture), mResourceManager);
				if (cuttedFrame == null)
				{
					return;
				}
				mState.CutToFramePicture(cuttedFrame);
			}
		}

		public void ImageRemoveCut(string caption)
		{
			using (LogManager.GetTracer(sLog))
			{
				var pictureOriginal = IsNull() ? null : mState.PictureOrigin();
				if (pictureOriginal == null || !PictureLoader.CheckImage(pictureOriginal))
				{
					mMessageService.ShowErrorBox(caption, SID.N_NoPicture);
					return;
				}
				// Resetting to RelativeFrame.Full drops the crop but keeps the picture.
				mState.CutToFramePicture(RelativeFrame.Full);
			}
		}

		public void ImageZoom(string caption)
		{
			using (LogManager.GetTracer(sLog))
			{
				var pictureOriginal = IsNull() ? null : mState.PictureOrigin();
				if (pictureOriginal == null || !PictureLoader.CheckImage(pictureOriginal))
				{
					mMessageService.ShowErrorBox(caption, SID.N_NoPicture);
					return;
				}
				// The dialog is shown modally and disposed when ShowDialog returns.
				using (var d = new DlgDisplayItemImage(mState, mProvider.ImageTitle)) d.ShowDialog();
			}
		}

		public void GotoImage(string caption, bool previous)
		{
			using (LogManager.GetTracer(sLog))
			{
				var pictureOriginal = IsNull() ? null : mState.PictureOrigin();
				// Navigation happens only with a loadable current picture and a neighbour in the
				// requested direction; otherwise the call does nothing.
				if (pictureOriginal != null && PictureLoader.CheckImage(pictureOriginal))
					if (previous && mState.HasPreviousImage || !previous && mState.HasNextImage)
						mState.Navigate(previous);
			}
		}

		public void ShowLightBox(IPictureService pictureService)
		{
			using (LogManager.GetTracer(sLog))
			{
				var dictionary = LocatorsByFileName(pictureService);
				// The light box sees only file names. The dictionary maps the chosen name back to
				// its stored locator, which ToLocator then makes current.
				var fileName = DlgLightBox.SelectSingleImage(dictionary.Keys.ToArray());
				if (!string.IsNullOrEmpty(fileName)
					&& dictionary.TryGetValue(fileName, out var origin))
				{
					mState.ToLocator(origin);
				}
			}
		}

		/// <summary>
		/// Keys are the looked-up file names, which the light box displays, and values are the
		/// stored locators. If two locators resolve to the same file name, the first one is kept.
		/// </summary>
		private Dictionary<string, string> LocatorsByFileName(IPictureService pictureService)
		{
			// Example: locators A and B that both look up x.jpg become the single entry x.jpg → A.
			return mProvider.PhotoPathes.GroupBy(l => pictureService.LookupImage(l).FileName).ToDictionary(g => g.Key, g => g.First());
		}

		public void DeleteWithLightBox(IPictureService pictureService)
		{
			using (LogManager.GetTracer(sLog))
			{
				var dictionary = LocatorsByFileName(pictureService);
				var list = DlgLightBox.SelectManyImages(dictionary.Keys.ToArray(), SID.C_Selection,
					SID.G_DeleteFile, SID.A_DeleteFromDB);
				foreach (var fileName in list)
				{
					if (!string.IsNullOrEmpty(fileName)
						&& dictionary.TryGetValue(fileName, out var origin))
					{
						// Moving to the locator first makes the following RemovePicture hit the
						// selected picture. RemovePicture still runs for each selected name, even
						// when the lookup fails.
						mState.ToLocator(origin);
					}
					mState.RemovePicture();
				}
			}
		}

		public void ImageRemove()
		{
			using (LogManager.GetTracer(sLog))
			{
				mState.RemovePicture();
			}
		}

		public void BringToFront()
		{
			using (LogManager.GetTracer(sLog))
			{
				mState.BringToFront();
			}
		}

		public void BringToBack()
		{
			using (LogManager.GetTracer(sLog))
			{
				mState.BringToBack();
			}
		}

		/// <summary>
		/// As a static field, this is initialised before any instance exists, so the constructor's
		/// tracer can use it.
		/// </summary>
		private static readonly ILog sLog = LogManager.GetLogger(typeof(PictureEditor));

		/// <summary>
		/// The icons and insert text come from the concrete subclass.
		/// </summary>
		public abstract System.Drawing.Image RotateLeftIcon { get; }

		public abstract System.Drawing.Image RotateRightIcon { get; }

		public abstract System.Drawing.Image CutToSizeIcon { get; }

		public abstract System.Drawing.Image RemoveIcon { get; }
		
		public abstract System.Drawing.Image InsertIcon { get; }

		public abstract string InsertText { get; }

		public void ConfigureContextMenu(PictureContextMenu menu, IResourceManager resourceManager)
		{
			// The menu reads the icons, text and commands from this editor.
			menu.Configure(this, resourceManager);
		}

	}
}
