/*
 * Declares the handler type that receives a dialog once it is chosen.
 */
using com.mivenia.framework.gui.dialog;

namespace com.mivenia.family.dialog.anwendungsdialog.navigation
{
	public delegate void DialogSelectedEvent(DialogBase dlg);
}
