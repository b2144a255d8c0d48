/*
 * Text sink backed by a StreamWriter that creates or overwrites the file at construction. Output
 * is buffered until Dispose flushes and closes the writer, and AppendLine returns this so calls
 * can be chained.
 */
namespace com.mivenia.framework.common.streams
{
    using System;
    using System.IO;
    using interfaces;

    public class FileStream : ITextStream, IDisposable
    {
        readonly StreamWriter _stream;

        public FileStream(string fileName)
        {
            _stream = new StreamWriter(fileName);
        }

        public void Append(string s)
        {
            _stream.Write(s);
        }

        public void Append(int i)
        {
            _stream.Write(i);
        }

        public ITextStream AppendLine(string s)
        {
            _stream.WriteLine(s);
            return this;
        }

        public void Dispose()
        {
            _stream.Dispose();
        }
    }
}
