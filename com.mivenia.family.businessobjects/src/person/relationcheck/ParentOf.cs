/*
 * Decides whether Ego may become a parent of Related. IsAllowed runs a fixed series of checks and
 * stops at the first one that fails. The checks cover identity, Ego's Geschlecht, an existing
 * biological father or mother, existing child, descendant, friend and ancestor links, and the
 * spacing of the two birth dates against the "Mindestalter Eltern" rule. Each rejection except one
 * records a message on Ego through RelationFailure. If every check passes, the decision goes to
 * Related.CanBeChildOf together with the stored RelationRoleContext.
 */
namespace com.mivenia.family.businessobjects.person.relationcheck
{
    internal class ParentOf : RelationCheck
    {
        /// <summary>
        /// Decides whether a differing biological mother is reported, and is passed unchanged to
        /// CanBeChildOf at the end.
        /// </summary>
        private readonly verwandschaft.RelationRoleContext _context;
        public ParentOf(interfaces.IPerson ego, interfaces.IPerson related, framework.common.services.interfaces.IResourceManager resourceManager, verwandschaft.RelationRoleContext context)
            : base(ego, related, resourceManager)
        {
            _context = context;
        }

        internal override bool IsAllowed()
        {
            if (Ego == Related)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_elternteil_sein_von_sich_selbst_",
                                                                                             Ego.Name));
                return false;
            }
            // An Unknown Geschlecht is rejected here, before the Male and Female checks below.
            // Those checks only apply to persons who are Male or Female, so such a person would
            // otherwise skip them.
            if (Ego.Geschlecht == enums.Gender.Unknown)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_kein_elternteil_sein_von_1_da_das_geschlecht_von_0_unbekannt_ist",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }
            // A male Ego is rejected only when Related already has a biological father who is
            // someone else. A father who is Ego himself passes this check.
            if (Ego.Geschlecht == enums.Gender.Male && Related.BiologicalFather != null && Related.BiologicalFather != Ego)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_ist_bereits_ein_vater_1_zugeordnet_darum_kann_die_person_2_nicht_elternteil_sein_",
                                                                                             Related.Name,
                                                                                             Related.BiologicalFather.Name,
                                                                                             Ego.Name));
                return false;
            }
            if (Ego.Geschlecht == enums.Gender.Female && Related.BiologicalMother != null && Related.BiologicalMother != Ego)
            {
                // In the Stief context this branch still returns false but records no failure
                // message. In every other context the message names the existing mother.
                if (_context != verwandschaft.RelationRoleContext.Stief)
                {
                    verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                     ResourceManager.GetMessage(
                                                                                                 @"_0_ist_bereits_eine_mutter_1_zugeordnet_darum_kann_die_person_2_nicht_elternteil_sein_",
                                                                                                 Related.Name,
                                                                                                 Related.BiologicalMother
                                                                                                        .Name,
                                                                                                 Ego.Name));
                }
                return false;
            }
            if (Related.IsChildOf(Ego))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_ist_bereits_elternteil_von_1_",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }
            // Ego being a descendant of Related would put Related above Ego and below Ego at the
            // same time, so this case is rejected.
            if (Ego.IsDescendantOf(Related))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_elternteil_sein_von_1_da_1_ein_nachkomme_ist_von_0_",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }
            if (Ego.IsFriendOf(Related))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_elternteil_sein_von_1_da_bereits_eine_freundschaft_besteht",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }
            // Ego already being an ancestor of Related, for example through a grandparent line, is
            // also rejected.
            if (Ego.IsAncestorOf(Related))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_elternteil_sein_von_1_da_1_ein_vorfahre_ist_von_0_",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }

            // The age check runs only when both birth dates are known. If either one is missing,
            // the check is skipped and CanBeChildOf decides.
            var egoBirth = PersonEventManagement.EventDate(Ego, ereignis.EventType.Birth);
            var relatedBirth = PersonEventManagement.EventDate(Related, ereignis.EventType.Birth);
            if (egoBirth.HasValue &&
                relatedBirth.HasValue)
            {
                // The limit is read from Person.PersonRulesEngine and is used without testing
                // whether the rule is Enabled.
                var minAge = Person.PersonRulesEngine.Rule(@"Mindestalter Eltern").GetIntLimit();
                var ageDiff = relatedBirth.YearsBetween(egoBirth);
                var error = string.Empty;
                // GetValueOrDefault treats a null difference as 0 here, and the == 0 and < minAge
                // comparisons below are false for null, so a null difference produces no error. A
                // negative difference is negated so that the message shows a positive count: -3
                // becomes 3.
                if (ageDiff.GetValueOrDefault() < 0)
                {
                    ageDiff = -ageDiff;
                    error = @"_0_kann_nicht_elternteil_sein_von_1_da_0_2_jahre_juenger_ist_als_1_";
                }
                else if (ageDiff == 0)
                {
                    error = @"_0_kann_nicht_elternteil_sein_von_1_da_beide_gleich_alt_sind";
                }
                else if (ageDiff < minAge)
                {
                    // Example: with a limit of 16 and a difference of 12, the test 12 < 16 selects
                    // this key, and 12 becomes the third message argument.
                    error = @"_0_kann_nicht_elternteil_sein_von_1_da_0_nur_2_jahre_aelter_ist_als_1_";
                }
                // error stays empty when the difference is positive and at least minAge, so this
                // empty test alone decides whether the age check rejects.
                if (!string.IsNullOrEmpty(error))
                {
                    verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                     ResourceManager.GetMessage(error,
                                                                                                 Ego.Name,
                                                                                                 Related.Name,
                                                                                                 ageDiff));
                    return false;
                }
            }

            // When every check here passes, the child side decides, and it receives the same
            // context.
            return Related.CanBeChildOf(Ego, _context);
        }
    }
}
