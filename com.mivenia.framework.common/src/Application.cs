/*
 * Holds the single program-wide Application object, a subclass that the host assigns once through
 * Instanz. Assignment runs the overridable registration hooks in a fixed order: technical
 * services, then business services, then the dialog factory. Dialog services wait for
 * SetUiIsLoaded. Services live in a root service manager created by the constructor, and
 * RegisterRootService, GetRootService and HasRootService only forward to it. Registration
 * notifications from that manager are passed on through ServiceRegisteredEvent.
 */
using System;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.web;

namespace com.mivenia.framework.common
{
    public class Application
    {
        #region events registration

        /// <summary>
        /// Removing the handler before adding it means a handler added twice is subscribed only
        /// once; removing a delegate that is not subscribed leaves the list unchanged.
        /// </summary>
        public event ServiceRegistered ServiceRegisteredEvent
        {
            add
            {
                if (_serviceRegisteredEvent != null)
                {
                    _serviceRegisteredEvent -= value;
                }
                _serviceRegisteredEvent += value;
            }
            remove
            {
                if (_serviceRegisteredEvent != null)
                {
                    _serviceRegisteredEvent -= value;
                }
            }
        }

        /// <summary>
        /// Forwards the manager's registration notification to subscribers; the null check covers
        /// the case with no subscribers, where invoking the delegate would throw
        /// NullReferenceException.
        /// </summary>
        private void OnServiceRegistered(string name)
        {
            if (_serviceRegisteredEvent != null) _serviceRegisteredEvent(name);
        }

        #endregion

        #region constructors

        /// <summary>
        /// Protected, so only subclasses are created. The manager subscription and the network
        /// availability object are set up here, before the Instanz setter runs
        /// RegistrerTechnicalServices, which registers that object.
        /// </summary>
        protected Application()
        {
            _rootServiceManager = new DefaultRootServiceManager();
            _rootServiceManager.ServiceRegisteredEvent += OnServiceRegistered;
            _applicationId = new Id();
            _networkConnectionAvailability = new NetworkConnectionAvailability();
            
        }

        #endregion

        #region properties

        /// <summary>
        /// Indicates whether or not an Application instance has been assigned
        /// </summary>
        public static bool InstanzAssigned
        {
            get { return _instance != null; }
        }

        /// <summary>
        /// Static public access to the current instance of the framework-assigned application-instance
        /// </summary>
        public static Application Instanz
        {
            get
            {
                // Callers that must not fail check InstanzAssigned first.
                if (_instance == null)
                {
                    throw new Exception("Anwendungsspezifische Application wurde noch nicht zugewiesen!");
                }
                return _instance;
            }
            set
            {
                // Only the first non-null assignment counts; later assignments and null are
                // ignored without error. _instance is set before the hooks run, so overrides can
                // already reach Instanz.
                if (_instance == null && value != null)
                {
                    _instance = value;
                    _instance.RegistrerTechnicalServices();
                    _instance.RegistrerBusinessServices();
                    _instance.InitDialogFactory();
                }
            }
        }

        public Id ApplicationId
        {
            get { return _applicationId; }
        }

        public NetworkConnectionAvailability NetworkConnectionAvailability
        {
            get { return _networkConnectionAvailability; }
        }
       
        #endregion

        #region meths

        protected virtual void InitDialogFactory()
        {
        }

        /// <summary>
        /// An override that replaces this method must call the base version, or the
        /// INetworkConnectionAvailability root service is never registered.
        /// </summary>
        protected virtual void RegistrerTechnicalServices()
        {
           RegisterRootService<INetworkConnectionAvailability>(NetworkConnectionAvailability);
        }

        protected virtual void RegistrerBusinessServices()
        {
        }

        protected virtual void RegistrerDialogServices()
        {
        }

        /// <summary>
        /// should be called on form load event 
        /// </summary>
        public void SetUiIsLoaded()
        {
	        // This is the only hook the Instanz setter does not run; it runs here alone, and it
	        // runs again on every call.
	        RegistrerDialogServices();
        }

        /// <summary>
        /// Registers a service instance that offers a contract as defined in interface IService
        /// </summary>
        /// <example>
        /// RegisterRootService(new PersistenceService())
        /// </example>
        /// <typeparam name="TService">.NET type of the input parameter</typeparam>
        public void RegisterRootService<TService>(TService serviceInstance)
        {
            Logger.Debug("registrering Root Service: " + serviceInstance);
            _rootServiceManager.RegisterService(serviceInstance);
        }

        public TService GetRootService<TService>()
        {
            return _rootServiceManager.GetService<TService>();
        }

        public bool HasRootService<T>()
        {
            return _rootServiceManager.HasService<T>();
        }

        public void DisposeService()
        {
            // Forwards to the root service manager; the Application instance itself stays
            // assigned.
            _rootServiceManager.DisposeServices();
        }
        #endregion

        #region fields
        private readonly NetworkConnectionAvailability _networkConnectionAvailability;
        private readonly Id _applicationId;

        /// <summary>
        /// Shared by every caller through Instanz; this class sets it once and never clears it.
        /// </summary>
        private static Application _instance;
        private readonly IRootServiceManager _rootServiceManager;
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Application));
        private ServiceRegistered _serviceRegisteredEvent;
        #endregion
    }
}
