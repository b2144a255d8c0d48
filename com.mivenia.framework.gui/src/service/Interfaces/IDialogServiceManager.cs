/*
 * Extends the dialog service provider with registering and unregistering service implementations
 * under a provider Id. Each operation comes in a Type-based form and a generic form, and the
 * interface exposes a ServiceRegisteredEvent for new registrations.
 */
using System;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface IDialogServiceManager : IDialogServiceProvider
    {
        event ServiceRegistered ServiceRegisteredEvent;
        
        void RegisterService(Id providerId, Type service, IApplicationService implementation);
        void RegisterService<TService>(Id providerId, TService serviceInstance);

        void UnregisterService(Id providerId, Type service, IApplicationService implementation);
        void UnregisterService<TService>(Id providerId, TService serviceInstance);
    }
}
