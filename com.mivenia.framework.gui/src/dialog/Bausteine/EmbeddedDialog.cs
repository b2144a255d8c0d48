/*
 * Hosts one child dialog inside a panel of this form and presents it to callers as if it were this
 * dialog. The private Dialog setter turns the child into a borderless, non-top-level form inside
 * the panel, registers it with a DialogTools instance and relays its dirty and error, warning and
 * info count events through this form's own events. Shown, hidden and closing calls are passed on
 * to the child. Saving and validation go through the DialogTools instance.
 */
using System.ComponentModel;
using com.mivenia.framework.common;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.dialog.interfaces;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    public class EmbeddedDialog : DialogBase, IDirty, ICancel, ISave
    {
        private DialogBase _dialog;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel _panelDialog;

        public event DirtyChangedEvent DirtyChanged;

        /// <summary>
        /// Receives the child in the Dialog setter and then carries out SaveDialog and
        /// ValidateDialog on it.
        /// </summary>
        private readonly DialogTools _tools = new DialogTools();

        #region Konstruktor

        public EmbeddedDialog(DialogBase embeddedDialog)
        {
            InitializeComponent();

            // InitializeComponent must run before this assignment, because the setter copies the
            // panel's dock, anchor and size. AddChild follows once the child is embedded.
            Dialog = embeddedDialog;
            AddChild(embeddedDialog);
        }

        #endregion

        private void FireDirtyChanged(bool canUndo, bool canRedo)
        {
            if (DirtyChanged != null)
                DirtyChanged(canUndo, canRedo);
        }

        /// <summary>
        /// The child gets OnDialogShown and then OnAfterDialogShown, in that order, each time the
        /// host is shown.
        /// </summary>
        public override void OnDialogShown()
        {
            _dialog.OnDialogShown();
            _dialog.OnAfterDialogShown();
        }

        public override void OnDialogHiddenOrClosed()
        {
            _dialog.OnDialogHiddenOrClosed();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Runs only when no handler vetoed the close. Controls[0] is the dialog that the
            // setter placed in the panel.
            if (!e.Cancel && _panelDialog.Controls.Count > 0)
                ((DialogBase)_panelDialog.Controls[0]).Close();
        }

        private void OnDirtyChanged(bool canUndo, bool canRedo)
        {
            FireDirtyChanged(canUndo, canRedo);
        }

        #region UI

        public DialogBase EnclosedDialog
        {
            get { return _dialog; }
        }

        private DialogBase Dialog
        {
            get { return _dialog; }
            set
            {
                // TopLevel is cleared before Parent is set, since a top-level form can't be placed
                // inside another control. The panel's dock, anchor and size are copied so the
                // child fills the panel.
                DialogBase d = value;

                d.AutoScroll = true;
                d.Dock = _panelDialog.Dock;
                d.Anchor = _panelDialog.Anchor;
                d.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
                d.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                d.Size = _panelDialog.Size;
                d.TopLevel = false;
                d.Parent = _panelDialog;
                d.BringToFront();

                d.Show();
                _dialog = d;
                // Handlers are attached only after Show, so anything the child raises during Show
                // does not reach this form's listeners.
                _tools.Add(_dialog);
                IDirty dd = _dialog as IDirty;
                if (dd != null)
                    dd.DirtyChanged += OnDirtyChanged;
                d.CountErrorsChanged += ChildFormCountErrorsChanged;
                d.CountWarningsChanged += ChildFormCountWarningsChanged;
                d.CountInfosChanged += ChildFormCountInfosChanged;
            }
        }

        private void ChildFormCountInfosChanged(DialogBase d, int nInfos)
        {
            OnCountInfosChanged(d, nInfos);
        }

        private void ChildFormCountWarningsChanged(DialogBase d, int nWarnings)
        {
            OnCountWarningsChanged(d, nWarnings);
        }

        private void ChildFormCountErrorsChanged(DialogBase d, int nErrors)
        {
            OnCountErrorsChanged(d, nErrors);
        }

        #endregion

        public void UndoStep()
        {
            IDirty dirty = Dialog as IDirty;
            if (dirty != null) dirty.UndoStep();
        }

        public void RedoStep()
        {
            IDirty dirty = Dialog as IDirty;
            if (dirty != null) dirty.RedoStep();
        }

        public override bool IsDirty
        {
            get
            {
                // A child that does not implement IDirty counts as never dirty.
                IDirty dirty = Dialog as IDirty;
                return dirty != null && dirty.IsDirty;
            }
        }

        public override string AuthorizedName { get { return Dialog.AuthorizedName; } }

        public override void SetControlStates()
        {
            Dialog.SetControlStates();
        }

        /// <summary>
        /// Answers "can close, nothing saved" without asking the child. Derived dialogs can
        /// override this.
        /// </summary>
        public virtual bool CancelDialog(bool silent, out bool saved)
        {
            saved = false;
            bool canClose = true;
            return canClose;
        }

        public void ReloadDialog()
        {
            // The assertion states the precondition that the child implements ICancel before the
            // reload is delegated to it.
            Assert.AssertTrue(_dialog is ICancel, "Dialog is ICancel");
            ((ICancel)_dialog).ReloadDialog();
        }


        public virtual bool SaveDialog()
        {
            return _tools.SaveDialog();
        }

        public virtual Severity ValidateDialog()
        {
            return _tools.ValidateDialog();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel sits 12 pixels in from each edge (12 + 267 + 12 = 291 wide, 12 + 249 + 12 =
        /// 273 high) and is anchored on all four sides, so it resizes with the form, and the child
        /// copies that anchoring.
        /// </summary>
        private void InitializeComponent()
        {
            this._panelDialog = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // _panelDialog
            // 
            this._panelDialog.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right;
            this._panelDialog.Location = new System.Drawing.Point(12, 12);
            this._panelDialog.Name = "_panelDialog";
            this._panelDialog.Size = new System.Drawing.Size(267, 249);
            this._panelDialog.TabIndex = 0;
            // 
            // EmbeddedDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(291, 273);
            this.ControlBox = false;
            this.Controls.Add(this._panelDialog);
            this.Name = "EmbeddedDialog";
            this.ResumeLayout(false);
        }
    }
}
