namespace com.mivenia.family.businessobjects.common
{
    /// <summary>
    /// If object value is tested otherwise do something
    /// </summary>
    public interface INullable
    {
        /// <summary>
        /// false if null
        /// </summary>
        bool IsNotNull { get; }
    }
}
