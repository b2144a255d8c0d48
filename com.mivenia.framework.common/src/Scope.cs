/*
 * Saves the current values of one or more properties and writes them back later, so a temporary
 * change is undone on restore. Each property is captured by a StoredProperty built on
 * PropertyAccessor, either on an object or as a static property of a type. Unkeyed scopes are
 * returned for use in a using block and restore on Dispose. Keyed scopes are kept in a shared,
 * locked map and restored through RestoreProperty with the same key, even from another thread.
 */
using System;
using System.Collections.Generic;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.common
{
    public class Scope : IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Scope));
        /// <summary>
        /// Shared by all threads and guarded by locking on itself; a key can be held by only one
        /// open scope at a time.
        /// </summary>
        private static readonly Dictionary<string, Scope> MapOfScopes = new Dictionary<string, Scope>();
        private readonly List<StoredProperty> _lstStoredProperties = new List<StoredProperty>();

        private Scope(string key, object myControlledObject, string propertyNameOfType, params object[] parameters)
        {
            using (LogManager.GetTracer (Logger))
            {
                // Values are read now, at creation; the first name is required, and the extra
                // names follow in order.
                _lstStoredProperties.Add(new StoredProperty(myControlledObject, propertyNameOfType));
                
                foreach (var param in parameters)
                {
                    // A non-string parameter becomes null here and is rejected by PropertyAccessor
                    // with ArgumentNullException; only a null parameter is caught by the check
                    // below.
                    var propertyNameOfType2 = param as string;
                    if (param == null)
                    {
                        throw new ArgumentOutOfRangeException("parameters");
                    }
                    _lstStoredProperties.Add(new StoredProperty(myControlledObject, propertyNameOfType2));
                }
                if (!string.IsNullOrEmpty(key))
                {
                    lock (MapOfScopes)
                    {
                        // A key already in use throws InvalidOperationException after the values
                        // were read, and the new scope is not stored.
                        Assert.AssertFalse(MapOfScopes.ContainsKey(key), "Duplicate usage of multithreaded scope not allowed: " + key);
                        MapOfScopes[key] = this;
                    }
                }
            }
        }

        private Scope(string key, Type myControlledType, string propertyNameOfType, params object[] parameters)
        {
            using (LogManager.GetTracer (Logger))
            {
                _lstStoredProperties.Add(new StoredProperty(myControlledType, propertyNameOfType));
                
                foreach (var param in parameters)
                {
                    var propertyNameOfType2 = param as string;
                    if (param == null)
                    {
                        throw new ArgumentOutOfRangeException("parameters");
                    }
                    _lstStoredProperties.Add(new StoredProperty(myControlledType, propertyNameOfType2));
                }
                if (!string.IsNullOrEmpty(key))
                {
                    lock (MapOfScopes)
                    {
                        Assert.AssertFalse(MapOfScopes.ContainsKey(key), "Duplicate usage of multithreaded scope not allowed: " + key);
                        MapOfScopes[key] = this;
                    }
                }
            }
        }

        /// <summary>
        /// Unkeyed: the caller owns the returned scope and must Dispose it, usually in a using
        /// block, to restore the values.
        /// </summary>
        public static Scope KeepProperty(object myObject, string propertyName, params object[] morePropertyNames)
        {
            return new Scope(null, myObject, propertyName, morePropertyNames);
        }

        /// <summary>
        /// Keyed: nothing is returned and the map holds the scope, so the values are restored only
        /// when RestoreProperty is called with this key.
        /// </summary>
        public static void KeepProperty(string key, object myObject, string propertyName, params object[] morePropertyNames)
        {
            new Scope(key, myObject, propertyName, morePropertyNames);
        }

        public static Scope KeepProperty(Type myControlledType, string propertyName, params object[] morePropertyNames)
        {
            return new Scope(null, myControlledType, propertyName, morePropertyNames);
        }

        public static void KeepProperty(string key, Type myControlledType, string propertyName, params object[] morePropertyNames)
        {
            new Scope(key, myControlledType, propertyName, morePropertyNames);
        }

        public static void RestoreProperty(string key)
        {
            using (LogManager.GetTracer (Logger))
            {
                Assert.AssertNotNullOrEmpty(key, "Key must not be null / empty");
                lock (MapOfScopes)
                {
                    Assert.AssertTrue(MapOfScopes.ContainsKey(key), "Multithreaded scope not found: " + key);
                    // Dispose runs before Remove, so if a restore throws, the key stays in the map
                    // and a new scope with that key is refused.
                    MapOfScopes[key].Dispose();
                    MapOfScopes.Remove(key);
                }
            }
        }

        #region Dispose

        public void Dispose()
        {
            using (LogManager.GetTracer (Logger))
            {
                // Restores in capture order; calling Dispose again writes the saved values again.
                foreach (var prop in _lstStoredProperties)
                {
                    prop.Restore();
                }
            }
        }

        #endregion

        #region Nested type: StoredProperty

        /// <summary>
        /// One saved property: its accessor, its value at creation and, for instance properties,
        /// the object it belongs to.
        /// </summary>
        private class StoredProperty
        {
            private readonly PropertyAccessor _propertyAccessor;
            private readonly object _valueBefore;
            private readonly object _controlledObject;

            public StoredProperty(Type myControlledType, string propertyNameOfType)
            {
                _propertyAccessor = new PropertyAccessor(myControlledType, propertyNameOfType);
                _valueBefore = _propertyAccessor.GetValue();
            }

            public StoredProperty(object myControlledObject, string propertyNameOfType)
            {
                var type = myControlledObject.GetType();
                // The accessor is bound to the object's runtime type, so the path is resolved once
                // and checked against that type on restore.
                _propertyAccessor = new PropertyAccessor(type, propertyNameOfType);
                _controlledObject = myControlledObject;
                _valueBefore = _propertyAccessor.GetValue(_controlledObject);
            }

            public void Restore()
            {
                // A null controlled object marks a static property, which is restored without a
                // target.
                if (_controlledObject != null)
                {
                    _propertyAccessor.SetValue(_controlledObject, _valueBefore);
                }
                else
                {
                    _propertyAccessor.SetValue(_valueBefore);
                }
            }
        }

        #endregion
    }
}
