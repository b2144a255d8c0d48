/*
 * Serves images and icons by name, index or severity from a WinForms ImageList. The nested Images
 * class keeps the list and turns the four standard entries ("error", "warning", "info",
 * "question") into icons once, at construction. The standard images and named images are copied
 * into a new Bitmap on each request. GetImage(Severity) maps a severity to one of the standard
 * images and falls back to the question image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.service.Interfaces;

namespace com.mivenia.framework.gui.service
{
	public class ImageService : IImageService, IDialogService, IApplicationService
	{
		private readonly Images _myImages;
       
		public ImageService(ImageList lstIcons)
		{
			_myImages = new Images(lstIcons);
		}

		public Icon ErrorIcon => _myImages.ErrorIcon;
		public Icon WarningIcon => _myImages.WarningIcon;
		public Icon InfoIcon => _myImages.InfoIcon;
		public Icon QuestionIcon => _myImages.QuestionIcon;
		public Image ErrorImage => _myImages.ErrorImage;
		public Image WarningImage => _myImages.WarningImage;
		public Image InfoImage => _myImages.InfoImage;
		public Image QuestionImage => _myImages.QuestionImage;

		/// <summary>
		/// Returns a new Bitmap copy on each call. Returns null if the list is null, if the name is
		/// missing, or if the lookup throws, in which case the error is logged.
		/// </summary>
		public Image GetImage(string itemName)
		{
			return _myImages.GetImage(itemName);
		}

		public Icon GetIcon(string itemName)
		{
			return _myImages.GetIcon(itemName);
		}

		/// <summary>
		/// An index lookup returns the list's own image without copying it. An id outside the
		/// list's range throws from ImageList.
		/// </summary>
		public Image GetImage(int id)
		{
			return _myImages.GetImage(id);
		}

		/// <summary>
		/// Any other value, including one that is not defined in the enum, gets the question image.
		/// </summary>
		public Image GetImage(Severity severity)
		{
			switch (severity)
			{
                case Severity.Info:
					return _myImages.InfoImage;
                case Severity.Warning:
					return _myImages.WarningImage;
				case Severity.Error:
					return _myImages.ErrorImage;
				default:
					return _myImages.QuestionImage;
			}
		}

		private class Images
		{
			private readonly ILog _logger = LogManager.GetLogger(typeof(Images));

			private const string FilenameError = "error";
			private const string FilenameWarning = "warning";
            private const string FilenameInfo = "info";
			private const string FilenameQuestion = "question";

			private readonly ImageList _lstImagesIcons;
			private readonly Icon _errorIcon;
			private readonly Icon _warningIcon;
			private readonly Icon _infoIcon;
			private readonly Icon _questionIcon;
		
			/// <summary>
			/// The four standard icons are built eagerly here, and a missing entry leaves its icon
			/// null. LoadIcon does not check the list for null, so the list must not be null.
			/// </summary>
			public Images(ImageList lstIcons)
            {
				_lstImagesIcons = lstIcons;
				_errorIcon = LoadIcon(FilenameError);
				_warningIcon = LoadIcon(FilenameWarning);
				_infoIcon = LoadIcon(FilenameInfo);
				_questionIcon = LoadIcon(FilenameQuestion);
			}

			public Image GetImage(int id)
			{
				return _lstImagesIcons.Images[id];
			}

			public Image GetImage(string fileName)
			{
				// erzeugt eine Kopie, die im aufrufenden z.b. Toolstrip gelöscht werden kann
                Bitmap retval = null;
                
				// Exceptions from the lookup or from the Bitmap copy are caught and logged, and
				// the method then returns null.
				try
				{
					if (_lstImagesIcons != null)
					{
                        Image img = _lstImagesIcons.Images[fileName];
                    
						if (img != null)
                        {
							retval = new Bitmap(img);
                        }
					}
				}
				catch (Exception ex)
				{
					_logger.Error("Problem beim Zugriff auf das Image " + fileName + " : " + ex.Message);
				}
                return retval;
			}

			public Icon GetIcon(string itemName)
			{
				Image image = _lstImagesIcons.Images[itemName];
				if (image == null)
					return null;
				// GetHicon creates a separate icon handle, so the temporary bitmap copy can be
				// disposed once the icon is made.
				using (Bitmap bmp = new Bitmap(image))
					return ToIcon(bmp);
			}

			public Icon ErrorIcon => _errorIcon;
			/// <summary>
			/// Unlike the cached icons, each read of these image properties builds a fresh copy
			/// through GetImage.
			/// </summary>
			public Image ErrorImage => GetImage(FilenameError);
			public Icon WarningIcon => _warningIcon;
			public Image WarningImage => GetImage(FilenameWarning);
			public Icon InfoIcon => _infoIcon;
			public Image InfoImage => GetImage(FilenameInfo);
			public Icon QuestionIcon => _questionIcon;
			public Image QuestionImage => GetImage(FilenameQuestion);

			private Icon LoadIcon(string fileName)
			{
				Image image = _lstImagesIcons.Images[fileName];

				if (image == null)
					return null;
				return ToIcon(new Bitmap(image));
			}

			private static Icon ToIcon(Bitmap img)
            {
                return Icon.FromHandle(img.GetHicon());
            }
		}
	}
}
