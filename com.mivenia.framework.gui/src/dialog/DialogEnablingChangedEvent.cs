/*
 * Reports that the dialog with the given name was enabled or disabled.
 */
namespace com.mivenia.framework.gui.dialog
{
    public delegate void DialogEnablingChangedEvent( string dialogName, bool bEnabled );
}
