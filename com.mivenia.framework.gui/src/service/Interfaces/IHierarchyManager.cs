/*
 * Builds the Id hierarchy read through IHierarchyProvider by adding and removing root nodes and
 * parent-child links.
 */
using com.mivenia.framework.common;

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface IHierarchyManager : IHierarchyProvider
    {
        void AddRoot(Id rootId);
        void RemoveRoot(Id rootId);

        void AddChild(Id parentId, Id childId);
        void RemoveChild(Id parentId, Id childId);
    }
}
