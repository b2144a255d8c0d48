using com.mivenia.framework.common.streams.interfaces;

namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// Line writing the map builders use beside the plain text stream.
    /// </summary>
    internal static class TextStreamExtensions
    {
        public static ITextStream AppendLine(this ITextStream stream)
        {
            return stream.AppendLine(string.Empty);
        }

        public static ITextStream AppendJoinedStrings(this ITextStream stream, string separator, string[] values)
        {
            stream.Append(string.Join(separator, values));
            return stream;
        }
    }
}
