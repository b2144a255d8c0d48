/*
 * Wraps one string as a node named "String" with a single "value" attribute. On reading, the
 * attribute text goes to the setter, and no child nodes are accepted.
 */
namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Collections.Generic;

    public class SerializableString : ISerializable
    {
        #region ISerializable Members

        public string NodeName
        {
            get { return "String"; }
        }

        public ObjectVersion Version
        {
            get { return new ObjectVersion("1.0.0"); }
        }

        public Guid Id
        {
            get { return Guid.Empty; }
            set { throw new NotImplementedException(); }
        }

        public bool IsEntityList
        {
            get { return false; }
        }

        public IEnumerable<IAttribute> Attributes
        {
            get
            {
                // Not optional, so the attribute is written even when the string is empty.
                yield return new StringAttribute("value", false, _value, s => _setvalue(s));
            }
        }

        public IEnumerable<ISerializable> Nodes
        {
            get { yield break; }
        }

        public ISerializable CreateFor(string nodeName)
        {
            // Returning null makes XmlSerializer stop reading with an error if a child element
            // appears.
            return null;
        }

        public Action<ISerializable> DeRefAction
        {
            get { return null; }
        }

        public void AfterLoad()
        {
        }

        #endregion

        public SerializableString(string value, Action<string> setvalue)
        {
            _value = value;
            _setvalue = setvalue;
        }

        private readonly string _value;
        private readonly Action<string> _setvalue;
    }
}
