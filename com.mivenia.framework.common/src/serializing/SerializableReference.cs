namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A named node holding one object: an object with an id is written inside it as a reference
    /// only. Reading creates the object from the name of the inner node; a reference is resolved
    /// through the given action once the whole tree has loaded.
    /// </summary>
    public class SerializableReference : ISerializable
    {
        public SerializableReference(string nodeName, ISerializable value)
        {
            NodeName = nodeName;
            _value = value;
        }

        public SerializableReference(string nodeName, Func<string, ISerializable> createValue, Action<ISerializable> deRefAction = null)
        {
            NodeName = nodeName;
            _createValue = createValue;
            DeRefAction = deRefAction;
        }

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
                if (_value != null) yield return _value;
            }
        }

        public ISerializable CreateFor(string nodeName)
        {
            return _createValue(nodeName);
        }

        public Action<ISerializable> DeRefAction { get; private set; }

        public void AfterLoad()
        {
        }

        private readonly ISerializable _value;
        private readonly Func<string, ISerializable> _createValue;
    }
}
