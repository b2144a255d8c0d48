/*
 * Copies the public property values of one object onto another of the same type T through
 * reflection, using the properties of T rather than the runtime type of the two objects. The
 * constructor only stores the pair, and Transport does the copying and may be called repeatedly.
 */
using System.Reflection;
using com.mivenia.framework.common;

namespace com.mivenia.framework.common
{
    public class PropertyTransporter<T>
    {
        private readonly T _sourceObject;
        private readonly T _destinationObject;

        public PropertyTransporter(T source, T destination)
        {
            _sourceObject = source;
            _destinationObject = destination;
        }

        /// <summary>
        /// Überträgt alle Werte der in der Quelle gesetzten Eigenschaften in die Ziel-Eigenschaften
        /// </summary>
        public int Transport()
        {
            int i = 0;
            PropertyInfo[] properties = typeof(T).GetProperties();
            foreach (PropertyInfo property in properties)
            {
                // Write-only properties and indexers have no plain getter and are skipped.
                MethodInfo getter = property.GetGetMethod();
                if (getter == null || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                object o = getter.Invoke(_sourceObject, null);
                if (o != null)
                {
                    MethodInfo m = property.GetSetMethod();
                    if (m != null)
                    {
                        m.Invoke(_destinationObject, new object[] { o });
                    }
                    // The count includes non-null values of properties without a public setter,
                    // which are read but not written. Null values are never copied, so the
                    // destination keeps its own value for those properties.
                    i++;
                }
            }
            return i;
        }
    }
}
