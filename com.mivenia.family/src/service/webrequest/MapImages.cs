/*
 * Groups several LocatedImage objects that share one map marker behind IMapItem. The constructor
 * fills the list and Add can grow it. Title, links, coordinate and lookup are computed from the
 * current list on each read. Each image becomes a link keyed "image:{Id}", and LocatedImage
 * resolves such a key back to the image.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.image;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// This class displays a multiple images belonging to one location on the map.
    /// </summary>
    public class MapImages : IMapItem
    {
        #region Members
        private readonly Guid id;
        /// <summary>
        /// Must hold at least one image before Variable or Coordinate is read, because First and
        /// Last throw InvalidOperationException on an empty list.
        /// </summary>
        private readonly List<LocatedImage> locatedImages = new List<LocatedImage>();
        #endregion

        #region Constructors
        /// <summary>Creates a new instance of a MapImages class.</summary>
        public MapImages( IEnumerable<LocatedImage> locatedImages )
        {
            this.id = Guid.NewGuid();
            // Copies the elements of the given sequence, so later changes to that sequence are not
            // seen; a null argument makes AddRange throw.
            this.locatedImages.AddRange( locatedImages );
        }
        #endregion

        #region Functions
        public void Add( LocatedImage locatedImage )
        {
            this.locatedImages.Add( locatedImage );
        }
        #endregion

        #region IMapItemInfo

        #region Properties

        public string Id
        {
            get { return this.id.ToString(); }
        }
        public string Title
        {
            // Counts the images in German text; for example, three images give "3 verlinkte
            // Bilder".
            get { return string.Format( "{0} verlinkte Bilder", this.locatedImages.Count ); }
        }
        public IEnumerable<LinkableContent> ExtraContent
        {
            // Lazily turns each image into a link with target "image:{Id}". Its text is the
            // description, or "[Ohne Beschreibung]" when the description is empty.
            get { return this.locatedImages.Select( i => LinkableContent.Link( string.Format( "image:{0}", i.Id ), string.Format( "{0}", string.IsNullOrEmpty( i.Description ) ? "[Ohne Beschreibung]" : i.Description ) ) ); }
        }
        public string DateLine
        {
            get { return string.Empty; }
        }
        public string Variable
        {
            get { return MapItem.ConvertForCoding( this.locatedImages.First().Id ); }
        }
        public string Icon
        {
            get { return "picture.png"; }
        }
        public GeoCoordinate Coordinate
        {
            // Takes the last image's coordinate, so each Add can move the marker, while Variable
            // keeps using the first image.
            get { return this.locatedImages.Last().Coordinate; }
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
            get { return null; }
        }
        public IEnumerable<Location> Addresses
        {
            get { return new List<Location>(); }
        }

        public IEnumerable<LocatedImage> LocatedImages
        {
            // Returns the internal list itself, so images added later appear in it.
            get { return this.locatedImages; }
        }

        public LocatedImage LocatedImage( string id )
        {
            // Expects the full link key; for example, "image:42" finds the image with Id 42.
            // Returns null when nothing matches and the first hit when several do.
            return this.locatedImages.FirstOrDefault( img => string.Format( "image:{0}", img.Id ) == id );
        }
        public string LifeLine
        {
            get { return string.Empty; }
        }
        #endregion

        #region Commands

        public void UpdateLocation(Location location)
        {
        }

        public bool CanGotoItem()
        {
            return false;
        }

        public void GotoItem()
        {
        }

        public IEnumerable<IPerson> PersonsAffected
        {
            get { return new List<IPerson>(); }
        }

        #endregion

        #endregion
    }
}
