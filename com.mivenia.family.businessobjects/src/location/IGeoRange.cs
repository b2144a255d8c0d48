namespace com.mivenia.family.businessobjects.location
{
    /// <summary>
    /// Holds the geographical ragne of a location
    /// </summary>
    public interface IGeoRange
    {
        /// <summary>
        /// true if the given longitude lies between southern and norther border
        /// </summary>
        /// <param name="coordinate"></param>
        /// <returns></returns>
        bool Contains(GeoCoordinate coordinate);

        /// <summary>
        /// If the given latitude is south of the northern border of the range
        /// </summary>
        /// <param name="coordinate"></param>
        /// <returns></returns>
        bool SouthOf(GeoCoordinate coordinate);

        /// <summary>
        /// If the given latitude is north of the southern border of the range
        /// </summary>
        /// <param name="coordinate"></param>
        /// <returns></returns>
        bool NorthOf(GeoCoordinate coordinate);

        /// <summary>
        /// If the given longitude is west of the eastern border of the range
        /// </summary>
        /// <param name="coordinate"></param>
        /// <returns></returns>
        bool WestOf(GeoCoordinate coordinate);

        /// <summary>
        /// If the given longitude is east of the western border of the range
        /// </summary>
        /// <param name="coordinate"></param>
        /// <returns></returns>
        bool EastOf(GeoCoordinate coordinate);
    }
}
