namespace com.mivenia.framework.common.services.interfaces
{
    /// <summary>
    /// Generic services
    /// </summary>
    /// <remarks>
    /// Use this interface, if you need a list of services on the same level of the hierarchy
    /// </remarks>
    public interface IServiceCollection
    {
        /// <summary>
        /// Registration of a new service, without a prior declaration of an
        /// implementation.
        /// The serviceInstance must implement the service, however. No static, formal check is possible since .NET
        /// must deal with all similarities of type-reference hierarchies.
        /// </summary>
        /// <typeparam name="TService">IServices to register</typeparam>
        /// <param name="serviceInstance">Instance of the service</param>
        void RegisterService<TService>(TService serviceInstance);

        /// <summary>
        /// Creates an instance of TService itself, registers it and returns it, unlike
        /// RegisterService which takes an existing instance.
        /// </summary>
        TService RegisterNewService<TService>();

        /// <summary>
        /// Non-generic form for types known only at runtime; the instance must implement
        /// serviceType, and the compiler cannot check this here.
        /// </summary>
        void RegisterService(System.Type serviceType, object serviceInstance);

        /// <summary>
        /// Checks, if a service with the given type has been registered in the container.
        /// The IServiceCollection-container stores type-references of services and their instances as key-value-pairs.
        /// This method checks for type-equality.
        /// </summary>
        /// <typeparam name="TService">The service to check for registration availability</typeparam>
        /// <returns>true, if the type has been found</returns>
        bool HasService<TService>();

        /// <summary>
        /// Checks, if a service with the given type or a type that can be derived from the given type has been
        /// registered in the container.
        /// The IServiceCollection-container stores type-references of services and their instances as key-value-pairs.
        /// This method checks first for an equality starting with the most-derived classes down to the less-derived
        /// classes in the type-hierarchy.
        /// </summary>
        /// <param name="serviceType"></param>
        /// <returns>true, if the service was found and registered</returns>
        bool HasService(System.Type serviceType);

        /// <summary>
        /// Returns an instance to a service with the given type.
        /// The service instance was created prior to registration and is passed by means of type-reference.
        /// Therefore the service instance can be treaten equal to a singleton-implementation.
        /// As such only ONE instance of a service exists. The service stores state.
        /// </summary>
        /// <typeparam name="TService">The type-reference to retrieve the instance for</typeparam>
        /// <returns>The instance of the registered service or null if the service was not registered prior</returns>
        TService GetService<TService>();

        /// <summary>
        /// Returns an instance to a service with the given type.
        /// The service instance was created prior to registration and is passed by means of type-reference.
        /// </summary>
        /// <param name="serviceType">The type-reference to retrieve the instance for</param>
        /// <returns>The instance of the registered service or null if the service was not registered prior</returns>
        object GetService(System.Type serviceType);

        /// <summary>
        /// Removes the registration of a new type of service that was declared without prior declaration of an
        /// implementation.
        /// </summary>
        /// <typeparam name="TService">IServices to unregister</typeparam>
        void UnregisterService<TService>();

        /// <summary>
        /// Removes the registration for serviceType whatever instance is stored.
        /// </summary>
        void UnregisterService(System.Type serviceType);

        /// <summary>
        /// Removes the registration only for this pairing of type and instance, so the instance
        /// should be the one passed at registration.
        /// </summary>
        void UnregisterService(System.Type serviceType, object serviceInstance);

        /// <summary>
        /// Removes all instances and references to any service
        /// </summary>
        void DisposeServices();
    }
}
