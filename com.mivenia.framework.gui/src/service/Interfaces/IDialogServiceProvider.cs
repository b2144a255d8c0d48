/*
 * Looks up services for an Id, each query in a Type-based and a generic form. The Direct variants
 * address the Id itself and the InHierarchy variants its hierarchy. The Has methods test for a
 * service, while the Find and Get methods return it, typed as IApplicationService or as the
 * generic type.
 */
using System;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface IDialogServiceProvider
    {
        bool HasServiceInHierarchy(Id id, Type service);
        bool HasServiceInHierarchy<TService>(Id id);
        
        IApplicationService FindServiceInHierarchy(Id id, Type service);
        TService FindServiceInHierarchy<TService>(Id id);

        bool HasServiceDirect(Id id, Type service);
        bool HasServiceDirect<TService>(Id id);
        
        IApplicationService GetServiceDirect(Id id, Type service);
        TService GetServiceDirect<TService>(Id id);
        
        bool IsKnownId(Id id);
    }
}
