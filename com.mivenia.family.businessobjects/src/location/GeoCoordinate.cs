/*
 * Stores a point as latitude and longitude in arc-seconds (degrees times 3600), with an optional
 * altitude. It converts that point into several forms: degree, degree-minute and
 * degree-minute-second parts, text that doesn't depend on culture, compact log text, a
 * great-circle distance, and integer UTM grid meters. Factories take degrees as numbers, or as
 * text with either '.' or ',' as the decimal mark. X and Y project lazily through Normalize with
 * the ellipsoid chosen by the static Elipsoid index, cache the result per instance, and add static
 * offsets set by SetCenter, so SetCenter and Elipsoid act on every instance. Equality and hashing
 * compare arc-seconds rounded to four decimals, and only latitude and longitude are written as
 * serialization attributes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using com.mivenia.family.businessobjects.common;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.location
{
    public class GeoCoordinate : SerializableObject, IGeoCoordinate
    {
        /// <summary>
        /// Reference ellipsoid for the UTM projection: equatorial radius in meters, plus the value
        /// that Normalize uses as the squared first eccentricity (it appears there as 1 - ex·sin²).
        /// </summary>
        public class Ellipsoid
        {
            private readonly int _id;
            private readonly string _name;
            private readonly double _radius;
            private readonly double _ecc;

            public Ellipsoid(int id, string name, double radius, double ecc)
            {
                _id = id;
                _name = name;
                _radius = radius;
                _ecc = ecc;
            }

            public int Id
            {
                get { return _id; }
            }

            public string Name
            {
                get { return _name; }
            }

            public double EquatorialRadius
            {
                get { return _radius; }
            }

            public double Ecc
            {
                get { return _ecc; }
            }
        }

        /// <summary>
        /// Written to only by the two ForLog getters, when their formatting throws.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof (GeoCoordinate));

        /// <summary>
        /// Approximate pi; Deg2Rad, built from it, feeds only Normalize, while DistanceInMeter uses
        /// RadiansPerDegree, built on Math.PI.
        /// </summary>
        private const double Pi = 3.14159265;
        private const double Deg2Rad = Pi/180;
        private const double RadiansPerDegree = Math.PI/180;
        /// <summary>
        /// Separator of the culture that is current when the type is first initialised;
        /// ConvertDecinmalSeparator maps both '.' and ',' to it before double.Parse.
        /// </summary>
        private static readonly string NumberDecimalSeparator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;

        /// <summary>
        /// Held in arc-seconds, not degrees: 48.5 degrees is stored as 174600. Negative values mean
        /// south or west.
        /// </summary>
        private double _latitude;
        private double _longitude;
        /// <summary>
        /// Set once Normalize has filled _x and _y; nothing here clears it, so _x and _y keep the
        /// first projection of the instance.
        /// </summary>
        private bool _bNormal;

        /// <summary>
        /// Raw UTM easting and northing in meters, truncated to int; X and Y add the static offsets
        /// to them.
        /// </summary>
        private int _x;
        private int _y;

        /// <summary>
        /// Static, so a single SetCenter call shifts X and Y of every instance.
        /// </summary>
        private static int _offsetX;
        private static int _offsetY;
        /// <summary>
        /// Index into _ellipsoid used by Normalize; 3 selects the Bessel 1841 entry.
        /// </summary>
        private static int _refEllipsoid = 3;
  
        /// <summary>
        /// Each entry's position equals its Id, so an Id can serve directly as the index; entry 0
        /// has radius 0 and eccentricity 0.
        /// </summary>
        [NonSerialized] private readonly Ellipsoid[] _ellipsoid = new Ellipsoid[]
                                                                      {
                                                                          new Ellipsoid(-1, "Placeholder", 0, 0),
                                                                          // not used!
                                                                          new Ellipsoid(1, "Airy", 6377563, 0.00667054),
                                                                          new Ellipsoid(2, "Australian National",
                                                                                        6378160, 0.006694542),
                                                                          new Ellipsoid(3, "Bessel 1841", 6377397,
                                                                                        0.006674372),
                                                                          new Ellipsoid(4, "Bessel 1841 (Nambia) ",
                                                                                        6377484, 0.006674372),
                                                                          new Ellipsoid(5, "Clarke 1866", 6378206,
                                                                                        0.006768658),
                                                                          new Ellipsoid(6, "Clarke 1880", 6378249,
                                                                                        0.006803511),
                                                                          new Ellipsoid(7, "Everest", 6377276,
                                                                                        0.006637847),
                                                                          new Ellipsoid(8, "Fischer 1960 (Mercury) ",
                                                                                        6378166, 0.006693422),
                                                                          new Ellipsoid(9, "Fischer 1968", 6378150,
                                                                                        0.006693422),
                                                                          new Ellipsoid(10, "GRS 1967", 6378160,
                                                                                        0.006694605),
                                                                          new Ellipsoid(11, "GRS 1980", 6378137,
                                                                                        0.00669438),
                                                                          new Ellipsoid(12, "Helmert 1906", 6378200,
                                                                                        0.006693422),
                                                                          new Ellipsoid(13, "Hough", 6378270,
                                                                                        0.00672267),
                                                                          new Ellipsoid(14, "International", 6378388,
                                                                                        0.00672267),
                                                                          new Ellipsoid(15, "Krassovsky", 6378245,
                                                                                        0.006693422),
                                                                          new Ellipsoid(16, "Modified Airy", 6377340,
                                                                                        0.00667054),
                                                                          new Ellipsoid(17, "Modified Everest",
                                                                                        6377304, 0.006637847),
                                                                          new Ellipsoid(18, "Modified Fischer 1960",
                                                                                        6378155, 0.006693422),
                                                                          new Ellipsoid(19, "South American 1969",
                                                                                        6378160, 0.006694542),
                                                                          new Ellipsoid(20, "WGS 60", 6378165,
                                                                                        0.006693422),
                                                                          new Ellipsoid(21, "WGS 66", 6378145,
                                                                                        0.006694542),
                                                                          new Ellipsoid(22, "WGS-72", 6378135,
                                                                                        0.006694318),
                                                                          new Ellipsoid(23, "WGS-84", 6378137,
                                                                                        0.00669438)
                                                                      };

        /// <summary>
        /// Origin 0,0 without altitude; GeoRange.CreateFor creates coordinates this way before the
        /// attribute setters fill them in.
        /// </summary>
        public GeoCoordinate()
        {
            _latitude = 0.0;
            _longitude = 0.0;
            Altitude = null;
        }

        /// <summary>
        /// Takes values already in arc-seconds; the public factories convert from degrees.
        /// </summary>
        private GeoCoordinate(double lat, double lon, double? alt)
        {
            _latitude = lat;
            _longitude = lon;
            Altitude = alt;
        }

        private GeoCoordinate(double lat, double lon) : this(lat, lon, null)
        {
        }

        /// <summary>
        /// Degrees in, times 3600: 16.5 becomes 59400 arc-seconds. No altitude.
        /// </summary>
        public static GeoCoordinate FromDoubles(double lat, double lon)
        {
            return new GeoCoordinate(lat*3600, lon*3600);
        }

        public static GeoCoordinate FromDoubles(double lat, double lon, double? alt)
        {
            return new GeoCoordinate(lat*3600, lon*3600, alt);
        }

        /// <summary>
        /// Accepts '.' or ',' as the decimal mark, so "48,5" and "48.5" both give 174600
        /// arc-seconds. Null or empty lat/lon fail the assertions, a null or empty alt means no
        /// altitude, and any other unparsable text throws from double.Parse.
        /// </summary>
        public static GeoCoordinate FromStrings(string lat, string lon, string alt)
        {
            Assert.AssertNotNullOrEmpty(lat, "lat");
            Assert.AssertNotNullOrEmpty(lon, "lon");

           

            var lt = double.Parse(ConvertDecinmalSeparator(lat));
            var ln = double.Parse(ConvertDecinmalSeparator(lon));
            double? altitude = string.IsNullOrEmpty(alt) ? null : (double?) double.Parse(ConvertDecinmalSeparator(alt));
            return new GeoCoordinate(lt*3600, ln*3600, altitude);
        }

        /// <summary>
        /// Same as the three-argument form, with no altitude.
        /// </summary>
        public static GeoCoordinate FromStrings(string lat, string lon)
        {
            return FromStrings(lat, lon, string.Empty);
        }

        /// <summary>
        /// Empty text stands for no altitude in both directions; the getter formats with the
        /// invariant culture, so '.' is always the decimal mark.
        /// </summary>
        public string AltitudeAsString
        {
            get
            {
                if(!Altitude.HasValue)
                {
                    return string.Empty;
                }

                return
                    Altitude.Value.ToString(CultureInfo.InvariantCulture).Replace(',', '.');
            }
            set { Altitude = string.IsNullOrEmpty(value) ? default(double?) : double.Parse(ConvertDecinmalSeparator(value)); }
        }

        public string LatitudeAsString
        {
            get { return Latitude.ToString(CultureInfo.InvariantCulture).Replace(',', '.'); }
            // The text is in degrees and is stored times 3600; null or empty sets the equator
            // rather than leaving the value unchanged.
            set { _latitude = 3600*(string.IsNullOrEmpty(value) ? 0 : double.Parse(ConvertDecinmalSeparator(value))); }
        }

        public string LongitudeAsString
        {
            get { return Longitude.ToString(CultureInfo.InvariantCulture).Replace(',', '.'); }
            // Same as LatitudeAsString: null or empty sets longitude 0.
            set { _longitude = 3600*(string.IsNullOrEmpty(value) ? 0 : double.Parse(ConvertDecinmalSeparator(value))); }
        }

        /// <summary>
        /// Packs degrees and decimal minutes into one number, e.g. 48.51 degrees gives minutes 30.6
        /// and text "4830.6", padding minutes below 10 with a leading zero.
        /// </summary>
        public string LatitudeForLog
        {
            get
            {
                try
                {
                    // Math.Abs drops the hemisphere, so 48.51 S logs the same as 48.51 N.
                    double latitude = Math.Abs(_latitude);
                    double latitudeDegree = Math.Truncate(latitude / 3600);
                    double latitudeMinute = (latitude - latitudeDegree * 3600 ) / 60;

                    // Only the whole minutes are zero-padded; the fraction digits come from the
                    // split below.
                    string strLatitudeMinute = latitudeMinute < 10
                                                   ? "0" +
                                                     latitudeMinute.ToString(CultureInfo.InvariantCulture).Split(new[]{'.'})[0]
                                                   :
                                                     latitudeMinute.ToString(CultureInfo.InvariantCulture).Split(new[]{'.'})[0];
                    // Index [1] exists only when the minutes have a fractional part; any
                    // exception falls through to the "??" result.
                    string latitudeMinuteMinute = latitudeMinute.ToString(CultureInfo.InvariantCulture).Split(new[]{'.'})[1];

                    // Truncated degrees contain no ',', so this split keeps the whole degree text;
                    // the ',' joined in here becomes '.' on return.
                    string strLatitude = latitudeDegree.ToString(CultureInfo.InvariantCulture).Split(new[]{','})[0] +
                                         strLatitudeMinute + "," + latitudeMinuteMinute;      

                    return strLatitude.Replace(',', '.');
                }
                catch (Exception ex)
                {
                    Logger.Error("Problem beim logging einer Kooridnate: " + ex.Message);
                    return "??";
                }
            }
        }
       
        /// <summary>
        /// Same layout as LatitudeForLog, but a '0' is always put before the degrees and minutes
        /// aren't padded: 9 degrees 30.6 minutes gives "0930.6", and 9 degrees 5.5 minutes gives
        /// "095.5". Whole minutes leave no fraction part, so index [1] throws and "??" is returned.
        /// </summary>
        public string LongitudeForLog
        {
            get
            {
                try
                {
                    
                    double longitude = Math.Abs(_longitude);
                    double longitudeDegree = Math.Truncate(longitude / 3600);
                    double longitudeMinute = (longitude - longitudeDegree * 3600) / 60;

                    string strLongitudeDegree = longitudeMinute.ToString(CultureInfo.InvariantCulture).Split(new[] { '.' })[0];
                    string longitudeMinuteMinute = longitudeMinute.ToString(CultureInfo.InvariantCulture).Split(new[] { '.' })[1];

                    string strLongitude = "0" + longitudeDegree.ToString(CultureInfo.InvariantCulture).Split(new[] { ',' })[0] +
                                          strLongitudeDegree + "." + longitudeMinuteMinute;

                    return strLongitude.Replace(',', '.');
                }
                catch (Exception ex)
                {
                    Logger.Error("Problem beim logging einer Kooridnate: " + ex.Message);
                    return "??";
                }
            }
        }

        public double? Altitude { get; private set; }

        /// <summary>
        /// Converts the stored arc-seconds back to degrees.
        /// </summary>
        public double Latitude
        {
            get { return _latitude/3600; }
        }

        /// <summary>
        /// Whole arc-seconds, truncated toward zero by the cast: 174636.7 gives 174636 and -10.7
        /// gives -10.
        /// </summary>
        internal int LatitudeGridded
        {
            get { return (int) _latitude; }
        }

        public double Longitude
        {
            get { return _longitude/3600; }
        }

        internal int LongitudeGridded
        {
            get { return (int) _longitude; }
        }

        /// <summary>
        /// Turns every '.' and ',' into the current decimal separator, so double.Parse accepts
        /// either mark; text containing both marks ends up with two separators, and double.Parse
        /// throws.
        /// </summary>
        private static string ConvertDecinmalSeparator(string numberString)
        {
            return numberString.Replace(".", NumberDecimalSeparator).Replace(",", NumberDecimalSeparator);
        }

        /// <summary>
        /// Uses the same four-decimal rounding of arc-seconds as Equals, so equal coordinates get
        /// equal hashes. Convert.ToDecimal throws OverflowException for NaN, infinity or values
        /// beyond the decimal range.
        /// </summary>
        public override int GetHashCode()
        {
            var latitudeHash = Math.Round(Convert.ToDecimal(_latitude), 4);
            var longitudeHash = Math.Round(Convert.ToDecimal(_longitude), 4);
            return latitudeHash.GetHashCode()*17 + longitudeHash.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            // Requires an exact type match, so a subclass instance never equals a plain
            // GeoCoordinate.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            var o = (GeoCoordinate)obj;

            // Rounds arc-seconds, not degrees, to four decimals: 174636.00004 and 174636.00001
            // both become 174636.0000 and compare equal. Altitude is not compared.
            var latitudeThisRounded = Math.Round(Convert.ToDecimal(_latitude), 4);
            var latitudeObjectRounded = Math.Round(Convert.ToDecimal(o._latitude), 4);
            if(latitudeThisRounded.CompareTo(latitudeObjectRounded) != 0)
            {
                return false;
            }

            var longitudeThisRounded = Math.Round(Convert.ToDecimal(_longitude), 4);
            var longitudeObjectRounded = Math.Round(Convert.ToDecimal(o._longitude), 4);

            return longitudeThisRounded.CompareTo(longitudeObjectRounded) == 0;
        }

        /// <summary>
        /// Gives the same values as Latitude and Longitude, in one call.
        /// </summary>
        public void GetDegree(out double latitudeDegree, out double longitudeDegree)
        {
            latitudeDegree = _latitude/3600;
            longitudeDegree = _longitude/3600;
        }

        public void GetDegreeMinute(out double latitudeDegree, out double latitudeMinute, out bool north,
                                    out double longitudeDegree, out double longitudeMinute, out bool east)
        {
            // Zero counts as north and east. Minutes keep their fraction: -174636 arc-seconds
            // gives 48 degrees, 30.6 minutes and north false.
            north = _latitude >= 0;
            double lat = Math.Abs(_latitude);
            latitudeDegree = Math.Truncate(lat/3600);
            latitudeMinute = (lat - latitudeDegree*3600)/60;

            east = _longitude >= 0;
            double lon = Math.Abs(_longitude);
            longitudeDegree = Math.Truncate(lon/3600);
            longitudeMinute = (lon - longitudeDegree*3600)/60;
        }

        public void GetDegreeMinuteSecond(out double latitudeDegree, out double latitudeMinute, out double latitudeSecond,
                                          out bool north,
                                          out double longitudeDegree, out double longitudeMinute, out double longitudeSecond,
                                          out bool east)
        {
            // Example: 174636 arc-seconds leaves 1836 after 48 whole degrees, which splits into 30
            // minutes and 36 seconds. Seconds keep any fraction.
            north = _latitude >= 0;
            double lat = Math.Abs(_latitude);
            latitudeDegree = Math.Truncate(lat/3600);
            lat = lat - latitudeDegree*3600;
            latitudeMinute = Math.Truncate(lat/60);
            latitudeSecond = lat - latitudeMinute*60;

            east = _longitude >= 0;
            double lon = Math.Abs(_longitude);
            longitudeDegree = Math.Truncate(lon/3600);
            lon = lon - longitudeDegree*3600;
            longitudeMinute = Math.Truncate(lon/60);
            longitudeSecond = lon - longitudeMinute*60;
        }

        /// <summary>
        /// Great-circle distance on a sphere, using the haversine form; Altitude is ignored.
        /// </summary>
        public double DistanceInMeter(GeoCoordinate other)
        {
            //from http://www.wikipedia.org
            //Berechnung der orthodromen (sphaerischen) Distanz

            double lon1 = RadiansPerDegree*-Longitude;
            double lat1 = RadiansPerDegree*Latitude;
            // Both longitudes are negated, which only flips the sign of dLon; dLon is squared
            // under the sine, so the result doesn't change.
            double lon2 = RadiansPerDegree*-other.Longitude;
            double lat2 = RadiansPerDegree*other.Latitude;

            double dLon = lon1 - lon2;
            double dLat = lat1 - lat2;

            double a1 = Math.Pow(Math.Sin(dLat/2), 2);
            double a2 = Math.Cos(lat1)*Math.Cos(lat2)*Math.Pow(Math.Sin(dLon/2), 2);
            // a1 + a2 is the haversine of the central angle, and d is that angle in radians.
            double a3 = Math.Asin(Math.Sqrt(a1 + a2));
            double d = 2*a3;

            // Converts radians to degrees, then multiplies by 60 arc-minutes per degree and by
            // 1852 meters per nautical mile (one arc-minute of a great circle). Two points one
            // degree of latitude apart on the same meridian give 60 * 1852 = 111120 m.
            return 60*1852*d/RadiansPerDegree;
        }

        /// <summary>
        /// Shifts the X and Y of all instances so that center lands at (dimensionX, dimensionY).
        /// </summary>
        public static void SetCenter(GeoCoordinate center, int dimensionX, int dimensionY)
        {
            // Offsets must be zero first, because center.X and center.Y add the current offsets
            // and return the raw UTM values only when those are zero. Example: raw easting 500000
            // and dimensionX 400 give offset -499600, so center.X becomes 400 and a point with raw
            // easting 500100 gets X 500.
            _offsetX = 0;
            _offsetY = 0;
            _offsetX = dimensionX - center.X;
            _offsetY = dimensionY - center.Y;
        }

        /// <summary>
        /// Projects the position to UTM easting and northing in meters with the selected ellipsoid,
        /// caches the result as ints, and does this work only while _bNormal is false.
        /// </summary>
        private void Normalize() //	UTM-Koordinatenrechnung
        {
            if (!_bNormal)
            {
                // An _refEllipsoid outside 0..23 throws IndexOutOfRangeException; 0 selects the
                // zero-radius entry.
                double re = _ellipsoid[_refEllipsoid].EquatorialRadius;
                double ex = _ellipsoid[_refEllipsoid].Ecc;
                // Wraps longitudes past 180 back into range: 190 gives 370 - 360 - 180 = -170. The
                // int cast truncates toward zero, so values below -180 pass through unchanged.
                double lon = Longitude + 180.0 - (int) ((Longitude + 180.0)/360.0)*360 - 180.0;
                double lat = Latitude*Deg2Rad;
                double r = lon*Deg2Rad;
                // Standard 6-degree zone: longitude 16.37 gives (int)(196.37/6) + 1 = 33.
                var n = (int) ((lon + 180.0)/6.0) + 1;

                // UTM zone exceptions: for 56–64 N and 3–12 E zone 32 is used, and between 72 and
                // 84 degrees only zones 31, 33, 35 and 37 are assigned for 0–42 E.
                if (Latitude >= 56.0 && Latitude < 64.0 && lon >= 3.0 && lon < 12.0)
                {
                    n = 32;
                }
                if (Latitude >= 72.0 && Latitude < 84.0)
                {
                    if (lon >= 0 && lon < 9.0)
                    {
                        n = 31;
                    }
                    else if (lon >= 9.0 && lon < 21.0)
                    {
                        n = 33;
                    }
                    else if (lon >= 21.0 && lon < 33.0)
                    {
                        n = 35;
                    }
                    else if (lon >= 33.0 && lon < 42.0)
                    {
                        n = 37;
                    }
                }

                // Central meridian of the zone in radians: zone 33 gives (32*6 - 180 + 3) = 15
                // degrees.
                double l0 = ((n - 1)*6 - 180 + 3)*Deg2Rad;

                // eq is the second eccentricity squared, rv the radius of curvature in the prime
                // vertical, t and c the tan² and scaled cos² terms, a the longitude offset from
                // the central meridian times cos(lat), and m below it the meridian arc length from
                // the equator.
                double eq = ex/(1 - ex);
                double rv = re/Math.Sqrt(1 - ex*Math.Sin(lat)*Math.Sin(lat));
                double t = Math.Tan(lat)*Math.Tan(lat);
                double c = eq*Math.Cos(lat)*Math.Cos(lat);
                double a = Math.Cos(lat)*(r - l0);

                double m = re*((1 - ex/4 - 3*ex*ex/64 - 5*ex*ex*ex/256)*lat -
                               (3*ex/8 + 3*ex*ex/32 + 45*ex*ex*ex/1024)*Math.Sin(2*lat) +
                               (15*ex*ex/256 + 45*ex*ex*ex/1024)*Math.Sin(4*lat) -
                               (35*ex*ex*ex/3072)*Math.Sin(6*lat));

                // 0.9996 is the UTM scale factor on the central meridian and 500000 m the false
                // easting, so a point on the central meridian gets easting 500000.
                var xcoord = 0.9996*rv*(a + (1 - t + c)*a*a*a/6 +
                                        (5 - 18*t + t*t + 72*c - 58*eq)*a*a*a*a*a/120) + 500000.0;
                double ycoord = 0.9996*(m + rv*Math.Tan(lat)*(a*a/2 + (5 - t + 9*c + 4*c*c)*a*a*a*a/24 +
                                                              (61 - 58*t + t*t + 600*c - 330*eq)*a*a*a*a*a*a/720));
                // Southern latitudes get the 10,000,000 m false northing, which keeps their
                // northings positive.
                if (Latitude < 0)
                {
                    ycoord = ycoord + 10000000.0;
                }

                _bNormal = true;
                // The casts truncate toward zero, dropping fractions of a meter.
                _x = (int) xcoord;
                _y = (int) ycoord;
            }
        }

        /// <summary>
        /// Static index into _ellipsoid, shared by every instance; a new value only affects
        /// instances not yet projected.
        /// </summary>
        public static int Elipsoid
        {
            get { return _refEllipsoid; }
            set { _refEllipsoid = value; }
        }

        /// <summary>
        /// The first read projects and caches; the static offset is added on every read, so X
        /// follows later SetCenter calls.
        /// </summary>
        public int X
        {
            get
            {
                Normalize();
                return _x + _offsetX;
            }
        }

        public int Y
        {
            get
            {
                Normalize();
                return _y + _offsetY;
            }
        }

        /// <summary>
        /// Absolute degrees with hemisphere letters, zero counting as N and E: latitude -33.5 and
        /// longitude 151.25 give "33.5 S; 151.25 E". Altitude is not shown.
        /// </summary>
        public override string ToString()
        {
            double latAbs = Math.Abs(Latitude);
            double lonAbs = Math.Abs(Longitude);

            string latDiplayed = string.Format("{0} {1}", latAbs.ToString(CultureInfo.InvariantCulture).Replace(',', '.'),
                                               Latitude >= 0 ? "N" : "S");
            string lonDisplayed = string.Format("{0} {1}", lonAbs.ToString(CultureInfo.InvariantCulture).Replace(',', '.'),
                                                Longitude >= 0 ? "E" : "W");
            
            return string.Format("{0}; {1}", latDiplayed, lonDisplayed);
        }

        #region SerializableObject

        public override ObjectVersion Version
        {
            get { return new ObjectVersion("1.0.0"); }
        }

        /// <summary>
        /// Lazy sequence of longitude and latitude as degree text; each setter lambda writes back
        /// through the AsString setters, which multiply by 3600. Altitude isn't among these
        /// attributes.
        /// </summary>
        public override IEnumerable<IAttribute> Attributes
        {
            get
            {
                yield return
                    new StringAttribute("longitude", false, LongitudeAsString,
                                        s => LongitudeAsString = s);
                yield return
                    new StringAttribute("latitude", false, LatitudeAsString,
                                        s => LatitudeAsString = s);
            }
        }

        /// <summary>
        /// There are no child nodes, so CreateFor has nothing to build and returns null.
        /// </summary>
        public override IEnumerable<ISerializable> Nodes
        {
            get { return new ISerializable[] {}; }
        }

        public override ISerializable CreateFor(string nodeName)
        {
            return null;
        }

        #endregion
    }
}
