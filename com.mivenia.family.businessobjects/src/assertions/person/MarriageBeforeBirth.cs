/*
 * Flags, as an Error, a person whose marriage events are dated before their birth.
 * NotEarlierThanAssertion receives the marriage events to test and the birth event as the
 * reference, and CounterObject supplies the spouse named in the message.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class MarriageBeforeBirth : NotEarlierThanAssertion<IPerson>
    {
        public MarriageBeforeBirth()
            : base(Assertions.MarriageBeforeBirth,
                ResourceManager.GetLabel("erzeugt_0_wenn_zur_person_eine_heirat_vor_der_geburt_definiert_wurde"),
                ResourceManager.GetLabel("_0_war_bei_der_2_mit_1_noch_nicht_geboren"), Severity.Error,
                GetMarriageEvents, GetBirthEvent)
        {
        }

        private static IPersonEvent GetBirthEvent(IPerson person)
        {
            return person.EventOfType(EventType.Birth);
        }

        private static IEnumerable<IPersonEvent> GetMarriageEvents(IPerson person)
        {
            return person.EventsOfType(EventType.Marriage);
        }
        
        protected override bool HasCounterObject => true;

        protected override IPerson CounterObject(IPerson person)
        {
            // The spouse comes from the marriage that Earliest() picks. With no marriages, null is
            // returned, and the role from OtherPerson is discarded.
            IPersonEvent startMarriage = GetMarriageEvents(person).Earliest();
            if (startMarriage == null) return null;
            string roleAsString;
            return startMarriage.OtherPerson(person, out roleAsString);
        }
    }
}
