/*
 * Wraps an NHunspell spell checker and, for German only, a MyThes synonym database, together with
 * a list of words the user has added. Init picks the dictionary folder, loads the affix,
 * dictionary and thesaurus files, and replays the saved user words into Hunspell; it must run,
 * directly or through the two-argument constructor, before words are set or added. Setting
 * CurrentWord does all lookups at once: it trims and unbrackets the word, checks its spelling,
 * finds suggestions, stems and synonyms, and caches them in fields that the read-only properties
 * and GetSynonyms then serve. User words are written back to a file at the start of each Init and
 * on Dispose.
 */
using System.IO;
using System.Collections.Generic;
using NHunspell;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using System;
using com.mivenia.framework.common;

namespace com.mivenia.framework.common.thesaurus
{
    /// <summary>
    /// Verwaltung des Thesaurus, entspricht den Hunspell-Dictionaries,
    /// jedoch ohne das wir alle unterschiedlichen Sprachen des Thesaurus über-
    /// schauen könnten.
    /// </summary>
    public class Thesaurus : IDisposable, IThesaurus, IBusinessService, IApplicationService
    {
        #region Logger

        private static readonly ILog Logger = LogManager.GetLogger(typeof(Thesaurus));

        #endregion

        #region Felder

        /// <summary>
        /// The base name, such as "de_DE", from which Init derives the four file names by appending
        /// ".a", ".d", ".t" and ".u".
        /// </summary>
        private string _fileWithoutExtension;
        private string _fileNameAffix;
        private string _fileNameDictionary;
        private string _fileNameThesaurus;
        private Hunspell _spellingEngine = null;
        private MyThes _thesaurusEngine = null;
        /// <summary>
        /// Words added beyond the Hunspell files, in insertion order. The list mirrors what was
        /// added to _spellingEngine and is what gets saved to and reloaded from the user file.
        /// </summary>
        private readonly List<Addition> _lstSpellingEngineAdditions = new List<Addition>();
        private readonly List<string> _lstMultipartWords = new List<string>();
        /// <summary>
        /// These results of the last CurrentWord assignment are recomputed only in its setter.
        /// </summary>
        private string _currentWord;
        private string _correctWord;
        private string _currentAnnotation;
        private ThesResult _synonyms = null;
        private List<string> _correctionSuggestions = new List<string>();
        private List<string> _wordStems = new List<string>();
        /// <summary>
        /// True when the last assigned word was empty after trimming, in which case both public Add
        /// overloads refuse to add.
        /// </summary>
        private bool _isEmpty;
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Letzte Eingabe
        /// </summary>
        public string CurrentWord
        {
            get { return _currentWord; }
            // Assigning null throws NullReferenceException at Trim. A word wholly enclosed in one
            // bracket pair is unbracketed, so " (Haus) " becomes "Haus".
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    // The earlier correction is reset first, so a previous word's corrected form
                    // is never reported for this one.
                    _correctWord = "";
                    HasCorrectWord = false;
                    _currentWord = value.Trim();
                    Logger.Info("Thesaurus Current Word: " + _currentWord);
                    if (string.IsNullOrEmpty(_currentWord))
                    {
                        // An empty word counts as correct, which makes Corrections empty and skips
                        // the spelling engine.
                        IsCorrect = _isEmpty = true;
                    }
                    else
                    {
                        _isEmpty = false;
                    }
                    if (!_isEmpty)
                    {
                        string klammerfrei = "";
                        if(BegriffIstGeklammert(_currentWord, ref klammerfrei))
                        {
                            _currentWord = klammerfrei;
                            Logger.Info("Thesaurus Current Word without braces: " + _currentWord);
                        }
                    }
                    // A word containing spaces is also split at each space into trimmed parts in
                    // _lstMultipartWords. That list is rebuilt only when such a word arrives, and
                    // the whole phrase is still what gets spell-checked.
                    if (_currentWord.Contains(" "))
                    {
                        Logger.Info("Thesaurus Current Word is multipart");
                        _lstMultipartWords.Clear();
                        string[] parts = _currentWord.Split(' ');
                        foreach (string part in parts)
                        {
                            _lstMultipartWords.Add(part.Trim());
                            Logger.Info("Thesaurus Current Multipart-Word is " + part);
                        }
                    }
                    // Spell runs only for non-empty words, and only once Init has created the
                    // engine.
                    if(!_isEmpty && _spellingEngine != null) 
                        IsCorrect = _spellingEngine.Spell(_currentWord);
                    if (!IsCorrect && _spellingEngine != null)
                    {
                        // Among Hunspell's suggestions, only a variant that differs in case,
                        // compared with the current culture, counts as the corrected form:
                        // "berlin" is accepted through "Berlin". A suggestion with other letters
                        // leaves HasCorrectWord false and CorrectWord empty.
                        _correctionSuggestions = _spellingEngine.Suggest(_currentWord);
                        foreach (string correction in _correctionSuggestions)
                        {
                            if (correction.Equals(_currentWord, StringComparison.CurrentCultureIgnoreCase))
                            {
                                _correctWord = correction;
                                HasCorrectWord = true;
                                break;
                            }
                        }
                    }
                    // A word corrected only in its capitals gets the stems and synonyms of its
                    // corrected form, e.g. "familie" those of "Familie".
                    if ((IsCorrect || HasCorrectWord) && _spellingEngine != null)
                        {
                            // CorrectWord is the current word when it is correct, and otherwise
                            // the case-corrected suggestion. Stems come from that form, and if the
                            // direct thesaurus lookup finds nothing, the first stem is looked up
                            // instead.
                            _wordStems = _spellingEngine.Stem(CorrectWord);
                            if (_thesaurusEngine != null)
                            {
                                _synonyms = _thesaurusEngine.Lookup(CorrectWord, _spellingEngine);
                                if (_synonyms == null && _wordStems.Count > 0)
                                {
                                    _synonyms = _thesaurusEngine.Lookup(_wordStems[0], _spellingEngine);
                                }
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Wurde der Suchbegriff in Klammern eingefasst, so werden die Klammern aus dem Begriff entfernt.
        /// </summary>
        /// <param name="begriff">Der Begriff muss in Klammern eingeschlossen sein</param>
        /// <param name="klammerfrei">Der Begriff ohne Klammern</param>
        /// <returns>true, wenn der Begriff geklammert ist</returns>
        private static bool BegriffIstGeklammert(string begriff, ref string klammerfrei)
        {
            // Only a matching pair of the same kind counts: "(Haus)" and "<Haus>" are unbracketed,
            // but "(Haus]" is not. An unbracketed term is copied to klammerfrei unchanged, and
            // klammerfrei must be passed in non-null.
            if (klammerfrei == null) 
                throw new ArgumentNullException("klammerfrei");
            using (LogManager.GetTracer(Logger))
            {
                if ((begriff.StartsWith("(") && begriff.EndsWith(")"))
                    || (begriff.StartsWith("[") && begriff.EndsWith("]"))
                    || (begriff.StartsWith("{") && begriff.EndsWith("}"))
                    || (begriff.StartsWith("<") && begriff.EndsWith(">")))
                {
                    // The inner text is trimmed, so "[ Haus ]" gives "Haus" and "()" gives an
                    // empty string.
                    klammerfrei = begriff.Substring(1, begriff.Length - 2);
                    klammerfrei = klammerfrei.Trim();
                    return true;
                }
                klammerfrei = begriff;
                return false;
            }
        }

        /// <summary>
        /// Liefert die Liste der vom User gespeicherten Wörter
        /// </summary>
        public IEnumerable<string> UserDictionaryEntries
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // The words are copied and sorted with the default string comparer when
                    // enumeration starts, so later additions do not affect a running enumeration.
                    // Affixes are left out.
                    List<string> l = new List<string>();
                    foreach (Addition a in _lstSpellingEngineAdditions)
                    {
                        l.Add(a.Word);
                    }
                    l.Sort();
                    foreach (string s in l)
                    {
                        Logger.Info("User Dictionary Entry: " + s);
                        yield return s;
                    }
                }
            }
        }

