/*
 * Gives gender, frequency and related-name lookups for first names, drawing on a compressed name
 * database plus a file of user-added names. On first access, the singleton Instance decompresses
 * names.glb into the temp folder and parses the fixed-width name file into _hashGlobalNames, keyed
 * by normalized spelling. It then links short forms to their long forms and merges in the user
 * names, whose file AddName and RemoveName rewrite. Queries normalize the input with
 * NameInfo.Normalize, look at every entry under that key and fold their genders with Combine;
 * unknown names can yield near-miss suggestions via an edit distance. Configure should run before
 * the first Instance access so user names load from the intended folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using com.mivenia.framework.common;
using com.mivenia.framework.common.compression;
using com.mivenia.framework.common.logging;

namespace com.mivenia.family.businessobjects.person
{
    /// <summary>
    /// Keeps all entries in two dictionaries keyed by normalized name; a key can hold several
    /// NameInfo entries, and list[0] serves as the representative for listings and single-value
    /// queries.
    /// </summary>
    public class NameMachine
    {
        /// <summary>
        /// Starts as the bare name of the text file inside the compressed archive;
        /// ReadNamesFromFiles replaces it with the full path in the temp folder, so it cannot be a
        /// constant.
        /// </summary>
        private String _nameDatabase = "nam_dict.txt";
        
        /// <summary>
        /// Written by StoreUserNames and read by ReadUserExtensions, one 'name|gender' line per
        /// user entry, in the folder given to Configure or else the temp folder.
        /// </summary>
        private const string NameDatabaseUser = "nam_dict.usr";
        /// <summary>
        /// Searched for first relative to the current directory, then next to the entry assembly.
        /// </summary>
        private const string NameDatabaseCompressed = "names.glb";

        /// <summary>
        /// nut für Testzwecke!
        /// </summary>
        private static string _dataFolder;

        /// <summary>
        /// Created and loaded on the first access to Instance; later accesses return the same
        /// object with its loaded dictionaries.
        /// </summary>
        private static NameMachine _singleInstance;
        /// <summary>
        /// Minimum frequency for the filtered listings; 0 means no frequency filter, and the setter
        /// keeps it within 0 to 13, the range Hex2Int produces.
        /// </summary>
        private int _filterFrequency;
        /// <summary>
        /// Null means no country filter; NamesFiltered and the correction search in QueryGender
        /// read it.
        /// </summary>
        private Country? _filterCountry;
        /// <summary>
        /// Maps each normalized name to every entry sharing that normalization: lines from the
        /// global file and user-added names alike, so user names are searchable here too.
        /// </summary>
        private readonly Dictionary<string, List<NameInfo>> _hashGlobalNames = new Dictionary<string, List<NameInfo>>();
        /// <summary>
        /// Holds only user-added entries under the same normalized keys; StoreUserNames writes it,
        /// and RemoveName acts only on its keys.
        /// </summary>
        private readonly Dictionary<string, List<NameInfo>> _hashUserNames = new Dictionary<string, List<NameInfo>>();

        #region static stuff

        public static NameMachine Instance
        {
            get
            {
                // The first access reads and decompresses the database, and throws
                // ArgumentException when names.glb cannot be found.
                if (_singleInstance == null)
                {
                    _singleInstance = new NameMachine();
                    _singleInstance.ReadNamesFromFiles();
                }
                return _singleInstance;
            }
        }

        
        /// <summary>
        /// FilePathUserDatabase reads this value at every access, so calling Configure before the
        /// first Instance access decides where user names are loaded from.
        /// </summary>
        public static void Configure(string dataFolder)
        {
            _dataFolder = dataFolder;
        }

        private static readonly ILog Logger = LogManager.GetLogger(typeof(NameMachine));

        #endregion

        #region public getter

        /// <summary>
        /// Builds a sorted list of display names from the Country enum, splitting combined members
        /// such as Arabia_Persia into two entries, so 55 members yield 58 strings; GetCountry's
        /// substring search accepts each of them.
        /// </summary>
        public IEnumerable<String> Countries
        {
            get
            {
                var countries = new List<String>();
                foreach (Country c in Enum.GetValues(typeof(Country)))
                {
                    var country = c.ToString();
                    if (country.Contains("_"))
                    { //add 2 countries
                        foreach (var s in country.Split('_'))
                        {
                            countries.Add(s.Replace("_", ""));
                        }
                    }
                    else
                        countries.Add(country);
                }
                countries.Sort();
                return countries;
            }
        }

        /// <summary>
        /// Counts distinct normalized keys, not entries; several file lines sharing one
        /// normalization count once.
        /// </summary>
        public int CountNames
        {
            get { return _hashGlobalNames.Count; }
        }

        #endregion

        public int FilterFrequency
        {
            get { return _filterFrequency; }
            set
            {
                // Values outside 0 to 13 are ignored without notice and the previous value stays;
                // setting 14 after 5 keeps 5.
                if (value >= 0 && value <= 13)
                    _filterFrequency = value;
            }
        }

        public Country? FilterCountry
        {
            get { return _filterCountry; }
            set { _filterCountry = value; }
        }

        /// <summary>
        /// Yields one name per key, taken from the first entry, in dictionary order rather than
        /// sorted.
        /// </summary>
        public IEnumerable<String> AllNames
        {
            get
            {
                foreach (var lst in _hashGlobalNames.Values)
                { //the number of ShortNames is > number of LongNames
                    yield return lst[0].Name;
                }
            }
        }

        /// <summary>
        /// Same as AllNames, but over user-added keys only.
        /// </summary>
        public IEnumerable<String> UserExtendedNames
        {
            get
            {
                foreach (var lst in _hashUserNames.Values)
                { //the number of ShortNames is > number of LongNames
                    yield return lst[0].Name;
                }
            }
        }

        /// <summary>
        /// Lists only keys whose first entry contained '&lt;' markup when loaded, formatted as
        /// 'Name: globalFrequency'.
        /// </summary>
        public IEnumerable<String> AllUniCodeNames
        {
            get
            {
                foreach (var lst in _hashGlobalNames.Values)
                { //the number of ShortNames is > number of LongNames
                    if (lst[0].HasSpecialChars)
                        yield return lst[0].Name + ": " + lst[0].GlobalFrequency;
                }
            }
        }

        /// <summary>
        /// Uses the global frequency only, even when a country filter is set.
        /// </summary>
        public IEnumerable<String> NamesWithFilteredFrequency
        {
            get { return Names(_filterFrequency); }
        }

        /// <summary>
        /// With no country this falls back to AllNames; with a country it yields keys whose
        /// regional frequency there is above 0.
        /// </summary>
        public IEnumerable<String> NamesOfFilteredCountry
        {
            get
            {
                return _filterCountry == null
                       ? AllNames
                       : Names(_filterCountry.Value);
            }
        }

        public IEnumerable<String> NamesFiltered
        {
            get
            {
                // Picks a branch by which filters are set: both gives names at or above the
                // frequency in that country; country only gives names occurring there at all;
                // frequency only gives names at or above it globally; neither gives every name. A
                // country filter with frequency 0 takes the country-only branch.
                return (_filterCountry != null && _filterFrequency > 0)
                            ? Names(_filterCountry.Value, _filterFrequency)
                            : _filterCountry != null
                                ? NamesOfFilteredCountry
                                : _filterFrequency <= 0
                                    ? AllNames
                                    : NamesWithFilteredFrequency;
            }
        }

        /// <summary>
        /// stores the user dictionary folder in the same path
        /// where the inputfile exists
        /// </summary>
        private static String FilePathUserDatabase
        {
            get
            {
                // Without Configure, every access logs a warning and falls back to the temp
                // folder.
                if (string.IsNullOrEmpty(_dataFolder))
                {
                    //folder from testing
                    var path = Path.Combine(Path.GetTempPath(),
                            NameDatabaseUser);
                    Logger.Warn("Verwende temp Verzeichnis für benutzerspezifische Namen: " + path);
                    return path;
                }
                return Path.Combine(_dataFolder, NameDatabaseUser);
            }
        }

        #region public methods

        /// <summary>
        /// Fixes the casing and joins a two-part name with '+', the form compound names take in the
        /// global file, then adds it to both dictionaries and rewrites the user file. 'anna MARIA'
        /// becomes 'Anna+Maria', which NameInfo stores as 'Annamaria' with long names 'Anna Maria'
        /// and 'Anna-Maria' under the key 'ANNAMARIA'.
        /// </summary>
        public void AddName(string name, Gender gender)
        {
            using (LogManager.GetTracer(Logger))
            {
                //max 2 parts:
                //upcase first letter, downcase rest
                //add "+" between parts

                var sb = "";

                if (!name.Contains(" "))
                    sb = UpCaseName(name);
                else
                {
                    // Splits on single spaces, so two adjacent spaces produce an empty part, and
                    // UpCaseName's Substring(1) then throws ArgumentOutOfRangeException.
                    var parts = name.Split(' ');
                    if (parts.Length > 2)
                        throw new Exception("Namen dürfen maximal aus 2 Teilen bestehen.");
                    foreach (var item in parts)
                    {
                        sb += " " + UpCaseName(item);
                    }
                }

                // Trim drops the space the loop puts before the first part; the one space left
                // between the parts becomes '+'.
                sb = sb.Trim();
                sb = sb.Replace(" ", "+");

                // storeIt true rewrites the user file at once; adding the same name twice puts a
                // second entry under the same key.
                AddNameInternal(sb, gender, true);
            }
        }

        /// <summary>
        /// Needs at least one character; the first is uppercased and the rest lowercased, so
        /// 'mARIA' gives 'Maria'.
        /// </summary>
        private static string UpCaseName(string name)
        {
            var end = name.Substring(1).ToLower();
            return name.Substring(0, 1).ToUpper() + end;
        }

        /// <summary>
        /// Acts only on names the user added; a name found only in the global file is left alone.
        /// When it does act, the whole key also leaves the global dictionary, including any
        /// global-file entries with the same normalization, until the next load reads them again.
        /// </summary>
        public void RemoveName(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                var normName = NameInfo.Normalize(name);
                if (!_hashUserNames.ContainsKey(normName))
                    return;

                _hashUserNames.Remove(normName);
                _hashGlobalNames.Remove(normName);

                // When the last user name is gone, StoreUserNames writes nothing, so the file goes
                // with it; otherwise the removed names would return on the next load.
                if (_hashUserNames.Count == 0)
                    File.Delete(FilePathUserDatabase);
                StoreUserNames();
            }
        }
        #endregion

        /// <summary>
        /// UniSex counts as male here and as female in IsFemale, so a unisex name passes both
        /// checks.
        /// </summary>
        public static bool IsMale(Gender gender)
        {
            using (LogManager.GetTracer(Logger))
                return gender == Gender.Male || gender == Gender.MaleIfFirstPart || gender == Gender.MostlyMale || gender == Gender.UniSex;
        }

        public static bool IsFemale(Gender gender)
        {
            using (LogManager.GetTracer(Logger))
                return gender == Gender.Female || gender == Gender.FemaleIfFirstPart || gender == Gender.MostlyFemale || gender == Gender.UniSex;
        }

        /// <summary>
        /// True for every definite or leaning gender and false only for UniSex, Unknown and NotSet;
        /// QueryGender uses it to decide when to consult user names.
        /// </summary>
        public static bool IsMaleOrFemale(Gender gender)
        {
            using (LogManager.GetTracer(Logger))
                return gender != Gender.UniSex && gender != Gender.Unknown && gender != Gender.NotSet;
        }

        #region constructor

        public NameMachine()
        {

        }

        #endregion

        /// <summary>
        /// Both filters return to their off values, which make NamesFiltered return AllNames.
        /// </summary>
        public void ResetFilter()
        {
            using (LogManager.GetTracer(Logger))
            {
                _filterCountry = null;
                _filterFrequency = 0;
            }
        }

        #region static methods

        /// <summary>
        /// Matches case-insensitively by substring and returns the first member, in declaration
        /// order, whose name contains the input. 'land' returns Ireland, the first member
        /// containing LAND, and 'persia' returns Arabia_Persia; no match returns null.
        /// </summary>
        public static Country? GetCountry(string countryName)
        {
            using (LogManager.GetTracer(Logger))
            {
                var s = countryName.Trim().ToUpper();
                var values = Enum.GetValues(typeof(Country));
                var counter = 0;
                foreach (var value in values)
                {
                    if (value.ToString().Trim().ToUpper().Contains(s))
                        return (Country)counter;
                    counter++;
                }
                return null;
            }
        }

        /// <summary>
        /// Returns null instead of passing on the exception when the converter rejects the text.
        /// </summary>
        public static Gender? GetGender(string gender)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    Gender g = String2Gender(gender);
                    return g;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
        #endregion

        #region public generic queries

        #region query long name

        public int CountLongNamesForName(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                var normName = NameInfo.Normalize(name);
                // Reads only the first entry under the key, while GetLongNamesForName merges all
                // entries, so the two can disagree.
                return _hashGlobalNames.ContainsKey(normName) ? GetNameInfo(normName).CountLongNames : 0;
            }
        }

        public IEnumerable<String> GetLongNamesForName(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                var normName = NameInfo.Normalize(name);
                // Merges the long names of every entry under the key, without duplicates, and
                // sorts them; an unknown name yields an empty list, not null.
                if (_hashGlobalNames.ContainsKey(normName))
                {
                    var lstLongNames = new List<string>();
                    foreach (var i in _hashGlobalNames[normName])
                    {
                        foreach (var longname in i.LongNames)
                        {
                            if (!lstLongNames.Contains(longname))
                                lstLongNames.Add(longname);
                        }
                    }
                    lstLongNames.Sort();
                    return lstLongNames;
                }
                return new List<string>();
            }
        }

        #endregion

        #region query short name

        public IEnumerable<String> GetShortNamesForName(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                var normName = NameInfo.Normalize(name);
                // Short names exist only on long-form entries, which BuildUpLongAndShortNames
                // fills; other names return an empty list.
                if (_hashGlobalNames.ContainsKey(normName))
                {
                    var lstShortNames = new List<string>();
                    foreach (var i in _hashGlobalNames[normName])
                    {
                        foreach (var longname in i.ShortNames)
                        {
                            if (!lstShortNames.Contains(longname))
                                lstShortNames.Add(longname);
                        }
                    }
                    lstShortNames.Sort();
                    return lstShortNames;
                }
                return new List<string>();
            }
        }

        public int CountShortNamesForName(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                var normName = NameInfo.Normalize(name);
                return _hashGlobalNames.ContainsKey(normName) ? GetNameInfo(normName).CountShortNames : 0;
            }
        }

        #endregion

        #region query gender

        public bool IsKnownName(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Compares normalized forms, so spellings that normalize alike, such as 'Jürgen'
                // and 'Juergen', both count as known.
                var normName = NameInfo.Normalize(name);
                return _hashGlobalNames.ContainsKey(normName);
            }
        }

        /// <summary>
        /// Folds the genders of all entries under the key with Combine, starting from Unknown, so a
        /// single entry returns its own gender, and entries Male and Female give UniSex.
        /// </summary>
        public Gender QueryGender(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                var normName = NameInfo.Normalize(name);
                if (_hashGlobalNames.ContainsKey(normName))
                {
                    // ReSharper disable PossibleInvalidOperationException
                    var lstNameInfo = _hashGlobalNames[normName];
                    var gender = Gender.Unknown;
                    foreach (var info in lstNameInfo)
                    {
                        gender = Combine(gender, info.GenderOfName);
                    }
                    return gender;
                }
                return Gender.Unknown;
            }
        }

        public Gender QueryGender(string name, Country? country)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!country.HasValue)
                    return QueryGender(name);

                var normName = NameInfo.Normalize(name);
                if (_hashGlobalNames.ContainsKey(normName))
                {
                    // ReSharper disable PossibleInvalidOperationException
                    var lstNameInfo = _hashGlobalNames[normName];
                    var gender = Gender.Unknown;
                    foreach (var info in lstNameInfo)
                    {
                        // Only entries with a regional frequency above 0 for the country take
                        // part; if none do, the result stays Unknown even though the name is
                        // known.
                        if (info.GetFrequency((Country)country) > 0)
                            gender = Combine(gender, info.GenderOfName);
                    }
                    return gender;
                }
                return Gender.Unknown;
            }
        }

        public Gender QueryGender(string name, Country? country, int frequency, out List<KeyValuePair<string, int>> corrected)
        {
            using (LogManager.GetTracer(Logger))
            {
                // For known names, returns the combined gender of entries at or above the
                // frequency in that country, and the correction list stays empty. For unknown
                // names, returns Unknown and collects every entry one edit away that reaches the
                // frequency, as unsorted (name, global frequency) pairs.
                if (!country.HasValue)
                    return QueryGender(name, frequency, out corrected);

                corrected = new List<KeyValuePair<string, int>>();
                var normName = NameInfo.Normalize(name);
                if (_hashGlobalNames.ContainsKey(normName))
                {
                    var lstNameInfo = _hashGlobalNames[normName];
                    var gender = Gender.Unknown;
                    foreach (var info in lstNameInfo)
                    {
                        if (info.GetFrequency((Country)country) >= frequency)
                            gender = Combine(gender, info.GenderOfName);
                    }
                    return gender;
                }
                //siehe auch InputBoxValidatingHandler.txtboxFirstName_Validating_QueryGenderWithDistance
                foreach (var lstInfo in _hashGlobalNames.Values)
                {
                    foreach (var info in lstInfo)
                    {
                        // Distance below 2 here means exactly one insertion, deletion or
                        // substitution, since an exact match would already have been found as a
                        // key; 'MARCUS' and 'MARKUS' differ by one substitution.
                        if (Distance(normName, info.NameNormalized) < 2 && info.GetFrequency((Country)country) >= frequency)
                            corrected.Add(new KeyValuePair<string, int>(info.Name, info.GlobalFrequency));
                    }
                }
                return Gender.Unknown;
            }
        }

        /// <summary>
        /// Like the country overload, but tests the global frequency; with frequency 0 or 1 every
        /// entry passes, because GlobalFrequency is at least 1.
        /// </summary>
        public Gender QueryGender(string name, int frequency, out List<KeyValuePair<string, int>> corrected)
        {
            using (LogManager.GetTracer(Logger))
            {
                corrected = new List<KeyValuePair<string, int>>();
                var normName = NameInfo.Normalize(name);
                if (_hashGlobalNames.ContainsKey(normName))
                {
                    // ReSharper disable PossibleInvalidOperationException
                    //assert (0 < frequency < 14)
                    var lstNameInfo = _hashGlobalNames[normName];
                    var gender = Gender.Unknown;
                    foreach (var info in lstNameInfo)
                    {
                        if (info.GlobalFrequency >= frequency)
                            gender = Combine(gender, info.GenderOfName);
                            
                    }
                    return gender;
                }
                //siehe auch InputBoxValidatingHandler.txtboxFirstName_Validating_QueryGenderWithDistance
                foreach (var lstInfo in _hashGlobalNames.Values)
                {
                    foreach (var info in lstInfo)
                    {
                        if (Distance(normName, info.NameNormalized) < 2 && info.GlobalFrequency >= frequency)
                            corrected.Add(new KeyValuePair<string, int>(info.Name, info.GlobalFrequency));
                    }
                }
                return Gender.Unknown;
            }
        }

        /// <summary>
        /// The arguments are compared in swapped order, so sorting with it gives descending ordinal
        /// order by name.
        /// </summary>
        private static int CompareKeys(KeyValuePair<String, int> a, KeyValuePair<String, int> b)
        {
            return string.CompareOrdinal(b.Key, a.Key);
        }

        /// <summary>
        /// Falls back to user-added genders when the global result is UniSex or Unknown, so a user
        /// can settle an ambiguous name. For unknown names it suggests entries one edit away,
        /// limited by the current country and frequency filters and sorted with CompareKeys.
        /// </summary>
        public Gender QueryGender(string name, out List<KeyValuePair<string, int>> corrected)
        {
            using (LogManager.GetTracer(Logger))
            {
                corrected = new List<KeyValuePair<string, int>>();
                var normName = NameInfo.Normalize(name);
                if (_hashGlobalNames.ContainsKey(normName))
                {
                    // ReSharper disable PossibleInvalidOperationException
                    var lstNameInfo = _hashGlobalNames[normName];
                    var gender = Gender.Unknown;
                    foreach (var info in lstNameInfo)
                    {
                        gender = Combine(gender, info.GenderOfName);
                    }
                    //pön-namen?
                    if (!IsMaleOrFemale(gender) && _hashUserNames.ContainsKey(normName))
                    {
                        // Starts again from Unknown with user entries only, so the global entries
                        // no longer count; if the user entries also conflict, UniSex or Unknown
                        // comes back.
                        gender = Gender.Unknown;
                        foreach (var userInfo in _hashUserNames[normName])
                        {
                            gender = Combine(gender, userInfo.GenderOfName);
                        }
                    }
                    return gender;
                }
                //siehe auch InputBoxValidatingHandler.txtboxFirstName_Validating_QueryGenderWithDistance
                foreach (var lstInfo in _hashGlobalNames.Values)
                {
                    foreach (var info in lstInfo)
                    {
                        // Without a country filter, FilterFrequency is not applied either.
                        if (_filterCountry == null
                            || info.GetFrequency((Country)_filterCountry) >= _filterFrequency)
                        {
                            if (Distance(normName, info.NameNormalized) < 2)
                                corrected.Add(new KeyValuePair<string, int>(info.Name, info.GlobalFrequency));
                        }
                    }
                    // Sorting inside the outer loop re-sorts after each key, leaving the final
                    // list in descending ordinal order. A name can appear more than once when
                    // several entries under one key qualify.
                    corrected.Sort(CompareKeys);
                }
                return Gender.Unknown;
            }
        }

        /// <summary>
        /// the first name must be a known name
        /// the rest are accepted as is
        /// 
        /// no filter for countries is used
        /// 
        /// ¿how to deal with Maria-Helena?
        /// 
        /// </summary>
        /// <param name="name"></param>
        /// <param name="corrected"></param>
        /// <returns></returns>
        public Gender QueryGender(string name, out List<string> corrected)
        {
            using (LogManager.GetTracer(Logger))
            {
                corrected = new List<string>();
                // Splits on spaces and commas and looks up only the first token; input with no
                // tokens makes First() throw InvalidOperationException.
                var splittedNameString = name.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries);
                List<KeyValuePair<string, int>> correctedFirstName;
                var gender = QueryGender(splittedNameString.First(), out correctedFirstName);
                // Each suggestion for the first token is joined with the remaining tokens by
                // single spaces; if the first token of 'Marcus, B' is unknown and one suggestion
                // is Markus, the result holds 'Markus B'.
                if (gender == Gender.Unknown)
                {
                    foreach (var firstNamePart in correctedFirstName)
                    {
                        var correctedFullName = new List<string>(){firstNamePart.Key};
                        for (var i = 1; i < splittedNameString.Length; i++)
                        {
                            correctedFullName.Add(splittedNameString[i]);
                        }
                        corrected.Add(string.Join(" ", correctedFullName.ToArray()));
                    }
                }

                return gender;
            }
        }

        #endregion

        #region query frequency

        /// <summary>
        /// Lists 'Country: n' for every country where an entry's regional frequency is above 0,
        /// plus one 'Global: n' line per distinct global value, sorted as strings. Country lines
        /// coming from different entries are not deduplicated.
        /// </summary>
        public IEnumerable<String> FrequenciesOfName(string name)
        {
            using (LogManager.GetTracer(Logger))
            {
                var lstFound = new List<string>();
                var normName = NameInfo.Normalize(name);
                if (_hashGlobalNames.ContainsKey(normName))
                {
                    foreach (var nameInfo in _hashGlobalNames[normName])
                    {
                        // ReSharper disable PossibleInvalidOperationException
                        foreach (Country country in Enum.GetValues(typeof(Country)))
                        {
                            var frequency = nameInfo.GetFrequency((Country)country);
                            if (frequency > 0)
                                lstFound.Add(country + ": " + frequency);
                        }
                        var global = "Global: " + nameInfo.GlobalFrequency;
                        if (!lstFound.Contains(global))
                            lstFound.Add(global);
                    }
                    lstFound.Sort();
                }
                return lstFound;
            }
        }

        /// <summary>
        /// Uses only the first entry; a null country returns the global frequency, and an unknown
        /// name returns 0.
        /// </summary>
        public int FrequencyOfNameInCountry(string name, Country? country)
        {
            using (LogManager.GetTracer(Logger))
            {
                var normName = NameInfo.Normalize(name);
                if (_hashGlobalNames.ContainsKey(normName))
                {
                    var info = GetNameInfo(normName);
                    return country != null ? info.GetFrequency((Country)country) : info.GlobalFrequency;
                }
                return 0;
            }
        }

        /// <summary>
        /// With a null country every key is returned, because GlobalFrequency is never below 1.
        /// </summary>
        public IEnumerable<String> Names(Country? country)
        {
            foreach (var list in _hashGlobalNames.Values)
            { //the number of ShortNames is > number of LongNames
                var info = list[0];
                if (country == null)
                {
                    if (info.GlobalFrequency > 0)
                        yield return info.Name;
                }
                else if (info.GetFrequency((Country)country) > 0)
                    yield return info.Name;
            }
        }

        /// <summary>
        /// Formats the global value with '(global)' or, for a country, the regional value with
        /// '(lokal)'; the null-country branch returns every key without a frequency test.
        /// </summary>
        public IEnumerable<String> NamesAndFrequency(Country? country)
        {
            foreach (var list in _hashGlobalNames.Values)
            { //the number of ShortNames is > number of LongNames
                var info = list[0];
                if (country == null)
                    yield return info.GlobalFrequency + "\t(global) : " + info.Name;
                else if (info.GetFrequency((Country)country) > 0)
                    yield return info.GetFrequency((Country)country) + "\t(lokal)  : " + info.Name;
            }
        }

        /// <summary>
        /// Same as Names(country), but with a threshold of at least frequency; frequency 0 in the
        /// country branch also returns names that are absent from that country.
        /// </summary>
        public IEnumerable<String> Names(Country? country, int frequency)
        {
            foreach (var list in _hashGlobalNames.Values)
            { //the number of ShortNames is > number of LongNames
                var info = list[0];
                if (country == null)
                {
                    if (info.GlobalFrequency >= frequency)
                        yield return info.Name;
                }
                else if (info.GetFrequency((Country)country) >= frequency)
                    yield return info.Name;
            }
        }

        public IEnumerable<String> Names(int frequency)
        {
            foreach (var list in _hashGlobalNames.Values)
            { //the number of ShortNames is > number of LongNames
                var info = list[0];
                if (info.GlobalFrequency >= frequency)
                    yield return info.Name;
            }
        }

        public IEnumerable<String> NamesAndFrequency(Country? country, int frequency)
        {
            foreach (var list in _hashGlobalNames.Values)
            { //the number of ShortNames is > number of LongNames
                var info = list[0];
                if (country == null)
                {
                    if (info.GlobalFrequency >= frequency)
                        yield return info.GlobalFrequency + "\t(global) : " + info.Name;
                }
                else if (info.GetFrequency((Country)country) >= frequency)
                    yield return info.GetFrequency((Country)country) + "\t(lokal)  : " + info.Name;
            }
        }

        public IEnumerable<String> NamesAndFrequency(int frequency)
        {
            foreach (var list in _hashGlobalNames.Values)
            { //the number of ShortNames is > number of LongNames
                var info = list[0];
                if (info.GlobalFrequency >= frequency)
                    yield return info.GlobalFrequency + "\t(global) : " + info.Name;
            }
        }

        public IEnumerable<String> NamesAndFrequency()
        {
            foreach (var list in _hashGlobalNames.Values)
            { //the number of ShortNames is > number of LongNames
                var info = list[0];
                yield return info.GlobalFrequency + "\t(global) : " + info.Name;
            }
        }

        
        #endregion
        #endregion


        /// <summary>
        /// Passes ' ' as the global frequency, which Hex2Int turns into 0 and the constructor
        /// raises to 1, so user names get global frequency 1 and no regional frequencies. One
        /// shared NameInfo object goes into both dictionaries.
        /// </summary>
        private void AddNameInternal(string name, Gender gender, bool storeIt)
        {
            var nameInfo = new NameInfo(gender, name, ' ');

            AddUserNameInfo(nameInfo.NameNormalized, nameInfo);
            AddNameInfo(nameInfo.NameNormalized, nameInfo);

            if (storeIt)
                StoreUserNames();
        }

        private void AddNameInfo(string name, NameInfo nameInfo)
        {
            // Appends to the key's list when one exists, so entries normalizing alike accumulate,
            // and insertion order decides which entry becomes list[0].
            if (_hashGlobalNames.ContainsKey(name))
            {
                _hashGlobalNames[name].Add(nameInfo);
                return;
            }
            var lstNameInfo = new List<NameInfo> { nameInfo };
            _hashGlobalNames[name] = lstNameInfo;
        }

        private void AddUserNameInfo(string name, NameInfo nameInfo)
        {
            if (_hashUserNames.ContainsKey(name))
            {
                _hashUserNames[name].Add(nameInfo);
                return;
            }
            var lstNameInfo = new List<NameInfo> { nameInfo };
            _hashUserNames[name] = lstNameInfo;
        }

        private void StoreUserNames()
        {
            // Rewrites the whole file in UTF-8 from the user dictionary; each line holds the
            // display name as NameInfo stored it, not the '+' form.
            if (_hashUserNames.Count > 0)
            {
                using (TextWriter w = new StreamWriter(FilePathUserDatabase, false, Encoding.UTF8))
                {
                    var i = 0;
                    foreach (var lst in _hashUserNames.Values)
                    {
                        foreach (var info in lst)
                        {
                            i++;
                            w.WriteLine(info.Name + "|" + Gender2String(info.GenderOfName));
                        }
                        
                    }
                    Logger.Info("Number of user names stored: " + i);
                }
            }
        }

        private NameInfo GetNameInfo(string name)
        {
            // Callers must check ContainsKey first, or the indexer throws KeyNotFoundException.
            return _hashGlobalNames[name][0];
        }

        /// <summary>
        /// Equal values stay, UniSex wins over anything, and Unknown or NotSet give way to the
        /// other value. Male against any female value, or Female against any male value, gives
        /// UniSex; Female with MostlyFemale or FemaleIfFirstPart gives MostlyFemale, and the male
        /// side works alike. Every other pair, such as MostlyMale with MostlyFemale, logs a warning
        /// and returns a, so the result then depends on argument order.
        /// </summary>
        private static Gender Combine(Gender a, Gender b)
        {
            if (a == b)
                return a;
            //same gender
            if (a == Gender.UniSex || b == Gender.UniSex)
                return Gender.UniSex; //global or one unisex
            if (a == Gender.Unknown || a == Gender.NotSet)
                return b;
            if (b == Gender.Unknown || b == Gender.NotSet)
                return a;
            //one is known
            if ((a == Gender.Male && b == Gender.Female)
                || (a == Gender.Male && b == Gender.MostlyFemale)
                || (a == Gender.Male && b == Gender.FemaleIfFirstPart)
                || (b == Gender.Male && a == Gender.Female)
                || (b == Gender.Male && a == Gender.MostlyFemale)
                || (b == Gender.Male && a == Gender.FemaleIfFirstPart))
            {
                return Gender.UniSex;
            }
            if ((a == Gender.Female && b == Gender.Male)
                || (a == Gender.Female && b == Gender.MostlyMale)
                || (a == Gender.Female && b == Gender.MaleIfFirstPart)
                || (b == Gender.Female && a == Gender.Male)
                || (b == Gender.Female && a == Gender.MostlyMale)
                || (b == Gender.Female && a == Gender.MaleIfFirstPart))
            {
                return Gender.UniSex;
            }
            if ((a == Gender.MostlyFemale && b == Gender.Female)
                || (a == Gender.FemaleIfFirstPart && b == Gender.Female)
                || (b == Gender.MostlyFemale && a == Gender.Female)
                || (b == Gender.FemaleIfFirstPart && a == Gender.Female))
            {
                return Gender.MostlyFemale;
            }
            if ((a == Gender.MostlyMale && b == Gender.Male)
                || (a == Gender.MostlyMale && b == Gender.MaleIfFirstPart)
                || (b == Gender.MostlyMale && a == Gender.Male)
                || (b == Gender.MostlyMale && a == Gender.MaleIfFirstPart))
            {
                return Gender.MostlyMale;
            }
            //combruch eommen e.g. Male + Femaleifeirstpart
            Logger.Warn("combination of gender " + a + " and " + b + " is " + a);
            return a;
        }

        #region reading from file

        /// <summary>
        /// The order of steps matters: long names can only be resolved once the global file has
        /// been read in full, and user names are added last, so they come after global entries in
        /// each key's list. The decompressed text file is deleted at the end, leaving the data only
        /// in the dictionaries.
        /// </summary>
        private void ReadNamesFromFiles()
        {
            var fileName = NameDatabaseCompressed;

            // When names.glb is missing relative to the current directory, the folder of the entry
            // assembly is tried; a miss there throws with the full path.
            if (!File.Exists(NameDatabaseCompressed))
            { //there might be a relative path that is not evaluated correct
                //e.g. when running in testrunner
                var pathApp = Assembly.GetEntryAssembly().Location;
                if (!string.IsNullOrEmpty(pathApp))
                {
                    var directory = Path.GetDirectoryName(pathApp);
                    if (!string.IsNullOrEmpty(directory))
                    {
                        var path2Name = Path.Combine(directory, NameDatabaseCompressed);
                        if (!File.Exists(path2Name))
                            throw new ArgumentException("Names data file is missing at: " + path2Name);
                        fileName = path2Name;
                    }
                }
                if (!File.Exists(fileName))
                    throw new ArgumentException("Names data file is missing: names.glb");

            }

            var directoryName = Path.GetTempPath();
            // Unpacks into the temp folder, where ReadGlobalNamesFile then opens the file named by
            // _nameDatabase.
            Compressor.DecompressFile(fileName, directoryName);
            _nameDatabase = Path.Combine(directoryName, _nameDatabase);
            

            //LongNames are not in the name databases, must be filled afterwards
            var lstLongNamesFound = new List<NameInfo>();

            #region read global name database
            ReadGlobalNamesFile(lstLongNamesFound);
            #endregion

            //now build up all long names and short names
            BuildUpLongAndShortNames(lstLongNamesFound);

            #region read user extensions, if available
            ReadUserExtensions();
            #endregion

            File.Delete(_nameDatabase);
        }

        /// <summary>
        /// Each line needs a '|' followed by a gender text; names go through AddNameInternal
        /// without storing, so loading does not rewrite the file.
        /// </summary>
        private void ReadUserExtensions()
        {
            if (File.Exists(FilePathUserDatabase))
            {
                using (TextReader r = new StreamReader(FilePathUserDatabase, Encoding.Default))
                {
                    while (true)
                    {
                        var line = r.ReadLine();
                        if (line == null)
                            break;
                        var splittedLine = line.Split('|');
                        var gender = String2Gender(splittedLine[1].Trim());
                        AddNameInternal(splittedLine[0], gender, false);
                    }
                }
            }
        }

        /// <summary>
        /// Parses fixed-width lines: columns 0 to 2 hold the gender code, 3 to 28 the name, 30 the
        /// global frequency digit, and from 31 on one frequency digit per country in enum order.
        /// Lines starting with '#' are skipped, as are lines whose gender converts to NotSet; an
        /// empty line makes line[0] throw.
        /// </summary>
        private void ReadGlobalNamesFile(ICollection<NameInfo> lstLongNamesFound)
        {
            using (TextReader r = new StreamReader(_nameDatabase, Encoding.Default))
            {
                while (true)
                {
                    var line = r.ReadLine();
                    if (line == null)
                        break;
                    if (line[0] == '#')
                        continue; //this line is a comment

                    var gender = String2Gender(line.Substring(0, 3).Trim());
                    if (gender == Gender.NotSet)
                        continue; // invalid gender
                    var nameInfo = new NameInfo(gender, line.Substring(3, 26).Trim(), line[30]);
                    foreach (Country country in Enum.GetValues(typeof(Country)))
                    {
                        // The column is 31 plus the country's value, so Germany (12) reads column
                        // 43 and Others (54) reads column 85; each data line therefore needs at
                        // least 86 characters.
                        nameInfo.SetRegionalFrequency(line[31 + (int)country], country);
                    }
                    AddNameInfo(nameInfo.NameNormalized, nameInfo);
                    // Entries with gender Unknown are references to a long form and are collected
                    // for BuildUpLongAndShortNames.
                    if (nameInfo.LongNameFound)
                        lstLongNamesFound.Add(nameInfo);
                }
            }
        }

        /// <summary>
        /// For each reference entry, every entry under its key takes the first of the reference's
        /// long names whose first entry is a real name rather than another reference.
        /// UpdateFromLongName then copies gender and long names across and records the short form
        /// on the long-form entry.
        /// </summary>
        private void BuildUpLongAndShortNames(IEnumerable<NameInfo> lstLongNamesFound)
        {
            foreach (var nameinfoWithLongName in lstLongNamesFound)
            {
                foreach (var nameinfo in _hashGlobalNames[nameinfoWithLongName.NameNormalized])
                {
                    foreach (var longName in nameinfoWithLongName.LongNames)
                    {
                        var normBevorName = NameInfo.Normalize(longName);
                        if (_hashGlobalNames.ContainsKey(normBevorName))
                        {
                            var info = GetNameInfo(normBevorName);
                            if (!info.LongNameFound)
                            {
                                nameinfo.UpdateFromLongName(info);
                                // Stops after the first usable long name. This also ends the
                                // enumeration of LongNames before another pass could run over a
                                // list that UpdateFromLongName may have grown when nameinfo is the
                                // reference entry itself, which List enumeration would reject.
                                break;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        private static Gender String2Gender(string genderString)
        {
            // Serves both the three-character code in the global file and the gender text in the
            // user file, so both files share the converter's format; Gender2String writes that
            // same format back.
            return Converter.ConvertFrom<Gender>(genderString);
        }

        private static String Gender2String(Gender gender)
        {
            return Converter.ConvertToString<Gender>(gender);
        }

        /// <summary>
        /// comparing strings and determining the number of operations for equality 
        /// = delta
        /// </summary>
        /// <param name="s"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        private static int Distance(string s, string t)
        {
            // Levenshtein edit distance by dynamic programming, where d[i,j] is the cost of
            // turning the first i characters of s into the first j of t. For 'MARC' against
            // 'MARK', the diagonal carries 0 through the first three letters and the last pair
            // costs 1, so the result is 1.
            var n = s.Length;
            var m = t.Length;
            var d = new int[n + 1, m + 1];
            // Step 1
            if (n == 0)
                return m;

            if (m == 0)
                return n;

            // Step 2
            for (var k = 0; k <= n; d[k, 0] = k++) ;

            // The first row and column hold the cost of reaching a prefix from the empty string,
            // that is j insertions or k deletions.
            for (var j = 0; j <= m; d[0, j] = j++) ;

            // Step 3
            for (var i = 1; i <= n; i++)
            {
                //Step 4
                for (var j = 1; j <= m; j++)
                {
                    // Step 5
                    var cost = (t[j - 1] == s[i - 1]) ? 0 : 1;

                    // Step 6
                    d[i, j] = Math.Min(
                        Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1),
                        d[i - 1, j - 1] + cost);
                }
            }
            // Step 7
            return d[n, m];
        }

        #region NameInfo
        /// <summary>
        /// One parsed name: display name, normalized key, gender, global and per-country
        /// frequencies, and the lists of long and short forms filled while loading.
        /// </summary>
        public class NameInfo
        {
            #region private data

            /// <summary>
            /// Entries come in pairs: the even index holds a decimal Unicode code point, the odd
            /// index the markup or character that stands for it in the data.
            /// ExchangeAsciiWithUniCode maps markup to the code point and Normalize maps back;
            /// several markups can share one code point, and on the way back the first listed one
            /// wins.
            /// </summary>
            readonly static string[] UmlautMap2Unicode =
                    {
                        "256", "<A/>", "257", "<a/>",
                        "258", "<A^>", "258", "<Â>", "259", "<a^>", "259", "<â>",
                        "260", "<A,>", "261", "<a,>",
                        "262", "<C´>", "263", "<c´>",
                        "268", "<C^>", "268", "<CH>", "269", "<c^>", "269", "<ch>",
                        "271", "<d´>", "272", "<Ð>", "272", "<DJ>", "273", "<ð>", "273", "<dj>",
                        "274", "<E/>", "275", "<e/>",
                        "278", "<E°>", "279", "<e°>",
                        "280", "<E,>", "281", "<e,>",
                        "282", "<E^>", "282", "<Ê>", "283", "<e^>", "283", "<ê>",
                        "286", "<G^>", "287", "<g^>",
                        "290", "<G,>", "291", "<g´>",
                        "298", "<I/>", "299", "<i/>",
                        "304", "<I°>", "305", "<i>",
                        "306", "<IJ>", "307", "<ij>",
                        "310", "<K,>", "311", "<k,>",
                        "315", "<L,>", "316", "<l,>",
                        "317", "<L´>", "318", "<l´>",
                        "321", "<L/>", "322", "<l/>",
                        "325", "<N,>", "326", "<n,>",
                        "327", "<N^>", "328", "<n^>",
                        "336", "<Ö>", "337", "<ö>",
                        "338", "<OE>", "338", "Œ", "339", "<oe>", "339", "œ",
                        "344", "<R^>", "345", "<r^>",
                        "350", "<S,>", "351", "<s,>",
                        "352", "<S^>", "352", "Š", "352", "<SCH>", "352", "<SH>", "353", "<s^>", "353", "š", "353", "<sch>", "353", "<sh>",
                        "354", "<T,>", "355", "<t,>",
                        "357", "<t´>",
                        "362", "<U/>", "363", "<u/>",
                        "366", "<U°>", "367", "<u°>",
                        "370", "<U,>", "371", "<u,>",
                        "379", "<Z°>", "380", "<z°>",
                        "381", "<Z^>", "382", "<z^>",
                        "7838", "<ß>"
                    };

            private string _name;
            /// <summary>
            /// Both lists stay null until the first add; the getters and counts treat null as
            /// empty.
            /// </summary>
            private List<string> _lstLongNames;
            private List<string> _lstShortNames;
            /// <summary>
            /// Indexed by the Country value, one slot per member up to Others; 0 means the name
            /// does not occur there.
            /// </summary>
            private readonly int[] _regionalFrequency = new int[(int) Country.Others + 1];
            #endregion

            /// <summary>
            /// globalFrequency is one character of the global file, and anything Hex2Int maps to 0,
            /// such as a space, is raised to 1. Gender Unknown marks a reference line whose name
            /// field holds the name and its long form separated by a space; the first word becomes
            /// the name and the second its first long name.
            /// </summary>
            public NameInfo(Gender gender, string name, char globalFrequency)
            {
                Assert.AssertTrue(((int)Country.Others + 1 <= _regionalFrequency.Length), "countries are added and _regionalFrequency was not adapted");
                GlobalFrequency = Hex2Int(globalFrequency);
                if (GlobalFrequency == 0)
                    GlobalFrequency = 1;
                GenderOfName = gender;

                if (GenderOfName == Gender.Unknown)
                {
                    LongNameFound = true;

                    var parts = name.Split(' ');
                    //name: the first name with appended longname (Without '')
                    _name = parts[0];
                    AddLongName(parts[1]);
                }
                else
                    _name = name;
                Normalize();
            }

            #region getter

            public string Name
            {
                get { return _name; }
            }

            /// <summary>
            /// Filled only on long-form entries, through AddShortName called from another entry's
            /// UpdateFromLongName.
            /// </summary>
            public IEnumerable<String> ShortNames
            {
                get
                {
                    if (_lstShortNames != null)
                        foreach (var shortName in _lstShortNames)
                        {
                            yield return shortName;
                        }
                }
            }

            public IEnumerable<String> LongNames
            {
                get
                {
                    if (_lstLongNames != null)
                        foreach (var shortName in _lstLongNames)
                        {
                            yield return shortName;
                        }
                }
            }

            public int CountLongNames
            {
                get { return _lstLongNames != null ? _lstLongNames.Count : 0; }
            }

            public int CountShortNames
            {
                get { return _lstShortNames != null ? _lstShortNames.Count : 0; }
            }

            /// <summary>
            /// Key used in both dictionaries, produced by the static Normalize.
            /// </summary>
            public String NameNormalized { get; private set;}

            public Gender GenderOfName { get; private set; }

            /// <summary>
            /// True only for entries built from a reference line, that is with gender Unknown.
            /// </summary>
            public bool LongNameFound { get; private set; }

            #region frequency

            public int GlobalFrequency { get; private set; }

            /// <summary>
            /// True whenever the name contained '&lt;' at load time, whether or not any of that
            /// markup was in the table.
            /// </summary>
            public bool HasSpecialChars { get; set; }

            public void SetRegionalFrequency(char frequency, Country country)
            {
                // A space leaves the slot at 0; other characters go through Hex2Int, so '0' or an
                // unmapped character also gives 0.
                if (frequency != ' ')
                    _regionalFrequency[(int) country] = Hex2Int(frequency);
            }

            public int GetFrequency(Country country)
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _regionalFrequency[(int)country];
                }
            }
            #endregion
            #endregion

            /// <summary>
            /// Fills a reference or gender-less entry from its long form: gender only when it is
            /// NotSet or Unknown, then the long form's name and its long names as this entry's long
            /// names. This entry's name becomes a short name of the long form, so the long form
            /// then lists it under ShortNames.
            /// </summary>
            public void UpdateFromLongName(NameInfo info)
            {
                //take gender and longnames from longname, add name as shortname
                if (GenderOfName == Gender.NotSet
                    || GenderOfName == Gender.Unknown)
                    GenderOfName = info.GenderOfName;
                AddLongName(info.Name);
                foreach (var sznamen in info.LongNames)
                {
                    AddLongName(sznamen);
                }
                info.AddShortName(this.Name);
            }

            #region private methods
            /// <summary>
            /// Maps '1' to '9' onto 1 to 9 and 'a' to 'd', in either case, onto 10 to 13; every
            /// other character, including '0' and space, gives 0.
            /// </summary>
            private static int Hex2Int(char hex)
            {
                switch (hex)
                {
                    case '1':
                        return 1;
                    case '2':
                        return 2;
                    case '3':
                        return 3;
                    case '4':
                        return 4;
                    case '5':
                        return 5;
                    case '6':
                        return 6;
                    case '7':
                        return 7;
                    case '8':
                        return 8;
                    case '9':
                        return 9;
                    case 'a':
                    case 'A':
                        return 10;
                    case 'b':
                    case 'B':
                        return 11;
                    case 'c':
                    case 'C':
                        return 12;
                    case 'd':
                    case 'D':
                        return 13;
                    default:
                        return 0;
                }
            }
            private void AddLongName(string name)
            {
                if (_lstLongNames == null)
                    _lstLongNames = new List<string>();
                if (!_lstLongNames.Contains(name))
                    _lstLongNames.Add(name);
            }

            private void AddShortName(string name)
            {
                if (_lstShortNames == null)
                    _lstShortNames = new List<string>();
                if (!_lstShortNames.Contains(name))
                    _lstShortNames.Add(name);
            }


            /// <summary>
            /// The order of steps matters: the key is built from the raw name with markup still in
            /// place, joining the two '+' parts with the second in lower case. Then the display
            /// name has its markup exchanged and its '+' parts joined the same way, with space and
            /// hyphen forms added as long names; the key is normalized last.
            /// </summary>
            private void Normalize()
            {
                if (_name.Contains("+"))
                {
                    var names = _name.Split('+');
                    // Only the first two '+' parts are used.
                    NameNormalized = names[0] + names[1].ToLower();
                }
                else
                {
                    NameNormalized = _name;
                }

                HasSpecialChars = ExchangeAsciiWithUniCode(ref _name);
                
                if (_name.Contains("+"))
                {
                    var names = _name.Split('+');
                    _name = names[0] + names[1].ToLower();
                    AddLongName(names[0] + " " + names[1]);
                    AddLongName(names[0] + "-" + names[1]);
                }
                NameNormalized = Normalize(NameNormalized);
            }


            private static bool ExchangeAsciiWithUniCode(ref string s)
            {
                // Returns whether '<' appeared in the input; the odd table entries serve as the
                // search texts.
                var hasSpecial = s.Contains("<");
                if (hasSpecial)
                {
                    // Every pass replaces all known sequences. An unknown sequence that starts
                    // with '<' never goes away, so the loop ends once a pass changes nothing.
                    string before = null;
                    while (s.Contains("<") && s != before)
                    {
                        before = s;
                        for (var i = 1; i < UmlautMap2Unicode.Length; i += 2)
                        {
                            var ascii = UmlautMap2Unicode[i];
                            if (s.Contains(ascii))
                                s = s.Replace(ascii, Char.ConvertFromUtf32(int.Parse(UmlautMap2Unicode[i - 1])));
                        }
                    }
                }

                s = s.Trim();
                return hasSpecial;
            }

            /// <summary>
            /// names may contain umlauts or special characters, e. g. á or Ö
            /// they are handled in unicode. By using an other keyboard (e.g with 
            /// non germany language settings) it is sometimes not possible to type in a 
            /// name correctly.
            /// Thus when searching I decide to transform all text to a normalized 
            /// form - where special characters are exchanged by AE, OE or UE and unicode 
            /// characters are replaced by the equivalent AX
            /// 
            /// the names are only normalized by this method, not the (external) short names 
            /// and long names built from it. So when refering to them (e.g. DisplayRelationstest)
            /// they must also be normalized
            /// </summary>
            /// <param name="s"></param>
            /// <returns></returns>
            public static string Normalize(string s)
            {
                // First turns table characters back into their markup, so typed Unicode and file
                // markup end in one form. 'Jürgen' has no table character: uppercasing gives
                // 'JÜRGEN' and the umlaut step 'JUERGEN', the same key as 'Juergen'.
                for (var i = 1; i < UmlautMap2Unicode.Length; i += 2)
                {
                    var replace = UmlautMap2Unicode[i];
                    var ascii = Char.ConvertFromUtf32(int.Parse(UmlautMap2Unicode[i - 1]));
                    if (s.Contains(ascii))
                        s = s.Replace(ascii, replace);
                }
                // Once markup is present, every non-letter is stripped, so only ASCII letters
                // remain: markup brackets and accents, and also spaces, hyphens and characters
                // such as ä or ß. '<A^>' becomes 'A'.
                if (s.Contains("<"))
                {
                    //Remove everything but valid capital characters
                    s = System.Text.RegularExpressions.Regex.Replace(s, @"[^a-zA-Z]", string.Empty);
                }

                // Uppercasing comes before the umlaut step, so lower-case ä, ö and ü are covered
                // by the upper-case replacements.
                s = s.ToUpper();

                s = s.Replace("Ä", "AE");
                s = s.Replace("Ö", "OE");
                s = s.Replace("Ü", "UE");
                s = s.Replace("ß", "SS");

                return s;
            }

            public override string ToString()
            {
                return _name + "[" + NameNormalized + "] " + CountLongNames + " Longnames " + CountShortNames + " Shortnames";
            }
            #endregion
        }
        #endregion

        #region defs

        /// <summary>
        /// The values index _regionalFrequency and pick the frequency column of the global file (31
        /// plus the value), and GetCountry casts a counter to them. Members must therefore keep
        /// file order and default numbering, and Others must stay last, because the array size is
        /// taken from it.
        /// </summary>
        public enum Country
        {
            Greatbritain
            ,
            Ireland
            ,
            Usa
            ,
            Italy
            ,
            Malta
            ,
            Portugal
            ,
            Spain
            ,
            France
            ,
            Belgium
            ,
            Luxembourg
            ,
            Netherlands
            ,
            EastFrisia
            ,
            Germany
            ,
            Austria
            ,
            Swiss
            ,
            Iceland
            ,
            Denmark
            ,
            Norway
            ,
            Sweden
            ,
            Finland
            ,
            Estonia
            ,
            Latvia
            ,
            Lithunia
            ,
            Poland
            ,
            CzechRepublic
            ,
            Slovakia
            ,
            Hungary
            ,
            Romania
            ,
            Bulgaria
            ,
            Bosnia
            ,
            Croacia
            ,
            Kosovo
            ,
            Macedonia
            ,
            Montenegro
            ,
            Serbia
            ,
            Slovenia
            ,
            Albania
            ,
            Greece
            ,
            Russia
            ,
            Belarus
            ,
            Moldova
            ,
            Ukraine
            ,
            Armenia
            ,
            Azerbaijan
            ,
            Georgia
            ,
            Kazakhstan_Uzbekistan
            ,
            Turkey
            ,
            Arabia_Persia
            ,
            Israel
            ,
            China
            ,
            India_Srilanka
            ,
            Japan
            ,
            Korea
            ,
            Vietnam
            ,
            Others

    }

        /// <summary>
        /// Converted to and from text through GenderTypeConverter via String2Gender and
        /// Gender2String. Unknown marks reference lines in the global file, and lines converting to
        /// NotSet are skipped when reading it.
        /// </summary>
        [TypeConverter(typeof(GenderTypeConverter))]
        public enum Gender
        {
            Male
            , MaleIfFirstPart
            , MostlyMale
            , Female
            , FemaleIfFirstPart
            , MostlyFemale
            , UniSex
            , Unknown
            , NotSet
        }
        #endregion
    }
}
