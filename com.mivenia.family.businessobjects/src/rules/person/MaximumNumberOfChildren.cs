/*
 * Measures how many child relationships a person has (Kinder.Count) and hands that number to
 * LesserThanRule<IPerson> with a default of 10, Severity.Severe and EqualsAllowed set; no related
 * person is attached.
 */
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.rules.person
{
    public class MaximumNumberOfChildren : LesserThanRule<IPerson>
    {
        private const int MaximalAnzahlKinderDefaultWert = 10;

        /// <summary>
        /// Unlike the age rules, this constructor passes Severity.Severe explicitly to the base.
        /// </summary>
        public MaximumNumberOfChildren()
            : base(
                "Maximale Anzahl Kinder",
                "erzeugt_0_wenn_personen_mehr_als_1_kinder_haben",
                "_0_hat_1_kinder",
                Severity.Severe,
                MaximalAnzahlKinderDefaultWert,
                p => ((IPersonData)p).Kinder.Count)
        {
            EqualsAllowed = true;
        }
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
