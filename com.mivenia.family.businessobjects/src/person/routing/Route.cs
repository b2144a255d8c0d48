using System.Collections.Generic;
using System.Linq;

using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing.patterns;

namespace com.mivenia.family.businessobjects.person.routing
{
  /// <summary>
  /// Aufbau einer ermittelten Beziehung  
  /// </summary>
  internal class Route : IRelation
  {
    private readonly bool _isMale;

    public Route() : this(false)

    {
    }

    private readonly IList<Edge> _edges = new List<Edge>();

    
    private Route(bool isMale)
    {
      _isMale = isMale;
    }


    public static Route Self(bool isMale)
    {
      return new Route(isMale);
    }


    private Route(IEnumerable<Edge> edges)
    {
      foreach(var edge in edges)
      {
        _edges.Add(edge);
      }
    }


    public int EdgeCount => _edges.Count;


    public int StepSiblingCount => _edges.Count(e => e.Type == TypeOfEdge.Sibling && e.Attributes.IsStep);


    /// <summary>
    /// Erzeugt eine neue Route, indem sich diese Route um eine neue Kante erweitert wird
    /// </summary>
    /// <param name="edge">Die anzuhängende Kante</param>
    /// <returns>Route mit der Kante</returns>
    public Route AddEdge(Edge edge)
    {
      // Copies the edges, so routes stored for other people are never changed by extending this
      // one.
      Route result = new Route(_edges) { _edges = { edge } };
      return result;
    }


    /// <summary>
    /// Verkürzt eine Route, sofern die Kanten sich gegenseitig aufheben
    /// </summary>
    /// <returns>Verkürzte Route</returns>
    public IRelation Shorten()
    {
      // If a married partner's step parent is reached, the route is rewritten through the blood
      // parent who is that step parent's partner, so the description uses known in-law terms.
      for(var i = 1; i < _edges.Count; i++)
      {
        var stepParent = _edges[i];
        var currentPattern = _edges[i - 1];
        if(currentPattern.Type == TypeOfEdge.Partner && RelationPattern.HasMarriage(currentPattern) && stepParent.Type == TypeOfEdge.Parent && stepParent.Attributes.IsStep &&
           stepParent.Distance == 1)
        {
          var parent = stepParent.FromPerson.Parents.
                                  FirstOrDefault(p => !p.Value.IsStep && p.Key.Partners.ContainsKey(stepParent.ToPerson));
          if(parent.Key != null)
          {
            var newEdges = _edges.Take(i).ToList();
            newEdges.Add(new Edge(stepParent.FromPerson, parent.Key, TypeOfEdge.Parent, parent.Value, 1, 1));
            newEdges.Add(new Edge(parent.Key, stepParent.ToPerson, TypeOfEdge.Partner, parent.Key.Partners[stepParent.ToPerson], 1, 1));
            newEdges.AddRange(_edges.Skip(i + 1));
            return new Route(newEdges).Shorten();
          }
        }
      }
      // Tries windows from longest to shortest. The best-ranked pattern is merged into one edge
      // and the whole route is shortened again; it ends when no window ranks above 0.
      for(var l = _edges.Count; l > 1; l--)
      {
        var bestRanking = 0;
        var bestFrame = 0;
        Shortening bestShortening = null;
        for(var i = 0; i <= _edges.Count - l; i++)
        {
          var shortening = new Shortening(_edges.Skip(i).Take(l));
          var rank = shortening.Rank();
          if(rank > bestRanking)
          {
            bestRanking = rank;
            bestFrame = i;
            bestShortening = shortening;
          }
        }
        if(bestShortening != null)
        {
          // The new route takes the default gender, which matters only for routes with no edges.
          var result = new Route();
          for(var i = 0; i < bestFrame; i++)
          {
            result._edges.Add(_edges[i]);
          }
          result._edges.Add(bestShortening.Shorten());
          for(var i = bestFrame + l; i < _edges.Count; i++)
          {
            result._edges.Add(_edges[i]);
          }

          return result.Shorten();
        }
      }
      return this;
    }


    /// <summary>
    /// Invertiert eine Route, d.h. das Ziel wird zum Start
    /// </summary>
    public Route Invert()
    {
      Route route = new Route();
      for(var i = _edges.Count - 1; i >= 0; i--)
      {
        route._edges.Add(_edges[i].Invert());
      }
      return route;
    }


    /// <summary>
    /// Abfrage, ob eine Route bereits mit einer bestimmten Verbindung endet
    /// </summary>
    /// <param name="type">Verbindungstyp, der am Ende stehen soll</param>
    public bool EndsWithType(TypeOfEdge type)
    {
      return _edges.Any() && _edges.Last().Type == type;
    }


    /// <summary>
    /// Zeigt die Beziehung in einer Kurzschreibweise an
    /// </summary>
    public string Short => Describe(true);


    /// <summary>
    /// Zeigt die Beziehung in einer umgangssprachlichen Beschreibung an
    /// </summary>
    public string Detailed => Describe(false);

    /// <summary>
    /// Prüft, ob eine Beziehung auf Blutsverwandschaft beruht
    /// </summary>
    public bool Consanguine
    {
      get { return _edges.All(e => e.Consanguine); }
    }
    
    
    private string Describe(bool shortForm)
    {
      // A route with no edges means the same person at both ends.
      if(!_edges.Any())
      {
        return _isMale ? "Stammhalter" : "Stammhalterin";
      }
      var result = new System.Text.StringBuilder();
      for(var i = _edges.Count - 1; i >= 0; i--)
      {
        result.Append(_edges[i].Describe(shortForm, i == _edges.Count - 1));
      }
      return result.ToString();
    }
  }
}
