/*
 * Keeps a running mean of coordinates. Each Add blends the new point into the stored latitude and
 * longitude, weighted by how many points came before, and Average returns the current mean.
 */
namespace com.mivenia.family.businessobjects.location
{
    public class AverageCoordinate
    {
        private double _latitude;
        private double _longitude;
        private double _weight;

        public AverageCoordinate(GeoCoordinate geoCoordinate)
        {
            _latitude = geoCoordinate.Latitude;
            _longitude = geoCoordinate.Longitude;
            _weight = 1.0d;
        }

        public GeoCoordinate Average
        {
            get { return GeoCoordinate.FromDoubles(_latitude, _longitude); }
        }

        public void Add(GeoCoordinate geoCoordinate)
        {
            // Starting from (10, 20), adding (20, 40) gives ((10*1+20)/2, (20*1+40)/2) = (15, 30),
            // and the weight becomes 2.
            _latitude = (_latitude*_weight + geoCoordinate.Latitude)/(_weight + 1);
            _longitude = (_longitude*_weight + geoCoordinate.Longitude)/(_weight + 1);
            _weight++;
        }
    }
}
