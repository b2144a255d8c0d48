namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// An object the serializer writes as one node: its attributes, then its sub-nodes. Objects with
    /// an id are written in full inside an entity list and as references elsewhere.
    /// </summary>
    public interface ISerializable
    {
        string NodeName { get; }

        ObjectVersion Version { get; }

        Guid Id { get; set; }

        bool IsEntityList { get; }

        IEnumerable<IAttribute> Attributes { get; }

        IEnumerable<ISerializable> Nodes { get; }

        /// <summary>
        /// Creates the child for a sub-node while reading, or null for an unknown node.
        /// </summary>
        ISerializable CreateFor(string nodeName);

        /// <summary>
        /// Called with the resolved object for each reference child, or null where there are none.
        /// </summary>
        Action<ISerializable> DeRefAction { get; }

        void AfterLoad();
    }
}
