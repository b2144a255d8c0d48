/*
 * Flags, as an Error, a person with a start-of-occupation event dated after their death. The
 * constructor gives NotLaterThanAssertion two selectors: GetOccupationsStarts for the events under
 * test and GetDeathEvent for the reference event.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class JobStartNotLaterThanDeath : NotLaterThanAssertion<IPerson>
    {
        public JobStartNotLaterThanDeath()
            : base(Assertions.JobStartLaterThanDeath,
                ResourceManager.GetLabel(
                    "erzeugt_0_wenn_zur_person_ein_berufseintritt_nach_dem_tod_definiert_wurde"),
                ResourceManager.GetLabel("_0_war_bei_1_bereits_tot"), Severity.Error,
                GetOccupationsStarts, GetDeathEvent)
        {
        }

        private static IEnumerable<IPersonEvent> GetOccupationsStarts(IPerson person)
        {
            return person.EventsOfType(EventType.StartOfOccupation);
        }

        private static IPersonEvent GetDeathEvent(IPerson person)
        {
            return person.EventOfType(EventType.Death);
        }

        /// <summary>
        /// The check concerns one person only, so HasCounterObject is false and CounterObject
        /// returns null.
        /// </summary>
        protected override bool HasCounterObject => false;

        protected override IPerson CounterObject(IPerson thisObject)
        {
            return null;
        }
    }
}
