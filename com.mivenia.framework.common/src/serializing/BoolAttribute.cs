namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Xml;

    /// <summary>
    /// Binds a bool to an XML attribute as "true" or "false"; an optional one is left out when false.
    /// </summary>
    public class BoolAttribute : IAttribute
    {
        public BoolAttribute(string name, bool isOptional, bool value, Action<bool> setValue)
        {
            Name = name;
            CanBeSkipped = isOptional && !value;
            _value = XmlConvert.ToString(value);
            _setValue = setValue;
        }

        public string Name { get; private set; }

        public bool CanBeSkipped { get; private set; }

        public string Value
        {
            get { return _value; }
            set { _setValue(XmlConvert.ToBoolean(value)); }
        }

        private readonly string _value;
        private readonly Action<bool> _setValue;
    }
}
