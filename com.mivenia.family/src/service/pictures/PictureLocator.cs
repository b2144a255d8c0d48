namespace com.mivenia.family.service.pictures
{
  /// <summary>
  /// Locator ids of pictures: the prefix followed by a six-digit number.
  /// </summary>
  internal static class PictureLocator
  {
    public const string ImageProviderPrefix = "img";
  }
}
