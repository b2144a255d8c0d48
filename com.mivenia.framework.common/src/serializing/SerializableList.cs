/*
 * Serializes a list as one child node per item and rebuilds it on reading by creating and
 * appending an item for each child. IsEntityList tells XmlSerializer whether the items are full
 * entities or references written by id only. References are replaced through DeRefAction once they
 * are resolved.
 */
namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Collections.Generic;

    public class SerializableList<TVal> : ISerializable where TVal : class, ISerializable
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
            // Id is always empty, so the list itself never carries an id attribute; setting it
            // throws.
            set { throw new NotImplementedException(); }
        }

        public bool IsEntityList { get; private set; }

        public IEnumerable<IAttribute> Attributes
        {
            get { yield break; }
        }

        public IEnumerable<ISerializable> Nodes
        {
            get
            {
                foreach (var item in _list) yield return item;
            }
        }

        public ISerializable CreateFor(string nodeName)
        {
            // Items are appended in document order, including the placeholders for references that
            // DeRefAction swaps later.
            var newItem = _createValue(nodeName);
            _list.Add(newItem);
            return newItem;
        }

        public Action<ISerializable> DeRefAction
        {
            get
            {
                // Swaps the first placeholder with the same id that is not yet the resolved object. A missing
                // id is ignored, and an object of another type becomes null.
                return s =>
                {
                    var index = _list.FindIndex(i => i.Id == s.Id && !ReferenceEquals(i, s));
                    if (index >= 0) _list[index] = s as TVal;
                };
            }
        }

        public void AfterLoad()
        {
        }

        #endregion

        public SerializableList(string nodeName, List<TVal> list, bool isEntityList)
        {
            NodeName = nodeName;
            _list = list;
            IsEntityList = isEntityList;
        }

        /// <summary>
        /// Only this constructor sets the factory that CreateFor needs for reading.
        /// </summary>
        public SerializableList(string nodeName, List<TVal> list, Func<string, TVal> createValue, bool isEntityList)
        {
            NodeName = nodeName;
            _list = list;
            _createValue = createValue;
            IsEntityList = isEntityList;
        }

        private readonly List<TVal> _list;
        private readonly Func<string, TVal> _createValue;
    }
}
