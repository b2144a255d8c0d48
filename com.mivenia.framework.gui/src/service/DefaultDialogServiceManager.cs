/*
 * Forwards registration, removal and lookup of services keyed by a provider Id and a System.Type
 * to the Generic* methods of AbstractServiceManager. Each generic overload passes typeof(TService)
 * as the key. After a successful registration, ServiceRegisteredEvent is raised with the type's
 * Type.ToString name. Unregistration raises no event. Lookups come in two families, "InHierarchy"
 * and "Direct", each answered by the base class.
 */
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.service
{
    /// <summary>
    /// Dialog-level service registry on top of AbstractServiceManager. The second constructor links
    /// a virtual root to a parent root service manager.
    /// </summary>
    public class DefaultDialogServiceManager : AbstractServiceManager,
                                               IDialogServiceManager,
                                               IDialogServiceProvider
    {

        #region Events

        /// <summary>
        /// Handlers receive the namespace-qualified type name from Type.ToString, not the Type
        /// itself or the provider Id.
        /// </summary>
        public event ServiceRegistered ServiceRegisteredEvent;

        /// <summary>
        /// The null check skips raising when nobody subscribed, avoiding a NullReferenceException;
        /// a handler's exception reaches the RegisterService caller after the service is already
        /// registered.
        /// </summary>
        private void OnServiceRegistered(string name)
        {
            if (ServiceRegisteredEvent != null)
            {
                ServiceRegisteredEvent(name);
            }
        }   

        #endregion

        #region Constructors

        /// <summary>
        /// Builds a manager with no virtual root node and no parent root service manager.
        /// </summary>
        public DefaultDialogServiceManager(IHierarchyManager hierarchyProvider)
            : base(hierarchyProvider)
        {
            // do nothing

        }

        public DefaultDialogServiceManager(IHierarchyManager hierarchyProvider, Id virtualRootNode,
                                           IRootServiceManager parentServiceManager)
            : base(hierarchyProvider, virtualRootNode, parentServiceManager)
        {
            // do nothing

        }

        #endregion

        #region IDialogServiceManager Members

        /// <summary>
        /// The event is raised after registration, so a handler can see the service, and not if
        /// registration throws.
        /// </summary>
        public virtual void RegisterService(Id providerId, System.Type service, IApplicationService implementation)
        {
            GenericRegisterService(providerId, service, implementation);
            OnServiceRegistered(service.ToString());
        }
        
        /// <summary>
        /// Registered under the static type TService, not the runtime type of the instance.
        /// </summary>
        public virtual void RegisterService<TService>(Id providerId, TService serviceInstance)
        {
            GenericRegisterService(providerId, typeof(TService), serviceInstance);
            OnServiceRegistered(typeof(TService).ToString());
        }
        
        /// <summary>
        /// Unlike RegisterService, this raises no event, so subscribers learn nothing of removals.
        /// </summary>
        public virtual void UnregisterService(Id providerId, System.Type service, IApplicationService implementation)
        {
            GenericUnregisterService(providerId, service, implementation);
        }
        
        /// <summary>
        /// The key is the static TService, so it must match the one used at registration: after
        /// RegisterService&lt;IFoo&gt;(id, foo), calling UnregisterService(id, foo) infers TService
        /// as Foo and passes typeof(Foo), not typeof(IFoo).
        /// </summary>
        public virtual void UnregisterService<TService>(Id providerId, TService serviceInstance)
        {
            GenericUnregisterService(providerId, typeof(TService), serviceInstance);
        }

        #endregion

        #region IDialogServiceProvider Members
        
        public virtual bool HasServiceInHierarchy(Id id, System.Type service)
        {
            return GenericHasServiceInHierarchy(id, service);
        }

        public virtual bool HasServiceInHierarchy<TService>(Id id)
        {
            return GenericHasServiceInHierarchy(id, typeof(TService));
        }
 
        public virtual IApplicationService FindServiceInHierarchy(Id id, System.Type service)
        {
            // The cast throws InvalidCastException if the stored object is not an
            // IApplicationService, as the generic RegisterService permits.
            return (IApplicationService)GenericFindServiceInHierarchy(id, service);
        }

        /// <summary>
        /// If the lookup yields null and TService is a non-nullable value type, the unboxing cast
        /// throws NullReferenceException.
        /// </summary>
        public virtual TService FindServiceInHierarchy<TService>(Id id)
        {
            return (TService)GenericFindServiceInHierarchy(id, typeof(TService));
        }
        
        public virtual bool HasServiceDirect(Id id, System.Type service)
        {
            return GenericHasServiceDirect(id, service);
        }
        
        public virtual bool HasServiceDirect<TService>(Id id)
        {
            return GenericHasServiceDirect(id, typeof(TService));
        }
        
        /// <summary>
        /// The same cast rule applies as in FindServiceInHierarchy: an object stored through the
        /// generic RegisterService that is not an IApplicationService throws InvalidCastException
        /// here.
        /// </summary>
        public virtual IApplicationService GetServiceDirect(Id id, System.Type service)
        {
            return (IApplicationService)GenericGetServiceDirect(id, service);
        }
        
        public virtual TService GetServiceDirect<TService>(Id id)
        {
            return (TService)GenericGetServiceDirect(id, typeof(TService));
        }

        /// <summary>
        /// Checks only the Id through the base class; no service type takes part.
        /// </summary>
        public virtual bool IsKnownId(Id id)
        {
            return GenericIsKnownId(id);
        }

        #endregion
    }
}
