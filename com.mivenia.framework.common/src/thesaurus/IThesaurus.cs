/*
 * Declares a business service built around a current word. It exposes correctness flags,
 * corrections, word stems, meanings and synonyms for that word. It also keeps a user dictionary
 * that can be listed, extended with Add and saved.
 */
using System.Collections.Generic;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.common.thesaurus
{
    public interface IThesaurus : IBusinessService
    {
        /// <summary>
        /// Takes a dictionary file name and the folder that holds the user dictionary.
        /// </summary>
        void Init(string filename, string userDictionaryFolder);

        string CurrentWord { get; set; }

        string Language { get; }

        IEnumerable<string> UserDictionaryEntries { get; }

        string FileNameUserAdditionsDictionary { get; }

        bool HasCorrectWord { get; }
        bool HasSynonyms { get; }

        string CorrectWord { get; }

        string CurrentAnnotation { get; }

        string CurrentMeaning { get; }

        bool IsCorrect { get; }

        List<string> Corrections { get; }

        List<string> WordStems { get; }

        IEnumerable<string> Meanings { get; }

        IEnumerable<string> AllSynonyms { get; }

        void Dispose();

        bool Add();

        bool Add(string affix);

        IEnumerable<string> GetSynonyms(string meaningAskedFor);

        void SaveUserDictionary(List<string> words);
    }
}
