using System.IO;

namespace com.mivenia.framework.common.serializing
{
    /// <summary>
    /// Specifies the needed methods/functions for a serializer
    /// </summary>
    public interface ISerializer
    {
        void Write(Stream stream, ISerializable root);
        /// <summary>
        /// Returns a bool so the caller can tell whether the root was filled from the stream.
        /// </summary>
        bool Read(Stream stream, ISerializable root);
    }
}
