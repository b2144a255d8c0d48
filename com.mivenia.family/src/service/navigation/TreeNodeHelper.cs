/*
 * Extension helpers for the navigation trees: ancestry checks, lookup of child nodes by an info's
 * key, sorted insertion that reuses an existing node with the same key, and section-to-name and
 * section-to-icon mappings. InsertNode first calls InfoNodeExists and falls back to AddNode, which
 * places the node at the index InsertionIndex computes. A null parent node yields null or -1
 * rather than an exception in all of these lookup and insert helpers.
 */
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.service.navigation.infos;
using com.mivenia.framework.common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.service.navigation;

internal static class TreeNodeHelper
{
    /// <summary>
    /// Walks up from child itself, so a node counts as a child of itself. A null parent means any
    /// non-null child counts, while a null child always gives false.
    /// </summary>
    internal static bool IsChildOf(this ITreeNode child, ITreeNode parent)
    {
        ITreeNode treeNode = child;
        while (treeNode != null)
        {
            if (parent == null)
            {
                return true;
            }
            if (Equals(treeNode, parent))
            {
                return true;
            }
            treeNode = treeNode.Parent;
        }
        return false;
    }

    internal static ITreeNode InfoNodeExists(this ITreeNode parentNode, INodeInfo info)
    {
        // Child nodes are matched by key only, so two infos with the same Key share a single node.
        int num = (parentNode != null) ? parentNode.IndexOfKey(info.Key) : -1;
        if (parentNode != null && num >= 0)
        {
            return parentNode.NodeAt(num);
        }
        return null;
    }

    /// <summary>
    /// Returns the index of the first child that the info's comparer says the info is smaller than,
    /// or the child count to append. For example, inserting B among A, C, D gives 1. The children
    /// stay sorted only if they were sorted before.
    /// </summary>
    internal static int InsertionIndex(this ITreeNode parentNode, INodeInfo info)
    {
        int count = (parentNode != null) ? parentNode.NodeCount : 0;
        for (int num = 0; parentNode != null && num < count; num++)
        {
            if (info.NodeComparer.IsSmaller(info, parentNode.NodeAt(num)))
            {
                return num;
            }
        }
        return count;
    }

    internal static ITreeNode AddNode(this ITreeNode parentNode, INodeInfo info)
    {
        ITreeNode treeNode = (parentNode != null) ? parentNode.Insert(parentNode.InsertionIndex(info), info.Key, info.Display) : null;
        if (treeNode != null)
        {
            // The same image is used whether or not the node is selected. Tag carries the info's
            // tag, which is how later code maps nodes back to persons or locations.
            treeNode.SelectedImageIndex = treeNode.ImageIndex = info.ImageIndex;
            treeNode.Tag = info.Tag;
            treeNode.ToolTipText = info.ToolTip;
        }
        return treeNode;
    }

    /// <summary>
    /// created tells callers whether a new node was made or an existing node with the same key was
    /// returned unchanged; an existing node's text, image and tag are not updated.
    /// </summary>
    internal static ITreeNode InsertNode(this ITreeNode parentNode, INodeInfo info, out bool created)
    {
        ITreeNode treeNode = parentNode.InfoNodeExists(info);
        if (treeNode == null)
        {
            created = true;
            return parentNode.AddNode(info);
        }
        created = false;
        return treeNode;
    }

    internal static ITreeNode InsertNode(this ITreeNode parentNode, INodeInfo info)
    {
        bool created;
        return parentNode.InsertNode(info, out created);
    }

    internal static string SectionName(this PersonTreeSection section)
    {
        return Converter.ConvertToString<PersonTreeSection>(section);
    }

    internal static string SectionName(this LocationTreeSection section)
    {
        return Converter.ConvertToString<LocationTreeSection>(section);
    }

    /// <summary>
    /// Every section except None has an icon. None, or any other value, throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    internal static int ImageIndex(this PersonTreeSection section)
    {
        switch (section)
        {
        case PersonTreeSection.Names:
            return PersonTreeIcons.ImageIndex(PersonTreeIcons.Names);
        case PersonTreeSection.Birthdays:
            return PersonTreeIcons.ImageIndex(PersonTreeIcons.Birthdays);
        case PersonTreeSection.Locations:
            return PersonTreeIcons.ImageIndex(PersonTreeIcons.Domiciles);
        case PersonTreeSection.Families:
            return PersonTreeIcons.ImageIndex(PersonTreeIcons.Families);
        case PersonTreeSection.LastNames:
            return PersonTreeIcons.ImageIndex(PersonTreeIcons.LastNames);
        case PersonTreeSection.StarSigns:
            return PersonTreeIcons.ImageIndex(PersonTreeIcons.StarSigns);
        default:
            throw new ArgumentOutOfRangeException("section");
        }
    }

    internal static int ImageIndex(this LocationTreeSection section)
    {
        switch (section)
        {
        case LocationTreeSection.Names:
            return LocationTreeIcons.ImageIndex(LocationTreeIcons.Locations);
        case LocationTreeSection.Cities:
            return LocationTreeIcons.ImageIndex(LocationTreeIcons.Cities);
        case LocationTreeSection.PostCodes:
            return LocationTreeIcons.ImageIndex(LocationTreeIcons.PostCodes);
        case LocationTreeSection.Countries:
            return LocationTreeIcons.ImageIndex(LocationTreeIcons.Countries);
        default:
            throw new ArgumentOutOfRangeException("section");
        }
    }

    internal static IEnumerable<PersonTreeSection> AllPersonNodeSections()
    {
        // Takes the enum's values in their numeric order and drops None, so adding an enum member
        // adds a section. ImageIndex must then also handle that new member, or it will throw.
        return Enum.GetValues(typeof(PersonTreeSection)).OfType<PersonTreeSection>().Where((PersonTreeSection s) => s != PersonTreeSection.None);
    }

    /// <summary>
    /// Lists the four location sections in this fixed order, without going through the enum.
    /// </summary>
    internal static IEnumerable<LocationTreeSection> AllLocationNodeSections()
    {
        yield return LocationTreeSection.Names;
        yield return LocationTreeSection.Cities;
        yield return LocationTreeSection.PostCodes;
        yield return LocationTreeSection.Countries;
    }
}
