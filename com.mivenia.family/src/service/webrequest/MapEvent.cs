/*
 * Shows one person event as an IMapItem. The coordinate, range and single address all come from
 * the event's Location. The title is prefixed with the person's name, and going to the item
 * selects that person through the person service. Each instance gets a fresh Guid, so two
 * MapEvents for the same event have different ids.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.image;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// This class displays one event of a person at its location on the map.
    /// </summary>
    public class MapEvent : IMapItem
    {
        private readonly IPersonService personService;
        private readonly IPersonEvent personEvent;
        private readonly IPerson person;
        /// <summary>
        /// Created once in the constructor; both Id and Variable are derived from it.
        /// </summary>
        private readonly Guid id;

        public MapEvent(IPersonService personService, IPersonEvent personEvent, IPerson person)
        {
            this.personService = personService;
            this.personEvent = personEvent;
            this.person = person;
            this.id = Guid.NewGuid();
        }

        /// <summary>
        /// Null when the event has no location or its location is not of the Location class.
        /// </summary>
        private Location Location => this.personEvent.Location as Location;

        /// <summary>
        /// An event location without a centre is geocoded first; false when the event has no location
        /// or geocoding finds none.
        /// </summary>
        public bool GeoCode(ILocationService locationService)
        {
            if (Location == null)
                return false;
            // Short-circuits: a location that already has a centre returns true without calling
            // the service.
            return Location.CenterCoordinate != null || locationService.GeocodeLocation(Location);
        }

        public string Id => this.id.ToString();

        /// <summary>
        /// With a person the title reads "Name: Title"; without one it is just "Title".
        /// </summary>
        public string Title => this.person == null ? this.personEvent.TitleDisplay : this.person.Name + ": " + this.personEvent.TitleDisplay;

        public IEnumerable<LinkableContent> ExtraContent => new[] { LinkableContent.Plain(this.personEvent.LocationName) };

        public string DateLine => this.personEvent.EventTimeDisplay;

        public string Variable => MapItem.ConvertForCoding(this.Id);

        public string Icon => "event.png";

        /// <summary>
        /// Null when there is no location or it has no centre yet. The two string properties below
        /// then return empty strings.
        /// </summary>
        public GeoCoordinate Coordinate => Location?.CenterCoordinate;

        public string LongitudeAsString => Coordinate == null ? string.Empty : Coordinate.LongitudeAsString;

        public string LatitudeAsString => Coordinate == null ? string.Empty : Coordinate.LatitudeAsString;

        public GeoRange Range => Location?.Range;

        /// <summary>
        /// Returns an empty array rather than null when there is no location.
        /// </summary>
        public IEnumerable<Location> Addresses => Location == null ? new Location[0] : new[] { Location };

        public IEnumerable<LocatedImage> LocatedImages => new List<LocatedImage>();

        public LocatedImage LocatedImage(string id) => null;

        public string LifeLine => this.person == null ? string.Empty : this.person.LebensDaten;

        public void UpdateLocation(Location location)
        {
        }

        /// <summary>
        /// Matches GotoItem, which does nothing when there is no person.
        /// </summary>
        public bool CanGotoItem() => this.person != null;

        public void GotoItem()
        {
            if (this.person != null)
                this.personService.OnPersonSelected(this.person);
        }

        public IEnumerable<IPerson> PersonsAffected => this.person == null ? new List<IPerson>() : new List<IPerson> { this.person };
    }
}
