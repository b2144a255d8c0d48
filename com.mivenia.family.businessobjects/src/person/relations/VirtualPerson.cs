/*
 * Serializable record holding an id plus father and mother Guids, with a fixed version of 1.0.0
 * and no child nodes.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.relations
{
  public class VirtualPerson : SerializableObject
  {
    private Guid _id;
    private Guid _fatherGuid;
    private Guid _motherGuid;

    public override ObjectVersion Version
    {
      get { return new ObjectVersion("1.0.0"); }
    }



    public override Guid Id
    {
      get { return _id; }
      set { _id = value; }
    }


    public override IEnumerable<IAttribute> Attributes
    {
      get
      {
        // Each attribute carries a setter lambda that writes into its field, so a value passed to
        // the setter updates this record.
        yield return new GuidAttribute("fatherId", true, _fatherGuid, s => { _fatherGuid = s; });
        yield return new GuidAttribute("motherId", true, _motherGuid, s => { _motherGuid = s; });
      }
    }

    public override IEnumerable<ISerializable> Nodes
    {
      get { return new ISerializable[] { }; }
    }

    public override ISerializable CreateFor(string nodeName)
    {
      // With no child nodes, every node name is rejected with ArgumentException.
      throw new ArgumentException($@"nodeName=<{nodeName}> unknown for {GetType().Name}");
    }
  }
}
