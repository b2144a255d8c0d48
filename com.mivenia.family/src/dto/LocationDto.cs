/*
 * Wraps a Location for editing and display. The plain text properties read and write straight
 * through to the wrapped location. The Geocoded properties get their values from LocationHelper.
 * The two list properties query the person service on every read to collect the persons living at
 * the address and the events held there. Nothing is cached, so each read reflects the current
 * state of the location and the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.dto
{
	public class LocationDto
	{
		private readonly Location location;
		private readonly IPersonService personService;

		public LocationDto(Location location, IPersonService personService)
		{
			this.location = location;
			this.personService = personService;
		}

		public string Note
		{
			get 
			{ 
				return location.Note; 
			}
			set
			{
				location.Note = value;
			}
		}

		public string CoordinateDisplay
		{
			get
			{
				// A precise coordinate takes priority. Otherwise, a range yields the centre plus
				// its north-east and south-west corners. With neither, the fixed ungeocoded text
				// is returned. The loop body always returns on its first pass.
				while (true)
				{
					GeoCoordinate precise = location.PreciseCoordinate;
					if (precise != null)
					{
						return string.Format(StringResources.MsgPreciseCoordinateDisplay, location.PreciseCoordinate);
					}

					if (location.Range != null)
					{
						return string.Format(StringResources.MsgCoordinateHullDisplay, location.CenterCoordinate, location.Range.NorthEast, location.Range.SouthWest);
					}

					return ConstDataFamily.STATICADDRESS_REGION_UNGEOC;
				}
			}
		}

		public string CustomName
		{
			get
			{
				return location.CustomName;
			}
			set
			{
				location.CustomName = value;
			}
		}

		public string PostCode
		{
			get
			{
				return location.PostCode;
			}
			set
			{
				location.PostCode = value;
			}
		}

		public string StreetHnr
		{
			get
			{
				return location.StreetHnr;
			}
			set
			{
				location.StreetHnr = value;
			}
		}

		public string City
		{
			get
			{
				return location.City;
			}
			set
			{
				location.City = value;
			}
		}

		public string State
		{
			get
			{
				return location.State;
			}
			set
			{
				location.State = value;
			}
		}

		public string Country
		{
			get
			{
				return location.Country;
			}
			set
			{
				location.Country = value;
			}
		}

		public string GeocodedName
		{
			get
			{
				return location.GeocodedName;
			}
		}

		public string StreetHnrGeocoded
		{
			get
			{
				return LocationHelper.StreetHnr(location);
			}
		}

		public string PostCodeGeocoded
		{
			get
			{
				return LocationHelper.PostalCode(location);
			}
		}

		public string CityGeocoded
		{
			get
			{
				return LocationHelper.Locality(location);
			}
		}

		public string StateGeocoded
		{
			get
			{
				return LocationHelper.AdminZone1(location);
			}
		}

		public string CountryGeocoded
		{
			get
			{
				return LocationHelper.Country(location);
			}
		}

		public List<PersonAtAddressDto> PersonsAtAddress
		{
			get
			{
				var personAtAddress = new List<PersonAtAddressDto>();
				// For each person the service finds at this location, the person's own address
				// entry with the matching LocationId is paired with them. Persons lacking such an
				// entry are skipped.
				foreach (businessobjects.person.interfaces.IPerson person in personService.PersonsAtAddress(location))
				{
					var personAddress = person.AddressLocations.FirstOrDefault(pa => pa.LocationId == location.Id);
					if (personAddress == null) continue;
					personAtAddress.Add(new PersonAtAddressDto(person, personAddress));
				}
				return personAtAddress;
			}
		}

		public List<EventAtLocationDto> EventsAtLocation
		{
			get
			{
				var eventAtLocation = new List<EventAtLocationDto>();
				// Flattens the service's grouping: each key is paired with every event in its
				// value list, giving one entry per event.
				foreach (var kv in personService.EventsAtLocation(location))
				{
					foreach (var personEvent in kv.Value)
					{
						eventAtLocation.Add(new EventAtLocationDto(kv.Key, personEvent));
					}
				}
				return eventAtLocation;
			}
		}
	}
}
