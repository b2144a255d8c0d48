/*
 * Decides whether Ego may be recorded as a sibling of Related. IsAllowed stops at the first
 * failing check and records a message on Ego through RelationFailure. The checks cover identity,
 * an already defined sibling relation, friendship, an existing child or parent relation,
 * conflicting biological mothers or fathers, a birth-year gap above the "Altersdifferenz zwischen
 * Geschwistern" limit, and descendant and ancestor links. The age-gap limit comes from the
 * injected rules engine and is used without an Enabled test.
 */
using System;

namespace com.mivenia.family.businessobjects.person.relationcheck
{
    internal class SiblingOf : RelationCheck
    {
        /// <summary>
        /// Read only for the sibling age-gap limit.
        /// </summary>
        private readonly rules.interfaces.IRulesEngine<interfaces.IPerson> _engine;
        public SiblingOf(interfaces.IPerson ego, interfaces.IPerson related, framework.common.services.interfaces.IResourceManager resourceManager, rules.interfaces.IRulesEngine<interfaces.IPerson> engine)
            : base(ego, related, resourceManager)
        {
            _engine = engine;
        }

        internal override bool IsAllowed()
        {
            if (Ego == Related)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_geschwister_sein_von_sich_selbst_",
                                                                                             Ego.Name));
                return false;
            }
            // GeschwisterObjekt rejects a second sibling link between the same two people.
            if (Ego.IsRelationshipDefined(Related, verwandschaft.geschwister.Geschwister.GeschwisterObjekt))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"die_geschwister_rolle_von_0_zu_1_ist_bereits_definiert",
                                                                                             Ego.Name, Related.Name));
                return false;
            }
            if (Ego.IsFriendOf(Related))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_geschwister_sein_von_1_da_bereits_eine_freundschaft_besteht",
                                                                                             Ego.Name, Related.Name));
                return false;
            }

            // An existing child role between the two persons excludes a sibling role. The parent
            // test below does the same for an existing parent role.
            if (Ego.IsRelationshipDefined(Related, verwandschaft.kinder.Kind.Objekt))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"die_geschwister_rolle_von_0_zu_1_ist_nicht_plausibel_da_2_kind_ist_von_3_", Ego.Name, Related.Name, Related.Name, Ego.Name));
                return false;
            }
            if (Ego.IsRelationshipDefined(Related, verwandschaft.eltern.Eltern.Objekt))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"die_geschwister_rolle_von_0_zu_1_ist_nicht_plausibel_da_2_elternteil_ist_von_3_", Ego.Name, Related.Name, Related.Name, Ego.Name));
                return false;
            }
            // Mothers conflict only when both are known and differ. Example: Ego's mother is A and
            // Related's mother is B, so the pair is rejected; if Related has no mother recorded,
            // the pair passes.
            if (Ego.BiologicalMother != null && Related.BiologicalMother != null && Related.BiologicalMother != Ego.BiologicalMother)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"die_geschwister_rolle_von_0_zu_1_ist_nicht_plausibel_da_2_bereits_eine_mutter_hat_und_nicht_kind_sein_kann_von_3_", Ego.Name, Related.Name, Related.Name, Ego.BiologicalMother.Name));
                return false;
            }
            // The same rule applies to fathers. A half-sibling with one shared parent passes as
            // long as the other parent is unknown on one side.
            if (Ego.BiologicalFather != null && Related.BiologicalFather != null && Related.BiologicalFather != Ego.BiologicalFather)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"die_geschwister_rolle_von_0_zu_1_ist_nicht_plausibel_da_2_bereits_einen_vater_hat_und_nicht_kind_sein_kann_von_3_", Ego.Name, Related.Name, Related.Name, Ego.BiologicalFather.Name));
                return false;
            }

            // The gap test needs all of these: a value for Related.Age, a value for Ego.Age, a
            // date on both Birth events, and a year for each of those dates. If any of them is
            // missing, the test is skipped and the pair moves on to the descendant and ancestor
            // checks.
            var ageDifference = Related.Age;
            if (ageDifference.HasValue)
            {
                ageDifference = Ego.Age;
                if (Ego.Age.HasValue)
                {
                    // hit is fetched as soon as both Age values exist, before the Birth events are
                    // checked for dates.
                    var hit = _engine.Rule(@"Altersdifferenz zwischen Geschwistern").GetIntLimit();
                    if (ereignis.PersonEventHelper.HasDate(Related.Birth) && ereignis.PersonEventHelper.HasDate(Ego.Birth))
                    {
                        var yearOfBirthRelated = ereignis.PersonEventHelper.YearOfDate(Related.Birth);
                        if (yearOfBirthRelated.HasValue)
                        {
                            var yearOfBirthOfEgo = ereignis.PersonEventHelper.YearOfDate(Ego.Birth);
                            if (yearOfBirthOfEgo.HasValue)
                            {
                                var yearofbirthrelated = ereignis.PersonEventHelper.YearOfDate(Related.Birth);
                                var yearofbirthofego = ereignis.PersonEventHelper.YearOfDate(Ego.Birth);
                                if (yearofbirthofego.HasValue && yearofbirthrelated.HasValue)
                                {
                                    // Only the years of birth are compared, so months are ignored.
                                    // Birth years 12 apart give 12 in either order. The limit is
                                    // exclusive: with a hit of 10, a gap of 11 fails and a gap of
                                    // 10 passes.
                                    var yearsApart = Math.Abs(yearofbirthrelated.Value - yearofbirthofego.Value);
                                    if (yearsApart > hit)
                                    {
                                        verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                                     ResourceManager.GetMessage(
                                                                                                                 @"_0_kann_nicht_geschwister_sein_von_1_da_der_altersunterschied_2_zu_gross_ist",
                                                                                                                 Ego.Name,
                                                                                                                 Related.Name,
                                                                                                                 Math.Abs(yearofbirthrelated.Value - yearofbirthofego.Value)));
                                        return false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Ego being a descendant of Related rules out a sibling role.
            if (Ego.IsDescendantOf(Related))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_geschwister_sein_von_1_da_1_ein_nachkomme_ist_von_0_",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }
            // Ego being an ancestor of Related rules out a sibling role in the same way.
            if (Ego.IsAncestorOf(Related))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_geschwister_sein_von_1_da_1_ein_vorfahre_ist_von_0_",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }
            // Reached only when none of the checks above recorded a failure.
            return true;
        }
    }
}
