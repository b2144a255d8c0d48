/*
 * Holds the string identifiers of the application's commands as public constants, grouped by area:
 * navigation between the management views and the current person, location or event, creating and
 * deleting data, import and persistence, map and geocoding views, image handling for persons,
 * events, addresses and locations, the graphics view with its mouse, zoom, alignment, grouping,
 * ordering and layout commands, and administration and validation. The class has no state or
 * behaviour, so code that names a command can use a member instead of repeating the literal.
 */
namespace com.mivenia.family.application;

/// <summary>
/// Every member is a const string, so the compiler copies its value into each place that uses it,
/// including other assemblies. After changing a value, every assembly that references it has to be
/// rebuilt, or it keeps the old text. The class is not static, but an instance would carry nothing,
/// since constants are reached through the type name.
/// </summary>
public class DallaNorCommandNames
{
    // Constants
    public const string GotoPersonManagement = "GotoPersonManagement";
    /// <summary>
    /// Where these values are compared with string equality, C# == is ordinal and case sensitive.
    /// Renaming a member therefore leaves the identifier unchanged, while editing a literal, even
    /// only its casing, changes the identifier itself.
    /// </summary>
    public const string GotoLocationManagement = "GotoLocationManagement";
    public const string GotoToolsManagement = "GotoToolsManagement";
    public const string GotoAdminsitrationManagement = "GotoAdminsitrationManagement";

    /// <summary>
    /// These three values share the GotoCurrentPerson prefix. A prefix test such as
    /// StartsWith("GotoCurrentPerson") would match all three, and only an exact comparison tells
    /// them apart.
    /// </summary>
    public const string GotoCurrentPerson = "GotoCurrentPerson";
    public const string GotoCurrentPersonEvent = "GotoCurrentPersonEvent";
    public const string GotoCurrentPersonAddress = "GotoCurrentPersonAddress";

    /// <summary>
    /// These names cover creating or deleting a person and adding events, addresses, contacts and
    /// relatives to one, plus the person search.
    /// </summary>
    public const string CreateNewPerson = "CreateNewPerson";
    public const string DeleteCurrentPerson = "DeleteCurrentPerson";
    public const string CreateNewEvent = "CreateNewEvent";
    public const string CreateNewAddress = "CreateNewAddress";
    public const string AddNewContact = "AddNewContact";
    public const string AddRelative = "AddRelative";
    public const string SearchPerson = "SearchPerson";



    /// <summary>
    /// These map views gather the locations, or the event locations, of all persons at once rather
    /// than of a single one.
    /// </summary>
    public const string ShowLocationsOfAllPersons = "ShowLocationsOfAllPersons";
    public const string ShowEventLocationsOfAllPersons = "ShowEventLocationsOfAllPersons";

    /// <summary>
    /// Import and persist come as pairs, one pair for persons here and one for locations below.
    /// </summary>
    public const string ImportPersons = "ImportPersons";
    public const string PersistAllPersons = "PersistAllPersons";

    public const string ImportLocations = "ImportLocations";
    public const string PersistAllLocations = "PersistAllLocations";

    public const string EditSettings = "EditSettings";

    /// <summary>
    /// These names cover creating, deleting and geocoding locations, with a separate name for
    /// accepting the geocode of the current location.
    /// </summary>
    public const string CreateNewLocation = "CreateNewLocation";
    public const string DeleteCurrentLocation = "DeleteCurrentLocation";
    public const string GeocodeLocation = "GeocodeLocation";
    public const string AcceptGeocodeCurrentLocation = "AcceptGeocodeCurrentLocation";

    public const string ShowLocationOnMap = "ShowLocationOnMap";
    public const string RadiusSearchLocation = "RadiusSearchLocation";
    public const string GeocodeMarkedLocations = "GeocodeMarkedLocations";
    public const string CorrectGeodataOfSIngleLocation = "CorrectGeodataOfSIngleLocation";

    public const string ShowLocationList = "ShowLocationList";

    public const string ShowPersonInGraphics = "ShowPersonInGraphics";

    public const string ShowPersonInObjectTree = "ShowPersonInObjectTree";
    public const string ShowAllEventlocationsOnMap = "ShowAllEventlocationsOnMap";
    public const string ShowAllAddressesOnMap = "ShowAllAddressesOnMap";

    public const string GotoStammhalter = "GotoStammhalter";

    /// <summary>
    /// Person list navigation has an opening name plus First, Prev, Next and Last. The location
    /// list names further down use the same four suffixes.
    /// </summary>
    public const string GotoPersonList = "GotoPersonList";
    public const string GotoPersonListFirst = "GotoPersonListFirst";
    public const string GotoPersonListPrev = "GotoPersonListPrev";
    public const string GotoPersonListNext = "GotoPersonListNext";
    public const string GotoPersonListLast = "GotoPersonListLast";

    /// <summary>
    /// Two separate histories are told apart by name, one stepping through persons and one through
    /// locations, each with a Prev and a Next entry.
    /// </summary>
    public const string GotoPrevPersonInHistory = "GotoPrevPersonInHistory";
    public const string GotoNextPersonInHistory = "GotoNextPersonInHistory";

    public const string GotoPrevLocationInHistory = "GotoPrevLocationInHistory";
    public const string GotoNextLocationInHistory = "GotoNextLocationInHistory";

    // Person image
    public const string AddPersonImage = "AddPersonImage";
    /// <summary>
    /// The person, event, address and location image groups each hold six names covering add,
    /// remove, cut, reset and rotating right and left. The address group words its names
    /// differently but covers the same six actions.
    /// </summary>
    public const string RemovePersonImage = "RemovePersonImage";
    public const string CutPersonImage = "CutPersonImage";
    public const string ResetPersonImage = "ResetPersonImage";
    public const string RotatePersonImageRight = "RotatePersonImageRight";
    public const string RotatePersonImageLeft = "RotatePersonImageLeft";

