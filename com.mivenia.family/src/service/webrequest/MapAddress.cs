/*
 * Represents one location on the map as an IMapItem, optionally tied to one person who lives
 * there. The marker label text comes from the person's name, the location's elements and the
 * move-in date of the person's matching address. The item has no images and a literal null icon,
 * and it takes its range from the location. Selecting the item opens the person inside a location
 * dialog context.
 */
using com.mivenia.family.businessobjects.image;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.gui.dialog;
using System.Collections.Generic;
using System.Linq;
using System;
using com.mivenia.family.businessobjects.person.addresses;

namespace com.mivenia.family.service.webrequest
{
    public class MapAddress : IMapItem
    {
        private readonly IPersonService personService;
        private readonly Guid id;
        private readonly Location location;
        private readonly IPerson person;

        public MapAddress(IPersonService personService, Location addressLocation, IPerson person)
        {
            this.personService = personService;
            // A fresh Guid for each instance gives every item its own Id, even when several items
            // are built for the same location.
            this.id = Guid.NewGuid();
            this.location = addressLocation;
            this.person = person;
        }

        public string Id => this.id.ToString();

        public string Title => this.person == null
                                   ? "Location"
                                   : $"{this.person.Name}";

        public IEnumerable<LinkableContent> ExtraContent
        {
            get
            {
                // The first entry is empty. The content builder writes every entry as a line break
                // and a space before its text, so this entry leaves a blank line under the title.
                var extras = new List<LinkableContent>
                    {
                        LinkableContent.Plain("")
                    };

                foreach (var s in this.location.Elements())
                {
                    // Every element brought to display on the map
                    extras.Add(LinkableContent.Plain(s));
                }

                return extras;
            }
        }

        public string DateLine
        {
            get
            {
                // With no person, the null-conditional yields null and the line stays empty.
                // Otherwise the first address whose LocationId matches this location decides, so a
                // DateMovedIn of X gives "Since X".
                PersonAddress foundAddress = this.person?.AddressLocations.FirstOrDefault(loc => 
                    loc.LocationId == this.location.Id);

                if (foundAddress != null && !string.IsNullOrEmpty(foundAddress.DateMovedIn))
                    return "Since " + foundAddress.DateMovedIn;

                return string.Empty;
            }
        }

        public string Variable => MapItem.ConvertForCoding(this.Id);

        // ReSharper disable once StringLiteralTypo
        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public string Icon => @"null";

        // ReSharper disable once StringLiteralTypo
        public GeoCoordinate Coordinate => this.location.CenterCoordinate;

        // ReSharper disable once StringLiteralTypo
        public string LongitudeAsString => Coordinate == null ? string.Empty : Coordinate.LongitudeAsString;

        // ReSharper disable once StringLiteralTypo
        public string LatitudeAsString => Coordinate == null ? string.Empty : Coordinate.LatitudeAsString;

        // ReSharper disable once StringLiteralTypo
        public GeoRange Range => location.Range;   // May be null

        // ReSharper disable once UnusedParameter.Local
        public LocatedImage LocatedImage(string id) => null;

        // ReSharper disable once StringLiteralTypo
        public IEnumerable<Location> Addresses => new[] {this.location};

        /// <summary>
        /// This list is always empty, so the map request never declares a marker for this item; it
        /// declares markers only for items with exactly one located image.
        /// </summary>
        public IEnumerable<LocatedImage> LocatedImages => new List<LocatedImage>();

        // ReSharper disable once StringLiteralTypo
        public string LifeLine => string.Empty;

        public void UpdateLocation(Location location)
        {
            // Always throws, because the location of this item cannot be changed after
            // construction.
            throw new ApplicationException("Unexpected update for Family Address");
        }

        public bool CanGotoItem() => this.person != null;

        public void GotoItem()
        {
            // The dialog context for the location stays open only while the person is selected and
            // is disposed when the using block ends.
            using (DialogSwitchContext.Enter("Location", this.location))
                if (this.person != null)
                    this.personService.OnPersonSelected(this.person);
        }

        public IEnumerable<IPerson> PersonsAffected
        {
            get
            {
                if (this.person == null)
                    return new List<IPerson>();

                return new List<IPerson> { this.person };
            }
        }
    }
}
