/*
 * Synchronized front for a single ServiceNode: every public method locks on the instance before
 * delegating, and registrations also raise ServiceRegisteredEvent with the service type's name.
 * Lookups throw ArgumentException for a missing type, and DisposeServices hands disposal to the
 * node.
 */
namespace com.mivenia.framework.common.services
{
    using interfaces;

    public class DefaultRootServiceManager : IRootServiceManager
    {
        private readonly ServiceNode _serviceNode;

        public event ServiceRegistered ServiceRegisteredEvent;

        private void OnServiceRegistered(string name)
        {
            if (ServiceRegisteredEvent != null)
                ServiceRegisteredEvent(name);
        }

        public DefaultRootServiceManager()
        {
            _serviceNode = new ServiceNode();
        }

        public virtual void RegisterService(System.Type service, IApplicationService implementation)
        {
            // The event fires after the node stores the service, so a handler can look it up at once.
            lock (this)
            {
                _serviceNode.RegisterService(service, implementation);
                // Handlers run while the lock is held, so a handler that waits on another thread
                // calling into this manager will block.
                OnServiceRegistered(service.ToString());
            }
        }

        /// <summary>
        /// Keys on the compile-time TService, so an instance passed through a base-typed variable
        /// is stored under the base type.
        /// </summary>
        public virtual void RegisterService<TService>(TService serviceInstance)
        {
            lock (this)
            {
                _serviceNode.RegisterService(typeof(TService), serviceInstance);
                OnServiceRegistered(typeof(TService).ToString());
            }
        }

        /// <summary>
        /// Removes by type through the node, and no event is raised for unregistration.
        /// </summary>
        public virtual void UnregisterService(System.Type service, IApplicationService implementation)
        {
            lock (this)
            {
                _serviceNode.UnregisterService(service, implementation);
            }
        }

        public virtual void UnregisterService<TService>(TService serviceInstance)
        {
            lock (this)
            {
                _serviceNode.UnregisterService(typeof(TService), serviceInstance);
            }
        }

        public virtual bool HasService(System.Type service)
        {
            lock (this)
            {
                return _serviceNode.HasService(service);
            }

        }

        public virtual bool HasService<TService>()
        {
            lock (this)
            {
                return _serviceNode.HasService(typeof(TService));
            }
        }

        public virtual IApplicationService GetService(System.Type service)
        {
            lock (this)
            {
                // HasService takes the same lock again; C# lock is re-entrant on one thread, so
                // this does not block. The check turns a missing key into an ArgumentException
                // naming the type.
                if (!HasService(service))
                    throw new System.ArgumentException("Service " + service.FullName + " is not available");

                return (IApplicationService)_serviceNode.GetService(service);
            }
        }

        public virtual TService GetService<TService>()
        {
            lock (this)
            {
                if (!HasService(typeof(TService)))
                    throw new System.ArgumentException("Service " + typeof(TService).FullName + " is not available");

                // The cast throws InvalidCastException if the instance stored under this type is
                // not a TService, which can happen after registering through the Type overload.
                return (TService)_serviceNode.GetService(typeof(TService));
            }
        }

        public void DisposeServices()
        {
            lock (this)
            {
                _serviceNode.DisposeServices();
            }
        }
    }
}
