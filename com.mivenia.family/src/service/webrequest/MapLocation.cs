/*
 * Presents one stored Location as a map marker that the user can open or reposition. The label
 * comes from the location's custom name, else its geocoded name. The marker position prefers the
 * precise coordinate over the center coordinate. UpdateLocation passes another location's center
 * to this one as a precise coordinate, and GotoItem hands the location to the location service
 * inside a dialog context.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.image;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.gui.dialog;

namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// This class displays a single location on the map.
    /// </summary>
    public class MapLocation : IMapItem
    {
        #region Members
        /// <summary>
        /// A new Guid per instance; Variable is built from it, so Variable is not tied to the
        /// location's own identity.
        /// </summary>
        private readonly Guid id;
        private readonly ILocationService locationService;
        private readonly Location location;
        #endregion

        #region Constructors
        /// <summary>Creates a new instance of a MapLocation class.</summary>
        public MapLocation( ILocationService locationService, Location location )
        {
            this.id = Guid.NewGuid();
            this.locationService = locationService;
            this.location = location;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Falls back in order: CustomName, then GeocodedName, then "[Ohne Bezeichnung]" when both
        /// are null or empty.
        /// </summary>
        private string Name
        {
            get
            {
                if( !string.IsNullOrEmpty( this.location.CustomName ) )
                {
                    return this.location.CustomName;
                }
                if( !string.IsNullOrEmpty( this.location.GeocodedName ) )
                {
                    return this.location.GeocodedName;
                }
                return "[Ohne Bezeichnung]";
            }
        }
        /// <summary>
        /// Once a precise coordinate exists it wins; the center coordinate is used only while
        /// PreciseCoordinate is null.
        /// </summary>
        private GeoCoordinate MyCoordinate { get { return this.location.PreciseCoordinate ?? this.location.CenterCoordinate; } }
        #endregion

        #region IMapItemInfo

        #region Properties
        public string Id
        {
            get { return this.id.ToString(); }
        }
        public string Title { get { return string.Format( "Ort: {0}", Name ); } }
        public IEnumerable<LinkableContent> ExtraContent
        {
            // Three plain lines: a fixed text, then longitude and latitude, each empty when no
            // coordinate is set.
            get { return new[] { LinkableContent.Plain( "Ein Anderer Name" ), LinkableContent.Plain( "Längengrad: " + LongitudeAsString ), LinkableContent.Plain( "Breitengrad: " + LatitudeAsString ) }; }
        }
        public string DateLine
        {
            get { return "Word Wide"; }
        }
        public string Variable
        {
            get { return MapItem.ConvertForCoding( this.Id ); }
        }
        public string Icon
        {
            get { return "map.png"; }
        }
        public GeoCoordinate Coordinate
        {
            get { return this.MyCoordinate; }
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
            get { return new List<LocatedImage>(); }
        }

        public LocatedImage LocatedImage(string id)
        {
            return null;
        }
        public string LifeLine
        {
            get { return string.Empty; }
        }
        #endregion

        #region Commands

        public void UpdateLocation(Location location)
        {
            // Only the center coordinate of the passed location is used, handed to
            // AddPreciseCoordinate on the wrapped location, whose PreciseCoordinate MyCoordinate
            // reads first.
            this.location.AddPreciseCoordinate(location.CenterCoordinate);
        }

        public bool CanGotoItem()
        {
            return this.location != null;
        }

        public void GotoItem()
        {
            // The dialog context is entered before the selection callback and is disposed when the
            // callback returns or throws, so the callback runs inside the context opened for this
            // location.
            using( DialogSwitchContext.Enter(string.Empty, this.location ) )
            {
                this.locationService.OnLocationSelected( this.location );
            }
        }

        public IEnumerable<IPerson> PersonsAffected
        {
            get { return new IPerson[] { }; }
        }

        #endregion

        #endregion
    }
}
