/*
 * Internal geocoding contracts take an XML response, report success and return parsed locations;
 * the subtypes build forward or reverse requests.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.service.webresult
{

  internal interface IGeocoding
  {
    void SetXmlResponse(string xmlResponse);
    bool Success { get; }
    IList<Location> GetLocations();
  }

  internal interface IForwardGeocoding : IGeocoding
  {
    /// <summary>
    /// One location may yield several request strings here, while the reverse variant builds a
    /// single one.
    /// </summary>
    IEnumerable<string> CreateRequests(Location location);
  }

  internal interface IReverseGeocoding : IGeocoding
  {
    string CreateRequest(GeoCoordinate coordinate);
  }
}
