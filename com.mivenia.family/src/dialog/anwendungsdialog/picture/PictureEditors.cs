/*
 * Supplies the toolbar icons and insert-text key for each kind of picture editor. It also holds a
 * small part of the shared PictureEditor: its message keys and a label lookup. Person, event and
 * address editors each pass state, image provider, message service and resource manager straight
 * to the base constructor. They differ only in the images and key they return. NullPictureEditor
 * builds the base with all four arguments null and returns no icons.
 */
using System.Drawing;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service.interfaces;
using Resources = com.mivenia.family.Properties.Resources;

namespace com.mivenia.family.dialog.anwendungsdialog.picture
{
	public abstract partial class PictureEditor
	{
		/// <summary>
		/// Resource keys of the editor's messages.
		/// </summary>
		private static class SID
		{
			/// <summary>
			/// These are resource keys for the editor's messages, looked up through LS.
			/// </summary>
			public const string P_Format = "PictureEditor.Format";
			public const string N_PathNotFound = "PictureEditor.PathNotFound";
			public const string N_NoPicture = "PictureEditor.NoPicture";
			public const string C_Selection = "PictureEditor.Selection";
			public const string G_DeleteFile = "PictureEditor.DeleteFile";
			public const string A_DeleteFromDB = "PictureEditor.DeleteFromDB";
		}

		/// <summary>
		/// LS reads the label from the resource manager the editor was built with.
		/// NullPictureEditor hands the base constructor null for it.
		/// </summary>
		private string LS(string id)
		{
			return mResourceManager.GetLabel(id);
		}
	}

	/// <summary>
	/// Editor without state and provider.
	/// </summary>
	internal sealed class NullPictureEditor : PictureEditor
	{
		/// <summary>
		/// All four base arguments are null, so this editor has no state, image provider, message
		/// service or resource manager.
		/// </summary>
		public NullPictureEditor() : base(null, null, null, null)
		{
		}

		public override Image RotateLeftIcon => null;
		public override Image RotateRightIcon => null;
		public override Image CutToSizeIcon => null;
		public override Image RemoveIcon => null;
		public override Image InsertIcon => null;
		/// <summary>
		/// InsertText returns a resource key, not a shown text. Each editor has its own key, so the
		/// insert button can read differently per editor.
		/// </summary>
		public override string InsertText => "PictureEditor.Insert";
	}

	public sealed class PersonPictureEditor : PictureEditor
	{
		public PersonPictureEditor(PictureChangeState state, IImageProvider provider, IMessageService messageService, IResourceManager resourceManager)
			: base(state, provider, messageService, resourceManager)
		{
		}

		/// <summary>
		/// The rotate icons are the same in all three editors. The person editor differs in its
		/// cut, remove and insert images.
		/// </summary>
		public override Image RotateLeftIcon => Resources.rotateleft_16;
		public override Image RotateRightIcon => Resources.rotateright_16;
		public override Image CutToSizeIcon => Resources.Portrait_Beschneiden_16;
		public override Image RemoveIcon => Resources.Portraitbild_Person_Loeschen_16;
		public override Image InsertIcon => Resources.BildPersonEinfuegen_16;
		public override string InsertText => "PictureEditor.InsertPersonPicture";
	}

	public sealed class EventPictureEditor : PictureEditor
	{
		public EventPictureEditor(PictureChangeState state, IImageProvider provider, IMessageService messageService, IResourceManager resourceManager)
			: base(state, provider, messageService, resourceManager)
		{
		}

		public override Image RotateLeftIcon => Resources.rotateleft_16;
		public override Image RotateRightIcon => Resources.rotateright_16;
		public override Image CutToSizeIcon => Resources.Cut_16;
		/// <summary>
		/// The event and address editors share Cut_16 and Delete. They differ only in their insert
		/// icon and InsertText key.
		/// </summary>
		public override Image RemoveIcon => Resources.Delete;
		public override Image InsertIcon => Resources.Portraitbild_Ereignis_einfuegen_16;
		public override string InsertText => "PictureEditor.InsertEventPicture";
	}

	public sealed class AddressPictureEditor : PictureEditor
	{
		public AddressPictureEditor(PictureChangeState state, IImageProvider provider, IMessageService messageService, IResourceManager resourceManager)
			: base(state, provider, messageService, resourceManager)
		{
		}

		public override Image RotateLeftIcon => Resources.rotateleft_16;
		public override Image RotateRightIcon => Resources.rotateright_16;
		public override Image CutToSizeIcon => Resources.Cut_16;
		public override Image RemoveIcon => Resources.Delete;
		public override Image InsertIcon => Resources.Portraitbild_Ort_einfuegen_16;
		public override string InsertText => "PictureEditor.InsertAddressPicture";
	}
}
