/*
 * An immutable distance stored as non-negative meters. It is created through the factories, read
 * back in kilometers, nautical miles or arc degrees, and compared or divided through operators
 * that work on the meters.
 */
using System;
using System.Globalization;

namespace com.mivenia.family.businessobjects.location
{
    public class Distance
    {
        private readonly double _meters;

        private Distance(double meters)
        {
            // Negative input is stored as its magnitude, so FromMeters(-5) equals FromMeters(5).
            _meters = Math.Abs(meters);
        }

        public static Distance FromMeters(double d)
        {
            return new Distance(d);
        }

        public static Distance FromKilometers(double kilometres)
        {
            return new Distance(kilometres*1000);
        }

        public double Meters
        {
            get { return _meters; }
        }

        public double Kilometers
        {
            get { return _meters/1000; }
        }

        public double NauticalMiles
        {
            get { return _meters/1852; }
        }

        public double Degrees
        {
            // One nautical mile is one arc minute, so 111120 m gives 60 nautical miles and 1
            // degree.
            get { return NauticalMiles/60; }
        }

        public string KilometersAsString
        {
            get { return Kilometers.ToString(CultureInfo.InvariantCulture).Replace(',', '.'); }
        }

        public string DegreesAsString
        {
            get { return Degrees.ToString(CultureInfo.InvariantCulture).Replace(',', '.'); }
        }

        public static bool operator <(Distance d1, Distance d2)
        {
            // Both operands must be non-null, because no null check is made.
            return d1._meters < d2._meters;
        }

        public static bool operator >(Distance d1, Distance d2)
        {
            return d1._meters > d2._meters;
        }

        public static Distance operator /(Distance distance, double divisor)
        {
            // This goes through the constructor, so a negative divisor still yields a positive
            // distance. A zero divisor gives infinity, or NaN for a zero distance.
            return new Distance(distance._meters/divisor);
        }
    }
}
