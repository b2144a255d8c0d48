/*
 * Flags a person whose largest age gap to any partner exceeds 50 years; a gap of exactly 50 passes
 * because EqualsAllowed is set. CounterObject returns the partner with that largest gap, so the
 * status can point at both people.
 */
namespace com.mivenia.family.businessobjects.rules.person
{
    using System;
    using System.Linq;

    using framework.common.validation;
    using businessobjects.person.interfaces;
    using businessobjects.person.ereignis;

    public class MaximumAgeDeltaPartner : LesserThanRule<IPerson>
    {
        private const int MaximaleAltersDifferenzZwischenPartnernDefaultWert = 50;

        public MaximumAgeDeltaPartner()
            : base("Altersdifferenz zwischen Partnern",
                "erzeugt_0_wenn_die_altersdifferenz_von_1_jahren_zwischen_partnern_ueberschritten_wurde",
                "altersdifferenz_zwischen_0_und_2_ist_1_jahre",
                MaximaleAltersDifferenzZwischenPartnernDefaultWert, 
                MaxDeltaToPartner)
        {
            this.EqualsAllowed = true;
        }

        /// <summary>
        /// Partners born 12 and 55 years apart give 55, which fails the rule. A gap that cannot be
        /// computed counts as 0, and a person without partners gives 0, so missing dates never
        /// trigger it.
        /// </summary>
        private static int MaxDeltaToPartner(IPerson person)
        {
            return person.Partner
                .Select(r => PersonEventHelper.YearsBetween(person.Birth, r.Relative.Birth))
                .Select(delta => delta.HasValue ? Math.Abs(delta.Value) : 0)
                .DefaultIfEmpty(0).Max();
        }

        public override bool HasCounterObject => true;

        public override IPerson CounterObject(IPerson person)
        {
            return person.Partner.Select(r => r.Relative).OrderByDescending(partner => Math.Abs(PersonEventHelper.YearsBetween(person.Birth, partner.Birth).GetValueOrDefault())).FirstOrDefault();
        }
    }
}
