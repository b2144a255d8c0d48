/*
 * Implements each IHierarchyProviderListener callback as an empty virtual method. A listener can
 * derive from it, override only the notifications it needs, such as RootRemoved, and ignore the
 * rest.
 */
using com.mivenia.framework.common;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.service
{
    public class HierarchyProviderAdapter : IHierarchyProviderListener
    {
        #region IHierarchyProviderListener Members

        public virtual void RootAdded(Id rootId)
        {
            // do nothing
        }

        public virtual void RootRemoved(Id rootId)
        {
            // do nothing
        }

        public virtual void ChildAdded(Id parentId, Id childId)
        {
            // do nothing
        }

        public virtual void ChildRemoved(Id parentId, Id childId)
        {
            // do nothing
        }

        #endregion
    }
}
