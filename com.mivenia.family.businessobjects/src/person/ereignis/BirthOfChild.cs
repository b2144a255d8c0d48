/*
 * Records, on a parent, the birth of a child and links that child as the event's other person.
 * Nodes writes the child reference out as the "BornChild" node and CreateFor reads it back, so
 * both must use the same name. The parameterless constructor leaves the child null until
 * CreateFor's callbacks assign it.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.family.businessobjects.person.routing.descriptions;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.ereignis
{
  public class BirthOfChild : PersonEvent
  {
    private IPerson _child;

    public BirthOfChild(IPersonEvent birth, IPerson child, string remark)
      : base(birth, remark)
    {
      _child = child;
    }

    public BirthOfChild()
    {
    }

    /// <summary>
    /// Always false, so this event cannot be deleted directly.
    /// </summary>
    public override bool CanBeDeleted
    {
      get
      {
        return false;
      }
    }

    public override EventType EventType
    {
      get
      {
        return EventType.BirthOfChild;
      }
    }

    public IPerson Child
    {
      get
      {
        return _child;
      }
    }

    public override IPerson OtherPerson(IPerson ego, out string role)
    {
      // The role stays empty when no child is linked; otherwise ChildDescription is built with the
      // child's gender flag. The child is returned whatever ego is.
      role = Child == null ? string.Empty : new ChildDescription(Child.Geschlecht == Gender.Male, false, 1).Describe();
      return Child;
    }

    public override IEnumerable<ISerializable> Nodes
    {
      get
      {
        foreach (ISerializable node in base.Nodes)
        {
          yield return node;
        }
        // Appended after the base nodes; the name must match the check in CreateFor.
        yield return new SerializableReference("BornChild", _child);
      }
    }

    public override ISerializable CreateFor(string nodeName)
    {
      if (nodeName == "BornChild")
      {
        var serializableReference = new SerializableReference(nodeName,
                                                               t => _child = new Person(),
                                                               r => _child = r as IPerson);
        return serializableReference;
      }
      return base.CreateFor(nodeName);
    }
  }
}
