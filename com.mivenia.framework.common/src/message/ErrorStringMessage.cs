namespace com.mivenia.framework.common.message
{
    /// <summary>
    /// Error message with explicit text. The message argument becomes FormattedMessage.
    /// </summary>
    public class ErrorStringMessage : Message
    {
        public ErrorStringMessage(string messageCode, string message)
            : this(messageCode, message, new string[0])
        {
        }

        public ErrorStringMessage(string messageCode, string message, params string[] values)
            : base(messageCode, message, MessageCategory.Error, values) { }
    }
}
