/*
 * Compares a node to be added, given as its info, with an existing tree node.
 */
using com.mivenia.family.service.navigation.infos;

namespace com.mivenia.family.service.navigation.comparer
{
  public interface INodeComparer
  {
    bool IsSmaller(INodeInfo newNodeInfo, ITreeNode existingNode);
  }
}
