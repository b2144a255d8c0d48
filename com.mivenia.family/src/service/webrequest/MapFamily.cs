/*
 * Groups the persons living at one Location into a single IMapItem. The title joins their names,
 * and the extra content lists the location's elements. Going to the item selects the first person
 * inside a dialog switch context that carries the location. The person list is copied from the
 * constructor argument and grows only through AddPerson, which keeps each person once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.image;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.gui.dialog;

namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// This class displays the persons living at one location on the map.
    /// </summary>
    public class MapFamily : IMapItem
    {
        private readonly IPersonService personService;
        private readonly ILocationService locationService;
        private readonly Guid id;
        private readonly Location location;
        private readonly List<IPerson> persons;

        public MapFamily(IPersonService personService, ILocationService locationService, Location location, IEnumerable<IPerson> persons)
        {
            this.personService = personService;
            this.locationService = locationService;
            this.id = Guid.NewGuid();
            this.location = location;
            // Copies the sequence, so later changes to the caller's collection do not reach this
            // item. A null sequence throws here.
            this.persons = persons.ToList();
        }

        /// <summary>
        /// A person already shown here is not added twice.
        /// </summary>
        public void AddPerson(IPerson person)
        {
            // Contains uses the person's Equals, so a person equal to one already present is not
            // added again.
            if (!this.persons.Contains(person))
                this.persons.Add(person);
        }

        public string Id => this.id.ToString();

        /// <summary>
        /// Joins the names in insertion order, separated by a comma and a space; for example, two
        /// persons give "A, B". With no persons the title is an empty string.
        /// </summary>
        public string Title => string.Join(", ", this.persons.Select(p => p.Name).ToArray());

        /// <summary>
        /// Every read builds a fresh list with one plain content entry per element of the location.
        /// </summary>
        public IEnumerable<LinkableContent> ExtraContent => this.location.Elements().Select(LinkableContent.Plain).ToList();

        public string DateLine => string.Empty;

        public string Variable => MapItem.ConvertForCoding(this.Id);

        public string Icon => "GoogleMapFamily.png";

        /// <summary>
        /// Read straight from the location. When the centre is null, the string properties below
        /// return empty strings.
        /// </summary>
        public GeoCoordinate Coordinate => this.location.CenterCoordinate;

        public string LongitudeAsString => Coordinate == null ? string.Empty : Coordinate.LongitudeAsString;

        public string LatitudeAsString => Coordinate == null ? string.Empty : Coordinate.LatitudeAsString;

        public GeoRange Range => this.location.Range;

        public IEnumerable<Location> Addresses => new[] { this.location };

        public IEnumerable<LocatedImage> LocatedImages => new List<LocatedImage>();

        public LocatedImage LocatedImage(string id) => null;

        public string LifeLine => string.Empty;

        public void UpdateLocation(Location location)
        {
        }

        public bool CanGotoItem() => this.persons.Any();

        /// <summary>
        /// Selects the first person of the family, in the context of the location.
        /// </summary>
        public void GotoItem()
        {
            // The context is entered even when there is no person. It is disposed when the using
            // block ends, after the selection has been raised.
            using (DialogSwitchContext.Enter("Location", this.location))
                if (this.persons.Any())
                    this.personService.OnPersonSelected(this.persons.First());
        }

        /// <summary>
        /// Returns a copy, so callers cannot change this item's list through it.
        /// </summary>
        public IEnumerable<IPerson> PersonsAffected => this.persons.ToList();
    }
}