        /// <summary>
        /// This stays null until Init sets it, and StoreUserAdditions writes nothing while it is
        /// null or empty.
        /// </summary>
        public string FileNameUserAdditionsDictionary { get; private set; }

        /// <summary>
        /// True wenn im aktuellen Wort gefunden
        /// </summary>
        public bool HasCorrectWord { get; private set; }
        /// <summary>
        /// True wenn eine Synonym-Datenbank vorliegt
        /// </summary>
        public bool HasSynonyms { get { return _thesaurusEngine != null; } }
        /// <summary>
        /// Das im Dictionary gefundene korrigierte Wort
        /// </summary>
        public string CorrectWord { get { return IsCorrect ? _currentWord : _correctWord; } }
        /// <summary>
        /// Anmerkungen wie in http://dict.tu-chemnitz.de/dings.cgi?service=deen&opterrors=0&optpro=on&query=Zoom
        /// </summary>
        public string CurrentAnnotation { get { return _currentAnnotation; } }
        /// <summary>
        /// Bedeutung, zu der die zuletzt gelieferten Synonyme gehören
        /// </summary>
        public string CurrentMeaning { get; private set; }
        /// <summary>
        /// True wenn das Wort in der Hunspell-Datenbank existiert, bzw. korrekt ist
        /// </summary>
        public bool IsCorrect { get; private set; }
        /// <summary>
        /// List of suggestions for corrections.
        /// </summary>
        public List<string> Corrections
        {
            get
            {
                // A correct word gives a new empty list. Otherwise the internal suggestion list
                // itself is returned, so a caller that changes it alters the cached suggestions.
                return IsCorrect? new List<string>() : _correctionSuggestions;
            }
        }

