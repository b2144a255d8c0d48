/*
 * Contract for an item shown on a map: identity and display texts, a GeoCoordinate also exposed as
 * longitude and latitude strings, a GeoRange, and linked addresses, located images and affected
 * persons. UpdateLocation takes a new Location, and CanGotoItem is the bool query paired with
 * GotoItem.
 */
using System;
using System.Collections.Generic;

using com.mivenia.family.businessobjects.image;

namespace com.mivenia.family.businessobjects.location
{
    public interface IMapItem
    {
        System.String Id {get;}

        System.String Title { get;}

        IEnumerable<LinkableContent> ExtraContent { get; }

        System.String DateLine { get;}

        System.String Variable { get;}

        System.String Icon { get;}

        GeoCoordinate Coordinate { get; }

        System.String LongitudeAsString { get; }

        System.String LatitudeAsString { get; }

        GeoRange Range { get; }

        IEnumerable<Location> Addresses { get; }

        IEnumerable<LocatedImage> LocatedImages { get; }

        LocatedImage LocatedImage(System.String id); 

        string LifeLine { get; }

        void UpdateLocation(Location location);

        bool CanGotoItem();

        void GotoItem();

        IEnumerable<person.interfaces.IPerson> PersonsAffected { get; }
    }
}
