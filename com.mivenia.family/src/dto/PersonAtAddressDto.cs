/*
 * Presents one resident of an address for a listing, with person details from the IPerson and the
 * move-in date from the PersonAddress. DateMovedIn gives formatted display text, while
 * TechnicalDate returns the same stored value unformatted.
 */
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.dates;

namespace com.mivenia.family.dto
{
    public class PersonAtAddressDto
    {
        private readonly IPerson person;

        private readonly PersonAddress personAddress;

        public PersonAtAddressDto(IPerson person, PersonAddress personAddress)
        {
            this.person = person;
            this.personAddress = personAddress;
        }

        public IPerson Person => person;

        public string PersonAsString => person.ToString();

        /// <summary>
        /// Nullable and passed through from the person, so it may be absent.
        /// </summary>
        public int? Age => person.Age;

        public string DateMovedIn =>
            Converter.ConvertToString<DateInformation>(new DateInformation(personAddress.DateMovedIn));

        public string TechnicalDate => personAddress.DateMovedIn;
    }
}
