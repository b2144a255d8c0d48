namespace com.mivenia.family.service.navigation
{
  /// <summary>
  /// Names of the contexts the person navigation looks at.
  /// </summary>
  internal static class ContextKeys
  {
    public const string LocationSearch = "LocationSearch";
    public const string Mivenia = "Mivenia";
  }
}
