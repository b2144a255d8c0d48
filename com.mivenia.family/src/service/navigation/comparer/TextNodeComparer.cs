/*
 * Decides whether a new node sorts before an existing one by an ordinal comparison of the new
 * info's Display with the existing node's Text.
 */
using System;

namespace com.mivenia.family.service.navigation.comparer {
	internal class TextNodeComparer : INodeComparer {

    public bool IsSmaller(infos.INodeInfo newNodeInfo, ITreeNode existingNode) {

      // Null becomes an empty string, so text-less nodes sort first: "" is smaller than "A".
      string newNodeNameToken = String.IsNullOrEmpty(newNodeInfo.Display) ? String.Empty : newNodeInfo.Display;
      string existingNodeNameToken = String.IsNullOrEmpty(existingNode.Text) ? String.Empty : existingNode.Text;

      return String.CompareOrdinal(newNodeNameToken, existingNodeNameToken) < 0;
    }

  }
}
