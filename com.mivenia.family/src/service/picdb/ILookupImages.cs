/*
 * Declares an image lookup that returns a selected image as a string, with relevance and presence
 * checks.
 */
namespace com.mivenia.family.service.picdb
{
  public interface ILookupImages
  {
    string SelectImage();

    bool Relevance();

    bool Any();
  }
}
