/*
 * Button captions for a message box, with the same members in the same order as MessageResult.
 */
namespace com.mivenia.framework.gui.message.xmessagebox
{
    public enum ButtonText
    {
        Ok,
        Cancel,
        Yes,
        No,
        Abort,
        Retry,
        Ignore,
    }
}
