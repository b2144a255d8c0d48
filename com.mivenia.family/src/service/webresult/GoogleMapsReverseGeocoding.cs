/*
 * Builds reverse geocoding request URLs from a coordinate and turns the XML answer into Location
 * objects. It uses the same status check and result parsing as forward geocoding. Callers must
 * pass a response to SetXmlResponse before they read Success or GetLocations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Web;
using com.mivenia.family.businessobjects.location;
namespace com.mivenia.family.service.webresult
{
    internal class GoogleMapsReverseGeocoding : IReverseGeocoding
    {
        /// <summary>
        /// Null until SetXmlResponse runs; Success and GetLocations read it.
        /// </summary>
        private XmlDocument m_XmlResponseDocument;
        private const string ApiKey = "YOUR_GOOGLE_MAPS_API_KEY";

        public Boolean Success
        {
            get { return m_XmlResponseDocument.Success(); }
        }

        public String CreateRequest(GeoCoordinate coordinate)
        {
            // Latitude and longitude go into the latlng parameter as the coordinate's own string
            // forms, unescaped.
            return String.Format("{3}/maps/api/geocode/xml?latlng={0},{1}&sensor=false&key={2}", coordinate.LatitudeAsString, coordinate.LongitudeAsString, ApiKey, Properties.Settings.Default.GoogleMapsUrl);
        }

        public void SetXmlResponse(string xmlResponse)
        {
            m_XmlResponseDocument = new XmlDocument();
            // With no resolver, loading fetches no external DTDs or entities.
            m_XmlResponseDocument.XmlResolver = null;
            m_XmlResponseDocument.Load(new StringReader(xmlResponse));
        }

        /// <summary>
        /// Empty when the status is not OK; results with an unknown granularity are skipped.
        /// </summary>
        public IList<Location> GetLocations()
        {
            var locations = new List<Location>();

            if (!Success)
            {
                return locations;
            }

            var xmlResultNodes = m_XmlResponseDocument.Results();

            if (xmlResultNodes != null)
            {
                foreach (XmlNode _node in xmlResultNodes)
                {
                    var _location = _node.GetLocation();
                    if (_location != null)
                    {
                        locations.Add(_location);
                    }
                }
            }

            return locations;
        }

    }
}
