/*
 * Type-keyed service registry backed by one dictionary: each type maps to one instance, and
 * registering the same type again replaces it. Lookups by an unknown type throw
 * KeyNotFoundException from the dictionary indexer, so callers check HasService first.
 */
using System;
using System.Collections.Generic;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.common.services
{
    public class ServiceNode : IServiceCollection
    {
        readonly Dictionary<Type, object> _serviceCollection = new Dictionary<Type, object>();

        public void RegisterService<TService>(TService serviceInstance)
        {
            // TService is the compile-time type, so the key may be a base type or interface of the
            // instance.
            _serviceCollection[typeof(TService)] = serviceInstance;
        }

        public TService RegisterNewService<TService>()
        {
            // Activator.CreateInstance needs a parameterless constructor and throws otherwise; the
            // new instance replaces any earlier one.
            var serviceResult = (TService)Activator.CreateInstance(typeof(TService));
            _serviceCollection[typeof(TService)] = serviceResult;

            return serviceResult;
        }

        public void RegisterService(Type serviceType, object serviceInstance)
        {
            _serviceCollection[serviceType] = serviceInstance;
        }

        public bool HasService<TService>()
        {
            return _serviceCollection.ContainsKey(typeof(TService));
        }

        public bool HasService(Type serviceType)
        {
            return _serviceCollection.ContainsKey(serviceType);
        }

        public TService GetService<TService>()
        {
            return (TService) _serviceCollection[typeof(TService)];
        }

        public object GetService(Type serviceType)
        {
            return _serviceCollection[serviceType];
        }

        public void UnregisterService<TService>()
        {
            _serviceCollection.Remove(typeof (TService));
        }

        public void UnregisterService(Type serviceType)
        {
            _serviceCollection.Remove(serviceType);
        }

        /// <summary>
        /// Removes whatever is registered under serviceType; serviceInstance is not compared.
        /// </summary>
        public void UnregisterService(Type serviceType, object serviceInstance)
        {
            _serviceCollection.Remove(serviceType);
        }

        /// <summary>
        /// Disposes dialog services first, then business, then technical ones. An instance matching
        /// two of these interfaces is disposed once per match, other registrations are left alone,
        /// and every entry stays registered.
        /// </summary>
        public void DisposeServices()
        {
            foreach (object service in _serviceCollection.Values)
                if (service is IDialogService && service is IDisposable)
                    (service as IDisposable).Dispose();

            foreach (object service in _serviceCollection.Values)
                if (service is IBusinessService && service is IDisposable)
                    (service as IDisposable).Dispose();

            foreach (object service in _serviceCollection.Values)
                if (service is ITechnicalService && service is IDisposable)
                    (service as IDisposable).Dispose();
        }
    }
}
