/*
 * Offers an IHierarchyProvider as a service by passing every member unchanged to the provider
 * given to the constructor. The members are virtual, so a subclass can intercept single queries or
 * listener registrations while the other calls still reach the wrapped provider.
 */
using System.Collections.Generic;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.service
{
    public class DefaultHierarchyProviderService : IHierarchyProviderService
    {
        /// <summary>
        /// All calls go to this provider, which is set once in the constructor.
        /// </summary>
        private readonly IHierarchyProvider _hierarchyProvider;

        public DefaultHierarchyProviderService(IHierarchyProvider hierarchyProvider)
        {
            _hierarchyProvider = hierarchyProvider;
        }

        #region IHierarchyProvider Members

        public virtual bool IsKnownNode(Id id)
        {
            return _hierarchyProvider.IsKnownNode(id);
        }

        public virtual List<Id> GetChildren(Id parentId)
        {
            return _hierarchyProvider.GetChildren(parentId);
        }

        public virtual Id GetParentForChild(Id id)
        {
            return _hierarchyProvider.GetParentForChild(id);
        }

        public virtual List<Id> RootNodes
        {
            get { return _hierarchyProvider.RootNodes; }
        }

        public virtual void AddHierarchyProviderListener(IHierarchyProviderListener listener)
        {
            _hierarchyProvider.AddHierarchyProviderListener(listener);
        }

        public virtual void RemoveHierarchyProviderListener(IHierarchyProviderListener listener)
        {
            _hierarchyProvider.RemoveHierarchyProviderListener(listener);
        }

        #endregion
    }
}
