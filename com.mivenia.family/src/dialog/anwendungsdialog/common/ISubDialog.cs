using System.Windows.Forms;
using com.mivenia.framework.gui.dialog.bausteine;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	/// <summary>
	/// A list of sub entries (events, addresses) with a grid and a details tab, paged by SubDialog.
	/// </summary>
	internal interface ISubDialog
	{
		int CurrentIndex { get; set; }
		CheckDirtyDetails Views { get; }
		TabPage Details { get; }
		DataGridView GridView { get; }
		CheckDirtyDialog Dialog { get; }
		int ItemCount { get; }
		string MainTypeName { get; }
		string SubTypeName { get; }
		void BindToSubEntity();
	}
}
