/*
 * Writes a request as HTML into a text stream and reports how many items it holds.
 */
using com.mivenia.framework.common.streams.interfaces;

namespace com.mivenia.family.service.webrequest
{
  public interface IHtmlRequest
  {
    void ToHtml(ITextStream stream);

    int NumberOfItems
    {
      get;
    }
  }
}
