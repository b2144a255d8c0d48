/*
 * Represents one directed step of a relationship route from FromPerson to ToPerson. The step
 * carries a relation type, half/step/ex attributes, a distance and a degree, none of which change
 * after construction. Consanguine classifies the step as a blood tie, and Invert swaps its ends so
 * a route can be read the other way. Describe builds the German wording in three stages:
 * TypeString picks article, prefix and gender from ToPerson, TypeDescription chooses the
 * type-specific description object, and SpellCheck joins the prefix to the word.
 */
using System;

using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing.descriptions;

namespace com.mivenia.family.businessobjects.person.routing
{

  internal class Edge
  {
    private readonly TypeOfEdge _type;
    private readonly RelationAttributes _relationAttributes;
    /// <summary>
    /// Distance and degree only reach the description objects and Invert; edges built in
    /// RelationAnalyzer use 1 for both.
    /// </summary>
    private readonly int _distance;
    private readonly int _degree;
    private readonly IPersonRouting _fromPerson;
    private readonly IPersonRouting _toPerson;


    public Edge(IPersonRouting fromPerson, IPersonRouting toPerson, TypeOfEdge type, RelationAttributes relationAttributes, int distance, int degree)
    {
      _fromPerson = fromPerson;
      _toPerson = toPerson;
      _type = type;
      _relationAttributes = relationAttributes;
      _distance = distance;
      _degree = degree;
    }


    public TypeOfEdge Type => _type;


    public IPersonRouting FromPerson => _fromPerson;


    public IPersonRouting ToPerson => _toPerson;


    public RelationAttributes Attributes => _relationAttributes;


    public int Distance => _distance;


    /// <summary>
    /// Siblings, children, parents, nephews, uncles and cousins are blood ties unless marked step,
    /// and half ties still count. Partner, friend, in-law and Schwippschwager edges never count. An
    /// enum value not listed here throws ArgumentOutOfRangeException.
    /// </summary>
    public bool Consanguine
    {
      get
      {
        switch(_type)
        {
          case TypeOfEdge.Sibling:
            return !_relationAttributes.IsStep;
          case TypeOfEdge.Partner:
            return false;
          case TypeOfEdge.Child:
            return !_relationAttributes.IsStep;
          case TypeOfEdge.Parent:
            return !_relationAttributes.IsStep;
          case TypeOfEdge.Friend:
            return false;
          case TypeOfEdge.SiblingInLaw:
            return false;
          case TypeOfEdge.ParentInLaw:
            return false;
          case TypeOfEdge.ChildInLaw:
            return false;
          case TypeOfEdge.Nephew:
            return !_relationAttributes.IsStep;
          case TypeOfEdge.Uncle:
            return !_relationAttributes.IsStep;
          case TypeOfEdge.Cousin:
            return !_relationAttributes.IsStep;
          case TypeOfEdge.Schwippschwager:
            return false;
          default:
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    /// <summary>
    /// Route.Describe calls this from its last edge to its first and passes first only for the last
    /// edge. Every later part gets a separator (a space in short form, a comma otherwise) and
    /// genitive wording, and the long form also names FromPerson after "von".
    /// </summary>
    public string Describe(bool shortForm, bool first)
    {
      var result = new System.Text.StringBuilder();
      if(!first)
      {
        result.Append(shortForm ? " " : ", ");
      }
      result.Append(SpellCheck(TypeString(!first)));
      if(!shortForm)
      {
        result.Append(string.Format(" von {0}", _fromPerson.DisplayingName));
      }
      
      return result.ToString();
    }

    public Edge Invert()
    {
      return new Edge(_toPerson, _fromPerson, InvertType(), _relationAttributes, _distance, _degree);
    }

    /// <summary>
    /// Only Child and Parent swap; every other type is returned unchanged.
    /// </summary>
    private TypeOfEdge InvertType()
    {
      switch(_type)
      {
        case TypeOfEdge.Child:
          return TypeOfEdge.Parent;
        case TypeOfEdge.Parent:
          return TypeOfEdge.Child;
        default:
          return _type;
      }
    }
    
    
    /// <summary>
    /// Plain substring replacement over the whole text: a hyphenated "Stief-" or "Halb-" followed
    /// by one of the listed capitals becomes one lowercase-joined word, e.g. "Stief-V" to "Stiefv".
    /// Unlisted letters and every "Ex-" prefix keep the hyphen.
    /// </summary>
    private string SpellCheck(string typeString)
    {
      
      return typeString.Replace("Stief-V", "Stiefv")
                       .Replace("Stief-M", "Stiefm")
                       .Replace("Stief-S", "Stiefs")
                       .Replace("Stief-T", "Stieft")
                       .Replace("Stief-B", "Stiefb")
                       .Replace("Stief-O", "Stiefo")
                       
                       .Replace("Halb-S", "Halbs")
                       .Replace("Halb-B", "Halbb")
                       .Replace("Halb-T", "Halbt")
                       .Replace("Halb-O", "Halbo")
                       .Replace("Halb-N", "Halbn")
                       .Replace("Halb-C", "Halbc");
    }
    

    /// <summary>
    /// Gender comes from ToPerson, because the text names ToPerson's role toward FromPerson. At
    /// most one prefix is written, checked in the order half, step, ex, so attributes with both
    /// half and step set get only "Halb-".
    /// </summary>
    private string TypeString(bool genitiv)
    {
      var result = new System.Text.StringBuilder();
      var maskulin = _toPerson.IsMale;
      if(genitiv)
      {
        result.Append(maskulin ? "des " : "der ");
      }
      if(_relationAttributes.IsHalf)
      {
        result.Append("Halb-");
      }
      else if(_relationAttributes.IsStep)
      {
        result.Append("Stief-");
      }
      else if(_relationAttributes.IsEx)
      {
        result.Append("Ex-");
      }
      result.Append(TypeDescription(maskulin, genitiv).Describe());
      return result.ToString();
    }


    /// <summary>
    /// Child and Parent descriptions get the distance, Nephew and Uncle get distance and degree,
    /// and Cousin gets only the degree. Unlike Consanguine, an unlisted type does not throw here
    /// but yields a NullTypeDescription.
    /// </summary>
    private ITypeDescription TypeDescription(bool maskulin, bool genitiv)
    {
      switch (_type)
      {
        case TypeOfEdge.Sibling:
          return new SiblingDescription(maskulin, genitiv);
        case TypeOfEdge.Partner:
          return new PartnerDescription(maskulin, genitiv);
        case TypeOfEdge.Child:
          return new ChildDescription(maskulin, genitiv, _distance);
        case TypeOfEdge.Parent:
          return new ParentDescription(maskulin, genitiv, _distance);
        case TypeOfEdge.Friend:
          return new FriendDescription(maskulin, genitiv);
        case TypeOfEdge.SiblingInLaw:
          return new SiblingInLawDescription(maskulin, genitiv);
        case TypeOfEdge.ParentInLaw:
          return new ParentInLawDescription(maskulin, genitiv);
        case TypeOfEdge.ChildInLaw:
          return new ChildInLawDescription(maskulin, genitiv);
        case TypeOfEdge.Nephew:
          return new NephewDescription(maskulin, genitiv, _distance, _degree);
        case TypeOfEdge.Uncle:
          return new UncleDescription(maskulin, genitiv, _distance, _degree);
        case TypeOfEdge.Cousin:
          return new CousinDescription(maskulin, genitiv, _degree);
        case TypeOfEdge.Schwippschwager:
          return new SchwippSchwagerDescription(maskulin, genitiv);
        default:
          return new NullTypeDescription();
      }
    }
  }
}
