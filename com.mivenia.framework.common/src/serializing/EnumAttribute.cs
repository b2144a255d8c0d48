/*
 * Exposes a value as its ToString text. Setting Value parses the text back with Enum.Parse, which
 * is case-sensitive and accepts names or numeric text, then calls the setter. The attribute is
 * never skippable. A T that is not an enum makes Enum.Parse throw.
 */
using System;

namespace com.mivenia.framework.common.serializing
{
    public class EnumAttribute<T> : IAttribute where T : IConvertible
    {
        private readonly Action<T> _setValue;
        private readonly string _value;

        public EnumAttribute(string name, T value, Action<T> setValue)
        {
            Name = name;
            _value = value.ToString();
            _setValue = setValue;
        }

        public string Name { get; private set; }

        public bool CanBeSkipped
        {
            get { return false; }
        }

        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _setValue((T)Enum.Parse(typeof(T), value));
            }
        }
    }
}
