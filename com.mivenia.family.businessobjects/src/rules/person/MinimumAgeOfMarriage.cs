/*
 * Measures a person's youngest age at any marriage and hands it to GreaterThanRule<IPerson>
 * against a default of 18, with EqualsAllowed set; the counter object is the partner from the
 * earliest dated marriage.
 */
using System.Linq;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.rules.person
{
    public class MinimumAgeOfMarriage : GreaterThanRule<IPerson>
    {
        private const int MindestAlterFuerEheDefaultWert = 18;

        public MinimumAgeOfMarriage()
            : base(
                "Mindestalter zur Ehe",
                "erzeugt_0_wenn_personen_zur_ehe_nicht_mindestens_1_jahre_alt_sind",
                "_0_war_bei_heirat_von_2_1_jahre_alt",
                MindestAlterFuerEheDefaultWert,
                AgeOfFirstMarriage
            )
        {
            EqualsAllowed = true;
        }

        /// <summary>
        /// Ages at each marriage come from YearsBetween(marriage, birth). An age that cannot be
        /// worked out becomes 999, and no marriages give 999, so only real ages can win Min.
        /// Example: marriages at 17 and 30 give 17, below 18.
        /// </summary>
        private static int AgeOfFirstMarriage(IPerson person)
        {
            return
                person.EventsOfType(EventType.Marriage)
                    .Select(marriage => PersonEventHelper.YearsBetween(marriage, ((IPersonData) person).Birth))
                    .Select(delta => delta.HasValue ? delta.Value : 999)
                    .DefaultIfEmpty(999)
                    .Min();
        }

        #region Overrides of AttributeRule<IPerson>

        public override bool HasCounterObject
        {
            get { return true; }
        }

        public override IPerson CounterObject(IPerson person)
        {
            // Undated marriages are dropped before ordering by EventTime, so the earliest dated
            // one is taken; if none remain, null is returned below.
            IPersonEvent marse = person
                .EventsOfType(EventType.Marriage)
                .Where(personEvent => personEvent.EventTime != null)
                .OrderBy(personEvent => personEvent.EventTime)
                .FirstOrDefault();

            if (marse == null) return null;

            string message;
            // The message output of OtherPerson is not used; only the other spouse is returned.
            return marse.OtherPerson(person, out message);
        }

        #endregion
    }
}
