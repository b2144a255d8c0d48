/*
 * Holds a nullable int as invariant-culture text, empty for null, and reads keep returning that
 * text. Setting Value passes null for null or empty text. Otherwise it passes the result of
 * int.Parse, which uses the current culture and throws on text that is not a number or is out of
 * range. The attribute can be skipped only when it is optional and null.
 */
using System;
using System.Globalization;

namespace com.mivenia.framework.common.serializing
{
    public class IntAttribute : IAttribute
    {
        private readonly string _value;
        private readonly Action<int?> _setValue;

        public IntAttribute(string name, bool isOptional, int? value, Action<int?> setValue)
        {
            Name = name;
            CanBeSkipped = isOptional && !value.HasValue;
            _value = value.HasValue ? value.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
            _setValue = setValue;
        }

        public string Name { get; private set; }

        public bool CanBeSkipped { get; private set; }

        public string Value
        {
            get { return _value; }
            set
            {
                _setValue(string.IsNullOrEmpty(value) ? (int?)null : int.Parse(value));
            }
        }
    }
}
