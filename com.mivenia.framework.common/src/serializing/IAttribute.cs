namespace com.mivenia.framework.common.serializing
{
    /// <summary>
    /// One XML attribute of a serialized node: the getter gives the text to write, the setter takes
    /// the text read.
    /// </summary>
    public interface IAttribute
    {
        string Name { get; }

        bool CanBeSkipped { get; }

        string Value { get; set; }
    }
}
