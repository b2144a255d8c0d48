/*
 * Builds a tab control in which each tab page hosts one child dialog, pairing tab names with
 * dialogs by position. The constructor creates a panel and a page for each name, embeds the
 * matching dialog through AddTab and keeps the dialogs in a list. That list drives the later
 * calls: shown, hidden and closing are passed to each child in list order, and IsDirty,
 * CancelDialog and ReloadDialog poll the children. Saving and validation go through a DialogTools
 * instance that holds the children, and the children's dirty and error, warning and info count
 * events are relayed through this form's own events.
 */
using com.mivenia.framework.common.validation;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using com.mivenia.framework.gui.dialog.interfaces;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    public class TabDialog : DialogBase, IDirty, ICancel, ISave
    {
        private System.ComponentModel.IContainer components;

        public event DirtyChangedEvent DirtyChanged;

        /// <summary>
        /// Child dialogs in tab order. These are the same objects handed to DialogTools, returned
        /// by Tabs and iterated by the forwarding methods.
        /// </summary>
        private readonly List<DialogBase> _lstTabdialogs = new List<DialogBase>();
        private readonly DialogTools _tools = new DialogTools();

        TabControl tabControl1 = new System.Windows.Forms.TabControl();

        private void FireDirtyChanged(bool canUndo, bool canRedo)
        {
            if (DirtyChanged != null)
                DirtyChanged(canUndo, canRedo);
        }

        public override void OnDialogShown()
        {
            foreach (DialogBase dlg in _lstTabdialogs)
            {
                // Each child gets OnDialogShown and then OnAfterDialogShown before the next child
                // is handled.
                dlg.OnDialogShown();
                dlg.OnAfterDialogShown();
            }
        }
        public override void OnDialogHiddenOrClosed()
        {
            foreach (DialogBase dlg in _lstTabdialogs)
            {
                dlg.OnDialogHiddenOrClosed();
            }
        }
        /// <summary>
        /// The base closing runs first; the children are then closed unless e.Cancel was set.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            if (e.Cancel) return;

            foreach (DialogBase dlg in _lstTabdialogs)
            {
                dlg.Close();
            }
        }

        public TabDialog(ICollection<string> tabs, IList<DialogBase> tabDialogs)
        {
            InitializeComponent();

            // Checked before any page is built. For example, three names with two dialogs throw
            // here and leave the tab control empty.
            if (tabs.Count != tabDialogs.Count) throw new Exception("Anzahl Reiter stimmt nict mit der Anzahl der Dialoge überein!");

            // i indexes tabDialogs in step with the enumeration of tabs, so the n-th name
            // enumerated labels the n-th dialog.
            int i = 0;
            // panel per code muss sein, denn sonst ist der locker und faescht runter und voellig falsch unten rechts (self magic code)
            foreach (string tabname in tabs)
            {
                Panel panel = new System.Windows.Forms.Panel()
                {
                    Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
                        | AnchorStyles.Left) 
                        | AnchorStyles.Right),
                    Location = new System.Drawing.Point(6, 6),
                    Name = "pn_" + tabname,
                };
                TabPage tp = new System.Windows.Forms.TabPage();
                tp.Controls.Add(panel);
                tp.Location = new System.Drawing.Point(4, 22);
                tp.Name = "page_" + tabname;
                tp.Padding = new System.Windows.Forms.Padding(3);
                tp.Size = new System.Drawing.Size(350, 300);
                tp.TabIndex = 0;
                tp.Text = tabname;
                tp.UseVisualStyleBackColor = true;

                // The dialog is embedded in the panel before the page joins the tab control.
                AddTab(tabDialogs[i], panel);
                _lstTabdialogs.Add(tabDialogs[i]);
                i++;

                tabControl1.Controls.Add(tp);
            }

            _tools.Add(_lstTabdialogs);
        }

        public List<DialogBase> Tabs
        {
            get { return _lstTabdialogs; }
        }

        /// <summary>
        /// Turns f into a borderless child form inside p. TopLevel is cleared before Parent is set,
        /// since a top-level form can't be placed in a control, and p's dock, anchor and size are
        /// copied so the dialog fills the panel. Handlers are attached before Show, so changes the
        /// child raises while being shown already reach this form's listeners.
        /// </summary>
        private void AddTab(DialogBase f, Panel p)
        {
            DialogBase d = f;
            AddChild(d);

            d.AutoScroll = true;
            d.Dock = p.Dock;
            d.Anchor = p.Anchor;
            d.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            d.FormBorderStyle = FormBorderStyle.None;
            d.Size = p.Size;
            d.TopLevel = false;
            d.Parent = p;
            d.BringToFront();

            _tools.Add(d);
            IDirty dd = d as IDirty;
            if (dd != null) dd.DirtyChanged += OnDirtyChanged;
            d.CountErrorsChanged += ChildFormCountErrorsChanged;
            d.CountWarningsChanged += ChildFormCountWarningsChanged;
            d.CountInfosChanged += ChildFormCountInfosChanged;

            d.Show();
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


        private void OnDirtyChanged(bool canUndo, bool canRedo)
        {
            FireDirtyChanged(canUndo, canRedo);
        }

        /// <summary>
        /// Undo and redo are not offered across tabs; both calls throw NotSupportedException.
        /// </summary>
        public void UndoStep()
        {
            throw new NotSupportedException();
        }

        public void RedoStep()
        {
            throw new NotSupportedException();
        }

        public override bool IsDirty
        {
            get
            { 
                // Returns true as soon as one child reports dirty. Children without IDirty are
                // skipped, and an empty list gives false.
                foreach (DialogBase dlg in _lstTabdialogs)
                {
                    IDirty dirty = dlg as IDirty;
                    if (dirty != null && dirty.IsDirty) return true;
                }
                return false;
            }
        }

        public override string AuthorizedName
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// The tab host has no controls of its own to update, and the children are not called here.
        /// </summary>
        public override void SetControlStates()
        {}

        /// <summary>
        /// Asks each ICancel child in order and stops at the first refusal. Each consulted child
        /// overwrites saved, so it ends with the last child's answer. For example, if tab 1 allows
        /// closing with saved true and tab 2 refuses, the result is false and saved holds tab 2's
        /// value.
        /// </summary>
        public bool CancelDialog(bool silent, out bool saved)
        {
            bool canClose = true;
            saved = false;
            for (int i = 0; i < _lstTabdialogs.Count; i++)
            {
                ICancel can = _lstTabdialogs[i] as ICancel;
                if (can != null)
                {
                    if (!can.CancelDialog(silent, out saved))
                    {
                        canClose = false;
                        break;
                    }
                }
            }
            return canClose;
        }

        public void ReloadDialog()
        {
            // Each child that implements ICancel reloads, and the others are skipped without an
            // error.
            for (int i = 0; i < _lstTabdialogs.Count; i++)
            {
                ICancel cancel = _lstTabdialogs[i] as ICancel;
                if (cancel != null)
                {
                    cancel.ReloadDialog();
                }
            }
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
        /// The tab control is inset 12 pixels (12 + 268 + 12 = 292 wide, 12 + 249 + 12 = 273 high)
        /// and anchored on all sides, so it resizes with the form.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
                | AnchorStyles.Left)
                | AnchorStyles.Right;
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(268, 249);
            this.tabControl1.TabIndex = 0;
            // 
            // TabDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.ControlBox = false;
            this.Controls.Add(this.tabControl1);
            this.Name = "TabDialog";
            this.ResumeLayout(false);
        }
    }
}
