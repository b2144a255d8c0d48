namespace com.mivenia.family.service.webrequest
{
    /// <summary>
    /// Pictures of the standard map markers, files beside the map page (copied from images\map), and
    /// the size constructor the marker declarations use.
    /// </summary>
    internal static class GoogleMarkers
    {
        public const string RedMarkerUrl = "marker_red.png";
        public const string BlueMarkerUrl = "marker_blue.png";
        public const string RedEmptyMarkerUrl = "marker_red_empty.png";
        public const string BlueEmptyMarkerUrl = "marker_blue_empty.png";
        public const string NumberedMarkerUrl = "marker_numbered.png";
        public const string DateMarkerUrl = "marker_date.png";
        public const string TimeMarkerUrl = "marker_time.png";
        public const string CoverMarkerUrl = "marker_cover.png";
        public const string GoogleMarkerUrl = "marker.png";
        public const string ChevronUrl = "chevron.png";
        public const string HottestGoogleMarkerUrl = "marker_hottest.png";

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
