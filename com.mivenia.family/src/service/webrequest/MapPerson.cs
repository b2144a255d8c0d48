/*
 * Shows a person at a given location as a map marker with address, phone, residence date and life
 * data. The marker position and range come from the location passed in. Address lines and
 * Addresses are looked up through the location service from the person's primary address. The
 * silhouette selects the icon, and GotoItem passes the person to the person service. Each wrapper
 * gets its own Guid Id, from which Variable is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.enumerations;
using com.mivenia.family.businessobjects.image;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// This class displays a single person on the map.
    /// </summary>
    public class MapPerson : IMapItem
    {
        #region Members
        private readonly IPersonService personService;
        private readonly ILocationService locationService;
        private readonly Guid id;
        /// <summary>
        /// Supplies only the marker's CenterCoordinate and Range; the address shown in ExtraContent
        /// is fetched separately and need not be this location.
        /// </summary>
        private readonly Location location;
        private readonly IPerson person;
        #endregion

        #region Constructors
        /// <summary>Creates a new instance of a MapPerson class.</summary>
        public MapPerson( IPersonService personService,
                          ILocationService locationService,
                          Location location,
                          IPerson person )
        {
            this.personService = personService;
            this.locationService = locationService;
            this.id = Guid.NewGuid();
            this.location = location;
            this.person = person;
        }
        #endregion

        #region Properties
        public IPerson Person { get { return this.person; } }
        #endregion

        #region IMapItemInfo

        #region Properties
        public string Id
        {
            get { return this.id.ToString(); }
        }
        public string Title { get { return person.Name; } }
        public IEnumerable<LinkableContent> ExtraContent
        {
            get 
            {
                // Lines are added in order: street and number, then city, then the first phone.
                // Each is skipped when its source is missing or empty.
                List<LinkableContent> content = new List<LinkableContent>();
                PersonAddress address = this.person.PrimaryAddress;
                if( address != null ) 
                { 
                    // Looked up again by the primary address's LocationId on each read of
                    // ExtraContent.
                    ILocation location = locationService.GetLocation( this.person.PrimaryAddress.LocationId );
                    if( !string.IsNullOrEmpty( location.StreetHnr ) ) 
                    {
                        content.Add( LinkableContent.Plain( location.StreetHnr ) );
                    }
                    if( !string.IsNullOrEmpty( location.City ) ) 
                    { 
                        // The post code is prefixed only when present; for example, "10115" and
                        // "Berlin" give "10115 Berlin". Without a city nothing is added, even if a
                        // post code exists.
                        string city = string.Empty;
                        if( !string.IsNullOrEmpty( location.PostCode ) ) 
                        { 
                            city += location.PostCode;
                            city += " ";
                        }
                        city += location.City;
                        content.Add( LinkableContent.Plain( city ) );
                    }
                }
                if( this.person.Phones.Any() ) 
                {
                    // Only the first phone is shown, however many the person has.
                    content.Add( LinkableContent.Plain( this.person.Phones.First().Display ) );
                }
                return content;
            }
        }
        public string DateLine 
        { 
            get 
            {
                PersonAddress personAddress = this.person.PrimaryAddress;
                // A move-in date such as "1999" gives "wohnhaft seit 1999"; no primary address or
                // an empty date gives "Hauptwohnsitz".
                if( personAddress != null && !string.IsNullOrEmpty( personAddress.DateMovedIn ) ) { 
                    return "wohnhaft seit " + personAddress.DateMovedIn;
                }
                return "Hauptwohnsitz";
            }
        }
        public IEnumerable<LocatedImage> LocatedImages
        {
            get { return new List<LocatedImage>(); }
        }

        public LocatedImage LocatedImage( string id )
        {
            return null;
        }
        public string LifeLine
        {
            // Joins LebensDaten and Altersangabe with one space, so two empty values still yield a
            // single space.
            get { return this.person.LebensDaten + " " + this.person.Altersangabe; }
        }
        public string Variable
        {
            get { return MapItem.ConvertForCoding( this.Id ); }
        }
        public string Icon
        {
            get
            {
                // Unlisted silhouettes fall back to the same icon as Male.
                switch( person.Silhouette )
                {
                    case Silhouette.Engineer:
                        return "eng-male.png";
                    case Silhouette.FemaleBrunetteWithBangs:
                        return "femaleBrunetteWithBangs.png";
                    case Silhouette.Female:
                        return "female.png";
                    case Silhouette.FemaleRound:
                        return "maleroundfemale.png";
                    case Silhouette.MaleBaldWithBeard:
                        return "maleBaldWithBeard.png";
                    case Silhouette.MaleBrunetteWithBeard:
                        return "maleBrunetteWithBeard.png";
                    case Silhouette.Male:
                        return "male.png";
                    case Silhouette.Monk:
                        return "monk.png";
                    default:
                        return "male.png";
                }
            }
        }
        public GeoCoordinate Coordinate
        {
            // Uses the center coordinate only; unlike MapLocation, any precise coordinate on this
            // location is not consulted.
            get { return this.location.CenterCoordinate; }
        }
        public string LongitudeAsString
        {
            get { return Coordinate == null ? string.Empty : Coordinate.LongitudeAsString; }
        }
        public string LatitudeAsString
        {
            get { return Coordinate == null ? string.Empty : Coordinate.LatitudeAsString; }
        }
        public GeoRange Range
        {
            get { return this.location.Range; }
        }
        public IEnumerable<com.mivenia.family.businessobjects.location.Location> Addresses
        {
            get 
            {
                PersonAddress personAddress = this.person.PrimaryAddress;
                if( personAddress != null ) 
                { 
                    ILocation location = locationService.GetLocation( this.person.PrimaryAddress.LocationId );
                    // Only the concrete Location type can be returned; another ILocation
                    // implementation yields an empty sequence, as does a missing primary address.
                    if( location is com.mivenia.family.businessobjects.location.Location ) 
                    {
                        return new[] { location as Location };
                    }
                }
                return new Location[] { };
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Persons cannot be repositioned from the map, so this does nothing.
        /// </summary>
        public void UpdateLocation(com.mivenia.family.businessobjects.location.Location location)
        {
        }

        public bool CanGotoItem()
        {
            // Navigation is allowed whenever a person is set; GotoItem then leaves the reaction
            // entirely to IPersonService.OnPersonSelected.
            return this.Person != null;
        }

        public void GotoItem()
        {
            personService.OnPersonSelected( this.Person );
        }

        public IEnumerable<IPerson> PersonsAffected
        {
            // Always a one-element list holding the wrapped person.
            get { return new List<IPerson> { person }; }
        }

        #endregion

        #endregion
    }
}
