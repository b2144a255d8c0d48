using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.service.pictures
{
  /// <summary>
  /// Describes one picture that could not be found or loaded, with the person and provider it
  /// belongs to.
  /// </summary>
  public sealed class UnavailablePhoto
  {
    // --- Properties ---
    public IPerson Person { get; internal set; }

    public IImageProvider Provider { get; internal set; }

    /// <summary>
    /// Name of picture's context, i.e. the name of the member variable in IPerson, if this entry is on a picture in a person's document.
    /// Null if locator is not contained in the person's document, e.g. if it is used as photo.
    /// </summary>
    public string Context { get; internal set; }

    public string Locator { get; internal set; }

    public string Title { get; internal set; }

    public string FileName { get; internal set; }

    /// <summary>
    /// Text telling why the picture is unavailable.
    /// </summary>
    public string Reason { get; internal set; }
  }
}
