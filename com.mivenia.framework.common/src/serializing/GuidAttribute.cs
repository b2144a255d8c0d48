/*
 * Stores a Guid as its ToString text, and reads of Value return that text. Setting Value parses
 * with new Guid and turns null or empty text into Guid.Empty. Guid.Empty stands for no value, so
 * an optional attribute holding it can be skipped.
 */
using System;

namespace com.mivenia.framework.common.serializing
{
    public class GuidAttribute : IAttribute
    {
        private readonly Action<Guid> _setValue;
        private readonly string _value;

        public GuidAttribute(string name, bool isOptional, Guid value, Action<Guid> setValue)
        {
            Name = name;
            CanBeSkipped = isOptional && (value == Guid.Empty);
            _value = value.ToString();
            _setValue = setValue;
        }

        public string Name { get; private set; }

        public bool CanBeSkipped { get; private set; }

        public string Value
        {
            get { return _value; }
            set
            {
                _setValue(string.IsNullOrEmpty(value) ? Guid.Empty : new Guid(value));
            }
        }
    }
}
