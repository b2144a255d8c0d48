/*
 * Wraps one LocatedImage so it can be shown as a map marker through IMapItem. Position, title,
 * icon and coding variable come from the wrapped image, while Id is a fresh Guid for each wrapper.
 * Most other members return fixed empty values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using com.mivenia.family.businessobjects.image;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// This class displays a single image on the map.
    /// </summary>
    public class MapImage : IMapItem
    {
        #region Members
        /// <summary>
        /// Generated once per wrapper, so two MapImage objects around the same image still report
        /// different Id values.
        /// </summary>
        private readonly Guid id;
        private readonly LocatedImage locatedImage;
        #endregion

        #region Constructors
        /// <summary>Creates a new instance of a MapImage class.</summary>
        public MapImage(LocatedImage image)
        {
            this.id = Guid.NewGuid();
            this.locatedImage = image;
        }
        #endregion

        #region Properties
        public LocatedImage LocatedImage { get { return this.locatedImage; } }

        /// <summary>
        /// Builds a new one-element array on each read, so changing the returned array does not
        /// change what the wrapper holds.
        /// </summary>
        public IEnumerable<LocatedImage> LocatedImages { get { return new[] { this.locatedImage }; } }

        /// <summary>
        /// The id argument is ignored because only one image exists, so any id, even null, yields
        /// that image.
        /// </summary>
        LocatedImage IMapItem.LocatedImage(string id)
        {
            return this.locatedImage;
        }

        public string LifeLine { get { return string.Empty; } }

        #endregion

        #region IMapItemInfo

        #region Properties
        public string Id
        {
            get { return this.id.ToString(); }
        }
        public string Title 
        { 
            get
            {
                // Starts with "Id: x" and appends the title and the description only when they are
                // non-empty; for example, Id 7, title "Beach" and an empty description give "Id:
                // 7, Beach".
                StringBuilder imageInfo = new StringBuilder( "Id: " );
                imageInfo.Append( this.locatedImage.Id );
                if( !string.IsNullOrEmpty( this.locatedImage.Title ) ) 
                {
                    imageInfo.Append( ", " );
                    imageInfo.Append( this.locatedImage.Title );
                }
                if( !string.IsNullOrEmpty( this.locatedImage.Description ) ) 
                {
                    imageInfo.Append( ", " );
                    imageInfo.Append( this.locatedImage.Description );
                }
                return imageInfo.ToString();
            }
        }
        public IEnumerable<LinkableContent> ExtraContent
        {
            get { return new LinkableContent[] { }; }
        }
        public string DateLine
        {
            get { return string.Empty; }
        }
        public string Variable
        {
            // Built from the image Id rather than from the random wrapper Id.
            get { return MapItem.ConvertForCoding( this.locatedImage.Id ); }
        }
        public string Icon
        {
            // Uses the same "image:{Id}" form that MapImages writes into its links and matches in
            // its LocatedImage lookup.
            get { return string.Format("image:{0}", this.locatedImage.Id ); }
        }
        public GeoCoordinate Coordinate
        {
            get { return this.locatedImage.Coordinate; }
        }
        public string LongitudeAsString
        {
            // An image without a coordinate gives an empty string here and in LatitudeAsString
            // instead of a null dereference.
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
        #endregion

        #region Commands

        /// <summary>
        /// Location updates, navigation and affected persons have no effect for a single image, and
        /// CanGotoItem reports false.
        /// </summary>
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
