namespace com.mivenia.family.businessobjects.location
{
    /// <summary>
    /// Level of detail of a geocoded location, ordered from finest to coarsest after Unknown.
    /// </summary>
    public enum Granularity
    {
        Unknown,
        Place,
        Housenumber,
        Route,
        Sublocality2,
        Sublocality1,
        Locality,
        PostalCode,
        Admin5, // district / Gemeindeverband
        Admin4, // Gemeinde
        Admin3, // Gemarkung oder Ortsbezirk
        Admin2, // Land
        Admin1, // Bundesland/Region
        Country
    }
}
