// Stand-in for Microsoft.Web.WebView2.WinForms.WebView2: shows the address or the page's text plainly, no browser engine.
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : Control
    {
        private readonly RichTextBox _view = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, DetectUrls = true, BorderStyle = BorderStyle.None };

        public WebView2()
        {
            Controls.Add(_view);
            // A link in the shown text is a page asking for a new window.
            _view.LinkClicked += (s, e) => CoreWebView2?.RequestNewWindow(e.LinkText);
        }

        public CoreWebView2 CoreWebView2 { get; private set; }

        public Uri Source
        {
            get { return CoreWebView2 == null ? null : new Uri(CoreWebView2.Source); }
            set
            {
                EnsureCore();
                CoreWebView2.Navigate(value.AbsoluteUri);
            }
        }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            EnsureCore();
            return Task.CompletedTask;
        }

        /// <summary>There is no script engine, so every script answers with an empty result.</summary>
        public Task<string> ExecuteScriptAsync(string script)
        {
            return Task.FromResult(string.Empty);
        }

        private void EnsureCore()
        {
            if (CoreWebView2 == null)
                CoreWebView2 = new CoreWebView2(text => _view.Text = text);
        }
    }
}
