using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.enumerations;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.framework.common;
using System;
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.location
{
    public class NullLocation : ILocation
		,IImageProvider
		,INullable
        ,IShortDisplay
    {


        public IEnumerable<string> PhotoPathes
        {
            // A new empty array on each read. Values assigned through the setter are ignored.
            get { return new string[0]; }
            set { }
        }

        public IEnumerable<string> PhotoDescriptions
        {
            get { return new string[0]; }
            set { }
        }

        /// <summary>
        /// Returns the same NoLocation silhouette as a real Location.
        /// </summary>
        public Silhouette Silhouette { get { return Silhouette.NoLocation; } }
        public string ImageTitle { get { return string.Empty; } }
        public string CustomName
        {
            get
            {
                return string.Empty;
            }
            set
            {

            }
        }

        public GeoCoordinate CenterCoordinate
        {
            // With no coordinate and no range, there is no center.
            get { return null; }
        }

        public GeoRange Range
        {
            get { return null; }
        }

        public string StreetHnr
        {
            get
            {
                return string.Empty;
            }
            set { }
        }


        public string PostCode
        {
            get
            {
                return string.Empty;
            }
            set { }
        }

        public string City
        {
            get
            {
                return string.Empty;
            }
            set { }
        }

        public string State
        {
            get
            {
                return string.Empty;
            }
            set { }
        }
        public string Country
        {
            get
            {
                return string.Empty;
            }
            set { }
        }

        public string Short
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Does nothing, so components given here are lost.
        /// </summary>
        public void AddComponent(LocationComponent locationComponent)
        {
        }

        /// <summary>
        /// Ignores the geocoded source completely.
        /// </summary>
        public void CopyGeocoded(Location geoCoded) { }
        public string ShortDisplay
        {
            get
            {
                return string.Empty;
            }
        }

        public bool IsNotNull
        {
            // The only member that tells this apart from a real Location, which returns true.
            get { return false; }
        }
    }
}