        public List<string> WordStems
        {
            // Filled by Hunspell's Stem for the accepted form whenever CurrentWord is set.
            get { return _wordStems; }
        }

        /// <summary>
        /// The list of meanings of the current word.
        /// </summary>
        public IEnumerable<string> Meanings
        {
            get
            {
                // Meaning descriptions are yielded only for a correct or case-corrected word. The
                // sequence always ends with one empty string, so a word without synonyms still
                // yields exactly one element.
                if ((IsCorrect || HasCorrectWord) && _synonyms != null && _synonyms.Meanings != null)
                {
                    foreach (ThesMeaning thesMeaning in _synonyms.Meanings)
                    {
                        yield return thesMeaning.Description;
                    }
                }
                yield return "";
            }

        }
        public IEnumerable<string> AllSynonyms
        {
            get
            {
                // Flattens the synonyms of all meanings and strips each one's parenthesised
                // annotation. As a side effect of enumeration, CurrentMeaning and
                // CurrentAnnotation describe the item just yielded, so they hold only while that
                // item is being handled. The sequence ends with an empty string.
                if ((IsCorrect || HasCorrectWord) && _synonyms != null && _synonyms.Meanings != null)
                {
                    foreach (ThesMeaning e in _synonyms.Meanings)
                    {
                        CurrentMeaning = e.Description;
                        foreach (string s in e.Synonyms)
                        {
                            string c = ConvertAnnotation(s, out _currentAnnotation);
                            yield return c;
                        }
                    }
                }
                yield return "";
            }
        }
        /// <summary>
        /// current language
        /// </summary>
        public string Language { get; private set; }

        #endregion

        #region Konstruktor / Destruktor

        /// <summary>
        /// This constructor leaves both engines null, so Init must be called before the public Add
        /// overloads or SaveUserDictionary, which use the spelling engine without a null check.
        /// </summary>
        public Thesaurus()
        {
        }

        /// <summary>
        /// Ctor
        /// Achtung Initialisiert den Thesaurus
        /// </summary>
        public Thesaurus(string file, string userDictionaryFolder)
        {
            using (LogManager.GetTracer(Logger))
            {
                Init(file, userDictionaryFolder);
            }
        }

