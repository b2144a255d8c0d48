/*
 * Describes a latitude/longitude box by its southwest and northeast corners. The containment tests
 * compare degree values with inclusive edges and no wrap across the 180th meridian. Extension is
 * the great-circle length of the southwest–northeast diagonal, and it also drives the map zoom
 * estimate. For serialization the corners are child nodes, rebuilt through CreateFor as new empty
 * coordinates.
 */
using System;
using System.Collections.Generic;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.location
{
    public class GeoRange : SerializableObject, IGeoRange
    {
        private GeoCoordinate _southWest;
        private GeoCoordinate _northEast;

        

        public GeoRange(GeoCoordinate southWest, GeoCoordinate northEast)
        {
            _southWest = southWest;
            _northEast = northEast;
        }

        /// <summary>
        /// Leaves both corners null until CreateFor fills them; Extension, Contains and Center
        /// throw NullReferenceException before that.
        /// </summary>
        public GeoRange() // von XML Serializer benötigt
        {
            
        }

        public GeoCoordinate SouthWest
        {
            get { return _southWest; }
        }

        public GeoCoordinate NorthEast
        {
            get { return _northEast; }
        }

        /// <summary>
        /// Measures the diagonal, not width or height: the distance from the southwest corner to
        /// the northeast corner.
        /// </summary>
        public Distance Extension
        {
            get
            {
                return Distance.FromMeters(_southWest.DistanceInMeter(_northEast));
            }
        }

        /// <summary>
        /// Starts at zoom 18 for up to 400 m and drops one level each time the distance doubles,
        /// stopping at 0. Example: 1000 m exceeds 400 and then 800, giving 16. Extension is
        /// recomputed on every loop test.
        /// </summary>
        public int GoogleMapsZoom
        {
            get
            {
                double geoExtensionAsDistance = 400d;
                var googleMapsZoom = 18;
                while (Extension.Meters > geoExtensionAsDistance && googleMapsZoom > 0)
                {
                    googleMapsZoom--;
                    geoExtensionAsDistance = geoExtensionAsDistance * 2;
                }
                return googleMapsZoom;
            }
        }

        /// <summary>
        /// Edges count as inside. If the southwest longitude exceeds the northeast one, no
        /// coordinate passes both longitude tests.
        /// </summary>
        public bool Contains(GeoCoordinate coordinate)
        {
            return
                !NorthOf(coordinate) &&
                    !SouthOf(coordinate) &&
                        !EastOf(coordinate) &&
                            !WestOf(coordinate);
        }

        /// <summary>
        /// True when the coordinate lies north of the northeast corner, meaning the range is south
        /// of it; NorthOf, WestOf and EastOf follow the same pattern.
        /// </summary>
        public bool SouthOf(GeoCoordinate coordinate)
        {
            return coordinate.Latitude > _northEast.Latitude;
        }

        public bool NorthOf(GeoCoordinate coordinate)
        {
            return coordinate.Latitude < _southWest.Latitude;
        }

        public bool WestOf(GeoCoordinate coordinate)
        {
            return coordinate.Longitude > _northEast.Longitude;
        }

        public bool EastOf(GeoCoordinate coordinate)
        {
            return coordinate.Longitude < _southWest.Longitude;
        }

        /// <summary>
        /// Plain averages of the corner degrees, without altitude.
        /// </summary>
        public GeoCoordinate Center()
        {
            double latitude = (_southWest.Latitude + _northEast.Latitude) / 2;
            double longitude = (_southWest.Longitude + _northEast.Longitude) / 2;
            return GeoCoordinate.FromDoubles(latitude, longitude);
        }

        #region SerializableObject

        public override ObjectVersion Version
        {
            get { return new ObjectVersion("1.0.0"); }
        }

        public override IEnumerable<IAttribute> Attributes
        {
            get { return new IAttribute[]{}; }
        }

        public override IEnumerable<ISerializable> Nodes
        {
            get
            {
                // These names match the cases in CreateFor.
                yield return new SerializableReference("SouthWest", _southWest);
                yield return new SerializableReference("NorthEast", _northEast);
            }
        }

        /// <summary>
        /// Each lambda stores a new empty coordinate in the named corner; any other name throws
        /// ArgumentException.
        /// </summary>
        public override ISerializable CreateFor(string nodeName)
        {
            switch (nodeName)
            {
                case "SouthWest":
                    return new SerializableReference(nodeName, t => _southWest = new GeoCoordinate(), null);
                case "NorthEast":
                    return new SerializableReference(nodeName, t => _northEast = new GeoCoordinate(), null);
                default:
                    throw new ArgumentException(
                        string.Format("nodeName=<{0}> unknown for {1}", nodeName, GetType().Name));
            }
        }

        #endregion
    }
}
