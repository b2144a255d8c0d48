/*
 * Flags, as an Error, a person whose partnership events are dated after their death. The
 * constructor gives NotLaterThanAssertion the partnership events to test and the death event as
 * the reference, and CounterObject supplies the partner named in the message.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class PartnershipAfterDeath : NotLaterThanAssertion<IPerson>
    {
        public PartnershipAfterDeath()
            : base(Assertions.PartnershipAfterDeath,
                ResourceManager.GetLabel(
                    "erzeugt_0_wenn_zur_person_eine_partnerschaft_nach_dem_tod_definiert_wurde"),
                ResourceManager.GetLabel("_0_war_bei_start_der_2_mit_1_bereits_tot"), Severity.Error,
                GetPartnerEvents, GetDeathEvent)
        {
        }

        private static IPersonEvent GetDeathEvent(IPerson person)
        {
            return person.EventOfType(EventType.Death);
        }

        private static IEnumerable<IPersonEvent> GetPartnerEvents(IPerson person)
        {
            return person.EventsOfType(EventType.Partnership);
        }

        protected override bool HasCounterObject => true;

        protected override IPerson CounterObject(IPerson person)
        {
            // The partner is taken from the partnership that Latest() picks. A person without
            // partnerships yields null, and the role that OtherPerson reports is not used.
            IPersonEvent partnerEvent = GetPartnerEvents(person).Latest();
            if (partnerEvent == null) return null;
            string roleAsString;
            return partnerEvent.OtherPerson(person, out roleAsString);
        }
    }
}
