namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// Pictures of the standard map markers, files in images/map beside the map page (copied there
    /// from beside Family.exe), and the size constructor the marker declarations use.
    /// </summary>
    internal static class GoogleMarkers
    {
        public const string RedMarkerUrl = "images/map/marker_red.png";
        public const string BlueMarkerUrl = "images/map/marker_blue.png";
        public const string RedEmptyMarkerUrl = "images/map/marker_red_empty.png";
        public const string BlueEmptyMarkerUrl = "images/map/marker_blue_empty.png";
        public const string NumberedMarkerUrl = "images/map/marker_numbered.png";
        public const string DateMarkerUrl = "images/map/marker_date.png";
        public const string TimeMarkerUrl = "images/map/marker_time.png";
        public const string CoverMarkerUrl = "images/map/marker_cover.png";
        public const string GoogleMarkerUrl = "images/map/marker.png";
        public const string ChevronUrl = "images/map/chevron.png";
        public const string HottestGoogleMarkerUrl = "images/map/marker_hottest.png";

        public const string RegularMarkerSize = "new OpenLayers.Size";
        public const string MarkerSizeIcon = "new OpenLayers.Size";
    }

    /// <summary>
    /// Script variable names of the standard map markers.
    /// </summary>
    internal static class GoogleVariables
    {
        public const string RedMarker = "redMarker";
        public const string BlueMarker = "blueMarker";
        public const string RedEmptyMarker = "redEmptyMarker";
        public const string BlueEmptyMarker = "blueEmptyMarker";
        public const string NumberedMarker = "numberedMarker";
        public const string DateMarker = "dateMarker";
        public const string TimeMarker = "timeMarker";
        public const string CoverMarker = "coverMarker";
        public const string GoogleMarker = "googleMarker";
        public const string Chevron = "chevron";
        public const string HottestGoogleMarker = "hottestGoogleMarker";
    }
}
