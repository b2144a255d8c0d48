/*
 * Reports, as an Error, a person who was younger than the configured minimum age when their
 * earliest partnership began. HasToAssert stores that partnership and the age in fields that
 * MessageFormat reads afterwards. The two must therefore run in that order on the same person.
 */
using com.mivenia.family.businessobjects.person;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class PartnershipTooYoung : Assertion<IPerson>
    {
        private IPersonEvent _earliest;
        private int? _ageAtPartnership;
        public PartnershipTooYoung() : base(Assertions.PartnershipTooYoung, ResourceManager.GetLabel("erzeugt_0_wenn_eine_person_bei_start_einer_partnerschaft_zu_jung_ist"), ResourceManager.GetLabel("_0_war_zu_beginn_der_partnerschaft_mit_2_erst_1_jahre_alt"))
        {
            Enabled = true;
            Severity = Severity.Error;
        }
        protected override bool HasToAssert(IPerson person)
        {
            _earliest = person.EventsOfType(EventType.Partnership).Earliest();
            if (_earliest != null)
            {
                // The age is the year count between the partnership and the birth. When
                // YearsBetween yields no value, the check ends without a violation.
                _ageAtPartnership = _earliest.YearsBetween(((IPersonData)person).Birth);

                if (_ageAtPartnership.HasValue)
                {
                    if (Person.PersonRulesEngine.Enabled("Mindestalter Partnerschaft"))
                    {
                        int? limitAlter = Person.PersonRulesEngine.Rule("Mindestalter Partnerschaft").GetIntLimit();

                        // This is a lifted nullable comparison. With an age of 14 and a limit of
                        // 16 it is true. A rule without an integer limit gives a null limitAlter,
                        // and the comparison is then false.
                        if (_ageAtPartnership < limitAlter)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        protected override string MessageFormat(string violationDescr, IPerson person)
        {
            string otherPersonAsRole;
            // Argument 0 is the person, argument 1 the age, and argument 2 the partner from the
            // earliest partnership.
            return string.Format(violationDescr, person, _ageAtPartnership,_earliest.OtherPerson(person, out otherPersonAsRole));
        }
    }
}
