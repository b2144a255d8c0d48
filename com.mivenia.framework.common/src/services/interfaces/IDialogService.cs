namespace com.mivenia.framework.common.services.interfaces
{
    /// <summary>
    /// Marker of the services a dialog offers to the others.
    /// </summary>
    public interface IDialogService : IApplicationService
    {
    }
}
