/*
 * Flags a person with no portrait photo as a status-level finding. Only a concrete Person instance
 * can pass, by having at least one entry in its photo path collection, and the rule carries no
 * integer limit and no counter object.
 */
using System.Linq;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.rules.person
{
    public class WithoutPortrait : Rule<IPerson>
    {
        public WithoutPortrait()
            : base("Bild zur Person",
                "erzeugt_0_wenn_zur_person_kein_bild_vorhanden_ist", @"{0}", Severity.Status)
        {
        }

        protected override bool IsValid(IPerson person)
        {
            // Any other IPerson implementation, or a null person, fails the check, since the cast
            // then gives null.
            Person pers = person as Person;
            return pers != null && pers.PhotoPathes.Any();
        }

        protected override object CurrentValue(IPerson objectToValidate)
        {
            // Always false, regardless of the person passed in.
            return false;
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
