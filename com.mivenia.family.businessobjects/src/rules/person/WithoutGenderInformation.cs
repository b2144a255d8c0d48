/*
 * Flags a person whose gender is recorded as unknown, as a status-level finding built on the
 * generic person rule base. The check is a single comparison, and the rule carries no integer
 * limit and no counter object.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.rules.person
{
    public class WithoutGenderInformation : Rule<IPerson>
    {
        public WithoutGenderInformation()
            : base("Geschlecht zur Person unbekannt",
                "erzeugt_0_wenn_das_geschlecht_der_person_unbekannt_ist", @"{0}", Severity.Status)
        {
        }

        protected override bool IsValid(IPerson person)
        {
            // Passes for every gender value except Unknown, so only a person with Unknown fails.
            return person.Geschlecht != Gender.Unknown;
        }

        protected override object CurrentValue(IPerson objectToValidate)
        {
            // Returns Unknown regardless of the person, which matches the value held whenever
            // IsValid fails.
            return Gender.Unknown;
        }

        public override bool HasIntLimit
        {
            get
            {
                return false;
            }
        }

        public override void SetIntLimit(int i)
        {
        }

        public override int? GetIntLimit()
        {
            return null;
        }

        public override bool HasCounterObject
        {
            get
            {
                return false;
            }
        }

        public override IPerson CounterObject(IPerson person)
        {
            return null;
        }
    }
}
