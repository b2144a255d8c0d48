/*
 * Lets the user pick a picture from the file system or from the picture database. The database is
 * offered, through a yes/no/cancel question, only when the application is connected and the lookup
 * reports relevance and any images. Select returns a file path or a database origin, or an empty
 * string when the user cancels at any step. The lookup object is created by the supplied factory
 * on first use.
 */
using System;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service.interfaces;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	public class SelectImage
	{
		private readonly IMessageService messages;
		private readonly Func<ILookupImages> getLookupImages;
		private ILookupImages lookupImages;
		/// <summary>
		/// Because this field is static, the resource manager fetched by the latest instance built
		/// outside the designer is shared by all instances. In the designer it is left unchanged.
		/// </summary>
		protected static IResourceManager resourceManager;

		protected static bool IsRunningInDesigner => DesignerEnvironment.IsRunningInDesigner;

		public SelectImage(IMessageService messageService, Func<ILookupImages> getLookupImages)
		{
			if (IsRunningInDesigner)
			{
				this.messages = messageService;
				this.getLookupImages = getLookupImages;
				return;
			}
			resourceManager = Application.Instanz.GetRootService<IResourceManager>();
			this.messages = messageService;
			this.getLookupImages = getLookupImages;
		}

		private bool MiveniaDatabaseAsImageSource()
		{
			bool miveniaDatabaseAccessable = ((DallaNorApplication)Application.Instanz).IsDbConnected;
			// The && short-circuits, so the lookup is created only when the database is connected.
			return miveniaDatabaseAccessable && LookupImages.Relevance() && LookupImages.Any();
		}

		public string Select()
		{
			ImageSource imageSource = ImageSource.FromFileSystem;
			if (MiveniaDatabaseAsImageSource())
			{
				MessageResult userWish = messages.ShowCancelQuestionBox(
					"L_Picture_db",
					"M_No_more_question",
					"B_OK_1");
				if (userWish == MessageResult.Yes)
				{
					imageSource = ImageSource.FromMiveniaDatabase;
				}
				else if (userWish == MessageResult.No)
				{
					imageSource = ImageSource.FromFileSystem;
				}
				else
				{
					// Any answer other than Yes or No aborts the whole selection with an empty
					// string.
					return string.Empty;
				}
			}

			switch (imageSource)
			{
			case ImageSource.FromFileSystem:
				using (var fileSelectionDialog = new System.Windows.Forms.OpenFileDialog
                {
				    Filter = resourceManager.GetLabel("L_Pictures")+"( *.jpg ; *.png ; * .bmp ; *.gif )|*.jpg;*.png;*.bmp;*.gif",
					Title = resourceManager.GetLabel("L_Picture_file")
				})
				{
					if (fileSelectionDialog.ShowDialog() == DialogResult.OK)
					{
                        return fileSelectionDialog.FileName;
					}
				}
				return string.Empty;
			case ImageSource.FromMiveniaDatabase:
				string miveniaDatabaseOrigin = LookupImages.SelectImage();
				if (!string.IsNullOrEmpty(miveniaDatabaseOrigin))
				{
					return miveniaDatabaseOrigin;
				}
				return string.Empty;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}

		private ILookupImages LookupImages
		{
			get { return lookupImages ?? (lookupImages = getLookupImages()); }
		}
	}
}
