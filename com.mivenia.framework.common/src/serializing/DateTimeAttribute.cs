/*
 * Wraps a nullable DateTime as attribute text. The constructor stores it as invariant-culture
 * text, empty for null, and reads of Value keep returning that text. Setting Value parses
 * invariantly and passes the result to the callback, mapping null or empty text to null. The
 * attribute can be skipped only when it is optional and the value is null.
 */
using System;
using System.Globalization;

namespace com.mivenia.framework.common.serializing
{
    public class DateTimeAttribute : IAttribute
    {
        private readonly Action<DateTime?> _setValue;
        private readonly string _value;

        public DateTimeAttribute(string name, bool isOptional, DateTime? value, Action<DateTime?> setValue)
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
                _setValue(string.IsNullOrEmpty(value) ? (DateTime?)null : DateTime.Parse(value, CultureInfo.InvariantCulture));
            }
        }
    }
}
