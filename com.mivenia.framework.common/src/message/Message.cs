/*
 * Holds a category, a code, optional values and free formatted text, and ToString returns that
 * text. Subclasses use the protected constructor, which fixes the category and leaves the text
 * empty, while the public constructors set the text directly. Equality and hashing look only at
 * code and category, and Filter selects the messages of one category from a list.
 */
using System.Collections;
using System.Collections.Generic;

namespace com.mivenia.framework.common.message
{
    public class Message
    {
        private readonly MessageCategory _category;
        private readonly string _messageCode;
        private readonly string[] _values;
        /// <summary>
        /// Set only by the public constructors or the setter, so ToString gives empty text for a
        /// message built from a code alone.
        /// </summary>
        private string _formattedMessage = string.Empty;

        /// <summary>
        /// The only constructor that replaces a null values array with an empty one; the public
        /// ones store values as given, so Values can be null.
        /// </summary>
        protected Message(MessageCategory category, string messageCode, params string[] values)
        {
            _messageCode = messageCode;
            _values = values ?? new string[0];
            _category = category;
        }

        public Message(string messageCode, string message, MessageCategory category, params string[] values)
        {
            _values = values;
            _category = category;
            _messageCode = messageCode;
            FormattedMessage = message;
        }

        public Message(string message)
        {
            _values = null;
            _category = MessageCategory.Info;
            _messageCode = null;
            FormattedMessage = message;
        }

        public Message(string message, MessageCategory cat, string code, params string[] values)
        {
            _values = values;
            _category = cat;
            _messageCode = code;
            FormattedMessage = message;
        }

        public MessageCategory Category
        {
            get { return _category; }
        }

        public string MessageCode
        {
            get { return _messageCode; }
        }

        public string[] Values
        {
            get { return _values; }
        }

        public string FormattedMessage
        {
            get { return _formattedMessage; }
            set { _formattedMessage = value; }
        }

        /// <summary>
        /// Lazy: the list is walked, and each element cast to Message, only as the result is
        /// enumerated.
        /// </summary>
        public static IEnumerable<Message> Filter(MessageCategory category, IList messages)
        {
            foreach(Message message in messages)
            {
                if (message.Match(category))
                    yield return message;
            }
        }

        public bool Match(MessageCategory category)
        {
            return _category.Equals(category);
        }

        public override string ToString()
        {
            return FormattedMessage;
        }

        /// <summary>
        /// Values and text are ignored: ErrorMessage("X", "a") equals ErrorMessage("X", "b"), while
        /// an InfoMessage with code "X" does not.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            var other = (Message)obj;
            return string.Equals(_messageCode, other._messageCode) && _category.Equals(other._category);
        }

        public override int GetHashCode()
        {
            return _messageCode == null ? 0 : _messageCode.GetHashCode();
        }
    }
}
