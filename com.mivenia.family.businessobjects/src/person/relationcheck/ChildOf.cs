/*
 * Decides whether Ego may be recorded as a child of Related by running a chain of checks. Each
 * check that blocks the link writes a localized reason through RelationFailure.SetRelationFailure
 * and returns true. IsAllowed joins them with short-circuit &&, so once a check blocks, the later
 * checks do not run and add no message. Age checks use ages in years taken from birth events and
 * are skipped when either birth is missing; their limits come from named rules in the injected
 * rules engine.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.businessobjects.person.relationcheck
{
  class ChildOf : RelationCheck
  {
      /// <summary>
      /// Supplies the named age-limit rules; each rule is looked up again on every check, and a
      /// disabled rule turns its check off.
      /// </summary>
      private readonly IRulesEngine<IPerson> _engine;
      private readonly RelationRoleContext _context;

      public ChildOf(IPerson ego, IPerson related, IResourceManager resource, IRulesEngine<IPerson> engine,RelationRoleContext context) : 
      base(ego, related, resource)
      {
        _engine = engine;
        _context = context;
      }

    internal override bool IsAllowed()
    {
      // Order matters: GenderParentUnknown runs before ParentTooOld, so the Unknown branch there
      // is never reached through this method.
      return !SelfRelation() &&
             !GenderParentUnknown() &&
             !IsFriend() &&
             !ChildOlderThanParent() &&
             !ParentTooYoung() &&
             !ParentTooOld() &&
             !RelationExists() && 
             !OtherParentExists() && 
             !ChildIsAncestor() &&
             !ChildIsAlreadyRelatedToParent();

    }

    private bool OtherParentExists()
    {
        // Only Male and Female are checked, and any other gender value returns false. A recorded
        // parent that is Related itself does not block, so linking the same parent again passes
        // this check.
        switch (Related.Geschlecht)
        {
          case Gender.Male:
            if (Ego.BiologicalFather != null && 
                Ego.BiologicalFather!=Related)
            {
              // In the Stief context an occupied biological parent slot still blocks the link, but
              // no message is written.
              if (_context != RelationRoleContext.Stief)
              {
                RelationFailure.SetRelationFailure(Ego,
                  ResourceManager.GetMessage("_0_kann_nicht_kind_sein_von_1_da_der_vater_2_bereits_definiert_ist", Ego.Name, Related.Name, Ego.BiologicalFather.Name));
              }
              return true;
            }

            break;
          case Gender.Female:
            if (Ego.BiologicalMother != null && 
                Ego.BiologicalMother!=Related)
            {
              if (_context != RelationRoleContext.Stief)
              {
                RelationFailure.SetRelationFailure(Ego,
                  ResourceManager.GetMessage("_0_kann_nicht_kind_sein_von_1_da_die_mutter_2_bereits_definiert_ist", Ego.Name, Related.Name, Ego.BiologicalMother.Name));
              }
              return true;
            }
            break;
      }

      return false;
    }

    private bool RelationExists()
    {
      // The check is made on Related's side, passing Kind.Objekt, for an existing link to Ego.
      if (Related.IsRelationshipDefined(Ego, Kind.Objekt))
      {
        RelationFailure.SetRelationFailure(Ego, ResourceManager.GetMessage("_0_kann_nicht_kind_sein_von_1_da_diese_beziehung_bereits_definiert_ist",
          Ego.Name,Related.Name));
        return true;
      }
      return false;
    }

    private bool GenderParentUnknown()
    {
      if (Related.Geschlecht == Gender.Unknown)
      {
        RelationFailure.SetRelationFailure(Ego,
          ResourceManager.GetMessage("_0_kann_kein_elternteil_sein_von_1_da_das_geschlecht_von_0_unbekannt_ist",
            Related.Name, Ego.Name));
        return true;
      }

      return false;
    }

    private bool ParentTooOld()
    {
      // With either birth unknown there is no age difference, so the upper limit cannot be tested
      // and this check passes.
      if (AgeDelta == null) return false;
      switch (Related.Geschlecht)
      {
        // Unknown shares the father limit; a gender value outside the three cases throws
        // ArgumentOutOfRangeException.
        case Gender.Male:
        case Gender.Unknown:
          if (!_engine.Rule("Hoechstalter Vater").Enabled) return false;
          // The limit is inclusive: with a limit of 50, a father aged 60 and a child aged 10
          // (difference 50) is blocked, while a difference of 49 passes.
          if (AgeDelta >=_engine.Rule("Hoechstalter Vater").GetIntLimit())
          {
            RelationFailure.SetRelationFailure(Ego,
              ResourceManager.GetMessage("_0_kann_nicht_kind_sein_von_1_da_der_altersunterschied_2_des_vaters_zu_gering_ist", Ego.Name, Related.Name, AgeDelta.Value));
            return true;
          }
          break;
        case Gender.Female:
          if (!_engine.Rule("Hoechstalter Mutter").Enabled) return false;
          if (AgeDelta >= _engine.Rule("Hoechstalter Mutter").GetIntLimit())
          {
            RelationFailure.SetRelationFailure(Ego,
              ResourceManager.GetMessage("_0_kann_nicht_kind_sein_von_1_da_der_altersunterschied_2_der_mutter_zu_gering_ist", Ego.Name, Related.Name, AgeDelta.Value));
            return true;
          }
          break;
        default:
          throw new System.ArgumentOutOfRangeException();
      }
      return false;
    }

    private bool ParentTooYoung()
    {
      if (_engine.Rule("Mindestalter Eltern").Enabled)
      {
        // The limit is a minimum gap: with a limit of 14, ages 30 and 20 give 10 < 14 and are
        // blocked. A null limit makes the lifted comparison false, so nothing is blocked.
        int? maxAge = _engine.Rule("Mindestalter Eltern").GetIntLimit();
        if (RelatedAge != null && EgoAge != null)
        {
          if (RelatedAge.Value - EgoAge.Value < maxAge)
          {
            RelationFailure.SetRelationFailure(Ego,
              ResourceManager.GetMessage("_0_kann_nicht_kind_sein_von_1_da_der_altersunterschied_2_zu_gering_ist", Ego.Name, Related.Name, RelatedAge.Value - EgoAge.Value));
            return true;
          }
        }
      }

      return false;
    }

    private bool ChildOlderThanParent()
    {
      if (RelatedAge != null && EgoAge != null)
      {
        // Equal ages also block: a parent and child both aged 20 fail, so when both births are
        // known the parent must be at least one year older.
        if (RelatedAge.Value <= EgoAge.Value)
        {
          RelationFailure.SetRelationFailure(Ego,
            ResourceManager.GetMessage("_0_kann_kein_kind_sein_von_1_da_0_dafuer_zu_alt_ist_",
              Ego.Name, Related.Name, Ego.Name));
          return true;
        }
      }

      return false;
    }

    private bool IsFriend()
    {
      if (Ego.IsFriendOf(Related))
      {
        RelationFailure.SetRelationFailure(Ego,ResourceManager.GetMessage("_0_kann_nicht_kind_sein_von_1_da_bereits_eine_freundschaft_besteht",
          Ego.Name,Related.Name));
        return true;
      }
      return false;
    }

    private bool SelfRelation()
    {
      if (Ego == Related)
      {
        RelationFailure.SetRelationFailure(Ego,
          ResourceManager.GetMessage("_0_kann_nicht_kind_sein_von_sich_selbst_", Ego.Name));
        return true;
      }
      return false;
    }

    private bool ChildIsAncestor()
    {
      if (Ego.IsDescendantOf(Related))
      {
        RelationFailure.SetRelationFailure(Ego,
          ResourceManager.GetMessage("_0_kann_nicht_kind_sein_von_1_da_1_ein_nachkomme_ist_von_0_",
            Ego.Name, Related.Name));
        return true;
      }

      return false;
    }

    private bool ChildIsAlreadyRelatedToParent()
    {
      // Any blood relation the consanguine analyzer finds blocks the link, and its Short text goes
      // into the message. Both persons are cast with as, so an implementation that is not a Person
      // is passed as null.
      IRelation existingRel = RelationAnalyzer.Consanguine.Analyze(Ego as Person, Related as Person);
      if (existingRel != null)
      {
        RelationFailure.SetRelationFailure(Ego,
          ResourceManager.GetMessage("_0_kann_kein_kind_sein_da_1_bereits_als_2_von_3_definiert_wurde_",
            Ego.Name, Related.Name, existingRel.Short, Ego.Name));
        return true;
      }
      return false;
    }

    /// <summary>
    /// Parent's age minus child's age, null unless both births are known; a positive value means
    /// the parent is older.
    /// </summary>
    private int? AgeDelta
    {
      get
      {
        if (RelatedAge == null || EgoAge == null) return null;
        return RelatedAge - EgoAge;
      }
    }

    private int? RelatedAge
    {
      get
      {
        if (Related.Birth == null) return null;
        return PersonEventHelper.YearsSince(Related.Birth);
      }
    }

    private int? EgoAge
    {
      get
      {
        if (Ego.Birth == null) return null;
        return PersonEventHelper.YearsSince(Ego.Birth);
      }
    }
  }
}
