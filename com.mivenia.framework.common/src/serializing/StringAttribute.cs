/*
 * Exposes a string as a named attribute: the stored text is what gets written, and text read back
 * goes unchanged to the setter.
 */
namespace com.mivenia.framework.common.serializing
{
    using System;

    public class StringAttribute : IAttribute
    {
        #region IAttribute Members

        public string Name { get; private set; }

        public bool CanBeSkipped { get; private set; }

        #endregion

        public StringAttribute(string name, bool isOptional, string value, Action<string> setValue)
        {
            Name = name;
            // An optional attribute is left out when its value is null or empty.
            CanBeSkipped = isOptional && string.IsNullOrEmpty(value);
            _value = value;
            _setValue = setValue;
        }

        #region IAttribute Members

        public string Value
        {
            get { return _value; }

            set { _setValue(value); }
        }

        #endregion

        private readonly string _value;
        private readonly Action<string> _setValue;
    }
}
