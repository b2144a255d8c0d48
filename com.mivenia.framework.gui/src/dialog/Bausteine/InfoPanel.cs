/*
 * Shows a dialog header with a caption, description, optional wizard step and four message rows
 * (help, error, warning, info), plus icons for counts, help, tips, navigation and collapsing. The
 * help, error and warning setters keep their raw text and call DisplayIn2Lines, which may move
 * trailing words into the empty row below and set a matching 2Line flag, so the next call can
 * clear that borrowed row first. PrintDescriptions does the same for the description, which may
 * borrow the step row, and turns resource lookup off for a moment under certain SimpleContext
 * flags. A resize replays the descriptions and the stored messages bottom-up and then refreshes
 * all six ellipsis icons. Clicks reach the parent through IInfoPanelDialog calls or the public
 * events, and drag-and-drop goes to optional callbacks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common.context;
using com.mivenia.framework.gui.dialog.interfaces;

namespace com.mivenia.framework.gui.dialog.bausteine
{
	/// <summary>
	/// Header panel hosted in a dialog. The parent dialog does the focusing, collapsing and help;
	/// this panel only lays out text and raises events. A message that is too wide for its row may
	/// spill over into the row below it.
	/// </summary>
	public class InfoPanel : DialogBase {
		#region controls
		private IContainer components;
		private Panel panel1;
		private Label _lblCaption;
		private Label _lblDescription;
		private Label _lblWizardStep;
		private PictureBox _imgErrors;
		private Label _lblFieldHilfe;
		private Label _lblFieldError;
		private Label _lblFieldWarning;
		private Label _lblFieldInfo;
		private TableLayoutPanel tableLayoutPanel_Messages;
		private PictureBox _imgError;
		private PictureBox _imgInfo;
		private PictureBox _imgDiaglogIcon;
		private PictureBox _imgWarning;
		private PictureBox _btnCollapseInfoPanel;
		private PictureBox _btnExpandInfoPanel;
		private PictureBox _imgHelp;
		private PictureBox _iconStepEllipsis;
		private PictureBox _iconDescriptionEllipsis;
		private PictureBox _iconHelpEllipsis;
		private PictureBox _iconErrorEllipsis;
		private PictureBox _iconWarningEllipsis;
		private PictureBox _iconInfoEllipsis;
		private PictureBox _imgTipp;
		private PictureBox _imgNavigateBackward;
		private PictureBox _imgNavigateForward;
		#endregion

		/// <summary>
		/// One tooltip instance serves every icon. ApplyToolTips clears and refills it whenever a
		/// count or the language changes.
		/// </summary>
		private readonly ToolTip _toolTip = new ToolTip();

		/// <summary>
		/// Holds a resource key or, when _useResourceId is false, the literal caption.
		/// PrintDescriptions resolves it again on each run, so a language change picks up the new
		/// text.
		/// </summary>
		private string _resIdCaption;
		private string _resIdDescription;
		private string _resIdWizardDescription;
		/// <summary>
		/// Taken from SimpleContext when WizardStepDescription is set, and reused by every later
		/// PrintDescriptions even after that context has ended.
		/// </summary>
		private bool _wizardDescriptionIsText;
		private string _resIdWizardDescriptionStep;
		private int _applicationTipp;
		private string _controlHelpMessage;
		/// <summary>
		/// Each 2Line flag is true while the last message of its row was split into the row below:
		/// help into error, error into warning, warning into info. The next set of that message
		/// reads the flag to clear both rows first.
		/// </summary>
		private bool _controlHelpMessage2Line;
		private Color _lblFieldErrorColor;
		private Font _lblFieldErrorFont;
		private string _controlErrorMessage;
		private bool _controlErrorMessage2Line;
		private Color _lblFieldWarningColor;
		private Font _lblFieldWarningFont;
		private string _controlWarningMessage;
		private bool _controlWarningMessage2Line;
		private Color _lblFieldInfoColor;
		private Font _lblFieldInfoFont;
		/// <summary>
		/// These counts decide whether the error, warning and info icons show, and whether their
		/// tooltips use the singular text or the counted plural text.
		/// </summary>
		private int _nCountErrorControls;
		private int _nCountWarningControls;
		private int _nCountInfoControls;
		/// <summary>
		/// Chooses between resource lookup and literal text for the caption, step description and
		/// description. PrintDescriptions changes it for a moment and puts the saved value back
		/// before it returns.
		/// </summary>
		private bool _useResourceId;

		/// <summary>
		/// The parent passed to the constructor. Every count-icon click and every collapse or
		/// expand click calls into it, so a null parent would make those clicks throw.
		/// </summary>
		private IInfoPanelDialog _infoPanelDialog;

		public InfoPanel(IInfoPanelDialog dlgParent, string resIdCaption, string resIdDescription, Image icon, bool useResourceId) {
			Init(dlgParent, resIdCaption, resIdDescription, icon, useResourceId);
		}

		/// <summary>
		/// Overloads without useResourceId pass true, so the caption and description are treated as
		/// resource keys.
		/// </summary>
		public InfoPanel(IInfoPanelDialog dlgParent, string resIdCaption, string resIdDescription, Image icon) {
			Init(dlgParent, resIdCaption, resIdDescription, icon, true);
		}

		/// <summary>
		/// Overloads without an icon go through the four-argument Init, which passes a null icon
		/// and leaves the icon box empty.
		/// </summary>
		public InfoPanel(IInfoPanelDialog dlgParent, string resIdCaption, string resIdDescription, bool useResourceId) {
			Init(dlgParent, resIdCaption, resIdDescription, useResourceId);
		}

		public InfoPanel(IInfoPanelDialog dlgParent, string resIdCaption, string resIdDescription) {
			Init(dlgParent, resIdCaption, resIdDescription, true);
		}

		private void Init(IInfoPanelDialog dlgParent, string resIdCaption, string resIdDescription, bool useResourceId) {
			Init(dlgParent, resIdCaption, resIdDescription, null, useResourceId);
		}

		private void Init(IInfoPanelDialog dlgParent, string resIdCaption, string resIdDescription, Image icon, bool useResourceId) {
			InitializeComponent();

			_useResourceId = useResourceId;
			_infoPanelDialog = dlgParent;

			// These must be captured before any message setter runs. The setters use them to
			// restore a row's own colour and font after a message from the row above no longer
			// spills into it.
			_lblFieldErrorColor = _lblFieldError.ForeColor;
			_lblFieldErrorFont = _lblFieldError.Font;

			_lblFieldWarningColor = _lblFieldWarning.ForeColor;
			_lblFieldWarningFont = _lblFieldWarning.Font;

			_lblFieldInfoColor = _lblFieldInfo.ForeColor;
			_lblFieldInfoFont = _lblFieldInfo.Font;

			// The caption and description setters need _useResourceId, so it has to be assigned
			// before them.
			DialogCaption = resIdCaption;
			DialogDescription = resIdDescription;
			// Clearing the step description runs PrintDescriptions again and reads the context
			// flag now. An empty step hides its row and leaves it empty, so a long description can
			// spill into it.
			WizardStepDescription = string.Empty;

			ApplicationTipp = 0;
			// Each empty message overwrites the designer placeholder in its own row. An empty text
			// can never be split, so every 2Line flag starts out false and the info row starts
			// hidden.
			ControlHelpMessage = string.Empty;
			ControlErrorMessage = string.Empty;
			ControlWarningMessage = string.Empty;
			ControlInfoMessage = string.Empty;

			// Split points depend on label width, so each size change has to lay the rows out
			// again.
			SizeChanged += InfoPanelSizeHasChanged;

			// AllowDrop must be on, or the DragEnter and DragDrop handlers never fire.
			AllowDrop = true;
			DragEnter += OnDragEnter;
			DragDrop += OnDragDrop;

			DialogIcon = icon;
			ApplyToolTips();
		}

		/// <summary>
		/// Messages are re-applied bottom-up: warning, then error, then help. A row spills into the
		/// row below only if that row holds no text of its own. Refilling the lower rows first
		/// means an upper row cannot take over a row that still has its own message.
		/// </summary>
		private void InfoPanelSizeHasChanged(object sender, EventArgs e)
		{
			// Caption, step and description go first. They do not touch the four message rows.
			PrintDescriptions();
			ControlWarningMessage = _controlWarningMessage;
			ControlErrorMessage = _controlErrorMessage;
			ControlHelpMessage = _controlHelpMessage;

			// Rechecked for every row after the rows are refilled, because a new label width
			// changes whether its current text fits.
			_iconHelpEllipsis.Visible = EllipsisVisible(_lblFieldHilfe);
			_iconErrorEllipsis.Visible = EllipsisVisible(_lblFieldError);
			_iconWarningEllipsis.Visible = EllipsisVisible(_lblFieldWarning);
			_iconInfoEllipsis.Visible = EllipsisVisible(_lblFieldInfo);
			_iconDescriptionEllipsis.Visible = EllipsisVisible(_lblDescription);
			_iconStepEllipsis.Visible = EllipsisVisible(_lblWizardStep);
		}

		public event InfoPanelSizeChangeEvent InfoPanelSizeChanged;

		/// <summary>
		/// Passes isMinimized to the subscribers. With none attached the call does nothing, and the
		/// same holds for the other raisers below.
		/// </summary>
		public void OnInfoPanelSizeChanged(bool isMinimized)
		{
			if (InfoPanelSizeChanged != null) {
				InfoPanelSizeChanged(isMinimized);
			}
		}

		public event InfoPanelHelpRequestedEvent InfoPanelHelpRequested;

		public void OnInfoPanelHelpRequested() {
			if (InfoPanelHelpRequested != null) {
				InfoPanelHelpRequested();
			}
		}

		public event InfoPanelNavigationRequestedEvent InfoPanelNavigationRequested;

		/// <summary>
		/// backward is true from the back icon and false from the forward icon.
		/// </summary>
		public void OnInfoPanelNavigationRequested(bool backward) {
			if (InfoPanelNavigationRequested != null) {
				InfoPanelNavigationRequested(backward);
			}
		}

		public event InfoPanelTippRequestedEvent InfoPanelTippRequested;

		/// <summary>
		/// tipp is the value last given to ApplicationTipp.
		/// </summary>
		public void OnInfoPanelTippRequested(int tipp)
		{
			if (InfoPanelTippRequested != null) {
				InfoPanelTippRequested(tipp);
			}
		}

		/// <summary>
		/// Optional callback that picks the drag effect. It gets the DragEnter arguments as they
		/// are.
		/// </summary>
		public Func<DragEventArgs, DragDropEffects> InfoPanelDragEnter;

		/// <summary>
		/// Optional callback that is handed the drop arguments. The panel itself does nothing with
		/// a drop.
		/// </summary>
		public Action<DragEventArgs> InfoPanelDragDrop;

		/// <summary>
		/// Without a handler every drag is refused with DragDropEffects.None, so OnDragDrop is
		/// never reached.
		/// </summary>
		private void OnDragEnter(object sender, DragEventArgs e)
		{
			e.Effect = InfoPanelDragEnter != null
				? InfoPanelDragEnter(e)
				: DragDropEffects.None;
		}

		private void OnDragDrop(object sender, DragEventArgs e)
		{
			if (InfoPanelDragDrop != null) {
				InfoPanelDragDrop(e);
			}
		}

		/// <summary>
		/// RemoveAll keeps tooltips from stacking when this runs again after a count or language
		/// change.
		/// </summary>
		private void ApplyToolTips()
		{
			_toolTip.RemoveAll();

			string errorMessage;
			// Counts of 0 and 1 both use the singular text. The icon is hidden at 0, so that text
			// only shows for exactly one.
			if (_nCountErrorControls > 1) {
				// With a count of 3, the first line is "3 " plus the looked-up text plus ".". Two
				// looked-up hint lines follow, joined by Environment.NewLine, and the last one
				// ends in ".".
				errorMessage = _nCountErrorControls + " " + ResourceManager.GetLabel("eingabefehler_auf_dem_dialog") + "." + Environment.NewLine +
					ResourceManager.GetLabel("klicken_sie_hier_um_zum_naechsten") + Environment.NewLine + ResourceManager.GetLabel("fehlerhaften_feld_zu_springen") + ".";
			} else {
				errorMessage = ResourceManager.GetLabel("ein_eingabefehler_auf_dem_dialog") + "." + Environment.NewLine +
					ResourceManager.GetLabel("klicken_sie_hier_um_zum_naechsten") + Environment.NewLine + ResourceManager.GetLabel("fehlerhaften_feld_zu_springen") + ".";
			}

			string warningMessage;
			if (_nCountWarningControls > 1)
			{
				warningMessage = _nCountWarningControls + " " + ResourceManager.GetLabel("warnungen_auf_dem_dialog") + "." + Environment.NewLine +
					ResourceManager.GetLabel("klicken_sie_hier_um_zur_naechsten") + Environment.NewLine + ResourceManager.GetLabel("warnung_zu_springen") + ".";
			}
			else
			{
				// Unlike the error text, the singular warning text also uses a different label for
				// its second line than the plural one does. The info text below does the same.
				warningMessage = ResourceManager.GetLabel("eine_warnung_auf_dem_dialog") + "." + Environment.NewLine +
					ResourceManager.GetLabel("klicken_sie_hier_um_zu_der") + Environment.NewLine + ResourceManager.GetLabel("warnung_zu_springen") + ".";
			}

			string infoMessage;
			if (_nCountInfoControls > 1) {
				infoMessage = _nCountInfoControls + " " + ResourceManager.GetLabel("informationen_auf_dem_dialog") + "." + Environment.NewLine +
					ResourceManager.GetLabel("klicken_sie_hier_um_zur_naechsten") + Environment.NewLine + ResourceManager.GetLabel("information_zu_springen") + ".";
			} else {
				infoMessage = ResourceManager.GetLabel("eine_information_auf_dem_dialog") + "." + Environment.NewLine +
					ResourceManager.GetLabel("klicken_sie_hier_um_zu_der") + Environment.NewLine + ResourceManager.GetLabel("information_zu_springen") + ".";
			}

		    // One hint text is shared by all six ellipsis icons.
		    var htmlEllipsisMessage = ResourceManager.GetLabel("der_links_angezeigte_text_ist_mehrzeilig_nzeigen_sie_mit_der_maus_auf_die_erste_zeile_num_den_gesamten_text_anzuzeigen_");

			_toolTip.SetToolTip(_iconDescriptionEllipsis, htmlEllipsisMessage);
			_toolTip.SetToolTip(_iconErrorEllipsis, htmlEllipsisMessage);
			_toolTip.SetToolTip(_iconHelpEllipsis, htmlEllipsisMessage);
			_toolTip.SetToolTip(_iconInfoEllipsis, htmlEllipsisMessage);
			_toolTip.SetToolTip(_iconStepEllipsis, htmlEllipsisMessage);
			_toolTip.SetToolTip(_iconWarningEllipsis, htmlEllipsisMessage);

			_toolTip.SetToolTip(_imgError, errorMessage);
			_toolTip.SetToolTip(_imgWarning, warningMessage);
			_toolTip.SetToolTip(_imgInfo, infoMessage);
			// The remaining icons get fixed labels. They are looked up on each call, so they
			// follow the current language.
			_toolTip.SetToolTip(_imgHelp, ResourceManager.GetLabel("zeigt_die_onlinelhilfe_fuer_den_aktuellen_dialog_an"));
			_toolTip.SetToolTip(_imgTipp, ResourceManager.GetLabel("zeigt_tipps_zum_aktuellen_control_an"));
			_toolTip.SetToolTip(_imgNavigateBackward, ResourceManager.GetLabel("zurueck_blaettern"));
			_toolTip.SetToolTip(_imgNavigateForward, ResourceManager.GetLabel("vor_blaettern"));
			_toolTip.SetToolTip(_btnExpandInfoPanel, ResourceManager.GetLabel("infopanel_anzeigen"));
			_toolTip.SetToolTip(_btnCollapseInfoPanel, ResourceManager.GetLabel("infopanel_minimieren"));
		}

		public override void SetControlStates()
		{
		}

		public override string AuthorizedName {
			get { return string.Empty; }
		}

		/// <summary>
		/// Zero hides the icon. Any other value shows it and rebuilds the tooltip so the count in
		/// it stays current.
		/// </summary>
		public int CountErrorControls {
			get { return _nCountErrorControls; }
			set {
				_nCountErrorControls = value;
				_imgError.Visible = (_nCountErrorControls != 0);
				ApplyToolTips();
			}
		}

		/// <summary>
		/// Only zero hides the icon, so a negative count shows it too, with the singular tooltip
		/// text.
		/// </summary>
		public int CountWarningControls {
			get { return _nCountWarningControls; }
			set {
				_nCountWarningControls = value;
				_imgWarning.Visible = (_nCountWarningControls != 0);
				ApplyToolTips();
			}
		}

		public int CountInfoControls
		{
			get { return _nCountInfoControls; }
			set
			{
				_nCountInfoControls = value;
				_imgInfo.Visible = (_nCountInfoControls != 0);
				ApplyToolTips();
			}
		}

		/// <summary>
		/// Tests the label's current text, so it has to run after that text is set.
		/// </summary>
		private static bool EllipsisVisible(Label label)
		{
			return !StringFits(label, label.Text);
		}

		/// <summary>
		/// This measures by putting the text in the label for a moment and then restoring the old
		/// text. The label's text is unchanged afterwards. Text with a line break never counts as
		/// fitting, so multi-line text always gets an ellipsis icon or a split.
		/// </summary>
		private static bool StringFits(Label label, string text)
		{
			//Backup the current text and trim the new text
			var currentText = label.Text;
			// Trim drops the trailing NewLine that GenerateEllipsisForLabel appends, so only
			// breaks inside the text count. The width test is a strict less-than, so text exactly
			// as wide as the label counts as not fitting.
			var newText = text.Trim();

			//Update the label with the new text
			label.Text = newText;

			//Test if the text contains line breaks
			var newText_ContainsLineBreaks = newText.Contains(Environment.NewLine) || newText.Contains("\n") || newText.Contains("\r\n");

			//Test if the text fits into the label
			var result = (label.PreferredWidth < label.Width) && !newText_ContainsLineBreaks;

			//Restore the current text
			label.Text = currentText;

			//Return the result
			return result;
		}

		/// <summary>
		/// Only text containing Environment.NewLine is changed. " ..." is appended to its first
		/// line, and every line gets a trailing NewLine. For example, "A\r\nB" becomes "A
		/// ...\r\nB\r\n". DisplayIn2Lines strips the trailing "..." again if that line ends up
		/// alone on the first row.
		/// </summary>
		private static string GenerateEllipsisForLabel(string helpText) {
			if (!string.IsNullOrEmpty(helpText))
			{
				if(helpText.Contains(Environment.NewLine))
				{
					string[] lines = helpText.Split(new string[] {"\r\n", "\n"}, StringSplitOptions.None);
					helpText = "";
					foreach (string line in lines) {
						// helpText is empty only before the first line is added, so only the first
						// line gets " ...". An empty first line still yields " ...", and the later
						// lines are appended after it.
						if (string.IsNullOrEmpty(helpText)) {
							helpText = line + " ..." + Environment.NewLine;
						} else {
							helpText = helpText + line + Environment.NewLine;
						}
					}
				}
			}
			return helpText;
		}

		/// <summary>
		/// Only positive values show the tip icon. The value is passed unchanged to
		/// InfoPanelTippRequested on click.
		/// </summary>
		public int ApplicationTipp {
			// There is no getter. ImgTippClick reads the stored value.
			set {
				_applicationTipp = value;
				_imgTipp.Visible = (_applicationTipp > 0);
			}
		}

		/// <summary>
		/// Both navigation icons start hidden in the designer, and only these setters show them.
		/// </summary>
		public bool BackwardNavigationIconVisible {
			get { return _imgNavigateBackward.Visible; }
			set { _imgNavigateBackward.Visible = value; }
		}

		public bool ForwardNavigationIconVisible {
			get { return _imgNavigateForward.Visible; }
			set { _imgNavigateForward.Visible = value; }
		}

		/// <summary>
		/// The help message may borrow the error row below it, under the rules of DisplayIn2Lines.
		/// </summary>
		public string ControlHelpMessage {
			set {
				// If the last help message spilled into the error row, clear that row first.
				// Otherwise stale text there would stop this message from splitting.
				if (_controlHelpMessage2Line) {
					_lblFieldHilfe.Text = _lblFieldError.Text = string.Empty;
					_iconHelpEllipsis.Visible = _iconErrorEllipsis.Visible  = false;
				}

				// The raw value is kept rather than the ellipsis form, so a resize can run it
				// through the whole setter again.
				_controlHelpMessage = value;

				_controlHelpMessage2Line = DisplayIn2Lines(GenerateEllipsisForLabel(_controlHelpMessage), _lblFieldHilfe, _lblFieldError, _iconHelpEllipsis, _iconErrorEllipsis);
				// If the error row was not borrowed, give it back its own colour and font. A
				// spill-over copies the help row's style onto it.
				if (!_controlHelpMessage2Line) {
					_lblFieldError.ForeColor = _lblFieldErrorColor;
					_lblFieldError.Font = _lblFieldErrorFont;
				}
			}
		}

		/// <summary>
		/// Same pattern one row lower: the error message may borrow the warning row, and the
		/// warning row gets its own style back when it is not borrowed.
		/// </summary>
		public string ControlErrorMessage {
			set {
				if (_controlErrorMessage2Line) {
					_lblFieldError.Text = _lblFieldWarning.Text = string.Empty;
					_iconErrorEllipsis.Visible = _iconWarningEllipsis.Visible = false;
				}

				_controlErrorMessage = value;

				_controlErrorMessage2Line = DisplayIn2Lines(GenerateEllipsisForLabel(_controlErrorMessage), _lblFieldError, _lblFieldWarning, _iconErrorEllipsis, _iconWarningEllipsis);
				if (!_controlErrorMessage2Line) {
					_lblFieldWarning.ForeColor = _lblFieldWarningColor;
					_lblFieldWarning.Font = _lblFieldWarningFont;
				}
			}
		}

		/// <summary>
		/// Same pattern for the warning message, which may borrow the info row.
		/// </summary>
		public string ControlWarningMessage {
			set {
				if (_controlWarningMessage2Line) {
					_lblFieldWarning.Text = _lblFieldInfo.Text = string.Empty;
					_iconWarningEllipsis.Visible = _iconInfoEllipsis.Visible = false;
				}

				_controlWarningMessage = value;

				_controlWarningMessage2Line = DisplayIn2Lines(GenerateEllipsisForLabel(_controlWarningMessage), _lblFieldWarning, _lblFieldInfo, _iconWarningEllipsis, _iconInfoEllipsis);
				if (!_controlWarningMessage2Line) {
					_lblFieldInfo.ForeColor = _lblFieldInfoColor;
					_lblFieldInfo.Font = _lblFieldInfoFont;
				}
			}
		}

		/// <summary>
		/// The info row is the last one and has no row below, so it never splits. It is hidden when
		/// empty.
		/// </summary>
		public string ControlInfoMessage
		{
			set
			{
				// The value is not kept in a field, so a resize does not apply it again. Only its
				// ellipsis icon is refreshed then.
				var message = GenerateEllipsisForLabel(value);

				_lblFieldInfo.Text = message;

				_lblFieldInfo.Visible = !string.IsNullOrEmpty(message);
				_iconInfoEllipsis.Visible = EllipsisVisible(_lblFieldInfo);
			}
		}

		public bool HelpIconVisible {
			get { return _imgHelp.Visible; }
			set { _imgHelp.Visible = value; }
		}

		public Image DialogIcon {
			set { _imgDiaglogIcon.Image = value; }
		}

		/// <summary>
		/// Resolves the caption at once but leaves its visibility alone. PrintDescriptions hides
		/// the caption when the stored value is empty.
		/// </summary>
		public string DialogCaption {
			set {
				_resIdCaption = value;
				_lblCaption.Text = _useResourceId ? ResourceManager.GetLabel(_resIdCaption) : _resIdCaption;
			}
		}

		public string DialogDescription {
			set {
				_resIdDescription = value;
				PrintDescriptions();
			}
		}

		public string WizardStepDescription {
			set {
				_resIdWizardDescription = value;
				// The context flag is read only here, when the value is set, and kept for later
				// prints.
				_wizardDescriptionIsText = SimpleContext.InContextOf("WizardStepDescription");
				PrintDescriptions();
			}
		}

		/// <summary>
		/// The prefix goes directly in front of the step description with no separator, for example
		/// "Step 2 of 3: " plus the resolved text. A prefix alone is never shown, because the step
		/// row stays hidden while the step description is empty.
		/// </summary>
		public string WizardStepDescriptionStep {
			set {
				_resIdWizardDescriptionStep = value;
				PrintDescriptions();
			}
		}

		/// <summary>
		/// The character at position is dropped and both halves are trimmed. With a "\r\n" break
		/// the leftover "\n" is removed by Trim.
		/// </summary>
		private static string[] SplitText(string input, int position) {
			// For example, SplitText("Value must not be empty", 17) gives "Value must not be" and
			// "empty". position must lie inside the string, and both callers pass an index found
			// in it.
			return new[] { input.Substring(0, position).Trim(), input.Substring(position + 1).Trim() };
		}

		/// <summary>
		/// This returns true only when the text was split across line1 and line2. The text stays on
		/// line1 alone if it already fits or if line2 already holds text. It also stays on line1
		/// alone when there is no break or space left to split at; in that case the label's
		/// AutoEllipsis cuts it off.
		/// </summary>
		private static bool DisplayIn2Lines(string helpText, Label line1, Label line2, Control ellipsis1, Control ellipsis2) {
			if (StringFits(line1, helpText) || !string.IsNullOrEmpty(line2.Text.Trim())) {
				line1.Text = helpText;
				line1.Visible = true;
				return false;
			}

			// Words are put in front, so line2 keeps the original word order. Each pass adds a
			// trailing space, so two passes give "be empty ".
			string line2Text = string.Empty;
			do {
				// The split point is the first line break if there is one, otherwise the last
				// space. Each pass moves one trailing word to the front of line2. For example, if
				// "Value must not be empty" is too wide, line1 may become "Value must not be" and
				// line2 "empty ".
				var position = helpText.Contains(Environment.NewLine) ? helpText.IndexOf(Environment.NewLine, StringComparison.Ordinal) : helpText.LastIndexOf(' ');
				if (position == -1) {
					line1.Text = helpText;
					line1.Visible = true;
					return false;
				} else {
					var spl = SplitText(helpText, position);
					helpText = spl[0];
					line2Text = spl[1] + " " + line2Text;
				}
			} while (!StringFits(line1, helpText));

			// A first line such as "A ..." is shown as "A ", because the rest of the message now
			// sits in line2.
			line1.Text = helpText.EndsWith("...") ? helpText.Substring(0, helpText.Length - 3) : helpText;
			line1.Visible = true;

			line2.Text = line2Text;
			line2.Visible = true;
			// The second row takes the first row's style so that both halves read as one message.
			line2.ForeColor = line1.ForeColor;
			line2.Font = line1.Font;

			// The split halves can still be too wide or hold further breaks. The icons mark that,
			// and AutoEllipsis cuts the text.
			ellipsis1.Visible = EllipsisVisible(line1);
			ellipsis2.Visible = line2.Visible && EllipsisVisible(line2);

			return true;
		}

		/// <summary>
		/// The wizard step is written before the description. The description may only spill into
		/// the step row when that row is empty.
		/// </summary>
		private void PrintDescriptions() {
			/*
			 * print description
			 */
			var useResourceId = _useResourceId;
			// The caption is resolved again here, so a language change or a late key change shows
			// up. An empty key hides the caption.
			if (!string.IsNullOrEmpty(_resIdCaption)) {
				_lblCaption.Text = _useResourceId ? ResourceManager.GetLabel(_resIdCaption) : _resIdCaption;
				_lblCaption.Visible = true;
			} else {
				_lblCaption.Visible = false;
			}

			// A step text set under the context flag is shown as given, also when it is printed again
			// later: resource lookup is switched off for it only. The saved value is restored right after.
			if (_wizardDescriptionIsText) {
				useResourceId = _useResourceId;
				_useResourceId = false;
			}
			// An empty step description hides the step row and its icon and leaves the row empty,
			// so the description can borrow it.
			if (!string.IsNullOrEmpty(_resIdWizardDescription)) {
				// The step prefix is always used as given. Only the step description is looked up.
				_lblWizardStep.Text = _useResourceId ? _resIdWizardDescriptionStep + ResourceManager.GetLabel(_resIdWizardDescription) : _resIdWizardDescriptionStep + _resIdWizardDescription;

				_iconStepEllipsis.Visible = EllipsisVisible(_lblWizardStep);

				_lblWizardStep.Visible = true;
			} else {
				_lblWizardStep.Text = string.Empty;
				_iconStepEllipsis.Visible =_lblWizardStep.Visible = false;
			}
			if (_wizardDescriptionIsText) {
				_useResourceId = useResourceId;
			}

			// Unlike the step flag, this context is read on each run. The description is shown
			// literally only while the context holds at print time.
			if (SimpleContext.InContextOf("WizardDescription")) {
				useResourceId = _useResourceId;
				_useResourceId = false;
			}

			if (!string.IsNullOrEmpty(_resIdDescription)) {
                var description = _useResourceId ? ResourceManager.GetLabel(_resIdDescription) : _resIdDescription;
                // The return value is dropped because every run rewrites the step row first, which
                // clears any earlier spill-over into it.
                DisplayIn2Lines(description, _lblDescription, _lblWizardStep, _iconDescriptionEllipsis, _iconStepEllipsis);
			} else {
				_lblDescription.Text = string.Empty;
				_lblDescription.Visible = _iconDescriptionEllipsis.Visible = false;
			}

			if (SimpleContext.InContextOf("WizardDescription")) {
				_useResourceId = useResourceId;
			}
		}


		/// <summary>
		/// Tooltips and descriptions are rebuilt in the new language. The field rows are cleared
		/// because their texts were already resolved in the old language, so the owner has to set
		/// them again.
		/// </summary>
		protected override void LanguageChangedEventReaction() {
			ApplyToolTips();
			PrintDescriptions();

			// The stored message strings stay in their fields, so a resize writes them back as
			// they were stored until the owner sets new ones.
			_lblFieldHilfe.Text = "";
			_lblFieldError.Text = "";
			_lblFieldWarning.Text = "";

			_iconHelpEllipsis.Visible = false;
			_iconInfoEllipsis.Visible = false;
			_iconErrorEllipsis.Visible = false;

			base.LanguageChangedEventReaction();
		}

		private void ImgWarningClick(object sender, EventArgs e)
		{
			// The dialog is focused first so that moving focus to the next faulty field takes
			// effect inside it.
			_infoPanelDialog.Focus();
			_infoPanelDialog.FocusNextWarningControl();
		}
		private void ImgInfoClick(object sender, EventArgs e)
		{
			_infoPanelDialog.Focus();
			_infoPanelDialog.FocusNextInfoControl();
		}

		/// <summary>
		/// The designer also wires the hidden _imgErrors box to this handler.
		/// </summary>
		private void ImgErrorClick(object sender, EventArgs e) {
			_infoPanelDialog.Focus();
			_infoPanelDialog.FocusNextErrorControl();
		}

		private void ImgHelpClick(object sender, EventArgs e) {
			OnInfoPanelHelpRequested();
		}

		private void ImgTippClick(object sender, EventArgs e)
		{
			// The icon is only visible for a positive value, so a click on it passes that value.
			OnInfoPanelTippRequested(_applicationTipp);
		}

		/// <summary>
		/// Flips both buttons. The designer starts with only the collapse button visible, so
		/// repeated calls keep exactly one of them visible. No event is raised and the dialog is
		/// not resized.
		/// </summary>
		public void ToggleCollapseButtons()
		{
			_btnCollapseInfoPanel.Visible = !_btnCollapseInfoPanel.Visible;
			_btnExpandInfoPanel.Visible = !_btnExpandInfoPanel.Visible;
		}

		/// <summary>
		/// Sets the buttons from a known state instead of flipping them, so they cannot drift out
		/// of step. It does not resize the dialog or raise events either.
		/// </summary>
		public void SetCollapseButtons(bool isMinimized)
		{
			_btnCollapseInfoPanel.Visible = !isMinimized;
			_btnExpandInfoPanel.Visible = isMinimized;
		}

		/// <summary>
		/// The dialog resizes itself first, and then listeners are told the new state.
		/// </summary>
		private void BtnCollapseInfoPanelClick(object sender, EventArgs e)
		{
			_infoPanelDialog.MinimizeInfoPanel(true);
			OnInfoPanelSizeChanged(true);
		}

		private void BtnExpandInfoPanelClick(object sender, EventArgs e)
		{
			// Expanding mirrors collapsing: the dialog resizes first, and then the listeners are
			// notified with false.
			_infoPanelDialog.MinimizeInfoPanel(false);
			OnInfoPanelSizeChanged(false);
		}

		private void ImgNavigateBackwardClick(object sender, EventArgs e)
		{
			OnInfoPanelNavigationRequested(true);
		}

		private void ImgNavigateForwardClick(object sender, EventArgs e)
		{
			OnInfoPanelNavigationRequested(false);
		}

		protected override void Dispose(bool disposing)
		{
			// base.Dispose runs whether or not disposing is true.
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. Message rows 1 to 6 in the table follow the order description, step,
		/// help, error, warning, info. The spill-over pairs depend on each row having the next one
		/// directly below it.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new Properties.PlaceholderResourceManager(typeof(InfoPanel));
			panel1 = new Panel();
			_imgNavigateBackward = new PictureBox();
			_imgNavigateForward = new PictureBox();
			_imgTipp = new PictureBox();
			_imgHelp = new PictureBox();
			_imgDiaglogIcon = new PictureBox();
			_imgInfo = new PictureBox();
			_imgError = new PictureBox();
			_btnExpandInfoPanel = new PictureBox();
			_imgWarning = new PictureBox();
			_btnCollapseInfoPanel = new PictureBox();
			tableLayoutPanel_Messages = new TableLayoutPanel();
			_lblDescription = new Label();
			_lblWizardStep = new Label();
			_lblFieldHilfe = new Label();
			_lblFieldError = new Label();
			_lblFieldInfo = new Label();
			_lblFieldWarning = new Label();
			_iconStepEllipsis = new PictureBox();
			_iconDescriptionEllipsis = new PictureBox();
			_iconHelpEllipsis = new PictureBox();
			_iconErrorEllipsis = new PictureBox();
			_iconWarningEllipsis = new PictureBox();
			_iconInfoEllipsis = new PictureBox();
			_lblCaption = new Label();
			_imgErrors = new PictureBox();
			panel1.SuspendLayout();
			((ISupportInitialize)_imgNavigateBackward).BeginInit();
			((ISupportInitialize)_imgNavigateForward).BeginInit();
			((ISupportInitialize)_imgTipp).BeginInit();
			((ISupportInitialize)_imgHelp).BeginInit();
			((ISupportInitialize)_imgDiaglogIcon).BeginInit();
			((ISupportInitialize)_imgInfo).BeginInit();
			((ISupportInitialize)_imgError).BeginInit();
			((ISupportInitialize)_btnExpandInfoPanel).BeginInit();
			((ISupportInitialize)_imgWarning).BeginInit();
			((ISupportInitialize)_btnCollapseInfoPanel).BeginInit();
			tableLayoutPanel_Messages.SuspendLayout();
			((ISupportInitialize)_iconStepEllipsis).BeginInit();
			((ISupportInitialize)_iconDescriptionEllipsis).BeginInit();
			((ISupportInitialize)_iconHelpEllipsis).BeginInit();
			((ISupportInitialize)_iconErrorEllipsis).BeginInit();
			((ISupportInitialize)_iconWarningEllipsis).BeginInit();
			((ISupportInitialize)_iconInfoEllipsis).BeginInit();
			((ISupportInitialize)_imgErrors).BeginInit();
			SuspendLayout();
			//
			// panel1
			//
			panel1.BackColor = SystemColors.ControlLightLight;
			panel1.BackgroundImageLayout = ImageLayout.Stretch;
			panel1.Controls.Add(_imgNavigateBackward);
			panel1.Controls.Add(_imgNavigateForward);
			panel1.Controls.Add(_imgTipp);
			panel1.Controls.Add(_imgHelp);
			panel1.Controls.Add(_imgDiaglogIcon);
			panel1.Controls.Add(_imgInfo);
			panel1.Controls.Add(_imgError);
			panel1.Controls.Add(_btnExpandInfoPanel);
			panel1.Controls.Add(_imgWarning);
			panel1.Controls.Add(_btnCollapseInfoPanel);
			panel1.Controls.Add(tableLayoutPanel_Messages);
			panel1.Controls.Add(_lblCaption);
			panel1.Dock = DockStyle.Fill;
			panel1.Location = new Point(0, 0);
			panel1.Name = "panel1";
			panel1.Size = new Size(770, 129);
			panel1.TabIndex = 0;
			//
			// _imgNavigateBackward
			//
			_imgNavigateBackward.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_imgNavigateBackward.BackgroundImageLayout = ImageLayout.None;
			_imgNavigateBackward.Cursor = Cursors.Hand;
			_imgNavigateBackward.Image = Properties.Resources.MoveNodeBack_16;
			_imgNavigateBackward.Location = new Point(578, 5);
			_imgNavigateBackward.Margin = new Padding(2);
			_imgNavigateBackward.Name = "_imgNavigateBackward";
			_imgNavigateBackward.Size = new Size(19, 20);
			_imgNavigateBackward.SizeMode = PictureBoxSizeMode.CenterImage;
			_imgNavigateBackward.TabIndex = 115;
			_imgNavigateBackward.TabStop = false;
			_imgNavigateBackward.Visible = false;
			_imgNavigateBackward.Click += ImgNavigateBackwardClick;
			//
			// _imgNavigateForward
			//
			_imgNavigateForward.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_imgNavigateForward.BackgroundImageLayout = ImageLayout.None;
			_imgNavigateForward.Cursor = Cursors.Hand;
			_imgNavigateForward.Image = Properties.Resources.MoveNode_16;
			_imgNavigateForward.Location = new Point(601, 5);
			_imgNavigateForward.Margin = new Padding(2);
			_imgNavigateForward.Name = "_imgNavigateForward";
			_imgNavigateForward.Size = new Size(19, 20);
			_imgNavigateForward.SizeMode = PictureBoxSizeMode.CenterImage;
			_imgNavigateForward.TabIndex = 114;
			_imgNavigateForward.TabStop = false;
			_imgNavigateForward.Visible = false;
			_imgNavigateForward.Click += ImgNavigateForwardClick;
			//
			// _imgTipp
			//
			_imgTipp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_imgTipp.BackgroundImageLayout = ImageLayout.None;
			_imgTipp.Cursor = Cursors.Hand;
			_imgTipp.Image = Properties.Resources.Tips_16;
			_imgTipp.Location = new Point(624, 5);
			_imgTipp.Margin = new Padding(2);
			_imgTipp.Name = "_imgTipp";
			_imgTipp.Size = new Size(19, 20);
			_imgTipp.SizeMode = PictureBoxSizeMode.CenterImage;
			_imgTipp.TabIndex = 113;
			_imgTipp.TabStop = false;
			_imgTipp.Visible = false;
			_imgTipp.Click += ImgTippClick;
			//
			// _imgHelp
			//
			_imgHelp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_imgHelp.BackgroundImageLayout = ImageLayout.None;
			_imgHelp.Cursor = Cursors.Hand;
			_imgHelp.Image = Properties.Resources.Help;
			_imgHelp.Location = new Point(700, 5);
			_imgHelp.Margin = new Padding(2);
			_imgHelp.Name = "_imgHelp";
			_imgHelp.Size = new Size(19, 20);
			_imgHelp.SizeMode = PictureBoxSizeMode.CenterImage;
			_imgHelp.TabIndex = 112;
			_imgHelp.TabStop = false;
			_imgHelp.Click += ImgHelpClick;
			//
			// _imgDiaglogIcon
			//
			_imgDiaglogIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_imgDiaglogIcon.BackgroundImageLayout = ImageLayout.None;
			_imgDiaglogIcon.Location = new Point(745, 5);
			_imgDiaglogIcon.Margin = new Padding(2);
			_imgDiaglogIcon.Name = "_imgDiaglogIcon";
			_imgDiaglogIcon.Size = new Size(19, 20);
			_imgDiaglogIcon.SizeMode = PictureBoxSizeMode.CenterImage;
			_imgDiaglogIcon.TabIndex = 2;
			_imgDiaglogIcon.TabStop = false;
			//
			// _imgInfo
			//
			_imgInfo.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_imgInfo.BackgroundImageLayout = ImageLayout.None;
			_imgInfo.Cursor = Cursors.Hand;
			_imgInfo.Image = (Image)resources.GetObject("_imgInfo.Image");
			_imgInfo.Location = new Point(643, 5);
			_imgInfo.Margin = new Padding(2);
			_imgInfo.Name = "_imgInfo";
			_imgInfo.Size = new Size(19, 20);
			_imgInfo.SizeMode = PictureBoxSizeMode.CenterImage;
			_imgInfo.TabIndex = 10;
			_imgInfo.TabStop = false;
			_imgInfo.Visible = false;
			_imgInfo.Click += ImgInfoClick;
			//
			// _imgError
			//
			_imgError.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_imgError.BackgroundImageLayout = ImageLayout.None;
			_imgError.Cursor = Cursors.Hand;
			_imgError.Image = (Image)resources.GetObject("_imgError.Image");
			_imgError.Location = new Point(681, 5);
			_imgError.Margin = new Padding(2);
			_imgError.Name = "_imgError";
			_imgError.Size = new Size(19, 20);
			_imgError.SizeMode = PictureBoxSizeMode.CenterImage;
			_imgError.TabIndex = 5;
			_imgError.TabStop = false;
			_imgError.Visible = false;
			_imgError.Click += ImgErrorClick;
			//
			// _btnExpandInfoPanel
			//
			_btnExpandInfoPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnExpandInfoPanel.BackgroundImageLayout = ImageLayout.None;
			_btnExpandInfoPanel.Image = (Image)resources.GetObject("_btnExpandInfoPanel.Image");
			_btnExpandInfoPanel.Location = new Point(719, 5);
			_btnExpandInfoPanel.Margin = new Padding(2);
			_btnExpandInfoPanel.Name = "_btnExpandInfoPanel";
			_btnExpandInfoPanel.Size = new Size(19, 20);
			_btnExpandInfoPanel.SizeMode = PictureBoxSizeMode.CenterImage;
			_btnExpandInfoPanel.TabIndex = 111;
			_btnExpandInfoPanel.TabStop = false;
			_btnExpandInfoPanel.Visible = false;
			_btnExpandInfoPanel.Click += BtnExpandInfoPanelClick;
			//
			// _imgWarning
			//
			_imgWarning.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_imgWarning.BackgroundImageLayout = ImageLayout.None;
			_imgWarning.Cursor = Cursors.Hand;
			_imgWarning.Image = Properties.Resources.warning;
			_imgWarning.Location = new Point(662, 5);
			_imgWarning.Margin = new Padding(2);
			_imgWarning.Name = "_imgWarning";
			_imgWarning.Size = new Size(19, 20);
			_imgWarning.SizeMode = PictureBoxSizeMode.CenterImage;
			_imgWarning.TabIndex = 9;
			_imgWarning.TabStop = false;
			_imgWarning.Visible = false;
			_imgWarning.Click += ImgWarningClick;
			//
			// _btnCollapseInfoPanel
			//
			_btnCollapseInfoPanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnCollapseInfoPanel.BackgroundImageLayout = ImageLayout.None;
			_btnCollapseInfoPanel.Image = (Image)resources.GetObject("_btnCollapseInfoPanel.Image");
			_btnCollapseInfoPanel.Location = new Point(721, 5);
			_btnCollapseInfoPanel.Margin = new Padding(2);
			_btnCollapseInfoPanel.Name = "_btnCollapseInfoPanel";
			_btnCollapseInfoPanel.Size = new Size(19, 20);
			_btnCollapseInfoPanel.SizeMode = PictureBoxSizeMode.CenterImage;
			_btnCollapseInfoPanel.TabIndex = 110;
			_btnCollapseInfoPanel.TabStop = false;
			_btnCollapseInfoPanel.Click += BtnCollapseInfoPanelClick;
			//
			// tableLayoutPanel_Messages
			//
			tableLayoutPanel_Messages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			tableLayoutPanel_Messages.ColumnCount = 2;
			tableLayoutPanel_Messages.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tableLayoutPanel_Messages.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25F));
			tableLayoutPanel_Messages.Controls.Add(_lblDescription, 0, 1);
			tableLayoutPanel_Messages.Controls.Add(_lblWizardStep, 0, 2);
			tableLayoutPanel_Messages.Controls.Add(_lblFieldHilfe, 0, 3);
			tableLayoutPanel_Messages.Controls.Add(_lblFieldError, 0, 4);
			tableLayoutPanel_Messages.Controls.Add(_lblFieldInfo, 0, 6);
			tableLayoutPanel_Messages.Controls.Add(_lblFieldWarning, 0, 5);
			tableLayoutPanel_Messages.Controls.Add(_iconStepEllipsis, 1, 2);
			tableLayoutPanel_Messages.Controls.Add(_iconDescriptionEllipsis, 1, 1);
			tableLayoutPanel_Messages.Controls.Add(_iconHelpEllipsis, 1, 3);
			tableLayoutPanel_Messages.Controls.Add(_iconErrorEllipsis, 1, 4);
			tableLayoutPanel_Messages.Controls.Add(_iconWarningEllipsis, 1, 5);
			tableLayoutPanel_Messages.Controls.Add(_iconInfoEllipsis, 1, 6);
			tableLayoutPanel_Messages.Location = new Point(5, 27);
			tableLayoutPanel_Messages.Margin = new Padding(0);
			tableLayoutPanel_Messages.Name = "tableLayoutPanel_Messages";
			tableLayoutPanel_Messages.RowCount = 7;
			tableLayoutPanel_Messages.RowStyles.Add(new RowStyle());
			tableLayoutPanel_Messages.RowStyles.Add(new RowStyle());
			tableLayoutPanel_Messages.RowStyles.Add(new RowStyle());
			tableLayoutPanel_Messages.RowStyles.Add(new RowStyle());
			tableLayoutPanel_Messages.RowStyles.Add(new RowStyle());
			tableLayoutPanel_Messages.RowStyles.Add(new RowStyle());
			tableLayoutPanel_Messages.RowStyles.Add(new RowStyle());
			tableLayoutPanel_Messages.Size = new Size(759, 97);
			tableLayoutPanel_Messages.TabIndex = 108;
			//
			// _lblDescription
			//
			_lblDescription.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblDescription.AutoEllipsis = true;
			_lblDescription.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
			_lblDescription.Location = new Point(0, 0);
			_lblDescription.Margin = new Padding(0);
			_lblDescription.Name = "_lblDescription";
			_lblDescription.Size = new Size(734, 18);
			_lblDescription.TabIndex = 111;
			_lblDescription.Text = "In diesem Assistenten geben Sie die Daten für xxx ein.";
			_lblDescription.TextAlign = ContentAlignment.MiddleLeft;
			//
			// _lblWizardStep
			//
			_lblWizardStep.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblWizardStep.AutoEllipsis = true;
			_lblWizardStep.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			_lblWizardStep.Location = new Point(0, 18);
			_lblWizardStep.Margin = new Padding(0);
			_lblWizardStep.Name = "_lblWizardStep";
			_lblWizardStep.Size = new Size(734, 15);
			_lblWizardStep.TabIndex = 110;
			_lblWizardStep.Text = "Schritt 1 von 3: Eingabe der Daten";
			_lblWizardStep.TextAlign = ContentAlignment.MiddleLeft;
			//
			// _lblFieldHilfe
			//
			_lblFieldHilfe.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblFieldHilfe.AutoEllipsis = true;
			_lblFieldHilfe.ForeColor = Color.Black;
			_lblFieldHilfe.Location = new Point(0, 34);
			_lblFieldHilfe.Margin = new Padding(0);
			_lblFieldHilfe.Name = "_lblFieldHilfe";
			_lblFieldHilfe.Size = new Size(734, 15);
			_lblFieldHilfe.TabIndex = 109;
			_lblFieldHilfe.Text = "Feldhilfe";
			_lblFieldHilfe.TextAlign = ContentAlignment.MiddleLeft;
			//
			// _lblFieldError
			//
			_lblFieldError.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblFieldError.AutoEllipsis = true;
			_lblFieldError.ForeColor = Color.FromArgb(192, 0, 0);
			_lblFieldError.Location = new Point(0, 50);
			_lblFieldError.Margin = new Padding(0);
			_lblFieldError.Name = "_lblFieldError";
			_lblFieldError.Size = new Size(734, 15);
			_lblFieldError.TabIndex = 102;
			_lblFieldError.Text = "Felderror";
			_lblFieldError.TextAlign = ContentAlignment.MiddleLeft;
			//
			// _lblFieldInfo
			//
			_lblFieldInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblFieldInfo.AutoEllipsis = true;
			_lblFieldInfo.ForeColor = Color.Blue;
			_lblFieldInfo.Location = new Point(0, 82);
			_lblFieldInfo.Margin = new Padding(0);
			_lblFieldInfo.Name = "_lblFieldInfo";
			_lblFieldInfo.Size = new Size(734, 15);
			_lblFieldInfo.TabIndex = 108;
			_lblFieldInfo.Text = "Feldinfo";
			_lblFieldInfo.TextAlign = ContentAlignment.MiddleLeft;
			//
			// _lblFieldWarning
			//
			_lblFieldWarning.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_lblFieldWarning.AutoEllipsis = true;
			_lblFieldWarning.ForeColor = Color.Orange;
			_lblFieldWarning.Location = new Point(0, 66);
			_lblFieldWarning.Margin = new Padding(0);
			_lblFieldWarning.Name = "_lblFieldWarning";
			_lblFieldWarning.Size = new Size(734, 15);
			_lblFieldWarning.TabIndex = 101;
			_lblFieldWarning.Text = "Feldwarning";
			_lblFieldWarning.TextAlign = ContentAlignment.MiddleLeft;
			//
			// _iconStepEllipsis
			//
			_iconStepEllipsis.BackgroundImageLayout = ImageLayout.None;
			_iconStepEllipsis.Cursor = Cursors.Hand;
			_iconStepEllipsis.Dock = DockStyle.Fill;
			_iconStepEllipsis.ErrorImage = null;
			_iconStepEllipsis.Image = Properties.Resources.moreText;
			_iconStepEllipsis.Location = new Point(734, 18);
			_iconStepEllipsis.Margin = new Padding(0);
			_iconStepEllipsis.Name = "_iconStepEllipsis";
			_iconStepEllipsis.Size = new Size(25, 16);
			_iconStepEllipsis.SizeMode = PictureBoxSizeMode.CenterImage;
			_iconStepEllipsis.TabIndex = 112;
			_iconStepEllipsis.TabStop = false;
			_iconStepEllipsis.Visible = false;
			//
			// _iconDescriptionEllipsis
			//
			_iconDescriptionEllipsis.BackgroundImageLayout = ImageLayout.None;
			_iconDescriptionEllipsis.Cursor = Cursors.Hand;
			_iconDescriptionEllipsis.Dock = DockStyle.Fill;
			_iconDescriptionEllipsis.ErrorImage = null;
			_iconDescriptionEllipsis.Image = Properties.Resources.moreText;
			_iconDescriptionEllipsis.Location = new Point(734, 0);
			_iconDescriptionEllipsis.Margin = new Padding(0);
			_iconDescriptionEllipsis.Name = "_iconDescriptionEllipsis";
			_iconDescriptionEllipsis.Size = new Size(25, 18);
			_iconDescriptionEllipsis.SizeMode = PictureBoxSizeMode.CenterImage;
			_iconDescriptionEllipsis.TabIndex = 112;
			_iconDescriptionEllipsis.TabStop = false;
			_iconDescriptionEllipsis.Visible = false;
			//
			// _iconHelpEllipsis
			//
			_iconHelpEllipsis.BackgroundImageLayout = ImageLayout.None;
			_iconHelpEllipsis.Cursor = Cursors.Hand;
			_iconHelpEllipsis.Dock = DockStyle.Fill;
			_iconHelpEllipsis.ErrorImage = null;
			_iconHelpEllipsis.Image = Properties.Resources.moreText;
			_iconHelpEllipsis.Location = new Point(734, 34);
			_iconHelpEllipsis.Margin = new Padding(0);
			_iconHelpEllipsis.Name = "_iconHelpEllipsis";
			_iconHelpEllipsis.Size = new Size(25, 16);
			_iconHelpEllipsis.SizeMode = PictureBoxSizeMode.CenterImage;
			_iconHelpEllipsis.TabIndex = 112;
			_iconHelpEllipsis.TabStop = false;
			_iconHelpEllipsis.Visible = false;
			//
			// _iconErrorEllipsis
			//
			_iconErrorEllipsis.BackgroundImageLayout = ImageLayout.None;
			_iconErrorEllipsis.Cursor = Cursors.Hand;
			_iconErrorEllipsis.Dock = DockStyle.Fill;
			_iconErrorEllipsis.ErrorImage = null;
			_iconErrorEllipsis.Image = Properties.Resources.moreText;
			_iconErrorEllipsis.Location = new Point(734, 50);
			_iconErrorEllipsis.Margin = new Padding(0);
			_iconErrorEllipsis.Name = "_iconErrorEllipsis";
			_iconErrorEllipsis.Size = new Size(25, 16);
			_iconErrorEllipsis.SizeMode = PictureBoxSizeMode.CenterImage;
			_iconErrorEllipsis.TabIndex = 112;
			_iconErrorEllipsis.TabStop = false;
			_iconErrorEllipsis.Visible = false;
			//
			// _iconWarningEllipsis
			//
			_iconWarningEllipsis.BackgroundImageLayout = ImageLayout.None;
			_iconWarningEllipsis.Cursor = Cursors.Hand;
			_iconWarningEllipsis.Dock = DockStyle.Fill;
			_iconWarningEllipsis.ErrorImage = null;
			_iconWarningEllipsis.Image = Properties.Resources.moreText;
			_iconWarningEllipsis.Location = new Point(734, 66);
			_iconWarningEllipsis.Margin = new Padding(0);
			_iconWarningEllipsis.Name = "_iconWarningEllipsis";
			_iconWarningEllipsis.Size = new Size(25, 16);
			_iconWarningEllipsis.SizeMode = PictureBoxSizeMode.CenterImage;
			_iconWarningEllipsis.TabIndex = 112;
			_iconWarningEllipsis.TabStop = false;
			_iconWarningEllipsis.Visible = false;
			//
			// _iconInfoEllipsis
			//
			_iconInfoEllipsis.BackgroundImageLayout = ImageLayout.None;
			_iconInfoEllipsis.Cursor = Cursors.Hand;
			_iconInfoEllipsis.Dock = DockStyle.Fill;
			_iconInfoEllipsis.ErrorImage = null;
			_iconInfoEllipsis.Image = Properties.Resources.moreText;
			_iconInfoEllipsis.Location = new Point(734, 82);
			_iconInfoEllipsis.Margin = new Padding(0);
			_iconInfoEllipsis.Name = "_iconInfoEllipsis";
			_iconInfoEllipsis.Size = new Size(25, 16);
			_iconInfoEllipsis.SizeMode = PictureBoxSizeMode.CenterImage;
			_iconInfoEllipsis.TabIndex = 112;
			_iconInfoEllipsis.TabStop = false;
			_iconInfoEllipsis.Visible = false;
			//
			// _lblCaption
			//
			_lblCaption.AutoEllipsis = true;
			_lblCaption.AutoSize = true;
			_lblCaption.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			_lblCaption.ImageAlign = ContentAlignment.MiddleLeft;
			_lblCaption.Location = new Point(4, 3);
			_lblCaption.Margin = new Padding(0);
			_lblCaption.Name = "_lblCaption";
			_lblCaption.Size = new Size(50, 24);
			_lblCaption.TabIndex = 0;
			_lblCaption.Text = "PKV";
			_lblCaption.TextAlign = ContentAlignment.MiddleLeft;
			//
			// _imgErrors
			//
			_imgErrors.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_imgErrors.BackgroundImageLayout = ImageLayout.None;
			_imgErrors.Image = (Image)resources.GetObject("_imgErrors.Image");
			_imgErrors.Location = new Point(610, 7);
			_imgErrors.Name = "_imgErrors";
			_imgErrors.Size = new Size(20, 20);
			_imgErrors.SizeMode = PictureBoxSizeMode.Zoom;
			_imgErrors.TabIndex = 5;
			_imgErrors.TabStop = false;
			_imgErrors.Visible = false;
			_imgErrors.Click += ImgErrorClick;
			//
			// InfoPanel
			//
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			BackgroundImageLayout = ImageLayout.Zoom;
			CausesValidation = false;
			ClientSize = new Size(770, 129);
			ControlBox = false;
			Controls.Add(panel1);
			DoubleBuffered = true;
			FormBorderStyle = FormBorderStyle.None;
			Name = "InfoPanel";
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			((ISupportInitialize)_imgNavigateBackward).EndInit();
			((ISupportInitialize)_imgNavigateForward).EndInit();
			((ISupportInitialize)_imgTipp).EndInit();
			((ISupportInitialize)_imgHelp).EndInit();
			((ISupportInitialize)_imgDiaglogIcon).EndInit();
			((ISupportInitialize)_imgInfo).EndInit();
			((ISupportInitialize)_imgError).EndInit();
			((ISupportInitialize)_btnExpandInfoPanel).EndInit();
			((ISupportInitialize)_imgWarning).EndInit();
			((ISupportInitialize)_btnCollapseInfoPanel).EndInit();
			tableLayoutPanel_Messages.ResumeLayout(false);
			((ISupportInitialize)_iconStepEllipsis).EndInit();
			((ISupportInitialize)_iconDescriptionEllipsis).EndInit();
			((ISupportInitialize)_iconHelpEllipsis).EndInit();
			((ISupportInitialize)_iconErrorEllipsis).EndInit();
			((ISupportInitialize)_iconWarningEllipsis).EndInit();
			((ISupportInitialize)_iconInfoEllipsis).EndInit();
			((ISupportInitialize)_imgErrors).EndInit();
			ResumeLayout(false);
		}
	}
}