        public void Dispose()
        {
            using (LogManager.GetTracer(Logger))
            {
                // User words are saved before Hunspell is released. The thesaurus reference is
                // then only cleared.
                StoreUserAdditions();
                if (_spellingEngine != null)
                {
                    _spellingEngine.Dispose();
                    _spellingEngine = null;
                }
                _thesaurusEngine = null;
            }
        }

        private void StoreUserAdditions()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Rewrites the whole user file from _lstSpellingEngineAdditions, one "word,affix"
                // line per entry, with an empty affix after the comma for plain words, such as
                // "Haus,". Errors are only logged, so Dispose and Init carry on without the file.
                if (!string.IsNullOrEmpty(FileNameUserAdditionsDictionary))
                {
                    try
                    {
                        if (File.Exists(FileNameUserAdditionsDictionary))
                            File.Delete(FileNameUserAdditionsDictionary);
                        using (FileStream fs = new FileStream(FileNameUserAdditionsDictionary,
                                                              FileMode.Create,
                                                              FileAccess.Write, FileShare.ReadWrite))
                        {
                            // Encoding.Default is the same encoding Init uses to read the file
                            // back.
                            using (StreamWriter writer = new StreamWriter(fs, System.Text.Encoding.Default))
                            {
                                foreach (Addition a in _lstSpellingEngineAdditions)
                                {
                                    writer.WriteLine(a.Word + "," + a.Affix);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error("Fehler beim Schreiben des Benutzerlexikons: " + e.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Initialisiert den Hunspell, sowie den Thesaurus. 
        /// Directory-Struktur ist hart wie folgt vorgegeben:
        /// ApplicationPath\thesaurus\dict oder
        /// ApplicationPath\dict
        /// </summary>
        /// <param name="file">wir benutzen en_US oder de_DE</param>
        public void Init(string file, string userDictionaryFolder)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The word list of the previous language is saved and emptied before the file
                // names are replaced, so each language keeps only its own words.
                StoreUserAdditions();
                _lstSpellingEngineAdditions.Clear();
                // The first two characters of the base name become Language, so "de_DE" gives
                // "de"; a name shorter than two characters throws.
                Language = file.Substring(0, 2);
                _fileWithoutExtension = file;
                string baseDir = Io.ApplicationPath;
                string dictDir = baseDir;
                // Both folders are checked in turn, so a "dict" folder directly under the
                // application path wins over "thesaurus\dict" when both exist. If neither exists,
                // the application path itself is used as it is.
                if (Directory.Exists(Path.Combine(baseDir, "thesaurus", "dict")))
                {
                    dictDir = Path.Combine(baseDir, "thesaurus", "dict") + Path.DirectorySeparatorChar;
                }
                if (Directory.Exists(Path.Combine(baseDir, "dict")))
                {
                    dictDir = Path.Combine(baseDir, "dict") + Path.DirectorySeparatorChar;
                }
                // A path in the "file:\" form loses those six characters and becomes a plain
                // file-system path.
                if (dictDir.StartsWith(@"file:\"))
                {
                    dictDir = dictDir.Substring(6);
                }
                _fileNameAffix = dictDir + _fileWithoutExtension + ".a";
                _fileNameDictionary = dictDir + _fileWithoutExtension + ".d";
                _fileNameThesaurus = dictDir + _fileWithoutExtension + ".t";
                // User words go into userDictionaryFolder when that folder exists, and otherwise
                // next to the dictionary files, for example as "de_DE.u".
                if (Directory.Exists(userDictionaryFolder))
                {
                    FileNameUserAdditionsDictionary = Path.Combine(userDictionaryFolder, _fileWithoutExtension + ".u");
                }
                else
                {
                    FileNameUserAdditionsDictionary = dictDir + _fileWithoutExtension + ".u";
                }
                
                #region Validate

                // The affix and dictionary files are required for every language. The thesaurus
                // file is required only for "de_DE", the only language that gets a MyThes engine,
                // so HasSynonyms is false for all others.
                if (!File.Exists(_fileNameAffix))
                {
                    throw new ApplicationException("Die vom Thesaurus benötigte Datei '" + _fileNameAffix + "' konnte nicht gefunden werden.");
                }
                if (!File.Exists(_fileNameDictionary))
                {
                    throw new ApplicationException("Die vom Thesaurus benötigte Datei '" + _fileNameDictionary + "' konnte nicht gefunden werden.");
                }
                if (!File.Exists(_fileNameThesaurus))
                {
                    // Derzeit ist nur ein deutscher Thesaurus implementiert.
                    if(file == "de_DE")
                        throw new ApplicationException("Die vom Thesaurus benötigte Datei '" + _fileNameThesaurus + "' konnte nicht gefunden werden.");
                }

                Logger.Info("Starte Thesaurus mit Affix: " + _fileNameAffix);
                Logger.Info("Starte Thesaurus mit Dictionary: " + _fileNameDictionary);
                Logger.Info("Starte Thesaurus mit Thesaurus: " + _fileNameThesaurus);
                Logger.Info("Starte Thesaurus mit User Additions: " + FileNameUserAdditionsDictionary);
                #endregion
                // The engines are created only after every required file has been found, so a
                // failed Init throws before the engines are replaced.
                _spellingEngine = new Hunspell(_fileNameAffix, _fileNameDictionary);
                _thesaurusEngine = file == "de_DE" ?  new MyThes(_fileNameThesaurus) : null;

                // Each stored line is split at commas into a word and an optional affix and
                // replayed through Add(Addition). That call skips words already in the list,
                // ignoring case, and words Hunspell refuses.
                if (File.Exists(FileNameUserAdditionsDictionary))
                {
                    using (FileStream fs = new FileStream(FileNameUserAdditionsDictionary,
                       FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (StreamReader reader = new StreamReader(fs, System.Text.Encoding.Default))
                        {
                            string readln;
                            while ((readln = reader.ReadLine()) != null)
                            {
                                string[] parts = readln.Split(',');
                                Add(new Addition(parts));
                            }
                        }
                    }
                }
                else
                {
                    Logger.Info("User Additions not found: " + FileNameUserAdditionsDictionary);
                }
            }
        }

        public bool Add()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Add non empty not correct word
                if (!IsCorrect && !_isEmpty && !HasUserSpecificWord(_currentWord) && _spellingEngine.Add(_currentWord))
                {
                    _lstSpellingEngineAdditions.Add(new Addition(_currentWord));
                    IsCorrect = true;
                    return true;
                }
                return false;
                }
        }
        public bool Add(string affix)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Unlike Add(), this overload also adds a word that is already correct, and it
                // leaves IsCorrect unchanged. An empty affix is refused. The affix string is
                // passed to Hunspell's AddWithAffix and stored with the word for the user file.
                if (!_isEmpty && !string.IsNullOrEmpty(affix) && !HasUserSpecificWord(_currentWord) && _spellingEngine.AddWithAffix(_currentWord, affix))
                {
                    _lstSpellingEngineAdditions.Add(new Addition(_currentWord, affix));
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Liefert die Synonyme zur angefragten Bedeutung
        /// </summary>
        /// <param name="meaningAskedFor">Die Bedeutung, deren Synonyme geliefert werden</param>
        public IEnumerable<string> GetSynonyms(string meaningAskedFor)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Unlike Meanings and AllSynonyms, this requires IsCorrect, so a case-corrected
                // word yields only the final null. Meanings are compared with case-sensitive
                // ordinal Equals, and CurrentMeaning and CurrentAnnotation are updated as each
                // synonym of a matching meaning is yielded.
                if (IsCorrect && _synonyms != null && _synonyms.Meanings != null)
                {
                    foreach (ThesMeaning e in _synonyms.Meanings)
                    {
                        if (e.Description.Equals(meaningAskedFor))
                        {
                            CurrentMeaning = e.Description;
                            foreach (string s in e.Synonyms)
                            {
                                string c = ConvertAnnotation(s, out _currentAnnotation);
                                yield return c;
                            }
                        }
                    }
                }
                yield return null;
            }
        }

        private static string ConvertAnnotation(string strWithAnnotation, out string annotation)
        {
            using (LogManager.GetTracer(Logger))
            {
                annotation = "";
                // The first parenthesised part is split off as the annotation: "Auto (ugs.)"
                // returns "Auto" with the annotation "ugs.". Everything from the "(" onward is
                // dropped from the result, and a string without "(" is only trimmed. A "(" without
                // a later ")" makes Substring throw.
                if (strWithAnnotation.Contains("("))
                {
                    int indexAnnoStart = strWithAnnotation.IndexOf('(');
                    int indexAnnoEnd = strWithAnnotation.IndexOf(')');
                    annotation = strWithAnnotation.Substring(indexAnnoStart + 1,
                                                             indexAnnoEnd - indexAnnoStart - 1);
                    strWithAnnotation = strWithAnnotation.Substring(0, indexAnnoStart).Trim();
                }
                string cleanString = strWithAnnotation.Trim();
                return cleanString;
            }
        }

        /// <summary>
        /// Saves the given word list into the UserDictionary, all words that were in the dictionary before will be removed.
        /// </summary>
        /// <param name="words"></param>
        public void SaveUserDictionary(List<string> words)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Die neue Liste ist nur eine Delta-Liste gegenüber der aktuell geladenen Wörterliste.
                // Workaround: Wir bauen das Objekt komplett neu, bevor wir es speichern. Dann stimmt alles.

                _spellingEngine.Dispose();
                // Hunspell is rebuilt from the unchanged .a and .d files, so all earlier additions
                // vanish; each listed word is then added again without an affix, skipping
                // case-insensitive duplicates. The file on disk changes only at the next
                // StoreUserAdditions, which Dispose or Init triggers.
                _spellingEngine = new Hunspell(_fileNameAffix, _fileNameDictionary);
                _lstSpellingEngineAdditions.Clear();
                foreach (var w in words)//#Note: Der Abgleich mit words vernichtet gelöschte Wörter in dem neuen Dictionary
                {
                    Add(new Addition(w));
                }
            }
        }

        /// <summary>
        /// Used both when loading and by SaveUserDictionary. The addition is kept only when no user
        /// word equals it, ignoring case, and Hunspell accepts it, so the list and the engine stay
        /// in step.
        /// </summary>
        private void Add(Addition a)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (a.HasAffix)
                {
                    if (!HasUserSpecificWord(a.Word) && _spellingEngine.AddWithAffix(a.Word, a.Affix))
                        _lstSpellingEngineAdditions.Add(a);
                }
                else
                {
                    if (!HasUserSpecificWord(a.Word) && _spellingEngine.Add(a.Word))
                        _lstSpellingEngineAdditions.Add(a);
                }
            }
        }

