using System.Collections.Generic;
using System.Linq;
using System;

namespace com.mivenia.family.dialog.anwendungsdialog.navigation
{
    /// <summary>
    /// Baum mit Informationen für Navigation
    /// </summary>
    public class ShadowTree
    {
        /// <summary>
        /// existierte Knoten nicht
        /// </summary>
        public class NodeNotFoundException : Exception
        { }

        /// <summary>
        /// Knoten existiert bereits
        /// </summary>
        public class NodeExistsException : Exception
        { }

        /// <summary>
        /// Infos zu einem Knoten
        /// einer Navigations-Baumansicht
        /// </summary>
        public class Item
        {
            readonly string _id;
            readonly string _text;
            readonly string _name;
            readonly string _imageKey;
            readonly string _selectedImageKey;

            #region Konstruktor
            /// <summary>
            /// erstellt ein Item
            /// </summary>
            /// <param name="id">eindeutige ID der Mappe</param>
            /// <param name="text">Anzeige-Text</param>
            /// <param name="name">Name (des Dialogs)</param>
            /// <param name="imageKey">Key eines Icons</param>
            /// <param name="selectedImageKey">Key eines selected-Icons</param>
            public Item(string id, string text, string name, string imageKey, string selectedImageKey)
            {
                _id = id;
                _text = text;
                _name = name;
                _imageKey = imageKey;
                _selectedImageKey = selectedImageKey;
            }
            #endregion
            #region Eigenschaften
            /// <summary>
            /// eindeutiger Id
            /// </summary>
            public string Id
            {
                get { return _id; }
            }

            /// <summary>
            /// Display-Text
            /// </summary>
            public string Text
            {
                get { return _text; }
            }

            /// <summary>
            /// Name (des Dialogs)
            /// </summary>
            public string Name
            {
                get { return _name; }
            }
            
            /// <summary>
            /// Key des Icons
            /// </summary>
            public string ImageKey
            {
                get { return _imageKey; }
            }

            /// <summary>
            /// Key des selected-Icons
            /// </summary>
            public string SelectedImageKey
            {
                get { return _selectedImageKey; }
            }
            #endregion
        }

        /// <summary>
        /// Knoten
        /// </summary>
        public class Node
        {
            readonly IList<Node> _childNodes = new List<Node>();

            #region Eigenschaften

            /// <summary>
            /// Item des Knotens
            /// </summary>
            public Item Item { get; set; }
            #endregion

            #region Öffentliche Methoden

            /// <summary>
            /// gibt den zur Id gehörigen Knoten oder null zurück 
            /// </summary>
            /// <param name="id">Id des gesuchten Knoten</param>
            public Node GetNode(string id)
            {
                // Depth-first search: the node itself is checked before its children, in insertion
                // order; a node without an Item throws here.
                if (Item.Id == id) return this;

                // The projection is lazy, so the search stops at the first child subtree that
                // contains the id.
                return _childNodes.Select(childNode => childNode.GetNode(id)).FirstOrDefault(node => node != null);
            }

            /// <summary>
            /// gibt alle Ids der direkten Kind-Knoten zurück
            /// </summary>
            /// <returns></returns>
            public IEnumerable<string> GetChildIds()
            {
                // Only direct children are listed, not deeper descendants; a node without children
                // yields an empty list.
                var ids = new List<string>();

                foreach (var childNode in _childNodes)
                {
                    ids.Add(childNode.Item.Id);
                }

                return ids;
            }

            /// <summary>
            /// hängt ein Item als Kind-Knoten an
            /// </summary>
            public void AddChild(Item item)
            {
                _childNodes.Add(new Node { Item = item });
            }

            #endregion
        }

        /// <summary>
        /// Top-level nodes; ids are unique across the whole tree, not only among siblings.
        /// </summary>
        readonly IList<Node> _rootNodes = new List<Node>();

        #region Öffentliche Methoden

        /// <summary>
        /// gibt alle Ids der Knoten zurück
        /// die nicht der eindeutigen Id
        /// untergeordnet sind
        /// </summary>
        /// <param name="beyondId">eindeutige Id</param>
        /// <returns></returns>
        public IEnumerable<string> GetNodeIds(string beyondId)
        {
            var ids = new List<string>();

            // A null or empty parent id lists the top-level nodes; otherwise the parent must exist
            // or NodeNotFoundException is thrown.
            if (string.IsNullOrEmpty(beyondId))
            {
                foreach (var rootNode in _rootNodes)
                {
                    ids.Add(rootNode.Item.Id);
                }
            }
            else
            {
                var node = FindNode(beyondId);

                if (node == null)
                {
                    throw new NodeNotFoundException();
                }

                foreach (var childId in node.GetChildIds())
                {
                    ids.Add(childId);
                }
            }

            return ids;
        }

        /// <summary>
        /// fügt einen Knoten ein
        /// </summary>
        /// <param name="id">eindeutige Id</param>
        /// <param name="beyondId">Id des übergeordneten Knoten</param>
        /// <param name="text">Anzeigetext</param>
        /// <param name="name">Name (von Dialog)</param>
        /// <param name="imageKey">Key für Icon</param>
        /// <param name="selectedImageKey">Key für selected Icon</param>
        public void AddNode(string id, string beyondId, string text, string name, string imageKey, string selectedImageKey)
        {
            // Uniqueness is checked over the entire tree before the parent is looked up, so a
            // duplicate id is reported even when the parent is also missing.
            if (FindNode(id) != null)
            {
                throw new NodeExistsException();
            }

            var item = new Item(id, text, name, imageKey, selectedImageKey);

            // A null or empty parent id adds a top-level node.
            if (string.IsNullOrEmpty(beyondId))
            {
                _rootNodes.Add(new Node { Item = item });
            }
            else
            {
                var node = FindNode(beyondId);

                if (node == null)
                {
                    throw new NodeNotFoundException();
                }

                node.AddChild(item);
            }
        }

        /// <summary>
        /// gibt den zur Id gehörigen Knoten oder null zurück
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Node FindNode(string id)
        {
            // Roots are searched in insertion order and the first match wins; returns null when no
            // node has the id.
            return _rootNodes.Select(node => node.GetNode(id)).FirstOrDefault(shadowNode => shadowNode != null);
        }

        #endregion
    }
}
