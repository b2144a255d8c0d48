/*
 * Warns when a person's age, counted in years from the birth event to the death event, exceeds the
 * integer limit of a rule from the rules engine. HasToAssert keeps the limit and the age in
 * fields, and MessageFormat builds its text from them afterwards. MessageFormat therefore depends
 * on a preceding HasToAssert call.
 */
using com.mivenia.family.businessobjects.person;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class MaximumReasonableAge : Assertion<IPerson>
    {
        private int? _finalAge;
        private int? _maxAlterInJahren;
        public MaximumReasonableAge()
            : base(Assertions.MaxReasonableAge,
            ResourceManager.GetLabel(
                    "erzeugt_0_wenn_das_alter_einer_person_deutlich_ueber_der_lebenserwartung_liegt"),
            ResourceManager.GetLabel("_0_plausibel_sind_nur_1_jahre"))
        {
            Enabled = true;
            Severity = Severity.Warning;
        }

        protected override bool HasToAssert(IPerson person)
        {
            if (Person.PersonRulesEngine.Enabled("Hoechstalter lebende Person"))
            {
                _maxAlterInJahren = Person.PersonRulesEngine.Rule("Hoechstalter lebende Person").GetIntLimit();
                IPersonEvent birthEvent = person.EventOfType(EventType.Birth);
                IPersonEvent deathEvent = person.EventOfType(EventType.Death);
                // The limit, the birth event and the death event must all be present. A person
                // missing either event, or a rule without an integer limit, is never flagged.
                if ((_maxAlterInJahren != null) && (null != birthEvent) && null != deathEvent)
                {
                    _finalAge = deathEvent.YearsBetween(birthEvent);

                    if (_finalAge.HasValue)
                        if (_finalAge > _maxAlterInJahren)
                        {
                            return true;
                        }
                }
            }

            return false;
        }

        protected override string MessageFormat(string violationDescr, IPerson person)
        {
            // One of two labels is chosen depending on whether Death is set, and it is filled with
            // the person and the age. That text becomes argument 0, with the limit as argument 1.
            string longDescirption = string.Format(((IPersonData)person).Death!=null ? ResourceManager.GetLabel("_0_wurde_1_jahre_alt") : ResourceManager.GetLabel("_0_ist_bereits_1_jahre_alt") ,
                person, _finalAge);

            return string.Format(violationDescr, longDescirption, _maxAlterInJahren);
        }

    }
}
