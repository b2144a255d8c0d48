/*
 * Decides whether Related may be added as a friend of Ego. The checks run in turn: self-reference,
 * an existing friendship, any role returned by the injected role lookup, and any relation found by
 * the analyzer that ignores friendships. The first failing check records its message and returns
 * false, and true means every check passed.
 */
using System;
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.businessobjects.person.relationcheck
{
  internal class Friendship:RelationCheck
  {
    private readonly Func<IPerson, IPerson, RoleOfRelationship> _relationRole;

    public Friendship(IPerson ego, IPerson related, IResourceManager resourceManager, 
      Func<IPerson, IPerson, RoleOfRelationship> relationRole) : 
      base(ego, related, resourceManager)
    {
      _relationRole = relationRole;
    }

    internal override bool IsAllowed()
    {
      if (Ego == Related)
      {
        RelationFailure.SetRelationFailure(Ego,
          ResourceManager.GetMessage("_0_kann_nicht_freund_sein_von_sich_selbst_", Ego.Name));
        return false;

      }
      if (Ego.Freunde.Contains(Related))
      {
        RelationFailure.SetRelationFailure(Ego,ResourceManager.GetMessage("_0_kann_nicht_freund_sein_da_die_person_bereits_als_freund_definiert_wurde_",
          Ego.Name));
        return false;
      }
      // The caller supplies this lookup; any non-null role blocks the friendship, and its ToString
      // text fills the message.
      RoleOfRelationship roleOfRelationship = _relationRole(Ego, Related);
      if (roleOfRelationship!=null)
      {
        RelationFailure.SetRelationFailure(Ego,
          ResourceManager.GetMessage("_0_kann_kein_freund_sein_da_1_bereits_als_2_von_3_definiert_wurde_",
            Ego.Name, Related.Name, roleOfRelationship.ToString(), Ego.Name));
        return false;
      }

      // Both persons are cast with as, so an implementation that is not a Person is passed as
      // null.
      IRelation existingRel = RelationAnalyzer.WithoutFriendship.Analyze(Ego as Person, Related as Person);
      if (existingRel != null)
      {
        RelationFailure.SetRelationFailure(Ego,
          ResourceManager.GetMessage("_0_kann_kein_freund_sein_da_1_bereits_als_2_von_3_definiert_wurde_",
            Ego.Name, Related.Name, existingRel.Short, Ego.Name));
        return false;
      }
      
      return true;

    }

  }
}
