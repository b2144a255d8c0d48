#region using directives

using com.mivenia.framework.common.services.interfaces;

#endregion

namespace com.mivenia.framework.gui.service.interfaces
{
    #region delegates

    /// <summary>
    /// delegate handler, if a service was registered
    /// </summary>
    /// <param name="serviceName">the name of the service</param>
    public delegate void ServiceRegistered(string serviceName);


    #endregion

    #region class IProgressbarService

    /// <summary>
    /// interface for progressbar services in applications
    /// </summary>
    public interface IProgressbarService : IApplicationService {

        #region events

        /// <summary>
        /// raised when the progress was cancelled
        /// </summary>
        event ProgressCancelled Cancelled;

        #endregion

        #region properties

        /// <summary>
        /// get or set if the progress view is visible to the user
        /// </summary>
        bool Visible { get; set; }

        #endregion

        #region public methods

        /// <summary>
        /// shows a progress in percent of the form
        /// </summary>
        /// <param name="percent">
        /// the progress in percent of the form
        /// </param>
        void Percent(int percent);

        #endregion

    }

    #endregion

}
