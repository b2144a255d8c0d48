/*
 * Spell-checks the text of a SpellCheckTextBox against a lexicon service, underlining unknown
 * words with a red wave and, on request, replacing them through a correction dialog. Focus
 * switches a FinishedTypingIndicator on and off, and its FinishedTyping event triggers
 * HighlightSpellErrors. SpellCheck instead runs the dialog and then re-highlights. Both paths get
 * their faulty words from GetFaultyWords, which splits the normalized text and asks the lexicon
 * about each word. HighlightSpellErrors raises SpellCheckComplete and then puts the caret back
 * where it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.controls;

namespace com.mivenia.family.dialog.anwendungsdialog.tools
{
    public class SpellChecker
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(SpellChecker));

        public event Action<bool> SpellCheckComplete;

        /// <summary>
        /// The delegate is invoked on every use, and GetFaultyWords invokes it once per word.
        /// </summary>
        private readonly Func<IDlgLexikonService> lexikonService;
        private readonly SpellCheckTextBox textBox;
        private readonly FinishedTypingIndicator finishedTypingIndicator;

        public SpellChecker(Func<IDlgLexikonService> lexikonService, SpellCheckTextBox textBox)
        {
            this.lexikonService = lexikonService;
            this.textBox = textBox;
            // Typing is only watched while the box has focus, because losing focus deactivates the
            // indicator.
            this.textBox.GotFocus += (sender, e) => this.Activate(true);
            this.textBox.LostFocus += (sender, e) => this.Activate(false);

            this.finishedTypingIndicator = new FinishedTypingIndicator(textBox);
            // When the indicator fires, errors are underlined again without changing the text.
            this.finishedTypingIndicator.FinishedTyping += (sender, e) => this.HighlightSpellErrors();
        }

        public void Activate(bool active)
        {
            this.finishedTypingIndicator.Active = active;
        }

        public void SpellCheck()
        {
            using (LogManager.GetTracer(Log))
            {
                if (string.IsNullOrEmpty(this.textBox.Text))
                {
                    return;
                }

                // The list holds the result so the count and the index below don't query the
                // lexicon again.
                var faultyWords = this.GetFaultyWords().ToList();
                if (faultyWords.Any())
                {
                    // With several faulty words, the dialog returns a map from faulty word to
                    // correction. Replace changes every occurrence of each key, including
                    // occurrences inside longer words.
                    if (faultyWords.Count() > 1)
                    {
                        Dictionary<string, string> replacements = DlgCorrectSpell.CorrectSpelling(this.lexikonService(), faultyWords);
                        
                        if (replacements.Count > 0)
                        {
                            foreach (var wordWithCorrectSpelling in replacements)
                            {
                                this.textBox.Text = this.textBox.Text.Replace(wordWithCorrectSpelling.Key, wordWithCorrectSpelling.Value);
                            }
                        }
                    }
                    else
                    {
                        // An empty or null result from the single-word dialog means no correction,
                        // so the text stays as it is.
                        var wordWithCorrectSpelling = DlgCorrectSpell.CorrectSpelling(this.lexikonService(), faultyWords[0]);
                        if (!string.IsNullOrEmpty(wordWithCorrectSpelling))
                        {
                            this.textBox.Text = this.textBox.Text.Replace(faultyWords[0], wordWithCorrectSpelling);
                        }
                    }

                    // Underlines are recomputed against the corrected text. This runs only when
                    // faulty words were found.
                    this.HighlightSpellErrors();
                }
            }
        }

        private IEnumerable<string> GetFaultyWords()
        {
            List<string> returnValue = new List<string>();
            // Punctuation and line breaks are turned into spaces first, so words are split on
            // spaces; the empty pieces between two spaces are no words.
            var collection = PreHandlePhrase(this.textBox.Text).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var word in collection)
            {
                if (!this.lexikonService().CheckWord(word))
                {
                    returnValue.Add(word);
                }
            }

            // When the split yields no faulty word, text without a space is checked once more as a
            // whole, unnormalized. For example, "a?b" splits into "a" and "b". If both are known
            // but "a?b" is rejected, the whole text is reported.
            if (returnValue.Count == 0 && !this.textBox.Text.Contains(' ') && !this.lexikonService().CheckWord(this.textBox.Text))
            {
                returnValue.Add(this.textBox.Text);
            }

            return returnValue;
        }

        public void HighlightSpellErrors()
        {
            using (LogManager.GetTracer(Log))
            {
                if (string.IsNullOrEmpty(this.textBox.Text))
                {
                    return;
                }

                // Highlighting moves the selection, so the caret is saved here and restored with
                // an empty selection at the end.
                int position = this.textBox.SelectionStart;
                var faultyWords = this.GetFaultyWords().ToArray();
                if (faultyWords.Any())
                {
                    this.HighlightWords(faultyWords);
                }
                else
                {
                    this.textBox.SelectionStart = 0;
                    this.textBox.SelectionLength = this.textBox.TextLength;
                    this.textBox.SelectionUnderlineStyle = SpellCheckTextBox.UnderlineStyle.None;
                }

                // The argument is true when at least one faulty word was found.
                this.SpellCheckComplete?.Invoke(faultyWords.Any());
                this.textBox.SelectionStart = position;
                this.textBox.SelectionLength = 0;
            }
        }

        private void HighlightWords(IEnumerable<string> words)
        {
            using (LogManager.GetTracer(Log))
            {
                // Existing underlines are cleared first, so words corrected since the last run
                // lose theirs.
                this.textBox.SelectionStart = 0;
                this.textBox.SelectionLength = this.textBox.TextLength;
                this.textBox.SelectionUnderlineStyle = SpellCheckTextBox.UnderlineStyle.None;
                foreach (var word in words)
                {
                    int startColumn = 0;
                    while (startColumn < this.textBox.TextLength)
                    {
                        // Find with RichTextBoxFinds.None ignores case and whole-word boundaries.
                        // So "ab" in "abc ab" is underlined at 0 and at 4.
                        int resultIndex = this.textBox.Find(word, startColumn, RichTextBoxFinds.None);
                        if (resultIndex == -1)
                        {
                            break;
                        }

                        this.textBox.SelectionStart = resultIndex;
                        this.textBox.SelectionLength = word.Length;
                        this.textBox.SelectionUnderlineStyle = SpellCheckTextBox.UnderlineStyle.Wave;
                        this.textBox.SelectionUnderlineColor = SpellCheckTextBox.UnderlineColor.Red;
                        // Moving past the match keeps the loop finite. Words are never empty, so
                        // the column always advances.
                        startColumn = resultIndex + word.Length;
                    }
                }
            }
        }

        /// <summary>
        /// Only the listed characters become spaces, so commas and periods stay attached to words.
        /// For example, "Hallo (Welt)!" becomes "Hallo  Welt", which splits into "Hallo" and
        /// "Welt".
        /// </summary>
        private static string PreHandlePhrase(string phrase)
        {
            using (LogManager.GetTracer(Log))
            {
                return phrase
                    .Replace("&", " ")
                    .Replace("?", " ")
                    .Replace("!", " ")
                    .Replace("/", " ")
                    .Replace(Environment.NewLine, " ")
                    .Replace("\n", " ")
                    .Replace("[", " ")
                    .Replace("]", " ")
                    .Replace("(", " ")
                    .Replace(")", " ")
                    .Trim();
            }
        }
    }
}
