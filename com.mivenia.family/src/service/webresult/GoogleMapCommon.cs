/*
 * Turns the XML returned by the Google Maps Geocoding API into Location objects. Success and
 * Results read the response document. GetLocation then works on one result node. It picks a
 * granularity from the node's type elements and returns null when none is known. Otherwise it
 * builds the Location from the formatted address, the parsed address components and either the
 * bounds box or the single lat/lng point. The private helpers each read one part of a result node,
 * and none of them keeps any state between calls.
 */
namespace com.mivenia.family.service.webresult
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using com.mivenia.family.businessobjects.location;

    internal static class GoogleMapCommon
    {
        /// <summary>
        /// True only when a status element exists directly under the GeocodeResponse root and its
        /// text is "OK", ignoring case; any other status or a missing node gives false.
        /// </summary>
        public static Boolean Success(this XmlDocument document)
        {
            var statusNode = document.SelectSingleNode("/GeocodeResponse/status");

            if (statusNode != null)
            {
                return statusNode.InnerText.Equals("OK", StringComparison.InvariantCultureIgnoreCase);
            }

            return false;
        }

        /// <summary>
        /// XPath from the root, so only result elements directly under GeocodeResponse are
        /// returned, in document order.
        /// </summary>
        public static XmlNodeList Results(this XmlDocument document)
        {
            return document.SelectNodes("/GeocodeResponse/result");
        }

        public static Location GetLocation(this XmlNode xmlResultNode)
        {
            // Takes the first type with a known granularity. For types "political", "locality"
            // this gives Locality. If no type is known, FirstOrDefault yields null, and the switch
            // on a null string matches no case, so the call returns Unknown.
            var granularity = xmlResultNode.GetTypes().FirstOrDefault(n => n.GetGranularity() != Granularity.Unknown).GetGranularity();

            // A result whose types are all unknown produces no Location, and callers skip it.
            if (granularity == Granularity.Unknown)
            {
                return null;
            }

            var textFormatNode = xmlResultNode.SelectSingleNode("formatted_address");
            // A missing formatted_address gives the Location an empty address text rather than
            // null.
            var documentAddress = textFormatNode == null ? "" : textFormatNode.InnerText;
            var location = Location.FromGeocoder(documentAddress);

            // GetComponents is lazy, so the component nodes are parsed only while this loop runs.
            foreach (var lc in xmlResultNode.GetComponents())
            {
                location.AddComponent(lc);
            }

            // Bounds take priority over the point location. The lat/lng point is used only when no
            // bounds node exists, so bounds with a missing corner leave the Location with no
            // coordinate at all.
            var boundsNode = xmlResultNode.SelectSingleNode("geometry/bounds");
            if (boundsNode != null)
            {
                var range = boundsNode.GetGeoRange();

                if (range != null)
                {
                    // A box smaller than 10 meters is treated as a single point and reduced to its
                    // center; larger boxes are kept as an approximated range.
                    if (range.Extension < Distance.FromMeters(10))
                    {
                        location.AddPreciseCoordinate(range.Center());
                    }
                    else
                    {
                        location.AddApproximatedRange(range);
                    }
                }
            }
            else
            {
                var latitude = xmlResultNode.SelectSingleNode("geometry/location/lat");
                var longitude = xmlResultNode.SelectSingleNode("geometry/location/lng");

                if (latitude != null && longitude != null)
                {
                    location.AddPreciseCoordinate(GeoCoordinate.FromStrings(latitude.InnerText, longitude.InnerText));
                }
            }

            return location;
        }

        /// <summary>
        /// Collects the text of every direct type child, in document order; with no type children
        /// the list is empty.
        /// </summary>
        private static IEnumerable<String> GetTypes(this XmlNode xmlResultNode)
        {
            var _result = new List<String>();
            var _nodes = xmlResultNode.SelectNodes("type");

            if (_nodes != null)
            {
                foreach (XmlNode _node in _nodes)
                {
                    _result.Add(_node.InnerText);
                }
            }

            return _result;
        }

        /// <summary>
        /// Maps a Google type name to a Granularity. Several names share one value, and any other
        /// name, including null, gives Unknown.
        /// </summary>
        private static Granularity GetGranularity(this String type)
        {
            //locality || colloquial_area: a populated area
            // administrative_area_level_1 => state
            // administrative_area_level_2 => county
            // administrative_area_level_3 => district/city
            // administrative_area_level_n => district/city      
            // natural_feature: a large natural feature
            // airport: An airport
            // park: A city park
            // subpremise: A suite or apartment number within a building or complex
            // point_of_interest: A particular restaurant or hotel

            switch (type)
            {
                case "country":
                    return Granularity.Country;
                case "locality":
                    return Granularity.Locality;
                case "colloquial_area":
                    return Granularity.Locality;
                case "administrative_area_level_1":
                    return Granularity.Admin1;
                case "administrative_area_level_2":
                    return Granularity.Admin2;
                // Administrative levels 3 to 5 and all sublocality levels collapse into Admin5.
                case "administrative_area_level_3":
                    return Granularity.Admin5;
                case "administrative_area_level_4":
                    return Granularity.Admin5;
                case "administrative_area_level_5":
                    return Granularity.Admin5;
                case "natural_feature":
                    return Granularity.Place;
                case "airport":
                    return Granularity.Place;
                case "park":
                    return Granularity.Place;
                // Every point_of_interest is recorded as Place, whatever kind of place it is.
                case "point_of_interest":
                    return Granularity.Place;
                case "sublocality":
                    return Granularity.Admin5;
                case "sublocality_level_1":
                    return Granularity.Admin5;
                case "sublocality_level_2":
                    return Granularity.Admin5;
                case "sublocality_level_3":
                    return Granularity.Admin5;
                case "sublocality_level_4":
                    return Granularity.Admin5;
                case "sublocality_level_5":
                    return Granularity.Admin5;
                case "route":
                    return Granularity.Route;
                case "street_number":
                    return Granularity.Housenumber;
                case "subpremise":
                    return Granularity.Housenumber;
                case "postal_code":
                    return Granularity.PostalCode;
            }

            return Granularity.Unknown;
        }

        /// <summary>
        /// Iterator that yields only components ParseLocationComponent accepts, so components with
        /// an unknown type or with no long_name are dropped.
        /// </summary>
        private static IEnumerable<LocationComponent> GetComponents(this XmlNode xmlResultNode)
        {
            var _addressComponentNodes = xmlResultNode.SelectNodes("address_component");

            if (_addressComponentNodes != null)
            {
                foreach (XmlNode _node in _addressComponentNodes)
                {
                    var _lc = _node.ParseLocationComponent();

                    if (_lc != null)
                    {
                        yield return _lc;
                    }
                }
            }
        }

        /// <summary>
        /// Only the first type child is checked. A component whose first type is "political" is
        /// dropped even if a later type would be known.
        /// </summary>
        private static LocationComponent ParseLocationComponent(this XmlNode componentNode)
        {
            var typeNode = componentNode.SelectSingleNode("type");

            if (typeNode == null)
            {
                return null;
            }

            var type = typeNode.InnerText.GetGranularity();

            if (type == Granularity.Unknown)
            {
                return null;
            }

            // Uses long_name; short_name is never read.
            var valueNode = componentNode.SelectSingleNode("long_name");

            if (valueNode == null)
            {
                return null;
            }

            return new LocationComponent(type, valueNode.InnerText);
        }

        /// <summary>
        /// All four corner values must be present; if any one of them is missing, the method
        /// returns null and no range is built.
        /// </summary>
        private static GeoRange GetGeoRange(this XmlNode boundsNode)
        {
            var northeastLatNode = boundsNode.SelectSingleNode("northeast/lat");
            if (northeastLatNode == null)
            {
                return null;
            }

            var southwestLatNode = boundsNode.SelectSingleNode("southwest/lat");
            if (southwestLatNode == null)
            {
                return null;
            }

            var northeastLngNode = boundsNode.SelectSingleNode("northeast/lng");
            if (northeastLngNode == null)
            {
                return null;
            }

            var southwestLngNode = boundsNode.SelectSingleNode("southwest/lng");
            if (southwestLngNode == null)
            {
                return null;
            }

            // GeoRange takes the southwest corner first and the northeast corner second.
            return new GeoRange(
                    GeoCoordinate.FromStrings(southwestLatNode.InnerText, southwestLngNode.InnerText),
                    GeoCoordinate.FromStrings(northeastLatNode.InnerText, northeastLngNode.InnerText)
                );
        }
    }
}
