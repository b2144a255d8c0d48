/*
 * Lets the user edit the shared Author.Instance through nine text boxes bound to a binding source,
 * with a button that clears every field and a button that opens the entered web address. The
 * constructor only builds the controls and hooks Load and DialogShown. Author_Load does the rest
 * of the wiring: it subscribes to Author.AuthorLoaded, the online-state event, the URL box's
 * double-click and every box's TextChanged, then binds to the current instance. Text changes feed
 * two vote methods, one for clear-button visibility and one for go-to enablement, and online-state
 * changes feed only the second. Dispose removes the AuthorLoaded handler again.
 */
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.navigation;

using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;

using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.author
{
    /// <summary>
    /// Settings page bound to the shared Author.Instance. The clear button and the go-to button are
    /// both driven by votes under the key "DIALOG_AUTHOR".
    /// </summary>
    public class DlgAuthor : CheckDirtyDialog
    {
        /// <summary>
        /// One logger serves all instances, and most methods wrap their bodies in
        /// LogManager.GetTracer(log).
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgAuthor));
        private IContainer components;
        private GroupBox grpAuthor;
        private Label lblWebSite;
        private Label lblEmail;
        private Label lblPhone;
        private Label lblCountry;
        private Label lblPostCode;
        private Label lblState;
        private Label lblCity;
        private Label lblAddress;
        private Label lblLabel;
        private TextBox txtUrl;
        private TextBox txtAddress;
        private TextBox txtCity;
        private TextBox txtState;
        private TextBox txtPostCode;
        private TextBox txtCountry;
        private TextBox txtPhone;
        private TextBox txtEmail;
        private TextBox txtLabel;
        /// <summary>
        /// Source for all nine text bindings. InitializeComponent also hands it to the base class's
        /// BindingSource property and routes its errors to errorProvider.
        /// </summary>
        private MiveniaBindingSource bindingSource;
        private MiveniaErrorProvider errorProvider;
        /// <summary>
        /// The designer creates it disabled. After that only the visibility vote in
        /// CheckButtonDeleteAvailable changes how it appears.
        /// </summary>
        private FramelessImageButton _btnClearAutor;
        private Button btnWebSiteGoTo;

        public DlgAuthor()
        {
            using (LogManager.GetTracer(log))
            {
                // The controls have to exist before anything else, because the Load handler reads
                // and subscribes to them.
                InitializeComponent();

                // The event wiring and the first binding wait for Load rather than running in the
                // constructor.
                Load += Author_Load;
                // Subscribed in the constructor, so it is active even before Load has run.
                DialogShown += DlgAuthor_DialogShown;
            }
        }

        #region Private Methods

        private void Author_Load(object sender,
        EventArgs eventArgs)
        {
            using (LogManager.GetTracer(log))
            {
                // Whenever Author reports a load, the boxes are refilled so they follow
                // Author.Instance rather than the values first shown.
                Author.AuthorLoaded += Author_AuthorLoaded;

                // Runs on Load so the captions are localized before the page is first shown.
                LanguageChangedEventReaction();
                // Only the go-to button depends on the online state, so this handler refreshes
                // enablement alone and leaves the clear button untouched.
                OnlineStateChanged += DlgAuthor_OnlineStateChanged;

                // Double-clicking the URL box opens its current text and skips the checks the
                // go-to button relies on.
                txtUrl.DoubleClick += txtUrl_DoubleClick;

                // Each keystroke in any of the nine boxes rechecks both clear-button visibility
                // and go-to-button enablement.
                txtLabel.TextChanged += ChangeDirtyHandler;
                txtAddress.TextChanged += ChangeDirtyHandler;
                txtState.TextChanged += ChangeDirtyHandler;
                txtCity.TextChanged += ChangeDirtyHandler;
                txtPostCode.TextChanged += ChangeDirtyHandler;
                txtCountry.TextChanged += ChangeDirtyHandler;
                txtPhone.TextChanged += ChangeDirtyHandler;
                txtEmail.TextChanged += ChangeDirtyHandler;
                txtUrl.TextChanged += ChangeDirtyHandler;

                // Rebinding rewrites every box and so raises TextChanged on each one. The refill
                // runs inside StateWatchingContext.Suspend, as the reload in Author_AuthorLoaded
                // does.
                using (StateWatchingContext.Suspend(this))
                {
                    UpdateDlgAuthor();
                }
            }
        }

        private void DlgAuthor_DialogShown()
        {
            Themes.Raise(Theme.Other);
        }

        /// <summary>
        /// The flag passed in is not used. DisplayOnlineStatus reads IsOnline itself.
        /// </summary>
        private void DlgAuthor_OnlineStateChanged(bool bOnline)
        {
            using (LogManager.GetTracer(log))
            {
                DisplayOnlineStatus();
            }
        }

        private void NavigateToUrl(string url)
        {
            // txtUrl_DoubleClick already suspends before calling here, so this scope nests inside
            // that one. The go-to button path enters suspension only here.
            using (StateWatchingContext.Suspend(this))
            {
                // A null or empty address is ignored, so double-clicking an empty box does
                // nothing.
                if (!String.IsNullOrEmpty(url))
                {
                    DialogNavigationHelper.NavigateToUrl(url);
                }
            }
        }

        /// <summary>
        /// Unlike the go-to button, this path does not check the online state or URI validity
        /// before navigating.
        /// </summary>
        private void txtUrl_DoubleClick(object sender,
        EventArgs e)
        {
            using (StateWatchingContext.Suspend(this))
            {
                NavigateToUrl(txtUrl.Text);
            }
        }

        /// <summary>
        /// Author raises this as a static event, so every open dialog refreshes whenever the model
        /// reloads.
        /// </summary>
        private void Author_AuthorLoaded()
        {
            using (StateWatchingContext.Suspend(this))
            {
                UpdateDlgAuthor();
            }
        }

        private void CheckButtonDeleteAvailable()
        {
            using (LogManager.GetTracer(log))
            {
                // The clear button shows if at least one of the nine boxes has text. When all are
                // null or empty, it is hidden.
                bool bVisible = (!String.IsNullOrEmpty(txtLabel.Text)) ||
                                (!String.IsNullOrEmpty(txtAddress.Text)) ||
                                (!String.IsNullOrEmpty(txtCity.Text)) ||
                                (!String.IsNullOrEmpty(txtState.Text)) ||
                                (!String.IsNullOrEmpty(txtPostCode.Text)) ||
                                (!String.IsNullOrEmpty(txtCountry.Text)) ||
                                (!String.IsNullOrEmpty(txtPhone.Text)) ||
                                (!String.IsNullOrEmpty(txtEmail.Text)) ||
                                (!String.IsNullOrEmpty(txtUrl.Text));

                // Uses the same key as the enablement vote in DisplayOnlineStatus. For example, if
                // only the phone box holds text, bVisible is true and the button is voted visible.
                ControlState.Visibility.Vote("DIALOG_AUTHOR", _btnClearAutor, bVisible);
            }
        }

        private void UpdateDlgAuthor()
        {
            using (LogManager.GetTracer(log))
            {
                // The designer sets DataSource to typeof(Author) only, so the boxes hold no values
                // until this line runs. It is reassigned on every refresh so that a different
                // Author.Instance is picked up.
                bindingSource.DataSource = Author.Instance;
                // Update comes before the check, so CheckButtonDeleteAvailable reads the freshly
                // bound text and not the previous values.
                bindingSource.Update();
                CheckButtonDeleteAvailable();
            }
        }
        #endregion Private Methods

        #region Protected Methods

        /// <summary>
        /// Sets the nine caption labels from resource keys and then lets the base class react to
        /// the language change.
        /// </summary>
        protected override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(log))
            {
                lblLabel.Text = ResourceManager.GetLabel("NAMEPANEL");
                lblAddress.Text = ResourceManager.GetLabel("DLGSETTINGS_ADRESSLABEL");
                lblCity.Text = ResourceManager.GetLabel("ORT");
                lblState.Text = ResourceManager.GetLabel("STATE");
                lblPostCode.Text = ResourceManager.GetLabel("POSTALCODE");
                lblCountry.Text = ResourceManager.GetLabel("COUNTRY");
                lblPhone.Text = ResourceManager.GetLabel("PHONELABEL");
                lblEmail.Text = ResourceManager.GetLabel("EMAIL");
                lblWebSite.Text = ResourceManager.GetLabel("WebSite");
            }

            // Called after the captions are set and outside the tracer scope.
            base.LanguageChangedEventReaction();
        }
        #endregion Protected Methods

        /// <summary>
        /// Gives each box and both buttons a help text from the resource manager, so the clear and
        /// go-to buttons get one alongside the nine inputs.
        /// </summary>
        protected override void ApplyControlInfos()
        {
            using (LogManager.GetTracer(log))
            {
                ControlHelper.HelpText(_btnClearAutor, ResourceManager.GetLabel("CLEARANDREMOVE"));
                ControlHelper.HelpText(txtLabel, ResourceManager.GetLabel("DLGSETTINGS_ADRESSLABEL"));
                ControlHelper.HelpText(txtAddress, ResourceManager.GetLabel("ADDRESS"));
                ControlHelper.HelpText(txtCity, ResourceManager.GetLabel("DLGADDRESSINLINEFORM_CITY"));
                ControlHelper.HelpText(txtState, ResourceManager.GetLabel("DLGADDRESSINLINEFORM_REGION"));
                ControlHelper.HelpText(txtPostCode, ResourceManager.GetLabel("DLGADDRESSINLINEFORM_POSTALCODE"));
                ControlHelper.HelpText(txtCountry, ResourceManager.GetLabel("DLGADDRESSINLINEFORM_COUNTRY"));
                ControlHelper.HelpText(txtPhone, ResourceManager.GetLabel("DLGADDRESSINLINEFORM_PHONE"));
                ControlHelper.HelpText(txtEmail, ResourceManager.GetLabel("DLGADDRESSINLINEFORM_EMAIL"));
                ControlHelper.HelpText(txtUrl, ResourceManager.GetLabel("Internet"));
                ControlHelper.HelpText(btnWebSiteGoTo, ResourceManager.GetLabel("TITLE"));
            }
        }

        private void _btnClearAutor_Click(object sender,
        EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // The model is cleared first and the boxes refreshed from it afterwards. Only then
                // is visibility rechecked, so the button reflects the now-empty boxes.
                Author.Instance.Clear();
                bindingSource.Update();
                CheckButtonDeleteAvailable();
            }
        }

        /// <summary>
        /// With a well-formed address entered while offline, evaluation stops at IsOnline, so the
        /// button is voted disabled without a call to IsUrlValid.
        /// </summary>
        private void DisplayOnlineStatus()
        {
            using (LogManager.GetTracer(log))
            {
                // All four conditions must hold, and they are evaluated left to right. Empty text
                // stops the check before any URI test. RelativeOrAbsolute also lets relative
                // strings pass the well-formed test, so IsUrlValid has the final say.
                ControlState.Enablement.Vote("DIALOG_AUTHOR", btnWebSiteGoTo, !String.IsNullOrEmpty(txtUrl.Text) && (IsOnline) && Uri.IsWellFormedUriString(txtUrl.Text, UriKind.RelativeOrAbsolute) &&
                DialogNavigationHelper.IsUrlValid(txtUrl.Text));
            }
        }

        /// <summary>
        /// All nine boxes share this handler and sender is ignored, so any box's change rechecks
        /// both buttons in full.
        /// </summary>
        private void ChangeDirtyHandler(object sender,
                                        EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                CheckButtonDeleteAvailable();
                DisplayOnlineStatus();
            }
        }

        /// <summary>
        /// Passes the box text as it stands now. The checks in DisplayOnlineStatus are not run
        /// again here, and NavigateToUrl only rejects empty text.
        /// </summary>
        private void btnWebSiteGoTo_Click(object sender,
        EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                NavigateToUrl(txtUrl.Text);
            }
        }

        #region Component Designer generated code
        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // AuthorLoaded is reached through the type, so without this removal the event
                // would keep a reference to the disposed dialog and keep calling UpdateDlgAuthor
                // on it.
                Author.AuthorLoaded -= Author_AuthorLoaded;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class disposes after the handler is detached and the designer components
            // are released.
            base.Dispose(disposing);
        }

        ///<summary>
        ///Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grpAuthor = new GroupBox();
            this.btnWebSiteGoTo = new System.Windows.Forms.Button();
            this._btnClearAutor = new FramelessImageButton();
            this.txtUrl = new TextBox();
            this.bindingSource = new MiveniaBindingSource(this.components);
            this.errorProvider = new MiveniaErrorProvider();
            this.txtAddress = new TextBox();
            this.txtCity = new TextBox();
            this.txtState = new TextBox();
            this.txtPostCode = new TextBox();
            this.txtCountry = new TextBox();
            this.txtPhone = new TextBox();
            this.txtEmail = new TextBox();
            this.txtLabel = new TextBox();
            this.lblWebSite = new Label();
            this.lblEmail = new Label();
            this.lblPhone = new Label();
            this.lblCountry = new Label();
            this.lblPostCode = new Label();
            this.lblState = new Label();
            this.lblCity = new Label();
            this.lblAddress = new Label();
            this.lblLabel = new Label();
            this.grpAuthor.SuspendLayout();
            ((ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            //
            // grpAuthor
            //
            this.grpAuthor.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right));
            this.grpAuthor.Controls.Add(this.btnWebSiteGoTo);
            this.grpAuthor.Controls.Add(this._btnClearAutor);
            this.grpAuthor.Controls.Add(this.txtUrl);
            this.grpAuthor.Controls.Add(this.txtAddress);
            this.grpAuthor.Controls.Add(this.txtCity);
            this.grpAuthor.Controls.Add(this.txtState);
            this.grpAuthor.Controls.Add(this.txtPostCode);
            this.grpAuthor.Controls.Add(this.txtCountry);
            this.grpAuthor.Controls.Add(this.txtPhone);
            this.grpAuthor.Controls.Add(this.txtEmail);
            this.grpAuthor.Controls.Add(this.txtLabel);
            this.grpAuthor.Controls.Add(this.lblWebSite);
            this.grpAuthor.Controls.Add(this.lblEmail);
            this.grpAuthor.Controls.Add(this.lblPhone);
            this.grpAuthor.Controls.Add(this.lblCountry);
            this.grpAuthor.Controls.Add(this.lblPostCode);
            this.grpAuthor.Controls.Add(this.lblState);
            this.grpAuthor.Controls.Add(this.lblCity);
            this.grpAuthor.Controls.Add(this.lblAddress);
            this.grpAuthor.Controls.Add(this.lblLabel);
            this.grpAuthor.Location = new System.Drawing.Point(3, 3);
            this.grpAuthor.Name = "grpAuthor";
            this.grpAuthor.Size = new System.Drawing.Size(504, 263);
            this.grpAuthor.TabIndex = 0;
            this.grpAuthor.TabStop = false;
            this.grpAuthor.Text = "Author";
            //
            // btnWebSiteGoTo
            //
            this.btnWebSiteGoTo.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.btnWebSiteGoTo.Enabled = false;
            this.btnWebSiteGoTo.FlatAppearance.BorderSize = 0;
            this.btnWebSiteGoTo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnWebSiteGoTo.Image = Properties.Resources.MoveNode_16;
            this.btnWebSiteGoTo.Location = new System.Drawing.Point(453, 239);
            this.btnWebSiteGoTo.Name = "btn_WebSiteGoTo";
            this.btnWebSiteGoTo.Size = new System.Drawing.Size(16, 16);
            this.btnWebSiteGoTo.TabIndex = 126;
            this.btnWebSiteGoTo.UseVisualStyleBackColor = true;
            this.btnWebSiteGoTo.Click += new EventHandler(btnWebSiteGoTo_Click);
            //
            // _btnClearAutor
            //
            this._btnClearAutor.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this._btnClearAutor.Enabled = false;
            this._btnClearAutor.FlatAppearance.BorderSize = 0;
            this._btnClearAutor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._btnClearAutor.Image = Properties.Resources.Delete;
            this._btnClearAutor.Location = new System.Drawing.Point(478, 19);
            this._btnClearAutor.Name = "_btnClearAutor";
            this._btnClearAutor.Size = new System.Drawing.Size(16, 16);
            this._btnClearAutor.TabIndex = 125;
            this._btnClearAutor.UseVisualStyleBackColor = true;
            this._btnClearAutor.Click += new EventHandler(_btnClearAutor_Click);
            //
            // txtUrl
            //
            this.txtUrl.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtUrl.BorderStyle = BorderStyle.None;
            this.txtUrl.DataBindings.Add(new System.Windows.Forms.Binding("Text",
                this.bindingSource, "Internet", true));
            this.txtUrl.Location = new System.Drawing.Point(113, 241);
            this.txtUrl.Name = "txt_Url";
            this.txtUrl.Size = new System.Drawing.Size(334, 13);
            this.txtUrl.TabIndex = 9;
            //
            // bindingSource
            //
            this.bindingSource.DataSource = typeof(Author);
            this.bindingSource.ErrorProvider = this.errorProvider;
            this.bindingSource.IgnoreMandatoryErrors = false;
            //
            // errorProvider
            //
            this.errorProvider.MarkControlDelegate = null;
            //
            // txtAddress
            //
            this.txtAddress.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtAddress.BorderStyle = BorderStyle.None;
            this.txtAddress.DataBindings.Add(new System.Windows.Forms.Binding("Text",
                this.bindingSource, "Address", true));
            this.txtAddress.Location = new System.Drawing.Point(113, 73);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(334, 13);
            this.txtAddress.TabIndex = 2;
            //
            // txtCity
            //
            this.txtCity.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtCity.BorderStyle = BorderStyle.None;
            this.txtCity.DataBindings.Add(new System.Windows.Forms.Binding("Text",
                this.bindingSource, "City", true));
            this.txtCity.Location = new System.Drawing.Point(113, 97);
            this.txtCity.Name = "txtCity";
            this.txtCity.Size = new System.Drawing.Size(334, 13);
            this.txtCity.TabIndex = 3;
            //
            // txtState
            //
            this.txtState.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtState.BorderStyle = BorderStyle.None;
            this.txtState.DataBindings.Add(new System.Windows.Forms.Binding("Text",
                this.bindingSource, "State", true));
            this.txtState.Location = new System.Drawing.Point(113, 121);
            this.txtState.Name = "txtState";
            this.txtState.Size = new System.Drawing.Size(334, 13);
            this.txtState.TabIndex = 4;
            //
            // txtPostCode
            //
            this.txtPostCode.BorderStyle = BorderStyle.None;
            this.txtPostCode.DataBindings.Add(new System.Windows.Forms.Binding("Text",
                this.bindingSource, "PostCode", true));
            this.txtPostCode.Location = new System.Drawing.Point(113, 145);
            this.txtPostCode.Name = "txtPostCode";
            this.txtPostCode.Size = new System.Drawing.Size(62, 13);
            this.txtPostCode.TabIndex = 5;
            //
            // txtCountry
            //
            this.txtCountry.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtCountry.BorderStyle = BorderStyle.None;
            this.txtCountry.DataBindings.Add(new System.Windows.Forms.Binding("Text",
                this.bindingSource, "Country", true));
            this.txtCountry.Location = new System.Drawing.Point(113, 169);
            this.txtCountry.Name = "txtCountry";
            this.txtCountry.Size = new System.Drawing.Size(334, 13);
            this.txtCountry.TabIndex = 6;
            //
            // txtPhone
            //
            this.txtPhone.BorderStyle = BorderStyle.None;
            this.txtPhone.DataBindings.Add(new System.Windows.Forms.Binding("Text",
                this.bindingSource, "Phone", true));
            this.txtPhone.Location = new System.Drawing.Point(113, 193);
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(147, 13);
            this.txtPhone.TabIndex = 7;
            //
            // txtEmail
            //
            this.txtEmail.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtEmail.BorderStyle = BorderStyle.None;
            this.txtEmail.DataBindings.Add(new System.Windows.Forms.Binding("Text",
                this.bindingSource, "EMail", true));
            this.txtEmail.Location = new System.Drawing.Point(113, 217);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(334, 13);
            this.txtEmail.TabIndex = 8;
            //
            // txtLabel
            //
            this.txtLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            this.txtLabel.BorderStyle = BorderStyle.None;
            this.txtLabel.DataBindings.Add(new System.Windows.Forms.Binding("Text",
                this.bindingSource, "Name", true));
            this.txtLabel.Location = new System.Drawing.Point(113, 49);
            this.txtLabel.Name = "Label";
            this.txtLabel.Size = new System.Drawing.Size(334, 13);
            this.txtLabel.TabIndex = 1;
            //
            // lblWebSite
            //
            this.lblWebSite.AutoSize = true;
            this.lblWebSite.Location = new System.Drawing.Point(16, 241);
            this.lblWebSite.Name = "lblWebSite";
            this.lblWebSite.Size = new System.Drawing.Size(68, 13);
            this.lblWebSite.TabIndex = 8;
            this.lblWebSite.Text = "lbl_fontSize";
            //
            // lblEmail
            //
            this.lblEmail.AutoSize = true;
            this.lblEmail.Location = new System.Drawing.Point(16, 217);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(39, 13);
            this.lblEmail.TabIndex = 7;
            this.lblEmail.Text = "lbl_URL";
            //
            // lblPhone
            //
            this.lblPhone.AutoSize = true;
            this.lblPhone.Location = new System.Drawing.Point(16, 193);
            this.lblPhone.Name = "lblPhone";
            this.lblPhone.Size = new System.Drawing.Size(46, 13);
            this.lblPhone.TabIndex = 6;
            this.lblPhone.Text = "Phone";
            //
            // lblCountry
            //
            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new System.Drawing.Point(16, 169);
            this.lblCountry.Name = "lblCountry";
            this.lblCountry.Size = new System.Drawing.Size(34, 13);
            this.lblCountry.TabIndex = 5;
            this.lblCountry.Text = "lbl_max";
            //
            // lblPostCode
            //
            this.lblPostCode.AutoSize = true;
            this.lblPostCode.Location = new System.Drawing.Point(16, 145);
            this.lblPostCode.Name = "lblPostCode";
            this.lblPostCode.Size = new System.Drawing.Size(63, 13);
            this.lblPostCode.TabIndex = 4;
            this.lblPostCode.Text = "PostalCode";
            //
            // lblState
            //
            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(16, 121);
            this.lblState.Name = "lblState";
            this.lblState.Size = new System.Drawing.Size(66, 13);
            this.lblState.TabIndex = 3;
            this.lblState.Text = "lbl_maxSize";
            //
            // lblCity
            //
            this.lblCity.AutoSize = true;
            this.lblCity.Location = new System.Drawing.Point(16, 97);
            this.lblCity.Name = "lblCity";
            this.lblCity.Size = new System.Drawing.Size(35, 13);
            this.lblCity.TabIndex = 2;
            this.lblCity.Text = "City";
            //
            // lblAddress
            //
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(16, 73);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(48, 13);
            this.lblAddress.TabIndex = 1;
            this.lblAddress.Text = "Address";
            //
            // lblLabel
            //
            this.lblLabel.AutoSize = true;
            this.lblLabel.Location = new System.Drawing.Point(16, 49);
            this.lblLabel.Name = "lblLabel";
            this.lblLabel.Size = new System.Drawing.Size(91, 13);
            this.lblLabel.TabIndex = 0;
            this.lblLabel.Text = "Address Inline";
            //
            // DlgAuthor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BindingSource = this.bindingSource;
            this.ClientSize = new System.Drawing.Size(519, 269);
            this.Controls.Add(this.grpAuthor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSettings";
            this.Text = "DlgSettings";
            this.grpAuthor.ResumeLayout(false);
            this.grpAuthor.PerformLayout();
            ((ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
