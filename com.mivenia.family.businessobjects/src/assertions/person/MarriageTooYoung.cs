/*
 * Reports, as an Error, a person who was younger than the configured minimum age at their earliest
 * marriage. HasToAssert stores that marriage and the age in fields that MessageFormat reads
 * afterwards. The two must therefore be called in that order on the same person.
 */
using com.mivenia.family.businessobjects.person;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class MarriageTooYoung : Assertion<IPerson>
    {
        private IPersonEvent _earliest;
        private int? _ageAtMarriage;

        public MarriageTooYoung()
            : base(Assertions.MarriageTooYoung, ResourceManager.GetLabel("erzeugt_0_wenn_eine_person_bei_der_heirat_zu_jung_ist"), ResourceManager.GetLabel("_0_war_bei_heirat_von_2_erst_1_jahre_alt"))
        {
            Enabled = true;
            Severity = Severity.Error;
        }

        protected override bool HasToAssert(IPerson person)
        {
            _earliest = person.EventsOfType(EventType.Marriage).Earliest();
            if (_earliest != null)
            {
                // The age is the year count between the marriage and the birth. When YearsBetween
                // yields no value, nothing is reported.
                _ageAtMarriage = _earliest.YearsBetween(((IPersonData)person).Birth);

                if (_ageAtMarriage.HasValue)
                {
                    if (Person.PersonRulesEngine.Enabled("Mindestalter zur Ehe"))
                    {
                        int? limitAlter = Person.PersonRulesEngine.Rule("Mindestalter zur Ehe").GetIntLimit();

                        // This is a lifted nullable comparison. With an age of 15 and a limit of
                        // 16 it is true. If the rule has no integer limit, limitAlter is null and
                        // the comparison is false.
                        if (_ageAtMarriage < limitAlter)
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
            // earliest marriage.
            return string.Format(violationDescr, person,_ageAtMarriage, _earliest.OtherPerson(person, out otherPersonAsRole));
        }
    }
}
