/*
 * Signature for callbacks given the name of a compressed file.
 */
namespace com.mivenia.framework.common.compression
{
  public delegate void CompressionFileCompressedEvent(string filename);
}
