/*
 * Exposes a person's address link for display and editing. The move-in date is read and written on
 * the wrapped PersonAddress. Street, post code, city, state and country go to the location that
 * ILocationService returns for the address's LocationId, and that lookup runs again on every
 * access. A validation method checks the move-in date against the owning person's birth, using the
 * person it gets through the address's GetPerson delegate.
 */
using System;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.ereignis.validation;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.dto.validation;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.dates;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation;

namespace com.mivenia.family.dto
{
    public class PersonAddressDto : IPersonAddressDto, INullable
    {
        private readonly ILocationService locationService;

        private readonly PersonAddress personAddress;

        public PersonAddressDto(ILocationService locationService, PersonAddress personAddress)
        {
            this.locationService = locationService;
            this.personAddress = personAddress;
        }

        public PersonAddress PersonAddress => personAddress;

        public Guid LocationId => personAddress.LocationId;

        /// <summary>
        /// Resolved on each read, so callers see whatever the service returns for the id at that
        /// moment; nothing is cached here.
        /// </summary>
        public ILocation Address => locationService.GetLocation(personAddress.LocationId);

        public string DateMovedIn
        {
            get { return personAddress.DateMovedIn; }
            set { personAddress.DateMovedIn = value; }
        }

        /// <summary>
        /// Formats the raw stored date text through DateInformation for display, while DateMovedIn
        /// keeps the unformatted string that its setter writes back.
        /// </summary>
        public string DateMovedInDisplay =>
            Converter.ConvertToString<DateInformation>(new DateInformation(DateMovedIn));

        public string StreetHnr
        {
            get { return locationService.GetLocation(personAddress.LocationId).StreetHnr; }
            // Writes onto the location object the lookup returns; the address itself holds only
            // the id.
            set { locationService.GetLocation(personAddress.LocationId).StreetHnr = value; }
        }

        public string PostCode
        {
            get { return locationService.GetLocation(personAddress.LocationId).PostCode; }
            set { locationService.GetLocation(personAddress.LocationId).PostCode = value; }
        }

        public string City
        {
            get { return locationService.GetLocation(personAddress.LocationId).City; }
            set { locationService.GetLocation(personAddress.LocationId).City = value; }
        }

        public string State
        {
            get { return locationService.GetLocation(personAddress.LocationId).State; }
            set { locationService.GetLocation(personAddress.LocationId).State = value; }
        }

        public string Country
        {
            get { return locationService.GetLocation(personAddress.LocationId).Country; }
            set { locationService.GetLocation(personAddress.LocationId).Country = value; }
        }

        /// <summary>
        /// The field properties above dereference the lookup directly, but this one allows a
        /// missing location for the id and then yields an empty string.
        /// </summary>
        public string GeoCoded => locationService.GetLocation(personAddress.LocationId)?.ToString() ?? string.Empty;

        /// <summary>
        /// The attribute binds this check to DateMovedIn with error severity; if the address has no
        /// GetPerson delegate, null is passed as the person.
        /// </summary>
        [MustNotBeEarlierThanBirth(Severity.Error, "DateMovedIn")]
        public ValidationMethodResult MustNotBeEarlierThanBirth() => PersonAddressValidation.MustNotBeEarlierThanBirthOf(this, this.personAddress.GetPerson?.Invoke());

        /// <summary>
        /// Constant true, so every instance reports itself as a real value to INullable checks.
        /// </summary>
        public bool IsNotNull => true;
    }
}
