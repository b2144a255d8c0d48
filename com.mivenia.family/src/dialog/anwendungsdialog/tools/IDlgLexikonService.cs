using System.Collections.Generic;

namespace com.mivenia.family.dialog.anwendungsdialog.tools
{
    /// <summary>
    /// Word checks of the dictionary dialog, used by the spell check of text boxes.
    /// </summary>
    public interface IDlgLexikonService
    {
        bool CheckWord(string word);

        List<string> CorrectWord(string word);

        string CorrectedWord(string word);

        void AddkWordToUserDictionary(string word);
    }
}
