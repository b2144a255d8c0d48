/*
 * Reads one image's stored metadata through native picdb.dll calls and exposes it as read-only
 * properties, along with the person-name type used for author, artist and pictured people. The
 * constructor fixes the cache folder first. GetImageAttributes then makes one getPicAttr call
 * keyed by the file path and turns the returned strings and numbers into properties, with creation
 * and insert dates going through DatabaseTypeConverter. It then fetches IPTC coordinates keyed by
 * the image id that call returned. Back in the constructor, each place name is looked up with
 * getLocationCoords to choose a best coordinate. Every property has a private setter reached only
 * during construction, so nothing changes once the object exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using com.mivenia.family.businessobjects.location;
using com.mivenia.framework.common.logging;


namespace com.mivenia.core
{

    /// <summary>
    /// Loads one image's metadata from picdb.dll by path and picks the most specific coordinate
    /// among its named places.
    /// </summary>
    public class MiveniaImageInformation
    {
        /// <summary>
        /// Fully qualified so the logging LogManager is used, and the logger is shared by all
        /// instances.
        /// </summary>
        private static readonly ILog Logger = com.mivenia.framework.common.logging.LogManager.GetLogger(typeof(MiveniaImageInformation));
        
        #region Imports
        /// <summary>
        /// All picdb calls return 0 on success; callers treat any other value as failure.
        /// </summary>
        [DllImport("picdb.dll", SetLastError = true)]
        private static extern int getIPTCCoords(uint idImage,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string latitude, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string longitude,
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string altitude, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string direction);

        /// <summary>
        /// Looks up a place by its name text and returns seven strings. The constructor reads them
        /// as a center point and the north-east and south-west corners of a box, and uses none of
        /// them unless the call returns 0.
        /// </summary>
        [DllImport("picdb.dll", SetLastError = true)]
        private static extern int getLocationCoords(string locationName, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string centerLatitude, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string centerLongitude,
                                                    [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string centerAltitude, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string northEastLatitude, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string northEastLongitude,
                                                    [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string southWestLatitude, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string southWestLongitude);
        
        /// <summary>
        /// Outputs bind by position, not by name. The call in GetImageAttributes passes locals
        /// named differently from these parameters; for example caption goes into the text slot,
        /// createDate into datmade, insertDate into einfuegeDatum and filename into origfilename.
        /// Adding, removing or reordering a parameter here shifts every later value into the wrong
        /// property.
        /// </summary>
        [DllImport("picdb.dll", SetLastError = true)]
        private static extern int getPicAttr(string path,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string schlagworte,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string kategorien,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string orte,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string personen,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string datmade,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string text,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string autor,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string kuenstler,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string kunstTitel,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string kunstDatum,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string einfuegeDatum,
                                             ref uint blitz,
                                             ref uint farbe,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string marke,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string modell,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string zeit,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string blende,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string fokus,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string belichtung,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string brennweite,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string extension,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string resolution,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcAutor,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcCaption,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcInfos,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcAutorname,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcTitel,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcRights,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcSource,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcObjectname,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcCity,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcState,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcCounty,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcCode,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iptcCopyright,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string origfilename,
                                             [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string iso,
                                             ref uint iptcUrgency,
                                             ref uint bytes,
                                             ref uint id,
                                             ref uint src,
                                             ref uint magAlb,
                                             ref uint diaBild,
                                             ref uint mark,
                                             ref uint order,
                                             ref uint countDoubletten, ref uint nIdWebuser, ref uint nIsRaw, ref uint idGroup, ref uint isSpecial, ref uint favorit, ref uint hasGpsData);
        #endregion

        /// <summary>
        /// Order matters here. The lists must exist before GetImageAttributes fills them, and
        /// _cachefolder must be set before it because the ImageId setter builds ThumbnailFilename
        /// from it. With no cache folder, the image's own directory is used.
        /// </summary>
        public MiveniaImageInformation(string pathImage, string cacheFolder)
        {
            // The tracer object is disposed when the block ends, so it spans the whole
            // constructor, including the native calls.
            using (LogManager.GetTracer(Logger))
            {
                // Created before GetImageAttributes because it appends to these lists. They stay
                // empty if that call fails.
                _keyWords = new List<string>();
                _categories = new List<string>();
                _locationNames = new List<string>();
                _picturedPersonNames = new List<MiveniaPersonName>();
                _cachefolder = cacheFolder;
                if (string.IsNullOrEmpty(_cachefolder))
                {
                    // For "C:\pics\a.jpg" this gives "C:\pics", so thumbnails are looked up beside
                    // the image.
                    _cachefolder = Path.GetDirectoryName(pathImage);
                }
                // Also fills _locationNames, which the loop below depends on, so this call must
                // come before the loop.
                GetImageAttributes(pathImage);

                // Picks the place whose north-east to south-west diagonal is shortest, i.e. the
                // tightest bounding box, and keeps its center. The first usable place seeds the
                // value. Later places replace it only when strictly smaller, so ties keep the
                // earlier one. Places that fail lookup or lack a center latitude or longitude are
                // skipped. If GetImageAttributes failed, the list is empty and the value stays
                // null.
                double distanceInMeters = double.MaxValue; 
                // Entries come straight from the comma split in GetImageAttributes and are passed
                // on untrimmed, so " Berlin" and "" are each looked up as written.
                foreach (var locationName in _locationNames)
                {
                    // Ref arguments must be definitely assigned before the call. Each place starts
                    // with fresh empty strings, so no value from the previous place can carry
                    // over.
                    var centerLatitude = "";
                    var centerLongitude = "";
                    var centerAltitude = "";
                    var northEastLatitude = "";
                    var northEastLongitude = "";
                    var southWestLatitude = "";
                    var southWestLongitude = "";
                    // A non-zero result skips the place silently, with nothing logged.
                    if (getLocationCoords(locationName, ref centerLatitude, ref centerLongitude, ref centerAltitude,
                                          ref northEastLatitude, ref northEastLongitude, ref southWestLatitude,
                                          ref southWestLongitude) == 0)
                    {
                        if(!string.IsNullOrEmpty(centerLatitude) && !string.IsNullOrEmpty(centerLongitude))
                        {
                            // Only the center is ever kept, and it is the only one of the three
                            // built with an altitude.
                            var center = new GeoCoordinate
                            {
                                LatitudeAsString = centerLatitude,
                                LongitudeAsString = centerLongitude,
                                AltitudeAsString = centerAltitude
                            };
                            // The corners exist only to measure the box and get only latitude and
                            // longitude.
                            var nordEastLocation = new GeoCoordinate
                            {
                                LatitudeAsString = northEastLatitude,
                                LongitudeAsString = northEastLongitude
                            };
                            var southWestLocation = new GeoCoordinate
                            {
                                LatitudeAsString = southWestLatitude,
                                LongitudeAsString = southWestLongitude
                            };
                            
                            // The null property is what marks "no usable place yet", so the first
                            // place with a center is accepted whatever its box size.
                            if(BestGeoCoordinateLocations == null)
                            {
                                _bestGeoCoordinateLocations = center;
                                // Seeds the comparison with the first accepted box. Without this,
                                // distanceInMeters would stay at double.MaxValue and any later
                                // place would win.
                                distanceInMeters = nordEastLocation.DistanceInMeter(southWestLocation);
                            }
                            else 
                            {
                                var myMeasureDistance = nordEastLocation.DistanceInMeter(southWestLocation);
                                // Example: places A, B and C with diagonals of 5000 m, 800 m and
                                // 800 m. A seeds 5000, B replaces it with 800, and C is not
                                // strictly smaller, so B's center is kept.
                                if (myMeasureDistance < distanceInMeters)
                                {
                                    _bestGeoCoordinateLocations = center;
                                    distanceInMeters = myMeasureDistance;
                                }
                            }
                        }
                    }
                }
            }
        }

        #region Attribute

        /// <summary>
        /// Setting the name also derives FileNameWithoutExtension, e.g. "a.jpg" gives "a".
        /// </summary>
        public string FileName
        {
            // Null until getPicAttr succeeds, because the setter is only reached after a
            // successful call.
            get { return _fileName; }
            private set
            {
                _fileName = value;
                FileNameWithoutExtension = Path.GetFileNameWithoutExtension(_fileName);
            }
        }
        /// <summary>
        /// Derived only through the FileName setter and never assigned directly.
        /// </summary>
        public string FileNameWithoutExtension { get; private set; }
        /// <summary>
        /// Comes from the separate extension slot, not from FileName, so the two may disagree.
        /// </summary>
        public string FileExtension { get; private set; }
        /// <summary>
        /// Stays null when getPicAttr fails, because the ImageId setter is never reached.
        /// </summary>
        public string ThumbnailFilename { get; private set; }
        /// <summary>
        /// Taken from the bytes output of getPicAttr.
        /// </summary>
        public uint FileSize { get; private set; }
        /// <summary>
        /// Setting the id also sets the thumbnail path, e.g. id 42 gives "&lt;cache&gt;\tx42".
        /// </summary>
        public uint ImageId
        {
            get { return _imageId; }
            private set
            {
                _imageId = value;
                // The file name is "tx" plus the decimal id with no extension, and it depends on
                // _cachefolder being set beforehand.
                ThumbnailFilename = Path.Combine(_cachefolder, "tx" + _imageId);
            }
        }
        /// <summary>
        /// Taken from the idGroup output.
        /// </summary>
        public uint ImageGroupId { get; private set; }
        /// <summary>
        /// Set only for source codes 1 to 4 from getPicAttr.
        /// </summary>
        public MiveniaImageSource ImageSource { get; private set; }
        /// <summary>
        /// These yield items one at a time, so callers can read the lists but not change or cast
        /// them back.
        /// </summary>
        public IEnumerable<string> Keywords { get { foreach (var keyWord in _keyWords) yield return keyWord; } }
        /// <summary>
        /// Built the same way as Keywords, so each enumeration reads the live list.
        /// </summary>
        public IEnumerable<string> Categories { get { foreach (var category in _categories) yield return category; } }
        public IEnumerable<string> LocationNames { get { foreach (var locationName in _locationNames) yield return locationName; } }
        public IEnumerable<MiveniaPersonName> PicturedPersonNames { get { foreach (var miveniaPersonname in _picturedPersonNames) yield return miveniaPersonname; } }
        /// <summary>
        /// Taken from the caption local, which getPicAttr fills through its text slot.
        /// </summary>
        public string Description { get; private set; }
        /// <summary>
        /// Null when the author text is empty.
        /// </summary>
        public MiveniaPersonName Author { get; private set; }
        public MiveniaPersonName Artist { get; private set; }
        public string ArtTitle{ get; private set; }
        /// <summary>
        /// Stays null when the date text is empty or cannot be parsed.
        /// </summary>
        public DateTime? CreationDate { get; private set; }
        public DateTime? ArtDate { get; private set; }
        /// <summary>
        /// Not nullable, so a missing or unparsable insert date leaves DateTime.MinValue, unlike
        /// CreationDate, which stays null.
        /// </summary>
        public DateTime InsertedDate { get; private set; }
        /// <summary>
        /// True for any non-zero farbe value.
        /// </summary>
        public bool IsColoured { get; private set; }
        public bool IsMarked { get; private set; }
        public bool IsRaw { get; private set; }
        public bool IsSpecial { get; private set; }
        /// <summary>
        /// Taken from magAlb, while the position comes from diaBild.
        /// </summary>
        public int MagazinOrAlbumNumber { get; private set; }
        public int MagazinOrAlbumPosition { get; private set; }
        /// <summary>
        /// True for any non-zero blitz value.
        /// </summary>
        public bool CameraFlashUsed { get; private set; }
        public string CameraMake { get; private set; }
        public string CameraModel { get; private set; }
        public string CameraBlende { get; private set; }
        public string CameraFocus { get; private set; }
        /// <summary>
        /// Filled from the belichtung slot through cameraExposure, not from the zeit slot.
        /// </summary>
        public string CameraBelichtungszeit { get; private set; }
        public string CameraIso { get; private set; }
        public string CameraBrennweite { get; private set; }
        /// <summary>
        /// After a successful load both are -1 when the size is unknown. If getPicAttr fails they
        /// stay 0, because the early return comes before they are set to -1.
        /// </summary>
        public int ImageWidth { get; private set; }
        public int ImageHeight { get; private set; }
        public string IptcAutor { get; private set; }
        public string IptcCaption { get; private set; }
        public string IptcInfos { get; private set; }
        public string IptcAutorname { get; private set; }
        public string IptcTitel { get; private set; }
        public string IptcRights { get; private set; }
        public string IptcSource { get; private set; }
        public string IptcObjectname { get; private set; }
        public string IptcCity { get; private set; }
        public string IptcState { get; private set; }
        public string IptcCounty { get; private set; }
        public string IptcCode { get; private set; }
        public string IptcCopyright { get; private set; }
        /// <summary>
        /// Cast from the uint urgency output.
        /// </summary>
        public int IptcUrgency { get; private set; }
        /// <summary>
        /// Comes from getIPTCCoords, looked up by ImageId rather than by path.
        /// </summary>
        public GeoCoordinate GeoCoordiante { get; private set; }
        /// <summary>
        /// Based only on whether IPTC coordinates were loaded, not on the hasGpsData flag from
        /// getPicAttr.
        /// </summary>
        public bool HasGpsData { get { return GeoCoordiante != null; } }
        /// <summary>
        /// Cast from the favorit output.
        /// </summary>
        public int Ranking { get; private set; }

        /// <summary>
        /// Backed by a readonly field, so only the constructor can set it. It is null when no place
        /// name gave a usable center.
        /// </summary>
        public GeoCoordinate BestGeoCoordinateLocations { get { return _bestGeoCoordinateLocations;}}

        #endregion
            
        /// <summary>
        /// Fills all properties from one getPicAttr call. On failure it logs and returns early,
        /// leaving defaults: empty lists, ImageId 0 and a null ThumbnailFilename.
        /// </summary>
        private void GetImageAttributes(string path)
        {
            // The tracer is disposed at the end of the block, so it covers the native calls below.
            using (LogManager.GetTracer(Logger))
            {
                // Every ref local must be definitely assigned before the call, which is why all of
                // them start as "" or 0.
                var filename = "";
                var extension = "";
                var createDate = "";
                var insertDate = "";
                var keywords = "";
                var locations = "";
                var categories = "";
                var personen = "";
                var caption = "";
                var author = "";
                var artist = "";
                var artTitle = "";
                var artDate = "";
                uint flashUsed = 0;
                uint color = 0;
                var cameraMake = "";
                var cameraModel = "";
                var cameraPrecisionTiming = "";
                var cameraAperture = "";
                var cameraFocus = "";
                var cameraExposure = "";
                var cameraFocalLength = "";
                var resolution = "";
                var iptcAutor = "";
                var iptcCaption = "";
                var iptcInfos = "";
                var iptcAutorname = "";
                var iptcTitel = "";
                var iptcRights = "";
                var iptcSource = "";
                var iptcObjectname = "";
                var iptcCity = "";
                var iptcState = "";
                var iptcCounty = "";
                var iptcCode = "";
                var iptcCopyright = "";
                var iso = "";
                uint iptcUrgency = 0;
                uint bytes = 0;
                uint id = 0;
                uint src = 0;
                uint magAlb = 0;
                uint diaBild = 0;
                uint mark = 0;
                uint order = 0;
                uint countDoubletten = 0;
                uint idWebUser = 0;
                uint isRaw = 0;
                uint idGroup = 0;
                uint isSpecial = 0;
                uint favorit = 0;
                uint hasGpsData = 0;

                // Arguments are matched to the declaration by position. cameraPrecisionTiming
                // fills zeit, cameraAperture fills blende, cameraExposure fills belichtung, and
                // favorit feeds Ranking.
                if (getPicAttr(path, ref keywords, ref categories, ref locations, ref personen, ref createDate,
                               ref caption,
                               ref author, ref artist, ref artTitle, ref artDate, ref insertDate, ref flashUsed,
                               ref color, ref cameraMake, ref cameraModel, ref cameraPrecisionTiming, ref cameraAperture,
                               ref cameraFocus, ref cameraExposure, ref cameraFocalLength, ref extension, ref resolution,
                               ref iptcAutor, ref iptcCaption, ref iptcInfos, ref iptcAutorname, ref iptcTitel, ref iptcRights,
                               ref iptcSource, ref iptcObjectname, ref iptcCity, ref iptcState, ref iptcCounty,
                               ref iptcCode, ref iptcCopyright, ref filename, ref iso, ref iptcUrgency, ref bytes, ref id, ref src,
                               ref magAlb, ref diaBild, ref mark, ref order, ref countDoubletten, ref idWebUser, ref isRaw, ref idGroup, ref isSpecial, ref favorit, ref hasGpsData) != 0)
                {
                    // Logged, with no exception thrown, so callers cannot tell a failed load apart
                    // from an image with no data except through the empty fields.
                    Logger.Error("Problem beim DB Zugriff _getPicAttr");
                    return;
                }

                // Goes through the setter, so FileNameWithoutExtension is filled here as well.
                FileName = filename;
                FileExtension = extension;
                FileSize = bytes;
                // Reused for both date parses, and only copied into a property when its parse
                // returns true.
                DateTime tempDate;
                // The creation time comes from the field passed in the "zeit" slot of getPicAttr.
                // If that is empty, the date alone is used.
                if (!string.IsNullOrEmpty(createDate) && DatabaseTypeConverter.TryParse(createDate, cameraPrecisionTiming, out tempDate))
                {
                    CreationDate = tempDate;
                }

                // Uses the single-argument overload, so the insert date must be in the
                // 26-character database form to be kept.
                if(!string.IsNullOrEmpty(insertDate) && DatabaseTypeConverter.TryParse(insertDate, out tempDate))
                {
                    InsertedDate = tempDate;
                }

                // Lists are split on ',' without trimming, so entries keep any surrounding spaces
                // and empty entries.
                if(!string.IsNullOrEmpty(keywords))
                {
                    // For example, "a, b,,c" gives the entries "a", " b", "" and "c".
                    foreach (var keyWord in keywords.Split(new[] { ',' }))
                    {
                        _keyWords.Add(keyWord);
                    }
                }
                if(!string.IsNullOrEmpty(locations))
                {
                    foreach (var locationName in locations.Split(new[] { ',' }))
                    {
                        // These raw entries are what the constructor later passes one by one to
                        // getLocationCoords.
                        _locationNames.Add(locationName); 
                    }
                }
                if (!string.IsNullOrEmpty(categories))
                {
                    foreach(var category in categories.Split(new[] { ',' }))
                    {
                        _categories.Add(category);
                    }
                }
                if (!string.IsNullOrEmpty(personen))
                {
                    // Persons are separated by ';', and each must itself hold "a,b". Entries
                    // without a comma, including empty ones, are skipped.
                    foreach (var personName in personen.Split(new[] { ';' }))
                    {
                        if (personName.Contains(","))
                        {
                            // For example, "Meyer,Anna;Paul;" adds only "Meyer,Anna", because
                            // "Paul" and the trailing empty entry have no comma.
                            _picturedPersonNames.Add(new MiveniaPersonName(personName));
                        }
                    }
                }
                // Unchecked uint-to-int cast of favorit.
                Ranking = (int)favorit;
                // Description takes the text slot. IptcCaption is filled separately below from its
                // own output.
                Description = caption;
                
                // -1 marks unknown size. "800x600" gives width 800 and height 600. A value with a
                // non-numeric part leaves both at -1.
                ImageWidth = ImageHeight = -1;
                if (!string.IsNullOrEmpty(resolution) && resolution.Contains("x"))
                {
                    // Only the first two parts are used, so "800x600x24" gives 800 by 600. "800x"
                    // fails the second parse and leaves both at -1.
                    var aufloesung = resolution.Split('x');
                    int breite;
                    int hoehe;
                    if (int.TryParse(aufloesung[0], out breite) && int.TryParse(aufloesung[1], out hoehe))
                    {
                        ImageWidth = breite;
                        ImageHeight = hoehe;
                    }
                }
                
                // Codes outside 1-4 leave ImageSource at the enum default.
                switch (src)
                {
                    case 1:
                        ImageSource = MiveniaImageSource.Artwork;
                        break;
                    case 2:
                        ImageSource = MiveniaImageSource.DigitalImage;
                        break;
                    case 3:
                        ImageSource = MiveniaImageSource.AnalogPhoto;
                        break;
                    case 4:
                        ImageSource = MiveniaImageSource.AnalogSlide;
                        break;
                    default:
                        break;
                }
                if (!string.IsNullOrEmpty(author))
                {
                    // The text is handed to MiveniaPersonName unchanged, so its split depends on
                    // SortByLastname at this moment.
                    Author = new MiveniaPersonName(author);
                }
                if(!string.IsNullOrEmpty(artist))
                {
                    Artist = new MiveniaPersonName(artist);
                }
                // Copied as given, with no empty check, unlike Author and Artist.
                ArtTitle = artTitle;
                DateTime tmp;
                // Parsed with the current culture, unlike the creation and insert dates, which go
                // through DatabaseTypeConverter.
                if (!string.IsNullOrEmpty(artDate) && DateTime.TryParse(artDate, out tmp))
                {
                    ArtDate = tmp;
                }
                // Both values come through unchecked uint-to-int casts.
                MagazinOrAlbumNumber = (int)magAlb;
                MagazinOrAlbumPosition = (int)diaBild;

                CameraIso = iso;
                CameraMake = cameraMake;
                CameraModel = cameraModel;
                CameraBlende = cameraAperture;
                CameraFocus = cameraFocus;
                CameraBelichtungszeit = cameraExposure;
                CameraBrennweite = cameraFocalLength;
                // Any non-zero flash value counts as used.
                CameraFlashUsed = flashUsed != 0;

                IptcAutor = iptcAutor;
                IptcCaption = iptcCaption;
                IptcInfos = iptcInfos;
                IptcAutorname = iptcAutorname;
                IptcTitel = iptcTitel;
                IptcRights = iptcRights;
                IptcSource = iptcSource;
                IptcObjectname = iptcObjectname;
                IptcCity = iptcCity;
                IptcState = iptcState;
                IptcCounty = iptcCounty;
                IptcCode = iptcCode;
                IptcCopyright = iptcCopyright;
                // Unchecked cast from the uint output.
                IptcUrgency = (int) iptcUrgency;
                // Each of these flags is true for any non-zero value.
                IsRaw = isRaw != 0;
                IsColoured = color != 0;
                IsMarked = mark != 0;
                IsSpecial = isSpecial != 0;
                // Must come after _cachefolder is set, which the constructor ensures, because the
                // setter derives the thumbnail path.
                ImageId = id;
                // Taken from idGroup, the same group value that the imports call idGroup.
                ImageGroupId = idGroup;
                // Start empty so that IPTC parts left unset by the call still read as empty in the
                // check below.
                string latitudeAsString = string.Empty, longitudeAsString = string.Empty, altidudeAsString = string.Empty, bearingAsString = string.Empty;
                // Needs the id just returned by getPicAttr, so it has to run after that call. It
                // is never reached when getPicAttr fails.
                var isDBRequestOK = getIPTCCoords(id, ref latitudeAsString, ref longitudeAsString, ref altidudeAsString, ref bearingAsString);
                if(isDBRequestOK==0)
                {
                    // Any one of latitude, longitude or altitude present is enough; missing parts
                    // stay empty strings. A failed lookup leaves GeoCoordiante null.
                    if(!string.IsNullOrEmpty(latitudeAsString) || !string.IsNullOrEmpty(longitudeAsString) || !string.IsNullOrEmpty(altidudeAsString))
                    {
                        GeoCoordiante = new GeoCoordinate{ LatitudeAsString = latitudeAsString, LongitudeAsString = longitudeAsString, AltitudeAsString = altidudeAsString };    
                    }
                }
            }
        }
        /// <summary>
        /// Backs FileName, whose setter also derives FileNameWithoutExtension.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// These lists are exposed only through the yielding properties above.
        /// </summary>
        private readonly List<string> _keyWords;
        private readonly List<string> _categories;
        private readonly List<string> _locationNames;
        private readonly List<MiveniaPersonName> _picturedPersonNames;
        /// <summary>
        /// Readonly and set only in the constructor, so it is fixed before ImageId builds a path
        /// from it.
        /// </summary>
        private readonly string _cachefolder;
        /// <summary>
        /// Backs ImageId, whose setter also sets ThumbnailFilename.
        /// </summary>
        private uint _imageId;
        /// <summary>
        /// Readonly, so it can only be assigned in the constructor's place loop.
        /// </summary>
        private readonly GeoCoordinate _bestGeoCoordinateLocations;
    }

    /// <summary>
    /// Name parsed from "a,b" text; which part is the last name depends on the static
    /// SortByLastname.
    /// </summary>
    public class MiveniaPersonName
    {
        /// <summary>
        /// Public setters, so callers can change either part after parsing.
        /// </summary>
        public string PreName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Static, so it applies to every name parsed afterwards in the process, including those
        /// inside MiveniaImageInformation.
        /// </summary>
        public static bool SortByLastname { get; set; }

        /// <summary>
        /// With SortByLastname true, "Meyer,Anna" gives LastName "Meyer" and PreName "Anna"; with
        /// false the two are swapped. Parts are not trimmed. Only the first two comma parts are
        /// used.
        /// </summary>
        public MiveniaPersonName(string separatedName)
        {
            // Without a comma, Split returns one part and names[1] would throw
            // IndexOutOfRangeException, so the comma is checked first.
            com.mivenia.framework.common.Assert.AssertTrue(separatedName.Contains(","), "Name muss durch Komma getrennt sein");
            var names = separatedName.Split(new[] { ',' });
            // The static value is read once, at construction. Changing it later does not swap the
            // parts of names already built.
            if(SortByLastname)
            {
                PreName = names[1];
                LastName = names[0];    
            }
            else
            {
                PreName = names[0];
                LastName = names[1];
            }
        }
    }
}
