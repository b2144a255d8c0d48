/*
 * Callbacks for structural changes in the Id hierarchy, mirroring the add and remove operations of
 * IHierarchyManager.
 */
using com.mivenia.framework.common;

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface IHierarchyProviderListener
    {
        void RootAdded(Id rootId);
        void RootRemoved(Id rootId);
        void ChildAdded(Id parentId, Id childId);
        void ChildRemoved(Id parentId, Id childId);
    }
}
