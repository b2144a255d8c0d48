/*
 * Decides whether Ego may become a partner of Related. IsAllowed stops at the first failing check
 * and records a message on Ego through RelationFailure. The checks are, in order: identity, an
 * Unknown Geschlecht on either side, an existing partner relation, friendship, a shared
 * Geburtsname, the minimum-age and age-difference rules, descendant and ancestor links, and
 * finally any consanguine route found by RelationAnalyzer. The two age rules come from the
 * injected engine and apply only while enabled. The other checks run unconditionally.
 */
using System;

namespace com.mivenia.family.businessobjects.person.relationcheck
{
    internal class PartnerShip : RelationCheck
    {
        /// <summary>
        /// Supplies the "Mindestalter Partnerschaft" and "Altersdifferenz zwischen Partnern" rules.
        /// Each rule is looked up twice, once for Enabled and once for its limit.
        /// </summary>
        private readonly rules.interfaces.IRulesEngine<interfaces.IPerson> _engine;

        public PartnerShip(interfaces.IPerson ego, interfaces.IPerson related, framework.common.services.interfaces.IResourceManager resourceManager, rules.interfaces.IRulesEngine<interfaces.IPerson> engine)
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
                                                                                             @"_0_kann_nicht_partner_sein_von_sich_selbst_",
                                                                                             Ego.Name));
                return false;
            }
            if (Ego.Geschlecht == enums.Gender.Unknown)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_kein_partner_sein_von_1_da_das_geschlecht_von_0_unbekannt_ist",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }
            // Related gets the same message key with the two names swapped, so that the person
            // with the Unknown Geschlecht is named first.
            if (Related.Geschlecht == enums.Gender.Unknown)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_kein_partner_sein_von_1_da_das_geschlecht_von_0_unbekannt_ist",
                                                                                             Related.Name,
                                                                                             Ego.Name));
                return false;
            }

            // IsRelationshipDefined with PartnerObjekt rejects a second partner link between the
            // same two people.
            if (Ego.IsRelationshipDefined(Related, verwandschaft.partner.PartnerBase.PartnerObjekt))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_partner_sein_von_1_da_diese_beziehung_bereits_definiert_ist",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }

            if (Ego.IsFriendOf(Related))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_partner_sein_von_1_da_bereits_eine_freundschaft_besteht",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }

            // Related's comparison name is its Geburtsname, or Nachname when that is empty.
            // Example: Ego with Geburtsname "Berg" and Related with no Geburtsname but Nachname
            // "Berg" are rejected. An Ego without a Geburtsname never fails this first test.
            var name = string.IsNullOrEmpty(Related.Geburtsname) ? Related.Nachname : Related.Geburtsname;
            if (!string.IsNullOrEmpty(Ego.Geburtsname) && Ego.Geburtsname == name)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_partner_sein_von_1_da_beide_personen_denselben_geburtsnamen_2_haben",
                                                                                             Ego.Name,
                                                                                             Related.Name,
                                                                                             Ego.Geburtsname));
                return false;
            }
            // This is the mirror test: Related's Geburtsname is compared with Ego's Geburtsname,
            // or Ego's Nachname when that is empty. The message arguments are swapped so that
            // Related is named first.
            name = string.IsNullOrEmpty(Ego.Geburtsname) ? Ego.Nachname : Ego.Geburtsname;
            if (!string.IsNullOrEmpty(Related.Geburtsname) && Related.Geburtsname == name)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_partner_sein_von_1_da_beide_personen_denselben_geburtsnamen_2_haben",
                                                                                             Related.Name,
                                                                                             Ego.Name,
                                                                                             Related.Geburtsname));
                return false;
            }

            int? ageDifference;

            // Each person is tested against the limit separately. A person whose Age has no value
            // passes this rule.
            if (_engine.Rule(@"Mindestalter Partnerschaft").Enabled)
            {
                var hit = _engine.Rule(@"Mindestalter Partnerschaft").GetIntLimit();
                // Example: with a limit of 16, an Ego of Age 15 is rejected and an Ego of Age 16
                // passes.
                if (Ego.Age.HasValue && Ego.Age.Value < hit)
                {
                    verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                     ResourceManager.GetMessage(
                                                                                                 @"_0_kann_nicht_partner_sein_von_1_da_das_alter_2_zu_gering_ist",
                                                                                                 Ego.Name,
                                                                                                 Related.Name,
                                                                                                 Ego.Age.Value));
                    return false;
                }
                if (Related.Age.HasValue && Related.Age.Value < hit)
                {
                    verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                     ResourceManager.GetMessage(
                                                                                                 @"_0_kann_nicht_partner_sein_von_1_da_das_alter_2_zu_gering_ist",
                                                                                                 Ego.Name,
                                                                                                 Related.Name,
                                                                                                 Related.Name,
                                                                                                 Related.Age.Value));
                    return false;
                }
            }

            // YearsBetween can yield no value, which is why HasValue is tested. In that case the
            // difference rule is skipped. Only the absolute value is compared, so the order of the
            // two births does not matter.
            ageDifference = ereignis.PersonEventHelper.YearsBetween(Ego.Birth, Related.Birth);
            if (ageDifference.HasValue && _engine.Rule(@"Altersdifferenz zwischen Partnern").Enabled)
            {
                var hit = _engine.Rule(@"Altersdifferenz zwischen Partnern").GetIntLimit();
                // The limit is exclusive. With a limit of 20, a gap of 20 years passes and a gap
                // of 21 fails, whichever person is older.
                if (Math.Abs(ageDifference.Value) > hit)
                {
                    verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                     ResourceManager.GetMessage(
                                                                                                 @"_0_kann_nicht_partner_sein_von_1_da_der_altersunterschied_2_nicht_plausibel_ist",
                                                                                                 Ego.Name,
                                                                                                 Related.Name,
                                                                                                 Math.Abs(ageDifference.Value)));
                    return false;
                }
            }

            // The descendant and ancestor tests run after the age rules, so an age failure is
            // reported first when both apply.
            if (Ego.IsDescendantOf(Related))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_partner_sein_von_1_da_1_ein_nachkomme_ist_von_0_",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }

            if (Ego.IsAncestorOf(Related))
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_nicht_partner_sein_von_1_da_1_ein_vorfahre_ist_von_0_",
                                                                                             Ego.Name,
                                                                                             Related.Name));
                return false;
            }
            // Analyze takes IPersonRouting values. Both persons are converted with "as Person"
            // before the cast, so an IPerson that is not a Person reaches Analyze as null.
            var relation = routing.RelationAnalyzer.Consanguine.Analyze((interfaces.IPersonRouting)(Ego as Person), (interfaces.IPersonRouting)(Related as Person));
            // A non-null result means a blood-relation route already links the two persons. Its
            // Short text names that relation in the message.
            if (relation != null)
            {
                verwandschaft.RelationFailure.SetRelationFailure(Ego,
                                                                 ResourceManager.GetMessage(
                                                                                             @"_0_kann_kein_partner_sein_da_1_bereits_als_2_von_3_definiert_wurde_",
                                                                                             Ego.Name,
                                                                                             Related.Name,
                                                                                             relation.Short,
                                                                                             Ego.Name));
                return false;
            }

            // Reached only when none of the checks above recorded a failure.
            return true;
        }
    }
}
