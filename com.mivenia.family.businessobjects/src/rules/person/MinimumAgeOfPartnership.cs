/*
 * Measures a person's youngest age at any Partnership event and hands it to
 * GreaterThanRule<IPerson> against a default of 16, with EqualsAllowed set; the counter object is
 * the partner from the earliest dated partnership.
 */
using System.Linq;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.rules.person
{
    public class MinimumAgeOfPartnership : GreaterThanRule<IPerson>
    {
        private const int MindestAlterFuerPartnerschaftDefaultWert = 16;

        public MinimumAgeOfPartnership()
            : base(
                "Mindestalter Partnerschaft",
                "erzeugt_0_wenn_personen_zur_partnerschaft_nicht_mindestens_1_jahre_alt_sind",
                "_0_war_zu_beginn_der_partnerschaft_mit_2_1_jahre_alt",
                MindestAlterFuerPartnerschaftDefaultWert,
                AgeOfFirstPartnership
            )
        {
            EqualsAllowed = true;
        }

        /// <summary>
        /// Each Partnership event is measured against the person's birth with YearsBetween. An age
        /// that cannot be computed becomes 999, and no partnerships give 999, leaving Min to pick
        /// the youngest real age. Example: partnerships at 15 and 22 give 15, below 16.
        /// </summary>
        private static int AgeOfFirstPartnership(IPerson person)
        {
            return
                person.EventsOfType(EventType.Partnership)
                    .Select(personEvent => PersonEventHelper.YearsBetween(personEvent, ((IPersonData)person).Birth))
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
            // Only partnerships with an EventTime take part. Ordered ascending, the first is the
            // earliest, and none means the method returns null.
            IPersonEvent part = person
                .EventsOfType(EventType.Partnership)
                .Where(personEvent => personEvent.EventTime != null)
                .OrderBy(personEvent => personEvent.EventTime)
                .FirstOrDefault();

            if (part == null) return null;

            string message;
            // The message output of OtherPerson is discarded; only the partner is returned.
            return part.OtherPerson(person, out message);
        }

        #endregion
    }
}
