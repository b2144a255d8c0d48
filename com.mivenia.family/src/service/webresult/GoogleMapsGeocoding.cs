/*
 * Builds forward geocoding request URLs from a Location's text fields and reads the XML answer
 * back into Location objects. Callers first turn a Location into request URLs with CreateRequests.
 * They then pass a response to SetXmlResponse, and only then call Success or GetLocations, which
 * read the stored document through GoogleMapCommon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.service.webresult
{
    internal class GoogleMapsGeocoding : IForwardGeocoding
    {
        /// <summary>
        /// Null until SetXmlResponse runs; Success and GetLocations dereference it.
        /// </summary>
        private XmlDocument m_XmlResponseDocument;
        private const string ApiKey = "YOUR_GOOGLE_MAPS_API_KEY";


        public Boolean Success
        {
            get { return m_XmlResponseDocument.Success(); }
        }

        public IEnumerable<String> CreateRequests(Location location)
        {
            // Keeps the non-empty address parts in order: country, state, postcode, city, street.
            var locations = new[] { location.Country, location.State, location.PostCode, location.City, location.StreetHnr }.Where(i => !String.IsNullOrEmpty(i)).ToArray();
            // CustomPath stands in only when CustomName is null or empty.
            var names = new[] { String.IsNullOrEmpty(location.CustomName) ? location.CustomPath : location.CustomName }.Where(i => !String.IsNullOrEmpty(i)).ToArray();

            //1st try : names + locations together
            if (locations.Any() && names.Any())
            {
                yield return BuildRequest(names.Union(locations).ToArray());
            }


            //2nd try : only names
            if (names.Any())
            {
                yield return BuildRequest(names);
            }
            
            //3rd try : only locations
            if (locations.Any())
                yield return BuildRequest(locations);
        }

        /// <summary>
        /// Joins the items with commas and escapes the whole string into one address parameter; an
        /// empty array gives an empty string.
        /// </summary>
        private string BuildRequest(string[] items)
        {
            if (!items.Any())
                return String.Empty;

            return String.Format("{2}/maps/api/geocode/xml?address={0}&sensor=false&key={1}", Uri.EscapeDataString(String.Join(",", items.ToArray())), ApiKey, Properties.Settings.Default.GoogleMapsUrl);
        }

        public void SetXmlResponse(string xmlResponse)
        {
            m_XmlResponseDocument = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities.
            m_XmlResponseDocument.XmlResolver = null;
            // Replaces any earlier document, so each call discards the previous response.
            m_XmlResponseDocument.Load(new StringReader(xmlResponse));
        }

        /// <summary>
        /// Returns an empty list when the status is not OK, and leaves out results whose
        /// granularity is unknown.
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
