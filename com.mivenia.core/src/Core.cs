/*
 * Wraps the native picture database library as static C# methods for keyword, category, location
 * and person data, external queries, and family data and image transfer. The static constructor
 * looks for the library in a user folder, the assembly folder, a config setting and the registry,
 * loads it, and records the outcome in IsMiveniaIntegrated. ConnectToDatabase sets the shared
 * connection flag and stores the credentials; the query, report and clear methods check that flag,
 * and the query tool is started with those credentials. Person and location exports write through
 * the library's insert, attribute and coordinate calls, and they store images by content hash as
 * chunked attribute values. ReadFamilyDatabase reads the tables back through framed,
 * percent-escaped report files that ParseFamilyReport checks row by row.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Text.RegularExpressions;
using com.mivenia.core.relationship;
using com.mivenia.family.businessobjects.image;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.interfaces;

using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using System.Text;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.core
{
    /// <summary>
    /// The core is an interface class that imports the C interface of the mivenia classic DLL and provides them as C# functions to the mivenia family application.
    /// </summary>
    public class Core
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(Core));
        /// <summary>
        /// The same name serves as the DllImport module for every native call and as the file name
        /// each search method looks for. Windows matches later imports to the module that was
        /// already loaded under this name, so the search result decides which copy of the library
        /// all calls reach.
        /// </summary>
        public const string MiveniaCoreDllName = "picdb.dll";
        
        /// <summary>
        /// HKLM key whose Programmverzeichnis value is the install folder. It is the last fallback
        /// for finding the DLL, the base for the query tool path, and it decides in the static
        /// constructor whether a missing DLL is logged as info or as a warning.
        /// </summary>
        private const string MiveniaRegistryKey = @"SOFTWARE\mivenia";
        private const string RegKeyProgrammverzeichnis = "Programmverzeichnis";
        /// <summary>
        /// Name of the appSettings entry read by GetMiveniaCoreDllFromConfigFile. Its value is a
        /// directory, not the DLL file; that directory and its parent are searched.
        /// </summary>
        private const string MiveniaPathConfigFile = "pixafepath";
        /// <summary>
        /// Value name under PicdbRegistryKey in HKCU that holds the working directory. Fetched
        /// images, thumbnails and restored family images are placed there.
        /// </summary>
        private const string RegKeyMiveniaWorkingCachDirectory = "TempDir";

        private const string PicdbRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";
        private const string ProgrammName = "dallaNor.exe";
        /// <summary>
        /// The query tool is expected at &lt;Programmverzeichnis&gt;\query\miveniaQuery.exe.
        /// MiveniaQueryPath builds this path from QueryFolder and QueryProgrammName.
        /// </summary>
        private const string QueryProgrammName = "miveniaQuery.exe";
        private const string QueryFolder = "query";

        /// <summary>
        /// Shared tree node under which every synonym is positioned by the CreateSynonymFor
        /// methods. The same node name is used for keywords, categories and locations.
        /// </summary>
        private const string TreeIdentifierForSynonyms = "Synonyme";

        /// <summary>
        /// Root texts that FillTree uses as the visible tree roots. The InsertXIntoTree methods
        /// also treat a parent equal to one of them, in any letter case, as the top level and skip
        /// positioning.
        /// </summary>
        private const string TreeRootSchlagworte = "Schlagworte";
        private const string TreeRootOrte = "Orte";
        private const string TreeRootKategorien = "Kategorien";

        /// <summary>
        /// Right names passed to hasCurrentUserRight. The CurrentUserMayChange properties treat a
        /// return of 0 as the right being held.
        /// </summary>
        private const string RechtClassicKategoriebaum = "CLASSIC-USR-Kategoriebaum";
        private const string RechtClassicSchlagwortbaum = "CLASSIC-USR-Schlagwortbaum";
        private const string RechtClassicOrtbaum = "CLASSIC-USR-Ortbaum";

        /// <summary>
        /// True only after a login whose library version passed the 8.700 check. ExecuteQuery,
        /// ExecuteQueryReport and both public ClearFamilyDatabase overloads refuse to run while it
        /// is false.
        /// </summary>
        private static bool _isConnected;
        /// <summary>
        /// An empty value means no user folder is set, so the user folder step of MiveniaCorePath
        /// reports no hit and the search moves on to the assembly folder.
        /// </summary>
        private static string _userDefinedProgrammDllPath = string.Empty;

        /// <summary>
        /// Lazily resolved paths. An empty string means not resolved yet, so the getters try again
        /// on the next access.
        /// </summary>
        private static string _miveniaQueryPath = string.Empty;
        private static string _miveniaWorkingCachePath = string.Empty;
        private static string _miveniaQueryResultsfilename = string.Empty;
        /// <summary>
        /// Holds the query tool process last started by ExecuteQuery or ExecuteQueryReport. Each
        /// run overwrites it.
        /// </summary>
        private static Process _activeProcess;

        /// <summary>
        /// Credentials of the current login. They are compared to skip a repeated identical login,
        /// passed as -U and -P to the query tool, checked for quotes before a query, and cleared to
        /// empty strings on disconnect.
        /// </summary>
        private static string _connectedUser;
        private static string _connectedUserPassword;
        /// <summary>
        /// Last accepted query text, with $1..$9 replaced by parameter values.
        /// CanShowDBQueryResultsInClassic needs it to be non-empty, and ShowQueryInClassic writes
        /// it after the PQL# prefix.
        /// </summary>
        public static string LatestQuery;
        /// <summary>
        /// Path of the exchange file. It is built once by CliassicExchangeFilePath and then reused.
        /// </summary>
        private static string _cliassicExchangeFilePath;

        /// <summary>
        /// Attribute name under which encoded image assignment chunks are stored, for persons in
        /// person_details and for locations in ort_details. ReadFamilyDatabase uses it to split
        /// image chunks from other location attributes.
        /// </summary>
        public const string FamilyImagesAttribute = "FamilyImagesV1";

        #region functions for Family
        /// <summary>
        /// Imported from kernel32 so the DLL can be loaded from an explicit full path before any
        /// picdb.dll import runs. The returned handle is not kept.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "LoadLibraryEx", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr _loadLibraryEx(string fileName, IntPtr dummy, int flags);
        /// <summary>
        /// The version text comes back through a custom ANSI BSTR marshaler, which
        /// GetMiveniaVersion then parses. Throughout this class, a return value of 0 from a native
        /// call is treated as success.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "VBgetPicdbVersion")]
        private static extern int _getVersion([MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))]ref string szVersion);
        /// <summary>
        /// Used to log in with the user's credentials. DisconnectFromDatabase also calls it with
        /// fixed values to log off.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "WebConnectToDB")]
        private static extern int _connectToDB(string user, string password);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "commitChanges")]
        private static extern int _commitChanges();
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "rollbackChanges")]
        private static extern int _rollbackChanges();
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "hasCurrentUserRight")]
        private static extern int _hasCurrentUserRight(string recht);
        /// <summary>
        /// Called only by MaxListCountIgnorer, with 1 when a using block starts and 0 when it ends.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "ignoreMaxListLen")]
        private static extern void _ignoreMaxListLen(int ignore);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "NachNachnamenSortieren")]
        private static extern int _nachNachnamenSortieren();
        /// <summary>
        /// No EntryPoint is given, so the C# method name clearTempMarks is also the exported symbol
        /// name that is looked up.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true)]
        private static extern int clearTempMarks();
        /// <summary>
        /// Copies an image out of the database into the given file path. Every caller in this class
        /// passes 0 as the second argument.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getPic")]
        private static extern int _retrieveImage(string tempFileName, uint forceVideoGet);
        /// <summary>
        /// Reads how many results are currently marked. ExecuteQuery calls it after the external
        /// tool has finished or been killed.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getCountTMarked")]
        private static extern int _getCountResultsOfQuery(ref uint count);
        /// <summary>
        /// Fetches result number call, counting from zero. end signals the end of the list, and
        /// path receives the name of the file written to the working directory.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "SelectMarked3")]
        private static extern int _retrieveQueryResult(uint call, ref uint end, ref uint rows, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))]ref string path);
        /// <summary>
        /// The change functions place the first name under the second in the keyword, location or
        /// category tree. The InsertXIntoTree and CreateSynonymFor methods call them after
        /// inserting both names.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "changeWort")]
        private static extern int _positionKeywordInTree(string unterbrgriff, string oberbegriff);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "changeOrt")]
        private static extern int _positionLocationInTree(string unterbrgriff, string oberbegriff);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "changeKategorie")]
        private static extern int _positionCategoryInTree(string unterbrgriff, string oberbegriff);
        /// <summary>
        /// The four rename functions share RenamefunktionsDelegate's signature, so RenameFunktion
        /// can hand out any of them.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "RenameKeyword")]
        private static extern int _renameKeyword(string currentKeyword, string newKeyword);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "RenameKategorie")]
        private static extern int _renameCategory(string currentCategory, string newCategory);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "RenameOrt")]
        private static extern int _renameLocation(string currentLocationName, string newLocationName);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "RenamePerson")]
        private static extern int _renamePerson(string currentPersonName, string newPersonName);
        /// <summary>
        /// The sex value is passed as 0, 1 or 2, and both dates as strings produced by
        /// DatabaseTypeConverter.DBDate.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "updatePerson")]
        private static extern int _updatePerson(string vorName, string nachName, int geschlecht, string geburtsDatum, string sterbeDatum);
        /// <summary>
        /// Assigned to ExportOperations.Relationship, whose type is Update.InsertAction. This
        /// parameter list must therefore stay compatible with that delegate.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertPersonBeziehung")]
        private static extern int _insertPersonBeziehung(string vorNameEgo, string nameEgo, string vorNameVerwandter, string nameVerwandter, string verwandschaftsRolle, string roleKey, int consanguine, int roleDegree, int roleStep, int roleHalf, int roleEx);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertPersonEreignis")]
        private static extern int _insertPersonEreignis(string vorName, string nachName, string ereignis, string ort, string datum, string beschreibung);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertPersonWohnort")]
        private static extern int _insertPersonWohnort(string vorName, string nachName, string ort, string datum);
        /// <summary>
        /// Two overloads bind two exports. insertPersonAttribut writes one value per name.
        /// insertPersonAttribute writes at an index, and this class passes index -1 to clear all
        /// indexed entries.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertPersonAttribut")]
        private static extern int _storePersonAttribut(string personName, string attributeName, string attributeData);

        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertPersonAttribute")]
        private static extern int _storePersonAttribut(string personName, string attributeName, int index, string attributeData);

        /// <summary>
        /// Reads one person attribute as text. The typed GetPersonAttribute overloads parse this
        /// text.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getPersonAttribut")]
        private static extern int _readPersonAttribut(string personName, string attributeName, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string attributeData);

        /// <summary>
        /// Takes the center point plus the north-east and south-west corners. Callers without a
        /// range pass 0 for all four corner values.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, CallingConvention = CallingConvention.StdCall, EntryPoint = "addOrtCoord")]
        private static extern int _storeOrtCoordinate(string ort, double centerLat, double centerLng, double centerAlt, double northeastLat, double northeastLng, double southwestLat, double southwestLng);
        /// <summary>
        /// Location attribute writes mirror the person ones: the first overload stores one value,
        /// and the indexed overload stores array entries or clears them with index -1.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertOrtAttribut")]
        private static extern int _storeOrtAttribut(string ort, string attributeName, string attributeData);

        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertOrtAttribute")]
        private static extern int _storeOrtAttribut(string ort, string attributeName, int index, string attributeData);

        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getOrtAttribut")]
        private static extern int _readOrtAttribut(string ort, string attributeName, [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string attributeData);

        /// <summary>
        /// The Connect functions link a base entry to its synonym. CreateSynonymFor methods call
        /// them last, and their return code becomes the method result.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "ConnectSchlagwortSchlagwort")]
        private static extern int _connectKeywords(string baseKeyword, string synonymKeyword);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "ConnectKategorieKategorie")]
        private static extern int _connectCategories(string baseCategory, string synonymCategory);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "ConnectOrtOrt")]
        private static extern int _connectLocations(string baseLocationName, string synonymLocationName);

        /// <summary>
        /// The insert functions also run before every attribute or coordinate write. A non-zero
        /// result is then logged as a failure to create or access the entry.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertWort")]
        private static extern int _insertKeyword(string keyword);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertOrt")]
        private static extern int _insertLocation(string locationName);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertKategorie")]
        private static extern int _insertCategory(string category);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "insertPerson")]
        private static extern int _insertPerson(string preName, string lastName);

        /// <summary>
        /// The silent delete functions take the name exactly as passed, untrimmed. DeletePerson
        /// builds the combined "first,last" name before calling its function.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "delSchlagwortSilent")]
        private static extern int _deleteKeyword(string keyword);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "delOrtSilent")]
        private static extern int _deleteLocation(string locationName);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "delKategorieSilent")]
        private static extern int _deleteCategory(string category);
        /// <summary>
        /// Receives the combined "first,last" person name built by DeletePerson.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "delPersonSilent")]
        private static extern int _deletePersonb(string locationName);

        /// <summary>
        /// Each tree function returns the children of the node named by prefix as one '~'-separated
        /// string. The Expand methods call it again for every child.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getKategoriebaum")]
        private static extern int _getCategoryTree(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string values, string prefix);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getOrtbaum")]
        private static extern int _getLocationTree(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string values, string prefix);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getWortbaum")]
        private static extern int _getKeywordTree(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string values, string prefix);

        /// <summary>
        /// The list functions return '~'-separated strings. ListFunktion picks one by entity and
        /// level, and every caller passes an empty prefix.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getTopWortList")]
        private static extern int _getToplevelKeywords(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string values, string prefix);

        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getWortList")]
        private static extern int _getKeywords(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string values, string prefix);

        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getTopOrtList")]
        private static extern int _getToplevelLocationNames(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string values, string prefix);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getOrtList")]
        private static extern int _getLocationNames(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string values, string prefix);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getKategorienList")]
        private static extern int _getToplevelCategories(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string values, string prefix);
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getKategorienListFlat")]
        private static extern int _getCategories(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string values, string prefix);
        /// <summary>
        /// Persons have no top-level variant. ListFunktion returns this function for persons
        /// whatever topLevelOnly is.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "getPersonList")]
        private static extern int _getPersons(
            [MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef = typeof(AnsiBStrMarshaler))] ref string values, string prefix);
        #endregion

        #region functions for query
        /// <summary>
        /// Runs an arbitrary select and writes its text report to resultFile. The count output
        /// receives the number of rows, which ParseFamilyReport checks against the footer and the
        /// framed rows.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "miveniaQueryArbitrary")]
        private static extern int ReadFamilyReport(string sql, string resultFile, ref int count);

        /// <summary>
        /// Runs a single statement through the DLL. Query wraps it, and ClearFamilyDatabase sends
        /// its DELETE and UPDATE statements through Query.
        /// </summary>
        [DllImport(MiveniaCoreDllName, SetLastError = true, EntryPoint = "miveniaQuery")]
        private static extern int _miveniaQuery(string statement, ref long nCountFound);

        /// <summary>
        /// Takes a whole picdb command line built by SaveFamilyImage and returns the new image id
        /// plus a group value. Only the id is used, and it must be positive.
        /// </summary>
        [DllImport("picdb.dll", EntryPoint = "picdbi", CharSet = CharSet.Ansi)]
        private static extern int InsertFamilyImage(string command, ref int id, ref int group);
        #endregion

        #region constructor
        /// <summary>
        /// Runs once before Core is first used. Not finding the DLL is caught and logged, so the
        /// members that do not call into the DLL stay usable with IsMiveniaIntegrated set to false.
        /// </summary>
        static Core()
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                try
                {
                    // The DLL is loaded by full path before the first DllImport call. Windows then
                    // uses the module that is already loaded for the later "picdb.dll" imports. If
                    // MiveniaCorePath cannot find the file, it throws, and the catch marks the
                    // integration as unavailable.
                    _loadLibraryEx(MiveniaCorePath, IntPtr.Zero, 8);
                    IsMiveniaIntegrated = true;
                }
                catch (Exception exc)
                {
                    // Without a registry install entry, a missing DLL is normal and only logged as
                    // info. With an install entry, it is logged as a warning.
                    if (string.IsNullOrEmpty(RegistryAccessor.HKLMReadString(MiveniaRegistryKey, RegKeyProgrammverzeichnis)))
                    {
                        Logger.InfoFormat("Zur Anbindung an die Datenbank fehlt eine DLL: " + exc.Message);
                    }
                    else
                    {
                        Logger.WarnFormat("mivenia core: " + exc.Message);
                    }
                    IsMiveniaIntegrated = false;
                }
                // The flag starts false whatever the load result. Only ConnectToDatabase sets it
                // to true.
                _isConnected = false;
            }
        }
        #endregion constructor

        #region basic query methods

        /// <summary>
        /// Called before any new results are fetched
        /// because C Code fails under some conditions
        /// and does not free memory by itself.
        /// </summary>
        /// <returns></returns>
        private static bool QueryResultsEntfernen()
        {
            using (LogManager.GetTracer(Logger))
            {
                bool result = false;
                try
                {
                    // A return of 0 means the old marks were removed. Any exception from the
                    // native call, for example when the DLL is missing, is logged and turns into
                    // false.
                    result = (clearTempMarks() == 0);
                }
                catch (Exception e)
                {
                    Logger.Warn("Fehler bei QueryResultsEntfernen: " + e.Message);
                }
                return result;
            }
        }
        /// <summary>
        /// Fetches one result of the last query into the working directory and registers it in
        /// ImageStore. It then returns the file path and the matching thumbnail path; false means
        /// the list has ended or a database error occurred.
        /// </summary>
        public static bool RetrieveQueryResult(uint call, ref string imageFile, ref string thumbnailFile)
        {
            uint end = 0;
            uint rows = 0;
            string filename = string.Empty;
            // call is the zero-based result index. A non-zero return is a database error; end == 1
            // only means the list is exhausted.
            if (_retrieveQueryResult(call, ref end, ref rows, ref filename) == 0)
            {
                if (end == 0)
                {
                    // Bei 1 ist Schluß, die Datei enthält dann den neuen Status der Query
                    
                    ImageStore.RegisterFile(filename);
                    imageFile = filename;
                    thumbnailFile = ImageStore.GetThumbnailPath(filename);
                    return true;
                }
                // A non-zero end value means there are no more results. The ref paths keep the
                // values they had on entry.
                return false;
            }
            Logger.ErrorFormat("Problem beim Datenbankzugriff call:{0}, endIndicator:{1}, numberRows:{2}, fileName:{3}", call, end, rows, filename);
            return false;
        }

        /// <summary>
        /// Looks up a registered image. ImageStore copies it out of the database again if the
        /// cached file has disappeared.
        /// </summary>
        public static string GetImagePath(uint id)
        {
            return ImageStore.GetImagePathForId(id);
        }
        /// <summary>
        /// Accepts a name such as "tx42.jpg" or "x42.jpg", extracts id 42 and resolves the image
        /// path for it. A name that does not parse gives an empty string instead of null.
        /// </summary>
        public static string GetImagePath(string fileNameThumb)
        {
            uint id;
            if (!ImageStore.ConvertFileNameToId(fileNameThumb, out id))
            {
                return string.Empty;
            }

            return GetImagePath(id);
        }

        public static bool GetMiveniaVersion(out int major, out int minor)
        {
            // Both outputs stay 0 unless parsing gets as far as TryParse. Every path that fails
            // returns false.
            major = 0;
            minor = 0;
            var version = string.Empty;
            try
            {
                if (_getVersion(ref version) == 0)
                {
                    string versionNumber;
                    if (version.StartsWith("Version "))
                    {
                        // "Version " is 8 characters. Substring(9, 5) skips one more character and
                        // takes five, then Trim. A string that is too short throws and is caught
                        // below.
                        versionNumber = version.Substring(9, 5).Trim();
                    }
                    else
                    {
                        // Any other prefix falls back to "3.200". That later fails the 8.700 check
                        // in ConnectToDatabase.
                        versionNumber = version.StartsWith("Demoversion ") ? version.Substring(13, 5).Trim() : "3.200";
                    }
                    // A version text without a dot returns false. If the first part parses but the
                    // second does not, major keeps the parsed value while the method still returns
                    // false.
                    if (versionNumber.Contains("."))
                    {
                        var versionParts = versionNumber.Split('.');
                        // Only the first two dot-separated parts are parsed. "8.700" gives major
                        // 8, minor 700.
                        if (int.TryParse(versionParts[0], out major) && int.TryParse(versionParts[1], out minor))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error("Fehler: " + e.Message);
            }
            return false;
        }

        /// <summary>
        /// Keeps three maps filled by RegisterFile from result file names: file name to id, id to
        /// image path, and id to thumbnail path. Nothing in this class removes entries, so
        /// registering the same id again overwrites its paths.
        /// </summary>
        private static class ImageStore
        {
            #region private members

            private static readonly Dictionary<uint, string> MapIdFilePath = new Dictionary<uint, string>();
            private static readonly Dictionary<string, uint> MapFilenameId = new Dictionary<string, uint>();
            private static readonly Dictionary<uint, string> MapIdThumbnailPath = new Dictionary<uint, string>();
            #endregion private members
            public static bool ConvertFileNameToId(string fileName, out uint result)
            {
                // Even after the assertion, the method handles an empty name itself and returns
                // false with result 0.
                Assert.AssertNotNullOrEmpty(fileName, "fileName");
                result = 0;
                if (string.IsNullOrEmpty(fileName))
                {
                    return false;
                }

                var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                Assert.AssertNotNullOrEmpty(fileNameWithoutExtension, "fileNameWithoutExtension");
                if (string.IsNullOrEmpty(fileNameWithoutExtension))
                {
                    return false;
                }

                // Lower-casing lets "X42.JPG" and "TX42.jpg" parse like their lower-case forms. An
                // "x" alone leaves an empty tail that TryParse rejects.
                fileNameWithoutExtension = fileNameWithoutExtension.ToLower();
                // "x42.jpg" gives 42 and "tx42.jpg" gives 42. Anything else, or a non-numeric
                // tail, returns false with result 0.
                if (fileNameWithoutExtension[0] == 'x')
                {
                    return uint.TryParse(fileNameWithoutExtension.Substring(1), out result);
                }
                if (!fileNameWithoutExtension.StartsWith("tx"))
                {
                    return false;
                }
                return uint.TryParse(fileNameWithoutExtension.Substring(2), out result);
            }

            /// <summary>
            /// Only names accepted by ConvertFileNameToId are registered. Any other name returns
            /// silently and leaves the maps unchanged.
            /// </summary>
            public static void RegisterFile(string imageFileName)
            {
                var fileName = Path.GetFileName(imageFileName);
                Assert.AssertNotNull(fileName, "fileName");

                if (string.IsNullOrEmpty(fileName))
                {
                    return;
                }

                // Names are lower-cased so lookups do not depend on case.
                fileName = fileName.ToLower();

                uint id;
                if (!ConvertFileNameToId(fileName, out id))
                {
                    return;
                }

                MapFilenameId[fileName] = id;
                // The stored path always points into the working directory, not the folder of
                // imageFileName. When the working directory is "", Path.Combine returns the bare
                // file name.
                MapIdFilePath[id] = Path.Combine(MiveniaCacheDirectory, fileName);
                var fileNameWithoutExtension = Path.GetFileNameWithoutExtension(fileName);
                Assert.AssertNotNull(fileNameWithoutExtension, "filenameWithoutExtension");
                // The thumbnail name is "t" plus the name without extension. "x42.jpg" maps to
                // "tx42" in the working directory.
                MapIdThumbnailPath[id] = Path.Combine(MiveniaCacheDirectory, "t" + fileNameWithoutExtension);
            }
            /// <summary>
            /// Returns the registered thumbnail path only while the file still exists on disk.
            /// Unlike images, a missing thumbnail is not fetched again.
            /// </summary>
            private static string GetThumbnailPath(uint idImage)
            {
                if (MapIdThumbnailPath.ContainsKey(idImage))
                {
                    var thumbnailPath = MapIdThumbnailPath[idImage];
                    // The files live in the working directory, so a path registered earlier can
                    // disappear later. This case returns null.
                    if (File.Exists(thumbnailPath))
                    {
                        return MapIdThumbnailPath[idImage];
                    }
                    Logger.ErrorFormat("Thumbnail {0} existiert nicht mehr, vermutlich wurde mivenia Classic geschlossen und damit das Arbeitsverzeichnis geleert.", thumbnailPath);
                    return null;
                }
                Logger.ErrorFormat("Kein Thumbnail zur ID {0} vorhanden.", idImage);
                return null;
            }
            /// <summary>
            /// The id is parsed from the name first. A name that does not parse logs the error with
            /// id 0, the default set by ConvertFileNameToId.
            /// </summary>
            public static string GetThumbnailPath(string fileName)
            {
                uint id;
                if (ConvertFileNameToId(fileName, out id))
                {
                    return GetThumbnailPath(id);
                }
                Logger.ErrorFormat("Fehler beim Zugriff auf Thumbnail zu Objekt mit ID:{0}", id);
                return null;
            }

            /// <summary>
            /// Unlike thumbnails, a missing image is recreated by copying it out of the database to
            /// the same registered path. Only a failed copy returns null.
            /// </summary>
            public static string GetImagePathForId(uint id)
            {
                if (MapIdFilePath.TryGetValue(id, out var imagePath))
                {
                    if (File.Exists(imagePath))
                    {
                        return imagePath;
                    }
                    // If the file is gone, it is copied out of the database again to the
                    // registered path.
                    if (_retrieveImage(imagePath, 0) == 0)
                    {
                        return imagePath;
                    }
                    Logger.ErrorFormat("Fehler beim Kopieren von Image FileName:{0}, OID:{1}", imagePath, id);
                    return null;
                }
                Logger.ErrorFormat("Fehler beim Zugriff auf Image zu Objekt mit ID:{0}", id);
                return null;
            }
        }
        #endregion basic query methods

        #region control functions from configuration

        /// <summary>
        /// if set to a exist (directory existst) the picdb.dll will be loaded from this directory.
        /// </summary>
        public static string MiveniaDLLPath
        {
            get { return _userDefinedProgrammDllPath; }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    // The value is stored before the reload, so MiveniaCorePath checks the new
                    // folder first. An invalid folder logs a warning and the search falls back to
                    // the other locations.
                    _userDefinedProgrammDllPath = value;
                    // Setting a path reloads right away. If no location yields the DLL,
                    // MiveniaCorePath throws out of this setter.
                    _loadLibraryEx(MiveniaCorePath, IntPtr.Zero, 8);
                }
            }
        }

        /// <summary>
        /// Returns the path of picdb.dll
        /// It checks first, if the location of the current executable is ok.
        /// If it is not this method reads the configuration file for an entry named 'pixafepath' and look for the dll. If this is not correct take a look into the registry entry of HK_LOCAL_MACHINE/SOFTWARE/mivenia/Programmverzeichnis for the dll.
        /// </summary>
        private static string MiveniaCorePath
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    string path;
                    // Search order: user folder, then the assembly folder and its parent, then the
                    // config path and its parent, then the registry. The first hit wins.
                    if (!GetMiveniaCoreDllFromUserDefinedFolder(out path) &&
                        !GetMiveniaCoreDllFromAssemblyFolder(out path) &&
                        !GetMiveniaCoreDllFromConfigFile(out path) &&
                        !GetMiveniaCoreDllFromRegistry(out path))
                    {
                        throw new Exception(@"Die dll picdb.dll konnte nicht geladen werden. Sie muss entweder im selben Verzeichnis oder ein höher wie dallaNor.exe liegen oder - Eintrag 'pixafepath' in Konfigdatei dallaNor.exe.config mit Pfad der Datei enthält- oder es muss der Eintrag in der Registry HK_LOCAL_MACHINE 'SOFTWARE\mivenia Programmverzeichnisdefiniert sein!");
                    }
                    // The path returned is that of the first location that holds picdb.dll.
                    return path;
                }
            }
        }

        /// <summary>
        /// Returns the path to the temporary directory configured for mivenia
        /// Because the picdb.dll does not offer a direct way to access this path
        /// the registry of the user is accessed by this method.
        /// </summary>
        private static string MiveniaCacheDirectory
        {
            get 
            {
                // The path is cached once found. A missing or invalid directory is stored as "",
                // so the registry is read again on the next access.
                if (string.IsNullOrEmpty(_miveniaWorkingCachePath))
                {
                    _miveniaWorkingCachePath = RegistryAccessor.HKCUReadString(PicdbRegistryKey, RegKeyMiveniaWorkingCachDirectory);
                    if (string.IsNullOrEmpty(_miveniaWorkingCachePath) || !Directory.Exists(_miveniaWorkingCachePath))
                    {
                        _miveniaWorkingCachePath = "";
                        Logger.Info("mivenia Cache Path does not exist: " + _miveniaWorkingCachePath);
                    }
                } 
                // Callers receive "" when no directory is known. RetrieveFamilyImage throws in
                // that case, while the Path.Combine calls elsewhere then produce bare file names.
                return _miveniaWorkingCachePath;
            }
        }

        private static string MiveniaQueryPath
        {
            get
            {
                // As with the cache directory, an empty result is read again on every access, and
                // "not installed" is logged each time.
                if (string.IsNullOrEmpty(_miveniaQueryPath))
                {
                    // The query tool path is built from the same HKLM install folder that the last
                    // DLL fallback uses.
                    var programmVerzeichnis = RegistryAccessor.HKLMReadString(MiveniaRegistryKey, RegKeyProgrammverzeichnis);
                    if (!string.IsNullOrEmpty(programmVerzeichnis))
                    {
                        _miveniaQueryPath = Path.Combine(programmVerzeichnis, QueryFolder);
                        _miveniaQueryPath = Path.Combine(_miveniaQueryPath, QueryProgrammName);
                        // Only an existing executable is cached. Otherwise the field is reset, so
                        // the next access reads the registry again.
                        if (!File.Exists(_miveniaQueryPath))
                        {
                            _miveniaQueryPath = "";
                            Logger.Info("mivenia Query Path found: " + _miveniaQueryPath);
                        }
                    }

                    if (string.IsNullOrEmpty(_miveniaQueryPath))
                    {
                        Logger.Warn("mivenia Query is not installed");
                    }
                }
                return _miveniaQueryPath;
            }
        }
        private static string QueryDocuments
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Results go to a miveniaQueryResults folder under the user's Personal folder,
                    // which is created when missing.
                    var queryDocuments = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "miveniaQueryResults");
                    if (!Directory.Exists(queryDocuments))
                    {
                        Directory.CreateDirectory(queryDocuments);                        
                    }
                    return queryDocuments;
                }
            }
        }
        private static string MiveniaQueryResultsfilename
        {
            get
            {
                // Once computed, this path is never empty, so QueryDocuments and the folder check
                // run only on the first access.
                if (string.IsNullOrEmpty(_miveniaQueryResultsfilename))
                {
                    // The file name is fixed, so each report overwrites the previous result file.
                    _miveniaQueryResultsfilename = Path.Combine(QueryDocuments, "queryResult.txt");
                }
                return _miveniaQueryResultsfilename;
            }
        }

        /// <summary>
        /// Read the MiveniaCoreDllName from the registry
        /// </summary>
        /// <param name="miveniaPath"></param>
        /// <returns></returns>
        private static bool GetMiveniaCoreDllFromRegistry(out string miveniaPath)
        {
            using (LogManager.GetTracer(Logger))
            {
                miveniaPath = "";
                // The key is opened read-only. A missing key gives null and leads to the final
                // false after the info log.
                using (var registryKey = Registry.LocalMachine.OpenSubKey(MiveniaRegistryKey, false))
                {
                    if (registryKey != null)
                    {
                        // A value that is not a string becomes null through "as", and is treated
                        // like a missing value.
                        var directory = registryKey.GetValue(RegKeyProgrammverzeichnis) as string;
                        if (string.IsNullOrEmpty(directory))
                        {
                            Logger.Info("No definition for Programmverzeichnis found in Registry.");
                            return false;
                        }

                        var dllFilePath = Path.Combine(directory, MiveniaCoreDllName);
                        if (File.Exists(dllFilePath))
                        {
                            Logger.Info("Registry setting is used for picdb.dll: " + dllFilePath);
                            miveniaPath = dllFilePath;
                            return true;
                        }
                        Logger.Info("Registry setting for picdb.dll - file does not exist: " + dllFilePath);
                        return false;
                    }
                    Logger.Info(@"No definition for SOFTWARE\mivenia found in Registry.");
                }
                return false;
            }
        }
        /// <summary>
        /// Read the MiveniaCoreDllName from the app.config file
        /// </summary>
        /// <param name="miveniaPath"></param>
        /// <returns></returns>
        private static bool GetMiveniaCoreDllFromConfigFile(out string miveniaPath)
        {
            using (LogManager.GetTracer(Logger))
            {
                miveniaPath = "";
                // ConfigurationManager reads the entry from the running application's config file.
                // A missing entry gives null and ends the step with false.
                var pathFromConfig = System.Configuration.ConfigurationManager.AppSettings[MiveniaPathConfigFile];
                if (string.IsNullOrEmpty(pathFromConfig))
                {
                    Logger.Info("No mivenia path was defined in config file");
                    return false;
                }

                if (Directory.Exists(pathFromConfig))
                {
                    var dllFilePath = Path.Combine(pathFromConfig, MiveniaCoreDllName);
                    if (File.Exists(dllFilePath))
                    {
                        Logger.Info("Config file directory is used for picdb.dll: " + dllFilePath);
                        miveniaPath = dllFilePath;
                        return true;
                    }
                    Logger.Info("picdb.dll not found in directory defined in config file: " + pathFromConfig);
                    // GetParent returns null for a drive root, and ToString would then throw.
                    var parentOfConfigDirectory = Directory.GetParent(pathFromConfig).ToString();
                    if (Directory.Exists(parentOfConfigDirectory))
                    {
                        dllFilePath = Path.Combine(parentOfConfigDirectory, MiveniaCoreDllName);
                        if (File.Exists(dllFilePath))
                        {
                            Logger.Info("Config file parent directory is used for picdb.dll: " + dllFilePath);
                            miveniaPath = dllFilePath;
                            return true;
                        }
                        Logger.Info("picdb.dll not found in directory defined in config file: " + parentOfConfigDirectory);
                        return false;
                    }

                    Logger.Info("Parent directory defined in config file does not exist: " + parentOfConfigDirectory);
                    return false;
                }

                Logger.Info("Directory defined in config file does not exist: " + pathFromConfig);
                return false;
            }
        }

        /// <summary>
        /// Read the MiveniaCoreDllName from the current assemblies location
        /// </summary>
        /// <returns></returns>
        private static bool GetMiveniaCoreDllFromAssemblyFolder(out string miveniaPath)
        {
            using (LogManager.GetTracer(Logger))
            {
                miveniaPath = "";
                // The folder of the assembly that contains Core is checked first, then its parent.
                // A DLL placed one level above that folder is therefore also found.
                var currentAssemblyDirectory = Directory.GetParent(Assembly.GetExecutingAssembly().Location).ToString();

                if (Directory.Exists(currentAssemblyDirectory))
                {
                    var dllFilePath = Path.Combine(currentAssemblyDirectory, MiveniaCoreDllName);
                    if (File.Exists(dllFilePath))
                    {
                        Logger.Info("Current assemblypath is used for picdb.dll: " + dllFilePath);
                        miveniaPath = dllFilePath;
                        return true;
                    }
                    var parentOfCurrentAssemblyDirectory = Directory.GetParent(currentAssemblyDirectory).ToString();
                    if (Directory.Exists(parentOfCurrentAssemblyDirectory))
                    {
                        dllFilePath = Path.Combine(parentOfCurrentAssemblyDirectory, MiveniaCoreDllName);
                        if (File.Exists(dllFilePath))
                        {
                            Logger.Info("Current assemblypath parent is used for picdb.dll: " + dllFilePath);
                            miveniaPath = dllFilePath;
                            return true;
                        }
                    }
                    Logger.Info("Current assembl directory or parent is not used for picdb.dll: " + currentAssemblyDirectory);
                    return false;
                }

                Logger.Error("Unable to access directory of current executable: " + currentAssemblyDirectory);
                return false;
            }
        }

        /// <summary>
        /// Read the MiveniaCoreDllName from the user defined folder
        /// </summary>
        /// <returns></returns>
        private static bool GetMiveniaCoreDllFromUserDefinedFolder(out string miveniaPath)
        {
            using (LogManager.GetTracer(Logger))
            {
                miveniaPath = "";
                if (string.IsNullOrEmpty(_userDefinedProgrammDllPath))
                {
                    Logger.Info("No user defined path for picdb.dll used.");
                    return false;
                }

                if (Directory.Exists(_userDefinedProgrammDllPath))
                {
                    var dllFilePath = Path.Combine(_userDefinedProgrammDllPath, MiveniaCoreDllName);
                    if (File.Exists(dllFilePath))
                    {
                        Logger.Info("User defined path for picdb.dll used: " + dllFilePath);
                        miveniaPath = dllFilePath;
                        return true;
                    }
                    // A folder that is set but wrong is logged as a warning, unlike the info
                    // entries of the other search steps, and the search moves on.
                    Logger.Warn("User defined path for picdb.dll does not contain dll file: " + dllFilePath);
                }
                else
                {
                    Logger.Warn("User defined directory for picdb.dll does not exist: " + _userDefinedProgrammDllPath);
                }
                return false;
            }
        }
        #endregion

        #region DatabaseHandling
        /// <summary>
        /// Signature shared by every list function, so ListFunktion can return any of them and
        /// GetItems and FillTree can call them the same way.
        /// </summary>
        private delegate int ListfunktionsDelegate(
            [MarshalAs(UnmanagedType.AnsiBStr)] ref string result, string prefix);
        private delegate int RenamefunktionsDelegate(string oldValue, string newValue);
        /// <summary>
        /// Chooses which DLL functions ListFunktion and RenameFunktion return. Persons have no tree
        /// functions, so FillTree rejects that value.
        /// </summary>
        private enum DescriptionEntity { Keywords, LocationNames, Categories, Persons }

        /// <summary>
        /// Maps an entity and a level to one list function. An unknown value is logged and gives
        /// null, which GetItems and FillTree both check.
        /// </summary>
        private static ListfunktionsDelegate ListFunktion(DescriptionEntity domain, bool topLevelOnly)
        {
            ListfunktionsDelegate myList = null;
            switch (domain)
            {
                case DescriptionEntity.Keywords:
                    if (topLevelOnly)
                    {
                        myList = _getToplevelKeywords;
                    }
                    else
                    {
                        myList = _getKeywords;
                    }
                    break;
                case DescriptionEntity.LocationNames:
                    if (topLevelOnly)
                    {
                        myList = _getToplevelLocationNames;
                    }
                    else
                    {
                        myList = _getLocationNames;
                    }
                    break;
                case DescriptionEntity.Categories:
                    if (topLevelOnly)
                    {
                        myList = _getToplevelCategories;
                    }
                    else
                    {
                        myList = _getCategories;
                    }
                    break;
                case DescriptionEntity.Persons:
                    myList = _getPersons;
                    break;
                default:
                    Logger.Error("Unknown DB Access function: " + domain);
                    break;
            }
            return myList;
        }

        /// <summary>
        /// Maps each entity to its rename function. Every value of DescriptionEntity has a case.
        /// </summary>
        private static RenamefunktionsDelegate RenameFunktion(DescriptionEntity domain)
        {
            RenamefunktionsDelegate myRename = null;
            switch (domain)
            {
                case DescriptionEntity.Keywords:
                    myRename = _renameKeyword;
                    break;
                case DescriptionEntity.LocationNames:
                    myRename = _renameLocation;
                    break;
                case DescriptionEntity.Categories:
                    myRename = _renameCategory;
                    break;
                case DescriptionEntity.Persons:
                    myRename = _renamePerson;
                    break;
                default:
                    Logger.Error("Unknown DB Access function: " + domain);
                    break;
            }
            return myRename;
        }

        /// <summary>
        /// True only when the chosen DLL rename function returns 0. The caller prepares the names;
        /// nothing is trimmed here.
        /// </summary>
        private static bool Rename(DescriptionEntity function, string oldValue, string newValue)
        {
            var del = RenameFunktion(function);

            return (del(oldValue, newValue) == 0);
        }
        /// <summary>
        /// Calls the list function once with an empty prefix while the length limit is lifted, then
        /// splits the result on '~'. For persons, each name goes through SwapPersonName, and an
        /// unknown domain gives an empty list.
        /// </summary>
        private static IEnumerable<string> GetItems(DescriptionEntity domain, bool topLevelOnly)
        {
            var resultItems = new List<string>();
            var list = ListFunktion(domain, topLevelOnly);
            if (list != null)
            {
                string wortList = "";
                // Prevent returning an empty list because of too many results
                using (new MaxListCountIgnorer())
                {
                    list.Invoke(ref wortList, "");
                }
                // Lists come back as one '~'-separated string, and empty entries are skipped.
                foreach (string wort in wortList.Split('~'))
                {
                    if (!string.IsNullOrEmpty(wort))
                    {
                        // Person names are only reordered when SortNamesByLastName is set.
                        resultItems.Add(domain == DescriptionEntity.Persons ? SwapPersonName(wort) : wort);
                    }
                }
            }
            return resultItems;
        }

        private static string SwapPersonName(string personName)
        {
            // SortNamesByLastName is a DLL call, so the setting is read once for every person name
            // in the list.
            string myPersonName = personName;
            // "Müller,Anna" becomes "Anna,Müller". Parts after a second comma are dropped.
            if (SortNamesByLastName)
            {
                if (personName.Contains(","))
                {
                    string[] myNamen = personName.Split(',');
                    myPersonName = myNamen[1] + "," + myNamen[0];
                }
            }
            return myPersonName;
        }
        /// <summary>
        /// Each count enumerates the full list, so every access makes a new DLL call.
        /// </summary>
        public static int CountAllCategories
        {
            get
            {
                int count = 0;
                foreach (string category in AllCategories)
                {
                    count++;
                }
                return count;
            }
        }
        /// <summary>
        /// Like the other count properties, each read runs the list call and splits its result
        /// again. Repeated reads are repeated DLL calls.
        /// </summary>
        public static int CountToplevelCategories
        {
            get
            {
                int count = 0;
                foreach (string category in TopLevelCategories)
                {
                    count++;
                }
                return count;
            }
        }
        /// <summary>
        /// Counting persons goes through AllPersons, so SwapPersonName and its setting lookup run
        /// for every name even though only the count is used.
        /// </summary>
        public static int CountAllPersons
        {
            get
            {
                int count = 0;
                foreach (string person in AllPersons)
                {
                    count++;
                }
                return count;
            }
        }
        public static int CountAllLocationNames
        {
            get
            {
                int count = 0;
                foreach (string locationName in AllLocationNames)
                {
                    count++;
                }
                return count;
            }
        }
        public static int CountToplevelLocationNames
        {
            get
            {
                int count = 0;
                foreach (string locationName in ToplevelLocationNames)
                {
                    count++;
                }
                return count;
            }
        }
        public static int CountAllKeywords
        {
            get
            {
                int count = 0;
                foreach (string keyword in AllKeywords)
                {
                    count++;
                }
                return count;
            }
        }
        public static int CountToplevelKeywords
        {
            get
            {
                int count = 0;
                foreach (string keyword in ToplevelKeywords)
                {
                    count++;
                }
                return count;
            }
        }

        public static IEnumerable<string> AllCategories
        {
            get
            {
                // These properties are iterators, so the DLL call runs on the first enumeration,
                // not on property access.
                var itemList = GetItems(DescriptionEntity.Categories, false);
                foreach (string item in itemList)
                {
                    yield return item;
                }
            }
        }
        public static IEnumerable<string> AllKeywords
        {
            get
            {
                var itemList = GetItems(DescriptionEntity.Keywords, false);
                foreach (string item in itemList)
                {
                    yield return item;
                }
            }
        }
        public static IEnumerable<string> AllLocationNames
        {
            get
            {
                var itemList = GetItems(DescriptionEntity.LocationNames, false);
                foreach (string item in itemList)
                {
                    yield return item;
                }
            }
        }
        public static IEnumerable<string> AllPersons
        {
            get
            {
                var itemList = GetItems(DescriptionEntity.Persons, false);
                foreach (string item in itemList)
                {
                    yield return item;
                }
            }
        }
        /// <summary>
        /// Top-level lists call the separate top-level DLL functions: getKategorienList here,
        /// against the flat getKategorienListFlat used by AllCategories.
        /// </summary>
        public static IEnumerable<string> TopLevelCategories
        {
            get
            {
                var itemList = GetItems(DescriptionEntity.Categories, true);
                foreach (string item in itemList)
                {
                    yield return item;
                }
            }
        }
        public static IEnumerable<string> ToplevelKeywords
        {
            get
            {
                var itemList = GetItems(DescriptionEntity.Keywords, true);
                foreach (string item in itemList)
                {
                    yield return item;
                }
            }
        }
        public static IEnumerable<string> ToplevelLocationNames
        {
            get
            {
                var itemList = GetItems(DescriptionEntity.LocationNames, true);
                foreach (string item in itemList)
                {
                    yield return item;
                }
            }
        }
        /// <summary>
        /// Both names are trimmed, so " Baum " and "Baum" count as the same keyword. A failed
        /// insert of the keyword returns false before any parent is touched.
        /// </summary>
        public static bool InsertKeywordIntoTree(string keyword, string parentWord)
        {
            using (LogManager.GetTracer(Logger))
            {
                var wort = keyword.Trim();
                var parentUnder = parentWord.Trim();

                if (_insertKeyword(wort) != 0)
                {
                    return false;
                }
                // The root name, in any letter case, means top level: the keyword is inserted and
                // not positioned.
                if (!parentUnder.Equals(TreeRootSchlagworte, StringComparison.InvariantCultureIgnoreCase))
                {
                    // The parent is inserted before positioning, and the result is ignored because
                    // the parent may already exist.
                    _insertKeyword(parentUnder);
                    if (_positionKeywordInTree(wort, parentUnder) != 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Example: keyword "Auto" with synonym "PKW" inserts both words and the "Synonyme" node,
        /// places "PKW" under "Synonyme", and links it to "Auto". Only the link result decides the
        /// return value.
        /// </summary>
        public static bool CreateSynonymForKeyword(string keyword, string synonym)
        {
            using (LogManager.GetTracer(Logger))
            {
                var wort = keyword.Trim();
                var synonyme = synonym.Trim();
                _insertKeyword(wort);
                _insertKeyword(synonyme);
                // Synonyms are placed under a shared "Synonyme" node. Return codes of the inserts
                // are ignored; only the final link counts.
                _insertKeyword(TreeIdentifierForSynonyms);
                _positionKeywordInTree(synonyme, TreeIdentifierForSynonyms);
                return (_connectKeywords(wort, synonyme) == 0);
            }
        }
        /// <summary>
        /// Follows the same steps as InsertKeywordIntoTree, using the category functions and
        /// "Kategorien" as the top-level name.
        /// </summary>
        public static bool InsertCategoryIntoTree(string category, string parentCategory)
        {
            using (LogManager.GetTracer(Logger))
            {
                var category0 = category.Trim();
                var parentCategory0 = parentCategory.Trim();
                if (_insertCategory(category0) != 0)
                {
                    return false;
                }
                if (!parentCategory0.Equals(TreeRootKategorien, StringComparison.InvariantCultureIgnoreCase))
                {
                    _insertCategory(parentCategory0);
                    if (_positionCategoryInTree(category0, parentCategory0) != 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Follows the same steps as CreateSynonymForKeyword, using the category functions and the
        /// shared "Synonyme" node.
        /// </summary>
        public static bool CreateSynonymForCategory(string basis, string synonym)
        {
            using (LogManager.GetTracer(Logger))
            {
                var category = basis.Trim();
                var synonyme = synonym.Trim();
                _insertCategory(category);
                _insertCategory(synonyme);
                _insertCategory(TreeIdentifierForSynonyms);
                _positionCategoryInTree(synonyme, TreeIdentifierForSynonyms);
                return (_connectCategories(category, synonyme) == 0);
            }
        }
        /// <summary>
        /// Follows the same steps using the location functions, with "Orte" as the top-level name.
        /// ExportLocationToDatabase passes ":dallaNor" for locations without a parent; that differs
        /// from "Orte", so it is inserted and used as a parent node.
        /// </summary>
        public static bool InsertLocationIntoTree(string locationName, string parentLocationName)
        {
            using (LogManager.GetTracer(Logger))
            {
                var ort = locationName.Trim();
                var oberOrt = parentLocationName.Trim();
                if (_insertLocation(ort) != 0)
                {
                    return false;
                }
                if (!oberOrt.Equals(TreeRootOrte, StringComparison.InvariantCultureIgnoreCase))
                {
                    _insertLocation(oberOrt);
                    if (_positionLocationInTree(ort, oberOrt) != 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        /// <summary>
        /// Follows the same steps as CreateSynonymForKeyword, using the location functions.
        /// Location synonyms also end up under the "Synonyme" node.
        /// </summary>
        public static bool CreateSynonymForLocation(string basis, string synonym)
        {
            using (LogManager.GetTracer(Logger))
            {
                var ort = basis.Trim();
                var synonyme = synonym.Trim();

                _insertLocation(ort);
                _insertLocation(synonyme);
                _insertLocation(TreeIdentifierForSynonyms);
                _positionLocationInTree(synonyme, TreeIdentifierForSynonyms);
                return (_connectLocations(ort, synonyme) == 0);
            }
        }
        public static void DisconnectFromDatabase()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Nothing happens when there is no connection, so repeated calls raise no extra
                // event and do not roll back again.
                if (_isConnected)
                {
                    // Uncommitted changes are rolled back before logging off.
                    Rollback();
                    // Logging off is done by a login with the fixed values "xxx" and "yyy". A
                    // non-zero result is only logged, and the state is reset anyway.
                    if (_connectToDB("xxx", "yyy") != 0)
                    {
                        Logger.Error("Abmelden von der Datenbank gescheitert");
                    }
                    _connectedUser = _connectedUserPassword = string.Empty;
                    _isConnected = false;
                    OnDatabaseConnectionStateChanged(false);
                }
            }
        }
        /// <summary>
        /// Each read asks the DLL and nothing is cached, so after a new login the rights of the new
        /// user apply at once.
        /// </summary>
        public static bool CurrentUserMayChangeKategoriebaum
        {
            get
            {
                return _hasCurrentUserRight(RechtClassicKategoriebaum) == 0;
            }
        }
        public static bool CurrentUserMayChangeOrtbaum
        {
            get
            {
                return _hasCurrentUserRight(RechtClassicOrtbaum) == 0;
            }
        }
        public static bool CurrentUserMayChangeSchlagwortbaum
        {
            get
            {
                return _hasCurrentUserRight(RechtClassicSchlagwortbaum) == 0;
            }
        }
        public static bool ConnectToDatabase(string user, string password)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The same user and password on a live connection returns early, without a new
                // login or event.
                if (_isConnected && user == _connectedUser && password == _connectedUserPassword)
                {
                    return _isConnected;
                }
                // A new login attempt replaces the connection flag. A failed attempt leaves
                // _isConnected false but keeps the user and password stored by an earlier
                // successful login.
                _isConnected = (_connectToDB(user, password) == 0);

                if (!_isConnected)
                {
                    Logger.Warn(
                        "Es konnte keine Verbindung zur Datenbank aufgebaut werden, da für den Benutzer '" + user +
                        "' das falsche Passwort angegeben wurde oder der Benutzer falsch ist. ");
                }
                else
                {
                    // The credentials are stored before the version check, so they stay set even
                    // when the version is later rejected.
                    _connectedUser = user;
                    _connectedUserPassword = password;
                    int major;
                    int minor;
                    // If the version cannot be read, the connection stays open and counts as
                    // connected, but no state-change event is raised.
                    if (!GetMiveniaVersion(out major, out minor))
                    {
                        return _isConnected;
                    }
                    // This needs at least version 8.700. 8.650 is rejected, and 8.700 or 9.000 is
                    // accepted. minor is compared as an integer, so "8.70" reads as minor 70 and
                    // is rejected.
                    if (major > 8 || (major == 8 && minor >= 700))
                    {
                        OnDatabaseConnectionStateChanged(_isConnected);
                    }
                    else
                    {
                        // A connection to an older version is not closed here; it is only flagged
                        // as not connected.
                        _isConnected = false;
                        Logger.Error("Zur Nutung von mivenia ist die Classic Version ab 8.700 erforderlich");
                    }
                        

                }
                return _isConnected;
            }
        }

        /// <summary>
        /// Raised with true after a login with a supported version, and with false by
        /// DisconnectFromDatabase. A rejected version or an unreadable version string raises
        /// nothing.
        /// </summary>
        public static event DatabaseConnectionStateChanged DatabseConnectionChangedEvent;

        /// <summary>
        /// Calls the handlers on the caller's thread, with no handler doing nothing.
        /// </summary>
        private static void OnDatabaseConnectionStateChanged(bool bIsConnected)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (DatabseConnectionChangedEvent != null)
                {
                    DatabseConnectionChangedEvent(bIsConnected);
                }
            }
        }

        /// <summary>
        /// True when the DLL returns 0. The parameterless ClearFamilyDatabase overloads pass Commit
        /// and Rollback as the commit and rollback delegates.
        /// </summary>
        public static bool Commit()
        {
            using (LogManager.GetTracer(Logger))
            {
                return (_commitChanges() == 0);
            }
        }
        public static bool Rollback()
        {
            using (LogManager.GetTracer(Logger))
            {
                return (_rollbackChanges() == 0);
            }
        }
        /// <summary>
        /// These thin wrappers pass names as given, unlike the tree and person methods, which trim
        /// them first.
        /// </summary>
        public static bool InsertKeyword(string keyword)
        {
            using (LogManager.GetTracer(Logger))
            {
                return (_insertKeyword(keyword) == 0);
            }
        }

        public static bool InsertCategory(string category)
        {
            using (LogManager.GetTracer(Logger))
            {
                return (_insertCategory(category) == 0);
            }
        }
        public static bool InsertLocationName(string locationName)
        {
            using (LogManager.GetTracer(Logger))
            {
                return (_insertLocation(locationName) == 0);
            }
        }
        public static bool InsertPerson(string preName, string lastName)
        {
            using (LogManager.GetTracer(Logger))
            {
                return (_insertPerson(preName, lastName) == 0);
            }
        }
        public static bool RenameKeyword(string currentKeyword, string newKeyword)
        {
            using (LogManager.GetTracer(Logger))
            {
                return Rename(DescriptionEntity.Keywords, currentKeyword, newKeyword);
            }
        }
        public static bool RenameLocation(string currentLocationName, string newLocationName)
        {
            using (LogManager.GetTracer(Logger))
            {
                return Rename(DescriptionEntity.LocationNames, currentLocationName, newLocationName);
            }
        }
        public static bool RenameCategory(string currentCategory, string newCategory)
        {
            using (LogManager.GetTracer(Logger))
            {
                return Rename(DescriptionEntity.Categories, currentCategory, newCategory);
            }
        }
        /// <summary>
        /// Both names use the "first,last" form that PersonName also builds, so the rename matches
        /// the keys used by the attribute functions.
        /// </summary>
        public static bool RenamePerson(string currentPreName, string currentLastName, string newPreName, string newLastName)
        {
            using (LogManager.GetTracer(Logger))
            {
                var currentName = currentPreName.Trim() + "," + currentLastName.Trim();
                var newName = newPreName.Trim() + "," + newLastName.Trim();
                // "," plus trimmed parts must be at least 3 characters. "A," is rejected and "A,B"
                // is accepted.
                if (currentName.Length < 3)
                {
                    Logger.Error("Invalid old Person Name: " + currentName);
                    return false;
                }
                if (newName.Length < 3)
                {
                    Logger.Error("Invalid new Person Name: " + newName);
                    return false;
                }
                return Rename(DescriptionEntity.Persons, currentName, newName);
            }
        }
        public static bool DeleteKeyword(string keyword)
        {
            using (LogManager.GetTracer(Logger))
            {
                return (_deleteKeyword(keyword) == 0);
            }
        }
        public static bool DeleteCategory(string category)
        {
            using (LogManager.GetTracer(Logger))
            {
                return (_deleteCategory(category) == 0);
            }
        }
        public static bool DeleteLocation(string locationName)
        {
            using (LogManager.GetTracer(Logger))
            {
                return (_deleteLocation(locationName) == 0);
            }
        }
        /// <summary>
        /// The length check matches RenamePerson: two blank parts give "," with length 1 and are
        /// rejected before any DLL call.
        /// </summary>
        public static bool DeletePerson(string preName, string lastName)
        {
            using (LogManager.GetTracer(Logger))
            {
                var personName = (preName.Trim() + "," + lastName.Trim());
                if (personName.Length < 3)
                {
                    Logger.Error("Invalid Person Name: " + personName);
                    return false;
                }
                return (_deletePersonb(personName) == 0);
            }
        }

        /// <summary>
        /// Builds the "first,last" key used by the attribute read, write and clear functions.
        /// Example: "Anna " and " Müller" give "Anna,Müller".
        /// </summary>
        private static string PersonName(string preName, string lastName)
        {
            return preName.Trim() + "," + lastName.Trim();
        }

        /// <summary>
        /// Builds the default operations but replaces the image and location steps, so resolveImage
        /// reaches both person images and location images.
        /// </summary>
        public static bool ExportPersonToDatabase(IPerson person, Location address, List<IPerson> allPersons, Func<string, string> resolveImage = null)
        {
            return ExportPersonToDatabase(person, address, allPersons, new ExportOperations
            {
                Images = p => ExportPersonImages(p, resolveImage),
                Location = l => ExportLocationToDatabase(l, new List<Location>(), resolveImage)
            });
        }

        /// <summary>
        /// Bundles every write step of the person export as replaceable delegates. The internal
        /// overload calls the database only through these members.
        /// </summary>
        internal sealed class ExportOperations
        {
            /// <summary>
            /// The defaults call the DLL directly. Each member can be replaced to change a single
            /// step of the export.
            /// </summary>
            internal Action<string, string> ClearPerson = ClearFamilyDatabase;
            /// <summary>
            /// The export stops on any non-zero value from the int-returning members. Attribute and
            /// Attributes return nothing, so their failures only show in the log.
            /// </summary>
            internal Func<string, string, int> InsertPerson = _insertPerson;
            internal Func<string, string, int, string, string, int> UpdatePerson = _updatePerson;
            internal Action<string, string, string, object> Attribute = WritePersonAttribute;
            internal Action<string, string, string, IEnumerable<string>> Attributes = WritePersonAttributeArray;
            /// <summary>
            /// Handed to Update, which writes the relative and friend links through it.
            /// </summary>
            internal Update.InsertAction Relationship = _insertPersonBeziehung;
            internal Func<string, string, string, string, string, string, int> Event = _insertPersonEreignis;
            internal Func<string, string, string, string, int> Residence = _insertPersonWohnort;
            /// <summary>
            /// The default image and location steps pass no resolver, so image paths are used as
            /// stored.
            /// </summary>
            internal Func<IPerson, bool> Images = p => ExportPersonImages(p, null);
            internal Func<Location, bool> Location = l => ExportLocationToDatabase(l, new List<Location>(), null);
        }

        internal static bool ExportPersonToDatabase(IPerson person, Location address, List<IPerson> allPersons, ExportOperations operations)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The person's existing details, events, relationships and residences are cleared
                // first. The following writes rebuild them, and nothing old is merged.
                operations.ClearPerson(person.Rufname, person.Nachname);
                LogManager.RecordOperationCheckpoint("Person anlegen: " + person.Name);
                // The person row is created or found again after the clear; the clear keeps person
                // rows and only resets sex and dates.
                if (operations.InsertPerson(person.Rufname, person.Nachname) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Anlegen / Zugriff auf Person:{0}{1} ", person.Rufname, person.Nachname);
                    return false;
                }

                // Male maps to 1, Female to 2, and any other value to 0 (unknown), as the person import reads them.
                var sex = person.Geschlecht == Gender.Male ? 1 : (person.Geschlecht == Gender.Female ? 2 : 0);
                // Both dates go through DBDate and are passed to the update as strings.
                var geburtsDatum = DatabaseTypeConverter.DBDate(person.Birth.TechnicalDate());
                var sterbeDatum = DatabaseTypeConverter.DBDate(person.Death.TechnicalDate());

                LogManager.RecordOperationCheckpoint("Person aktualisieren: " + person.Name);
                if (operations.UpdatePerson(person.Rufname, person.Nachname, sex, geburtsDatum, sterbeDatum) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Update der Person:{0}{1} ", person.Rufname, person.Nachname);
                    return false;
                }

                // The attribute names written here become the keys that ReadFamilyDatabase groups
                // under each person's Attributes.
                operations.Attribute(person.Rufname, person.Nachname, "Firstname", person.Rufname);
                if (person.ListeVornamen.Count > 1)
                {
                    // Firstname is first written as one value and, with more than one first name,
                    // replaced by the indexed list.
                    operations.Attributes(person.Rufname, person.Nachname, "Firstname", person.ListeVornamen);
                }
                operations.Attribute(person.Rufname, person.Nachname, "Nickname", person.Spitzname);
                operations.Attribute(person.Rufname, person.Nachname, "Nameprefix", person.NamensVorsatz);
                operations.Attribute(person.Rufname, person.Nachname, "Nameaffix", person.NamensZusatz);
                operations.Attribute(person.Rufname, person.Nachname, "Birthname", person.Geburtsname);
                // The deceased flag is stored as the text "1" or "0", not as a number.
                operations.Attribute(person.Rufname, person.Nachname, "IstVerstorben", person.IstVerstorben ? "1" : "0");

                // Without an address, no address attributes are written. The earlier clear removed
                // this person's details, so old address values are gone as well.
                if (address != null)
                {
                    operations.Attribute(person.Rufname, person.Nachname, "Address", address.StreetHnr);
                    operations.Attribute(person.Rufname, person.Nachname, "Postalcode", address.PostCode);
                    operations.Attribute(person.Rufname, person.Nachname, "City", address.City);
                    operations.Attribute(person.Rufname, person.Nachname, "Country", address.Country);
                    operations.Attribute(person.Rufname, person.Nachname, "State", address.State);
                }

                // Only the first contact entry of each type is exported. Further e-mail, fax or
                // website entries are dropped.
                if (person.ContactData.Any(c => c.Type == TypeOfContact.Email))
                {
                    operations.Attribute(person.Rufname, person.Nachname, "Emailadress", person.ContactData.First(c => c.Type == TypeOfContact.Email).Display);
                }

                if (person.ContactData.Any(c => c.Type == TypeOfContact.Telefax))
                {
                    operations.Attribute(person.Rufname, person.Nachname, "Faxnumber", person.ContactData.First(c => c.Type == TypeOfContact.Telefax).Display);

                }

                if (person.Phones.Any())
                {
                    operations.Attribute(person.Rufname, person.Nachname, "Phonenumber", person.Phones.First().Display);
                }

                if (person.Phones.Count() > 1)
                {
                    // Only the first two phone numbers are exported.
                    operations.Attribute(person.Rufname, person.Nachname, "Phonenumber2", person.Phones.Skip(1).First().Display);
                }

                if (person.ContactData.Any(c => c.Type == TypeOfContact.Website))
                {
                    operations.Attribute(person.Rufname, person.Nachname, "Website", person.ContactData.First(c => c.Type == TypeOfContact.Website).Display);
                }

                operations.Attribute(person.Rufname, person.Nachname, "Occupation", person.OccupationOne);
                operations.Attribute(person.Rufname, person.Nachname, "Occupation2", person.OccupationTwo);

                operations.Attribute(person.Rufname, person.Nachname, "Notes", person.Note);

                LogManager.RecordOperationCheckpoint("Verwandtschaften: " + person.Name);
                // Relationen migrieren
                var relationshipUpdate = new Update(person as Person, allPersons, operations.Relationship);
                // Relatives are written before friends. If either fails, the export stops after
                // the attributes already written.
                if (!relationshipUpdate.UpdateRelatives() || !relationshipUpdate.UpdateFriends())
                {
                    return false;
                }

                // Locations of events and residences are each written once per Guid. They are
                // written before events and residences, which refer to them by name.
                var writtenLocations = new HashSet<Guid>();
                foreach (var location in person.PersonEvents.Select(e => e.Location as Location)
                    .Concat(person.AddressLocations.Select(a => PersonAddress.GetLocation(a.LocationId) as Location)))
                {
                    // The null check runs first and then Add. operations.Location runs only for a
                    // Guid not seen yet, and its false result ends the export.
                    if (location != null && writtenLocations.Add(location.Id) && !operations.Location(location))
                    {
                        return false;
                    }
                }

                // Events are written in list order. The first failing event stops the export, so
                // images and residences are not written.
                foreach (var personEvent in person.PersonEvents)
                {
                    LogManager.RecordOperationCheckpoint("Ereignis: " + person.Name + " / " + personEvent.TypeDisplay + " / " + personEvent.LocationName);
                    var date = DatabaseTypeConverter.DBDate(personEvent.TechnicalDate);
                    if (operations.Event(person.Rufname, person.Nachname, personEvent.TypeDisplay, personEvent.LocationName, date, personEvent.Bemerkung) != 0)
                    {
                        Logger.ErrorFormat("Fehler beim Schreiben des Ereignisses {0} von Person:{1}{2}", personEvent.TypeDisplay, person.Rufname, person.Nachname);
                        return false;
                    }
                }

                LogManager.RecordOperationCheckpoint("Personenbilder: " + person.Name);
                // The image step stores the person's own images and those attached to each event.
                // It returns true or throws an IOException.
                if (!operations.Images(person))
                {
                    return false;
                }

                // Residences come last, each with its location name and its move-in date formatted
                // by DBDate.
                foreach (var residence in person.AddressLocations)
                {
                    var date = DatabaseTypeConverter.DBDate(residence.DateMovedIn);
                    if (operations.Residence(person.Rufname, person.Nachname, residence.LocationName, date) != 0)
                    {
                        Logger.ErrorFormat("Fehler beim Schreiben des Wohnortes {0} von Person:{1}{2}", residence.LocationName, person.Rufname, person.Nachname);
                        return false;
                    }
                }
            }

            return true;
        }

        private static void WritePersonAttribute(string preName, string lastName, string nameAttribute, object attribute)
        {
            using (LogManager.GetTracer(Logger))
            {
                LogManager.RecordOperationCheckpoint("Attribut: " + nameAttribute);
                // A null value becomes "", so an absent value overwrites an earlier stored value
                // with an empty string.
                var data = attribute == null ? "" : attribute.ToString();
                // Each write makes sure the person exists. Failures are only logged; nothing is
                // returned to the caller.
                if (_insertPerson(preName, lastName) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Anlegen / Zugriff auf Person:{0}{1} ", preName, lastName);
                    return;
                }

                var personName = PersonName(preName, lastName);

                if (_storePersonAttribut(personName, nameAttribute, data) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Schreiben des Person-Attributes zu Person:{0}, Attribut:{1}, Daten:{2} ", personName, nameAttribute, attribute);
                }
            }
        }

        /// <summary>
        /// The indexed variant used by WritePersonAttributeArray. It also makes sure the person
        /// exists before each entry.
        /// </summary>
        private static void WritePersonAttribute(string preName, string lastName, string nameAttribute, int index, object attribute)
        {
            using (LogManager.GetTracer(Logger))
            {
                LogManager.RecordOperationCheckpoint("Attribut: " + nameAttribute);
                var data = attribute == null ? "" : attribute.ToString();
                if (_insertPerson(preName, lastName) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Anlegen / Zugriff auf Person:{0}{1} ", preName, lastName);
                    return;
                }

                var personName = PersonName(preName, lastName);

                if (_storePersonAttribut(personName, nameAttribute, index, data) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Schreiben des Person-Attributefeldes zu Person:{0}, Attribut:{1}, Index:{2}, Daten:{3} ", personName, nameAttribute, index, attribute);
                }
            }
        }

        /// <summary>
        /// Example: ["Anna", "Maria"] clears Firstname, then writes "Anna" at index 0 and "Maria"
        /// at index 1. An empty sequence only clears.
        /// </summary>
        public static void WritePersonAttributeArray(string preName, string lastName, string nameAttribute, IEnumerable<string> data)
        {
            using (LogManager.GetTracer(Logger))
            {
                ClearPersonAttribute(preName, lastName, nameAttribute);
                var index = 0;
                foreach (var datum in data)
                {
                    WritePersonAttribute(preName, lastName, nameAttribute, index, datum);
                    index++;
                }
            }
        }

        private static void ClearPersonAttribute(string preName, string lastName, string nameAttribute)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_insertPerson(preName, lastName) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Anlegen / Zugriff auf Person:{0}{1} ", preName, lastName);
                    return;
                }

                var personName = PersonName(preName, lastName);

                // Index -1 clears all indexed entries of this attribute before the array is
                // rewritten.
                if (_storePersonAttribut(personName, nameAttribute, -1, "") != 0)
                {
                    Logger.ErrorFormat("Fehler beim Löschen des Person-Attributfeldes zu Person:{0}, Attribut:{1}", personName, nameAttribute);
                }
            }
        }

        /// <summary>
        /// Unlike the write methods, the read methods do not insert the person first. A missing
        /// person shows up as a logged read error.
        /// </summary>
        public static void GetPersonAttribute(string preName, string lastName, string nameAttribute, out int? intData)
        {
            using (LogManager.GetTracer(Logger))
            {
                var data = "";
                intData = null;

                var personName = PersonName(preName, lastName);

                // A read error is logged. A value that cannot be parsed leaves null without a log
                // entry.
                if (_readPersonAttribut(personName, nameAttribute, ref data) == 0)
                {
                    int myInt;
                    if (int.TryParse(data, out myInt))
                    {
                        intData = myInt; return;
                    }
                }
                else
                {
                    Logger.ErrorFormat("Fehler beim Lesen des Person-Attributes zu Person:{0}, Attribut:{1}", personName, nameAttribute);
                }
            }
        }
        public static void GetPersonAttribute(string preName, string lastName, string nameAttribute, out double? doubleData)
        {
            using (LogManager.GetTracer(Logger))
            {
                var data = "";
                doubleData = null;

                var personName = PersonName(preName, lastName);

                if (_readPersonAttribut(personName, nameAttribute, ref data) == 0)
                {
                    double myDouble;
                    // double.TryParse uses the current culture, so the decimal separator depends
                    // on the system settings.
                    if (double.TryParse(data, out myDouble))
                    {
                        doubleData = myDouble; return;
                    }
                }
                else
                {
                    Logger.ErrorFormat("Fehler beim Lesen des Person-Attributes zu Person:{0}, Attribut:{1}", personName, nameAttribute);
                }
            }
        }
        /// <summary>
        /// Same as the int overload, but parses into a 64-bit value so larger numbers fit.
        /// </summary>
        public static void GetPersonAttribute(string preName, string lastName, string nameAttribute, out long? longData)
        {
            using (LogManager.GetTracer(Logger))
            {
                var data = "";
                longData = null;

                var personName = PersonName(preName, lastName);

                if (_readPersonAttribut(personName, nameAttribute, ref data) == 0)
                {
                    Int64 myInt;
                    if (Int64.TryParse(data, out myInt))
                    {
                        longData = myInt; return;
                    }
                }
                else
                {
                    Logger.ErrorFormat("Fehler beim Lesen des Person-Attributes zu Person:{0}, Attribut:{1}", personName, nameAttribute);
                }
            }
        }

        /// <summary>
        /// Returns "" on a read failure, so an empty stored value and an error look the same to the
        /// caller. Only the log tells them apart.
        /// </summary>
        public static void GetPersonAttribute(string preName, string lastName, string nameAttribute, out string strringData)
        {
            using (LogManager.GetTracer(Logger))
            {
                var data = "";
                strringData = string.Empty;

                var personName = PersonName(preName, lastName);

                if (_readPersonAttribut(personName, nameAttribute, ref data) == 0)
                {
                    strringData = data;
                    return;
                }
                else
                {
                    Logger.ErrorFormat("Fehler beim Lesen des Person-Attributes zu Person:{0}, Attribut:{1}", personName, nameAttribute);
                }
            }
        }

        /// <summary>
        /// Writes name, coordinates, address attributes and images first. Positioning in the tree
        /// happens only for locations not imported from mivenia; parents are exported recursively
        /// before their child is placed.
        /// </summary>
        public static bool ExportLocationToDatabase(Location location, List<Location> blacklist, Func<string, string> resolveImage = null)
        {
            using (LogManager.GetTracer(Logger))
            {
                LogManager.RecordOperationCheckpoint("Ort anlegen: " + location.Name);
                if (_insertLocation(location.Name) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Anlegen / Zugriff auf Ort:{0} ", location.Name);
                    return false;
                }

                // A precise coordinate wins over a range. Without a range, the corner values are
                // written as 0.
                if (location.PreciseCoordinate != null)
                {
                    if (!TryWriteLocationCoordinate(location.Name, location.PreciseCoordinate, null))
                    {
                        return false;
                    }
                }
                else if (location.Range != null)
                {
                    if (!TryWriteLocationCoordinate(location.Name, location.Range.Center(), location.Range))
                    {
                        return false;
                    }
                }

                // The five address parts are always written, even when a value is null, in which
                // case an empty string is stored.
                WriteLocationAttribute(location.Name, "Place", location.Place());
                WriteLocationAttribute(location.Name, "PostalCode", location.PostalCode());
                WriteLocationAttribute(location.Name, "Locality", location.Locality());
                WriteLocationAttribute(location.Name, "AdminZone1", location.AdminZone1());
                WriteLocationAttribute(location.Name, "Country", location.Country());

                // The image export throws on failure instead of returning false, so the return
                // check only matters for a replacement that returns false.
                if (!ExportLocationImages(location, resolveImage))
                {
                    return false;
                }

                // Locations that came from mivenia keep their tree position. Only their data and
                // images are refreshed.
                if (location.WasImportedFromMivenia)
                {
                    return true;
                }

                if (location.ParentLocation != null)
                {
                    // Parents are exported first, so the parent node exists before the child is
                    // placed under it. Locations without a parent go under ":dallaNor".
                    if (!ExportLocationToDatabase(location.ParentLocation, blacklist, resolveImage))
                    {
                        return false;
                    }
                    InsertLocationIntoTree(location.Name, location.ParentLocation.Name);
                }
                else
                {
                    InsertLocationIntoTree(location.Name, ":dallaNor");
                }
            }
            return true;
        }

        /// <summary>
        /// Used by the export. Unlike the public WriteLocationCoordinate methods, it reports the
        /// result instead of only logging it.
        /// </summary>
        private static bool TryWriteLocationCoordinate(string name, GeoCoordinate center, GeoRange range)
        {
            LogManager.RecordOperationCheckpoint("Ortskoordinaten: " + name);
            // A missing altitude is written as 0.
            var result = _storeOrtCoordinate(name, center.Latitude, center.Longitude, center.Altitude ?? 0D,
                range == null ? 0D : range.NorthEast.Latitude, range == null ? 0D : range.NorthEast.Longitude,
                range == null ? 0D : range.SouthWest.Latitude, range == null ? 0D : range.SouthWest.Longitude);
            if (result != 0)
            {
                Logger.ErrorFormat("Fehler beim Schreiben der Ortskoordinaten: {0}", name);
            }
            return result == 0;
        }
        /// <summary>
        /// Writes a point coordinate with all four corner values set to 0, creating the location
        /// first if needed.
        /// </summary>
        public static void WriteLocationCoordinate(string ort, GeoCoordinate center)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_insertLocation(ort) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Anlegen / Zugriff auf Ort:{0} ", ort);
                    return;
                }

                var currentAltitude = center.Altitude ?? 0;

                if (_storeOrtCoordinate(ort, center.Latitude, center.Longitude, currentAltitude,
                                        0, 0, 0, 0) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Schreiben der Ort-Kooridnate zu Ort:{0}, Latitude:{1}, Longitude:{2} ", ort, center.Latitude, center.Longitude);
                }
            }
        }
        /// <summary>
        /// range must not be null; its corners are read directly. The center is passed separately
        /// and need not match range's own center.
        /// </summary>
        public static void WriteLocationCoordinate(string ort, GeoCoordinate center, GeoRange range)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_insertLocation(ort) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Anlegen / Zugriff auf Ort:{0} ", ort);
                    return;
                }

                var currentAltitude = center.Altitude ?? 0;

                if (_storeOrtCoordinate(ort, center.Latitude, center.Longitude, currentAltitude,
                                        range.NorthEast.Latitude, range.NorthEast.Longitude,
                                        range.SouthWest.Latitude, range.SouthWest.Longitude) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Schreiben der Ort-Kooridnate zu Ort:{0}, Latitude:{1}, Longitude:{2} NorthEast Latitude:{3}, NorthEast Longitude:{4} SouthWest Latitude:{5}, SouthWest Longitude:{6} ", ort, center.Latitude, center.Longitude, range.NorthEast.Latitude, range.NorthEast.Longitude, range.SouthWest.Latitude, range.SouthWest.Longitude);
                }
            }
        }
        public static void WriteLocationAttribute(string ort, string nameAttribute, object attribute)
        {
            using (LogManager.GetTracer(Logger))
            {
                LogManager.RecordOperationCheckpoint("Attribut: " + nameAttribute);
                // A null value becomes "", the same rule as for person attributes.
                var data = attribute == null ? "" : attribute.ToString();
                if (_insertLocation(ort) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Anlegen / Zugriff auf Ort:{0} ", ort);
                    return;
                }

                if (_storeOrtAttribut(ort, nameAttribute, data) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Schreiben des Ort-Attributes zu Ort:{0}, Attribut:{1}, Daten:{2} ", ort, nameAttribute, attribute);
                }
            }
        }
        /// <summary>
        /// The indexed variant used by WriteLocationAttributeArray. It makes sure the location
        /// exists before each entry.
        /// </summary>
        public static void WriteLocationAttribute(string ort, string nameAttribute, int index, object attribute)
        {
            using (LogManager.GetTracer(Logger))
            {
                LogManager.RecordOperationCheckpoint("Attribut: " + nameAttribute);
                var data = attribute == null ? "" : attribute.ToString();
                if (_insertLocation(ort) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Anlegen / Zugriff auf Ort:{0} ", ort);
                    return;
                }

                if (_storeOrtAttribut(ort, nameAttribute, index, data) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Schreiben des Ort-Attributes zu Ort:{0}, Attribut:{1}, Index{2}, Daten:{3} ", ort, nameAttribute, index, attribute);
                }
            }
        }

        /// <summary>
        /// Clears the attribute, then writes the values at indexes 0, 1, 2 and so on in sequence
        /// order. An empty sequence leaves the attribute cleared.
        /// </summary>
        public static void WriteLocationAttributeArray(string ort, string nameAttribute, IEnumerable<string> data)
        {
            using (LogManager.GetTracer(Logger))
            {
                ClearLocationAttribute(ort, nameAttribute);
                var index = 0;
                foreach (var datum in data)
                {
                    WriteLocationAttribute(ort, nameAttribute, index, datum);
                    index++;
                }
            }
        }

        /// <summary>
        /// Index -1 clears all indexed entries of this location attribute, as ClearPersonAttribute
        /// does for persons.
        /// </summary>
        private static void ClearLocationAttribute(string ort, string nameAttribute)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_insertLocation(ort) != 0)
                {
                    Logger.ErrorFormat("Fehler beim Anlegen / Zugriff auf Ort:{0} ", ort);
                    return;
                }

                if (_storeOrtAttribut(ort, nameAttribute, -1, "") != 0)
                {
                    Logger.ErrorFormat("Fehler beim Löschen des Person-Attributfeldes zu Ort:{0}, Attribut:{1}", ort, nameAttribute);
                }
            }
        }

        /// <summary>
        /// Same parsing rules as the person getters. The location name is passed as given, without
        /// trimming or inserting the location.
        /// </summary>
        public static void GetLocationAttribute(string ort, string nameAttribute, out int? intData)
        {
            using (LogManager.GetTracer(Logger))
            {
                var data = "";
                intData = null;

                if (_readOrtAttribut(ort, nameAttribute, ref data) == 0)
                {
                    int myInt;
                    if (int.TryParse(data, out myInt))
                    {
                        intData = myInt; return;
                    }
                }
                else
                {
                    Logger.ErrorFormat("Fehler beim Lesen des Ort-Attributes zu Ort:{0}, Attribut:{1}", ort, nameAttribute);
                }
            }
        }
        public static void GetLocationAttribute(string ort, string nameAttribute, out double? doubleData)
        {
            using (LogManager.GetTracer(Logger))
            {
                var data = "";
                doubleData = null;
                if (_readOrtAttribut(ort, nameAttribute, ref data) == 0)
                {
                    double myDouble;
                    if (double.TryParse(data, out myDouble))
                    {
                        doubleData = myDouble; return;
                    }
                }
                else
                {
                    Logger.ErrorFormat("Fehler beim Lesen des Ort-Attributes zu Ort:{0}, Attribut:{1}", ort, nameAttribute);
                }
            }
        }
        public static void GetLocationAttribute(string ort, string nameAttribute, out long? longData)
        {
            using (LogManager.GetTracer(Logger))
            {
                var data = "";
                longData = null;
                if (_readOrtAttribut(ort, nameAttribute, ref data) == 0)
                {
                    Int64 myInt;
                    if (Int64.TryParse(data, out myInt))
                    {
                        longData = myInt; return;
                    }
                }
                else
                {
                    Logger.ErrorFormat("Fehler beim Lesen des Ort-Attributes zu Ort:{0}, Attribut:{1}", ort, nameAttribute);
                }
            }
        }

        public static void GetLocationAttribute(string ort, string nameAttribute, out string strringData)
        {
            using (LogManager.GetTracer(Logger))
            {
                var data = "";
                strringData = string.Empty;

                if (_readOrtAttribut(ort, nameAttribute, ref data) == 0)
                {
                    strringData = data;
                    return;
                }
                else
                {
                    Logger.ErrorFormat("Fehler beim Lesen des Ort-Attributes zu Ort:{0}, Attribut:{1}", ort, nameAttribute);
                }
            }
        }
        /// <summary>
        /// The ref parameter is only used to reach the control. The same TreeView is cleared and
        /// filled again.
        /// </summary>
        public static void ReadKeywordTree(ref TreeView treeView)
        {
            using (LogManager.GetTracer(Logger))
            {
                FillTree(ref treeView, DescriptionEntity.Keywords);
            }
        }
        public static void ReadCategoryTree(ref TreeView treeView)
        {
            using (LogManager.GetTracer(Logger))
            {
                FillTree(ref treeView, DescriptionEntity.Categories);
            }
        }
        public static void ReadLocationTree(ref TreeView treeView)
        {
            using (LogManager.GetTracer(Logger))
            {
                FillTree(ref treeView, DescriptionEntity.LocationNames);
            }
        }

        /// <summary>
        /// Lifts the DLL's list length limit for the lifetime of a using block. Dispose sets it
        /// back even when the list call throws.
        /// </summary>
        private class MaxListCountIgnorer : IDisposable
        {
            public MaxListCountIgnorer()
            {
                _ignoreMaxListLen(1);
            }

            public void Dispose()
            {
                _ignoreMaxListLen(0);
            }
        }

        private static void FillTree(ref TreeView treeView, DescriptionEntity domain)
        {
            // The tree is cleared before the root is added, so each call rebuilds it from scratch.
            // If no list function is found, only the root node remains.
            treeView.Nodes.Clear();
            TreeNode rootNode;
            switch (domain)
            {
                case DescriptionEntity.LocationNames:
                    rootNode = new TreeNode(TreeRootOrte);
                    break;
                case DescriptionEntity.Categories:
                    rootNode = new TreeNode(TreeRootKategorien);
                    break;
                case DescriptionEntity.Keywords:
                    rootNode = new TreeNode(TreeRootSchlagworte);
                    break;
                default:
                    Logger.Error("Not supported domain: " + domain);
                    return;
            }
            treeView.Nodes.Add(rootNode);
            var listFunktion = ListFunktion(domain, true);
            if (listFunktion == null)
            {
                return;
            }
            string valueList = "";
            using (new MaxListCountIgnorer())
            {
                listFunktion(ref valueList, "");
            }
            foreach (string value in valueList.Split('~'))
            {
                // Only the top level comes from the list call. Each node is then expanded
                // recursively, using its own text as the prefix.
                if (value.Length > 0)
                {
                    TreeNode node = new TreeNode(value);
                    rootNode.Nodes.Add(node);
                }
            }
            // Children are expanded only after all top-level nodes exist. Each node in the tree
            // costs one DLL call, depth first.
            foreach (TreeNode subNode in rootNode.Nodes)
            {
                switch (domain)
                {
                    case DescriptionEntity.Categories:
                        ExpandTreeCategories(subNode);
                        break;
                    case DescriptionEntity.LocationNames:
                        ExpandTreeLocationNames(subNode);
                        break;
                    case DescriptionEntity.Keywords:
                        ExpandTreeKeywords(subNode);
                        break;
                }
            }
        }

        private static void ExpandTreeCategories(TreeNode treeNode)
        {
            string valueList = "";
            // The node's own text is the prefix, so nodes with the same text get the same
            // children.
            _getCategoryTree(ref valueList, treeNode.Text);
            if (valueList.Length <= 0)
            {
                return;
            }
            foreach (string value in valueList.Split('~'))
            {
                // Entries are trimmed before use here, while the top-level entries in FillTree are
                // used as returned.
                if (value.Trim().Length > 0)
                {
                    var node = new TreeNode(value.Trim());
                    treeNode.Nodes.Add(node);
                    ExpandTreeCategories(node);
                }
            }
        }
        private static void ExpandTreeLocationNames(TreeNode treeNode)
        {
            string valueList = "";
            _getLocationTree(ref valueList, treeNode.Text);
            if (valueList.Length <= 0)
            {
                return;
            }
            foreach (string value in valueList.Split('~'))
            {
                if (value.Trim().Length > 0)
                {
                    var node = new TreeNode(value.Trim());
                    treeNode.Nodes.Add(node);
                    ExpandTreeLocationNames(node);
                }
            }
        }

        private static void ExpandTreeKeywords(TreeNode treeNode)
        {
            string valueList = "";
            _getKeywordTree(ref valueList, treeNode.Text);
            if (valueList.Length <= 0)
            {
                return;
            }
            foreach (string value in valueList.Split('~'))
            {
                if (value.Trim().Length > 0)
                {
                    var node = new TreeNode(value.Trim());
                    treeNode.Nodes.Add(node);
                    ExpandTreeKeywords(node);
                }
            }
        }
        /// <summary>
        /// Read from the DLL on every access. A failing call, for example when the DLL cannot be
        /// loaded, logs and gives false.
        /// </summary>
        public static bool SortNamesByLastName
        {
            get
            {
                var result = false;
                try
                {
                    result = (_nachNachnamenSortieren() != 0);
                } 
                catch (Exception e)
                {
                    Logger.Error("SortNamesByLastName: " + e.Message);
                }
                return result;
            }
        }

        /// <summary>
        /// Set only by the static constructor, to true after the load call and to false when
        /// finding the DLL threw.
        /// </summary>
        public static bool IsMiveniaIntegrated { get; private set; }

        private static string CliassicExchangeFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(_cliassicExchangeFilePath))
                {
                    // Built once from Io.ApplicationPath and "familyExch.txt", then reused for
                    // every exchange request.
                    _cliassicExchangeFilePath = Path.Combine(Io.ApplicationPath, "familyExch.txt");
                }
                return _cliassicExchangeFilePath;
            }
        }


        /// <summary>
        /// Passes the last query to the classic program through the exchange file. It returns false
        /// when there is no query, a previous message is still waiting, or writing fails.
        /// </summary>
        public static bool ShowQueryInClassic()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (CanShowDBQueryResultsInClassic)
                {
                    try
                    {
                        // The exchange file is a one-slot mailbox. It is written only while
                        // absent, with "PQL#" or "IMG#" followed by the query or id.
                        File.WriteAllText(CliassicExchangeFilePath, "PQL#" + LatestQuery);
                        return true;
                    }
                    catch (Exception exc)
                    {
                        Logger.Warn("Konnte Family Austauschdatei nicht schreiben..." + exc.Message);
                    }
                }
                return false;
            }
        }

        public static bool ShowImageInClassic(uint id) 
        {
            using (LogManager.GetTracer(Logger))
            {
                if (CanShowDBImageInClassic)
                {
                    try 
                    {
                        // The id is formatted with the invariant culture, so 1234 becomes
                        // "IMG#1234" without group separators.
                        File.WriteAllText(CliassicExchangeFilePath, "IMG#" + id.ToString(CultureInfo.InvariantCulture));
                        return true;
                    }
                    catch (Exception exc)
                    {
                        Logger.Warn("Konnte Family Austauschdatei nicht schreiben..." + exc.Message);
                    }
                }
                return false;
            }
        }

        public static bool CanShowDBQueryResultsInClassic
        {
            get
            {
                // The file check makes every further request fail until the existing exchange file
                // has been removed.
                return IsMiveniaIntegrated &&
                       !string.IsNullOrEmpty(LatestQuery) && 
                       !File.Exists(CliassicExchangeFilePath);
            }
        }

        public static bool CanShowDBImageInClassic
        {
            get
            {
                var isMiveniaHere = IsMiveniaIntegrated;
                var isFileHere = File.Exists(CliassicExchangeFilePath);
                return isMiveniaHere && !isFileHere;
            }
        }

        /// <summary>
        /// null counts as containing no quote.
        /// </summary>
        private static bool ContainsQuote(string value)
        {
            return value != null && value.IndexOf('"') >= 0;
        }

        /// <summary>
        /// Parameters that are not strings count as quote-free here because "as string" gives null.
        /// The later string cast in the loop then throws.
        /// </summary>
        private static bool HasUnsafeQueryArgument(string queryString, object[] parameters)
        {
            return ContainsQuote(queryString) || ContainsQuote(_connectedUser) || ContainsQuote(_connectedUserPassword) ||
                   parameters.Any(p => ContainsQuote(p as string));
        }

        /// <summary>
        /// Runs the external query tool with the stored login, waits up to 10 seconds and then
        /// reads the number of marked results from the DLL. It returns false without starting the
        /// tool when not connected, clearing old marks fails, more than nine parameters are given,
        /// the tool is missing or a quote appears.
        /// </summary>
        public static bool ExecuteQuery(out uint countResults, string queryString, params object[] parameters)
        {
            using (LogManager.GetTracer(Logger))
            {
                countResults = 0;
                if (!_isConnected)
                {
                    Logger.Error("Fehler beim Ausführen einer individuellen Abfrage: Es besteht noch keine Verbindung zur Datenbank");
                    return false;
                }
                // Marks from the previous query are removed first. Otherwise the count and results
                // would include earlier hits.
                if (!QueryResultsEntfernen())
                {
                    Logger.Error("Fehler beim Ausführen einer individuellen Abfrage: Entfernen der vorigen Ergebnisse fehlgeschlagen");
                    return false;
                }
                // Placeholders are $1..$9 and switches -1..-9, so at most nine parameters are
                // accepted.
                if (parameters.Length > 9)
                {
                    Logger.Error("Fehler beim Ausführen einer individuellen Abfrage: Es dürfen maximal 9 Parameter verwendet werden! Angegeben wurden " + parameters.Length);
                    return false;
                }
                if (!File.Exists(MiveniaQueryPath))
                {
                    Logger.ErrorFormat("Fehler beim Ausführen einer individuellen Abfrage: mivenia Query {0} existiert nicht.", MiveniaQueryPath);
                    return false;
                }
                if (HasUnsafeQueryArgument(queryString, parameters))
                {
                    Logger.Error("Fehler beim Ausführen einer individuellen Abfrage: Anführungszeichen sind in Abfrage, Anmeldedaten und Parametern nicht erlaubt");
                    return false;
                }
                // LatestQuery is set only after all checks have passed, so a rejected query leaves
                // the previous one in place.
                LatestQuery = queryString;
                // Query, user and password are wrapped in double quotes or passed as bare tokens.
                // That is why quotes are rejected above.
                var arguments = "-U " + _connectedUser + " -P " + _connectedUserPassword + " -X -x -A -S \"" + queryString + "\"";

                string parameterString = " ";
                // Example: parameters "Berlin" and "1900" end the arguments with -1 "Berlin" -2
                // "1900", and LatestQuery has $1 and $2 replaced by those values.
                if (parameters.Length > 0)
                {
                    var parameterCount = 1;
                    // Each parameter is cast to string. A non-string argument throws
                    // InvalidCastException here.
                    foreach (string parameter in parameters)
                    {
                        var placeholder = parameterCount.ToString(CultureInfo.InvariantCulture).Trim();
                        // LatestQuery gets the parameter values substituted in, so the same query
                        // can be shown in classic without parameters.
                        LatestQuery = LatestQuery.Replace("$"+placeholder, parameter);
                        parameterString += " -" + placeholder + " \"" + parameter + "\"";
                        // Trim removes the leading blank from the initial " ", so the string
                        // becomes "-1 \"a\" -2 \"b\"".
                        parameterString = parameterString.Trim();
                        parameterCount++;
                    }
                    arguments += " " + parameterString;
                }

                Logger.InfoFormat("Starte mivenia Query für eine individuelle Abfrage: DB User: {0}, DB Passwort: {1}, PQL Abfrage: {2}, Parameter: {3}", 
                    _connectedUser, "***", queryString, parameterString);
                // The tool runs with a hidden window. The result count is read from the DLL only
                // after the tool has ended or been killed.
                _activeProcess = Process.Start(new ProcessStartInfo(MiveniaQueryPath)
                {
                    Arguments = arguments,
                    WindowStyle = ProcessWindowStyle.Hidden
                });

                const int queryTimeOut = 10000;
                // After 10 seconds the process is killed, but the count is still read. Whatever
                // the tool had marked up to then is reported.
                if (!_activeProcess.WaitForExit(queryTimeOut))
                {
                    Logger.WarnFormat("mivenia Query Abfrage wurde nach 10 Sekunden abgebrochen.");
                    _activeProcess.Kill();
                }

                // A count of 0 with a successful read still returns true, and LatestQuery is kept.
                if (_getCountResultsOfQuery(ref countResults) == 0) 
                {
                    Logger.InfoFormat("Es wurden {0} Objekte gefunden.", countResults);
                    return true;
                }
                // A failed count clears LatestQuery, so CanShowDBQueryResultsInClassic turns false
                // until the next successful query.
                LatestQuery = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Works like ExecuteQuery but reads the tool's text output into columns. null means a
        /// check failed before the tool ran; an empty list means no result file appeared.
        /// LatestQuery is left unchanged.
        /// </summary>
        public static List<List<string>> ExecuteQueryReport(int countColumns, string queryString, params object[] parameters)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!_isConnected)
                {
                    Logger.Error("Fehler beim Ausführen einer individuellen Abfrage (Report): Es besteht keine Verbindung zur Datenbank");
                    return null;
                }

                if (!QueryResultsEntfernen())
                {
                    Logger.Error("Fehler beim Ausführen einer individuellen Abfrage (Report): Entfernen der vorigen Ergebnisse fehlgeschlagen");
                    return null;
                }
                if (parameters.Length > 9)
                {
                    Logger.Error("Fehler beim Ausführen einer individuellen Abfrage (Report): Es dürfen maximal 9 Parameter verwendet werden, angegeben wurden " + parameters.Length);
                    return null;
                }
                // countColumns must be at least 1, or no line could ever match.
                if (countColumns < 1)
                {
                    Logger.Error("Fehler beim Ausführen einer individuellen Abfrage (Report): Es muss mindestens eine Spalte erwartet werden, angegeben wurde: " + countColumns.ToString(CultureInfo.InvariantCulture));
                    return null;
                }
                if (!File.Exists(MiveniaQueryPath))
                {
                    Logger.ErrorFormat("Fehler beim Ausführen einer individuellen Abfrage (Report): mivenia Query {0} existiert nicht.", MiveniaQueryPath);
                    return null;
                }
                if (HasUnsafeQueryArgument(queryString, parameters))
                {
                    Logger.Error("Fehler beim Ausführen einer individuellen Abfrage (Report): Anführungszeichen sind in Abfrage, Anmeldedaten und Parametern nicht erlaubt");
                    return null;
                }

                // An old result file is deleted first. If the tool writes nothing, an empty result
                // comes back instead of stale rows.
                if (File.Exists(MiveniaQueryResultsfilename))
                {
                    File.Delete(MiveniaQueryResultsfilename);
                }

                var arguments = "-U " + _connectedUser + " -P " + _connectedUserPassword + " -X -x -A -S \"" + queryString + "\"";

                string parameterString = " ";
                if (parameters.Length > 0)
                {
                    var parameterCount = 1;
                    foreach (string parameter in parameters)
                    {
                        // Here parameters are only passed as switches. No placeholder is replaced
                        // in any stored text.
                        parameterString += " -" + parameterCount.ToString(CultureInfo.InvariantCulture).Trim() + " \"" + parameter + "\"";
                        parameterString = parameterString.Trim();
                        parameterCount++;
                    }
                    arguments += " " + parameterString;
                }

                Logger.InfoFormat("Starte mivenia Query Report: DB User: {0}, DB Passwort: {1}, PQL Abfrage: {2}, Parameter: {3}", 
                    _connectedUser, "***", queryString, parameterString);

                _activeProcess = Process.Start(new ProcessStartInfo(MiveniaQueryPath)
                {
                    Arguments = arguments,
                    WindowStyle = ProcessWindowStyle.Hidden
                });

                const int queryTimeOut = 10000;
                if (!_activeProcess.WaitForExit(queryTimeOut))
                {
                    Logger.WarnFormat("mivenia Query Report wurde nach 10 Sekunden abgebrochen.");
                    _activeProcess.Kill();
                }

                var results = new List<List<string>>();
                if (File.Exists(MiveniaQueryResultsfilename))
                {
                    // The result is column-major: results[c][r] is row r of column c. If no file
                    // was written, the list is empty, not null.
                    for (var columnCounter = 0; columnCounter < countColumns; columnCounter++)
                    {
                        results.Add(new List<string>());
                    }
                    var lineCounter = 0;
                    // The reader is closed at the end of the using block, even when reading a line
                    // throws.
                    using (TextReader tr = new StreamReader(MiveniaQueryResultsfilename, Encoding.Default))
                    {
                        while (true)
                        {
                            var line = tr.ReadLine();
                            if (line == null)
                            {
                                break;
                            }
                            lineCounter ++;
                            // The first line is a header and is skipped.
                            if (lineCounter >= 2)
                            {
                                line = line.Trim();
                                // A run of two or more whitespace characters counts as a column
                                // break, and single blanks stay inside values. "Anna Maria
                                // Berlin    12" becomes "Anna Maria|Berlin|12".
                                line = Regex.Replace(line, @"\s\s+", "|");
                                // The first blank line after the header ends the read. Later
                                // lines, such as a footer, are ignored.
                                if (string.IsNullOrEmpty(line))
                                    break;
                                var values = line.Split('|');
                                // Lines whose column count differs from countColumns are skipped
                                // silently. An empty value can therefore drop its whole row.
                                if (values.Length == countColumns)
                                {
                                    for (var columnCounter = 0; columnCounter < countColumns; columnCounter++)
                                    {
                                        results[columnCounter].Add(values[columnCounter].Trim());
                                    }
                                }
                            }
                        }
                    }
                }
                return results;
            }
        }

        /// <summary>
        /// Asks the LocationMapCreatedStep handlers whether to cancel. With no handler it never
        /// cancels; with several, the return value of the last one wins.
        /// </summary>
        private static void IndicateStep(int level, string what, out bool cancel)
        {
            using (LogManager.GetTracer(Logger))
            {
                cancel = false;
                if (LocationMapCreatedStep != null)
                {
                    cancel = LocationMapCreatedStep(level, what);
                }
            }
        }

        /// <summary>
        /// Handlers receive a level and a progress text, and return true to stop
        /// RadiusImageSearch's copy loop.
        /// </summary>
        public static event Func<int, string, bool> LocationMapCreatedStep;

        /// <summary>
        /// Runs the query, then copies each result, reads its metadata and builds a LocatedImage
        /// with a coordinate. Images without any coordinate are skipped.
        /// </summary>
        public static IEnumerable<LocatedImage> RadiusImageSearch(bool getCountOnly, out uint countResult, string query, params object[] parameters)
        {
            using (LogManager.GetTracer(Logger))
            {
                var imageList = new List<LocatedImage>();
                uint resultsCount;
                if (ExecuteQuery(out resultsCount, query, parameters))
                {
                    countResult = resultsCount;
                    Logger.InfoFormat("Es wurden {0} Bilder gefunden", resultsCount);
                    if (getCountOnly)
                    {
                        return imageList;
                    }
                    var imageFile = "";
                    var thumpFile = "";
                    // The name order is set before image data is read, so pictured names are split
                    // according to this setting.
                    MiveniaPersonName.SortByLastname = SortNamesByLastName;

                    for (uint result = 0; result < resultsCount; result ++)
                    {
                        // result is the zero-based index. The loop stops at the first failed
                        // fetch, so fewer images than counted can come back.
                        if (!RetrieveQueryResult(result, ref thumpFile, ref imageFile))
                        {
                            break;
                        }

                        bool cancel;
                        // The progress text shows the zero-based index, so the first of five
                        // images reads "Kopiere Bild (0/5)".
                        IndicateStep(0, String.Format("Kopiere Bild ({0}/{1})", result, resultsCount), out cancel);
                        if (cancel)
                        {
                            // Cancel returns null, while no hits or a count-only request return an
                            // empty list.
                            return null;
                        }
                        var miveniaImage = new MiveniaImageInformation(thumpFile, MiveniaCacheDirectory);
                        GeoCoordinate geoFindings; 
                        
                        // GPS data from the image itself wins over the coordinate of a linked
                        // location.
                        if (!miveniaImage.HasGpsData)
                        {
                            // Images without GPS data and without a location coordinate are
                            // skipped.
                            if (miveniaImage.BestGeoCoordinateLocations == null)
                            {
                                // Skip image without coordiante
                                continue;
                            }
                            geoFindings = miveniaImage.BestGeoCoordinateLocations;
                        }
                        else
                        {
                            geoFindings = miveniaImage.GeoCoordiante;
                        }
                        // RetrieveImageDelegate points at GetImagePath, so the full image path is
                        // looked up, and copied out again if needed, only when the delegate is
                        // called.
                        var newImage = new LocatedImage
                            {
                                ThumbnailPath = miveniaImage.ThumbnailFilename,
                                Coordinate = geoFindings,
                                Description = miveniaImage.Description,
                                Ranking = miveniaImage.Ranking,
                                RetrieveImageDelegate = GetImagePath,
                                ImageId = miveniaImage.ImageId
                            };
                        
                        // Id is the invariant text form of ImageId, so 42 becomes "42".
                        newImage.Id = miveniaImage.ImageId.ToString(CultureInfo.InvariantCulture);
                        
                        foreach (string keyword in miveniaImage.Keywords)
                        {
                            newImage.AddKeyWord(keyword);
                        }
                        foreach (var category in miveniaImage.Categories)
                        {
                            newImage.AddCategory(category);
                        }
                        foreach (var locationName in miveniaImage.LocationNames)
                        {
                            newImage.AddLocationName(locationName);
                        }
                        foreach (var person in miveniaImage.PicturedPersonNames)
                        {
                            newImage.AddPersonName(person.PreName, person.LastName);
                        }
                        imageList.Add(newImage);
                    }
                }
                else
                {
                    countResult = 0;
                    Logger.Info("Es wurden keine Bilder gefunden.");
                }
                return imageList;
            }
        }

        /// <summary>
        /// Reads coordinates for the location by CustomName. If several ort_geo rows match, only
        /// the first row is used.
        /// </summary>
        public static void ImportLocationCoordinates(Location location)
        {
            var rows = ReadFamilyRows(
                "ort_geo g join ort o on o.id=g.idort where o.ort=" + ImageSql(location.CustomName),
                new[] { "g.center_lat", "g.center_lng", "g.center_alt", "g.northeast_lat", "g.northeast_lng", "g.southwest_lat", "g.southwest_lng" });
            // A location without stored coordinates is left unchanged.
            if (rows.Count == 0)
            {
                return;
            }

            // The seven values keep the column order requested above, which is the order
            // RestoreCoordinates receives in Coordinates.
            new FamilyDatabaseLocation { Coordinates = rows[0] }.RestoreCoordinates(location);
        }

        /// <summary>
        /// An exception from the native call becomes false with a count of 0, so the caller never
        /// sees it.
        /// </summary>
        public static bool Query(string statement, ref long nCountFound)
        {
            try
            {
                return _miveniaQuery(statement, ref nCountFound) == 0;
            }
            catch (Exception e)
            {
                Logger.Warn("Fehler bei Query: " + e.Message);
                nCountFound = 0;
                return false;
            }
        }

        public static void ClearFamilyDatabase()
        {
            // The connection check throws instead of returning false, so callers must expect
            // InvalidOperationException.
            if (!_isConnected)
            {
                throw new InvalidOperationException("Es besteht keine Verbindung zur Datenbank.");
            }
            // Row counts are ignored; only the success of each statement counts.
            ClearFamilyDatabase(statement =>
            {
                long ignored = 0;
                return Query(statement, ref ignored);
            }, Commit, Rollback);
        }

        public static void ClearFamilyDatabase(string firstName, string lastName)
        {
            // Blank names are rejected here. The internal overload would otherwise read null as
            // "clear everything".
            if (string.IsNullOrWhiteSpace(firstName))
            {
                throw new ArgumentException("Vorname fehlt.", "firstName");
            }
            if (string.IsNullOrWhiteSpace(lastName))
            {
                throw new ArgumentException("Nachname fehlt.", "lastName");
            }
            if (!_isConnected)
            {
                throw new InvalidOperationException("Es besteht keine Verbindung zur Datenbank.");
            }
            ClearFamilyDatabase(statement =>
            {
                long ignored = 0;
                return Query(statement, ref ignored);
            }, Commit, Rollback, firstName, lastName);
        }

        internal static void ClearFamilyDatabase(Func<string, bool> query, Func<bool> commit, Func<bool> rollback, string firstName = null, string lastName = null)
        {
            // Child tables are cleared before ereignis, the table they refer to. Person rows stay;
            // only sex and birth and death dates are reset. This keeps person ids and names, and
            // with them the picture links.
            var statements = new[]
            {
                "DELETE FROM person_ereignis",
                "DELETE FROM person_person",
                "DELETE FROM person_details",
                "DELETE FROM person_ort",
                "DELETE FROM ort_details",
                "DELETE FROM ereignis",
                "UPDATE person SET geschlecht = 0, bday = NULL, bmon = NULL, byear = NULL, dday = NULL, dmon = NULL, dyear = NULL WHERE geschlecht <> 0 OR bday IS NOT NULL OR bmon IS NOT NULL OR byear IS NOT NULL OR dday IS NOT NULL OR dmon IS NOT NULL OR dyear IS NOT NULL"
            };
            // A person-specific clear runs only when both names are given. A single name falls
            // back to clearing every person.
            if (firstName != null && lastName != null)
            {
                // The subquery selects every person id with this first and last name, so all rows
                // with that name pair are cleared.
                var personKey = "SELECT id FROM person WHERE vorname=" + ImageSql(firstName) + " AND name=" + ImageSql(lastName);
                // This variant deletes only rows tied to this person and leaves ort_details and
                // ereignis untouched. person_person rows are removed in both directions, with the
                // person as ego and as relative.
                statements = new[]
                {
                    "DELETE FROM person_ereignis WHERE idperson IN (" + personKey + ")",
                    "DELETE FROM person_person WHERE idego IN (" + personKey + ") OR idverwandter IN (" + personKey + ")",
                    "DELETE FROM person_details WHERE idperson IN (" + personKey + ")",
                    "DELETE FROM person_ort WHERE idperson IN (" + personKey + ")",
                    "UPDATE person SET geschlecht = 0, bday = NULL, bmon = NULL, byear = NULL, dday = NULL, dmon = NULL, dyear = NULL WHERE vorname=" + ImageSql(firstName) + " AND name=" + ImageSql(lastName)
                };
            }
            try
            {
                // Statements run in order and stop at the first failure. The catch rolls
                // everything back, so no partial clear is committed.
                foreach (var statement in statements)
                {
                    if (!query(statement))
                    {
                        throw new InvalidOperationException("Familydaten konnten nicht bereinigt werden.");
                    }
                }
                if (!commit())
                {
                    throw new InvalidOperationException("Die Bereinigung konnte nicht bestätigt werden.");
                }
            }
            catch (Exception clearException)
            {
                // This also catches the exceptions thrown above and a failed commit. The original
                // exception is rethrown with throw, which keeps its stack. It is wrapped only when
                // the rollback fails as well.
                if (!rollback())
                {
                    throw new InvalidOperationException("Die Bereinigung und das Zurückrollen sind fehlgeschlagen. Bitte Datenbank prüfen und gegebenenfalls das Backup wiederherstellen.", clearException);
                }
                throw;
            }
        }

        /// <summary>
        /// The default reader sends each table read through ReadFamilyRows. The overload accepts
        /// any reader that returns rows in the same column order.
        /// </summary>
        public static FamilyDatabase ReadFamilyDatabase()
        {
            return ReadFamilyDatabase((from, columns) => ReadFamilyRows(from, columns));
        }

        public static FamilyDatabase ReadFamilyDatabase(Func<string, string[], List<string[]>> read)
        {
            var database = new FamilyDatabase();
            // Persons must be read first. The later loops look up Persons[id] and throw
            // KeyNotFoundException for an id without a person row.
            foreach (var row in read("person order by id", new[] { "id", "vorname", "name", "geschlecht", "bday", "bmon", "byear", "dday", "dmon", "dyear" }))
            {
                var id = FamilyInteger(row[0]);
                // Trailing blanks are removed from names. Gender and dates go through
                // FamilyInteger and FamilyDate, so blank columns become 0 and "".
                database.Persons.Add(id, new FamilyDatabasePerson
                {
                    Id = id,
                    FirstName = row[1].TrimEnd(),
                    LastName = row[2].TrimEnd(),
                    Gender = FamilyInteger(row[3]),
                    Birth = FamilyDate(row[4], row[5], row[6]),
                    Death = FamilyDate(row[7], row[8], row[9])
                });
            }
            // Attribute values are grouped per name in index order. A multi-valued attribute such
            // as Firstname therefore keeps its sequence.
            foreach (var row in read("person_details order by idperson,attribut,index", new[] { "idperson", "attribut", "daten" }))
            {
                var attributes = database.Persons[FamilyInteger(row[0])].Attributes;
                var name = row[1].TrimEnd();
                List<string> values;
                if (!attributes.TryGetValue(name, out values))
                {
                    attributes.Add(name, values = new List<string>());
                }
                // Attribute values are kept exactly as read, without trimming.
                values.Add(row[2]);
            }
            // Relationships are not read here. The delegate runs the query only when
            // RelationshipReader is called.
            database.RelationshipReader = () => read("person_person order by idego,idverwandter,rolekey", new[] { "idego", "idverwandter", "rolekey", "description", "consanguine", "degree", "step", "half", "ex" });
            foreach (var row in read("person_ereignis p join ereignis e on e.id=p.idereignis", new[] { "p.idperson", "e.ereignis", "p.idort", "p.day", "p.mon", "p.year", "p.desc" }))
            {
                // Event and residence rows are stored as raw string arrays. Their element order
                // follows the column lists passed to read, with the person id at index 0.
                database.Persons[FamilyInteger(row[0])].Events.Add(row);
            }
            foreach (var row in read("person_ort", new[] { "idperson", "idort", "varchar(einzug,ISO)" }))
            {
                database.Persons[FamilyInteger(row[0])].Residences.Add(row);
            }
            // Locations must be loaded before ort_details and ort_geo, which look them up by id.
            foreach (var row in read("ort", new[] { "id", "ort" }))
            {
                // Location names are trimmed at the end, the same as person names.
                database.Locations.Add(FamilyInteger(row[0]), new FamilyDatabaseLocation { Name = row[1].TrimEnd() });
            }
            foreach (var row in read("ort_details order by idort,attribut,index", new[] { "idort", "attribut", "daten" }))
            {
                var location = database.Locations[FamilyInteger(row[0])];
                // Image assignment chunks are collected in order. All other location attributes
                // keep only the last value per name.
                if (row[1].TrimEnd() == FamilyImagesAttribute)
                {
                    location.ImageChunks.Add(row[2]);
                }
                else
                {
                    location.Attributes[row[1].TrimEnd()] = row[2];
                }
            }
            foreach (var row in read("ort_geo", new[] { "idort", "center_lat", "center_lng", "center_alt", "northeast_lat", "northeast_lng", "southwest_lat", "southwest_lng" }))
            {
                // The leading idort is dropped, so Coordinates holds the seven values in the order
                // center lat, lng, alt, northeast lat, lng, southwest lat, lng.
                database.Locations[FamilyInteger(row[0])].Coordinates = row.Skip(1).ToArray();
            }
            return database;
        }

        public static int FamilyInteger(string value)
        {
            // Null, empty or blank gives 0. Any other text must be an invariant integer, or
            // int.Parse throws.
            return string.IsNullOrWhiteSpace(value) ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Example: year 1890, month 3, day 7 gives "1890#3#7"; year 1890 with month 3 only gives
        /// "1890#3"; year 0 or blank gives "". The year is padded to four digits, so 812 gives
        /// "0812".
        /// </summary>
        public static string FamilyDate(string day, string month, string year)
        {
            if (FamilyInteger(year) == 0)
            {
                return "";
            }
            var result = FamilyInteger(year).ToString("0000", CultureInfo.InvariantCulture);
            if (FamilyInteger(month) != 0)
            {
                result += "#" + FamilyInteger(month).ToString(CultureInfo.InvariantCulture);
            }
            // A day without a month is still appended, so day 7 with no month gives "1890#7".
            if (FamilyInteger(day) != 0)
            {
                result += "#" + FamilyInteger(day).ToString(CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>
        /// Builds a select that frames each row, calls the DLL to write the report to a temp file
        /// and parses that file. Example: columns id and ort with values 5 and "Bad Ems" give the
        /// line ~F~5|Bad%20Ems~E~.
        /// </summary>
        private static List<string[]> ReadFamilyRows(string from, string[] columns)
        {
            // Values are percent-escaped to preserve embedded blanks, pipes and line endings.
            var concatenate = "select '~F~' || " + string.Join(" || '|' || ", columns.Select(c => "replace(replace(replace(replace(replace(coalesce(varchar(" + c + "),''),'%','%25'),'|','%7C'),chr(13),'%0D'),chr(10),'%0A'),' ','%20')")) + " || '~E~' from " + from;
            // A new GUID per call gives each read its own file, so nested reads do not overwrite
            // each other's results.
            var path = Path.Combine(Path.GetTempPath(), "mivenia-family-" + Guid.NewGuid().ToString("N") + ".txt");
            try
            {
                int expectedRows = 0;
                // expectedRows is filled by the DLL and then checked against the footer and the
                // parsed rows.
                var result = ReadFamilyReport(concatenate, path, ref expectedRows);
                if (result != 0)
                {
                    throw new InvalidOperationException("Familydaten konnten nicht gelesen werden (" + result + ").");
                }
                // The report is read with the system ANSI code page, the same encoding the DLL
                // uses to write it.
                return ParseFamilyReport(File.ReadLines(path, Encoding.Default), expectedRows, columns.Length);
            }
            finally
            {
                // The uniquely named temp file is deleted even when the DLL call or the parsing
                // throws.
                File.Delete(path);
            }
        }

        // The separate Zeilensatz marker rejects an interrupted read even when the result file
        // contains a partial envelope without its trailing E marker.
        public static List<string[]> ParseFamilyReport(IEnumerable<string> lines, long expectedRows, int columns)
        {
            var rows = new List<string[]>();
            var complete = false;
            // Lines that do not start with ~F~, such as headers, the footer or blank lines, are
            // skipped after the footer check.
            foreach (var rawLine in lines)
            {
                // Trim removes only outer padding. Blanks inside values are escaped as %20 and
                // survive.
                var line = rawLine.Trim();
                // The tool writes a closing line such as "12 Sätze". Only this line, with the
                // exact expected count, marks the read as complete. A file that stops early never
                // contains it, so the check further down rejects the result.
                if (line == expectedRows.ToString(CultureInfo.InvariantCulture) + " Sätze")
                {
                    complete = true;
                }
                if (!line.StartsWith("~F~", StringComparison.Ordinal))
                {
                    continue;
                }
                // A framed line without its end marker means the row was cut off. It throws
                // instead of returning a shortened value.
                if (!line.EndsWith("~E~", StringComparison.Ordinal))
                {
                    throw new InvalidDataException("Unvollständige Familydaten.");
                }
                // This strips the 3-character "~F~" and "~E~" markers. Splitting on '|' is safe
                // because literal pipes in values are still escaped at this point.
                var values = line.Substring(3, line.Length - 6).Split('|');
                // The column count must match exactly. A stray separator or a cut-off row fails
                // here and is never misaligned silently.
                if (values.Length != columns)
                {
                    throw new InvalidDataException("Ungültige Spaltenzahl in Familydaten.");
                }
                // Decoding runs in the reverse order and ends with %25. Stored text such as "%7C"
                // was written as "%257C", so it comes back as "%7C" and not as "|".
                rows.Add(values.Select(s => s.Replace("%20", " ").Replace("%0A", "\n").Replace("%0D", "\r").Replace("%7C", "|").Replace("%25", "%")).ToArray());
            }
            // This also throws when rows were parsed but the footer is missing or holds another
            // count. An empty table is valid only with a "0 Sätze" footer and zero framed rows.
            if (!complete || rows.Count != expectedRows)
            {
                throw new InvalidDataException("Familydaten wurden nicht vollständig gelesen oder die SQL-Abfrage ist fehlgeschlagen.");
            }
            return rows;
        }

        public static string FamilyEventImageOwner(IPersonEvent value)
        {
            // Fields are joined with the unit separator U+001F, which does not appear in normal
            // text. The key is "event", type, DB date, location and note. Trailing blanks are
            // trimmed, so a value padded by the database gives the same key as the original.
            return string.Join("\u001F", new[]
            {
                "event",
                value.TypeDisplay.TrimEnd(),
                DatabaseTypeConverter.DBDate(value.TechnicalDate),
                value.LocationName ?? "",
                (value.Bemerkung ?? "").TrimEnd(' ')
            });
        }

        /// <summary>
        /// For each photo of the provider, resolves the path, hashes the file, reuses or saves the
        /// image, and records owner and caption. Images come back in photo order, and known grows
        /// as a side effect.
        /// </summary>
        internal static List<FamilyImage> SaveFamilyImages(IImageProvider provider, string owner,
            List<FamilyImage> known, Func<string, string, int> save, Func<string, string> resolve = null)
        {
            var result = new List<FamilyImage>();
            var captions = provider.PhotoDescriptions.ToList();
            var index = 0;
            foreach (var chosenPath in provider.PhotoPathes)
            {
                var resolvedPath = resolve == null ? chosenPath : resolve(chosenPath);
                // A missing or unresolvable file fails the whole owner's export instead of being
                // skipped.
                if (string.IsNullOrWhiteSpace(resolvedPath) || !File.Exists(resolvedPath))
                {
                    throw new FileNotFoundException("Zugeordnetes Bild kann nicht exportiert werden.", resolvedPath);
                }
                string hash;
                using (var stream = File.OpenRead(resolvedPath))
                using (var sha = System.Security.Cryptography.SHA256.Create())
                {
                    // The hash is the Base64 text of SHA-256 over the full file content.
                    hash = Convert.ToBase64String(sha.ComputeHash(stream));
                }
                // Captions are matched to paths by position. Missing trailing captions become
                // empty strings.
                var caption = index < captions.Count ? captions[index] : "";
                // Images are matched by SHA-256 of the file content, not by path. A file that is
                // already stored reuses its database id, and the picture is not inserted again.
                var previous = known.FirstOrDefault(i => i.Hash == hash);
                var id = previous == null ? save(resolvedPath, caption) : previous.Id;
                // Both the injected save and a previous id must give a positive id. Zero or a
                // negative value aborts the whole export.
                if (id <= 0)
                {
                    throw new IOException("Bild konnte nicht gespeichert werden: " + resolvedPath);
                }
                // A reused image keeps its recorded extension. Only newly saved images take the
                // extension from the resolved file, lower-cased (for example ".JPG" becomes
                // ".jpg").
                var image = new FamilyImage { Id = id, Hash = hash, Owner = owner, Description = caption, Extension = previous == null ? Path.GetExtension(resolvedPath).ToLowerInvariant() : previous.Extension };
                result.Add(image);
                // Each new image is added to known. The same file attached to the person and to
                // one of the person's events is then stored only once during one export.
                known.Add(image);
                index++;
            }
            return result;
        }

        // Keep command-line tokens intact and reject any embedded delimiter.
        private static string ImageArgument(string text)
        {
            // A double quote or NUL would end or break the quoted token, so both are rejected.
            // Null is treated as an empty string and gives "\"\"".
            if ((text ?? "").IndexOfAny(new[] { '"', '\0' }) >= 0)
            {
                throw new ArgumentException("Ungültiges Anführungszeichen im Bildattribut.");
            }
            return "\"" + text + "\"";
        }

        private static int SaveFamilyImage(string path, string description, string person, string location, string date)
        {
            // Example: path C:\a.jpg with person "Anna,Müller" gives picdb -f "C:\a.jpg" -q y -p
            // "Anna,Müller". Location, date and caption switches follow only when given.
            var command = "picdb -f " + ImageArgument(path) + " -q y";
            if (!string.IsNullOrEmpty(person)) { command += " -p " + ImageArgument(person); }
            if (!string.IsNullOrEmpty(location)) { command += " -o " + ImageArgument(location); }
            if (!string.IsNullOrEmpty(date)) { command += " -d " + ImageArgument(date); }
            if (!string.IsNullOrEmpty(description))
            {
                // Here quotes in the caption are replaced by blanks instead of being rejected, so
                // the caption never throws. The leading blank is part of the value that is passed.
                command += " -t " + ImageArgument(" " + description.Replace('"', ' '));
            }
            var id = 0;
            var group = 0;
            LogManager.RecordOperationCheckpoint("Bild speichern (picdbi): " + path);
            // The command fails when either the DLL returns non-zero or no positive image id comes
            // back.
            if (InsertFamilyImage(command, ref id, ref group) != 0 || id <= 0)
            {
                throw new IOException("Bild konnte nicht in der Datenbank gespeichert werden: " + path);
            }
            return id;
        }

        private static List<FamilyImage> ReadPreviousFamilyImages(string from)
        {
            // Decoded assignments are kept only when their id still has exactly one row in bild.
            // Images deleted in the database are then dropped, and the next export saves them
            // again. This runs one extra read per decoded image.
            return FamilyImage.Decode(ReadFamilyRows(from, new[] { "d.daten" }).Select(r => r[0])).Where(i => ReadFamilyRows("bild where id=" + i.Id.ToString(CultureInfo.InvariantCulture), new[] { "id" }).Count == 1).ToList();
        }

        // Escape single quotes for SQL.
        private static string ImageSql(string value)
        {
            // Single quotes are doubled, so O'Brien becomes 'O''Brien'. All names placed into SQL
            // in this class go through this function.
            return "'" + value.Replace("'", "''") + "'";
        }

        private static bool ExportPersonImages(IPerson person, Func<string, string> resolveImage)
        {
            try
            {
                // Previous assignments are read in index order. This matches the order
                // StoreFamilyImageChunks wrote them in.
                var previous = ReadPreviousFamilyImages("person_details d join person p on p.id=d.idperson where p.vorname=" + ImageSql(person.Rufname) + " and p.name=" + ImageSql(person.Nachname) + " and d.attribut=" + ImageSql(FamilyImagesAttribute) + " order by d.index");
                // Person images use the owner "person", and the save passes the person name as -p.
                // The same previous list is used for the events below.
                var images = SaveFamilyImages(person, "person", previous, (path, caption) => SaveFamilyImage(path, caption, PersonName(person.Rufname, person.Nachname), null, null), resolveImage);
                foreach (var personEvent in person.PersonEvents)
                {
                    // Event images share the previous list with the person's own images, so one
                    // hash match covers both. The owner key tells apart which event an image
                    // belongs to.
                    images.AddRange(SaveFamilyImages(personEvent, FamilyEventImageOwner(personEvent), previous, (path, caption) => SaveFamilyImage(path, caption, PersonName(person.Rufname, person.Nachname), personEvent.LocationName, DatabaseTypeConverter.DBDate(personEvent.TechnicalDate)), resolveImage));
                }
                // Person and event images are stored together in one chunk list under the person's
                // FamilyImagesV1 attribute.
                StoreFamilyImageChunks(
                    (index, chunk) => _storePersonAttribut(PersonName(person.Rufname, person.Nachname), FamilyImagesAttribute, index, chunk),
                    images);
                return true;
            }
            catch (Exception exception)
            {
                // Every failure is wrapped as an IOException with the inner exception kept. This
                // method never returns false; it returns true or throws.
                throw new IOException("Fehler beim Export der Personenbilder: " + exception.Message, exception);
            }
        }

        private static bool ExportLocationImages(Location location, Func<string, string> resolveImage)
        {
            try
            {
                var previous = ReadPreviousFamilyImages("ort_details d join ort o on o.id=d.idort where o.ort=" + ImageSql(location.Name) + " and d.attribut=" + ImageSql(FamilyImagesAttribute) + " order by d.index");
                // Location images use the owner "location", and the save passes the location name
                // as -o. Person and date are left out.
                var images = SaveFamilyImages(location, "location", previous, (path, caption) => SaveFamilyImage(path, caption, null, location.Name, null), resolveImage);
                StoreFamilyImageChunks(
                    (index, chunk) => _storeOrtAttribut(location.Name, FamilyImagesAttribute, index, chunk),
                    images);
                return true;
            }
            catch (Exception exception)
            {
                // Like the person variant, this either returns true or throws an IOException.
                throw new IOException("Fehler beim Export der Ortsbilder: " + exception.Message, exception);
            }
        }

        private static void StoreFamilyImageChunks(Func<int, string, int> write, IEnumerable<FamilyImage> images)
        {
            // Encode turns the images into chunk strings. With no chunks, only the clear runs,
            // which removes the old assignment.
            var chunks = FamilyImage.Encode(images).ToList();
            // Clearing all chunks removes orphan entries from an older, longer assignment list.
            if (write(-1, "") != 0)
            {
                throw new IOException("Bildzuordnungen konnten nicht ersetzt werden.");
            }
            for (var index = 0; index < chunks.Count; index++)
            {
                // Chunks are written at indexes 0..n-1 in order. Reading them back orders by
                // d.index, so their order must not change.
                if (write(index, chunks[index]) != 0)
                {
                    throw new IOException("Bildzuordnungen konnten nicht gespeichert werden.");
                }
            }
        }

        public static void RestoreFamilyImages(IImageProvider provider, IEnumerable<FamilyImage> images,
            Func<FamilyImage, string> retrieve = null, Func<string, string> register = null)
        {
            // The list is copied so the image sequence is enumerated only once. Paths and
            // descriptions then come from the same items in the same order.
            var items = images.ToList();
            var paths = new List<string>();
            foreach (var image in items)
            {
                // By default the file is copied out of the database into the mivenia working
                // directory.
                var path = (retrieve ?? new Func<FamilyImage, string>(RetrieveFamilyImage))(image);
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    throw new IOException("Datenbankbild konnte nicht gelesen werden: " + image.Id);
                }
                // register lets the caller map the retrieved path. An empty result aborts the
                // restore before the provider is changed.
                var registered = register == null ? path : register(path);
                if (string.IsNullOrEmpty(registered))
                {
                    throw new IOException("Bild konnte nicht registriert werden: " + image.Id);
                }
                paths.Add(registered);
            }
            // The provider is changed only after every image has been retrieved and registered.
            // One failure leaves its previous photos untouched.
            provider.PhotoPathes = paths;
            provider.PhotoDescriptions = items.Select(i => i.Description).ToList();
        }

        public static string RetrieveFamilyImage(FamilyImage image)
        {
            // An empty working directory would put the image in the current directory, so this
            // throws first.
            if (string.IsNullOrEmpty(MiveniaCacheDirectory))
            {
                throw new IOException("Kein mivenia-Arbeitsverzeichnis verfügbar.");
            }
            // mivenia stores objects as x<id><extension>.
            var path = Path.Combine(MiveniaCacheDirectory, "x" + image.Id.ToString(CultureInfo.InvariantCulture) + image.Extension);
            // The copy is made every time, even when the file already exists, unlike
            // ImageStore.GetImagePathForId.
            if (_retrieveImage(path, 0) != 0)
            {
                throw new IOException("Datenbankbild nicht verfügbar: " + image.Id);
            }
            return path;
        }

        /// <summary>
        /// With no stored chunks, the location keeps its current photos. Otherwise each image is
        /// copied out through RetrieveFamilyImage and then passed to register.
        /// </summary>
        public static void ImportLocationImages(Location location, Func<string, string> register = null)
        {
            // Chunks are read in index order so Decode gets them in the order they were written.
            var rows = ReadFamilyRows("ort_details d join ort o on o.id=d.idort where o.ort=" + ImageSql(location.CustomName) + " and d.attribut=" + ImageSql(FamilyImagesAttribute) + " order by d.index", new[] { "d.daten" });
            if (rows.Count == 0)
            {
                return;
            }
            RestoreFamilyImages(location, FamilyImage.Decode(rows.Select(r => r[0])), null, register);
        }
        #endregion
    }
}
