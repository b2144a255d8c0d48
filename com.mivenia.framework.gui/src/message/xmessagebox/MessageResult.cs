using System.ComponentModel;

namespace com.mivenia.framework.gui.message.xmessagebox
{
    /// <summary>
    /// Message Result to indicate the button pressed
    /// </summary>
    [TypeConverter(typeof(MessageResultTypeConverter))]
    public enum MessageResult
    {
        /// <summary>
        /// The order matches ButtonText, so both enums share the same underlying values; change
        /// them together.
        /// </summary>
        Ok,
        Cancel,
        Yes,
        No,
        Abort,
        Retry,
        Ignore,
    }
}
