namespace com.mivenia.framework.common.services.interfaces
{
    /// <summary>
    /// Marker of every service the application's service managers hold.
    /// </summary>
    public interface IApplicationService
    {
    }
}
