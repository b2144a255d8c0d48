/*
 * Writes a list of strings as one "String" child per entry. On reading, it passes each child's
 * value to addValue instead of filling the list itself.
 */
namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Collections.Generic;

    public class SerializableStringList : ISerializable
    {
        #region ISerializable Members

        public string NodeName { get; private set; }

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
            get { yield break; }
        }

        public IEnumerable<ISerializable> Nodes
        {
            get
            {
                foreach (var s in _value) yield return new SerializableString(s, i => _addValue(i));
            }
        }

        public ISerializable CreateFor(string nodeName)
        {
            // The child's name is not checked. Each child gets a fresh empty wrapper whose value
            // is handed to addValue once its "value" attribute is read, so a child without that
            // attribute adds nothing.
            return new SerializableString("", i => _addValue(i));
        }

        public Action<ISerializable> DeRefAction
        {
            get { return null; }
        }

        public void AfterLoad()
        {
        }

        #endregion
        /// <summary>
        /// The list is only read when writing; reading never touches it directly.
        /// </summary>
        public SerializableStringList(string name, List<string> value, Action<string> addValue)
        {
            NodeName = name;
            _value = value;
            _addValue = addValue;
        }

        private readonly List<string> _value;
        private readonly Action<string> _addValue;
    }
}
