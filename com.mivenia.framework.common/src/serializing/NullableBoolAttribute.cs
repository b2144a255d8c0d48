/*
 * Presents a nullable bool as a string attribute: the value is written as "true", "false" or
 * empty, and text read back is turned into a bool? and handed to the setter.
 */
namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Xml;

    public class NullableBoolAttribute : IAttribute
    {
        #region IAttribute Members

        public string Name { get; private set; }

        public bool CanBeSkipped { get; private set; }

        #endregion

        public NullableBoolAttribute(string name, bool isOptional, bool? value, Action<bool?> setValue)
        {
            Name = name;
            // Skipped only when optional and null; false is still written.
            CanBeSkipped = isOptional && !value.HasValue;
            _value = value.HasValue ? value.Value ? "true" : "false" : string.Empty;
            _setValue = setValue;
        }

        #region IAttribute Members

        public string Value
        {
            get { return _value; }

            set { _setValue(string.IsNullOrEmpty(value) ? new bool?() : XmlConvert.ToBoolean(value)); }
        }

        #endregion

        private readonly string _value;
        private readonly Action<bool?> _setValue;
    }
}
