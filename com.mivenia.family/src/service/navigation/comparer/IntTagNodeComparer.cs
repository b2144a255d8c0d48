/*
 * Decides whether a new node sorts before an existing one by comparing their int Tags, with any
 * non-int Tag treated as 0.
 */
namespace com.mivenia.family.service.navigation.comparer {
	internal class IntTagNodeComparer : INodeComparer {

    public bool IsSmaller(infos.INodeInfo newNodeInfo, ITreeNode existingNode) {

      int newNodePosition = newNodeInfo.Tag is int ? (int)newNodeInfo.Tag : 0;
      int existingNodePosition = existingNode.Tag is int ? (int)existingNode.Tag : 0;

      return newNodePosition < existingNodePosition;
    }

  }
}
