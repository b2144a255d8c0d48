/*
 * Measures a person's age at the birth of their first own child and hands it to
 * GreaterThanRule<IPerson> against a default of 12, with Severity.Severe and EqualsAllowed set;
 * the counter object is a chosen own child.
 */
using System.Linq;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;

namespace com.mivenia.family.businessobjects.rules.person
{
    public class MinimumAgeOfParenthood : GreaterThanRule<IPerson>
    {
        private const int MindestAlterFuerElternDefaultWert = 12;

        public MinimumAgeOfParenthood()
            : base(
                "Mindestalter Eltern",
                "erzeugt_0_wenn_eltern_nicht_mindestens_1_jahre_alt_sind",
                "_0_war_bei_geburt_von_2_1_jahre_alt",
                Severity.Severe,
                MindestAlterFuerElternDefaultWert,
                AgeOfFirstParenthood
            )
        {
            EqualsAllowed = true;
        }

        /// <summary>
        /// Age at each child's birth is YearsBetween(child birth, person birth). An undeterminable
        /// age and a childless person both give 999, so Min returns the youngest real age. Example:
        /// children born when the person was 11 and 20 give 11, below the default 12.
        /// </summary>
        private static int AgeOfFirstParenthood(IPerson person)
        {
            return
                person
                    .OwnChildren()

                    .Select(child => PersonEventHelper.YearsBetween(((IPersonData) child).Birth, ((IPersonData) person).Birth))
                    .Select(delta => delta.HasValue ? delta.Value : 999)
                    .DefaultIfEmpty(999)
                    .Min();
        }

        #region Overrides of AttributeRule<IPerson>

        public override bool HasCounterObject
        {
            get { return true; }
        }

        /// <summary>
        /// The child born first, at whose birth the age above is taken: births compare the latest first, so descending.
        /// </summary>
        public override IPerson CounterObject(IPerson person)
        {
            // FirstOrDefault yields null for a person without own children.
            return person.OwnChildren().OrderByDescending(child => ((IPersonData)child).Birth).FirstOrDefault();
        }

        #endregion
    }
}
