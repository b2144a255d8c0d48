using System;

namespace com.mivenia.framework.common.services.interfaces
{
    /// <summary>
    /// The RootServiceManager service provides functionality for registration, management and resolving of generic services.
    /// It is a general service container.
    /// </summary>
    /// <remarks>
    /// The RootService is the central service manager to make other (technical or business) services available for all
    /// services. This decision was made because the business and technical services are dependent.
    /// An additional RootService container for technical and business services is not necessary and would only needless increase
    /// the complexity of the architecture.
    /// Only services are managed by the RootService, which means DataView-classes are not the concern of the RootServiceManager,
    /// instead they are controled by the instantiating service.
  /// 
  /// Technically services and dataviews are different, because services live much longer than dataviews.
  /// Semantically dataviews are created and maintained during a view session (view-cycle) and as such they should be updated within the code
  /// of a service only in the context of their session.
  /// Services are longer lived and should be registered in the RootServiceManager so that other services can access them.
  /// Services are business and technical.
    /// </remarks>
    public interface IRootServiceManager
    {
        /// <summary>
        /// Notifies subscribers about a registered service.
        /// </summary>
        event ServiceRegistered ServiceRegisteredEvent;

        /// <summary>
        /// Registration of any service or commands, using a preceding declared implementation
        /// </summary>
        /// <param name="service">Type of the service for which an implementation is registered.</param>
        /// <param name="implementation">Instance of a type that implements the given service type. The type should
        /// be methodically tested in code, the runtime can not do this, since only the base type IApplicationService
        /// is declared. Insetad only reference-equality is tested.</param>
        void RegisterService(Type service, IApplicationService implementation);

        /// <summary>
        /// Registration of a service-type, without a prior declaration of an implementation.
        /// The serviceInstance must implement the service however. No static, formal check is possible since .NET
        /// must deal with all similarities of type-reference hierarchies.
        /// </summary>
        /// <typeparam name="TService">Service to register</typeparam>
        /// <param name="serviceInstance">Instance of the service</param>
        void RegisterService<TService>(TService serviceInstance);

        /// <summary>
        /// Removes the registration of any type of service that was declared within an implementation.
        /// </summary>
        /// <param name="service">The type of the service as specified in RegisterService.</param>
        /// <param name="implementation">The type of implementation as specified in RegisterService.</param>
        void UnregisterService(Type service, IApplicationService implementation);

        /// <summary>
        /// Removes the registration of a new type of service that was declared without prior declaration of an
        /// implementation.
        /// The serviceInstance must be the very same as reported to RegisterService.
        /// </summary>
        /// <typeparam name="TService">Service to unregister</typeparam>
        /// <param name="serviceInstance">Instance of the service</param>
        void UnregisterService<TService>(TService serviceInstance);

        /// <summary>
        /// Removes all instances and all references to any registered services in the container.
        /// </summary>
        void DisposeServices();

        /// <summary>
        /// Checks, if a service with the given type has been registered in the container.
        /// The RootServiceManager-container stores type-references of services and their instances as key-value-pairs.
        /// This method checks for type-equality.
        /// </summary>
        /// <param name="service"></param>
        /// <returns>true, if the type has been found</returns>
        bool HasService(Type service);

        /// <summary>
        /// Checks, if a service with the given type or a type that can be derived from the given type has been
        /// registered in the container.
        /// The RootServiceManager-container stores type-references of services and their instances as key-value-pairs.
        /// This method checks first for an equality starting with the most-derived classes down to the less-derived
        /// classes in the type-hierarchy.
        /// </summary>
        /// <typeparam name="TService">The service to check for registration availability</typeparam>
        /// <returns>true, if the service was found and registered</returns>
        bool HasService<TService>();

        /// <summary>
        /// Returns an instance to a service with the given type.
        /// The service instance was created prior to registration and is passed by means of type-reference.
        /// Therefore the service instance can be treaten equal to a singleton-implementation.
        /// As such only ONE instance of a service exists. The service stores state.
        /// </summary>
        /// <param name="service">The type-reference to retrieve the instance for</param>
        /// <returns>The instance of the registered service or null if the service was not registered prior</returns>
        IApplicationService GetService(Type service);

        /// <summary>
        /// Returns an instance to a service with the given type.
        /// The service instance was created prior to registration and is passed by means of type-reference.
        /// Therefore the service instance can be treaten equal to a singleton-implementation.
        /// As such only ONE instance of a service exists. The service stores state.
        /// </summary>
        /// <typeparam name="TService">The type-reference to retrieve the instance for</typeparam>
        /// <returns>The instance of the registered service or null if the service was not registered prior</returns>
        TService GetService<TService>();
    }
}
