/*
 * Stores one kind of relation as a directed map from a person to a RelationNode of related persons
 * and their attributes. An entry from A to B implies nothing about B to A.
 */
using System.Collections.Generic;

using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.routing
{

  internal class RelationNetwork
  {
    private readonly IDictionary<IPersonRouting, RelationNode> _network = new Dictionary<IPersonRouting, RelationNode>();


    /// <summary>
    /// Returns null when the person has no relation of this kind.
    /// </summary>
    public RelationNode GetNodeFor(IPersonRouting person)
    {
      return _network.TryGetValue(person, out var node) ? node : null;
    }


    /// <summary>
    /// The node is created on first use, and defining the same pair again replaces its attributes.
    /// </summary>
    public void DefineRelation(IPersonRouting fromPerson, IPersonRouting toPerson, RelationAttributes attributes)
    {
      if(!_network.ContainsKey(fromPerson))
      {
        _network[fromPerson] = new RelationNode();
      }
      _network[fromPerson][toPerson] = attributes;
    }


    public bool ContainsRelation(IPersonRouting fromPerson, IPersonRouting toPerson)
    {
      return _network.ContainsKey(fromPerson) && _network[fromPerson].Contains(toPerson);
    }


    public void Clear()
    {
      _network.Clear();
    }
  }
}
