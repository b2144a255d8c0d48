/*
 * Turns the contact and address parts of GEDCOM attribute structures into a person's contact data
 * and shared address locations. Phone, e-mail, website and fax entries are appended without
 * duplicate checks. An address becomes a Location that is matched against the location service's
 * registry. An unknown location is geocoded only when the GEDCOM place has no coordinates, and is
 * then registered. The person refers to the registered location by Id, at most once.
 */
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.gedcom.structures;

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomPersonAddressParser : GedcomParser
    {
        private readonly ILocationService locationService;
        private readonly IPerson person;

        public GedcomPersonAddressParser(ILocationService locationService, IPerson person, GedcomParser parent) : base(parent)
        {
            this.locationService = locationService;
            this.person = person;
        }

        public void Parse(IEnumerable<GedcomEventStructure> addresses)
        {
            foreach (var gedcomAddress in addresses)
            {
                var e = gedcomAddress;
                // Null entries in the sequence are skipped.
                if (e != null)
                {
                    foreach (var phone in e.PhoneNumbers)
                        person.ContactData.Add(PhoneNumber.Phone(phone));

                    foreach (var email in e.EmailAdresses)
                        person.ContactData.Add(EmailAddress.Create(email));
                    foreach (var site in e.WebSites)
                        person.ContactData.Add(Website.Create(site));
                    foreach (var fax in e.FaxNumbers)
                        person.ContactData.Add(PhoneNumber.Fax(fax));

                    if (e.Address != null)
                    {
                        var location = Location.FromUser(string.Empty);
                        // Joins the non-empty address lines with ", ". For example, "Main St 5",
                        // an empty line and "Apt 2" give "Main St 5, Apt 2". If all lines are
                        // empty, the whole Address text is used instead.
                        location.StreetHnr = string.Join(", ", new[] { e.Address.AddressLine1, e.Address.AddressLine2, e.Address.AddressLine3 }.Where(l => !string.IsNullOrEmpty(l)).ToArray());
                        location.PostCode = e.Address.PostCode;

                        if (string.IsNullOrEmpty(location.StreetHnr))
                            location.StreetHnr = e.Address.Address;
                        location.City = e.Address.City;
                        location.State = e.Address.State;
                        location.Country = e.Address.Country;

                        // These zero defaults are only used when TryGetCoordinates succeeds.
                        double longitude = 0;
                        double latitude = 0;
                        bool hasCoords = e.Place != null
                            && e.Place.TryGetCoordinates(out latitude, out longitude);
                        if (hasCoords)
                            location.AddPreciseCoordinate(GeoCoordinate.FromDoubles(latitude, longitude));

                        // Looks up an existing registered location matching the one built here.
                        var registered = locationService.Registered(location);
                        if (registered == null)
                        {
                            // Geocoding is skipped when the file already supplied coordinates.
                            if (!hasCoords)
                                locationService.GeocodeLocation(location);
                            registered = locationService.Register(location);
                        }
                        // Coordinates from the file are also pushed onto the registered instance,
                        // whether it was found or newly registered.
                        if (hasCoords)
                            registered.AddPreciseCoordinate(location.PreciseCoordinate);

                        // The date is stored as TechnicalDate when it parses, otherwise as the raw
                        // GEDCOM date string.
                        if (person.AddressLocations.All(l => l.LocationId != registered.Id))
                            person.AddAddressLocation(registered.Id, GedcomHelper.TryParseDate(e.Date, out var time) ? time.TechnicalDate : e.Date);
                    }
                }
            }
        }
    }
}
