namespace com.mivenia.core
{
    /// <summary>
    /// Raised when the connection to the picture database opens or closes.
    /// </summary>
    public delegate void DatabaseConnectionStateChanged(bool bIsConnected);
}
