/*
 * Keeps only a coordinate's gridded latitude and longitude integers, so precise coordinates in the
 * same grid cell compare equal and share a hash code.
 */
using System;

namespace com.mivenia.family.businessobjects.location
{
    public class ClusteredCoordinate
    {
        private readonly int _latitude;
        private readonly int _longitude;

        public ClusteredCoordinate(GeoCoordinate preciseCoordinate)
        {
            _latitude = preciseCoordinate.LatitudeGridded;
            _longitude = preciseCoordinate.LongitudeGridded;
        }

        public override int GetHashCode()
        {
            // An int's hash is its own value, so cell (3, 5) hashes to 3*17+5 = 56.
            return (_latitude.GetHashCode()*17) + _longitude.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;
            // The exact runtime types must match, so a subclass instance never equals a base
            // instance.
            if (!GetType().Equals(obj.GetType()))
                return false;
            var other = (ClusteredCoordinate) obj;
            if (_latitude.CompareTo(other._latitude) != 0)
                return false;
            return (_longitude.CompareTo(other._longitude) == 0);
        }
    }
}
