/*
 * Keeps a tree of sections in sync with a set of objects, where each object can appear as nodes
 * under several sections, possibly nested below shared info nodes. Derived classes supply the
 * sections, keys, images, node infos and the mapping from node back to object, while this class
 * creates the section roots, inserts and removes object nodes and selects them. objectNodes
 * records which nodes show which object in which section, and nodeTranslater records which nodes
 * carry translated labels; both must be updated whenever a node is added or removed. The
 * constructor builds the section roots at once, and Clear empties them without removing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.service.navigation.context;
using com.mivenia.family.service.navigation.hierarchies;
using com.mivenia.family.service.navigation.infos;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.service.navigation
{
    public abstract class TreeNavigation<TObj, TSection> : ITreeNavigation<TObj, TSection>
        where TObj: class
    {

        private readonly ITreeView<TObj> treeView;
        private readonly IResourceManager resources;

        protected abstract TSection NoSection { get; }
        protected abstract IEnumerable<TSection> TreeSections { get; }

        protected abstract string SectionKey(TSection section);
        protected abstract INodeInfo CreateNodeInfo(TObj obj, string tooltipTemplate);
        protected abstract void AddObjectToSections(TObj obj);
        protected abstract void AddObjectToAdditionalSections(TObj obj);
        protected abstract int SectionImageIndex(TSection section);
        protected abstract TObj ObjectOfNode(ITreeNode node);
        protected abstract string TooltipTemplate(TSection section, TObj obj);
        protected abstract string TooltipTemplate(ITreeNode node);

        private readonly NodeRegister<TObj, TSection> objectNodes = new NodeRegister<TObj, TSection>();
        private readonly NodeTranslationRegister nodeTranslater = new NodeTranslationRegister();

        /// <summary>
        /// BuildTree calls the abstract TreeSections, SectionKey and SectionImageIndex before a
        /// derived constructor body runs, so those overrides must not rely on fields that
        /// constructor sets.
        /// </summary>
        protected TreeNavigation(ITreeView<TObj> treeView, IResourceManager resources)
        {
            this.treeView = treeView;
            this.resources = resources;

            BuildTree();
        }

        protected IResourceManager Resources
        {
            get { return resources; }
        }

        public IDisposable SuspendLayout()
        {
            return new TreeSuspension<TObj>(treeView);
        }

        public IDisposable KeepSelection()
        {
            // The returned scope receives delegates for reactivating an object and for reading the
            // object of a node.
            return new ActiveItemContext<TObj>(treeView, p => ActivateObject(p), n => ObjectOfNode(n));
        }

        public void ResourceLanguageChange()
        {
            nodeTranslater.Retranslate(resources);
        }

        /// <summary>
        /// Only the children of each section root are cleared; the roots stay, and the translation
        /// register keeps their entries, so the tree needs no rebuild afterwards.
        /// </summary>
        public virtual void Clear()
        {
            nodeTranslater.Clear();
            objectNodes.Clear();
            for (int i = 0; i < treeView.NodeCount; ++i)
                treeView.NodeAt(i).Clear();
            treeView.Refresh();
        }

        public virtual HierarchyOptionItem[] AdditionalMenuItems(ITreeNode node)
        {
            return new HierarchyOptionItem[0];
        }

        public bool ShowObjectInSection(TObj obj, TSection section)
        {
            foreach (var s in TreeSections)
            {
                ITreeNode node = SectionNode(s);
                if (node == null) continue;
                node.Expand(s.Equals(section));
            }
            return !section.Equals(NoSection) && ActivateObject(obj);
        }

        /// <summary>
        /// Sections are tried in TreeSections order and only expanded ones count; in the first that
        /// holds nodes for the object, the first node is selected, all its nodes are scrolled into
        /// view, and true is returned.
        /// </summary>
        public bool ActivateObject(TObj obj)
        {
            foreach (TSection section in TreeSections)
            {
                ITreeNode sectionNode = SectionNode(section);
                
                if (sectionNode == null || !sectionNode.IsExpanded) 
                    continue;
                IList<ITreeNode> personNodes = objectNodes.NodesOfSection(obj, section);
                if (!personNodes.Any()) continue;
                treeView.SelectedNode = personNodes.First();
                
                foreach( var node in personNodes ) node.EnsureVisible();
                return true;
            }
            return false;
        }

        public TObj ObjectSelectedInSection(TSection section)
        {
            ITreeNode selectedNode = treeView.SelectedNode;
            if (selectedNode == null) return null;
            TObj obj = ObjectOfNode(selectedNode);
            // The selected node is returned only when it is one of the object's registered nodes
            // in this section, so an object selected in another section gives null; Contains
            // relies on node Equals, as ObjectTreeView returns a new wrapper for SelectedNode on
            // each call.
            return obj != null && objectNodes.NodesOfSection(obj, section).Contains(selectedNode) ? obj : null;
        }

        public void RemoveObject(TObj obj)
        {
            foreach (TSection section in objectNodes.Sections(obj))
            {
                // A null parent removes every node of the object in that section.
                RemoveFromSection(section, null, obj);
            }
        }

        public virtual void RenameObject(TObj obj)
        {
            foreach (TSection section in objectNodes.Sections(obj))
            {
                foreach (ITreeNode node in objectNodes.NodesOfSection(obj, section))
                {
                    // Each node is removed and rebuilt from a fresh node info, keeping the tooltip
                    // template read from the existing node.
                    ReplaceNode(obj, section, node, TooltipTemplate(node));
                }
            }
        }

        public void AddObject(TObj obj)
        {
            if (obj == null) return;
            AddObjectToSections(obj);
            AddObjectToAdditionalSections(obj);
        }

        public void RemoveSection(TSection section)
        {
            ITreeNode sectionNode = SectionNode(section);
            RemoveSection(section, sectionNode);
            // Registrations are dropped first, while the child nodes can still be walked; clearing
            // then removes the children but leaves the section root itself.
            sectionNode.Clear();
        }

        /// <summary>
        /// With doRoot set, nodeInfos is walked as a path of nested info nodes below the section,
        /// creating missing ones, and the object node is added under the last. Without it, the path
        /// is only followed; a missing step returns with no change, otherwise the object's nodes
        /// under the last info node are removed.
        /// </summary>
        protected void AddNodeInfo(bool doRoot, TSection section, TObj obj, IEnumerable<INodeInfo> nodeInfos)
        {
            ITreeNode sectionNode = SectionNode(section);
            if (sectionNode == null) return;

            ITreeNode infoNode = sectionNode;
            foreach (var info in nodeInfos)
            {
                if (doRoot)
                    infoNode = info.IsTranslatable
                        ? AddNodeTranslatable(infoNode, info)
                        : infoNode.InsertNode(info);
                else
                    infoNode = infoNode.InfoNodeExists(info);
                if (infoNode == null) return;
            }

            if (doRoot) AddNode(section, infoNode, obj, TooltipTemplate(section, obj));
            else RemoveFromSection(section, infoNode, obj);
            
            OnNodeChanged(infoNode, doRoot);
        }

        /// <summary>
        /// Removes each matching object node, then climbs towards the section and also removes each
        /// parent that has become empty, stopping at the section root or at the first parent that
        /// still has children. Example: section &gt; info A &gt; person; removing the person
        /// empties A, so A is removed from the section too.
        /// </summary>
        protected void RemoveFromSection(TSection section, ITreeNode parentNode, TObj obj)
        {
            ITreeNode sectionNode = SectionNode(section);
            var nodes = objectNodes.NodesOfSection(obj, section);
            // With a parent given, only object nodes below it are affected, so the same object in
            // another branch of the section stays.
            var xNodes = parentNode == null ? nodes : nodes.Where(n => n.IsChildOf(parentNode)).ToList();
            foreach (ITreeNode node in xNodes)
            {
                ITreeNode n = node;
                ITreeNode p = n.Parent;

                while (p != null)
                {
                    p.Remove(n);
                    nodeTranslater.Deregister(n);
                    n = p;
                    // The section root is never removed, and a parent that still holds other
                    // children ends the climb.
                    p = object.Equals(p, sectionNode) || p.NodeCount > 0 ? null : p.Parent;
                }
                
                objectNodes.Deregister(section, obj, node);
            }
        }

        protected ITreeNode SectionNode(TSection section)
        {
            int rootIndex = treeView.IndexOfKey(SectionKey(section));
            if (rootIndex < 0) return null;
            return treeView.NodeAt(rootIndex);
        }

        protected virtual void OnNodeChanged(ITreeNode node, bool added)
        {
        }

        private void BuildTree()
        {
            foreach (TSection section in TreeSections)
            {
                BuildTreeSection(section, SectionImageIndex(section));
            }
        }

        /// <summary>
        /// Walks depth-first so every descendant is deregistered from both registers; nodes with no
        /// object are only deregistered from translation.
        /// </summary>
        private void RemoveSection(TSection section, ITreeNode parentNode)
        {
            for (int i = 0; i < parentNode.NodeCount; ++i)
            {
                ITreeNode node = parentNode.NodeAt(i);
                RemoveSection(section, node);
                nodeTranslater.Deregister(node);
                TObj obj = ObjectOfNode(node);
                if (obj == null) continue;
                objectNodes.Deregister(section, obj, node);
            }
        }

        private void ReplaceNode(TObj obj, TSection section, ITreeNode node, string tooltipTemplate)
        {
            ITreeNode parentNode = node.Parent;
            if (parentNode == null) return;
            // A selected node hands the selection to its parent meanwhile and takes it back: removed
            // while selected, the tree would select a neighbour, and with it another person.
            bool selected = node.Equals(treeView.SelectedNode);
            if (selected) treeView.SelectedNode = parentNode;
            parentNode.Remove(node);
            nodeTranslater.Deregister(node);
            objectNodes.Deregister(section, obj, node);
            AddNode(section, parentNode, obj, tooltipTemplate);
            if (selected) treeView.SelectedNode = objectNodes.NodesOfSection(obj, section).LastOrDefault();
        }

        private void AddNode(TSection section, ITreeNode parentNode, TObj obj, string tooltipTemplate)
        {
            INodeInfo nodeInfo = CreateNodeInfo(obj, tooltipTemplate);
            bool isNew;
            ITreeNode node = parentNode.InsertNode(nodeInfo, out isNew);
            while (node != null)
            {
                // The loop body runs at most once and only guards against a null node; an existing
                // node matching the info gets its images, tooltip and tag refreshed as well.
                node.SelectedImageIndex = node.ImageIndex = nodeInfo.ImageIndex;
                node.ToolTipText = nodeInfo.ToolTip;
                node.Tag = nodeInfo.Tag;
                break;
            }
            // Only newly inserted nodes are registered, so a node found again is not recorded
            // twice.
            if (isNew) objectNodes.Register(obj, section, node);
        }

        private void BuildTreeSection(TSection section, int imageIndex)
        {
            string sectionKey = SectionKey(section);
            // The section key also serves as the resource key for the root's label, which is why
            // it is registered for retranslation under that key.
            ITreeNode n = treeView.Add(sectionKey, resources.GetLabel(sectionKey));
            while (n != null)
            {
                nodeTranslater.Register(n, sectionKey);
                n.SelectedImageIndex = n.ImageIndex = imageIndex;
                break;
            }
        }

        private ITreeNode AddNodeTranslatable(ITreeNode parentNode, INodeInfo child)
        {
            bool isNew;
            ITreeNode n = parentNode.InsertNode(child, out isNew);
            // Only newly created nodes are registered with the info's key; an existing node keeps
            // its current registration.
            while (n != null && isNew)
            {
                nodeTranslater.Register(n, child.Key);
                break;
            }
            return n;
        }
    }
}
