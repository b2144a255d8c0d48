// Stand-in for NHunspell's Hunspell (spelling), handing the work on to WeCantSpell.Hunspell.
using System;
using System.Collections.Generic;
using System.Linq;
using WeCantSpell.Hunspell;

namespace NHunspell
{
    public class Hunspell : IDisposable
    {
        private WordList _words;

        public Hunspell(string affFile, string dicFile)
        {
            // The library reads the .aff's SET line and decodes both files with it.
            _words = WordList.CreateFromFiles(dicFile, affFile);
        }

        public bool Spell(string word) => _words.Check(word);

        public List<string> Suggest(string word) => _words.Suggest(word).ToList();

        /// <summary>The root the library found the word under; empty when the word is misspelled.</summary>
        public List<string> Stem(string word)
        {
            var result = _words.CheckDetails(word);
            return result.Correct ? new List<string> { string.IsNullOrEmpty(result.Root) ? word : result.Root } : new List<string>();
        }

        public bool Add(string word) => _words.Add(word);

        /// <summary>Adds the word with the affix flags of the example word, as Hunspell's add_with_affix.</summary>
        public bool AddWithAffix(string word, string example)
        {
            var details = _words[example];
            return details != null && details.Length > 0 && _words.Add(word, details[0]);
        }

        public void Dispose()
        {
            _words = null;
        }
    }
}
