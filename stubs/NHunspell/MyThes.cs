// Stand-in for NHunspell's MyThes, ThesResult and ThesMeaning: reads a MyThes .dat thesaurus file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NHunspell
{
    /// <summary>
    /// Reads the whole thesaurus into a case-insensitive map from head word to meanings when
    /// constructed. Lookup then tries the word itself and, only if that fails, each stem the given
    /// Hunspell returns.
    /// </summary>
    public class MyThes
    {
        private readonly Dictionary<string, List<ThesMeaning>> _entries = new Dictionary<string, List<ThesMeaning>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// First line the encoding, then per entry "word|count" and count lines "(pos)|syn|syn…".
        /// </summary>
        public MyThes(string datFile)
        {
            string encodingName;
            using (var first = new StreamReader(datFile, Encoding.ASCII))
            {
                encodingName = first.ReadLine().Trim();
            }
            using (var reader = new StreamReader(datFile, Encoding.GetEncoding(encodingName.Replace("ISO8859", "ISO-8859"))))
            {
                reader.ReadLine();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    string[] head = line.Split('|');
                    if (head.Length < 2 || !int.TryParse(head[1], out int count))
                        continue;
                    if (!_entries.TryGetValue(head[0], out var meanings))
                        _entries[head[0]] = meanings = new List<ThesMeaning>();
                    for (int i = 0; i < count && (line = reader.ReadLine()) != null; i++)
                    {
                        string[] parts = line.Split('|');
                        var synonyms = new List<string>();
                        for (int j = 1; j < parts.Length; j++)
                            synonyms.Add(parts[j]);
                        // The first term of the line names the meaning.
                        meanings.Add(new ThesMeaning(synonyms.Count > 0 ? synonyms[0] : parts[0], synonyms));
                    }
                }
            }
        }

        /// <summary>The word's meanings, else those of its stems; null when neither has an entry.</summary>
        public ThesResult Lookup(string word, Hunspell stemming)
        {
            if (_entries.TryGetValue(word, out var meanings))
                return new ThesResult(meanings);
            foreach (string stem in stemming.Stem(word))
            {
                if (_entries.TryGetValue(stem, out meanings))
                    return new ThesResult(meanings);
            }
            return null;
        }
    }

    public class ThesResult
    {
        public ThesResult(List<ThesMeaning> meanings)
        {
            Meanings = meanings;
        }

        public List<ThesMeaning> Meanings { get; }
    }

    public class ThesMeaning
    {
        public ThesMeaning(string description, List<string> synonyms)
        {
            Description = description;
            Synonyms = synonyms;
        }

        public string Description { get; }

        public List<string> Synonyms { get; }
    }
}
