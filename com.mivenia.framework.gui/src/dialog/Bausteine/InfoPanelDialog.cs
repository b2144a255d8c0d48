/*
 * Form that stacks an InfoPanel above an embedded child dialog, hosting both as borderless
 * non-top-level forms in its two panels. Dirty state, undo and redo, cancel, reload, focus and
 * control states are passed to the embedded dialog. Save, validate, help, navigation and error
 * focus go through a DialogTools that holds that child. Error, warning and info counts raised by
 * the child are reported to the status service and shown on the info panel, as are the per-field
 * messages set here. The minimized state of the info panel is static and shared by every instance:
 * new dialogs adopt it on Load, and MinimizeInfoPanel asks the dialog manager to apply a change to
 * all dialogs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using com.mivenia.framework.authorization;
using com.mivenia.framework.common;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.message;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.dialog.Bausteine
{
    public partial class InfoPanelDialog : DialogBase, ICancel, IDirty, ISave, IInfoPanelDialog
    {
        /// <summary>
        /// Raised with the child's undo and redo availability whenever the embedded dialog reports
        /// a dirty change.
        /// </summary>
        public event DirtyChangedEvent DirtyChanged;

        private void onDirtyChanged(bool canUndo, bool canRedo) {
            if (DirtyChanged != null) {
                DirtyChanged(canUndo, canRedo);
            }
        }

        public event InfoPanelSizeChangeEvent InfoPanelSizeChange;

        /// <summary>
        /// Raised when the info panel reports that it was collapsed or expanded.
        /// </summary>
        public void OnInfoPanelSizeChanged(bool isMinimized)
        {
            if (InfoPanelSizeChange != null)
            {
                InfoPanelSizeChange(isMinimized);
            }
        }
        
        /// <summary>
        /// The child receives both notifications, shown first and then after-shown, in that order.
        /// </summary>
        public override void OnDialogShown() {
            EmbeddedDialog.OnDialogShown();
            EmbeddedDialog.OnAfterDialogShown();
        }

        public override void OnDialogHiddenOrClosed() {
            EmbeddedDialog.OnDialogHiddenOrClosed();
        }
        
        /// <summary>
        /// Runs after the base handling. When closing goes on and a child is hosted, the child is
        /// closed first and its CancelledClosing is copied, and a child still dirty afterwards
        /// cancels closing this form too.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            base.OnClosing(e);

            if (!e.Cancel && _panelDialog.Controls.Count > 0) {
                // The first control of the dialog panel is the embedded dialog, which the Dialog
                // setter parented there.
                DialogBase dlgchild = (DialogBase)_panelDialog.Controls[0];
                dlgchild.Close();
                CancelledClosing = dlgchild.CancelledClosing;
                if (dlgchild is IDirty && ((IDirty)dlgchild).IsDirty) {
                    e.Cancel = true;
                }
            }
        }

        private void onEmbeddedDirtyChanged(bool canUndo, bool canRedo) {
            onDirtyChanged(canUndo, canRedo);
        }
        
        /// <summary>
        /// Save, validate, help, navigation and error-focus calls go through these tools, which
        /// receive the embedded dialog in each constructor.
        /// </summary>
        private readonly com.mivenia.framework.gui.dialog.bausteine.DialogTools _tools = new com.mivenia.framework.gui.dialog.bausteine.DialogTools();

        /// <summary>
        /// Initializes a new instance of the <see cref="InfoPanelDialog"/> class.
        /// </summary>
        /// <param name="dlgChild">The DLG child.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        /// <param name="icon">The icon.</param>
        public InfoPanelDialog(DialogBase dlgChild, string caption, string description, Image icon) {
            // The designer panels must exist before the Dialog setter runs, because it copies
            // their dock, anchor and size.
            InitializeComponent();
            // Load applies the shared minimized state to this form.
            Load += InfoPanelDialogLoad;
            Dialog = dlgChild;
            Text = caption;

            // The tools must hold the child before SetInfoPanel, whose help icon visibility comes
            // from _tools.RequestHelp(true).
            _tools.Add(dlgChild);

            AddChild(dlgChild);
            SetInfoPanel(caption, description, icon);
        }

        /// <summary>
        /// Passes through to the base; because it is sealed, the Text assignment in the
        /// constructors cannot reach a derived override.
        /// </summary>
        public sealed override string Text {
            get { return base.Text; }
            set { base.Text = value; }
        }

        private void InfoPanelDialogLoad(object sender, EventArgs e) {
            PrepareMinimizeStatus();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="InfoPanelDialog"/> class.
        /// </summary>
        /// <param name="dlgChild">The DLG child.</param>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        public
            InfoPanelDialog(DialogBase dlgChild, string caption, string description) {
            // Same steps as the constructor with an icon, except that the info panel is built
            // without one.
            InitializeComponent();
            Load += InfoPanelDialogLoad;
            Dialog = dlgChild;
            Text = caption;
            _tools.Add(dlgChild);
            AddChild(dlgChild);
            SetInfoPanel(caption, description, null);
        }

        /// <summary>
        /// Sets the info panel.
        /// </summary>
        /// <param name="caption">The caption.</param>
        /// <param name="description">The description.</param>
        /// <param name="icon">The icon.</param>
        private void SetInfoPanel(string caption, string description, Image icon)
        {
            // The panel is built as a borderless child form inside _panelInfo, taking that panel's
            // dock, anchor and size. Its size, help, navigation, drag and tip requests are routed
            // back to this dialog.
            _infoPanel = icon != null ? new InfoPanel(this, caption, description, icon) : new InfoPanel(this, caption, description);
            ((InfoPanel) _infoPanel).InfoPanelSizeChanged += InfoPanelDialogInfoPanelSizeChanged;
            ((InfoPanel)_infoPanel).InfoPanelHelpRequested += InfoPanelDialogInfoPanelHelpRequested;
            ((InfoPanel)_infoPanel).InfoPanelNavigationRequested += InfoPanelDialogInfoPanelNavigationRequested;

            ((InfoPanel)_infoPanel).HelpIconVisible = _tools.RequestHelp(true);
            ((InfoPanel) _infoPanel).InfoPanelDragEnter = InfoPanelDragEnter;
            ((InfoPanel) _infoPanel).InfoPanelDragDrop = InfoPanelDragDrop;
            ((InfoPanel) _infoPanel).InfoPanelTippRequested +=InfoPanelDialogInfoPanelTippRequested;

            // Activating this form activates the embedded dialog.
            Activated += InfoPanelDialogActivated;

            AddChild(_infoPanel);
            _infoPanel.AutoScroll = true;
            _infoPanel.Dock = _panelInfo.Dock;
            _infoPanel.Anchor = _panelInfo.Anchor;
            _infoPanel.AutoScaleMode = AutoScaleMode.Inherit;
            _infoPanel.FormBorderStyle = FormBorderStyle.None;
            _infoPanel.Size = _panelInfo.Size;
            // TopLevel must be false before Parent is set, since WinForms rejects adding a
            // top-level form to a control.
            _infoPanel.TopLevel = false;
            _infoPanel.Parent = _panelInfo;
            _infoPanel.BringToFront();
            _infoPanel.Show();
        }
        
        /// <summary>
        /// Runs the current dialog's "Tipps" command with the tip number as context; when that
        /// command is missing, nothing happens.
        /// </summary>
        private static void InfoPanelDialogInfoPanelTippRequested(int tipp)
        {
            Command cmd = DialogManagerBase.Instanz.CommandManager.GetCommandOfCurrentDialog("Tipps");
            if (cmd!=null)
            {
                cmd.SetContext(tipp);
                cmd.Execute();
            }

        }

        /// <summary>
        /// Infoes the panel_ drag enter.
        /// </summary>
        /// <param name="dragEventArgs">The drag event args.</param>
        /// <returns></returns>
        private DragDropEffects InfoPanelDragEnter(DragEventArgs dragEventArgs)
        {
            // Drag-over on the info panel is decided by the embedded dialog; with no dialog, no
            // drop is allowed.
            return Dialog==null ? DragDropEffects.None : Dialog.DoInfoPanelDragEnter(dragEventArgs);
        }

        /// <summary>
        /// Infoes the panel_ drag drop.
        /// </summary>
        /// <param name="dragEventArgs">The drag event args.</param>
        private void InfoPanelDragDrop(DragEventArgs dragEventArgs)
        {
            if (Dialog!=null) Dialog.DoInfoPanelDragDrop(dragEventArgs);
        }
        private void InfoPanelDialogInfoPanelHelpRequested()
        {
            _tools.RequestHelp();
        }

        private void InfoPanelDialogInfoPanelNavigationRequested(bool backward)
        {
            _tools.Navigate(backward);
        }

        private void InfoPanelDialogInfoPanelSizeChanged(bool isMinimized)
        {
            OnInfoPanelSizeChanged(isMinimized);
        }

        private void InfoPanelDialogActivated(object sender, EventArgs e)
        {
            EmbeddedDialog.Activate();
        }

        private DialogBase _infoPanel;
        /// <summary>
        /// Pixels taken from the info panel and given to the dialog panel while minimized.
        /// </summary>
        private const int MinimizePixelShift = 90;

        /// <summary>
        /// The getter returns EmbeddedDialog. The setter makes the child take this form's back
        /// color and the dialog panel's layout, turns it into a non-top-level child of that panel,
        /// and shows and registers it. It then sets this form as the child's ComplexParent and
        /// subscribes to its dirty and message-count events.
        /// </summary>
        private DialogBase Dialog {
            get {
                return EmbeddedDialog;
            }
            set {

                _embeddedDialog = value;
                _embeddedDialog.BackColor = BackColor;
                _embeddedDialog.Dock = _panelDialog.Dock;
                _embeddedDialog.Anchor = _panelDialog.Anchor;
                _embeddedDialog.AutoScaleMode = AutoScaleMode.Inherit;
                _embeddedDialog.FormBorderStyle = FormBorderStyle.None;
                _embeddedDialog.Size = _panelDialog.Size;
                // Mono moves a form with a centred start position to the screen's centre even inside a panel
                _embeddedDialog.StartPosition = FormStartPosition.Manual;
                _embeddedDialog.TopLevel = false;
                _embeddedDialog.Parent = _panelDialog;

                _embeddedDialog.BringToFront();
                _embeddedDialog.Show();
                AddChild(EmbeddedDialog);
                _embeddedDialog.ComplexParent = this;

                // Only IDirty children report dirty changes; other children never raise
                // DirtyChanged through this form.
                IDirty embedded = EmbeddedDialog as IDirty;
                if (embedded != null) {
                    embedded.DirtyChanged += onEmbeddedDirtyChanged;
                }

                _embeddedDialog.CountErrorsChanged += ChildFormCountErrorsChanged;
                _embeddedDialog.CountWarningsChanged += ChildFormCountWarningsChanged;
                _embeddedDialog.CountInfosChanged += ChildFormCountInfosChanged;
            }
        }

        /// <summary>
        /// Each count handler reports the child's count for its severity to the status service, and
        /// also mirrors it on the info panel when that panel is an InfoPanel.
        /// </summary>
        private void ChildFormCountInfosChanged(DialogBase d, int nInfos) {
            GetService<IApplicationStatusFacilityService>().NoticeAdviceStatus(EmbeddedDialog, Severity.Info, nInfos);

            InfoPanel myInfo = _infoPanel as InfoPanel;
            if (myInfo != null) {
                myInfo.CountInfoControls = nInfos;
            }
        }

        private void ChildFormCountWarningsChanged(DialogBase d, int nWarnings) {
            GetService<IApplicationStatusFacilityService>().NoticeAdviceStatus(EmbeddedDialog, Severity.Warning, nWarnings);

            InfoPanel myInfo = _infoPanel as InfoPanel;
            if (myInfo != null) {
                myInfo.CountWarningControls = nWarnings;
            }
        }

        private void ChildFormCountErrorsChanged(DialogBase d, int nErrors) {
            GetService<IApplicationStatusFacilityService>().NoticeAdviceStatus(EmbeddedDialog, Severity.Error, nErrors);

            InfoPanel myInfo = _infoPanel as InfoPanel;
            if (myInfo != null)
            {
                myInfo.CountErrorControls = nErrors;
            }
        }

        /// <summary>
        /// The field setters below reach the InfoPanel as the first control of _panelInfo, where
        /// SetInfoPanel parented it.
        /// </summary>
        public int FeldTipp {
            set { ((InfoPanel)_panelInfo.Controls[0]).ApplicationTipp = value; }
        }

        public bool BackwardNavigationIconVisible
        {
            set { ((InfoPanel) _panelInfo.Controls[0]).BackwardNavigationIconVisible = value; }
        }
        public bool ForwardNavigationIconVisible
        {
            set { ((InfoPanel) _panelInfo.Controls[0]).ForwardNavigationIconVisible = value; }
        }

        public string FeldHilfe {
            set
            {
                ((InfoPanel)_panelInfo.Controls[0]).ControlHelpMessage = value;
                // While the panel is minimized, the text is also applied as a tip to the control
                // the embedded dialog reports as entered; the cast requires a SimpleDialog child.
                if (IsInfoPanelMinimized) {
                    Control enterControl = ((SimpleDialog) Dialog).EnteredControlInfoControl;
                    if (enterControl != null) {
                        ApplyHelptip(enterControl, value);
                    }
                }
            }
        }

        public string FeldError
        {
            set {
                ((InfoPanel)_panelInfo.Controls[0]).ControlErrorMessage = value;

                // As for help, while the panel is minimized the error text also becomes a tip on
                // the entered control.
                if (IsInfoPanelMinimized) {
                    Control enterControl = ((SimpleDialog) Dialog).EnteredControlInfoControl;
                    if (enterControl != null) {
                        ApplyErrortip(enterControl, value);
                    }
                }
            }
        }

        public string FeldWarnung {
            set { 
                ((InfoPanel)_panelInfo.Controls[0]).ControlWarningMessage = value;

                // Warnings follow the same rule through ApplyWarningtip.
                if (IsInfoPanelMinimized) {
                    Control enterControl = ((SimpleDialog) Dialog).EnteredControlInfoControl;
                    if (enterControl != null) {
                        ApplyWarningtip(enterControl, value);
                    }
                }
            }
        }

        public string FeldInfo {
            set
            {
                ((InfoPanel)_panelInfo.Controls[0]).ControlInfoMessage = value;

                if (IsInfoPanelMinimized) {
                    Control enterControl = ((SimpleDialog) Dialog).EnteredControlInfoControl;
                    if (enterControl != null) {
                        ApplyInfotip(enterControl, value);
                    }
                }
            }
        }

        /// <summary>
        /// Wizard step text goes only to the panel, with no tip while minimized.
        /// </summary>
        public string WizardStepDescription {
            set { ((InfoPanel)_panelInfo.Controls[0]).WizardStepDescription = value; }
        }

        /// <summary>
        /// Undo and redo reach the child only if it implements IDirty; otherwise nothing happens.
        /// </summary>
        public void UndoStep()
        {
            IDirty embedded = EmbeddedDialog as IDirty;
            if (embedded != null)
            {
                embedded.UndoStep();
            }
        }

        public void RedoStep()
        {
            IDirty embedded = EmbeddedDialog as IDirty;
            if (embedded != null)
            {
                embedded.RedoStep();
            }
        }

        /// <summary>
        /// False when the child does not implement IDirty.
        /// </summary>
        public override bool IsDirty {
            get { 
                IDirty embedded = Dialog as IDirty;
                return embedded != null && embedded.IsDirty;
            }
        }

        private DialogBase _embeddedDialog;

        public override DialogBase EmbeddedDialog {
            get { return _embeddedDialog;}
        }

        public void ReloadDialog() {
            // Reloading requires an ICancel child, which the assertion checks before the cast.
            Assert.AssertTrue(Dialog is ICancel, "Dialog is ICancel");
            ((ICancel)Dialog).ReloadDialog();
        }

        /// <summary>
        /// Cancels the dialog.
        /// </summary>
        /// <param name="silent">if set to <c>true</c> [silent].</param>
        /// <param name="saved">if set to <c>true</c> [saved].</param>
        /// <returns></returns>
        public bool CancelDialog(bool silent, out bool saved) {
            // Returns false only when the user picks Cancel. saved is true only after a successful
            // save here, or when the child's own cancel reports it. A dialog that is not dirty
            // returns true with saved false.
            bool result = true; // weiter
            saved = false;  // per default nicht gespeichert

            if (IsDirty) {
                MessageResult dlgres = MessageResult.No;
                // In silent mode the answer stays No, so changes are discarded without asking.
                if (!silent) {
                    dlgres = MessageService.ShowCancelQuestionBox("ungespeicherte_daten", "der_dialog_enthaelt_geaenderte_daten_sollen_die_gespeichert_werden");
                }
                switch (dlgres) {
                    case MessageResult.Cancel: {
                        result = false;
                        break;
                    }
                    case MessageResult.No: {
                        if (Dialog is ICancel) {
                            // The dialog discards silently as it does itself on No, which may undo more than a reload.
                            ((ICancel) Dialog).CancelDialog(true, out saved);
                        } else {
                            // Discarding needs ICancel, and a dirty dialog without it
                            // cannot be reverted.
                            throw new Exception("der Dialog " + Dialog.Name + " verfügt über keine Implementierung von ICancel.");
                        }
                        break;
                    }
                    case MessageResult.Yes: {
                        SaveContext.Engage();
                        // A failed save makes the result false and is marked with
                        // SaveContext.Fail.
                        result = _tools.SaveDialog();
                        saved = result;
                        if (!saved) {
                            SaveContext.Fail();
                        }
                        break;
                    }
                }
            }

            return result;
        }

        public virtual bool SaveDialog()
        {
            return _tools.SaveDialog();
        }

        public virtual Severity ValidateDialog() {
            return _tools.ValidateDialog();
        }

        public void Focus() {
            EmbeddedDialog.Focus();
        }

        /// <summary>
        /// Error, warning and info focus go through the tools rather than directly to the child.
        /// </summary>
        public override bool FocusNextErrorControl() {
            return _tools.FocusNextErrorControl();
        }
        public override bool FocusNextWarningControl() {
            return _tools.FocusNextWarningControl();
        }
        public override bool FocusNextInfoControl() {
            return _tools.FocusNextInfoControl();
        }

        public override string AuthorizedName {
            get { return Dialog.AuthorizedName; }
        }

        /// <summary>
        /// The setter is private, so only MinimizeInfoPanel changes the shared state.
        /// </summary>
        public static bool IsInfoPanelMinimized { get; private set; }

        public override void SetControlStates() {
            Dialog.SetControlStates();
        }

        /// <summary>
        /// Focus by name is passed straight to the embedded dialog.
        /// </summary>
        public override bool FocusControl(string controlName) {
            return EmbeddedDialog.FocusControl(controlName);
        }

        /// <summary>
        /// Example with the designer sizes: the info panel's height of 125 becomes 35, and the
        /// dialog panel moves from top 123 and height 218 to top 33 and height 308, keeping its
        /// bottom at 341.
        /// </summary>
        private void PrepareMinimizeStatus() {
            if (IsInfoPanelMinimized)
            {
                _infoPanel.Height -= MinimizePixelShift;
                _panelDialog.Height += MinimizePixelShift;
                _panelDialog.Top -= MinimizePixelShift;
            }
        }
        
        /// <summary>
        /// Applies or reverts the 90-pixel shift and records the shared state. It then toggles the
        /// panel's collapse buttons and asks the dialog manager to spread the change, passing this
        /// dialog.
        /// </summary>
        public void MinimizeInfoPanel(bool bMinimize) {
            if(bMinimize) {
                _infoPanel.Height -= MinimizePixelShift;
                _panelDialog.Height += MinimizePixelShift;
                _panelDialog.Top -= MinimizePixelShift;
                IsInfoPanelMinimized = true;
            } else {
                _infoPanel.Height += MinimizePixelShift;
                _panelDialog.Height -= MinimizePixelShift;
                _panelDialog.Top += MinimizePixelShift;
                IsInfoPanelMinimized = false;
            }

            ((InfoPanel)_infoPanel).ToggleCollapseButtons();
            DialogManagerBase.Instanz.MinimizeInfoPanelInAllDialogs(bMinimize, this);
        }

        /// <summary>
        /// Disposes the designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        
        #region Vom Designer generierter Code
        
        /// <summary>
        /// InitializeComponent leaves this null.
        /// </summary>
        private IContainer components = null;
        
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this._panelInfo = new System.Windows.Forms.Panel();
            this._panelDialog = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // _panelInfo
            // 
            this._panelInfo.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this._panelInfo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._panelInfo.Location = new System.Drawing.Point(0, 0);
            this._panelInfo.Margin = new System.Windows.Forms.Padding(0);
            this._panelInfo.Name = "_panelInfo";
            this._panelInfo.Size = new System.Drawing.Size(523, 125);
            this._panelInfo.TabIndex = 0;
            // 
            // _panelDialog
            // 
            this._panelDialog.Anchor = (AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right);
            this._panelDialog.BackColor = System.Drawing.SystemColors.Control;
            this._panelDialog.Location = new System.Drawing.Point(0, 123);
            this._panelDialog.Name = "_panelDialog";
            this._panelDialog.Size = new System.Drawing.Size(523, 218);
            this._panelDialog.TabIndex = 0;
            // 
            // InfoPanelDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(522, 340);
            this.ControlBox = false;
            this.Controls.Add(this._panelDialog);
            this.Controls.Add(this._panelInfo);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
			this.Name = "InfoPanelDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
