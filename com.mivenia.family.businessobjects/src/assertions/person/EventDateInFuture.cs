/*
 * Reports, as an Error, a person who has an event dated after the current time. HasToAssert finds
 * the event and keeps it in _futureEvent. MessageFormat then reads that field, so it must run only
 * after HasToAssert returned true for the same person.
 */
using com.mivenia.family.businessobjects.person;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class EventDateInFuture : Assertion<IPerson>
    {
        private PersonEvent _futureEvent;

        public EventDateInFuture()
            : base(Assertions.NoFutureEventTime, ResourceManager.GetLabel("erzeugt_0_wenn_zur_person_ein_ereignis_mit_datum_in_der_zukunft_definiert_wurde"), ResourceManager.GetLabel("fuer_0_wurde_das_ereignis_1_in_der_zukunft_definiert"))
        {
            Enabled = true;
            Severity = Severity.Error;
        }

        protected override bool HasToAssert(IPerson person)
        {
            // The whole check is skipped when this rule is switched off in the rules engine.
            if (Person.PersonRulesEngine.Enabled("Datumsangabe zur Person in Zukunft"))
            {
                foreach(PersonEvent personEvent in ((IPersonData)person).PersonEvents)
                    if (personEvent.EventTime.LaterThan(EventTime.Now))
                    {
                        // Only the first future event found is kept and reported, and the loop
                        // stops here.
                        _futureEvent = personEvent;
                        return true;
                    }
            }

            return false;
        }

        protected override string MessageFormat(string violationDescr, IPerson person)
        {
            return string.Format(violationDescr, person, _futureEvent.Describe());
        }
    }
}
