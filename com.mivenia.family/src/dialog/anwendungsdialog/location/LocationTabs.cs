/*
 * Converts between LocationTab values and the positions of their tabs in the locations tab
 * control, in both directions, as extension methods.
 */
using System;

namespace com.mivenia.family.dialog.anwendungsdialog.location;

public static class LocationTabs
{
    #region Constants

    public const int AddressesIdx = 0; // subtab Addresses in Locations tab.
    public const int MapIdx       = 1; // tab Map in locations tab.

    #endregion

    #region Tab <-> Index

    public static int ToIndex(this LocationTab tab)
    {
        switch (tab)
        {
            case LocationTab.Address:
                return AddressesIdx;
            case LocationTab.Map:
                return MapIdx;
            default:
                // Any value without a tab index, such as an undefined enum value cast from an int,
                // throws instead of selecting a wrong tab.
                throw new ArgumentOutOfRangeException(nameof(tab));
        }
    }

    /// <summary>
    /// Extends int, so any integer can call it, but only the two index constants map to a tab.
    /// </summary>
    public static LocationTab FromIndex(this int index)
    {
        switch (index)
        {
            case AddressesIdx:
                return LocationTab.Address;
            case MapIdx:
                return LocationTab.Map;
            default:
                throw new ArgumentOutOfRangeException(nameof(index));
        }
    }

    #endregion
}
