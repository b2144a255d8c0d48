namespace com.mivenia.family.interfaces
{
  /// <summary>
  /// Settings that are read from and written to disk; both return the number of settings.
  /// </summary>
  public interface IPersistentSettings
  {
    int SaveToDisk();

    int ReadFromDisk();
  }
}
