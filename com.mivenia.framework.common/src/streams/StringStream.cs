/*
 * Text sink that appends into a StringBuilder supplied by the caller, who sees everything written.
 * AppendLine adds Environment.NewLine and returns this so calls can be chained.
 */
namespace com.mivenia.framework.common.streams
{
    using System.Text;
    using interfaces;

    public class StringStream : ITextStream
    {
        readonly StringBuilder _stream;

        public StringStream(StringBuilder stream)
        {
            _stream = stream;
        }

        public void Append(string s)
        {
            _stream.Append(s);
        }

        public void Append(int i)
        {
            _stream.Append(i);
        }


        public ITextStream AppendLine(string s)
        {
            _stream.AppendLine(s);
            return this;
        }
    }
}
