/*
 * Checks GeoCoordinate distances in metres, for points built from strings and from doubles.
 */
using com.mivenia.family.businessobjects.location;
using Xunit;

namespace com.mivenia.tests.businessobjects
{
    public class LocationTests
    {
        [Fact]
        public void EntfernungBerlinMuenchen()
        {
            var berlin = GeoCoordinate.FromStrings("52.52", "13.405");
            // Comma decimals must give the same kind of coordinate as the point decimals above.
            var muenchen = GeoCoordinate.FromStrings("48,1372", "11,5755");

            Assert.Equal(503967, berlin.DistanceInMeter(muenchen), 0);
            // One degree along the meridian from the origin, compared to six decimal places.
            Assert.Equal(111120, GeoCoordinate.FromDoubles(0, 0).DistanceInMeter(GeoCoordinate.FromDoubles(1, 0)), 6);
        }
    }
}
