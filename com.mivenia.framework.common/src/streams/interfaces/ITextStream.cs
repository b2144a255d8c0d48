namespace com.mivenia.framework.common.streams.interfaces
{
    /// <summary>
    /// Sink for text output; every Append writes to the end, so the call order sets the output
    /// order.
    /// </summary>
    public interface ITextStream
    {
        /// <summary>
        /// Adds the specified string to the end of the textstream
        /// </summary>
        void Append(string s);

        /// <summary>
        /// Adds the specified int to the end of the textstream
        /// </summary>
        void Append(int i);

        /// <summary>
        /// Adds the specified string to the end of the textstream; then adds an End of Line
        /// </summary>
        ITextStream AppendLine(string s);
    }
}
