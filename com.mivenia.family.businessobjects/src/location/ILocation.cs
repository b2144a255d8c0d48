using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.enumerations;
using com.mivenia.family.businessobjects.interfaces;
using System;

namespace com.mivenia.family.businessobjects.location
{
	/// <summary>
	/// Common contract of Location and NullLocation; address parts are write-only here, so reading
	/// them requires the concrete Location.
	/// </summary>
	public interface ILocation : IImageProvider
		, INullable
		, IShortDisplay
	{
		string CustomName { set; }
		GeoCoordinate CenterCoordinate { get; }
		GeoRange Range { get; }
		string StreetHnr { set; }
		string PostCode { set; }
		string City { set; }
		string State { set; }
		string Country { set; }
        string Short { get;}
		void AddComponent(LocationComponent locationComponent);
		void CopyGeocoded(Location geoCoded);
	}
}
