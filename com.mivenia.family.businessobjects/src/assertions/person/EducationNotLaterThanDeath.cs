/*
 * Flags, as an Error, a person whose education degree events are dated after their death. The
 * constructor gives NotLaterThanAssertion two selectors: GetEducationStarts for the events under
 * test and GetDeathEvent for the single event they are checked against.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class EducationNotLaterThanDeath : NotLaterThanAssertion<IPerson>
    {
        public EducationNotLaterThanDeath()
            : base(Assertions.EducationLaterThanDeath,
                ResourceManager.GetLabel("erzeugt_0_wenn_zur_person_ein_ausbildungbeginn_nach_dem_tod_definiert_wurde"),
                ResourceManager.GetLabel("_0_war_bei_1_bereits_tot"), Severity.Error,
                GetEducationStarts, GetDeathEvent)
        {
        }

        private static IPersonEvent GetDeathEvent(IPerson person)
        {
            return person.EventOfType(EventType.Death);
        }

        private static IEnumerable<IPersonEvent> GetEducationStarts(IPerson person)
        {
            return person.EventsOfType(EventType.EducationDegree);
        }
        
        /// <summary>
        /// Only one person takes part in this check, so there is no counter object and
        /// CounterObject returns null.
        /// </summary>
        protected override bool HasCounterObject => false;

        protected override IPerson CounterObject(IPerson thisObject)
        {
            return null;
        }
    }
}
