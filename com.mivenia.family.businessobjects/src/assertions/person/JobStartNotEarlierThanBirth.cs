/*
 * Flags, as an Error, a person with a start-of-occupation event dated before their birth. The
 * constructor gives NotEarlierThanAssertion GetOccupationsStarts for the events under test and
 * GetBirthEvent for the one event they are set against.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class JobStartNotEarlierThanBirth : NotEarlierThanAssertion<IPerson>
    {
        public JobStartNotEarlierThanBirth()
            : base(Assertions.JobStartEarlierThanBirth,
                ResourceManager.GetLabel("erzeugt_0_wenn_zur_person_ein_berufseintritt_vor_der_geburt_definiert_wurde"),
                ResourceManager.GetLabel("_0_war_bei_1_noch_nicht_geboren"), Severity.Error,
                GetOccupationsStarts, GetBirthEvent)
        {
        }

        private static IPersonEvent GetBirthEvent(IPerson person)
        {
            return person.EventOfType(EventType.Birth);
        }

        private static IEnumerable<IPersonEvent> GetOccupationsStarts(IPerson person)
        {
            return person.EventsOfType(EventType.StartOfOccupation);
        }
        
        /// <summary>
        /// No second person takes part in this check, so there is no counter object and
        /// CounterObject returns null.
        /// </summary>
        protected override bool HasCounterObject => false;

        protected override IPerson CounterObject(IPerson thisObject)
        {
            return null;
        }
    }
}
