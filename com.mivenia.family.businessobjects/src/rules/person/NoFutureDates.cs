/*
 * Checks that no event of a person lies after EventTime.Now, as a Rule<IPerson> with
 * Severity.Severe and no numeric limit. A person without events passes because All is true on an
 * empty sequence. CurrentValue reports the first offending event, and there is no counter object.
 */
using System.Linq;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.rules.person
{
    public class NoFutureDates : Rule<IPerson>
    {
        public NoFutureDates()
            : base(
                "Datumsangabe zur Person in Zukunft",
                "erzeugt_0_wenn_mindestens_eine_datumsangabe_der_person_in_der_zukunft_liegt",
                "{0}",
                Severity.Severe)
        {
        }

        #region Overrides of Rule<IPerson>

        protected override bool IsValid(IPerson person)
        {
            // EventTime.Now is evaluated inside the lambda, once for each event tested.
            return ((IPersonData) person).PersonEvents.All(pe => !pe.EventTime.LaterThan(EventTime.Now));
        }
        protected override object CurrentValue(IPerson person)
        {
            // Gives the first event dated after now, the same test IsValid rejects on, or null if
            // there is none.
            return ((IPersonData)person).PersonEvents.FirstOrDefault(pe => pe.EventTime.LaterThan(EventTime.Now));
        }

        #region ForResult
        public override bool HasIntLimit => false;
        public override void SetIntLimit(int i)
        {
        }

        public override int? GetIntLimit()
        {
            return null;
        }
        #endregion
        #endregion

        #region Overrides of AttributeRule<IPerson>

        public override bool HasCounterObject
        {
            get { return false; }
        }

        public override IPerson CounterObject(IPerson person)
        {
            return null;
        }

        #endregion
    }
}
