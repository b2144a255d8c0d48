/*
 * Info-category message from a code and values; the copying constructor takes only another
 * message's code and values, so its formatted text starts empty.
 */
namespace com.mivenia.framework.common.message
{
    public class InfoMessage : Message
    {
        public InfoMessage(string messageCode) : this(messageCode, null)
        {
        }

        public InfoMessage(string messageCode, params string[] values)
            : base(MessageCategory.Info, messageCode, values) { }

        public InfoMessage(Message message)
            : base(MessageCategory.Info, message.MessageCode, message.Values) { }
    }
}
