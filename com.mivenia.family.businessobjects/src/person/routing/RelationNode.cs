using System.Collections.Generic;
using System.Linq;

using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.routing
{

  /// <summary>
  /// Knoten, der alle Personen kennt, mit denen er über die gleiche Beziehung verbunden ist
  /// </summary>
  internal class RelationNode
  {
    private readonly IDictionary<IPersonRouting, RelationAttributes> _node = new Dictionary<IPersonRouting, RelationAttributes>();


    /// <summary>
    /// Lazy view; enumerating it while the node is changed will throw.
    /// </summary>
    public IEnumerable<IPersonRouting> Relatives => _node.Select(n => n.Key);


    /// <remarks>Prüft nicht, ob die Beziehung gegenseitig ist</remarks>
    public bool Contains(IPersonRouting person)
    {
      return _node.ContainsKey(person);
    }


    /// <summary>
    /// The getter throws KeyNotFoundException for a person who is not linked; callers only use keys
    /// taken from Relatives.
    /// </summary>
    public RelationAttributes this[IPersonRouting forPerson]
    {
      get => _node[forPerson];
      set => _node[forPerson] = value;
    }
  }
}
