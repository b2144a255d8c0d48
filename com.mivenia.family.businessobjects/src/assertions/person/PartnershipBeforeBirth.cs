/*
 * Flags, as an Error, a person whose partnership events are dated before their birth. The
 * constructor gives NotEarlierThanAssertion the partnership events to test and the birth event as
 * the reference, and CounterObject supplies the partner named in the message.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class PartnershipBeforeBirth : NotEarlierThanAssertion<IPerson>
    {
        public PartnershipBeforeBirth()
            : base(Assertions.PartnershipBeforeBirth,
                ResourceManager.GetLabel(
                    "erzeugt_0_wenn_zur_person_eine_partnerschaft_vor_der_geburt_definiert_wurde"),
                ResourceManager.GetLabel("_0_war_bei_der_2_mit_1_noch_nicht_geboren"), Severity.Error,
                GetPartnerEvents, GetBirthEvent)
        {
        }

        private static IPersonEvent GetBirthEvent(IPerson person)
        {
            return person.EventOfType(EventType.Birth);
        }

        private static IEnumerable<IPersonEvent> GetPartnerEvents(IPerson person)
        {
            return person.EventsOfType(EventType.Partnership);
        }

        protected override bool HasCounterObject => true;

        protected override IPerson CounterObject(IPerson person)
        {
            // The partner comes from the partnership that Earliest() picks. With no partnerships,
            // null is returned, and the role from OtherPerson is discarded.
            IPersonEvent startPartner = GetPartnerEvents(person).Earliest();
            if (startPartner == null) return null;
            string roleAsString;
            return startPartner.OtherPerson(person, out roleAsString);
        }
    }
}
