/*
 * Declares access to child tree nodes by key, by index and by count.
 */
using System;

namespace com.mivenia.family.service.navigation
{
  public interface INodeCollection
  {
    int IndexOfKey(String key);

    ITreeNode NodeAt(int index);

    int NodeCount
    {
      get;
    }
  }
}
