/*
 * Shows the address held by a browser service in a WebView2 control that fills the borderless
 * dialog, and reports each address the view moves to back to that service. Load fetches the
 * service and subscribes to its history changes. DialogShown and those changes call NavigateToUrl,
 * which reads the service's Url, awaits a single cached initialization of the WebView2 core and
 * then navigates. The url field is shared between these paths, so a history change for an address
 * already requested or shown triggers no second navigation.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.tools
{
    public class DlgBrowser : com.mivenia.framework.gui.dialog.DialogBase
    {
        private static readonly ILog log = com.mivenia.framework.common.logging.LogManager.GetLogger (typeof(DlgBrowser));
        private com.mivenia.family.service.interfaces.IBrowserService browserService = null;
        /// <summary>
        /// One initialization of the WebView2 core, shared by every call of NavigateToUrl so the
        /// environment is created once; it is set back to null after a fault or cancellation so the
        /// next call tries again.
        /// </summary>
        private Task _browserNavInitialized;
        Microsoft.Web.WebView2.WinForms.WebView2 webView2Browser = null;
        /// <summary>
        /// Last address taken from the service or reported by the view; the history handler
        /// compares the service's Url with it.
        /// </summary>
        private string url;
        private System.ComponentModel.IContainer components;

        public DlgBrowser ()
        {
            using (var tracer = com.mivenia.framework.common.logging.LogManager.GetTracer (log)) {

                InitializeComponent ();

                
                // NavigateToUrl, reached through DialogShown, reads browserService, which only
                // OnDialoglLoad sets.
                Load += OnDialoglLoad;

                // Wenn das Fenster vollständig geladen/samt Inhalt angezeigt wird...
                DialogShown += OnDialogShown;
            }
        }

        /// <summary>
        /// Runs whenever the view's address changes, including navigation started inside the page;
        /// does nothing before Load has fetched the service or once the dialog is disposed. Storing
        /// the address in url first means that if the service then reports it as its Url, the
        /// history handler finds it equal and does not navigate again.
        /// </summary>
        private void WebView2Browser_SourceChanged (object sender, CoreWebView2SourceChangedEventArgs e)
        {
            if (browserService == null) {
                return;
            }

            if (IsDisposed) {
                return;
            }
            url = this.webView2Browser.CoreWebView2.Source;
            browserService.NavigatedToUrl (url);
        }

        private async Task EnsureWebView ()
        {
            string userDataDir = Path.Combine (System.Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData),
                "mivenia", "mivenia.Family", "anwendung");


            CoreWebView2Environment webViewEnvironment =
                await Microsoft.Web.WebView2.Core.CoreWebView2Environment.CreateAsync (userDataFolder: userDataDir);
            // The dialog may have been closed while the environment was being created, so the
            // method returns instead of touching the control.
            if (IsDisposed || Disposing)
                return;

            await this.webView2Browser.EnsureCoreWebView2Async (webViewEnvironment);

            if (IsDisposed || Disposing)
                return;

            // Page scripts cannot reach host objects that .NET code exposes to them.
            this.webView2Browser.CoreWebView2.Settings.AreHostObjectsAllowed = false;

            // CoreWebView2 exists only after EnsureCoreWebView2Async has finished, so the handlers
            // are attached here and not in the constructor.
            this.webView2Browser.CoreWebView2.SourceChanged += this.WebView2Browser_SourceChanged;

            this.webView2Browser.CoreWebView2.NewWindowRequested += WebView2Browser_NewWindowSource;

        }

        public override string AuthorizedName {
            get {
                return string.Empty;
            }
        }

        public override void SetControlStates ()
        {

        }

        private void WebView2Browser_NewWindowSource (object sender, CoreWebView2NewWindowRequestedEventArgs args)
        {
            // Prevent new browser window from being opened
            args.Handled = true;

            // Show the URL in the same window instead
            webView2Browser.CoreWebView2.Navigate (args.Uri);
        }

        /// <summary>
        /// async void, so callers do not wait; exceptions raised inside the try are caught below
        /// because none would reach the caller.
        /// </summary>
        private async void NavigateToUrl ()
        {
            url = browserService.Url;

            try {

                // The first call starts EnsureWebView; a call arriving while it still runs awaits
                // the same task.
                if (_browserNavInitialized == null) {
                    _browserNavInitialized = EnsureWebView ();
                }
                await _browserNavInitialized;

                if (this.IsDisposed || Disposing)
                    return;

                // Skips navigation without an address or when the view already shows it; case is
                // ignored, so addresses differing only in case count as equal.
                if (!string.IsNullOrEmpty (url) && !string.Equals (this.webView2Browser.CoreWebView2.Source, url, StringComparison.OrdinalIgnoreCase)) {
                    this.webView2Browser.CoreWebView2.Navigate (this.url);
                }

            } catch (Exception ex) {
                if (this.IsDisposed || this.Disposing)
                    return;

                // Only a failed or cancelled initialization is dropped; if the error came from
                // Navigate, the completed task is kept and the core is not created again.
                if (_browserNavInitialized != null && (_browserNavInitialized.IsFaulted || _browserNavInitialized.IsCanceled))
                    _browserNavInitialized = null;

                System.Windows.Forms.MessageBox.Show (this, "While initializing this built in browser it reported a critical error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void OnDialogShown ()
        {
            NavigateToUrl ();

            // NavigateToUrl returns at its first unfinished await, so the theme is raised without
            // waiting for the page to load.
            com.mivenia.family.dialog.anwendungsdialog.common.Themes.Raise (family.dialog.anwendungsdialog.common.Theme.Administration);
        }

        private void OnDialoglLoad (object sender, EventArgs e)
        {
            browserService = GetService<com.mivenia.family.service.interfaces.IBrowserService> ();
            // Removing before adding keeps a repeated Load from attaching the handler twice, which
            // would run NavigateToUrl twice per change.
            browserService.BowserHistoryChanged -= OnBrowserService_BowserHistoryChanged;
            browserService.BowserHistoryChanged += OnBrowserService_BowserHistoryChanged;
        }

        protected override void Dispose (bool disposing)
        {
            // Detaching means the service no longer calls into this dialog after it is disposed.
            if (disposing && browserService != null) {
                browserService.BowserHistoryChanged -= new com.mivenia.framework.common.navigation.ChangedEventHandler<string>(OnBrowserService_BowserHistoryChanged);
            }

            if (disposing && (components != null)) {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        private void OnBrowserService_BowserHistoryChanged (com.mivenia.framework.common.navigation.HistoryChangedArgs<string> args)
        {
            // Prüfen, ob anderer Browserinhalt geladen werden muß.
            if (string.Equals (this.url, browserService.Url, StringComparison.OrdinalIgnoreCase)) {
                return;
            }

            // NavigateToUrl rereads browserService.Url into url before navigating.
            NavigateToUrl ();
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ()
        {
            // The control is docked to fill the 646×353 client area of a dialog without border,
            // control box or taskbar entry.
            this.webView2Browser = new Microsoft.Web.WebView2.WinForms.WebView2 ();
            this.SuspendLayout ();
            // 
            // webView2Browser
            // 
            this.webView2Browser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webView2Browser.Location = new System.Drawing.Point (0, 0);
            this.webView2Browser.MinimumSize = new System.Drawing.Size (20, 20);
            this.webView2Browser.Name = "webView2Browser";
            this.webView2Browser.Size = new System.Drawing.Size (646, 353);
            this.webView2Browser.TabIndex = 0;
            // 
            // DlgBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF (6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size (646, 353);
            this.ControlBox = false;
            this.Controls.Add (this.webView2Browser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgBrowser";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout (false);

        }
    }
}
