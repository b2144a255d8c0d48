namespace com.mivenia.framework.common.serializing
{
    using System.Globalization;

    /// <summary>
    /// Data format version of a serialized object, written as its "version" attribute.
    /// </summary>
    public class ObjectVersion
    {
        public ObjectVersion(string value)
        {
            Value = value;
        }

        public ObjectVersion(int value) : this(value.ToString(CultureInfo.InvariantCulture))
        {
        }

        public string Name
        {
            get { return "version"; }
        }

        public string Value { get; private set; }

        public bool Matches(ObjectVersion other)
        {
            return other != null && Value == other.Value;
        }
    }
}
