namespace com.mivenia.family.service.pictures
{
  /// <summary>
  /// Messages of the picture service.
  /// </summary>
  internal enum Key
  {
    UnsavedChanges,
    FileNotSaved,
    InvalidImage,
    UnmatchingCut,
    OutsideDirectory,
    BackupDir,
    BackupDelete,
    Cause,
    DeleteError,
    UnexpectedPicName
  }

  /// <summary>
  /// The message texts are missing; a message is its key.
  /// </summary>
  internal static class Localization
  {
    public static string Messages(Key key) => key.ToString();
  }
}
