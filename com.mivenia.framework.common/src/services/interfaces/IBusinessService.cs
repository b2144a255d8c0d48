namespace com.mivenia.framework.common.services.interfaces
{
    /// <summary>
    /// Marker of the business services (persons, pictures, thesaurus …).
    /// </summary>
    public interface IBusinessService : IApplicationService
    {
    }
}
