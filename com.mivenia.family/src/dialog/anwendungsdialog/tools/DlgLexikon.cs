/*
 * Implements a three-tab lexicon dialog: a thesaurus page that spell-checks the input word and
 * lists corrections, word stems, meanings and synonyms; a page that lists and deletes user
 * dictionary words; and a page that queries, adds and removes names through NameMachine.Instance.
 * Input changes pass through textBoxInput_WordChanged into the string overload of
 * textBoxInput_TextChanged, which clears and rebuilds the meanings, allSynonyms and annotations
 * fields and the list boxes. That lookup always sets thesaurus.CurrentWord before reading
 * IsCorrect, Corrections or the word lists, so CurrentWord is the state every thesaurus read
 * depends on. The public IDlgLexikonService methods reuse the same lookup. The name page keeps no
 * lists of its own: each handler reads the combo boxes and the name box, queries NameMachine and
 * rewrites textBoxNames and the count label.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.thesaurus;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.dialog;
using com.mivenia.family.dialog.anwendungsdialog.common.ribbon;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.tools
{
    /// <summary>
    /// The lookup state held in the fields below always belongs to the word last passed to the
    /// string overload of textBoxInput_TextChanged, whether that word came from the input box or
    /// from a service call.
    /// </summary>
    public class DlgLexikon : SimpleDialog, IDlgLexikonService
    {
        /// <summary>
        /// Serves two purposes: it is the key passed with every ControlState.Visibility vote, and
        /// it names the context that marks the dialog's own writes to textBoxInput, which
        /// textBoxInput_WordChanged checks so it can skip a new lookup.
        /// </summary>
        private const string IgnoreTextChange = "IgnoreTextChange";

        private static readonly ILog logger = LogManager.GetLogger(typeof(DlgLexikon));

        /// <summary>
        /// Stays null when the dialog runs in the designer. The code sets CurrentWord before it
        /// reads IsCorrect, Corrections, Meanings or the other word-related members.
        /// </summary>
        private readonly IThesaurus thesaurus;
        /// <summary>
        /// Rebuilt on each selection change in listBoxSynonyms and handed out by reference through
        /// ChoosenSynonyms.
        /// </summary>
        private readonly List<string> choosenSynonyms = new List<string>();
        /// <summary>
        /// Fetched in Load. lexikonLookupWordHandler writes the lookup URL into it.
        /// </summary>
        private IBrowserService browserService;
        /// <summary>
        /// Only assigned through the private setter of ChoosenWord, which Load sets to the empty
        /// string.
        /// </summary>
        private string choosenWord;
        /// <summary>
        /// Text of the last selected meaning. Selecting the blank extra entry in listBoxMeaning
        /// sets it to "", which selects all synonyms.
        /// </summary>
        private string currentMeaning = "";
        /// <summary>
        /// Maps each synonym to the annotation the thesaurus reported while that synonym was
        /// enumerated. A repeated synonym keeps the last annotation.
        /// </summary>
        private readonly Dictionary<string, string> annotations = new Dictionary<string, string>();
        /// <summary>
        /// Groups synonyms under the meaning that was current when each synonym was enumerated.
        /// Cleared together with the other stores by ClearWordInfo.
        /// </summary>
        private readonly Dictionary<string, List<string>> meanings = new Dictionary<string, List<string>>();
        /// <summary>
        /// All non-empty synonyms of the current word in enumeration order, duplicates kept. Shown
        /// when no specific meaning is selected.
        /// </summary>
        private readonly List<string> allSynonyms = new List<string>();
        // The add button is shown as designed until AddVisible hides it.
        private bool addVisible = true;

        public DlgLexikon()
        {
            using (LogManager.GetTracer(logger))
            {
                InitializeComponent();

                // The designer check keeps the application root lookup out of design time.
                // Controls that depend on other services are set up later, in DlgLexikon_Load.
                if (!IsRunningInDesigner)
                {
                    thesaurus = com.mivenia.framework.common.Application.Instanz.GetRootService<IThesaurus>();
                }
                DialogShown += DialogShownEventHandler;
                DialogHiddenOrClosed += DlgLexikon_DialogHiddenOrClosed;
                Load += DlgLexikon_Load;
            }
        }

        /// <summary>
        /// Disables the lookup command while the dialog is hidden or closed. When the dialog is
        /// shown again, DialogShownEventHandler calls NormalizeEnabled, which re-enables it from
        /// the input text.
        /// </summary>
        private void DlgLexikon_DialogHiddenOrClosed()
        {
            using (LogManager.GetTracer(logger))
            {
                GetCommand("LexikonLookupCurrentWord").Status = CommandStatus.Disabled;
            }
        }

        // den Dialog initialisieren
        private void DlgLexikon_Load(object sender, EventArgs e)
        {
            // Handler order matters here. This second TextChanged handler is added after the one
            // wired by the designer, so on each input change the lookup in
            // textBoxInput_WordChanged runs before NormalizeEnabled updates the command.
            using (LogManager.GetTracer(logger))
            {
                // IBrowserService holen
                browserService = GetService<IBrowserService>();

                // Suche-Event-Handler definieren
                textBoxInput.TextChanged += textBoxInput_TextChanged;
                // NameLeave runs when the name box loses focus. A double-click in textBoxNames
                // also calls it.
                textBoxBirthname.Leave += NameLeave;

                // Combobox fuer Herkunftsland initialisieren
                comboBoxCountry.Items.Clear();
                // The leading empty item lets the user clear the country. Empty combo text means
                // no country filter in NameLeave, QueryNameList and ShowNameList.
                comboBoxCountry.Items.Add("");
                foreach (var nxCountry in NameMachine.Instance.Countries)
                {
                    comboBoxCountry.Items.Add(nxCountry);
                }

                // Combobox fuer Anzahl initialisieren
                comboBoxMinimalFrequency.Items.Clear();
                // The entries 0 to 13 are minimum frequencies. The text "X" set in the designer
                // means no minimum, and only that text is excluded before Int32.TryParse.
                for (int i = 0; i <= 13; i++)
                {
                    comboBoxMinimalFrequency.Items.Add(i);
                }

                // Doppelklick in Textfenster mit Namen
                textBoxNames.DoubleClick += textBoxNames_DoubleClick;

                // Loads the name suggestions from NameMachine.Instance.NamesFiltered. Apart from
                // this call at load, only the Display Statistics button reloads them.
                FilljTextBoxName();

                // Registers this dialog as IDlgLexikonService on the main window, so other dialogs can call
                // CheckWord, CorrectWord and CorrectedWord through it. Those calls also overwrite
                // this dialog's thesaurus lists.
                com.mivenia.framework.gui.service.DialogManagerBase.Instanz.MainDialog.RegisterService<IDlgLexikonService>(this);

                // ChoosenWord has no other writer in this class, so it stays empty for callers of
                // the service.
                ChoosenWord = "";

                // Hides the delete button until a user dictionary entry is selected. The same vote
                // is repeated on show, on selection change and after deleting.
                ControlState.Visibility.Vote(IgnoreTextChange, pbxDelete, listBoxUserDictionary.SelectedItems.Count > 0);
                // Applied once at load, so the tooltips and the visibility of the thesaurus column
                // labels match the current language before the first show.
                LanguageChangedEventReaction();
            }
        }

        public string ChoosenWord
        {
            get { return choosenWord; }
            private set { choosenWord = value; }
        }

        /// <summary>
        /// Returns the live list, so a caller holding it sees it change on every later synonym
        /// selection.
        /// </summary>
        public List<string> ChoosenSynonyms => choosenSynonyms;

        /// <summary>
        /// This EventArgs overload only updates the command state. The string overload of the same
        /// name runs the thesaurus lookup.
        /// </summary>
        private void textBoxInput_TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                NormalizeEnabled();
            }
        }

        private void NormalizeEnabled()
        {
            // Empty input disables LexikonLookupCurrentWord and any other text enables it; text
            // made only of spaces still enables it.
            using (LogManager.GetTracer(logger))
            {
                // hier die richtige Aktivierung setzen
                base.GetCommand("LexikonLookupCurrentWord").Status = (string.IsNullOrEmpty(textBoxInput.Text) ? CommandStatus.Disabled : CommandStatus.Enabled);
            }
        }

        [CommandHandler("LexikonLookupCurrentWord")]
        public void lexikonLookupWordHandler(object sender, EventArgs e)
        {
            // Builds the URL as the Url_Laborserver setting, then the trimmed input, then the
            // Parameter_Language_Laborserver setting. For example, input " Haus " contributes
            // "Haus". It then switches to the dialog named by the Naechster_Dialog setting.
            using (LogManager.GetTracer(logger))
            {
                browserService.Url = Properties.Settings.Default.Url_Laborserver + textBoxInput.Text.Trim() + Properties.Settings.Default.Parameter_Language_Laborserver;
                base.Dialogwechsel(Properties.Settings.Default.Naechster_Dialog);
            }
        }

        private void DialogShownEventHandler()
        {
            // Each time the dialog is shown it rebuilds the user dictionary list from the
            // thesaurus and recomputes the delete button visibility and the lookup command state.
            using (LogManager.GetTracer(logger))
            {
                ApplyToolTips();
                updateListViewUserDictionary();
                ControlState.Visibility.Vote(IgnoreTextChange, pbxDelete, listBoxUserDictionary.SelectedItems.Count > 0);
                NormalizeEnabled();
                Themes.Raise(Theme.Administration);
            }
        }

        protected override void AddCommands()
        {
            // Registers LexikonLookupCurrentWord without an invoker and binds the ribbon's
            // LookupWordInLexikon command to it. The GetCommand calls elsewhere in this class look
            // up this name.
            using (LogManager.GetTracer(logger))
            {
                base.AddCommands();
                base.AddCommandWithoutInvoker("LexikonLookupCurrentWord");
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.LookupWordInLexikon, "LexikonLookupCurrentWord");
            }
        }

        protected override void ApplyToolTips()
        {
            // Called from DialogShownEventHandler and LanguageChangedEventReaction, so the tooltip
            // text follows the current language.
            base.SetTooltip(bAddWord, "UserDictionary.Add.ToolTip");
        }

        protected sealed override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(logger))
            {
                ApplyToolTips();
                // The three column labels are shown only while the thesaurus reports synonyms.
                // labelLiMeaning is not voted here.
                var hasSynonyms = thesaurus.HasSynonyms;
                ControlState.Visibility.Vote(IgnoreTextChange, labelLiWord, hasSynonyms);
                ControlState.Visibility.Vote(IgnoreTextChange, labelLiAnnotation, hasSynonyms);
                ControlState.Visibility.Vote(IgnoreTextChange, labelLiWordStem, hasSynonyms);

                base.LanguageChangedEventReaction();
            }
        }

        /// <summary>
        /// Show or hide the button to add current Word to user dictionary
        /// </summary>
        private bool AddVisible
        {
            set
            {
                // The early return keeps the width change from being applied twice. Without it,
                // two error lookups in a row would shrink the input by another 32 pixels each time
                // (22 for the button plus 10).
                if (addVisible == value) return;

                addVisible = value;
                ControlState.Visibility.Vote(IgnoreTextChange, bAddWord, value);
                // The new state is the value, not Visible, which stays false while the page is hidden
                // (another tab, when the spell check asks). Example: with width 555 and a 22-pixel
                // button, showing the button gives 555 - 22 - 10 = 523, and hiding it restores 555.
                if (value)
                {
                    textBoxInput.Width = textBoxInput.Width - bAddWord.Width - 10;
                }
                else
                {
                    textBoxInput.Width = textBoxInput.Width + bAddWord.Width + 10;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the three tab pages and wires most control events. Among them,
        /// textBoxInput.TextChanged goes to textBoxInput_WordChanged; Load adds a second handler
        /// after this one.
        /// </summary>
        private void InitializeComponent()
        {
            tabControlListBoxes = new System.Windows.Forms.TabControl();
            tabPageThesaurus = new System.Windows.Forms.TabPage();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            listBoxNormalizedWord = new System.Windows.Forms.ListBox();
            listBoxWordStems = new System.Windows.Forms.ListBox();
            listBoxMeaning = new System.Windows.Forms.ListBox();
            labelLiMeaning = new System.Windows.Forms.Label();
            labelLiWordStem = new System.Windows.Forms.Label();
            labelLiAnnotation = new System.Windows.Forms.Label();
            listBoxSynonyms = new System.Windows.Forms.ListBox();
            labelLiWord = new System.Windows.Forms.Label();
            bAddWord = new System.Windows.Forms.Button();
            panelSpellingIndicator = new System.Windows.Forms.Panel();
            labelRecommendation = new System.Windows.Forms.Label();
            labelLiInput = new System.Windows.Forms.Label();
            textBoxInput = new System.Windows.Forms.TextBox();
            tabPageUserDictionary = new System.Windows.Forms.TabPage();
            pbxDelete = new FramelessImageButton();
            listBoxUserDictionary = new System.Windows.Forms.ListBox();
            labelWordsInUserDictionary = new System.Windows.Forms.Label();
            tabPageKnownNames = new System.Windows.Forms.TabPage();
            labelNameCount = new System.Windows.Forms.Label();
            textBoxNames = new System.Windows.Forms.TextBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            checkBoxIncludeStatistics = new System.Windows.Forms.CheckBox();
            bNamesDisplayStatistics = new System.Windows.Forms.Button();
            bNamesShowAll = new System.Windows.Forms.Button();
            comboBoxCountry = new System.Windows.Forms.ComboBox();
            comboBoxMinimalFrequency = new System.Windows.Forms.ComboBox();
            buttonNameLexikonSearch = new System.Windows.Forms.Button();
            label2 = new Elegant.Ui.Label();
            label1 = new Elegant.Ui.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            buttonNamesRemove = new System.Windows.Forms.Button();
            textBoxBirthname = new System.Windows.Forms.TextBox();
            bNamesAdd = new System.Windows.Forms.Button();
            comboBoxGender = new System.Windows.Forms.ComboBox();
            label7 = new Elegant.Ui.Label();
            label5 = new Elegant.Ui.Label();
            tabControlListBoxes.SuspendLayout();
            tabPageThesaurus.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            tabPageUserDictionary.SuspendLayout();
            tabPageKnownNames.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // tabControlListBoxes
            // 
            tabControlListBoxes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControlListBoxes.Controls.Add(tabPageThesaurus);
            tabControlListBoxes.Controls.Add(tabPageUserDictionary);
            tabControlListBoxes.Controls.Add(tabPageKnownNames);
            tabControlListBoxes.Location = new System.Drawing.Point(12, 7);
            tabControlListBoxes.Name = "tabControlListBoxes";
            tabControlListBoxes.SelectedIndex = 0;
            tabControlListBoxes.Size = new System.Drawing.Size(662, 443);
            tabControlListBoxes.TabIndex = 4;
            // 
            // tabPageThesaurus
            // 
            tabPageThesaurus.Controls.Add(tableLayoutPanel1);
            tabPageThesaurus.Controls.Add(bAddWord);
            tabPageThesaurus.Controls.Add(panelSpellingIndicator);
            tabPageThesaurus.Controls.Add(labelRecommendation);
            tabPageThesaurus.Controls.Add(labelLiInput);
            tabPageThesaurus.Controls.Add(textBoxInput);
            tabPageThesaurus.Location = new System.Drawing.Point(4, 22);
            tabPageThesaurus.Name = "tabPageThesaurus";
            tabPageThesaurus.Padding = new System.Windows.Forms.Padding(3);
            tabPageThesaurus.Size = new System.Drawing.Size(654, 417);
            tabPageThesaurus.TabIndex = 1;
            tabPageThesaurus.Text = "Thesaurus";
            tabPageThesaurus.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tableLayoutPanel1.ColumnCount = 4;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            tableLayoutPanel1.Controls.Add(listBoxNormalizedWord, 0, 1);
            tableLayoutPanel1.Controls.Add(listBoxWordStems, 1, 1);
            tableLayoutPanel1.Controls.Add(listBoxMeaning, 2, 1);
            tableLayoutPanel1.Controls.Add(labelLiMeaning, 2, 0);
            tableLayoutPanel1.Controls.Add(labelLiWordStem, 1, 0);
            tableLayoutPanel1.Controls.Add(labelLiAnnotation, 0, 0);
            tableLayoutPanel1.Controls.Add(listBoxSynonyms, 3, 1);
            tableLayoutPanel1.Controls.Add(labelLiWord, 3, 0);
            tableLayoutPanel1.Location = new System.Drawing.Point(6, 49);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(640, 362);
            tableLayoutPanel1.TabIndex = 121;
            // 
            // listBoxNormalizedWord
            // 
            listBoxNormalizedWord.BorderStyle = System.Windows.Forms.BorderStyle.None;
            listBoxNormalizedWord.Dock = System.Windows.Forms.DockStyle.Fill;
            listBoxNormalizedWord.FormattingEnabled = true;
            listBoxNormalizedWord.Location = new System.Drawing.Point(3, 16);
            listBoxNormalizedWord.Name = "listBoxNormalizedWord";
            listBoxNormalizedWord.Size = new System.Drawing.Size(154, 338);
            listBoxNormalizedWord.TabIndex = 48;
            listBoxNormalizedWord.SelectedIndexChanged += listBoxNormalizedWord_SelectedIndexChanged;
            // 
            // listBoxWordStems
            // 
            listBoxWordStems.BorderStyle = System.Windows.Forms.BorderStyle.None;
            listBoxWordStems.Dock = System.Windows.Forms.DockStyle.Fill;
            listBoxWordStems.FormattingEnabled = true;
            listBoxWordStems.Location = new System.Drawing.Point(163, 16);
            listBoxWordStems.Name = "listBoxWordStems";
            listBoxWordStems.Size = new System.Drawing.Size(154, 338);
            listBoxWordStems.TabIndex = 58;
            // 
            // listBoxMeaning
            // 
            listBoxMeaning.BorderStyle = System.Windows.Forms.BorderStyle.None;
            listBoxMeaning.Dock = System.Windows.Forms.DockStyle.Fill;
            listBoxMeaning.FormattingEnabled = true;
            listBoxMeaning.Location = new System.Drawing.Point(323, 16);
            listBoxMeaning.Name = "listBoxMeaning";
            listBoxMeaning.Size = new System.Drawing.Size(154, 338);
            listBoxMeaning.TabIndex = 53;
            listBoxMeaning.SelectedIndexChanged += listBoxMeaning_SelectedIndexChanged;
            // 
            // labelLiMeaning
            // 
            labelLiMeaning.AutoSize = true;
            labelLiMeaning.Dock = System.Windows.Forms.DockStyle.Fill;
            labelLiMeaning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelLiMeaning.Location = new System.Drawing.Point(3, 0);
            labelLiMeaning.Name = "labelLiMeaning";
            labelLiMeaning.Size = new System.Drawing.Size(154, 13);
            labelLiMeaning.TabIndex = 52;
            labelLiMeaning.Text = "Meanings:";
            // 
            // labelLiWordStem
            // 
            labelLiWordStem.AutoSize = true;
            labelLiWordStem.Dock = System.Windows.Forms.DockStyle.Fill;
            labelLiWordStem.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelLiWordStem.Location = new System.Drawing.Point(163, 0);
            labelLiWordStem.Name = "labelLiWordStem";
            labelLiWordStem.Size = new System.Drawing.Size(154, 13);
            labelLiWordStem.TabIndex = 59;
            labelLiWordStem.Text = "Word Stem:";
            // 
            // labelLiAnnotation
            // 
            labelLiAnnotation.AutoSize = true;
            labelLiAnnotation.Dock = System.Windows.Forms.DockStyle.Fill;
            labelLiAnnotation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelLiAnnotation.Location = new System.Drawing.Point(323, 0);
            labelLiAnnotation.Name = "labelLiAnnotation";
            labelLiAnnotation.Size = new System.Drawing.Size(154, 13);
            labelLiAnnotation.TabIndex = 54;
            labelLiAnnotation.Text = "Annotation";
            // 
            // listBoxSynonyms
            // 
            listBoxSynonyms.BorderStyle = System.Windows.Forms.BorderStyle.None;
            listBoxSynonyms.Dock = System.Windows.Forms.DockStyle.Fill;
            listBoxSynonyms.FormattingEnabled = true;
            listBoxSynonyms.Location = new System.Drawing.Point(483, 16);
            listBoxSynonyms.Name = "listBoxSynonyms";
            listBoxSynonyms.Size = new System.Drawing.Size(154, 338);
            listBoxSynonyms.TabIndex = 55;
            listBoxSynonyms.SelectedIndexChanged += listBoxSynonyms_SelectedIndexChanged;
            listBoxSynonyms.DoubleClick += listBoxSynonyms_DoubleClick;
            // 
            // labelLiWord
            // 
            labelLiWord.AutoSize = true;
            labelLiWord.Dock = System.Windows.Forms.DockStyle.Fill;
            labelLiWord.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            labelLiWord.Location = new System.Drawing.Point(483, 0);
            labelLiWord.Name = "labelLiWord";
            labelLiWord.Size = new System.Drawing.Size(154, 13);
            labelLiWord.TabIndex = 56;
            labelLiWord.Text = "Synonyms:";
            // 
            // bAddWord
            // 
            bAddWord.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            bAddWord.AutoSize = true;
            bAddWord.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            bAddWord.FlatAppearance.BorderSize = 0;
            bAddWord.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            bAddWord.Image = Properties.Resources.SaveWord_16;
            bAddWord.Location = new System.Drawing.Point(624, 8);
            bAddWord.Name = "bAddWord";
            bAddWord.Size = new System.Drawing.Size(22, 22);
            bAddWord.TabIndex = 116;
            bAddWord.UseVisualStyleBackColor = true;
            bAddWord.Click += bAddWord_Click;
            // 
            // panelSpellingIndicator
            // 
            panelSpellingIndicator.BackColor = System.Drawing.Color.FromArgb(255, 192, 192);
            panelSpellingIndicator.Location = new System.Drawing.Point(6, 13);
            panelSpellingIndicator.Name = "panelSpellingIndicator";
            panelSpellingIndicator.Size = new System.Drawing.Size(8, 16);
            panelSpellingIndicator.TabIndex = 66;
            // 
            // labelRecommendation
            // 
            labelRecommendation.AutoSize = true;
            labelRecommendation.Location = new System.Drawing.Point(300, 205);
            labelRecommendation.Name = "labelRecommendation";
            labelRecommendation.Size = new System.Drawing.Size(0, 13);
            labelRecommendation.TabIndex = 57;
            // 
            // labelLiInput
            // 
            labelLiInput.AutoSize = true;
            labelLiInput.Location = new System.Drawing.Point(20, 13);
            labelLiInput.Name = "labelLiInput";
            labelLiInput.Size = new System.Drawing.Size(37, 13);
            labelLiInput.TabIndex = 51;
            labelLiInput.Text = "Input:";
            // 
            // textBoxInput
            // 
            textBoxInput.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            textBoxInput.Location = new System.Drawing.Point(63, 9);
            textBoxInput.Name = "textBoxInput";
            textBoxInput.Size = new System.Drawing.Size(555, 20);
            textBoxInput.TabIndex = 47;
            textBoxInput.TextChanged += textBoxInput_WordChanged;
            // 
            // tabPageUserDictionary
            // 
            tabPageUserDictionary.Controls.Add(pbxDelete);
            tabPageUserDictionary.Controls.Add(listBoxUserDictionary);
            tabPageUserDictionary.Controls.Add(labelWordsInUserDictionary);
            tabPageUserDictionary.Location = new System.Drawing.Point(4, 22);
            tabPageUserDictionary.Name = "tabPageUserDictionary";
            tabPageUserDictionary.Padding = new System.Windows.Forms.Padding(3);
            tabPageUserDictionary.Size = new System.Drawing.Size(654, 417);
            tabPageUserDictionary.TabIndex = 0;
            tabPageUserDictionary.Text = "User dictionary";
            tabPageUserDictionary.UseVisualStyleBackColor = true;
            // 
            // pbxDelete
            // 
            pbxDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            pbxDelete.Enabled = false;
            pbxDelete.FlatAppearance.BorderSize = 0;
            pbxDelete.FlatStyle = FlatStyle.Flat;
            pbxDelete.Image = Properties.Resources.Delete;
            pbxDelete.Location = new System.Drawing.Point(626, 39);
            pbxDelete.Name = "pbxDelete";
            pbxDelete.Size = new System.Drawing.Size(16, 16);
            pbxDelete.TabIndex = 121;
            pbxDelete.UseVisualStyleBackColor = true;
            pbxDelete.Click += new System.EventHandler(pbxDelete_Click);
            // 
            // listBoxUserDictionary
            // 
            listBoxUserDictionary.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            listBoxUserDictionary.BorderStyle = System.Windows.Forms.BorderStyle.None;
            listBoxUserDictionary.FormattingEnabled = true;
            listBoxUserDictionary.Location = new System.Drawing.Point(14, 39);
            listBoxUserDictionary.Name = "listBoxUserDictionary";
            listBoxUserDictionary.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            listBoxUserDictionary.Size = new System.Drawing.Size(598, 364);
            listBoxUserDictionary.TabIndex = 5;
            listBoxUserDictionary.SelectedIndexChanged += listBoxUserDictionary_SelectedIndexChanged;
            // 
            // labelWordsInUserDictionary
            // 
            labelWordsInUserDictionary.AutoSize = true;
            labelWordsInUserDictionary.Location = new System.Drawing.Point(11, 23);
            labelWordsInUserDictionary.Name = "labelWordsInUserDictionary";
            labelWordsInUserDictionary.Size = new System.Drawing.Size(271, 13);
            labelWordsInUserDictionary.TabIndex = 4;
            labelWordsInUserDictionary.Text = "Words in user dictionary (separated by empty lines):";
            // 
            // tabPageKnownNames
            // 
            tabPageKnownNames.Controls.Add(labelNameCount);
            tabPageKnownNames.Controls.Add(textBoxNames);
            tabPageKnownNames.Controls.Add(groupBox2);
            tabPageKnownNames.Controls.Add(groupBox1);
            tabPageKnownNames.Location = new System.Drawing.Point(4, 22);
            tabPageKnownNames.Name = "tabPageKnownNames";
            tabPageKnownNames.Size = new System.Drawing.Size(654, 417);
            tabPageKnownNames.TabIndex = 2;
            tabPageKnownNames.Text = "Known Names";
            tabPageKnownNames.UseVisualStyleBackColor = true;
            // 
            // labelNameCount
            // 
            labelNameCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            labelNameCount.AutoSize = true;
            labelNameCount.Location = new System.Drawing.Point(12, 399);
            labelNameCount.Name = "labelNameCount";
            labelNameCount.Size = new System.Drawing.Size(39, 13);
            labelNameCount.TabIndex = 10;
            labelNameCount.Text = "label3";
            // 
            // textBoxNames
            // 
            textBoxNames.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBoxNames.Location = new System.Drawing.Point(15, 126);
            textBoxNames.Multiline = true;
            textBoxNames.Name = "textBoxNames";
            textBoxNames.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            textBoxNames.Size = new System.Drawing.Size(625, 270);
            textBoxNames.TabIndex = 6;
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(checkBoxIncludeStatistics);
            groupBox2.Controls.Add(bNamesDisplayStatistics);
            groupBox2.Controls.Add(bNamesShowAll);
            groupBox2.Controls.Add(comboBoxCountry);
            groupBox2.Controls.Add(comboBoxMinimalFrequency);
            groupBox2.Controls.Add(buttonNameLexikonSearch);
            groupBox2.Controls.Add(label2);
            groupBox2.Controls.Add(label1);
            groupBox2.Location = new System.Drawing.Point(270, 8);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(370, 110);
            groupBox2.TabIndex = 5;
            groupBox2.TabStop = false;
            groupBox2.Text = "Query and Filter";
            // 
            // checkBoxIncludeStatistics
            // 
            checkBoxIncludeStatistics.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBoxIncludeStatistics.AutoSize = true;
            checkBoxIncludeStatistics.Location = new System.Drawing.Point(17, 82);
            checkBoxIncludeStatistics.Name = "checkBoxIncludeStatistics";
            checkBoxIncludeStatistics.Size = new System.Drawing.Size(132, 17);
            checkBoxIncludeStatistics.TabIndex = 16;
            checkBoxIncludeStatistics.Text = "Include Name Statistics";
            checkBoxIncludeStatistics.UseVisualStyleBackColor = true;
            checkBoxIncludeStatistics.CheckedChanged += checkBoxIncludeStatistics_CheckedChanged;
            // 
            // bNamesDisplayStatistics
            // 
            bNamesDisplayStatistics.Location = new System.Drawing.Point(229, 78);
            bNamesDisplayStatistics.Name = "bNamesDisplayStatistics";
            bNamesDisplayStatistics.Size = new System.Drawing.Size(127, 23);
            bNamesDisplayStatistics.TabIndex = 7;
            bNamesDisplayStatistics.Text = "Display Statistics";
            bNamesDisplayStatistics.UseVisualStyleBackColor = true;
            bNamesDisplayStatistics.Click += bNamesDisplayStatistics_Click;
            // 
            // bNamesShowAll
            // 
            bNamesShowAll.Location = new System.Drawing.Point(229, 49);
            bNamesShowAll.Name = "bNamesShowAll";
            bNamesShowAll.Size = new System.Drawing.Size(127, 23);
            bNamesShowAll.TabIndex = 6;
            bNamesShowAll.Text = "Show All";
            bNamesShowAll.UseVisualStyleBackColor = true;
            bNamesShowAll.Click += bNamesShowAll_Click;
            // 
            // comboBoxCountry
            // 
            comboBoxCountry.FormattingEnabled = true;
            comboBoxCountry.Location = new System.Drawing.Point(75, 23);
            comboBoxCountry.Name = "comboBoxCountry";
            comboBoxCountry.Size = new System.Drawing.Size(134, 21);
            comboBoxCountry.TabIndex = 4;
            comboBoxCountry.SelectedIndexChanged += comboBoxCountry_SelectedIndexChanged;
            // 
            // comboBoxMinimalFrequency
            // 
            comboBoxMinimalFrequency.AutoCompleteCustomSource.AddRange(new string[] { "X", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12" });
            comboBoxMinimalFrequency.FormattingEnabled = true;
            comboBoxMinimalFrequency.Location = new System.Drawing.Point(75, 50);
            comboBoxMinimalFrequency.Name = "comboBoxMinimalFrequency";
            comboBoxMinimalFrequency.Size = new System.Drawing.Size(51, 21);
            comboBoxMinimalFrequency.TabIndex = 3;
            comboBoxMinimalFrequency.Text = "X";
            comboBoxMinimalFrequency.SelectedIndexChanged += comboBoxMinimalFrequency_SelectedIndexChanged;
            // 
            // buttonNameLexikonSearch
            // 
            buttonNameLexikonSearch.Location = new System.Drawing.Point(229, 22);
            buttonNameLexikonSearch.Name = "buttonNameLexikonSearch";
            buttonNameLexikonSearch.Size = new System.Drawing.Size(127, 23);
            buttonNameLexikonSearch.TabIndex = 5;
            buttonNameLexikonSearch.Text = "Experimental";
            buttonNameLexikonSearch.UseVisualStyleBackColor = true;
            buttonNameLexikonSearch.Click += buttonNameLexikonSearch_Click;
            // 
            // label2
            // 
            label2.Location = new System.Drawing.Point(17, 27);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(42, 13);
            label2.TabIndex = 0;
            label2.Text = "Country";
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(17, 54);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(54, 13);
            label1.TabIndex = 2;
            label1.Text = "Minimum";
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(buttonNamesRemove);
            groupBox1.Controls.Add(textBoxBirthname);
            groupBox1.Controls.Add(bNamesAdd);
            groupBox1.Controls.Add(comboBoxGender);
            groupBox1.Controls.Add(label7);
            groupBox1.Controls.Add(label5);
            groupBox1.Location = new System.Drawing.Point(15, 8);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(249, 110);
            groupBox1.TabIndex = 4;
            groupBox1.TabStop = false;
            groupBox1.Text = "Name Modification";
            // 
            // buttonNamesRemove
            // 
            buttonNamesRemove.Location = new System.Drawing.Point(161, 78);
            buttonNamesRemove.Name = "buttonNamesRemove";
            buttonNamesRemove.Size = new System.Drawing.Size(75, 23);
            buttonNamesRemove.TabIndex = 7;
            buttonNamesRemove.Text = "Remove";
            buttonNamesRemove.UseVisualStyleBackColor = true;
            buttonNamesRemove.Click += buttonNamesRemove_Click;
            // 
            // textBoxBirthname
            // 
            textBoxBirthname.Location = new System.Drawing.Point(76, 23);
            textBoxBirthname.Name = "textBoxBirthname";
            textBoxBirthname.Size = new System.Drawing.Size(160, 20);
            textBoxBirthname.TabIndex = 1;
            // 
            // bNamesAdd
            // 
            bNamesAdd.Location = new System.Drawing.Point(76, 78);
            bNamesAdd.Name = "bNamesAdd";
            bNamesAdd.Size = new System.Drawing.Size(75, 23);
            bNamesAdd.TabIndex = 6;
            bNamesAdd.Text = "Add/Confirm";
            bNamesAdd.UseVisualStyleBackColor = true;
            bNamesAdd.Click += bNamesAdd_Click;
            // 
            // comboBoxGender
            // 
            comboBoxGender.FormattingEnabled = true;
            comboBoxGender.Items.AddRange(new object[] { "Female", "Unisex Female-Male", "Male", "Unisex Male-Female", "Neutral", "X" });
            comboBoxGender.Location = new System.Drawing.Point(76, 50);
            comboBoxGender.Name = "comboBoxGender";
            comboBoxGender.Size = new System.Drawing.Size(160, 21);
            comboBoxGender.TabIndex = 3;
            comboBoxGender.Text = "X";
            // 
            // label7
            // 
            label7.Location = new System.Drawing.Point(12, 27);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(42, 13);
            label7.TabIndex = 0;
            label7.Text = "Name";
            // 
            // label5
            // 
            label5.Location = new System.Drawing.Point(12, 54);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(54, 13);
            label5.TabIndex = 2;
            label5.Text = "Gender";
            // 
            // DlgLexikon
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(686, 471);
            Controls.Add(tabControlListBoxes);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(366, 208);
            Name = "DlgLexikon";
            Text = "Lexicon";
            tabControlListBoxes.ResumeLayout(false);
            tabPageThesaurus.ResumeLayout(false);
            tabPageThesaurus.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            tabPageUserDictionary.ResumeLayout(false);
            tabPageUserDictionary.PerformLayout();
            tabPageKnownNames.ResumeLayout(false);
            tabPageKnownNames.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// components is never assigned in InitializeComponent, so the null check in Dispose skips
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControlListBoxes;
        private System.Windows.Forms.TabPage tabPageUserDictionary;
        private System.Windows.Forms.ListBox listBoxUserDictionary;
        private System.Windows.Forms.Label labelWordsInUserDictionary;
        private System.Windows.Forms.TabPage tabPageThesaurus;
        private System.Windows.Forms.Panel panelSpellingIndicator;
        private System.Windows.Forms.Label labelLiWordStem;
        private System.Windows.Forms.ListBox listBoxWordStems;
        private System.Windows.Forms.Label labelRecommendation;
        private System.Windows.Forms.Label labelLiWord;
        private System.Windows.Forms.ListBox listBoxSynonyms;
        private System.Windows.Forms.Label labelLiAnnotation;
        private System.Windows.Forms.ListBox listBoxMeaning;
        private System.Windows.Forms.Label labelLiMeaning;
        private System.Windows.Forms.Label labelLiInput;
        private System.Windows.Forms.ListBox listBoxNormalizedWord;
        private System.Windows.Forms.TextBox textBoxInput;
        private System.Windows.Forms.Button bAddWord;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TabPage tabPageKnownNames;
        private System.Windows.Forms.ComboBox comboBoxGender;
        private Elegant.Ui.Label label5;
        private System.Windows.Forms.TextBox textBoxBirthname;
        private Elegant.Ui.Label label7;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.ComboBox comboBoxMinimalFrequency;
        private Elegant.Ui.Label label2;
        private Elegant.Ui.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button buttonNameLexikonSearch;
        private System.Windows.Forms.ComboBox comboBoxCountry;
        private System.Windows.Forms.Button bNamesShowAll;
        private System.Windows.Forms.TextBox textBoxNames;
        private System.Windows.Forms.Button buttonNamesRemove;
        private System.Windows.Forms.Button bNamesAdd;
        private System.Windows.Forms.Button bNamesDisplayStatistics;
        private System.Windows.Forms.CheckBox checkBoxIncludeStatistics;
        private System.Windows.Forms.Label labelNameCount;
        private FramelessImageButton pbxDelete;

        private void textBoxNames_DoubleClick(object sender, EventArgs e)
        {
            // With no text selected, the name box becomes empty and NameLeave returns at once.
            textBoxBirthname.Text = textBoxNames.SelectedText;
            NameLeave(null, null);
        }

        private void NameLeave(object sender, EventArgs e)
        {
            // An empty name does nothing, so leaving the box blank keeps the earlier results in
            // textBoxNames.
            if (String.IsNullOrEmpty(textBoxBirthname.Text)) return;

            // Geschlecht abfragen
            NameMachine.Gender gender;
            // The country text is resolved with NameMachine.GetCountry only when it is set.
            // Otherwise the QueryGender overload without a country is used.
            if (String.IsNullOrEmpty(comboBoxCountry.Text))
            {
                gender = NameMachine.Instance.QueryGender(textBoxBirthname.Text);
            }
            else
            {
                var country = NameMachine.GetCountry(comboBoxCountry.Text);
                gender = NameMachine.Instance.QueryGender(textBoxBirthname.Text, country);
            }

            // An unknown gender switches to list mode: the count label is shown, and QueryNameList
            // lists names for the typed text under the current filters instead of the name's
            // details.
            if (gender == NameMachine.Gender.Unknown)
            {
                // Name unbekannt, passende Namen auflisten
                ControlState.Visibility.Vote(IgnoreTextChange, labelNameCount, true);
                comboBoxGender.Text = "X";
                QueryNameList();
                return;
            }

            // For a known name the count label is hidden, because ShowNames writes details rather
            // than a counted list.
            ControlState.Visibility.Vote(IgnoreTextChange, labelNameCount, false);

            // Geschlecht anzeigen
            switch (gender)
            {
                // Mostly-female and mostly-male map to the same texts as the plain genders. These
                // texts match the comboBoxGender items that bNamesAdd_Click passes to
                // NameMachine.GetGender.
                case NameMachine.Gender.Female:
                case NameMachine.Gender.MostlyFemale:
                    comboBoxGender.Text = "Female";
                    break;
                case NameMachine.Gender.FemaleIfFirstPart:
                    comboBoxGender.Text = "Unisex Female-Male";
                    break;
                case NameMachine.Gender.Male:
                case NameMachine.Gender.MostlyMale:
                    comboBoxGender.Text = "Male";
                    break;
                case NameMachine.Gender.MaleIfFirstPart:
                    comboBoxGender.Text = "Unisex Male-Female";
                    break;
                case NameMachine.Gender.UniSex:
                    comboBoxGender.Text = "Neutral";
                    break;
                default:
                    comboBoxGender.Text = "X";
                    break;
            }
            // ggfs. noch Namen anzeigen
            ShowNames();
        }

        // Anzeige von Hinweisen zu einem Namen.
        private void ShowNames()
        {
            // Builds up to three sections separated by blank lines. The longer-names and
            // shortened-names sections appear only when their counts are above zero; the frequency
            // register heading is always written, even with no entries under it.
            var sbBuilder = new StringBuilder();

            // zusaetzliche Hinweise auf lange oder kurze Namen.
            var iLongNames = NameMachine.Instance.CountLongNamesForName(textBoxBirthname.Text);
            if (iLongNames > 0)
            {
                sbBuilder.AppendLine("This name was renamed to the following longer names:");
                foreach (string nxLongName in NameMachine.Instance.GetLongNamesForName(textBoxBirthname.Text))
                {
                    sbBuilder.AppendLine(nxLongName);
                }
                sbBuilder.AppendLine("");
            }

            if (0 < NameMachine.Instance.CountShortNamesForName(textBoxBirthname.Text))
            {
                sbBuilder.AppendLine("This name is a shortened version of the following longer names:");
                foreach (string nxLongName in NameMachine.Instance.GetShortNamesForName(textBoxBirthname.Text))
                {
                    sbBuilder.AppendLine(nxLongName);
                }
                sbBuilder.AppendLine("");
            }

            sbBuilder.AppendLine("This name's frequency register:");

            foreach (string nxFrequency in NameMachine.Instance.FrequenciesOfName(textBoxBirthname.Text))
            {
                sbBuilder.AppendLine(nxFrequency);
            }
            textBoxNames.Text = sbBuilder.ToString();
        }

        private void buttonNameLexikonSearch_Click(object sender, EventArgs e)
        {
            // Produces the same listing as changing the country, the minimum or the statistics
            // box.
            ShowNameList();
        }

        // Nach Namen mit Mindesthaeufigkeit suchen
        private void QueryNameList()
        {
            // With statistics on, each line is the name, a tab and the number from the query
            // result; with it off, each line is just the name.
            bool searchWithStatistics = checkBoxIncludeStatistics.Checked;

            int minFreq = 0;
            // "X" means no minimum, so 0 is used, as for any other text that is no int.
            if (comboBoxMinimalFrequency.Text != "X") Int32.TryParse(comboBoxMinimalFrequency.Text, out minFreq);

            var sB = new StringBuilder();
            int partOfNames = 0;

            sB.AppendLine("Search page with following parameters:");
            List<KeyValuePair<string, int>> names;
            if (String.IsNullOrEmpty(comboBoxCountry.Text))
            {
                // Only the out list of QueryGender is used here; its return value is ignored.
                NameMachine.Instance.QueryGender(textBoxBirthname.Text, minFreq, out names);
            }
            else
            {
                NameMachine.Instance.QueryGender(textBoxBirthname.Text, NameMachine.GetCountry(comboBoxCountry.Text), minFreq, out names);
            }
            foreach (var nxName in names)
            {
                if (searchWithStatistics)
                {
                    sB.AppendLine(nxName.Key + "\t" + nxName.Value);
                }
                else
                {
                    sB.AppendLine(nxName.Key);
                }

                partOfNames++;
            }
            textBoxNames.Text = sB.ToString();

            // The label shows the resource text followed by the number of lines written. For
            // example, 12 names give that text plus "12".
            labelNameCount.Text = DialogBase.ResourceManager.GetLabel("Lexikon.Found.Namecount") + partOfNames.ToString();
        }

        private void bNamesAdd_Click(object sender, EventArgs e)
        {
            var gender = NameMachine.GetGender(comboBoxGender.Text);
            // GetGender returns a nullable value. Null stops here with a warning, and nothing is
            // added.
            if (gender == null)
            {
                System.Windows.Forms.MessageBox.Show("Unknown gender and can't be added respectively. Choose one on the list of genders.", "Sorry", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            NameMachine.Instance.AddName(textBoxBirthname.Text, gender.Value);
        }

        private void buttonNamesRemove_Click(object sender, EventArgs e)
        {
            NameMachine tempNameMachine = NameMachine.Instance;
            var tempBirthname = textBoxBirthname.Text;
            // remove the name from the service
            tempNameMachine.RemoveName(tempBirthname);
            textBoxBirthname.Text = "";
            NameMachineSetup();
        }

        private void bNamesShowAll_Click(object sender, EventArgs e)
        {
            NameMachineSetup();
        }

        /// <summary>
        /// Shared by Show All and Remove. It shows the count label and lists UserExtendedNames one
        /// per line.
        /// </summary>
        private void NameMachineSetup()
        {
            int partOfNames = 0;
            var sB = new StringBuilder();

            ControlState.Visibility.Vote(IgnoreTextChange, labelNameCount, true);

            foreach (var nxName in NameMachine.Instance.UserExtendedNames)
            {
                sB.AppendLine(nxName);
                partOfNames++;
            }
            textBoxNames.Text = sB.ToString();
            labelNameCount.Text = DialogBase.ResourceManager.GetLabel("Lexikon.Found.Namecount") + partOfNames.ToString();
        }

        private void bNamesDisplayStatistics_Click(object sender, EventArgs e)
        {
            comboBoxCountry.Text = "";
            comboBoxMinimalFrequency.Text = "X";
            // ResetFilter runs before FilljTextBoxName, so the suggestions are read after the
            // NameMachine filter has been reset.
            NameMachine.Instance.ResetFilter();
            FilljTextBoxName();
        }

        private void FilljTextBoxName()
        {
            // Builds a fresh collection and assigns it, so names from an earlier fill are not
            // kept. Suggest mode offers a drop-down list without completing the text in place.
            AutoCompleteStringCollection allowedNames = new AutoCompleteStringCollection();
            foreach (var nxName in NameMachine.Instance.NamesFiltered)
            {
                allowedNames.Add(nxName);
            }
            textBoxBirthname.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            textBoxBirthname.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.CustomSource;
            textBoxBirthname.AutoCompleteCustomSource = allowedNames;
        }

        private void comboBoxCountry_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowNameList();
        }

        private void comboBoxMinimalFrequency_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowNameList();
        }
        private void checkBoxIncludeStatistics_CheckedChanged(object sender, EventArgs e)
        {
            ShowNameList();
        }
        /// <summary>
        /// Picks one of eight listings from three inputs: country empty or set, minimum "X" or a
        /// number, statistics on or off. For example, country empty, minimum "5" and statistics off
        /// call Names(5) and set FilterFrequency to 5.
        /// </summary>
        private void ShowNameList()
        {
            int partOfNames = 0;
            var sB = new StringBuilder();
            bool searchWithStatistics = checkBoxIncludeStatistics.Checked;

            ControlState.Visibility.Vote(IgnoreTextChange, labelNameCount, true);

            if (String.IsNullOrEmpty(comboBoxCountry.Text))
            {
                var sMinFrequency = comboBoxMinimalFrequency.Text;

                // Only the exact text "X" means no minimum. Any other text goes to TryParse, which
                // yields 0 when the text is not a number.
                if (sMinFrequency == "X")
                {
                    if (searchWithStatistics) {
                        foreach (var nxName in NameMachine.Instance.NamesAndFrequency())
                        {
                            sB.AppendLine(nxName);
                            partOfNames++;
                        }
                    }
                    else
                    {
                        foreach (var nxName in NameMachine.Instance.AllNames)
                        {
                            sB.AppendLine(nxName);
                            partOfNames++;
                        }
                    }
                }
                else
                {
                    Int32.TryParse(sMinFrequency, out var minFreq);
                    // This branch is the only one that writes FilterFrequency on the shared
                    // NameMachine instance.
                    NameMachine.Instance.FilterFrequency = minFreq;
                    if (searchWithStatistics) {
                        foreach (var nxName in NameMachine.Instance.NamesAndFrequency(minFreq))
                        {
                            sB.AppendLine(nxName);
                            partOfNames++;
                        }
                    }
                    else
                    {
                        foreach (var nxName in NameMachine.Instance.Names(minFreq))
                        {
                            sB.AppendLine(nxName);
                            partOfNames++;
                        }
                    }
                }
            }
            else
            {
                var searchCountry = NameMachine.GetCountry(comboBoxCountry.Text);
                // Every branch with a country writes FilterCountry on the shared instance before
                // listing.
                NameMachine.Instance.FilterCountry = searchCountry;
                var sMinFrequency = comboBoxMinimalFrequency.Text;

                if (sMinFrequency == "X")
                {
                    if (searchWithStatistics) {
                        foreach (var nxName in NameMachine.Instance.NamesAndFrequency(searchCountry))
                        {
                            sB.AppendLine(nxName);
                            partOfNames++;
                        }
                    }
                    else
                    {
                        foreach (var nxName in NameMachine.Instance.Names(searchCountry))
                        {
                            sB.AppendLine(nxName);
                            partOfNames++;
                        }
                    }
                }
                else {
                    // Here the minimum is only passed as an argument; no filter property is
                    // written for it.
                    Int32.TryParse(sMinFrequency, out var minFreq);
                    if (searchWithStatistics) {
                        foreach (var nxName in NameMachine.Instance.NamesAndFrequency(searchCountry, minFreq))
                        {
                            sB.AppendLine(nxName);
                            partOfNames++;
                        }
                    }
                    else {
                        foreach (var nxName in NameMachine.Instance.Names(searchCountry, minFreq))
                        {
                            sB.AppendLine(nxName);
                            partOfNames++;
                        }
                    }
                }
            }
            textBoxNames.Text = sB.ToString();
            labelNameCount.Text = DialogBase.ResourceManager.GetLabel("Lexikon.Found.Namecount") + partOfNames.ToString();
        }

        private void textBoxInput_WordChanged(object sender, EventArgs e)
        {
            // Skips text the dialog writes itself inside the IgnoreTextChange context, such as the
            // corrected word set by the lookup. Without this, that write would start a second,
            // nested lookup.
            if (NamedContextHelper.InContextOf(textBoxInput, IgnoreTextChange)) return;

            // Also skips when the thesaurus already holds this exact text as CurrentWord, so a
            // repeated event for the same text does not rebuild the lists.
            if (thesaurus.CurrentWord != textBoxInput.Text)
            {
                textBoxInput_TextChanged(textBoxInput.Text);
            }
        }

        /// <summary>
        /// set the input
        /// </summary>
        private void listBoxNormalizedWord_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                if (listBoxNormalizedWord.SelectedItem == null) return;
                // Writing the correction into the input starts a new lookup through
                // textBoxInput_WordChanged, and that lookup clears and refills this list box
                // itself.
                textBoxInput.Text = listBoxNormalizedWord.SelectedItem.ToString();
            }
        }

        // show all synonyms of the selected meaning
        private void listBoxMeaning_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                if (listBoxMeaning.SelectedItem == null) return;
                currentMeaning = listBoxMeaning.SelectedItem.ToString();
                listBoxSynonyms.Items.Clear();

                // An empty meaning, such as the blank entry appended to listBoxMeaning, or a
                // meaning with no stored group falls back to allSynonyms.
                if (currentMeaning.Length > 0 && this.meanings.ContainsKey(currentMeaning))
                {
                    foreach (var nxWord in this.meanings[currentMeaning])
                    {
                        listBoxSynonyms.Items.Add(nxWord);
                    }
                }
                else
                {
                    foreach (var nxWord in this.allSynonyms)
                    {
                        listBoxSynonyms.Items.Add(nxWord);
                    }
                }
            }
        }

        // select the currently selected word as the new input value 
        private void listBoxSynonyms_DoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                if (listBoxSynonyms.SelectedItem == null) return;
                // Like a correction, the chosen synonym becomes the new input and triggers a full
                // lookup.
                textBoxInput.Text = listBoxSynonyms.SelectedItem.ToString();
            }
        }

        // shows the annotation of the selected synonym and notes all selected synonyms
        private void listBoxSynonyms_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                if (listBoxSynonyms.SelectedItem == null) return;

                var selectedSynonym = listBoxSynonyms.SelectedItem.ToString();
                // The annotation label is only overwritten when the synonym has an annotation.
                // Otherwise the previous text stays, and ClearWordInfo does not reset it either.
                if (!String.IsNullOrEmpty(selectedSynonym)
                    && this.annotations.ContainsKey(selectedSynonym))
                {
                    labelRecommendation.Text = this.annotations[selectedSynonym];
                }

                // note every selected word
                choosenSynonyms.Clear();
                // listBoxSynonyms keeps the default single selection mode, so this list holds at
                // most one word.
                foreach (string nxWord in listBoxSynonyms.SelectedItems)
                {
                    choosenSynonyms.Add(nxWord);
                }
            }
        }

        /// <summary>
        /// Is the input correct? if correct we are done
        /// on error, if there are corrections, we show the corrections
        /// </summary>
        private void textBoxInput_TextChanged(string word)
        {
            using (LogManager.GetTracer(logger))
            {
                // The old results are cleared before CurrentWord is set, so a rejected word never
                // shows lists left over from the previous word.
                ClearWordInfo();
                thesaurus.CurrentWord = word;

                // not correct and no corrected word: show the corrections, if any
                if (!thesaurus.IsCorrect && !thesaurus.HasCorrectWord)
                {
                    // ClearWordInfo has already emptied this list box, so a null Corrections
                    // leaves it empty.
                    if (thesaurus.Corrections != null)
                    {
                        listBoxNormalizedWord.Items.Clear();
                        foreach (string nxCorrection in thesaurus.Corrections)
                        {
                            listBoxNormalizedWord.Items.Add(nxCorrection);
                        }
                    }
                    // show button on error only
                    AddVisible = true;
                    panelSpellingIndicator.BackColor = Color.LightCoral;
                    // The early return leaves stems, meanings and synonyms empty for a word that
                    // is wrong and has no corrected form.
                    return;
                }
                // word was corrected, take the corrected word
                if (thesaurus.HasCorrectWord)
                {
                    // Writing the corrected word inside the IgnoreTextChange context stops
                    // textBoxInput_WordChanged from starting a nested lookup. The NormalizeEnabled
                    // handler does not check this context, so it still runs.
                    using (NamedContextHelper.DefineContext(textBoxInput, IgnoreTextChange))
                    {
                        textBoxInput.Text = thesaurus.CorrectWord;
                        // cursor to end
                        textBoxInput.Select(textBoxInput.Text.Length, 0);
                    }
                }
                // set backcolor: known word is found
                panelSpellingIndicator.BackColor = Color.LightGreen;

                // since its correct, we are done, so hide the add button
                AddVisible = false;

                // collect derivative words
                foreach (string stem in thesaurus.WordStems)
                {
                    // This point is reached when the word is correct or a corrected word exists;
                    // in both cases the indicator turns green and the add button is hidden.
                    listBoxWordStems.Items.Add(stem);
                }

                // show available meanings
                foreach (string meaning in thesaurus.Meanings)
                {
                    listBoxMeaning.Items.Add(meaning);
                }
                // The blank entry lets the user return to all synonyms: selecting it makes
                // listBoxMeaning_SelectedIndexChanged show allSynonyms.
                listBoxMeaning.Items.Add("");

                // show all synonyms for this word
                foreach (var synonym in thesaurus.AllSynonyms)
                {
                    // Empty synonyms are left out of all three stores as well as the list box.
                    if (synonym.Length > 0)
                    {
                        listBoxSynonyms.Items.Add(synonym);

                        // find meaning and stuff
                        this.allSynonyms.Add(synonym);
                        // CurrentAnnotation and CurrentMeaning are read inside the loop, so each
                        // synonym is filed under the values reported at that step. For example, s1
                        // and s2 read under meaning M and s3 under N give M -> [s1, s2] and N ->
                        // [s3].
                        this.annotations[synonym] = thesaurus.CurrentAnnotation;
                        if (this.meanings.ContainsKey(thesaurus.CurrentMeaning))
                        {
                            this.meanings[thesaurus.CurrentMeaning].Add(synonym);
                        }
                        else
                        {
                            var meanings = new List<string>() { synonym };
                            this.meanings[thesaurus.CurrentMeaning] = meanings;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clear word related data
        /// </summary>
        private void ClearWordInfo()
        {
            // Resets the two dictionaries, allSynonyms and the four thesaurus list boxes. The
            // input text, indicator colour, add button and annotation label are left as they are.
            this.meanings.Clear();
            this.allSynonyms.Clear();
            listBoxMeaning.Items.Clear();
            listBoxSynonyms.Items.Clear();
            listBoxWordStems.Items.Clear();
            listBoxNormalizedWord.Items.Clear();
            annotations.Clear();
        }

        /// <summary>
        /// Implement text check interface
        /// </summary>
        public bool CheckWord(string word)
        {
            if (string.IsNullOrEmpty(word))
            {
                // Empty or null input is reported as wrong without touching the thesaurus or the
                // dialog.
                return false;
            }
            else
            {
                textBoxInput_TextChanged(word);
                // A word the thesaurus rejects still passes when it starts with an upper-case
                // letter and NameMachine knows it as a name. The same name in lower case returns
                // the thesaurus result.
                if (!thesaurus.IsCorrect && char.IsUpper(word[0]))
                {
                    // check if the name is known
                    if (NameMachine.Instance.IsKnownName(word))
                    {
                        return true;
                    }
                }
                return thesaurus.IsCorrect;
            }
        }

        /// <summary>
        /// Implement text check interface return correction words
        /// </summary>
        public List<string> CorrectWord(string word)
        {
            // The corrections are read back from listBoxNormalizedWord as the lookup filled it. A
            // correct word, or a wrong one that has a corrected word, gives an empty list, because
            // that list box was cleared and not refilled.
            textBoxInput_TextChanged(word);
            var corrections = new List<string>();
            if (!thesaurus.IsCorrect)
            {
                foreach (string nxWord in listBoxNormalizedWord.Items)
                {
                    corrections.Add(nxWord);
                }
            }
            return corrections;
        }

        /// <summary>
        /// Implement text correction interface, return empty if no correction
        /// </summary>
        public string CorrectedWord(string word)
        {
            textBoxInput_TextChanged(word);
            // Returns the corrected word only when the thesaurus rejects the input but offers one.
            // The lookup has already written that word into textBoxInput as well.
            if (!thesaurus.IsCorrect && thesaurus.HasCorrectWord)
            {
                return thesaurus.CorrectWord;
            }
            return string.Empty;
        }

        public void AddkWordToUserDictionary(string word)
        {
            // Sets CurrentWord without running a lookup first. AddCurrentWord runs the lookup only
            // after a successful add.
            thesaurus.CurrentWord = word;
            AddCurrentWord();
        }

        /// <summary>
        /// show all words in the user dictionary in the listview
        /// </summary>
        private void updateListViewUserDictionary()
        {
            using (LogManager.GetTracer(logger))
            {
                listBoxUserDictionary.Items.Clear();
                // firstChar starts empty, so the first entry always gets a header. A blank line
                // plus the upper-cased first letter is inserted whenever that letter differs from
                // the previous entry's, so only consecutive entries are grouped. For example,
                // apple, Axe, bee become "", A, apple, Axe, "", B, bee.
                var firstChar = "";
                foreach (var nxUserWord in thesaurus.UserDictionaryEntries)
                {
                    var nxUserWordStartChar = nxUserWord.Substring(0, 1).ToUpper();
                    if (nxUserWordStartChar != firstChar)
                    {
                        listBoxUserDictionary.Items.Add("");
                        listBoxUserDictionary.Items.Add(nxUserWordStartChar);
                        firstChar = nxUserWordStartChar;
                    }
                    listBoxUserDictionary.Items.Add(nxUserWord);
                }
            }
        }

        /// <summary>
        /// Add current word to user dictionary
        /// </summary>
        private void bAddWord_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                // The input text is taken as it is, untrimmed, as the word to add.
                thesaurus.CurrentWord = textBoxInput.Text;
                AddCurrentWord();
            }
        }

        private void AddCurrentWord()
        {
            var success = thesaurus.Add();
            // On failure nothing is refreshed. On success the lookup runs again for CurrentWord
            // and the user dictionary list is rebuilt.
            if (success)
            {
                textBoxInput_TextChanged(thesaurus.CurrentWord);
                updateListViewUserDictionary();
            }
        }

        /// <summary>
        /// Delete selected words in the UserDictionary
        /// </summary>
        private void pbxDelete_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                // user dictionary update
                var newDictionaryEntries = new List<string>();
                foreach (string nxWord in listBoxUserDictionary.Items)
                {
                    // Items of length one or less are the blank separators and letter headers that
                    // updateListViewUserDictionary inserts, so they are dropped from the rebuilt
                    // word list.
                    if (nxWord.Length <= 1) continue;
                    newDictionaryEntries.Add(nxWord);
                }
                // remove each selected element
                foreach (string nxWord in listBoxUserDictionary.SelectedItems)
                {
                    // List.Remove drops the first matching word. A selected separator or header is
                    // not in the list, so it changes nothing.
                    newDictionaryEntries.Remove(nxWord);
                }

                // The remaining words are saved in display order. The rebuild that follows clears
                // the list box, and with it the selection, so the vote hides the delete button.
                thesaurus.SaveUserDictionary(newDictionaryEntries);
                updateListViewUserDictionary();
                ControlState.Visibility.Vote(IgnoreTextChange, pbxDelete, listBoxUserDictionary.SelectedItems.Count > 0);
            }
        }

        private void listBoxUserDictionary_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(logger))
            {
                // The delete button is shown only while at least one item is selected, including
                // separator and header lines.
                ControlState.Visibility.Vote(IgnoreTextChange, pbxDelete, listBoxUserDictionary.SelectedItems.Count > 0);
            }
        }
    }
}
