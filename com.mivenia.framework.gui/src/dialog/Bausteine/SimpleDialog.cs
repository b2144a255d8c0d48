/*
 * Tracks validation marks for each control of a WinForms dialog, colours the controls to match and
 * feeds the message panels. When the form loads, FindWatchedControls walks the control tree into
 * LstWatchedControls, and the enter, leave and hover handlers are attached. The Load handler then
 * installs MarkControl as the ErrorProvider's mark delegate. MarkControl records each control's
 * severity by control name in ControlMapAnnotationState, saves and restores back colours through
 * ColorMap, and raises the count-changed events when a count moves. The count, list and
 * focus-navigation members all read that state map. SetControlStates applies authorization votes
 * for visibility and enablement recursively over the controls.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog.interfaces;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    /// <summary>
    /// Form base for single dialogs: adds the annotation bookkeeping and the authorization handling
    /// on top of DialogBase.
    /// </summary>
    public class SimpleDialog : DialogBase, IAdviceDialog
    {
        /// <summary>
        /// One logger shared by all instances; the GetTracer scopes below wrap most members in
        /// trace output.
        /// </summary>
        static readonly ILog Logger = LogManager.GetLogger(typeof(SimpleDialog));

        /// <summary>
        /// Last counts reported through the count-changed events; MarkControl compares the live
        /// counts against these and raises an event only when a value differs, so they start at 0
        /// and the first error mark reports 1.
        /// </summary>
        protected int _countErrorControls;
        protected int _countWarningControls;
        protected int _countInfoControls;
        /// <summary>
        /// Stays false until OnLoad has run base.OnLoad; MarkControl returns at once while it is
        /// false, so marks raised during construction or Load handlers neither recolour nor record
        /// anything.
        /// </summary>
        protected bool DialogIsInitialized;

        private IContainer components;

        /// <summary>
        /// Back colour a control had when its name first entered ControlMapAnnotationState,
        /// restored when its severity returns to OK; keys are Control.Name, so controls sharing a
        /// name share one entry.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, System.Drawing.Color> ColorMap = new System.Collections.Generic.Dictionary<string, System.Drawing.Color>();
        /// <summary>
        /// Current severity per control name as last written by MarkControl, including OK entries;
        /// the count and list properties scan it, and it drives the panel texts in
        /// ControlEnteredHandler.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, Severity> ControlMapAnnotationState = new System.Collections.Generic.Dictionary<string, Severity>();
        /// <summary>
        /// Name-to-control lookups filled by MarkControl for the matching severity and emptied on
        /// OK; the list properties index them with names taken from ControlMapAnnotationState.
        /// </summary>
        protected System.Collections.Generic.Dictionary<string, Control> MapName2ErrorControl = new System.Collections.Generic.Dictionary<string, Control>();
        protected System.Collections.Generic.Dictionary<string, Control> MapName2WarningControl = new System.Collections.Generic.Dictionary<string, Control>();
        protected System.Collections.Generic.Dictionary<string, Control> MapName2InfoControl = new System.Collections.Generic.Dictionary<string, Control>();

        public SimpleDialog()
        {
            using (LogManager.GetTracer(Logger))
            {
                InitializeComponent();

                // KeyPreview lets the form see KeyDown before the focused child control, which the
                // Escape handling in SimpleDialogKeyDown depends on.
                KeyPreview = true;
                // The handler runs from inside base.OnLoad, after the watched controls have been
                // collected but before DialogIsInitialized is set.
                Load += SimpleDialogLoad;
            }
        }

        void SimpleDialogLoad(object sender, EventArgs e)
        {
            // Without an ErrorProvider, neither MarkControl nor the Escape handler is wired, so
            // the dialog never gets marks through the provider.
            if (ErrorProvider != null)
            {
                // Farbe Fehlerkontrollen:
                ErrorProvider.MarkControlDelegate = MarkControl;

                KeyDown += SimpleDialogKeyDown;
            }
        }

        /// <summary>
        /// Scales the client area, for which the form's layout was made. Mono scales the outer
        /// bounds, computed without a title bar while ControlBox is off and the text still empty;
        /// once the derived dialog's text is set, the title bar takes its height from the client
        /// area and the buttons anchored at the bottom are cut off.
        /// </summary>
        protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
        {
            // The client size is taken before base scaling and applied afterwards, so the scaled
            // client area replaces the outer bounds computed by the base; for example 267x273 with
            // factor 1.25 gives 333.75 and 341.25, rounded to 334x341.
            var client = ClientSize;
            base.ScaleControl(factor, specified);
            ClientSize = new System.Drawing.Size((int)Math.Round(client.Width * factor.Width), (int)Math.Round(client.Height * factor.Height));
        }

        private void SimpleDialogKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Escape runs the CancelDialog command when it is defined on this dialog or
                // somewhere in its hierarchy; in both cases GetCommand resolves it.
                if (HasCommand("CancelDialog") || HasCommandInHierarchy("CancelDialog"))
                {
                    GetCommand("CancelDialog").Execute();
                }
            }
        }

        /// <summary>
        /// Anzahl der Kontrollen im Fehlerzustand
        /// </summary>
        public int CountErrorControls
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    int count = 0;
                    // Counts by scanning every recorded entry; each call is a full pass, and
                    // MarkControl reads each count twice.
                    foreach (string c in ControlMapAnnotationState.Keys)
                    {
                        if (ControlMapAnnotationState[c] == Severity.Error)
                        {
                            count++;
                        }
                    }
                    return count;
                }
            }
        }

        /// <summary>
        /// Anzahl der Kontrollen im Warnungszustand
        /// </summary>
        public int CountWarningControls
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    int count = 0;

                    foreach (string c in ControlMapAnnotationState.Keys)
                    {
                        if (ControlMapAnnotationState[c] == Severity.Warning)
                        {
                            count++;
                        }
                    }
                    return count;
                }
            }
        }

        /// <summary>
        /// Anzahl der Kontrollen im Informationszustand
        /// </summary>
        public int CountInfoControls
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    int count = 0;

                    foreach (string c in ControlMapAnnotationState.Keys)
                    {
                        if (ControlMapAnnotationState[c] == Severity.Info)
                        {
                            count++;
                        }
                    }
                    return count;
                }
            }
        }

        /// <summary>
        /// Liste der Kontrollen im Fehlerzustand
        /// </summary>
        public System.Collections.Generic.List<Control> ErrorControls
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    var lsc = new System.Collections.Generic.List<Control>();

                    // The result follows the enumeration order of ControlMapAnnotationState, and
                    // FocusNextControl cycles through controls in that order.
                    foreach (string c in ControlMapAnnotationState.Keys)
                    {
                        if (ControlMapAnnotationState[c] == Severity.Error)
                        {
                            // Relies on MapName2ErrorControl holding every name recorded as Error,
                            // which MarkControl keeps by writing both maps in the same call.
                            lsc.Add(MapName2ErrorControl[c]);
                        }
                    }
                    return lsc;
                }
            }
        }

        /// <summary>
        /// Liste der Kontrollen im Warnungszustand
        /// </summary>
        public System.Collections.Generic.List<Control> WarningControls
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    var lsc = new System.Collections.Generic.List<Control>();

                    foreach (string c in ControlMapAnnotationState.Keys)
                    {
                        if (ControlMapAnnotationState[c] == Severity.Warning)
                        {
                            lsc.Add(MapName2WarningControl[c]);
                        }
                    }
                    return lsc;
                }
            }
        }

        /// <summary>
        /// Liste der Kontrollen im Informationszustand
        /// </summary>
        public System.Collections.Generic.List<Control> InfoControls
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    var lsc = new System.Collections.Generic.List<Control>();

                    foreach (string c in ControlMapAnnotationState.Keys)
                    {
                        if (ControlMapAnnotationState[c] == Severity.Info)
                        {
                            lsc.Add(MapName2InfoControl[c]);
                        }
                    }
                    return lsc;
                }
            }
        }

        /// <summary>
        /// Ergibt true, wenn in diesem Dialog eine Kontrolle mit Annotation existiert
        /// </summary>
        public bool HasAnnotations
        {
            // True when any of the three counts is above zero, costing three scans of the state
            // map.
            get { return CountErrorControls > 0 || CountWarningControls > 0 || CountInfoControls > 0; }
        }

        /// <summary>
        /// Ergibt den Vorgänger-Dialog oder null
        /// </summary>
        public override DialogBase ParentDialog
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Walks up from the direct Parent until it reaches a control whose own Parent
                    // is a DialogBase, then steps onto that dialog; the direct Parent itself is
                    // only tested as a possible child of a dialog. For this dialog in panel P
                    // inside dialog D, c becomes D and D.ParentDialog is returned.
                    Control c = Parent;
                    while (c != null)
                    {
                        if (c.Parent is DialogBase)
                        {
                            c = c.Parent;
                            break;
                        }
                        c = c.Parent;
                    }

                    // When the walk runs off the top, c is null here and null is returned.
                    if (c != null)
                    {
                        Logger.Debug("SimpleDialog::ParentDialog called: " + c.Name);
                        c = ((DialogBase)c).ParentDialog;
                    }
                    else
                    {
                        Logger.Debug("SimpleDialog::ParentDialog NULL ?!?!?");
                    }

                    return (DialogBase)c;
                }
            }
        }

        /// <summary>
        /// Findet alle Kontrollen im Dialog, die überwachten Werten zugeordnet sind
        /// </summary>
        /// <param name="coll"></param>
        /// <param name="lstControls"></param>
        void FindWatchedControls(Control.ControlCollection coll, ref System.Collections.Generic.List<Control> lstControls)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (Control c in coll)
                {
                    // Stays null for controls that are neither watched nor IWatchedControl, so
                    // only those two kinds get their caption refreshed below.
                    Interfaces.IControlInfo info = null;

                    // Watched plain controls carry their ControlInfo in Tag; one is created on
                    // first discovery, so later passes reuse the same object.
                    if (StateControl.IsWatchedControl(c))
                    {
                        info = c.Tag as ControlInfo;
                        if (info == null)
                        {
                            info = new ControlInfo(c, "");
                            c.Tag = info;
                        }

                        lstControls.Add(c);
                    }
                    else if (c is IWatchedControl)
                    {
                        var wc = c as IWatchedControl;
                        info = wc.ControlInfo;
                        // IWatchedControl supplies its own ControlInfo and also reports
                        // activation, which is routed to the same handler as Enter.
                        wc.Activating += ControlEnteredHandler;
                        lstControls.Add(c);
                    }

                    if (info != null && ErrorProvider != null)
                    {
                        // Caption is the label the ErrorProvider associates with the control,
                        // refreshed on every pass, including after a language change.
                        info.ControlCaption = ErrorProvider.GetControlLabel(c);
                    }

                    // Only TabControl, DataGridView, GroupBox, SplitContainer and TableLayoutPanel
                    // are inspected further; children of any other container are not collected.
                    // Each descent is skipped for controls listed by UnwatchedControls.
                    if (c is TabControl tControl && !UnwatchedControls().Contains(c))
                    {
                        LstTabControls.Add(c as TabControl);

                        foreach (TabPage p in tControl.TabPages)
                        {
                            if (!UnwatchedControls().Contains(p))
                            {
                                FindWatchedControls(p.Controls, ref lstControls);
                            }
                        }
                    }
                    if (c is DataGridView dvg && !UnwatchedControls().Contains(c))
                    {
                        lstControls.Add(dvg);
                        // Grid cells are not marked individually; this hook only shows column
                        // header help in the message panel.
                        dvg.CellMouseEnter += DataGridViewOnCellMouseEnter;
                    }
                    if (c is GroupBox && !UnwatchedControls().Contains(c))
                    {
                        FindWatchedControls(c.Controls, ref lstControls);
                    }
                    // Each splitter panel can be excluded on its own, apart from the container
                    // itself.
                    if (c is SplitContainer splitContainer && !UnwatchedControls().Contains(c))
                    {
                        SplitterPanel p1 = splitContainer.Panel1;
                        if (!UnwatchedControls().Contains(p1))
                        {
                            FindWatchedControls(p1.Controls, ref lstControls);
                        }
                        SplitterPanel p2 = splitContainer.Panel2;
                        if (!UnwatchedControls().Contains(p2))
                        {
                            FindWatchedControls(p2.Controls, ref lstControls);
                        }
                    }
                    if (c is TableLayoutPanel tableLayoutPanel && !UnwatchedControls().Contains(c))
                    {
                        FindWatchedControls(tableLayoutPanel.Controls, ref lstControls);
                    }
                }
            }
        }

        /// <summary>
        /// Derived dialogs override this to keep containers, tab pages, splitter panels and grids
        /// out of the search; a watched leaf control is still collected even if listed. It is
        /// called again for every check, so an override should return the same set each time.
        /// </summary>
        protected virtual System.Collections.Generic.IEnumerable<Control> UnwatchedControls()
        {
            return new Control[0];
        }

        /// <summary>
        /// Markieren einer Kontrolle
        /// </summary>
        /// <param name="c">Die Kontrolle</param>
        /// <param name="severity">Art des Markings</param>
        public void MarkControl(Control c, Severity severity)
        {
            using (LogManager.GetTracer(Logger))
            {
                // SOLL / IST der Controlfarben:
                if (!DialogIsInitialized || (!SimpleContext.InContextOf("LanguageChange") && ControlMapAnnotationState.TryGetValue(c.Name, out var prev) && prev == severity))
                {
                    return; // Kein Redraw erforderlich
                }

                // A mark is shown only when the dialog is dirty or has a Validation object;
                // otherwise any severity is treated as OK, which restores the colour and clears
                // the entry.
                var state = IsDirty || Validation != null ? severity : Severity.OK;

                Interfaces.IControlInfo info;
                
                // Info lookup prefers a ControlInfo in Tag, then an IWatchedControl's own info,
                // and otherwise creates one and stores it in Tag so later lookups find it.
                if (c.Tag is ControlInfo)
                {
                    info = c.Tag as ControlInfo;
                }
                else
                {
                    var wc = c as IWatchedControl;
                    if (wc != null)
                    {
                        info = wc.ControlInfo;
                    }
                    else
                    {
                        info = new ControlInfo(c);
                        c.Tag = info;
                    }
                }

                // Uses the ErrorProvider without a check, which holds when MarkControl is reached
                // through the delegate installed in SimpleDialogLoad.
                info.ControlCaption = ErrorProvider.GetControlLabel(c);

                // The colour is saved only while the name is still absent from the state map, that
                // is on the first mark; later marks therefore never save a highlight colour as the
                // original.
                if (!ControlMapAnnotationState.ContainsKey(c.Name))
                {
                    ColorMap[c.Name] = c.BackColor;
                }

                info.Severity = state;

                switch (state)
                {
                    case Severity.Error:
                        // Each annotated severity stores the control in its own lookup, sets a
                        // fixed back colour and shows caption plus severity text in the matching
                        // panel; an earlier entry for another severity is not removed here.
                        MapName2ErrorControl[c.Name] = c;
                        c.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
                        MessageService.InfoPanelError(info.ControlCaption + info.ErrorText);
                        break;

                    case Severity.Warning:
                        MapName2WarningControl[c.Name] = c;
                        c.BackColor = System.Drawing.Color.FromArgb(240, 255, 30);
                        MessageService.InfoPanelWarning(info.ControlCaption + info.WarningText);
                        break;

                    case Severity.Info:
                        MapName2InfoControl[c.Name] = c;
                        c.BackColor = System.Drawing.Color.FromArgb(17, 166, 255);
                        MessageService.InfoPanelInfo(info.ControlCaption + info.InfoText);
                        break;

                    default:
                        // OK, and any other value, removes the control from all three lookups and
                        // restores its saved colour, clearing the three annotation panels.
                        if (MapName2ErrorControl.ContainsKey(c.Name))
                        {
                            MapName2ErrorControl.Remove(c.Name);
                        }

                        if (MapName2WarningControl.ContainsKey(c.Name))
                        {
                            MapName2WarningControl.Remove(c.Name);
                        }

                        if (MapName2InfoControl.ContainsKey(c.Name))
                        {
                            MapName2InfoControl.Remove(c.Name);
                        }

                        if (ColorMap.ContainsKey(c.Name))
                        {
                            c.BackColor = ColorMap[c.Name];
                            MessageService.InfoPanelError("");
                            MessageService.InfoPanelWarning("");
                            MessageService.InfoPanelInfo("");
                        }
                        break;
                }

                // Written only after the switch, so the first-mark test above still sees the
                // previous state.
                ControlMapAnnotationState[c.Name] = state;

                // Help text and tip are rewritten on every effective mark, whatever the severity.
                MessageService.InfoPanelMessage(info.ControlCaption + info.HelpText);
                MessageService.InfoPanelTipp(info.ApplicationTipp);

                // Each count is compared with its cached value and reported only on change; for
                // example, one error control returning to OK drops CountErrorControls from 1 to 0
                // and raises CountErrorsChanged with 0.
                if (_countErrorControls != CountErrorControls)
                {
                    _countErrorControls = CountErrorControls;
                    OnCountErrorsChanged(this, _countErrorControls);
                }

                if (_countWarningControls != CountWarningControls)
                {
                    _countWarningControls = CountWarningControls;
                    OnCountWarningsChanged(this, _countWarningControls);
                }
                if (_countInfoControls != CountInfoControls)
                {
                    _countInfoControls = CountInfoControls;
                    OnCountInfosChanged(this, _countInfoControls);
                }
            }
        }

        /// <summary>
        /// ´Stellt die Kontrolle in den Vordergrund
        /// </summary>
        /// <param name="c">Die Kontrolle</param>
        protected override void ShowControl(Control c)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Every TabPage among the ancestors is selected in its TabControl, so nested tabs
                // are all brought forward before focusing; the walk stops below a Form or at the
                // top of the chain.
                Control p = c.Parent;
                while (p != null)
                {
                    if (p is TabPage tabPage)   // falls die kontrolle in einer TabPage liegt, muss die Page wieder in den VG gebracht werden
                    {
                        TabControl tControl = (TabControl)p.Parent;
                        if (tControl != null)
                        {
                            tControl.SelectedTab = tabPage;
                        }
                    }
                    if (p.Parent == null || p.Parent is Form)
                    {
                        break;
                    }

                    p = p.Parent;
                }

                c.Focus();
            }
        }

        /// <summary>
        /// Nachdem die Ressourcen geladen wurden, muß noch die Markierung aller Kontrollen organisiert werden
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Alle Kontrollen markieren, in Datenmodell verankerte Kontrollen werden wieder angezeigt.
                FindWatchedControls(Controls, ref LstWatchedControls);

                // Applied to the whole control tree, not only to the watched controls.
                ControlCustomization.Customize(this.Controls);

                foreach (Control control in LstWatchedControls)
                {
                    // Keyboard focus and mouse hover both update the panels, and leaving by either
                    // way restores the colour.
                    control.Enter += ControlEnteredHandler;
                    control.Leave += ControlMouseLeaveHandler;

                    control.MouseHover += ControlEnteredHandler;
                    control.MouseLeave += ControlMouseLeaveHandler;
                }

                base.OnLoad(e);
                // Set last, so markings during the Load event are ignored; marks only take effect
                // afterwards.
                DialogIsInitialized = true;
            } 
        }


        /// <summary>
        /// Ereignis für das Verlassen eines Steuerelementes mit der Maus
        /// </summary>
        /// <param name="sender">Der Auslöser des Ereignisses</param>
        /// <param name="e">Die Ereignisparameter</param>        
        void ControlMouseLeaveHandler(object sender, EventArgs e)
        {
            var control = sender as Control;
            if (control == null)
            {
                return;
            }

            // Hovering a label acts on the control the ErrorProvider pairs with it; a label with
            // no pairing is ignored.
            if (control is Label lbl && ErrorProvider != null) // Labels beachten
            {
                Control c = ErrorProvider.GetControl2Label(lbl);
                if (c != null)
                {
                    control = c;
                }
                else
                {
                    return;
                }
            }

            // Grids have no single colour to restore; header help is handled separately.
            if (control is DataGridView)
            {
                return;
            }

            Interfaces.IControlInfo info = null;

            if (control.Tag is ControlInfo)
            {
                info = control.Tag as ControlInfo;
            }
            else
            {
                var wc = control as IWatchedControl;
                if (wc != null)
                {
                    info = wc.ControlInfo;
                }
            }

            // Only unannotated controls get their colour back, so error, warning and info colours
            // survive leaving the control; this undoes the GhostWhite highlight from
            // ControlEnteredHandler.
            if (info != null && info.Severity == Severity.OK)
            {
                control.BackColor = info.BackColor;
            }
        }

        /// <summary>
        /// Last control whose help was shown; for an ITooltipControl it holds that control's
        /// TooltipControl, and for a grid header it holds the grid.
        /// </summary>
        public Control EnteredControlInfoControl { get; private set; }

        /// <summary>
        /// Die Infoanzeige ändern, Kontrollfarbe wechseln
        /// </summary>
        protected void ControlEnteredHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var control = sender as Control;
                if (control == null)
                {
                    return;
                }

                // Unlike the leave handler, a label with no paired control is processed as itself.
                if (control is Label lbl && ErrorProvider != null) // Labels beachten
                {
                    Control c = ErrorProvider.GetControl2Label(lbl);
                    if (c != null)
                    {
                        control = c;
                    }
                }

                if (control is DataGridView)
                {
                    return;
                }

                Interfaces.IControlInfo info = null;

                {
                    // Here an IWatchedControl's own info comes before any Tag, the reverse of the
                    // order in MarkControl and ControlMouseLeaveHandler.
                    var wc = control as IWatchedControl;
                    if (wc != null)
                    {
                        info = wc.ControlInfo;
                    }
                    else if (control.Tag is Interfaces.IControlInfo)
                    {
                        info = (ControlInfo)control.Tag;
                    }
                }

                if (info != null)
                {
                    EnteredControlInfoControl = control is ITooltipControl tc ? tc.TooltipControl : control;

                    MessageService.InfoPanelTipp(info.ApplicationTipp);

                    // Highlight only unannotated controls that have help text; annotated controls
                    // keep their severity colour.
                    if (info.Severity == Severity.OK)
                    {
                        if (!string.IsNullOrEmpty(info.HelpText))
                        {
                            control.BackColor = System.Drawing.Color.GhostWhite;
                        }
                    }

                    // Each annotation panel shows text only when the recorded state matches its
                    // severity; the others are cleared, so moving between controls never leaves
                    // stale text.
                    if (ControlMapAnnotationState.ContainsKey(control.Name) && ControlMapAnnotationState[control.Name] == Severity.Error)
                    {
                        MessageService.InfoPanelError(info.ControlCaption + info.ErrorText);
                    }
                    else
                    {
                        MessageService.InfoPanelError("");
                    }

                    if (ControlMapAnnotationState.ContainsKey(control.Name) && ControlMapAnnotationState[control.Name] == Severity.Warning)
                    {
                        MessageService.InfoPanelWarning(info.ControlCaption + info.WarningText);
                    }
                    else
                    {
                        MessageService.InfoPanelWarning("");
                    }

                    if (ControlMapAnnotationState.ContainsKey(control.Name) && ControlMapAnnotationState[control.Name] == Severity.Info)
                    {
                        MessageService.InfoPanelInfo(info.ControlCaption + info.InfoText);
                    }
                    else
                    {
                        MessageService.InfoPanelInfo("");
                    }

                    MessageService.InfoPanelMessage(info.ControlCaption + info.HelpText);
                }
                else
                {
                    // With no info every panel but the tip is cleared.
                    MessageService.InfoPanelError("");
                    MessageService.InfoPanelInfo("");
                    MessageService.InfoPanelWarning("");
                    MessageService.InfoPanelMessage("");
                }
            }
        }


        private void DataGridViewOnCellMouseEnter(object sender, DataGridViewCellEventArgs dataGridViewCellEventArgs)
        {
            var dataGridView = sender as DataGridView;
            if (dataGridView == null)
            {
                return;
            }

            int cell = dataGridViewCellEventArgs.ColumnIndex;
            // Column index -1 (row header) and out-of-range indexes are ignored before the column
            // is read.
            if (cell < 0 || cell >= dataGridView.ColumnCount)
            {
                return;
            }

            DataGridViewColumn dataGridViewColumn = dataGridView.Columns[cell];
            // RowIndex -1 is the column header row; help appears only when that column's Tag holds
            // a ControlInfo.
            if (dataGridViewCellEventArgs.RowIndex == -1 && dataGridViewColumn.Tag is ControlInfo)
            {
                // Kopfzeile
                ControlInfo info = (ControlInfo)dataGridViewColumn.Tag;
                EnteredControlInfoControl = dataGridView;
                MessageService.InfoPanelMessage(info.HelpText);
                return;
            }

            // Keine Kopfzeile, evtl. Statusanzeige im Footer sichtbar
            MessageService.InfoPanelMessage("");
        }

        /// <summary>
        /// Ergibt den Parent als Form
        /// </summary>
        protected Form MyParent
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Walks the ancestors of the direct Parent, not Parent itself, and returns the
                    // first Form found; if the chain ends first, c becomes null and null is
                    // returned.
                    Control c = Parent;
                    while (c != null)
                    {
                        if (c.Parent == null || c.Parent is Form)
                        {
                            c = c.Parent;
                            break;
                        }
                        c = c.Parent;
                    }

                    return (Form)c;
                }
            }
        }

        protected override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The list is rebuilt before the base reaction runs, so captions are read again
                // from the relabelled controls.
                LstWatchedControls.Clear();
                FindWatchedControls(Controls, ref LstWatchedControls);
                base.LanguageChangedEventReaction();
            }
        }

        /// <summary>
        /// Moves focus to the entry after ActiveControl, wrapping around; with [A, B, C], active B
        /// gives C, active C gives A, and an active control outside the list gives A. The list must
        /// not be empty, since lst[0] is read.
        /// </summary>
        private void FocusNextControl(System.Collections.Generic.IList<Control> lst)
        {
            using (LogManager.GetTracer(Logger))
            {
                bool bActiv = false;

                if (lst.Contains(ActiveControl))
                {
                    foreach (Control c in lst)
                    {
                        if (bActiv)
                        {
                            ShowControl(c);
                            return;
                        }

                        if (ActiveControl == c)
                        {
                            bActiv = true;
                        }
                    }
                    // Reached only when the active control is the last entry, so navigation wraps
                    // to the first.
                    ShowControl(lst[0]);
                }
                else
                {
                    ShowControl(lst[0]);
                }
            }
        }

        /// <summary>
        /// Verlagert den Fokus in den aktuellen Dialog zum ersten Fehlercontrol, bzw. von der aktuellen Kontrolle weg im Tabulatorstoppfenster zum nächsten Fehlercontrol. Ergibt false wenn kein Fehleintrag gefunden wird
        /// </summary>
        /// <returns>True wenn ein Fehlerfeld im Dialog gefunden wurde, ansonsten false</returns>
        public override bool FocusNextErrorControl()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The count check keeps FocusNextControl from being called with an empty list.
                if (CountErrorControls > 0)
                {
                    FocusNextControl(ErrorControls);
                    return true;
                }

                return false;
            }
        }



        /// <summary>
        /// Wie FocusNextErrorControl, nur für Warnungen
        /// </summary>
        /// <returns>True wenn ein Warnungsfeld im Dialog gefunden wird, ansonsten false</returns>
        public override bool FocusNextWarningControl()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (CountWarningControls > 0)
                {
                    FocusNextControl(WarningControls);
                    return true;
                }

                return false;
            }
        }


        /// <summary>
        /// Wie FocusNextErrorControl, nur für Infos
        /// </summary>
        /// <returns>True wenn ein Infofeld im Dialog gefunden wird, ansonsten false</returns>
        public override bool FocusNextInfoControl()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (CountInfoControls > 0)
                {
                    FocusNextControl(InfoControls);
                    return true;
                }

                return false;
            }
        }

        // Name this dialog for lookup in the permission list
        public override string AuthorizedName
        {
            get
            {
                // The permission name comes from the dialog manager's entry for the concrete
                // runtime type, so each derived dialog is looked up under its own name.
                return gui.service.DialogManagerBase.Instanz.GetDialogName(GetType());
            }
        }

        public override void SetControlStates()
        {
            using (LogManager.GetTracer(Logger))
            {
                string dialogName = AuthorizedName;
                // Without a registered dialog name no votes are cast, so the controls keep their
                // current visibility and enablement.
                if (string.IsNullOrEmpty(dialogName))
                {
                    return;
                }

                var authorization = common.Application.Instanz.GetRootService<authorization.@interface.IDallaNorAuthorizationService>();
                if (authorization == null)
                {
                    Logger.Error("Failed to get instance of authorization");
                    return;
                }

                foreach (Control c in Controls)
                {
                    // Top-level controls take this dialog's state name as their parent name;
                    // deeper controls take their own container's.
                    SetControlState(authorization, ControlState.NameOf(this), c, dialogName);
                }
            }
        }

        private static void SetControlState(
            authorization.@interface.IDallaNorAuthorizationService authorization,
            string                             parentName,
            Control                            control,
            string                             dialogName)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Children are handled before their container, each with this control's state name
                // as parent; unnamed containers cast no vote of their own, but their children
                // still do.
                foreach (Control subControl in SubControls(control))
                {
                    SetControlState(authorization, ControlState.NameOf(control), subControl, dialogName);
                }

                if (!string.IsNullOrEmpty(control.Name))
                {
                    // Permissions are keyed as dialog name, dot, control name; for dialog Edit and
                    // control btnSave the key is Edit.btnSave.
                    string controlNameSpace = dialogName + "." + control.Name;

                    bool display = authorization.IsControlVisible(controlNameSpace);
                    // Tab pages vote through the tab visibility state under the parent name, other
                    // controls through the general visibility vote; all votes carry the
                    // Authorization tag.
                    if (control is TabPage tabPage)
                    {
                        TabControlState.TabVisibility.VoteTab("Authorization", parentName, tabPage, display);
                    }
                    else
                    {
                        ControlState.Visibility.Vote("Authorization", control, display);
                    }

                    // Hidden controls are also voted disabled, because enablement requires
                    // visibility as well as the enable permission.
                    bool enabled = display && authorization.IsControlEnabled(controlNameSpace);
                    ControlState.Enablement.Vote("Authorization", control, enabled);
                }
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> SubControls(Control parentControl)
        {
            if (parentControl is TabControl tabControl)
            {
                // A TabControl's pages come from TabVisibility.AllPagesOf rather than its Controls
                // collection.
                return TabControlState.TabVisibility.AllPagesOf(tabControl);
            }
            else
            {
                return parentControl.Controls.Cast<Control>();
            }
        }


        

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 6x13 font dimensions are the base for automatic scaling; a font measuring 7.5x16.25
        /// gives the factor 1.25 passed to ScaleControl. ControlBox off is the case the
        /// ScaleControl override accounts for.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SimpleDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(267, 273);
            this.ControlBox = false;
            this.Name = "SimpleDialog";
            this.ResumeLayout(false);

        }
    }
}
