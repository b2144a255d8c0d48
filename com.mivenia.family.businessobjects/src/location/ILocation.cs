using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.framework.common;

namespace com.mivenia.family.businessobjects.location
{
    /// <summary>
    /// Interface for location object
    /// </summary>
    public interface ILocation:IImageProvider, INullable, IShortDisplay
    {
        /// <summary>
        /// Name of geo coordinate set by user (not defined by open route service)
        /// </summary>
        string CustomName { get; set; }
        
        /// <summary>
        /// Center coordinate calculated from open route service
        /// </summary>
        GeoCoordinate CenterCoordinate { get; }

        /// <summary>
        /// Range border coordinates calculated from open route service
        /// </summary>
        GeoRange Range { get; }
        
        /// <summary>
        /// Uery coded street with housenumber (blank seprated)
        /// </summary>
        string StreetHnr { get; set; }
        
        /// <summary>
        /// Queried postcode
        /// </summary>
        string PostCode { get; set; }
        
        /// <summary>
        /// queried city (with eventual addition)
        /// </summary>
        string City { get; set; }
        
        /// <summary>
        /// queried state
        /// </summary>
        string State { get; set; }
        
        /// <summary>
        /// queried country
        /// </summary>
        string Country { get; set; }

        /// <summary>
        /// address combined
        /// </summary>
        string Short { get; }

        /// <summary>
        /// Adds another geooding component to this object
        /// </summary>
        /// <param name="locationComponent">the wanted component</param>
        void AddComponent(LocationComponent locationComponent);

        /// <summary>
        /// Add geocoding results to this object
        /// </summary>
        /// <param name="geoCoded">the geocoded object</param>
        void CopyGeocoded(Location geoCoded);
    }
}
