/*
 * Keeps a forest of Id nodes in memory and tells registered listeners about each change. Every
 * node has an entry in the parent map, and roots map to null. A node's child list exists only
 * while it has at least one child, so only leaves can be removed. Each mutator checks its
 * arguments, updates the maps under a lock on the instance, then calls the matching Fire method.
 * Each Fire method calls every listener synchronously while still holding that lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.service
{
	public class DefaultHierarchyManager : IHierarchyManager
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(DefaultHierarchyManager));
		/// <summary>
		/// Child to parent map; the key's presence marks a known node, and a null value marks a
		/// root.
		/// </summary>
		private readonly IDictionary _parents;
		/// <summary>
		/// Parent to child list map; an entry is present only while that list is non-empty.
		/// </summary>
		private readonly IDictionary _children;
		/// <summary>
		/// Root ids in the order they were added; RootNodes returns them in this order.
		/// </summary>
		private readonly IList _rootNodes;
		private readonly IList _listeners;
		
		public DefaultHierarchyManager() {
			using (LogManager.GetTracer(Logger)) {
				_parents = new Hashtable();
				_children = new Hashtable();
				_rootNodes = new List<Id>();
				_listeners = new ArrayList();
			}
		}
		
		/// <summary>
		/// Uses Contains rather than the indexer, because the indexer returns null both for roots
		/// and for unknown ids.
		/// </summary>
		public virtual bool IsKnownNode(Id id) {
			lock(this){
				return _parents.Contains(id);
			}
		}
		public virtual void AddRoot(Id rootId) {
			lock(this){
				if (rootId == null) {
					throw new ArgumentException("idRoot must not be null");
				}
				// Calling IsKnownNode here re-enters lock(this), which the same thread may do
				// without blocking.
				if (IsKnownNode(rootId)) {
					throw new ArgumentException("idRoot must be unknown: " + rootId);
				}
				_parents[rootId] = null;
				_rootNodes.Add(rootId);
				FireRootAdded(rootId);
			}
		}
		
		
		public virtual void RemoveRoot(Id rootId) {
			lock(this) {
				if (rootId == null) {
					throw new ArgumentException("idRoot must not be null");
				}
				if (!IsKnownNode(rootId)) {
					throw new ArgumentException("idRoot must be known: " + rootId);
				}
				// A known node whose parent is not null is a child, so RemoveChild must be used
				// for it instead.
				if (_parents[rootId] != null) {
					throw new ArgumentException("idRoot must be a root node: " + rootId);
				}
				IList children = (IList) _children[rootId];
				// An existing list always holds at least one child, so any list here means the
				// root cannot be removed.
				if (children != null) {
					throw new ArgumentException("idRoot (" + rootId + ") must not have any children: currently " + children.Count);
				}
				_parents.Remove(rootId);
				_rootNodes.Remove(rootId);
				FireRootRemoved(rootId);
			}
		}

		public virtual List<Id> RootNodes {
			get {
				lock(this) {
					// Returns a copy so callers can neither change the internal list nor see later
					// additions.
					List<Id> result = new List<Id>();
					foreach(Id id in _rootNodes) {
						result.Add(id);
					}
					return result;
				}
			}
		}
		public virtual void AddChild(Id parentId, Id childId) {
			lock(this) {
				if (parentId == null) {
					throw new ArgumentException("idParent must not be null");
				}
				if (childId == null) {
					throw new ArgumentException("idChild must not be null");
				}
				// The child is checked before the parent, so AddChild(a, a) with a known a fails
				// as "must be unknown".
				if (IsKnownNode(childId)) {
					throw new ArgumentException("idChild must be unknown: " + childId + " has parent " + _parents[childId]);
				}
				if (!IsKnownNode(parentId)) {
					throw new ArgumentException("idParent must be known: " + parentId);
				}
				IList children = (IList) _children[parentId];
				// The first child of a parent creates its list; RemoveChild deletes the list again
				// once it is empty.
				if (children == null) {
					children = new ArrayList();
					_children[parentId] = children;
				}
				children.Add(childId);
				_parents[childId] = parentId;
				FireChildAdded(parentId, childId);
			}
		}
		public virtual List<Id> GetChildren(Id parentId) {
			lock(this) {
				if (parentId == null) {
					throw new ArgumentException("idParent must not be null");
				}
				if (!IsKnownNode(parentId)) {
					throw new ArgumentException("idParent must be known");
				}
				IList children = (IList) _children[parentId];
				// A missing list means no children, so an empty copy is returned.
				if (children == null) {
					return new List<Id>();
				} else {
					List<Id> result = new List<Id>();
					foreach(Id id in children) {
						result.Add(id);
					}
					return result;
				}
			}
		}
		public virtual Id GetParentForChild(Id id) {
			lock(this) {
				if (id == null) {
					throw new ArgumentException("id must not be null");
				}
				if (!IsKnownNode(id)) {
					throw new ArgumentException("id must be known");
				}
				// Returns null when id is a root.
				return (Id) _parents[id];
			}
		}
		public virtual void RemoveChild(Id parentId, Id childId) {
			lock(this) {
				if (parentId == null) {
					throw new ArgumentException("idParent must not be null");
				}
				if (!IsKnownNode(parentId)) {
					throw new ArgumentException("idParent must be known: " + parentId);
				}
				if (childId == null) {
					throw new ArgumentException("idChild must not be null");
				}
				if (!IsKnownNode(childId)) {
					throw new ArgumentException("idChild must be known: " + childId);
				}
				// If childId is a root, its stored parent is null, so Equals(null) is false and
				// this throws.
				if (!parentId.Equals(_parents[childId])) {
					throw new ArgumentException("idChild (" + childId + ") must be a child of idParent (" + parentId + "), not child of " + GetParentForChild(childId));
				}
				IList subChildren = (IList) _children[childId];
				if (subChildren != null) {
					throw new ArgumentException("idChild (" + childId + ") must not have any children: currently " + subChildren.Count);
				}
				// This list cannot be null, because the checks above found childId recorded under
				// parentId.
				IList children = (IList) _children[parentId];
				children.Remove(childId);
				// Removing the empty list keeps the rule that an existing list is never empty,
				// which RemoveRoot and this method rely on.
				if (children.Count == 0) {
					_children.Remove(parentId);
				}
				_parents.Remove(childId);
				FireChildRemoved(parentId, childId);
			}
		}
		
		public virtual void AddHierarchyProviderListener(IHierarchyProviderListener listener) {
			// Uses the list's own lock rather than this, so listeners can be added without waiting
			// on tree changes.
			lock(_listeners.SyncRoot) {
				_listeners.Add(listener);
			}
		}
		
		public virtual void RemoveHierarchyProviderListener(IHierarchyProviderListener listener) {
			lock(_listeners.SyncRoot) {
				_listeners.Remove(listener);
			}
		}
		/// <summary>
		/// Runs inside lock(this) from the mutators, so locks are always taken as this first, then
		/// the listener lock.
		/// </summary>
		protected internal virtual void FireRootAdded(Id rootId) {
			lock (_listeners.SyncRoot) {
				foreach(IHierarchyProviderListener listener in _listeners) {
					listener.RootAdded(rootId);
				}
			}
		}
		protected internal virtual void FireRootRemoved(Id rootId) {
			lock (_listeners.SyncRoot) {
				foreach(IHierarchyProviderListener listener in _listeners) {
					listener.RootRemoved(rootId);
				}
			}
		}
		protected internal virtual void FireChildAdded(Id parentId, Id childId) {
			lock (_listeners.SyncRoot) {
				foreach(IHierarchyProviderListener listener in _listeners) {
					listener.ChildAdded(parentId, childId);
				}
			}
		}
		protected internal virtual void FireChildRemoved(Id parentId, Id childId) {
			lock (_listeners.SyncRoot) {
				foreach(IHierarchyProviderListener listener in _listeners) {
					listener.ChildRemoved(parentId, childId);
				}
			}
		}
		public virtual void Dispose() {
		}
	}
}
