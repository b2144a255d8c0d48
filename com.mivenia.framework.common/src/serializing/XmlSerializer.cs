/*
 * Writes a tree of ISerializable objects to XML and reads it back. Each object becomes an element
 * with a version attribute, an id when it has one, its non-skipped attributes and its child
 * objects. Under a parent that is not an entity list, an object with an id is written and read as
 * a reference only. References are collected while reading and resolved against the objects stored
 * by id after the whole document is loaded.
 */
namespace com.mivenia.framework.common.serializing
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml;
    using com.mivenia.framework.common.logging;

    public class XmlSerializer : ISerializer
    {
        #region ISerializer Members

        public void Write(Stream stream, ISerializable root)
        {
            _document = new XmlDocument();
            // The document is still empty here, so the declaration becomes its first child.
            var xmldecl = _document.CreateXmlDeclaration("1.0", "UTF-8", null);
            var rootNode = _document.DocumentElement;
            _document.InsertBefore(xmldecl, rootNode);
            // The root counts as an entity, so its full content is written even when it has an id.
            Serialize(root, _document, true);
            _document.Save(stream);
        }

        public bool Read(Stream stream, ISerializable root)
        {
            _document = new XmlDocument();
            // With no resolver, external resources named in the document are not fetched.
            _document.XmlResolver = null;
            _document.Load(stream);
            Guid refGuid;
            // Late bindings are resolved only after the whole tree has been read successfully,
            // when every entity is in the store.
            if (!Deserialize(_document.DocumentElement, root, true, out refGuid)) return false;
            _lateBindings.Resolve(_objectStore);
            return true;
        }

        #endregion

        public XmlSerializer()
        {
            _logger = LogManager.GetLogger(typeof (XmlSerializer));
        }

        public XmlSerializer(ILog logger)
        {
            _logger = logger;
        }

        private bool Deserialize(XmlNode xmlNode, ISerializable serializable, bool entities, out Guid refGuid)
        {
            refGuid = Guid.Empty;
            if (xmlNode.Attributes == null)
            {
                _logger.Error(string.Format("Attributes are missing for XML node <{0}>, stopping deserialization", xmlNode.Name));
                return false;
            }
            foreach (XmlAttribute xmlAttribute in xmlNode.Attributes) switch (xmlAttribute.Name)
            {
                case "version":
                    if (new ObjectVersion(xmlAttribute.Value).Matches(serializable.Version)) continue;
                    _logger.Error(string.Format("Version mismatch at node <{0}>, found version <{1}>, expected version <{2}>, stopping deserialization", xmlNode.Name, xmlAttribute.Value, serializable.Version.Value));
                    return false;
                case "id":
                    serializable.Id = new Guid(xmlAttribute.Value);
                    if (Guid.Empty.Equals(serializable.Id)) continue;
                    // A reference under a non-entity parent returns at once with its id, so for it
                    // any attributes after id, its child nodes and AfterLoad are all skipped.
                    if (!entities)
                    {
                        refGuid = serializable.Id;
                        return true;
                    }
                    // A later entity with the same id replaces the earlier one in the store.
                    _objectStore[serializable.Id] = serializable;
                    break;
                default:
                    var attribute = serializable.Attributes.FirstOrDefault(a => a.Name == xmlAttribute.Name);
                    // Attributes the object does not declare are ignored.
                    if (attribute != null) attribute.Value = xmlAttribute.Value;
                    break;
            }
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                var subNode = serializable.CreateFor(node.Name);
                if (subNode == null)
                {
                    _logger.Error(string.Format("Unknown sub-node <{0}> found beyond node <{1}>, stopping deserialization", node.Name, xmlNode.Name));
                    return false;
                }
                Guid refId;
                // Children are read as entities only if this node is an entity list.
                if (!Deserialize(node, subNode, serializable.IsEntityList, out refId))
                {
                    _logger.Error(string.Format("Failed to deserialize node <{0}>, stopping deserialization", node.Name));
                    return false;
                }
                // Registered after each child, so the parent is in the state that child left it
                // in. The child's reference id is empty unless the child was a reference.
                _lateBindings.Register(refId, serializable);
            }
            serializable.AfterLoad();
            return true;
        }

        private void Serialize(ISerializable serializable, XmlNode xmlNode, bool entities)
        {
            var node = _document.CreateElement(string.Empty, serializable.NodeName, string.Empty);
            xmlNode.AppendChild(node);
            var attribute = _document.CreateAttribute(string.Empty, serializable.Version.Name, string.Empty);
            attribute.Value = serializable.Version.Value;
            if (node.Attributes != null) node.Attributes.Append(attribute);
            var id = serializable.Id;
            if (!Guid.Empty.Equals(id))
            {
                var idAttribute = _document.CreateAttribute(string.Empty, "id", string.Empty);
                idAttribute.Value = id.ToString();
                if (node.Attributes != null) node.Attributes.Append(idAttribute);
                // Inside a non-entity parent, an object with an id is written as version and id
                // only.
                if (!entities) return;
            }
            // attributes
            foreach (var a in serializable.Attributes)
            {
                // Skippable attributes are left out, and reading then leaves their setters
                // uncalled.
                if (a.CanBeSkipped) continue;
                var atr = _document.CreateAttribute(string.Empty, a.Name, string.Empty);
                atr.Value = a.Value;
                if (node.Attributes != null) node.Attributes.Append(atr);
            }
            foreach (var sub in serializable.Nodes) Serialize(sub, node, serializable.IsEntityList);
        }

        private XmlDocument _document;
        private readonly ILog _logger;
        /// <summary>
        /// Both live as long as the serializer instance, so entries from earlier Read calls remain.
        /// </summary>
        private readonly IDictionary<Guid, ISerializable> _objectStore = new Dictionary<Guid, ISerializable>();
        private readonly LateBindings _lateBindings = new LateBindings();
    }
}