    // Event image
    public const string AddEventImage = "AddEventImage";
    public const string RemoveEventImage = "RemoveEventImage";
    public const string CutEventImage = "CutEventImage";
    public const string ResetEventImage = "ResetEventImage";
    public const string RotateEventImageRight = "RotateEventImageRight";
    public const string RotateEventImageLeft = "RotateEventImageLeft";

    // Contact Image
    public const string AddAdressImage = "AddAdressImage";
    public const string RemoveAdressImage = "RemoveAdressImage";
    public const string CutAdressImage = "CutAdressImage";
    public const string CutResetImageOfAdress = "CutResetImageOfAdress";
    public const string RotateImageOfAdressRight = "RotateImageOfAdressRight";
    public const string RotateImageOfAdressLeft = "RotateImageOfAdressLeft";

    // Location image
    public const string GotoCurrentLocation = "GotoCurrentLocation";
    /// <summary>
    /// These navigation names for the current location and the location list stand under the
    /// location image heading. The image names for locations begin with AddLocationImage.
    /// </summary>
    public const string GotoLocationListNext = "GotoLocationListNext";
    public const string GotoLocationListPrev = "GotoLocationListPrev";
    public const string GotoLocationListFirst = "GotoLocationListFirst";
    public const string GotoLocationListLast = "GotoLocationListLast";

    public const string AddLocationImage = "AddLocationImage";
    public const string RemoveLocationImage = "RemovLocationImage";
    public const string CutLocationImage = "CutLocationImage";
    public const string ResetLocationImage = "ResetLocationImage";
    public const string RotateLocationImageRight = "RotateLocationImageRight";
    public const string RotateLocationImageLeft = "RotateLocationImageLeft";



    /// <summary>
    /// From here on the names share the Grafik prefix. The headings below group them into mouse and
    /// zoom, alignment, object grouping and ordering, layout, and object sizing.
    /// </summary>
    public const string GrafikGeheZuAktuellerGrafik = "GrafikGeheZuAktuellerGrafik";
    public const string GrafikLoeschen = "GrafikLoeschen";

    public const string GrafikSpeichernAlsBild = "GrafikSpeichernAlsBild";
    public const string GrafikSpeichernAlsWektorgrafik = "GrafikSpeichernAlsWektorgrafik";

    // picture view commands
    public const string GrafikRasteranzeigen = "GrafikRasteranzeigen";
    public const string GrafikMauszeiger = "GrafikMauszeiger";
    public const string GrafikMausMove = "GrafikMausMove";
    public const string GrafikMausSelektion = "GrafikMausSelektion";
    public const string GrafikZoomIn = "GrafikZoomIn";
    public const string GrafikZoomOut = "GrafikZoomOut";
    public const string GrafikZoomAll = "GrafikZoomAll";
    public const string GrafikZoomOrig = "GrafikZoomOrig";

    // Layout
    public const string GrafikAlingLeft = "GrafikAlingLeft";
    /// <summary>
    /// There are six alignment names, four for the edges and two for the centre axes.
    /// </summary>
    public const string GrafikAlingRight = "GrafikAlingRight";
    public const string GrafikAlingTop = "GrafikAlingTop";
    public const string GrafikAlingBottom = "GrafikAlingBottom";
    public const string GrafikAlingCenterHorizontal = "GrafikAlingCenterHorizontal";
    public const string GrafikAlingCenterVertical = "GrafikAlingCenterVertical";

    // Object
    public const string GrafikObjectsGroup = "GrafikObjectsGroup";
    /// <summary>
    /// Group and ungroup form one pair. The four order names move objects fully to the front or
    /// back, or one step forward or backward.
    /// </summary>
    public const string GrafikObjectsUngroup = "GrafikObjectsUngroup";
    public const string GrafikOrderFront = "GrafikOrderFront";
    public const string GrafikOrderBack = "GrafikOrderBack";
    public const string GrafikOrderForward = "GrafikOrderForward";
    public const string GrafikOrderBackward = "GrafikOrderBackward";

    // Layoter
    public const string GrafikLayoutTreeNorth = "GrafikLayoutTreeNorth";
    /// <summary>
    /// Tree layouts exist for the four compass directions, next to horizontal, orthogonal and
    /// radial layouts.
    /// </summary>
    public const string GrafikLayoutTreeEast = "GrafikLayoutTreeEast";
    public const string GrafikLayoutTreeSouth = "GrafikLayoutTreeSouth";
    public const string GrafikLayoutTreeWest = "GrafikLayoutTreeWest";
    public const string GrafikLayoutHorizontal = "GrafikLayoutHorizontal";
    public const string GrafikLayoutOrthogonal = "GrafikLayoutOrthogonal";
    public const string GrafikLayoutRadial = "GrafikLayoutRadial";

    // Zoom
    public const string GrafikObjekteVergroessern = "GrafikObjekteVergroessern";
    public const string GrafikObjekteVerkleinern = "GrafikObjekteVerkleinern";

    // Administration
    public const string ShowAllProjectImages = "ShowAllProjectImages";
    /// <summary>
    /// These administration names cover project images, validating persons, showing the validation
    /// results and listing the rules.
    /// </summary>
    public const string CleanupProjectImages = "CleanupProjectImages";

    public const string ValidatePersons = "ValidatePersons";
    public const string ShowValidationResultList = "ShowValidationResultList";
    public const string ShowValidationRules = "ShowValidationRules";

    public const string LexikonLookupCurrentWord = "LexikonLookupCurrentWord";
}
