/*
 * Read side of an Id tree: known nodes, the children of a parent, the parent of a child and the
 * list of roots, plus registration of listeners for structural changes.
 */
using System.Collections.Generic;
using com.mivenia.framework.common;

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface IHierarchyProvider
    {
        bool IsKnownNode(Id id);
        List<Id> GetChildren(Id parentId);
        Id GetParentForChild(Id id);
        
        List<Id> RootNodes
        { 
            get;
        }

        void AddHierarchyProviderListener(IHierarchyProviderListener listener);
        void RemoveHierarchyProviderListener(IHierarchyProviderListener listener);
    }
}
