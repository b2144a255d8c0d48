/*
 * Extension methods let a coordinate be tested against a GeoRange from the coordinate's side. Each
 * one flips the direction and delegates to the range: a point north of a range means the range is
 * south of the point.
 */
namespace com.mivenia.family.businessobjects.location
{
    internal static class GeoHelper
    {
        public static bool NorthOf(this GeoCoordinate coordinate, GeoRange range)
        {
            return range.SouthOf(coordinate);
        }

        public static bool SouthOf(this GeoCoordinate coordinate, GeoRange range)
        {
            return range.NorthOf(coordinate);
        }

        public static bool EastOf(this GeoCoordinate coordinate, GeoRange range)
        {
            return range.WestOf(coordinate);
        }

        public static bool WestOf(this GeoCoordinate coordinate, GeoRange range)
        {
            return range.EastOf(coordinate);    
        }
    }
}
