/*
 * Describes a node before it enters a tree. It gives the node's key, display text, whether that
 * text is translatable, a tooltip, an image index and a tag, plus the comparer that goes with it.
 */
using System;
using com.mivenia.family.service.navigation.comparer;

namespace com.mivenia.family.service.navigation.infos
{
  public interface INodeInfo
  {
    String Key
    {
      get;
    }

    String Display
    {
      get;
    }

    bool IsTranslatable
    {
      get;
    }

    String ToolTip
    {
      get;
    }

    int ImageIndex
    {
      get;
    }

    Object Tag
    {
      get;
    }

    INodeComparer NodeComparer
    {
      get;
    }
  }
}
