/*
 * Flags, as an Error, a person whose marriage events are dated after their death. The constructor
 * gives NotLaterThanAssertion the marriage events to test and the death event as the reference,
 * and CounterObject supplies the spouse for the message.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class MarriageAfterDeath : NotLaterThanAssertion<IPerson>
    {
        
        public MarriageAfterDeath()
            : base(Assertions.MarriageAfterDeath,
                ResourceManager.GetLabel("erzeugt_0_wenn_zur_person_eine_partnerschaft_nach_dem_tod_definiert_wurde"),
                ResourceManager.GetLabel("_0_war_bei_start_der_2_mit_1_bereits_tot"), Severity.Error,
                GetMarriageEvents, GetDeathEvent)
        {
        }

        private static IPersonEvent GetDeathEvent(IPerson person)
        {
            return person.EventOfType(EventType.Death);
        }

        private static IEnumerable<IPersonEvent> GetMarriageEvents(IPerson person)
        {
            return person.EventsOfType(EventType.Marriage);
        }
        
        protected override bool HasCounterObject => true;

        protected override IPerson CounterObject(IPerson person)
        {
            // The spouse is taken from the marriage that Latest() picks. A person without
            // marriages yields null, and the role that OtherPerson reports is not used.
            IPersonEvent marriage = GetMarriageEvents(person).Latest();
            if (marriage == null) return null;
            string roleAsString;
            return marriage.OtherPerson(person, out roleAsString);
        }
    }
}
