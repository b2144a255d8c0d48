/*
 * Extension methods that read a dragged person object, or the first dropped file path, from
 * drag-and-drop data, returning null when that data is absent.
 */
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	internal static class DragHelper
	{
		public static IPerson GetPerson(this DragEventArgs e)
		{
			return e.Data.GetData(typeof (Person)) as IPerson;
		}

		public static string GetFilename(this DragEventArgs e)
		{
			var fileNames = e.Data.GetData(DataFormats.FileDrop, false) as string[];
			return fileNames != null && fileNames.Length > 0 ? fileNames[0] : null;
		}
	}
}
