/*
 * Holds three flags that qualify a relation link as half, step or ex, and saves and restores them
 * through the SerializableObject attribute mechanism. Each factory method sets at most one flag.
 * The fields are not readonly because the Attributes setters assign them directly.
 */
using System.Collections.Generic;

using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.routing
{

  /// <summary>
  /// Eigenschaften, die bestimmte Beziehungsarten qualifizieren
  /// </summary>
  public class RelationAttributes : SerializableObject
  {
    private bool _isHalf;
    private bool _isStep;
    private bool _isEx;

    private RelationAttributes(bool isHalf, bool isStep, bool isEx)
    {
      _isHalf = isHalf;
      _isStep = isStep;
      _isEx = isEx;
    }


    /// <summary>
    /// Leaves all three flags false.
    /// </summary>
    internal RelationAttributes()
    {
    }


    /// <summary>
    /// Halbeigenschaft
    /// </summary>
    public static RelationAttributes Half()
    {
      return new RelationAttributes(true, false, false);
    }


    /// <summary>
    /// Stiefeigenschaft
    /// </summary>
    public static RelationAttributes Step()
    {
      return new RelationAttributes(false, true, false);
    }


    /// <summary>
    /// Ex-Eigenschaft
    /// </summary>
    public static RelationAttributes Ex()
    {
      return new RelationAttributes(false, false, true);
    }


    /// <summary>
    /// Keine spezielle Eigenschaft
    /// </summary>
    public static RelationAttributes None()
    {
      return new RelationAttributes(false, false, false);
    }


    /// <summary>
    /// Kennzeichnet ein Halb-Verhältnis
    /// </summary>
    public bool IsHalf => _isHalf;


    /// <summary>
    /// Kennzeichnet ein Stief-Verhältnis
    /// </summary>
    public bool IsStep => _isStep;


    /// <summary>
    /// Kennzeichnet ein Ex-Verhältnis
    /// </summary>
    public bool IsEx => _isEx;


    public override ObjectVersion Version => new ObjectVersion(@"1.0.0");


    public override IEnumerable<IAttribute> Attributes
    {
      get
      {
        // Each BoolAttribute receives a name, the current value and a setter that writes back into
        // the matching field.
        yield return new BoolAttribute(@"isHalf", true, _isHalf, b => _isHalf = b);
        yield return new BoolAttribute(@"isStep", true, _isStep, b => _isStep = b);
        yield return new BoolAttribute(@"isEx", true, _isEx, b => _isEx = b);
      }
    }


    /// <summary>
    /// There are no child nodes, so CreateFor returns null for any node name.
    /// </summary>
    public override IEnumerable<ISerializable> Nodes => new ISerializable[0];


    public override ISerializable CreateFor(string nodeName) => null;
    
  }
}
