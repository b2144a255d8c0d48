/*
 * Decides whether a new node sorts before an existing one by comparing their StarSign Tags as
 * integers.
 */
namespace com.mivenia.family.service.navigation.comparer {
  internal class StarSignNodeComparer : INodeComparer {

    public bool IsSmaller(infos.INodeInfo newNodeInfo, ITreeNode existingNode) {

      // A Tag that is not a StarSign becomes 0 for the new node but StarSign.Unknown for the
      // existing node, so the two fallbacks agree only if Unknown has the value 0.
      int newNodePosition = newNodeInfo.Tag is businessobjects.person.enums.StarSign ? (int)(businessobjects.person.enums.StarSign)newNodeInfo.Tag : 0;
      businessobjects.person.enums.StarSign existingNodePosition = existingNode.Tag is businessobjects.person.enums.StarSign ? (businessobjects.person.enums.StarSign)existingNode.Tag : businessobjects.person.enums.StarSign.Unknown;

      return newNodePosition < (int)existingNodePosition;
    }

  }
}
