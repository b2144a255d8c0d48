/*
 * Finds how two persons are related and returns the relationship as a Route. Each Analyze call
 * searches twice, once from each person. Every search first clears and refills five directed
 * networks by walking the persons' relations recursively under the chosen mode. It then spreads
 * routes outward from the start person and keeps the first route that reaches each person. Analyze
 * keeps the better of the two routes, inverts it if it was found backwards, and shortens it.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.routing
{


  /// <summary>
  /// Erkennt Verwandtschaftsverhältnisse
  /// </summary>
  /// <example>
  /// <code>
  ///  RelationAnalyzer.WithoutFriendship.Analyze(person1, person2).Short
  /// </code>
  /// </example>
  public class RelationAnalyzer : IRelationAnalyzer
  {
    /// <summary>
    /// Consanguine follows only siblings without half or step marks, plus parents;
    /// WithoutFriendship adds partners and children; Complete adds friends. Outside Complete the
    /// friends network stays empty, so no friendship edge can appear.
    /// </summary>
    private enum Mode
    {
      Consanguine,
      WithoutFriendship,
      Complete
    }


    private readonly Mode _mode;

    /// <summary>
    /// These networks are instance fields reused by every call. Each holds both directions of a
    /// relation, and because children and parents mirror each other, child links exist even in
    /// Consanguine mode as the reverse of parent links.
    /// </summary>
    private readonly RelationNetwork _siblings = new RelationNetwork();
    private readonly RelationNetwork _partners = new RelationNetwork();
    private readonly RelationNetwork _children = new RelationNetwork();
    private readonly RelationNetwork _parents = new RelationNetwork();
    private readonly RelationNetwork _friends = new RelationNetwork();


    private RelationAnalyzer(Mode mode)
    {
      _mode = mode;
    }


    /// <summary>
    /// Umfassende Verwandtschaftsanalyse ohne Grenzen
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public static RelationAnalyzer Complete
    {
      get
      {
        var result = new RelationAnalyzer(Mode.Complete);
        return result;
      }
    }


    /// <summary>
    /// Verwandtschaftsanalyse ohne Freundschaftsbeziehungen, bei denen aber durch andere Beziehungen ermittelt ggf. die Freundschaftsbeziehungen involviert wird
    /// </summary>
    public static RelationAnalyzer WithoutFriendship
    {
      get
      {
        var result = new RelationAnalyzer(Mode.WithoutFriendship);
        return result;
      }
    }


    /// <summary>
    /// Verwandtschaftsanalyse nur mit Betrachtung der Blutsverwandschaft
    /// </summary>
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public static RelationAnalyzer Consanguine
    {
      get
      {
        var result = new RelationAnalyzer(Mode.Consanguine);
        return result;
      }
    }


    public IRelation Analyze(IPersonRouting fromPerson, IPersonRouting toPerson)
    {
      var forwardRoute = FindRoute(fromPerson, toPerson);
      var backwardRoute = FindRoute(toPerson, fromPerson);
      Route route = null;
      if(forwardRoute != null && backwardRoute != null)
      {
        // && binds tighter than ||, so the backward route wins with fewer edges, or with equal
        // edges and fewer step-sibling edges. Example: forward has 3 edges with 1 step sibling and
        // backward has 3 edges with none, so the backward route is inverted and used. On a full
        // tie the forward route is kept.
        route = backwardRoute.EdgeCount < forwardRoute.EdgeCount ||
                backwardRoute.EdgeCount == forwardRoute.EdgeCount &&
                backwardRoute.StepSiblingCount < forwardRoute.StepSiblingCount ? backwardRoute.Invert() : forwardRoute;
      }
      else if(forwardRoute != null)
      {
        route = forwardRoute;
      }
      else if(backwardRoute != null)
      {
        route = backwardRoute.Invert();
      }

      return route?.Shorten();
    }


    /// <summary>
    /// Each round first expands family relations from the persons reached by friendship in the
    /// previous round, starting with only the start person. It then adds friend edges from every
    /// routed person, and only those friends start the next round, so family ties are exhausted
    /// before any further friendship step. The loop ends when a round reaches no new friend, and
    /// the result is null if toPerson was never reached.
    /// </summary>
    private Route FindRoute(IPersonRouting fromPerson, IPersonRouting toPerson)
    {
      BuildNetwork(fromPerson, toPerson);
      var relationRouting = new Dictionary<IPersonRouting, Route>();
      // The start person gets an empty route, whose gender Route uses when both persons are the
      // same.
      relationRouting[fromPerson] = Route.Self(fromPerson.IsMale);
      var newPersons = new List<IPersonRouting> { fromPerson };
      while(newPersons.Any())
      {
        var newPersonsInThisRound = new List<IPersonRouting>();
        foreach(var person in newPersons)
        {
          RelationRoutesFor(relationRouting, person);
        }
        newPersonsInThisRound.AddRange(FriendshipRoutes(relationRouting));
        newPersons = newPersonsInThisRound;
      }

      return relationRouting.TryGetValue(toPerson, out var route) ? route : null;
    }


    /// <summary>
    /// The shared evaluated set makes the second walk skip everyone already reached. That walk
    /// still records reverse links into already evaluated persons, which can connect the two sides.
    /// </summary>
    private void BuildNetwork(IPersonRouting fromPerson, IPersonRouting toPerson)
    {
      _siblings.Clear();
      _partners.Clear();
      _children.Clear();
      _parents.Clear();
      _friends.Clear();
      var cluster = new HashSet<IPersonRouting>();
      CreateNetworkFor(fromPerson, cluster);
      if(!cluster.Contains(toPerson))
      {
        CreateNetworkFor(toPerson, cluster);
      }
    }


    /// <summary>
    /// Keys are copied with ToList because friends are added to the dictionary inside the loop.
    /// Friends added here are not expanded in this pass; they are returned to seed the next round.
    /// </summary>
    private IEnumerable<IPersonRouting> FriendshipRoutes(IDictionary<IPersonRouting, Route> cluster)
    {
      var newPersons = new List<IPersonRouting>();
      foreach(var person in cluster.Select(kvp => kvp.Key).ToList())
      {
        var route = cluster[person];
        var node = _friends.GetNodeFor(person);
        if(node != null)
        {
          foreach(var friend in node.Relatives)
          {
            if(!cluster.ContainsKey(friend))
            {
              cluster[friend] = route.AddEdge(new Edge(person, friend, TypeOfEdge.Friend, node[friend], 1, 1));
              newPersons.Add(friend);
            }
          }
        }
      }
      return newPersons;
    }


    /// <summary>
    /// Sibling links are skipped after a sibling edge, so two sibling steps never follow each
    /// other. The order siblings, partners, children, parents decides which route a person keeps
    /// when reachable several ways, since the first stored route wins.
    /// </summary>
    private void RelationRoutesFor(IDictionary<IPersonRouting, Route> relationRouting, IPersonRouting fromPerson)
    {
      var route = relationRouting[fromPerson];
      var newPersons = new List<IPersonRouting>();
      if(!route.EndsWithType(TypeOfEdge.Sibling))
      {
        RouteForType(relationRouting, fromPerson, route, _siblings, TypeOfEdge.Sibling, newPersons);
      }
      RouteForType(relationRouting, fromPerson, route, _partners, TypeOfEdge.Partner, newPersons);
      RouteForType(relationRouting, fromPerson, route, _children, TypeOfEdge.Child, newPersons);
      RouteForType(relationRouting, fromPerson, route, _parents, TypeOfEdge.Parent, newPersons);
      foreach(var person in newPersons)
      {
        RelationRoutesFor(relationRouting, person);
      }
    }


    /// <summary>
    /// node is null when fromPerson has no relation of this type. Each relative without a route yet
    /// gets the current route plus one edge with that link's attributes.
    /// </summary>
    private void RouteForType(IDictionary<IPersonRouting, Route> relationRouting, IPersonRouting fromPerson, Route route, RelationNetwork releativesOfType, TypeOfEdge typeOfEdge, List<IPersonRouting> newPersons)
    {
      var node = releativesOfType.GetNodeFor(fromPerson);
      if(node != null)
      {
        foreach(var person in node.Relatives)
        {
          if(!relationRouting.ContainsKey(person))
          {
            relationRouting[person] = route.AddEdge(new Edge(fromPerson, person, typeOfEdge, node[person], 1, 1));
            newPersons.Add(person);
          }
        }
      }
    }


    /// <summary>
    /// Ermittelt rekursiv alle Personen, die mit einer Person in Beziehung stehen
    /// </summary>
    /// <param name="person">Person</param>
    /// <param name="evaluated">Bereits ausgewertete Personen</param>
    private void CreateNetworkFor(IPersonRouting person, ISet<IPersonRouting> evaluated)
    {
      // Marking the person before building its relations stops the recursion through
      // DefineRelation from returning to it, which ends the walk on cycles.
      evaluated.Add(person);

      BuildSiblingsFor(person, evaluated);
      if(_mode != Mode.Consanguine)
      {
        BuildPartnersFor(person, evaluated);
      }
      if(_mode != Mode.Consanguine)
      {
        BuildChildrenFor(person, evaluated);
      }
      BuildParentsFor(person, evaluated);
      if(_mode == Mode.Complete)
      {
        BuildFriendsFor(person, evaluated);
      }
    }


    /// <summary>
    /// Siblings, partners and friends are their own reverse, so the reverse entry lands in the same
    /// network.
    /// </summary>
    private RelationNetwork Opposite(RelationNetwork network)
    {
      if(network == _children)
      {
        return _parents;
      }
      if(network == _parents)
      {
        return _children;
      }
      return network;
    }


    /// <summary>
    /// The forward entry always overwrites, but the reverse entry is written only when missing, so
    /// an earlier reverse link keeps its own attributes.
    /// </summary>
    private void DefineRelation(RelationNetwork network, IPersonRouting fromPerson, IPersonRouting toPerson, RelationAttributes attributes, ISet<IPersonRouting> evaluated)
    {
      network.DefineRelation(fromPerson, toPerson, attributes);
      var opposite = Opposite(network);
      if(!opposite.ContainsRelation(toPerson, fromPerson))
      {
        opposite.DefineRelation(toPerson, fromPerson, attributes);
      }

      if(!evaluated.Contains(toPerson))
      {
        CreateNetworkFor(toPerson, evaluated);
      }
    }


    private void BuildSiblingsFor(IPersonRouting person, ISet<IPersonRouting> evaluated)
    {
      foreach(var sibling in person.Siblings)
      {
        var attributes = sibling.Value;
        // Consanguine mode leaves out half and step siblings; every other mode keeps all siblings.
        if(_mode != Mode.Consanguine || !(attributes.IsHalf || attributes.IsStep))
        {
          DefineRelation(_siblings, person, sibling.Key, attributes, evaluated);
        }
      }
    }


    private void BuildPartnersFor(IPersonRouting person, ISet<IPersonRouting> evaluated)
    {
      foreach(var partner in person.Partners)
      {
        DefineRelation(_partners, person, partner.Key, partner.Value, evaluated);
      }
    }


    private void BuildChildrenFor(IPersonRouting person, ISet<IPersonRouting> evaluated)
    {
      foreach(var child in person.Children)
      {
        DefineRelation(_children, person, child.Key, child.Value, evaluated);
      }
    }


    private void BuildParentsFor(IPersonRouting person, ISet<IPersonRouting> evaluated)
    {
      foreach(var parent in person.Parents)
      {
        DefineRelation(_parents, person, parent.Key, parent.Value, evaluated);
      }
    }


    private void BuildFriendsFor(IPersonRouting person, ISet<IPersonRouting> evaluated)
    {
      foreach(var friend in person.Friends)
      {
        // Friends arrive as plain persons, so every friendship link gets attributes with no flag
        // set.
        DefineRelation(_friends, person, friend, RelationAttributes.None(), evaluated);
      }
    }
  }
}
