/*
 * Reports, as an Error, a person with more than one active partner. The count from HasToAssert is
 * kept for MessageFormat to show.
 */
using com.mivenia.framework.common.validation;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.assertions.person
{
    public class JustOneActivePartner : Assertion<IPerson>
    {
        private int _nrOfActivePartners;

        public JustOneActivePartner()
            : base(Assertions.JustOneActivePartner, ResourceManager.GetLabel("erzeugt_0_wenn_zur_person_mehrere_aktive_partner_definiert_wurden"), ResourceManager.GetLabel("_0_hat_1_aktive_partner"))
        {
            Enabled = true;
            Severity = Severity.Error;
        }

        protected override bool HasToAssert(IPerson person)
        {
            // The count is kept so that the message shows the number that was tested. With 2
            // active partners, HasToAssert returns true and MessageFormat fills in 2 as argument
            // 1.
            _nrOfActivePartners = person.NumberOfActivePartners;
            return person.NumberOfActivePartners > 1;
        }

        protected override string MessageFormat(string violationDescr, IPerson person)
        {
            return string.Format(violationDescr, person, _nrOfActivePartners);
        }
    }
}
