/*
 * Counts a person's relationships and hands the number to GreaterThanRule<IPerson> with a default
 * of 1, Severity.Severe and EqualsAllowed set; no related person is attached.
 */
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.rules.person
{
    public class MinimumNumberOfRelations : GreaterThanRule<IPerson>
    {
        private const int MindestAnzahlBeziehungenJederPersonDefaultWert = 1;

        /// <summary>
        /// The value is Relationships.Count(), so a person with no relationships gives 0, below the
        /// default of 1.
        /// </summary>
        public MinimumNumberOfRelations()
            : base(
                "Person ohne Beziehungen", 
                "erzeugt_0_wenn_personen_nicht_mindestens_1_beziehungen_haben", 
                "_0_hat_1_beziehungen", 
                Severity.Severe, 
                MindestAnzahlBeziehungenJederPersonDefaultWert,
                (IPerson p) => ((IPersonData)p).Relationships.Count())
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
