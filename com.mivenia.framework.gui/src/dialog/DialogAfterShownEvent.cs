/*
 * Parameterless notification signature for after a dialog has been shown.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void DialogAfterShownEvent();
}