        private bool HasUserSpecificWord(string word)
        {
            // The comparison is OrdinalIgnoreCase, so "Haus" and "HAUS" count as the same user
            // word.
            return _lstSpellingEngineAdditions.FindIndex(f => f.Word.Equals(word, StringComparison.OrdinalIgnoreCase)) != -1;
        }

        #endregion

        #region private classes

        /// <summary>
        /// One user word with an optional affix, as stored in one line of the user file.
        /// </summary>
        private class Addition
        {
            private string _word = "";
            private string _affix = "";
            public Addition(string word)
            {
                Init(word, "");
            }

            public Addition(IList<string> parts)
            {
                // The parts come from splitting a file line at commas. Parts beyond the second are
                // ignored, and a missing second part means no affix, so "Haus" gives the word
                // "Haus" without an affix.
                Init(parts[0], parts.Count > 1 ? parts[1] : "");
            }

            public Addition(string word, string affix)
            {
                Init(word, affix);
            }

            private void Init(string word, string affix)
            {
                using (LogManager.GetTracer(Logger))
                {
                    _word = word;
                    _affix = affix;
                    // HasAffix decides whether Hunspell's Add or AddWithAffix is used when the
                    // word is replayed.
                    HasAffix = !string.IsNullOrEmpty(_affix);
                    Logger.Info("Affix: word=" + _word + " affix=" + _affix);
                }
            }

            public bool HasAffix { get; private set; }

            public string Word { get { return _word; } }

            public string Affix { get { return _affix; } }
        }
        #endregion

    }
}
