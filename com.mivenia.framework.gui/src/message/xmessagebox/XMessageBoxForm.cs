/*
 * Builds and runs a customizable modal message box: a read-only rich text area that can turn
 * braced tags and http, https and file references into clickable links, up to three right-aligned
 * buttons, an optional help button and a toggle that suppresses the message in future. ShowForm,
 * or Create followed by Show, first asks XMessageBox for a stored answer for the caption and text
 * and returns it without showing anything. Otherwise the form is filled, then buttons, icon, size
 * and position are set in that order, and the form is pushed onto a static stack. The static link
 * handler finds the active form through that stack, and the Closed handler pops it. When the
 * suppress toggle is armed, closing records the chosen answer through XMessageBox.SuppressMessage,
 * after a confirmation prompt for No, Cancel or Abort.
 */
namespace com.mivenia.framework.gui.message.xmessagebox
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    // ReSharper disable RedundantUsingDirective.Global
    using com.mivenia.framework.common;
    using Application = com.mivenia.framework.common.Application;
    using com.mivenia.framework.common.services.interfaces;

    // ReSharper restore RedundantUsingDirective.Global

    #endregion

    /// <summary>
    /// A MessageBox class that is more customizable than the standard .NET MessageBox.
    /// </summary>
    public class XMessageBoxForm : Form
    {
        #region members

        /// <summary>
        /// Resource ids for the button captions. TranslateButtonText indexes this array with the
        /// integer value of a ButtonText, so the order of the entries must match the numeric values
        /// of that enum.
        /// </summary>
        public static readonly String[] ButtonCaptionResourceIds = {
                                                              "ok"
                                                              , "abbrechen"
                                                              , "ja"
                                                              , "nein"
                                                              , "beenden"
                                                              , "wiederholen"
                                                              , "ignorieren"
                                                              };

        /// <summary>The default button of the MessageBox.</summary>
        private MessageBoxDefaultButton _defaultButton;

        /// <summary>The number of buttons shown in the MessageBox.</summary>
        private int _countButtons;

        /// <summary>Reference to the href that can be used for the specified context</summary>
        private string _helpUrl;

        /// <summary>Is this dialog's message hidden after activation of the button</summary>
        private bool _hideThis;

        /// <summary>Show or hide the button that suppresses this message</summary>
        private bool _showMessageManager = true;

        /// <summary>The minimum width of the MessageBox so that all the buttons are visible.</summary>
        private int _minWidth;

        /// <summary>
        /// Left edge used for the hide buttons when no help link is set. It equals the designer x
        /// position of the help button, so the hide buttons then take the help button's slot.
        /// </summary>
        private const int LeftPositionBtnHelp = 10;

        /// <summary>
        /// Left edge used for the hide buttons when the help button is visible. It is 10 + 22, the
        /// help button's x position plus its width, so both sit side by side.
        /// </summary>
        private const int LeftPositionBtnHideThisBox = 32;

        /// <summary>Represents the Tooltipfunctionality for the MessageBox Form.</summary>
        private readonly ToolTip _toolTip = new ToolTip();

        /// <summary>Derzeitige Instanz des Dialogs</summary>
        private static readonly Stack<XMessageBoxForm> CurrentForms = new Stack<XMessageBoxForm>();

        /// <summary>Derzeitige Anwendungsinstanz des ResourceManagers</summary>
        private static readonly IResourceManager ResourceManager;

        /// <summary>
        /// Designer-generated controls. Only button1 to button3 carry dialog results. The grey and
        /// active hide buttons sit on top of each other and are swapped by the mouse handlers.
        /// </summary>
        private IContainer components;
        private Panel _panel1;
        private PictureBox _pictureBoxForIcon;
        private Button _button1;
        private Button _button2;
        private Button _button3;
        private XRichMessageBox _richMessageBoxMessage;
        private Button _btnHelp;
        private Button _btnHideThisBoxGrey;
        private Button _btnHideThisBoxActive;

        #endregion

        #region accessors

        /// <summary>
        /// erkennt, ob das Objekt zur Designzeit initialisiert wird
        /// </summary>
        protected static new bool IsRunningInDesigner => DesignerEnvironment.IsRunningInDesigner;

        /// <summary>Getter/Setter für Title des XMessageBoxForm.</summary>
        public string Caption {
            // The form's title bar text is the caption, so Caption and Text always agree.
            set => Text = value;
            get => Text;
        }

        /// <summary>Getter/Setter für den Nachrichtentext.</summary>
        public string MessageText {
            // Text goes through GenerateLinkedText if it has a brace pair followed by at least one
            // character, or if it contains file:, http: or https:. Any other text is assigned as
            // plain text. Text that ends right at the closing brace and has none of those prefixes
            // is therefore set as plain text. A null value is not accepted, because Regex.IsMatch
            // throws on null.
            set
            {
                if (Regex.IsMatch(value, ".*{.*}.") 
                    || value.Contains("file:") 
                    || value.Contains("http:") 
                    || value.Contains("https:"))
                {
                    GenerateLinkedText(value);
                }
                else
                {
                    _richMessageBoxMessage.Text = value;
                }
            }
            // After link generation this returns the rich box content, which no longer contains
            // the braces around link tags.
            get => _richMessageBoxMessage.Text;
        }

        /// <summary>
        /// Appends one "index|value" entry for each match of exp in text, taken from capture group
        /// 1, so every pattern passed in must define that group.
        /// </summary>
        private static void FindRegExp(ref List<String> lstOrderedLinks, string text, string exp)
        {
            Regex regex = new Regex(exp);
            foreach (Match match in regex.Matches(text))
            {
                // Stores the start of group 1 together with group 1, which is the bare link text,
                // so that entries from different patterns can be sorted by position later.
                string curLinksIndexString = match.Groups[1].Index + "|" + match.Groups[1].Value;
                lstOrderedLinks.Add(curLinksIndexString);
            }
        }

        /// <summary>
        /// Rebuilds the rich box content piece by piece. Plain segments are appended through
        /// SelectedText and each link through InsertLink, in the order the links appear in the
        /// text.
        /// </summary>
        private void GenerateLinkedText(string text)
        {
            var lstOrderedLinks = new List<string>();

            // search for Richtext-Links: enclosed in {<link text>}
            FindRegExp(ref lstOrderedLinks, text, @".*?{(.+?)}.*?"); // e.g.:{file:<somefile.txt>}
            // search for other http-links
            FindRegExp(ref lstOrderedLinks, text, @".*?(http:.+?)\s.*?");
            // Both URL patterns need a whitespace character after the URL. A URL at the very end
            // of the text, with nothing after it, is not collected by them.
            FindRegExp(ref lstOrderedLinks, text, @".*?(https:.+?)\s.*?");
            // search for file:links
            FindRegExp(ref lstOrderedLinks, text, @".*?\s+(file:<.+>).*?"); // e.g. file:<somefile.txt>

            // The four searches append their results pattern by pattern, so sorting by the stored
            // start index puts them back into reading order. The loop below needs that order
            // because it consumes the text from the front.
            lstOrderedLinks.Sort(new OrderedLinkComparer());

            var lstLinks = new List<string>();
            foreach (var s in lstOrderedLinks)
            {
                // Keeps only the link text after the bar. The position was needed only for
                // sorting.
                var parts = s.Split('|');
                lstLinks.Add(parts[1]);
            }

            // replace link-tags with links in text
            string actualText = text;
            // Clears the box so that the SelectedText assignments below append from an empty
            // start.
            _richMessageBoxMessage.Text = "";
            foreach (var curLink in lstLinks)
            {
                bool switchLinkTag = false;
                // A braced tag is matched together with its braces first, so that the braces are
                // dropped from the output.
                int foundIndex = actualText.IndexOf("{" + curLink + "}", StringComparison.Ordinal);
                // if it's not a link tag it must be a http link..
                if (foundIndex == -1)
                {
                    foundIndex = actualText.IndexOf(curLink, StringComparison.Ordinal);
                    switchLinkTag = true;
                }
                // Example: for "Open {file:<a.txt>} now", the link is "file:<a.txt>" (12
                // characters), found at index 5. "Open " is written, then the link, and the rest
                // becomes Substring(5 + 12 + 2) = " now".
                var textPartBefore = actualText.Substring(0, foundIndex);
                _richMessageBoxMessage.SelectedText = textPartBefore;
                _richMessageBoxMessage.InsertLink(curLink);

                // The extra 2 skips the opening and closing brace of a tag. A bare URL has no
                // braces to skip.
                actualText = switchLinkTag ?
                    actualText.Substring(foundIndex + curLink.Length) :
                    actualText.Substring(foundIndex + curLink.Length + 2);
            }
            // Writes whatever text follows the last link.
            if (!string.IsNullOrEmpty(actualText))
            {
                _richMessageBoxMessage.SelectedText = actualText;
            }
        }

        

        /// <summary>Getter/Setter für Font des XMessageBoxForm.</summary>
        public Font MessageFont {
            // Setting Form.Font would pass the new font on to the buttons, so they are reset to
            // the system message box font afterwards. Only the message text takes the custom font.
            set {
                _richMessageBoxMessage.Font = value;
                Font = value;
                _button1.Font = SystemFonts.MessageBoxFont;
                _button2.Font = SystemFonts.MessageBoxFont;
                _button3.Font = SystemFonts.MessageBoxFont;
            }
            // ResizeDialog measures lines with this font, so it must be set before resizing.
            get => _richMessageBoxMessage.Font;
        }

        /// <summary>
        /// Get or setting the MessageBoxOwner
        /// </summary>
        /// <value>IWin32Window MessageBoxOwner</value>
        public IWin32Window MsgBoxOwner { get; set; }

        /// <summary>
        /// Get or sets the available Buttons as MessageBoxButtons enum.
        /// </summary>
        /// <value>AvailableButtons as MessageBoxButtons enum</value>
        public MessageBoxButtons AvailableButtons { get; set; }

        /// <summary>
        /// Setter/Getter for the Name of the visualised Messageboxicon
        /// </summary>
        /// <value>NameMessageBoxIcon as string</value>
        public string NameMessageBoxIcon { get; set; }

        /// <summary>Getter/Setter für HelpUrl des XMessageBoxForm.</summary>
        public string HelpUrl {
            // Shows the help button only for a non-empty link and moves both hide buttons next to
            // it or into its place.
            set
            {
                _helpUrl = value;

                if (!string.IsNullOrEmpty(_helpUrl))
                {
                    _btnHelp.Visible = true;
                    _btnHideThisBoxGrey.Left = LeftPositionBtnHideThisBox;
                    _btnHideThisBoxActive.Left = LeftPositionBtnHideThisBox;

                }
                else
                {
                    _btnHelp.Visible = false;
                    _btnHideThisBoxGrey.Left = LeftPositionBtnHelp;
                    _btnHideThisBoxActive.Left = LeftPositionBtnHelp;
                }
            }
            get => _helpUrl;
        }

        /// <summary>Getter/Setter für ShowMessageManager des XMessageBoxForm.</summary>
        public bool ShowMessageManager
        {
            // Only the grey button is toggled here. The active one appears later, when the mouse
            // hovers over the grey one.
            set
            {
                _showMessageManager = value;
                _btnHideThisBoxGrey.Visible = value;
            }
            get => _showMessageManager;
        }

        #endregion

        #region constructors

        /// <summary>
        /// Wires the events that the designer code does not wire: link clicks, first display, key
        /// handling, help click, and the two close events.
        /// </summary>
        public XMessageBoxForm()
        {
            InitializeComponent();
            _richMessageBoxMessage.LinkClicked += OnMessageBoxLinkClicked;
            Shown += OnMessageBoxShown;
            KeyDown += OnKeyDown;
            _btnHelp.Click += OnHelpClicked;
            Closing += OnXMessageBoxFormClosing;
            Closed += OnXMessageBoxFormClosed;
            this._toolTip.ShowAlways = true;
            // The tooltip for the active hide button is looked up through the static
            // ResourceManager, so the static constructor must have set it.
            this._toolTip.SetToolTip(_btnHideThisBoxActive, ResourceManager.GetLabel("diese_meldung_nicht_mehr_anzeigen_und_stattdessen_ndie_gewaehlte_dialogantwort_in_zukunft_automatisch_waehlen_"));
            this.ApplyTooltips();
        }

        /// <summary>
        /// Outside the designer, gets the resource manager once from the application's root
        /// services for all instances.
        /// </summary>
        static XMessageBoxForm()
        {
            if(!IsRunningInDesigner)
                ResourceManager = Application.Instanz.GetRootService<IResourceManager>();
        }

        /// <summary>
        /// Setting visibility and content of the Tooltip
        /// </summary>
        private void ApplyTooltips()
        {
            // Kept as a separate method because _toolTip.RemoveAll in the hide-toggle handler also
            // clears this tooltip, which then has to be set again.
            this._toolTip.SetToolTip(_btnHelp, ResourceManager.GetLabel("hilfe_zur_aktuellen_meldung"));
        }


        #endregion

        #region private methods

        /// <summary>Splits the multi-line message into a lines</summary>
        /// <param name="message">The original message.</param>
        /// <returns>An array of strings; every line is one element of the array.</returns>
        private static String[] SplitMessage(String message) {
            // Returns null for null or empty input instead of a one-element array. ResizeDialog
            // replaces that null with a single empty line.
            return string.IsNullOrEmpty(message) ? null : message.Split('\n');
        }

        /// <summary>
        /// Translation of the ButtonTexts
        /// </summary>
        /// <param name="buttonTextIndex">Identifier of enum ButtonText</param>
        /// <returns>Translated Text of the ButtonText</returns>
        public string TranslateButtonText(ButtonText buttonTextIndex) {
            // Maps the enum to its integer value, uses it as an index into
            // ButtonCaptionResourceIds, and looks up the label. A value outside the array's range
            // throws.
            return ResourceManager.GetLabel(ButtonCaptionResourceIds[Convert.ToInt32(buttonTextIndex)]);
        }

        /// <summary>
        /// Sets the start position of the MessageBox.
        /// </summary>
        /// <param name="xMessageBoxForm">The XMessageBoxForm instance to show.</param>
        /// <param name="owner">The optional owner of the form.</param>
        private static void SetDialogStartPosition(Form xMessageBoxForm, IWin32Window owner) {
            // Set dialog position only if no owner is given. (Owner will do it.)
            if (owner != null)
            {
                // With an owner, the position is left to ShowDialog and the designer setting
                // CenterParent.
                return;
            }

            // Centers the form on the screen under the mouse cursor. Example: on a screen with
            // Left 1920 and Width 1920, a 400-pixel-wide form gets Left = 1920 + 960 - 200 = 2680.
            // The form must already have its final size, so this runs after ResizeDialog.
            Screen rightScreen = Screen.FromPoint(Cursor.Position);
            xMessageBoxForm.StartPosition = FormStartPosition.Manual;
            xMessageBoxForm.Left = rightScreen.Bounds.Left + (rightScreen.Bounds.Width / 2) - (xMessageBoxForm.Width / 2);
            xMessageBoxForm.Top = rightScreen.Bounds.Top + (rightScreen.Bounds.Height / 2) - (xMessageBoxForm.Height / 2);
        }

        /// <summary>
        /// Resizes the MessageBox as needed for the given message.
        /// </summary>
        /// <param name="xMessageBoxForm">The XMessageBoxForm instance to show.</param>
        /// <param name="text">The text that should be checked for size to resize the dialog.</param>
        private static void ResizeDialog(XMessageBoxForm xMessageBoxForm, String text) {
            // Caps the form at a percentage of the working area, given by XMessageBox.MaxWidth and
            // MaxHeight. The Size set at the end of this method is limited by this cap.
            xMessageBoxForm.MaximumSize = new Size(Convert.ToInt32(SystemInformation.WorkingArea.Width * XMessageBox.MaxWidth / 100), Convert.ToInt32(SystemInformation.WorkingArea.Height * XMessageBox.MaxHeight / 100));

            var maxWidth = 0;
            float lineheight;
            var lines = SplitMessage(text) ?? new[] { String.Empty };
            using (var xg = xMessageBoxForm.CreateGraphics())
            {
                // The height of a single space serves as the line height for the whole message.
                lineheight = xg.MeasureString(" ", xMessageBoxForm.MessageFont).Height;

                // For each line of the dialog message a string-width is returned.
                // To set the maximum width for the dialog the max value of all lines is taken.
                foreach (var t in lines)
                {
                    // Measuring with the maximum width as the layout width wraps long lines, so no
                    // single line can make the form wider than the cap.
                    var curWidth = xg.MeasureString(t, xMessageBoxForm.MessageFont, xMessageBoxForm.MaximumSize.Width).ToSize();
                    if (curWidth.Width > maxWidth)
                    {
                        maxWidth = curWidth.Width;
                    }
                }
            }

            // Add size of Border
            var newWidth = maxWidth + xMessageBoxForm.Width - xMessageBoxForm._richMessageBoxMessage.Width;

            // _minWidth comes from InitializeButtons, which must have run before this, or the
            // minimum stays 0.
            if (newWidth < xMessageBoxForm._minWidth)
            {
                newWidth = xMessageBoxForm._minWidth;
            }

            // A single line gets the height of three lines, and n lines get n + 1. With a line
            // height of 16, one line gives 48 and four lines give 80, each plus the space around
            // the text box.
            var newHeight = lines.Length < 2 ?
                //If we have only one line of text. We want a groth to the 3 line size.
                Convert.ToInt32(lineheight * (lines.Length + 2)) + xMessageBoxForm.Height - xMessageBoxForm._richMessageBoxMessage.Height :
                Convert.ToInt32(lineheight * (lines.Length + 1)) + xMessageBoxForm.Height - xMessageBoxForm._richMessageBoxMessage.Height;

            // The scrollbar width is added because the text box always shows a vertical scrollbar.
            xMessageBoxForm.Size = new Size(newWidth + SystemInformation.VerticalScrollBarWidth, newHeight); // Add space for the scrollbar
        }

        /// <summary>
        /// Set the dialog icon according to the specified image file.
        /// </summary>
        /// <param name="xMessageBoxForm">The XMessageBoxForm instance to show.</param>
        /// <param name="icon">The MessageBoxIcon to be shown.</param>
        private static void SetDialogIcon(XMessageBoxForm xMessageBoxForm, MessageBoxIcon icon) {
            // The icon name is stored so that the Closed handler can pass it to SuppressMessage.
            xMessageBoxForm.NameMessageBoxIcon = icon.ToString();
            // Information, Warning, Error and Stop share their values with Asterisk, Exclamation,
            // Hand and Hand, so they land in the matching cases.
            switch (icon) {
                case MessageBoxIcon.Asterisk: {
                        xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Information.ToBitmap();
                        break;
                    }
                case MessageBoxIcon.Exclamation: {
                        xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Warning.ToBitmap();
                        break;
                    }
                case MessageBoxIcon.Hand: {
                        xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Error.ToBitmap();
                        break;
                    }
                case MessageBoxIcon.Question: {
                        xMessageBoxForm._pictureBoxForIcon.Image = SystemIcons.Question.ToBitmap();
                        break;
                    }
                default: {
                        // Without an icon, the text box is moved left and widened by the icon
                        // width (32), taking over the icon's space.
                        xMessageBoxForm._pictureBoxForIcon.Visible = false;

                        xMessageBoxForm._richMessageBoxMessage.Left -= xMessageBoxForm._pictureBoxForIcon.Width;
                        xMessageBoxForm._richMessageBoxMessage.Width += xMessageBoxForm._pictureBoxForIcon.Width;
                        break;
                    }
            }
        }


        /// <summary>
        /// Initializes the buttons.
        /// </summary>
        /// <param name="xMessageBoxForm">The XMessageBoxForm instance to show.</param>
        /// <param name="buttons">The buttons to show on the MessageBox.</param>
        /// <param name="defaultButton">The default button to use in the MessageBox.</param>
        private static void InitializeButtons(XMessageBoxForm xMessageBoxForm, MessageBoxButtons buttons, MessageBoxDefaultButton defaultButton) {
            // Store Buttons in the Object for Validate in OnFormClosed
            xMessageBoxForm.AvailableButtons = buttons;
            // Buttons fill from the right: one button uses button3, two use button2 and button3,
            // three use all of them. OnMessageBoxShown relies on this layout to map the default
            // button.
            switch (buttons) {
                case MessageBoxButtons.AbortRetryIgnore: {
                        xMessageBoxForm._countButtons = 3;

                        xMessageBoxForm._button1.Visible = true;
                        xMessageBoxForm._button1.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Abort);
                        xMessageBoxForm._button1.DialogResult = DialogResult.Abort;
                        xMessageBoxForm._button2.Visible = true;
                        xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Retry);
                        xMessageBoxForm._button2.DialogResult = DialogResult.Retry;
                        xMessageBoxForm._button3.Visible = true;
                        xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Ignore);
                        xMessageBoxForm._button3.DialogResult = DialogResult.Ignore;

                        // This set has no Cancel button, so the title bar close box is removed and
                        // the dialog can only end through a button or a key.
                        xMessageBoxForm.ControlBox = false;
                        // Minimum width is the width of the buttons plus twice button1's width as
                        // margin. With the designer width of 75, this gives 375 for three buttons,
                        // 300 for two and 225 for one. The two-button cases add button1's width
                        // even though button1 is hidden.
                        xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + xMessageBoxForm._button3.Width + (2 * xMessageBoxForm._button1.Width);
                        break;
                    }
                case MessageBoxButtons.OKCancel: {
                        xMessageBoxForm._countButtons = 2;

                        xMessageBoxForm._button2.Visible = true;
                        xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Ok);
                        xMessageBoxForm._button2.DialogResult = DialogResult.OK;
                        xMessageBoxForm._button3.Visible = true;
                        xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Cancel);
                        xMessageBoxForm._button3.DialogResult = DialogResult.Cancel;
                        // Setting CancelButton makes the Escape key close the form with that
                        // button's result.
                        xMessageBoxForm.CancelButton = xMessageBoxForm._button3;

                        xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + (2 * xMessageBoxForm._button1.Width);
                        break;
                    }
                case MessageBoxButtons.RetryCancel: {
                        xMessageBoxForm._countButtons = 2;

                        xMessageBoxForm._button2.Visible = true;
                        xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Retry);
                        xMessageBoxForm._button2.DialogResult = DialogResult.Retry;
                        xMessageBoxForm._button3.Visible = true;
                        xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Cancel);
                        xMessageBoxForm._button3.DialogResult = DialogResult.Cancel;
                        xMessageBoxForm.CancelButton = xMessageBoxForm._button3;

                        xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + (2 * xMessageBoxForm._button1.Width);
                        break;
                    }
                case MessageBoxButtons.YesNo: {
                        xMessageBoxForm._countButtons = 2;

                        xMessageBoxForm._button2.Visible = true;
                        xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Yes);
                        xMessageBoxForm._button2.DialogResult = DialogResult.Yes;
                        xMessageBoxForm._button3.Visible = true;
                        xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.No);
                        xMessageBoxForm._button3.DialogResult = DialogResult.No;

                        // Yes/No has no cancel path, so the close box is removed here too.
                        xMessageBoxForm.ControlBox = false;
                        xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + (2 * xMessageBoxForm._button1.Width);
                        break;
                    }
                case MessageBoxButtons.YesNoCancel: {
                        xMessageBoxForm._countButtons = 3;

                        xMessageBoxForm._button1.Visible = true;
                        xMessageBoxForm._button1.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Yes);
                        xMessageBoxForm._button1.DialogResult = DialogResult.Yes;
                        xMessageBoxForm._button2.Visible = true;
                        xMessageBoxForm._button2.Text = xMessageBoxForm.TranslateButtonText(ButtonText.No);
                        xMessageBoxForm._button2.DialogResult = DialogResult.No;
                        xMessageBoxForm._button3.Visible = true;
                        xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Cancel);
                        xMessageBoxForm._button3.DialogResult = DialogResult.Cancel;
                        xMessageBoxForm.CancelButton = xMessageBoxForm._button3;

                        xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + xMessageBoxForm._button2.Width + xMessageBoxForm._button3.Width + (2 * xMessageBoxForm._button1.Width);
                        break;
                    }
                default: {
                        // Any other value, including MessageBoxButtons.OK, shows a single OK
                        // button in the rightmost slot.
                        xMessageBoxForm._countButtons = 1;

                        xMessageBoxForm._button3.Visible = true;
                        xMessageBoxForm._button3.Text = xMessageBoxForm.TranslateButtonText(ButtonText.Ok);
                        xMessageBoxForm._button3.DialogResult = DialogResult.OK;
                        xMessageBoxForm.CancelButton = xMessageBoxForm._button3;

                        xMessageBoxForm._minWidth = xMessageBoxForm._button1.Width + (2 * xMessageBoxForm._button1.Width);
                        break;
                    }
            }
            // Stored for OnMessageBoxShown, which moves the focus once the form is visible.
            xMessageBoxForm._defaultButton = defaultButton;
        }

        #endregion

        #region event handlers

        /// <summary>
        /// Called after the messagebox has been closed
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">Null</param>
        private void OnXMessageBoxFormClosed(object sender, EventArgs e)
        {
            // Remove stack element without closing in Closing
            if(CurrentForms.Peek() == this)
            {
                // Pops only when this form is on top, so a form that is not on top stays in the
                // stack. Peek throws if the stack is empty.
                CurrentForms.Pop();
            }

            // The mapping matches the one in the Closing handler. A dialog closed without a result
            // (None) counts as No.
            if (_hideThis)
            {
                var msgResult = MessageResult.No;
                switch (DialogResult)
                {
                    case DialogResult.None: { msgResult = MessageResult.No; break; }
                    case DialogResult.OK: { msgResult = MessageResult.Ok; break; }
                    case DialogResult.Cancel: { msgResult = MessageResult.Cancel; break; }
                    case DialogResult.Abort: { msgResult = MessageResult.Abort; break; }
                    case DialogResult.Retry: { msgResult = MessageResult.Retry; break; }
                    case DialogResult.Ignore: { msgResult = MessageResult.Ignore; break; }
                    case DialogResult.Yes: { msgResult = MessageResult.Yes; break; }
                    case DialogResult.No: { msgResult = MessageResult.No; break; }
                    default: throw new ArgumentOutOfRangeException();
                }
                // Stores the answer under this caption and text. ShowForm and Show check
                // GetDialogResultOfSuppressedMessage with caption and text before they display
                // anything.
                XMessageBox.SuppressMessage(Caption, MessageText, msgResult, AvailableButtons, NameMessageBoxIcon);
            }
        }

        /// <summary>
        /// Called when the message box is going to be closed.
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">Null</param>
        /// <seealso cref="System.Windows.Forms.Form.Close()"/>
        private void OnXMessageBoxFormClosing(object sender, CancelEventArgs e)
        {
            // Runs before the form closes, so cancelling here keeps the dialog open and the Closed
            // handler, which records the suppression, does not run.
            if (_hideThis)
            {
                var msgResult = MessageResult.No;
                switch (DialogResult)
                {
                    case DialogResult.None: { msgResult = MessageResult.No; break; }
                    case DialogResult.OK: { msgResult = MessageResult.Ok; break; }
                    case DialogResult.Cancel: { msgResult = MessageResult.Cancel; break; }
                    case DialogResult.Abort: { msgResult = MessageResult.Abort; break; }
                    case DialogResult.Retry: { msgResult = MessageResult.Retry; break; }
                    case DialogResult.Ignore: { msgResult = MessageResult.Ignore; break; }
                    case DialogResult.Yes: { msgResult = MessageResult.Yes; break; }
                    case DialogResult.No: { msgResult = MessageResult.No; break; }
                    default: throw new ArgumentOutOfRangeException();
                }
                switch (msgResult)
                {
                    // Dangerous, this might lead to unexpectual side effects.
                    case MessageResult.Cancel:
                    // Storing No, Cancel or Abort as a permanent answer needs confirmation. Any
                    // answer other than Yes in the nested dialog cancels the close, so the user
                    // can choose again.
                    case MessageResult.No:
                    case MessageResult.Abort:
                        {
                            var messageBox =
                                XMessageBox.Show(this, NachfrageUntypischerDefaultwert(Caption, msgResult),
                                    "Standardwert für Dialog", MessageBoxButtons.YesNoCancel,
                                    MessageBoxIcon.Question, false, "hauptmas.htm#Meldungen");
                            if (messageBox != DialogResult.Yes)
                            {
                                e.Cancel = true;
                            }
                            break;
                        }
                    default:
                        {
                            // Other answers are stored without asking.
                            return;
                        }
                }
            }
        }

        /// <summary>
        /// Builds the confirmation text. The first block gets the caption and the translated
        /// caption of the chosen answer, and the two further labels are separated by blank lines.
        /// The answer's name is passed to Converter.ConvertFrom to get the ButtonText used for
        /// translation.
        /// </summary>
        public static string NachfrageUntypischerDefaultwert(string caption, MessageResult result)
        {
            var buttonText = XMessageBox.TranslateButtonText(Converter.ConvertFrom<ButtonText>(result.ToString()));
            var baseMessage = ResourceManager.GetMessage(
                "_sie_haben_als_standardwert_fuer_die_gewaehlte_abfragemeldung_n_0_n_1_gewaelht_",
                caption, buttonText);

            return baseMessage + Environment.NewLine + Environment.NewLine
                   + ResourceManager.GetLabel(
                       "das_kann_dazu_fuehren_dass_eine_aktion_der_anwendung_an_der_betreffenden_programmstelle_nkomplett_entfernt_wird_bitte_beachten_sie_die_hilfe_fuer_beispiele_")
                   + Environment.NewLine + Environment.NewLine
                   + ResourceManager.GetLabel("moechten_sie_mit_der_getroffenen_auswahl_fortfahren_");
        }

        /// <summary>
        /// Called when a link is clicked within the message.
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">Null</param>
        /// <seealso cref="XRichMessageBox.LinkClicked"/>
        private static void OnMessageBoxLinkClicked(object sender, LinkClickedEventArgs e)
        {
            // The handler is static, so when a link needs the form it takes the top of
            // CurrentForms.
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                if (e.LinkText.StartsWith("http://") || e.LinkText.StartsWith("https://") ||
                    e.LinkText.StartsWith("file:<"))
                {
                    try
                    {
                        // "file:<a.txt>" has length 12, so Substring(6, 5) yields "a.txt" and
                        // "file:a.txt" is opened. The 6 strips "file:<" and the 7 also drops the
                        // closing ">".
                        if (e.LinkText.StartsWith("file:<"))
                        {
                            var tmp = e.LinkText;
                            Io.OpenWithDesktop(@"file:" + tmp.Substring(6, tmp.Length - 7));
                        }
                        else
                        {
                            // Any failure to open an http or https link is ignored, and the dialog
                            // stays as it is.
                            Io.OpenWithDesktop(e.LinkText);
                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // Links that are not URLs or file links are passed to the
                    // XMessageBox.OnLinkClicked handler. The form is hidden while that handler
                    // runs.
                    var form = CurrentForms.Peek();
                    form.Hide();
                    var moea = new XMessageBox.MessageBoxLinkClickedEventArgs();
                    XMessageBox.OnLinkClicked(e.LinkText, moea);

                    // The handler can end the dialog through AbortMessage. Otherwise the form is
                    // shown again.
                    if (moea.AbortMessage)
                    {
                        form.DialogResult = DialogResult.Abort;
                        form.Close();
                    }
                    else
                    {
                        form.MakeVisible();
                    }
                }
            }
            finally
            {
                // In finally, so the cursor is reset even if the link handler throws.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Called after the MessageBox is shown.
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">Null</param>
        private void OnMessageBoxShown(object sender, EventArgs e)
        {
            // Any value not listed counts as button 1.
            var buttonIndex = _defaultButton switch
            {
                MessageBoxDefaultButton.Button1 => 1,
                MessageBoxDefaultButton.Button2 => 2,
                MessageBoxDefaultButton.Button3 => 3,
                _ => 1,
            };
            // Limits the index to the number of visible buttons, so Button3 on a two-button box
            // becomes 2.
            if (buttonIndex > _countButtons)
            {
                buttonIndex = _countButtons;
            }

            // Buttons are filled from the right, so the index is shifted onto the visible ones.
            var button = (buttonIndex + 3 - _countButtons) switch
            {
                1 => _button1,
                2 => _button2,
                3 => _button3,
                _ => _button1,
            };
            button.Focus();
        }

        /// <summary>
        /// Called when a key is pressed.
        /// </summary>
        /// <param name="sender">Null</param>
        /// <param name="e">The KeyEventArgs.</param>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before the focused button. F1 opens help and
            // then still goes through the letter checks below.
            if (e.KeyCode == Keys.F1 && _btnHelp.Visible)
            {
                OnHelpClicked(sender, e);
            }

            // The checks run in a fixed order, and the first one whose result belongs to a
            // visible, enabled button closes the form. A is listed for Cancel and for Abort: with
            // a Cancel button it means Cancel, and in Abort/Retry/Ignore it falls through to
            // Abort.
            if (HandleKeys(DialogResult.OK, new[] { Keys.O, Keys.Return }, e))
            {
                return;
            }

            if (HandleKeys(DialogResult.Cancel, new[] { Keys.A, Keys.C, Keys.Escape }, e))
            {
                return;
            }

            if (HandleKeys(DialogResult.Yes, new[] { Keys.J, Keys.Y }, e))
            {
                return;
            }

            if (HandleKeys(DialogResult.No, new[] { Keys.N }, e))
            {
                return;
            }

            if (HandleKeys(DialogResult.Abort, new[] { Keys.B, Keys.A }, e))
            {
                return;
            }

            if (HandleKeys(DialogResult.Retry, new[] { Keys.W, Keys.R }, e))
            {
                return;
            }

            HandleKeys(DialogResult.Ignore, new[] { Keys.I }, e);
        }

        /// <summary>
        /// Returns true only if it set a result and called Close. The Closing handler may still
        /// cancel that close.
        /// </summary>
        private bool HandleKeys(DialogResult dialogResult, IEnumerable<Keys> keys, KeyEventArgs e)
        {
            if (IsEventAllowed(dialogResult))
            {
                foreach (var key in keys)
                {
                    if (e.KeyCode == key)
                    {
                        DialogResult = dialogResult;
                        Close();
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A result is allowed only if some visible, enabled button carries it, so keys cannot
        /// produce an answer the dialog does not offer.
        /// </summary>
        private bool IsEventAllowed(DialogResult checkEvent)
        {
            if (_button1.Visible == true && _button1.Enabled == true &&
                _button1.DialogResult == checkEvent)
            {
                return true;
            }
            if (_button2.Visible == true && _button2.Enabled == true &&
                _button2.DialogResult == checkEvent)
            {
                return true;
            }
            if (_button3.Visible == true && _button3.Enabled == true &&
                _button3.DialogResult == checkEvent)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks for the PDF first in the folder of the executing assembly's first module, then in
        /// that folder's parent. If neither exists, nothing happens.
        /// </summary>
        public static void ShowOnlineHelp(string topic)
        {
            var path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);

            if (string.IsNullOrEmpty(path))
                return;

            const string fileDallaNorHelp = "dallaNor.pdf";
            var miveniaHelpPath = Path.Combine(path, fileDallaNorHelp);

            if (!File.Exists(miveniaHelpPath))
            {
                miveniaHelpPath = Path.Combine(Directory.GetParent(path).FullName, fileDallaNorHelp);
            }

            if (File.Exists(miveniaHelpPath))
            {
                Io.OpenWithDesktop(miveniaHelpPath);
            }

        }

        /// <summary>
        /// The wait cursor is reset in finally, even if opening the file throws.
        /// </summary>
        private void OnHelpClicked(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ShowOnlineHelp(_helpUrl);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// The grey icon is swapped for the active one on hover, so the active one can receive the
        /// click.
        /// </summary>
        private void OnBtnHideThisBoxGreyMouseHover(object sender, EventArgs e)
        {
            _btnHideThisBoxGrey.Visible = false;
            _btnHideThisBoxActive.Visible = true;
        }

        private void OnBtnHideThisBoxActiveMouseLeave(object sender, EventArgs e)
        {
            // While suppression is armed, the active icon stays visible after the mouse leaves, as
            // a visible sign of that state.
            if (_hideThis)
                return;
            _btnHideThisBoxGrey.Visible = true;
            _btnHideThisBoxActive.Visible = false;
        }

        private void OnBtnHideThisBoxActiveClick(object sender, EventArgs e)
        {
            // Toggles the flag read by the Closing and Closed handlers. Clicking again disarms it
            // before the dialog closes.
            _hideThis = !_hideThis;

            if (!_hideThis)
            {
                // RemoveAll also clears the help tooltip, so ApplyTooltips sets it again before
                // the hide tooltip is replaced.
                this._toolTip.RemoveAll();
                this.ApplyTooltips();
                this._toolTip.SetToolTip(this._btnHideThisBoxActive, "diese_meldung_nicht_mehr_anzeigen_und_stattdessen_ndie_gewaehlte_dialogantwort_in_zukunft_automatisch_waehlen_");
            }
            else
            {
                this._toolTip.RemoveAll();
                this.ApplyTooltips();
                this._toolTip.SetToolTip(this._btnHideThisBoxActive, "der_dialog_wird_ausgeblendet_hier_klicken_um_nden_dialog_doch_anzeigen_zu_lassen_");
            }            
        }
        #endregion

        #region public methods
        /// <summary>Shows the MessageBox as a dialog with the specified icon and buttons.</summary>
        /// <param name="owner">The owner of the form.</param>
        /// <param name="text">The message to display.</param>
        /// <param name="caption">The title of the message box.</param>
        /// <param name="buttons">The buttons to show in the message box.</param>
        /// <param name="icon">The icon to show in the message box.</param>
        /// <param name="defaultButton">The default button to use.</param>
        /// <returns>The DialogResult.</returns>
        public static DialogResult ShowForm(IWin32Window owner, String text, String caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton) {
            // Shows the suppress toggle and leaves the help link empty, which falls back to
            // XMessageBox.HelpUrl.
            return ShowForm(owner, text, caption, buttons, icon, defaultButton, true, String.Empty);
        }

        /// <summary>Shows the MessageBox as a dialog with the specified icon and buttons.</summary>
        /// <param name="owner">The owner of the form.</param>
        /// <param name="text">The message to display.</param>
        /// <param name="caption">The title of the message box.</param>
        /// <param name="buttons">The buttons to show in the message box.</param>
        /// <param name="icon">The icon to show in the message box.</param>
        /// <param name="defaultButton">The default button to use.</param>
        /// <param name="showMessageManager">Show or hide the diNotDisplayThis button</param>
        /// <param name="helplink">Show help at this address</param>
        /// <returns>The DialogResult.</returns>
        public static DialogResult ShowForm(
            IWin32Window owner
            , String text
            , String caption
            , MessageBoxButtons buttons
            , MessageBoxIcon icon
            , MessageBoxDefaultButton defaultButton
            , bool showMessageManager
            , String helplink) {

            // A stored answer is returned without creating a form, so nothing is pushed onto
            // CurrentForms.
            if (XMessageBox.GetDialogResultOfSuppressedMessage(caption, text, out var dialogResult)) {
                return dialogResult;
            }

            // The initializer order matters. MessageFont is set before MessageText, and HelpUrl
            // moves the hide buttons before ShowMessageManager sets their visibility.
            var xMessageBoxForm = new XMessageBoxForm {
                ShowInTaskbar = false
                                , MessageFont = XMessageBox.Font
                                , Caption = caption
                                , MessageText = text
                                , HelpUrl = !string.IsNullOrEmpty(helplink) ? helplink : XMessageBox.HelpUrl
                                , ShowMessageManager = showMessageManager
            };

            // Pushed before ShowDialog so that link clicks during the modal loop find this form.
            // The Closed handler pops it.
            CurrentForms.Push(xMessageBoxForm);

            // The order is required: ResizeDialog reads _minWidth from the buttons and the text
            // box width left by the icon step, and SetDialogStartPosition needs the final size.
            InitializeButtons(xMessageBoxForm, buttons, defaultButton);
            SetDialogIcon(xMessageBoxForm, icon);
            ResizeDialog(xMessageBoxForm, text);
            SetDialogStartPosition(xMessageBoxForm, owner);

            // A null owner shows the dialog without an owner. In that case SetDialogStartPosition
            // has already placed it on the cursor's screen.
            return xMessageBoxForm.ShowDialog(owner);
        }

        /// <summary>Shows the modal MessageBox.</summary>
        /// <param name="ignoreSuppression">
        /// set this only if it is neccessary to react on the actual MessageBoxResult while the Message is suppressed,
        /// suppressed message may lead to unwanted simultatenooous processing side effects.
        /// </param>
        /// <returns>The DialogResult.</returns>
        public DialogResult Show(bool ignoreSuppression)
        {
            // The suppression check uses the current Caption and MessageText, that is, the rich
            // box content after any link conversion.
            DialogResult suppressedResult;
            if (!ignoreSuppression
                && XMessageBox.GetDialogResultOfSuppressedMessage(Caption, MessageText, out suppressedResult))
            {
                return suppressedResult;
            }

            // Shown modally with the owner stored by Create.
            return this.ShowDialog(MsgBoxOwner);
        }


        public DialogResult Show()
        {
            // Hides Control.Show, so a plain Show() call on this type opens a modal dialog and
            // honors suppression.
            return Show(false);
        }

        private void MakeVisible()
        {
            // base.Show is needed because this class's own Show would start a new modal loop and
            // repeat the suppression check. This only makes the form visible again after a link
            // click.
            base.Show();
        }

        /// <summary>
        /// Prepares a form like ShowForm does but returns it without showing it, so the caller
        /// shows it later through Show. Unlike ShowForm, it pushes the form onto CurrentForms after
        /// setup, and it does not check for a stored answer at this point.
        /// </summary>
        public static XMessageBoxForm Create(IWin32Window owner, String text, String caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            var MessageBoxForm = new XMessageBoxForm{
                ShowInTaskbar = false
                                    , MsgBoxOwner = owner
                                    , MessageFont = XMessageBox.Font
                                    , Caption = caption
                                    , MessageText = text
                                    , HelpUrl = XMessageBox.HelpUrl
            };

            // Initialize buttons
            InitializeButtons(MessageBoxForm, buttons, defaultButton);
            SetDialogIcon(MessageBoxForm, icon);
            ResizeDialog(MessageBoxForm, text);
            SetDialogStartPosition(MessageBoxForm, owner);
            CurrentForms.Push(MessageBoxForm);
            return MessageBoxForm;
        }
        #endregion

        /// <summary>
        /// Only components is disposed here. The controls added to the form are disposed by the
        /// base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: the help button at x 10 and both hide buttons at x 32, each 22 wide,
        /// sit bottom left. The three dialog buttons are anchored bottom right at 174, 257 and 340.
        /// The text box starts at x 59, next to the 32-pixel icon at x 11. The form is TopMost and
        /// uses KeyPreview for the keyboard shortcuts.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new Properties.PlaceholderResourceManager(typeof(XMessageBoxForm));
            this._panel1 = new Panel();
            this._richMessageBoxMessage = new XRichMessageBox();
            this._pictureBoxForIcon = new PictureBox();
            this._button1 = new Button();
            this._button2 = new Button();
            this._button3 = new Button();
            this._btnHelp = new Button();
            this._btnHideThisBoxActive = new Button();
            this._btnHideThisBoxGrey = new Button();
            this._panel1.SuspendLayout();
            ((ISupportInitialize)(this._pictureBoxForIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // _panel1
            // 
            this._panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._panel1.BackColor = SystemColors.Window;
            this._panel1.Controls.Add(this._richMessageBoxMessage);
            this._panel1.Controls.Add(this._pictureBoxForIcon);
            this._panel1.Location = new Point(-1, -1);
            this._panel1.Name = "_panel1";
            this._panel1.Size = new Size(428, 179);
            this._panel1.TabIndex = 0;
            // 
            // _richMessageBoxMessage
            // 
            this._richMessageBoxMessage.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._richMessageBoxMessage.BackColor = SystemColors.Window;
            this._richMessageBoxMessage.BorderStyle = BorderStyle.None;
            this._richMessageBoxMessage.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this._richMessageBoxMessage.Location = new Point(59, 10);
            this._richMessageBoxMessage.Name = "_richMessageBoxMessage";
            this._richMessageBoxMessage.ReadOnly = true;
            this._richMessageBoxMessage.ScrollBars = RichTextBoxScrollBars.Vertical;
            this._richMessageBoxMessage.Size = new Size(366, 166);
            this._richMessageBoxMessage.TabIndex = 0;
            this._richMessageBoxMessage.TabStop = false;
            this._richMessageBoxMessage.Text = "MessageText";
            // 
            // _pictureBoxForIcon
            // 
            this._pictureBoxForIcon.BackColor = Color.Transparent;
            this._pictureBoxForIcon.Location = new Point(11, 9);
            this._pictureBoxForIcon.Name = "_pictureBoxForIcon";
            this._pictureBoxForIcon.Size = new Size(32, 32);
            this._pictureBoxForIcon.TabIndex = 0;
            this._pictureBoxForIcon.TabStop = false;
            // 
            // _button1
            // 
            this._button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._button1.AutoSize = true;
            this._button1.Location = new Point(174, 185);
            this._button1.MinimumSize = new Size(0, 23);
            this._button1.Name = "_button1";
            this._button1.Size = new Size(75, 24);
            this._button1.TabIndex = 2;
            this._button1.Text = "Nein";
            this._button1.UseVisualStyleBackColor = true;
            this._button1.Visible = false;
            // 
            // _button2
            // 
            this._button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._button2.AutoSize = true;
            this._button2.DialogResult = DialogResult.OK;
            this._button2.Location = new Point(257, 185);
            this._button2.MinimumSize = new Size(0, 23);
            this._button2.Name = "_button2";
            this._button2.Size = new Size(75, 24);
            this._button2.TabIndex = 3;
            this._button2.Text = "Ja";
            this._button2.UseVisualStyleBackColor = true;
            this._button2.Visible = false;
            // 
            // _button3
            // 
            this._button3.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._button3.AutoSize = true;
            this._button3.DialogResult = DialogResult.OK;
            this._button3.Location = new Point(340, 185);
            this._button3.MinimumSize = new Size(0, 23);
            this._button3.Name = "_button3";
            this._button3.Size = new Size(75, 24);
            this._button3.TabIndex = 0;
            this._button3.Text = "Abbrechen";
            this._button3.UseVisualStyleBackColor = true;
            this._button3.Visible = false;
            // 
            // _btnHelp
            // 
            this._btnHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._btnHelp.AutoSize = true;
            this._btnHelp.Cursor = Cursors.Hand;
            this._btnHelp.FlatAppearance.BorderSize = 0;
            this._btnHelp.FlatStyle = FlatStyle.Flat;
            this._btnHelp.Image = ((Image)(resources.GetObject("_btnHelp.Image")));
            this._btnHelp.Location = new Point(10, 186);
            this._btnHelp.Name = "_btnHelp";
            this._btnHelp.Size = new Size(22, 22);
            this._btnHelp.TabIndex = 46;
            this._btnHelp.TabStop = false;
            this._btnHelp.UseVisualStyleBackColor = true;
            this._btnHelp.Visible = false;
            // 
            // _btnHideThisBoxActive
            // 
            this._btnHideThisBoxActive.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._btnHideThisBoxActive.AutoSize = true;
            this._btnHideThisBoxActive.Cursor = Cursors.Hand;
            this._btnHideThisBoxActive.FlatAppearance.BorderSize = 0;
            this._btnHideThisBoxActive.FlatStyle = FlatStyle.Flat;
            this._btnHideThisBoxActive.Image = ((Image)(resources.GetObject("_btnHideThisBoxActive.Image")));
            this._btnHideThisBoxActive.Location = new Point(32, 186);
            this._btnHideThisBoxActive.Name = "_btnHideThisBoxActive";
            this._btnHideThisBoxActive.Size = new Size(22, 22);
            this._btnHideThisBoxActive.TabIndex = 48;
            this._btnHideThisBoxActive.TabStop = false;
            this._btnHideThisBoxActive.UseVisualStyleBackColor = true;
            this._btnHideThisBoxActive.Visible = false;
            this._btnHideThisBoxActive.MouseLeave += new EventHandler(this.OnBtnHideThisBoxActiveMouseLeave);
            this._btnHideThisBoxActive.Click += new EventHandler(this.OnBtnHideThisBoxActiveClick);
            // 
            // _btnHideThisBoxGrey
            // 
            this._btnHideThisBoxGrey.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this._btnHideThisBoxGrey.AutoSize = true;
            this._btnHideThisBoxGrey.Cursor = Cursors.Hand;
            this._btnHideThisBoxGrey.FlatAppearance.BorderSize = 0;
            this._btnHideThisBoxGrey.FlatStyle = FlatStyle.Flat;
            this._btnHideThisBoxGrey.Image = ((Image)(resources.GetObject("_btnHideThisBoxGrey.Image")));
            this._btnHideThisBoxGrey.Location = new Point(32, 186);
            this._btnHideThisBoxGrey.Name = "_btnHideThisBoxGrey";
            this._btnHideThisBoxGrey.Size = new Size(22, 22);
            this._btnHideThisBoxGrey.TabIndex = 47;
            this._btnHideThisBoxGrey.TabStop = false;
            this._btnHideThisBoxGrey.UseVisualStyleBackColor = true;
            this._btnHideThisBoxGrey.MouseHover += new EventHandler(this.OnBtnHideThisBoxGreyMouseHover);
            // 
            // XMessageBoxForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(424, 216);
            this.Controls.Add(this._btnHelp);
            this.Controls.Add(this._panel1);
            this.Controls.Add(this._button2);
            this.Controls.Add(this._button3);
            this.Controls.Add(this._button1);
            this.Controls.Add(this._btnHideThisBoxGrey);
            this.Controls.Add(this._btnHideThisBoxActive);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XMessageBoxForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Caption";
            this.TopMost = true;
            this._panel1.ResumeLayout(false);
            ((ISupportInitialize)(this._pictureBoxForIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Help

        #region Helper classes

        /// <summary>
        /// Orders the "index|value" entries from FindRegExp by their numeric index, so that links
        /// are handled in reading order.
        /// </summary>
        private class OrderedLinkComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                var parts1 = x.Split('|');
                var parts2 = y.Split('|');

                // The prefix is always the integer that FindRegExp wrote, so Parse succeeds for
                // those entries. Comparing numbers keeps 9 before 10, which a string comparison
                // would reverse.
                var val1 = int.Parse(parts1[0]);
                var val2 = int.Parse(parts2[0]);

                if (val1 < val2)
                    return -1;
                if (val1 > val2)
                    return 1;

                // Equal positions compare as equal. List.Sort is not stable, so such entries may
                // end up in either order.
                return 0;
            }
        }

        #endregion
        #endregion
    }
}
