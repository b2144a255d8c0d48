/*
 * Keeps a two-level index from object to section to the list of tree nodes that show that object,
 * so callers can find and remove the nodes for one object in one section. Register creates both
 * levels on demand and ignores a node that is already listed. Deregister removes a node and prunes
 * any level it leaves empty, so Sections reports only sections that still hold nodes. Lookups
 * return fresh lists, never the stored ones.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.service.navigation {
  /// <summary>
  /// Keeps track of the tree nodes that go along with a given object and section.
  /// </summary>
  /// <typeparam name="TObj">type of objects</typeparam>
  /// <typeparam name="TSection">type of sections</typeparam>
  public class NodeRegister<TObj, TSection> {

    /// <summary>
    /// Keys use the default equality of TObj and TSection, and a null object key makes the
    /// Dictionary throw.
    /// </summary>
    private readonly Dictionary<TObj, IDictionary<TSection /* sections */, IList<ITreeNode>>> _nodes =
      new Dictionary<TObj, IDictionary<TSection, IList<ITreeNode>>>();

    /// <summary>
    /// Clears all registrations.
    /// </summary>
    public void Clear() {
      _nodes.Clear();
    }

    /// <summary>
    /// Gets all nodes that exist for a given section of an object.
    /// </summary>
    public IList<ITreeNode> NodesOfSection(TObj obj, TSection section) {

      IDictionary<TSection, IList<ITreeNode>> sections;
      if (_nodes.TryGetValue(obj, out sections)) {
        IList<ITreeNode> nodes;
        if (sections.TryGetValue(section, out nodes)) {
          // A copy is returned so the caller can deregister nodes while iterating the result
          // without changing the list being read.
          return nodes.ToList();
        }
      }

      return new List<ITreeNode>();
    }

    /// <summary>
    /// Gets all sections that exist for a given object.
    /// </summary>
    public IList<TSection> Sections(TObj obj) {
      IDictionary<TSection, IList<ITreeNode>> sections;
      if (_nodes.TryGetValue(obj, out sections)) return sections.Keys.ToList();
      return new List<TSection>();
    }

    /// <summary>
    /// Registers an object and section with a node.
    /// </summary>
    public void Register(TObj obj, TSection section, ITreeNode node) {

      // Ensure object
      if (!_nodes.ContainsKey(obj))
        _nodes[obj] = new Dictionary<TSection, IList<ITreeNode>>();

      // Ensure section
      if (!_nodes[obj].ContainsKey(section))
        _nodes[obj][section] = new List<ITreeNode>();

      // Add new registration
      if (!_nodes[obj][section].Contains(node))
        _nodes[obj][section].Add(node);

    }

    /// <summary>
    /// Deregisters an object, section and node tuple.
    /// </summary>
    public void Deregister(TSection section, TObj obj, ITreeNode node) {

      IDictionary<TSection /* sections */, IList<ITreeNode>> sections;
      if (_nodes.TryGetValue(obj, out sections)) {
        IList<ITreeNode> nodes;
        if (sections.TryGetValue(section, out nodes)) {
          nodes.Remove(node);
          // Example: an object has node n1 under Cities and node n2 under PostCodes. Removing n1
          // drops the Cities entry, and removing n2 then drops the object itself. Note that the
          // parameter order here is section before object, unlike Register.
          if (!nodes.Any())
            sections.Remove(section);
          if (!sections.Any())
            _nodes.Remove(obj);
        }
      }

    }

  }
}
