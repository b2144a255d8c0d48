namespace com.mivenia.family.enumerations.picturedatabase
{
    /// <summary>
    /// Outcome of opening the picture database.
    /// </summary>
    public enum PictureDatabaseOpenType
    {
        Failed
    }
}
