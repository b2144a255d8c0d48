/*
 * Error-category message built from a code and optional values; a null values array becomes an
 * empty one in the base.
 */
namespace com.mivenia.framework.common.message
{
    public class ErrorMessage: Message
    {
        public ErrorMessage(string messageCode) : this(messageCode, null)
        {
        }

        public ErrorMessage(string messageCode, params string[] values)
            : base(MessageCategory.Error, messageCode, values) { }
    }
}
