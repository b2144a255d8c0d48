/*
 * Maps tree nodes to resource keys so their labels can be re-read when the interface language
 * changes. Retranslate sets each registered node's Text to the label for its key, and Clear drops
 * every entry except those for top-level nodes.
 */
using System.Collections.Generic;
using System.Linq;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.service.navigation
{
    public class NodeTranslationRegister
    {
        private Dictionary<ITreeNode, string> translatableNodes = new Dictionary<ITreeNode, string>();

        /// <summary>
        /// Entries whose node has no parent are the top-level section nodes; they are kept because
        /// clearing the tree leaves those nodes in place, and their labels must keep following
        /// language changes.
        /// </summary>
        public void Clear()
        {
            translatableNodes = translatableNodes
              .Where(kvp => kvp.Key.Parent == null)
              .ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
        }

        public void Register(ITreeNode treeNode, string resourceKey)
        {
            translatableNodes[treeNode] = resourceKey;
        }

        public void Deregister(ITreeNode treeNode)
        {
            translatableNodes.Remove(treeNode);
        }

        public void Retranslate(IResourceManager resources)
        {
            foreach (var kvp in translatableNodes)
            {
                kvp.Key.Text = resources.GetLabel(kvp.Value);
            }
        }
    }
}
