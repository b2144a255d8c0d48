/*
 * Shows a spell-check panel inside an InfoPanelPopup for either one term or a list of terms, and
 * hands back the user's corrections. Each static CorrectSpelling overload builds the panel through
 * a private constructor, shows it modally and reads the result only when the dialog ends with OK.
 * Whenever typing finishes, the panel checks the text box against IDlgLexikonService, colours a
 * status marker red or green and fills a suggestion list. In list mode it also records each word's
 * correction in a static dictionary shared by all instances. In list mode the user cycles through
 * the words, and Apply is voted enabled from HasAllCorrections.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;

namespace com.mivenia.family.dialog.anwendungsdialog.tools
{
    /// <summary>
    /// Spell-check panel whose two private constructors select single-word or list mode; callers
    /// reach it only through the static CorrectSpelling overloads.
    /// </summary>
    public class DlgCorrectSpell : SimpleDialog
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgCorrectSpell));

        private readonly IDlgLexikonService _lexikonService;
        /// <summary>
        /// Words to correct in list mode, in caller order; null in single-word mode.
        /// </summary>
        private readonly List<string> _spelledWords;
        /// <summary>
        /// Shared by all instances: each key is an original list word, and its value is the chosen
        /// correction, or an empty string while none is recorded. Each constructor clears it, so it
        /// holds only the words of the most recently constructed panel; single-word mode leaves it
        /// empty.
        /// </summary>
        private static readonly Dictionary<string, string> CorrectedSpelledWords = new Dictionary<string, string>();
        /// <summary>
        /// -1 marks single-word mode; in list mode it is the index into _spelledWords of the word
        /// being edited, kept within 0..Count-1 by change_to_next_field.
        /// </summary>
        private int _currentIndex;
        private readonly FinishedTypingIndicator _ftiWordText;
        /// <summary>
        /// Set by Apply and Add, and read by the single-word CorrectSpelling after OK.
        /// </summary>
        private string _selectedCorrection;
        private System.ComponentModel.IContainer components;
        private Button butAdd;
        private Label lblFindWhat;
        private TextBox tbxText;
        private GroupBox groupBox1;
        private ListBox lbxSuggestions;
        private Button butApply;
        private Button butCancel;
        /// <summary>
        /// Status marker: LightCoral while the word fails the check, LightGreen once it passes or a
        /// suggestion is taken.
        /// </summary>
        private Panel pnlColor;
        private Button butNext;
        private Button butInfo;

        public static string CorrectSpelling(IDlgLexikonService lexikonService, string begriff)
        {
            using (LogManager.GetTracer(Logger))
            {
                DlgCorrectSpell spellingPanel = new DlgCorrectSpell(lexikonService, begriff);
                InfoPanelPopup dialog = new InfoPanelPopup(spellingPanel, "error_spell_checking_title", "error_spell_checking_description_1", "error_spell_checking_description_2");
                // Any result other than OK yields String.Empty.
                return dialog.ShowDialog() == DialogResult.OK ? spellingPanel.SelectedCorrection : String.Empty;
            }
        }

        public static Dictionary<string, string> CorrectSpelling(IDlgLexikonService lexikonService, List<string> items)
        {
            using (LogManager.GetTracer(Logger))
            {
                InfoPanelPopup dialog = new InfoPanelPopup(new DlgCorrectSpell(lexikonService, items), "error_spell_checking_title", "error_spell_checking_description_3", "error_spell_checking_description_4");
                // On OK the caller receives the static dictionary itself rather than a copy, so
                // its contents change when the next panel is constructed and clears it. Entries
                // still holding an empty string got no recorded correction.
                return dialog.ShowDialog() == DialogResult.OK ? CorrectedSpelledWords : new Dictionary<string, string>();
            }
        }

        private DlgCorrectSpell(IDlgLexikonService lexikonService, string begriff)
        {
            using (LogManager.GetTracer(Logger))
            {
                InitializeComponent();

                // Load sets tooltips and the first suggestion list; the shown and hidden events
                // keep the popup's step description in step with the dictionary.
                Load += UnifiedColorController;
                DialogHiddenOrClosed += HideDialogMainStepDescription;
                DialogShown += ShowDialogMainStepDescription;

                // Cleared here too, so that entries from an earlier list-mode panel do not show up
                // in this panel's step description counts.
                CorrectedSpelledWords.Clear();
                _lexikonService = lexikonService;
                // -1 turns off every list-mode branch through IsSingleWordMode.
                _currentIndex = -1;
                tbxText.Text = begriff;
                pnlColor.BackColor = Color.LightCoral;

                lbxSuggestions.DoubleClick += lbxSuggestions_DoubleClick;

                // Next and Info are voted hidden in single-word mode; the list constructor votes
                // them visible.
                ControlState.Visibility.Vote("FillForm", butNext, false);
                ControlState.Visibility.Vote("FillForm", butInfo, false);

                _ftiWordText = new FinishedTypingIndicator(tbxText, true);
                // Removing before adding leaves exactly one subscription of the check handler.
                _ftiWordText.FinishedTyping -= here_was_the_text_changed;
                _ftiWordText.FinishedTyping += here_was_the_text_changed;
            }
        }

        private DlgCorrectSpell(IDlgLexikonService lexikonService, List<string> items)
        {
            using (LogManager.GetTracer(Logger))
            {
                InitializeComponent();

                Load += UnifiedColorController;
                DialogHiddenOrClosed += HideDialogMainStepDescription;
                DialogShown += ShowDialogMainStepDescription;

                _lexikonService = lexikonService;
                _spelledWords = items;
                _currentIndex = 0;
                CorrectedSpelledWords.Clear();
                // Every word starts with an empty correction; a word given twice collapses into
                // one key, so CountSpellErrors counts distinct words.
                foreach (string key in items)
                {
                    CorrectedSpelledWords[key] = String.Empty;
                }
                // items must not be empty, because index 0 is read unconditionally.
                tbxText.Text = _spelledWords[0];
                pnlColor.BackColor = Color.LightCoral;

                lbxSuggestions.DoubleClick += lbxSuggestions_DoubleClick;

                ControlState.Visibility.Vote("FillForm", butNext, true);
                ControlState.Visibility.Vote("FillForm", butInfo, true);

                _ftiWordText = new FinishedTypingIndicator(tbxText, true);
                _ftiWordText.FinishedTyping -= here_was_the_text_changed;
                _ftiWordText.FinishedTyping += here_was_the_text_changed;
            }
        }

        private void InlineClose(DialogResult result)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Stops the indicator and detaches the check handler before the result is set, so
                // no finished-typing check runs while the panel closes.
                _ftiWordText.Active = false;
                _ftiWordText.FinishedTyping -= here_was_the_text_changed;

                DialogResult = result;
                Close();
            }
        }

        private static void HideDialogMainStepDescription()
        {
            using (LogManager.GetTracer(Logger))
            {
                DialogBase.MessageService.InfoPanelStepDescriptionClear();
            }
        }

        private static void ShowDialogMainStepDescription()
        {
            using (LogManager.GetTracer(Logger))
            {
                show_step_field_message_content();
            }
        }

        /// <summary>
        /// Runs on Load, once the controls exist: sets tooltips, then fills suggestions for the
        /// starting word before any typing.
        /// </summary>
        private void UnifiedColorController(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                setup_tooltips();
                ctlSuggestions_make_content_fill();
            }
        }

        private void setup_tooltips()
        {
            using (LogManager.GetTracer(Logger))
            {
                ControlHelper.HelpText(butAdd, DialogBase.ResourceManager.GetLabel("toolTip_butApply"));
                ControlHelper.HelpText(tbxText, DialogBase.ResourceManager.GetLabel("tbxText_TTip"));
                ControlHelper.HelpText(lbxSuggestions, DialogBase.ResourceManager.GetLabel("lbxSuggestions_TTip"));
                ControlHelper.HelpText(butNext, DialogBase.ResourceManager.GetLabel("butPrevious_Ttip"));
                ControlHelper.HelpText(butInfo, DialogBase.ResourceManager.GetLabel("butSkipAll_Ttip"));
            }
        }

        protected override void ApplyControlInfos()
        {
            using (LogManager.GetTracer(Logger))
            {
                lblFindWhat.Text = DialogBase.ResourceManager.GetLabel("lblFindWhat");
                groupBox1.Text = DialogBase.ResourceManager.GetLabel("groupBox1");
                butCancel.Text = DialogBase.ResourceManager.GetLabel("butCancel");
                butApply.Text = DialogBase.ResourceManager.GetLabel("butAdd");
            }
        }

        /// <summary>
        /// True only for the single-word constructor; change_to_next_field wraps to 0 and never
        /// produces -1.
        /// </summary>
        private bool IsSingleWordMode
        {
            get { return _currentIndex == -1; }
        }

        private string SelectedCorrection
        {
            get { return _selectedCorrection; }
            set { _selectedCorrection = value; }
        }

        #region help methods

        /// <summary>
        /// In single-word mode, the text box word must pass CheckWord. In list mode, every entry
        /// needs either a recorded correction or an original key that passes CheckWord. Example:
        /// {"Hous"→"Haus", "Baum"→""} counts as complete only if "Baum" checks valid.
        /// </summary>
        private bool HasAllCorrections
        {
            get
            {
                if (IsSingleWordMode)
                {
                    return _lexikonService.CheckWord(tbxText.Text);
                }

                foreach (KeyValuePair<string, string> item in CorrectedSpelledWords)
                {
                    if (String.IsNullOrEmpty(item.Value) && !_lexikonService.CheckWord(item.Key))
                        return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Counts entries with empty values without asking the lexicon, so a list word that is
        /// valid as typed but never recorded still counts as missing here.
        /// </summary>
        private static int CountMissingCorrections
        {
            get
            {
                int counter = 0;

                foreach (KeyValuePair<string, string> item in CorrectedSpelledWords)
                {
                    if (String.IsNullOrEmpty(item.Value))
                        counter = counter + 1;
                }

                return counter;
            }
        }

        /// <summary>
        /// Number of distinct list words; 0 in single-word mode.
        /// </summary>
        private static int CountSpellErrors
        {
            get
            {
                return CorrectedSpelledWords.Count;
            }
        }

        private void butCancel_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                InlineClose(DialogResult.Cancel);
            }
        }

        private void butApply_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // A selected suggestion takes precedence over the text box; with nothing selected,
                // the typed text becomes the result.
                SelectedCorrection = lbxSuggestions.SelectedItem == null
                                         ? tbxText.Text
                                         : lbxSuggestions.SelectedItem.ToString();
                InlineClose(DialogResult.OK);
            }
        }

        private void butAdd_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                _lexikonService.AddkWordToUserDictionary(tbxText.Text);
                // After adding, the word is accepted as is; in list mode it becomes its own
                // correction, so the text keeps it.
                SelectedCorrection = tbxText.Text;
                if (!IsSingleWordMode)
                {
                    CorrectedSpelledWords[_spelledWords[_currentIndex]] = tbxText.Text;
                }
                
                // In list mode, when other words are still open, the panel moves on to the next
                // word instead of closing.
                if (HasAllCorrections)
                {
                    InlineClose(DialogResult.OK);
                    return;
                }

                change_to_next_field();
                show_step_field_message_content();
            }
        }

        private void butNext_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                change_to_next_field();
            }
        }

        /// <summary>
        /// Immer wenn eine Korrektur des Textes stattgefunden hat, wird der Text erneut geprüft.
        /// </summary>
        private void here_was_the_text_changed(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Add is disabled up front and voted enabled again only for a word that fails the
                // check and has no automatic correction; an empty box returns here with everything
                // else unchanged.
                ControlState.Enablement.Vote("FillForm", butAdd, false);

                if (String.IsNullOrEmpty(tbxText.Text))
                {
                    return;
                }

                if (!_lexikonService.CheckWord(tbxText.Text))
                {
                    // For a failing word, a non-empty CorrectedWord result is taken automatically:
                    // it is recorded for the current list word and written into the box. Without
                    // one, the user gets the suggestion list, the red marker and Add.
                    String corrected_word = _lexikonService.CorrectedWord(tbxText.Text);
                    if (!string.IsNullOrEmpty(corrected_word))
                    {
                        if (!IsSingleWordMode)
                        {
                            CorrectedSpelledWords[_spelledWords[_currentIndex]] = corrected_word;
                        }

                        tbxText.Text = corrected_word;
                    }
                    else
                    {
                        ctlSuggestions_make_content_fill();
                        pnlColor.BackColor = Color.LightCoral;
                        ControlState.Enablement.Vote("FillForm", butAdd, true);
                    }
                }
                else
                {
                    // A valid word is recorded as its own correction in list mode, even when
                    // unchanged from the original, so it stops counting as missing.
                    if (!IsSingleWordMode)
                    {
                        CorrectedSpelledWords[_spelledWords[_currentIndex]] = tbxText.Text;
                    }
                    pnlColor.BackColor = Color.LightGreen;
                    lbxSuggestions.Items.Clear();
                    // Apply is voted on the whole list state: with three words and one still open,
                    // it stays disabled even though this word is green.
                    ControlState.Enablement.Vote("FillForm", butApply, HasAllCorrections);
                }
            }
        }

        /// <summary>
        /// Make a list of suggestions for the selected word.
        /// </summary>
        private void ctlSuggestions_make_content_fill()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Clearing first drops the previous word's suggestions and any selection before
                // the list is rebuilt.
                lbxSuggestions.Items.Clear();

                List<String> words = _lexikonService.CorrectWord(tbxText.Text);

                if (words.Count > 0)
                {
                    foreach (String sWords in words)
                    {
                        lbxSuggestions.Items.Add(sWords);
                    }
                }

                // For a word that fails the check, the single CorrectedWord result is appended
                // after the CorrectWord suggestions, but only if that result passes CheckWord
                // itself.
                if (!_lexikonService.CheckWord(tbxText.Text))
                {
                    String sCorrectedWord = _lexikonService.CorrectedWord(tbxText.Text);

                    if (_lexikonService.CheckWord(sCorrectedWord))
                    {
                        lbxSuggestions.Items.Add(sCorrectedWord);
                    }
                }
            }
        }

        private void lbxSuggestions_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (lbxSuggestions.SelectedItem != null)
                {
                    // The dictionary is empty only in single-word mode, so there a selection only
                    // drives Apply's enablement, checked on the text box, and leaves the text
                    // alone. In list mode the suggestion becomes the current word's correction and
                    // fills the box.
                    if (CorrectedSpelledWords.Count > 0)
                    {
                        if (!IsSingleWordMode)
                        {
                            CorrectedSpelledWords[_spelledWords[_currentIndex]] =
                                lbxSuggestions.SelectedItem.ToString();
                        }
                        tbxText.Text = lbxSuggestions.SelectedItem.ToString();
                        pnlColor.BackColor = Color.LightGreen;
                    }
                    ControlState.Enablement.Vote("FillForm", butApply, HasAllCorrections);
                    return;
                }

                // Losing the selection disables Apply, whatever the state of the word.
                ControlState.Enablement.Vote("FillForm", butApply, false);
            }
        }

        private void lbxSuggestions_DoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (lbxSuggestions.SelectedItem == null)
                    return;

                // Double-click copies the suggestion into the box in both modes, whereas a plain
                // selection does so only in list mode.
                tbxText.Text = lbxSuggestions.SelectedItem.ToString();
            }
        }

        private void butInfo_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                String title = DialogBase.ResourceManager.GetLabel("SpellingMistakesTitle");
                String message = DialogBase.ResourceManager.GetLabel("lblFindWhat") + "A" + DialogBase.ResourceManager.GetLabel("SpellingMistakesHint") + System.Environment.NewLine + System.Environment.NewLine;

                // One bullet line per word: its recorded correction if there is one, else a label
                // for a word the lexicon now accepts, else a label saying the word is kept.
                foreach (KeyValuePair<String, String> corrected in CorrectedSpelledWords)
                {

                    if (!String.IsNullOrEmpty(corrected.Value))
                    {
                        message = message + "• " + corrected.Key + " B " + corrected.Value + Environment.NewLine;
                        continue;
                    }
                    if (_lexikonService.CheckWord(corrected.Key))
                    {
                        message = message + "• " + corrected.Key + " B " + DialogBase.ResourceManager.GetLabel("SpellingMistakesFromUp") + Environment.NewLine;
                        continue;
                    }
                    message = message + "• " + corrected.Key + " B " + DialogBase.ResourceManager.GetLabel("SpellingMistakesKeep") + Environment.NewLine;
                }

                DialogBase.MessageService.ShowInfoBoxPlain(title, message);
            }
        }

        #endregion

        #region field draw methods

        private static void show_step_field_message_content()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Example: with four words and one corrected, the format arguments are 3 and 4.
                // With none missing, including single-word mode's empty dictionary, the ready text
                // is shown.
                if (CountMissingCorrections > 0)
                {
                    DialogBase.MessageService.InfoPanelStepDescriptionFormat("spell_checking_step_not_ready_to_proceed", new object[] { CountMissingCorrections, CountSpellErrors });
                }
                else
                {
                    DialogBase.MessageService.InfoPanelStepDescription("spell_checking_step_ready_to_proceed");
                }
            }
        }

        private void change_to_next_field()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The description is refreshed before the index moves, so it reflects the
                // dictionary, not the word about to be shown.
                show_step_field_message_content();

                // Wraps around, so with three words index 2 returns to 0 and Next cycles without
                // end; it indexes _spelledWords and therefore relies on list mode.
                if (_currentIndex == _spelledWords.Count - 1)
                {
                    _currentIndex = 0;
                }
                else
                {
                    _currentIndex = _currentIndex + 1;
                }
                String element = _spelledWords[_currentIndex];
                // Shows the stored correction if the word has one and the original word otherwise,
                // so revisiting a word keeps the earlier choice.
                tbxText.Text = String.IsNullOrEmpty(CorrectedSpelledWords[element])
                                   ? element
                                   : CorrectedSpelledWords[element];
            }
        }
        #endregion

        /// <summary>
        ///     Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when called from Dispose(), then lets the base
            // class release the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///     Required method for Designer support - do not modify
        ///     the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.butAdd = new System.Windows.Forms.Button();
            this.lblFindWhat = new System.Windows.Forms.Label();
            this.tbxText = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbxSuggestions = new System.Windows.Forms.ListBox();
            this.butApply = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.pnlColor = new System.Windows.Forms.Panel();
            this.butNext = new System.Windows.Forms.Button();
            this.butInfo = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // butAdd
            // 
            this.butAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.butAdd.AutoSize = true;
            this.butAdd.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.butAdd.FlatAppearance.BorderSize = 0;
            this.butAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.butAdd.Image = global::com.mivenia.family.Properties.Resources.SaveWord_16;
            this.butAdd.Location = new System.Drawing.Point(498, 11);
            this.butAdd.Name = "butAdd";
            this.butAdd.Size = new System.Drawing.Size(22, 22);
            this.butAdd.TabIndex = 119;
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // lblFindWhat
            // 
            this.lblFindWhat.AutoSize = true;
            this.lblFindWhat.Location = new System.Drawing.Point(34, 16);
            this.lblFindWhat.Name = "lblFindWhat";
            this.lblFindWhat.Size = new System.Drawing.Size(37, 13);
            this.lblFindWhat.TabIndex = 118;
            this.lblFindWhat.Text = "Text: ";
            // 
            // tbxText
            // 
            this.tbxText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                    | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxText.Location = new System.Drawing.Point(78, 12);
            this.tbxText.Name = "tbxText";
            this.tbxText.Size = new System.Drawing.Size(414, 20);
            this.tbxText.TabIndex = 117;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                    | System.Windows.Forms.AnchorStyles.Left)
                                    | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lbxSuggestions);
            this.groupBox1.Location = new System.Drawing.Point(13, 47);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(507, 114);
            this.groupBox1.TabIndex = 120;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Vorschläge: ";
            // 
            // lbxSuggestions
            // 
            this.lbxSuggestions.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lbxSuggestions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbxSuggestions.FormattingEnabled = true;
            this.lbxSuggestions.Location = new System.Drawing.Point(3, 16);
            this.lbxSuggestions.Name = "lbxSuggestions";
            this.lbxSuggestions.Size = new System.Drawing.Size(501, 91);
            this.lbxSuggestions.TabIndex = 49;
            this.lbxSuggestions.SelectedIndexChanged += new System.EventHandler(this.lbxSuggestions_SelectedIndexChanged);
            // 
            // butApply
            // 
            this.butApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butApply.Enabled = false;
            this.butApply.Location = new System.Drawing.Point(304, 177);
            this.butApply.Name = "butApply";
            this.butApply.Size = new System.Drawing.Size(105, 23);
            this.butApply.TabIndex = 122;
            this.butApply.Text = "Anwenden";
            this.butApply.UseVisualStyleBackColor = true;
            this.butApply.Click += new System.EventHandler(this.butApply_Click);
            // 
            // butCancel
            // 
            this.butCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.butCancel.Location = new System.Drawing.Point(415, 177);
            this.butCancel.Name = "butCancel";
            this.butCancel.Size = new System.Drawing.Size(105, 23);
            this.butCancel.TabIndex = 121;
            this.butCancel.Text = "Abbrechen";
            this.butCancel.UseVisualStyleBackColor = true;
            this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
            // 
            // pnlColor
            // 
            this.pnlColor.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.pnlColor.Location = new System.Drawing.Point(19, 14);
            this.pnlColor.Name = "pnlColor";
            this.pnlColor.Size = new System.Drawing.Size(8, 16);
            this.pnlColor.TabIndex = 123;
            // 
            // butNext
            // 
            this.butNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butNext.AutoSize = true;
            this.butNext.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.butNext.FlatAppearance.BorderSize = 0;
            this.butNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.butNext.Image = global::com.mivenia.family.Properties.Resources.Import_16;
            this.butNext.Location = new System.Drawing.Point(16, 177);
            this.butNext.Name = "butNext";
            this.butNext.Size = new System.Drawing.Size(22, 22);
            this.butNext.TabIndex = 124;
            this.butNext.UseVisualStyleBackColor = true;
            this.butNext.Click += new System.EventHandler(this.butNext_Click);
            // 
            // butInfo
            // 
            this.butInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.butInfo.AutoSize = true;
            this.butInfo.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.butInfo.FlatAppearance.BorderSize = 0;
            this.butInfo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.butInfo.Image = global::com.mivenia.family.Properties.Resources.Validierungsergebnisse_16;
            this.butInfo.Location = new System.Drawing.Point(44, 177);
            this.butInfo.Name = "butInfo";
            this.butInfo.Size = new System.Drawing.Size(22, 22);
            this.butInfo.TabIndex = 125;
            this.butInfo.UseVisualStyleBackColor = true;
            this.butInfo.Click += new System.EventHandler(this.butInfo_Click);
            // 
            // DlgCorrectSpell
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 209);
            this.Controls.Add(this.butInfo);
            this.Controls.Add(this.butNext);
            this.Controls.Add(this.pnlColor);
            this.Controls.Add(this.butApply);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butAdd);
            this.Controls.Add(this.lblFindWhat);
            this.Controls.Add(this.tbxText);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "DlgCorrectSpell";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rechtschreibung überprüfen";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
