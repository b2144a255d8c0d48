/*
 * Serializes a dictionary as a flat run of child nodes, each key followed by its value, and
 * rebuilds it on reading by taking alternate children as key and value. What the last CreateFor
 * call created decides which DeRefAction is handed out, so a reference read as a key or as a value
 * is swapped for the resolved object in the matching place.
 */
namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class SerializableDictionary<TKey, TVal> : ISerializable where TKey : class, ISerializable where TVal : class, ISerializable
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
            // Id is always empty, so no id attribute is written; reading an id attribute onto this
            // node throws.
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
                foreach (var kvp in _dictionary)
                {
                    yield return kvp.Key;
                    yield return kvp.Value;
                }
            }
        }

        public ISerializable CreateFor(string nodeName)
        {
            // With no key pending, the child is a key that is held until its value arrives.
            // Clearing the last value makes DeRefAction choose the key branch.
            if (_currentKey == null)
            {
                _currentValue = null;
                return _currentKey = _createKey(nodeName);
            }
            _currentValue = _createValue(nodeName);
            // A pair is stored only once its value exists, so a trailing key is never added.
            _dictionary[_currentKey] = _currentValue;
            _currentKey = null;
            return _currentValue;
        }

        public Action<ISerializable> DeRefAction
        {
            get
            {
                // After a key: a resolved TKey replaces the stored key with the same id and keeps
                // that key's value; any other object is ignored.
                return _currentKey != null
                    ? (Action<ISerializable>) (s =>
                    {
                        var key = s as TKey;
                        if (key == null) return;
                        var oldKey = _dictionary.Keys.FirstOrDefault(k => k.Id == s.Id);
                        if (oldKey == null) return;
                        var val = _dictionary[oldKey];
                        _dictionary.Remove(oldKey);
                        _dictionary[key] = val;
                    })
                    : _currentValue != null
                        ? (Action<ISerializable>) (s =>
                        {
                            // After a value: every entry whose value has the resolved id gets the
                            // resolved object, or null if it is not a TVal.
                            var val = s as TVal;
                            foreach (var key in _dictionary.Where(kvp => kvp.Value.Id == s.Id).Select(kvp => kvp.Key).ToArray()) _dictionary[key] = val;
                        })
                        : null;
            }
        }

        public void AfterLoad()
        {
        }

        #endregion

        public SerializableDictionary(string nodeName, Dictionary<TKey, TVal> dictionary)
        {
            NodeName = nodeName;
            _dictionary = dictionary;
        }

        /// <summary>
        /// CreateFor calls these factories, so only this constructor supports reading.
        /// </summary>
        public SerializableDictionary(string nodeName, Dictionary<TKey, TVal> dictionary, Func<string, TKey> createKey, Func<string, TVal> createValue)
        {
            NodeName = nodeName;
            _dictionary = dictionary;
            _createKey = createKey;
            _createValue = createValue;
        }

        private TKey _currentKey;
        private TVal _currentValue;
        private readonly Dictionary<TKey, TVal> _dictionary;
        private readonly Func<string, TKey> _createKey;
        private readonly Func<string, TVal> _createValue;
    }
}
