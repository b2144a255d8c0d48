namespace com.mivenia.framework.common.web
{
    /// <summary>
    /// Delegate for NetworkConnectionAvailability-changed notifications propagated by the subject
    /// </summary>
    /// <param name="bIsOnline"></param>
    public delegate void OnlineStateChanged(bool bIsOnline);
}
