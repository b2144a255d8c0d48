namespace com.mivenia.framework.common.services.interfaces
{
    /// <summary>
    /// Marker of the technical services (resources, network state, command adapters …).
    /// </summary>
    public interface ITechnicalService : IApplicationService
    {
    }
}
