/*
 * Keeps, per hierarchy node, a ServiceNode of registered service implementations and resolves
 * service lookups against a hierarchy provider. Registering and unregistering go to a lazily
 * created ServiceNode for a node id the provider knows. Lookups either check that node alone or
 * climb parent by parent through the hierarchy provider. When a lookup reaches the virtual root
 * node, the parent service manager answers it instead. A listener registered during construction
 * drops the stored ServiceNode of any root or child removed from the hierarchy, and Dispose
 * empties the map.
 */
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.service
{
    public abstract class AbstractServiceManager : System.IDisposable
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(AbstractServiceManager));

        /// <summary>
        /// Maps node Id to its ServiceNode. Because it is a Hashtable, a missing id reads as null
        /// rather than throwing, which the lookups below rely on.
        /// </summary>
        private System.Collections.IDictionary _serviceNodes;
        private IHierarchyProvider _hierarchyProvider;
        /// <summary>
        /// Null when built by the single-argument constructor. There VirtualRootNode is null too,
        /// so the branches that use this field are never entered.
        /// </summary>
        private IRootServiceManager _parentServiceManager;

        /// <summary>
        /// Virtual root node of this took, e.g. the explorer-id.
        /// If virtual root node is not null, the services are delegated to the parent service manager,
        /// else to the root node of the hierarchy provides
        /// </summary>
        protected internal Id VirtualRootNode;

        /// <summary>
        /// Builds a manager with no virtual root, so every lookup is resolved within the hierarchy
        /// provider alone.
        /// </summary>
        protected internal AbstractServiceManager(IHierarchyManager hierarchyProvider)
        {
            Assert.AssertNotNull(hierarchyProvider, "hierarchyProvider must not be null");
            Initialize(hierarchyProvider, null, null);
        }

        /// <summary>
        /// Builds a manager whose lookups for virtualRootNode are answered by parentServiceManager;
        /// all three arguments are asserted non-null.
        /// </summary>
        protected internal AbstractServiceManager(IHierarchyManager hierarchyProvider, Id virtualRootNode, IRootServiceManager parentServiceManager)
        {
            Assert.AssertNotNull(virtualRootNode, "virtualRootNode must not be null");
            Assert.AssertNotNull(parentServiceManager, "parentServiceManager must not be null");
            Assert.AssertNotNull(hierarchyProvider, "hierarchyProvider must not be null");
            Initialize(hierarchyProvider, virtualRootNode, parentServiceManager);
        }

        private void Initialize(IHierarchyManager hierarchyProvider, Id virtualRootNode, IRootServiceManager parentServiceManager)
        {
            VirtualRootNode = virtualRootNode;
            _hierarchyProvider = hierarchyProvider;
            _parentServiceManager = parentServiceManager;
            _serviceNodes = new System.Collections.Hashtable();

            // Ties this manager's map to the hierarchy, so entries of removed nodes are discarded
            // without explicit unregistering.
            hierarchyProvider.AddHierarchyProviderListener(
                new AnonymousClassHierarchyProviderListener(this));
        }

        /// <summary>
        /// Services cannot be registered on the virtual root, because lookups for it never read
        /// this manager's map. The id must also be known to the hierarchy provider, or
        /// ArgumentException is thrown.
        /// </summary>
        protected internal virtual void GenericRegisterService(Id providerId, System.Type service, object implementation)
        {
            if (VirtualRootNode != null && VirtualRootNode.Equals(providerId))
            {
                throw new System.ArgumentException("It is not allowed to register services for node " + providerId + " using this service manager");
            }

            if (!GenericIsKnownId(providerId))
            {
                throw new System.ArgumentException("providerId must be known: " + providerId);
            }

            ServiceNode serviceNode = (ServiceNode)_serviceNodes[providerId];

            // The first registration for a node creates and stores its ServiceNode.
            if (serviceNode == null)
            {
                serviceNode = new ServiceNode();
                _serviceNodes[providerId] = serviceNode;
            }

            serviceNode.RegisterService(service, implementation);
        }

        protected internal virtual bool GenericIsKnownId(Id id)
        {
            return _hierarchyProvider.IsKnownNode(id);
        }

        /// <summary>
        /// Applies the same checks as registering. An id that never had a service registered has no
        /// ServiceNode, so the call then does nothing.
        /// </summary>
        protected internal virtual void GenericUnregisterService(Id providerId, System.Type service, object implementation)
        {
            if (VirtualRootNode != null && VirtualRootNode.Equals(providerId))
            {
                throw new System.ArgumentException("It is not allowed to unregister services for node " + providerId + " using this service manager");
            }

            if (!GenericIsKnownId(providerId))
            {
                throw new System.ArgumentException("providerId must be known: " + providerId);
            }

            ServiceNode serviceNode = (ServiceNode)_serviceNodes[providerId];

            if (serviceNode != null)
            {
                serviceNode.UnregisterService(service, implementation);
            }
        }

        /// <summary>
        /// Recursively climbs the hierarchy. Example: node C has parent B, B has parent A, and the
        /// service is registered only on A. C and B have no match, GetParentForChild(B) returns A,
        /// and A answers true. Reaching a node with no parent gives false; reaching the virtual
        /// root hands the question to the parent manager.
        /// </summary>
        protected internal virtual bool GenericHasServiceInHierarchy(Id id, System.Type service)
        {
            Assert.AssertNotNull(id, "id must not be null");
            Assert.AssertNotNull(service, "service must not be null");

            // The virtual root is tested before the known-id check, so it need not be known to the
            // hierarchy provider.
            if (VirtualRootNode != null && VirtualRootNode.Equals(id))
            {
                return _parentServiceManager.HasService(service);
            }

            if (!GenericIsKnownId(id))
            {
                throw new System.ArgumentException("id must be known: " + id);
            }

            ServiceNode serviceNode = (ServiceNode)_serviceNodes[id];

            if (serviceNode != null && serviceNode.HasService(service))
            {
                return true;
            }

            // Use HierarchyManager to navigate one level up
            Id parentId = _hierarchyProvider.GetParentForChild(id);

            if (parentId == null)
            {
                return false;
            }
            else
            {
                return GenericHasServiceInHierarchy(parentId, service);
            }
        }

        /// <summary>
        /// Walks upward like GenericHasServiceInHierarchy and returns the implementation from the
        /// nearest node that has one. Instead of returning false, it throws ArgumentException once
        /// a node without a parent is passed with no match.
        /// </summary>
        protected internal virtual object GenericFindServiceInHierarchy(Id id, System.Type service)
        {
            Assert.AssertNotNull(id, "id must not be null");
            Assert.AssertNotNull(service, "service must not be null");

            if (VirtualRootNode != null && VirtualRootNode.Equals(id))
            {
                return _parentServiceManager.GetService(service);
            }

            if (!GenericIsKnownId(id))
            {
                throw new System.ArgumentException("id must be known: " + id);
            }

            ServiceNode serviceNode = (ServiceNode)_serviceNodes[id];

            if (serviceNode != null && serviceNode.HasService(service))
            {
                return serviceNode.GetService(service);
            }

            // Use HierarchyManager to navigate one level up
            Id parentId = _hierarchyProvider.GetParentForChild(id);

            if (parentId == null)
            {
                throw new System.ArgumentException("Service " + service.FullName + " not available in hierarchy");
            }
            else
            {
                return GenericFindServiceInHierarchy(parentId, service);
            }
        }

        /// <summary>
        /// Checks only the given node, with no climb to its parents; for the virtual root, the
        /// parent manager's answer is returned.
        /// </summary>
        protected internal virtual bool GenericHasServiceDirect(Id id, System.Type service)
        {
            Assert.AssertNotNull(id, "id must not be null");
            Assert.AssertNotNull(service, "service must not be null");

            if (VirtualRootNode != null && VirtualRootNode.Equals(id))
            {
                return _parentServiceManager.HasService(service);
            }

            if (!GenericIsKnownId(id))
            {
                throw new System.ArgumentException("id must be known: " + id);
            }

            ServiceNode serviceNode = (ServiceNode)_serviceNodes[id];

            if (serviceNode == null)
            {
                return false;
            }
            else
            {
                return serviceNode.HasService(service);
            }
        }

        /// <summary>
        /// Returns the implementation registered on this node alone. A node with no ServiceNode and
        /// a ServiceNode lacking the service both end in the same ArgumentException.
        /// </summary>
        protected internal virtual object GenericGetServiceDirect(Id id, System.Type service)
        {
            Assert.AssertNotNull(id, "id must not be null");
            Assert.AssertNotNull(service, "service must not be null");

            if (VirtualRootNode != null && VirtualRootNode.Equals(id))
            {
                return _parentServiceManager.GetService(service);
            }

            if (!GenericIsKnownId(id))
            {
                throw new System.ArgumentException("id must be known: " + id);
            }

            ServiceNode serviceNode = (ServiceNode)_serviceNodes[id];

            if (serviceNode == null)
            {
                throw new System.ArgumentException("Service " + service.FullName + " not available for id " + id);
            }

            if (serviceNode.HasService(service))
            {
                return serviceNode.GetService(service);
            }
            else
            {
                throw new System.ArgumentException("Service " + service.FullName + " not available for id " + id);
            }
        }

        #region IHierarchyProviderListener for cleanup

        /// <summary>
        /// Removes map entries for nodes leaving the hierarchy. Additions need no action, because
        /// ServiceNodes are created only on first registration.
        /// </summary>
        private sealed class AnonymousClassHierarchyProviderListener : IHierarchyProviderListener
        {
            private readonly AbstractServiceManager _enclosingInstance;

            public AnonymousClassHierarchyProviderListener(AbstractServiceManager enclosingInstance)
            {
                _enclosingInstance = enclosingInstance;
            }

            public void RootAdded(Id rootId)
            {
                // nothing to do
            }

            public void RootRemoved(Id rootId)
            {
                _enclosingInstance._serviceNodes.Remove(rootId);
            }

            public void ChildAdded(Id parentId, Id childId)
            {
                // nothing to do
            }

            public void ChildRemoved(Id parentId, Id childId)
            {
                // Only the entry keyed by childId is removed; Hashtable.Remove ignores ids that
                // were never stored.
                _enclosingInstance._serviceNodes.Remove(childId);
            }
        }

        #endregion

        #region IDisposable implementation

        /// <summary>
        /// Drops every stored ServiceNode, so later direct lookups on known ids throw or return
        /// false until services are registered again.
        /// </summary>
        public virtual void Dispose()
        {
            _serviceNodes.Clear();
        }

        #endregion
    }
}
