/*
 * Signature for callbacks given the name of a decompressed file.
 */
namespace com.mivenia.framework.common.compression
{
  public delegate void CompressionFileDeCompressedEvent(string filename);
}
