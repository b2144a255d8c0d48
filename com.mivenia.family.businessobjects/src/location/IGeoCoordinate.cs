namespace com.mivenia.family.businessobjects.location
{
    /// <summary>
    /// Holds and computes latitude and longitude from integer value
    /// </summary>
    public interface IGeoCoordinate
    {
        /// <summary>
        /// Latitude as decimal value with 6 digits as string
        /// </summary>
        string LatitudeAsString { get; }

        /// <summary>
        /// Longitude as decimal value with 6 digits as string
        /// </summary>
        string LongitudeAsString { get; }

        /// <summary>
        /// Latitude as decimal value with 4 digits as string
        /// </summary>
        string LatitudeForLog { get; }

        /// <summary>
        /// Longitude as decimal value with 4 digits as string
        /// </summary>
        string LongitudeForLog { get; }

        /// <summary>
        /// Latitude as decimal value
        /// </summary>
        double Latitude { get; }

        /// <summary>
        /// Longitude as decimal value
        /// </summary>
        double Longitude { get; }

        /// <summary>
        /// Integer form of the coordinates from which latitude and longitude are computed.
        /// </summary>
        int X { get; }
        int Y { get; }

        /// <summary>
        /// Returns a hashcode computed from longitude and latitude of the tow coordinates
        /// </summary>
        /// <returns>unique value for longitude/latitude</returns>
        int GetHashCode();

        /// <summary>
        ///  Does the comparison if geocoordinates are the same
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        bool Equals(object obj);

        /// <summary>
        /// Degrees as decimal values, sign giving hemisphere.
        /// </summary>
        void GetDegree(out double latitudeDegree, out double longitudeDegree);

        /// <summary>
        /// Degrees and minutes as unsigned parts; the hemisphere is given by north and east instead
        /// of a sign.
        /// </summary>
        void GetDegreeMinute(out double latitudeDegree, out double latitudeMinute, out bool north,
         out double longitudeDegree, out double longitudeMinute, out bool east);

        /// <summary>
        /// As GetDegreeMinute, with seconds split off from the minutes.
        /// </summary>
        void GetDegreeMinuteSecond(out double latitudeDegree, out double latitudeMinute, out double latitudeSecond,
         out bool north, out double longitudeDegree, out double longitudeMinute, out double longitudeSecond, out bool east);

        /// <summary>
        /// Calculates distance in meter between  two geocoordinate objects
        /// </summary>
        /// <param name="other">the second object</param>
        /// <returns>distance in meter</returns>
        double DistanceInMeter(GeoCoordinate other);

        /// <summary>
        /// Standard output: Together coordinates left internal, right as string
        /// </summary>
        /// <returns>This object in string format for debug and log</returns>
        string ToString();
    }
}
