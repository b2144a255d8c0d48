namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Base of the serializable business objects: the node is named after the class, has no id and
    /// no references unless a derived class says so.
    /// </summary>
    public abstract class SerializableObject : ISerializable
    {
        #region ISerializable Members

        public virtual string NodeName
        {
            get { return GetType().Name; }
        }

        public abstract ObjectVersion Version { get; }

        public virtual Guid Id { get; set; }

        public virtual bool IsEntityList
        {
            get { return false; }
        }

        public abstract IEnumerable<IAttribute> Attributes { get; }

        public abstract IEnumerable<ISerializable> Nodes { get; }

        public abstract ISerializable CreateFor(string nodeName);

        public virtual Action<ISerializable> DeRefAction
        {
            get { return null; }
        }

        public virtual void AfterLoad()
        {
        }

        #endregion
    }
}
