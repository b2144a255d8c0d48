// Stand-in for Microsoft.Web.WebView2.Core: navigation with its events, loading local files and strings as plain text.
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    /// <summary>
    /// Navigation here is synchronous. Navigate and NavigateToString raise NavigationStarting,
    /// SourceChanged and NavigationCompleted before they return, and they hand the page's text,
    /// stripped of script, style and tags, to the show callback. WebView2 instead raises these
    /// events later and renders the page itself.
    /// </summary>
    public class CoreWebView2Environment
    {
        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null)
        {
            if (!string.IsNullOrEmpty(userDataFolder))
                Directory.CreateDirectory(userDataFolder);
            return Task.FromResult(new CoreWebView2Environment());
        }
    }

    public class CoreWebView2Settings
    {
        public bool AreDefaultContextMenusEnabled { get; set; } = true;
        public bool AreHostObjectsAllowed { get; set; } = true;
    }

    public class CoreWebView2
    {
        private static readonly Regex Markup = new Regex(@"<(script|style)[^>]*>.*?</\1\s*>|<[^>]*>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        private readonly Action<string> _show;
        private ulong _navigationId;

        internal CoreWebView2(Action<string> show)
        {
            _show = show;
        }

        public CoreWebView2Settings Settings { get; } = new CoreWebView2Settings();
        public string Source { get; private set; } = "about:blank";

        public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
        public event EventHandler<CoreWebView2SourceChangedEventArgs> SourceChanged;
        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;
        public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;
        // No page script posts messages and no browser process can fail here: these two are never raised.
        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived { add { } remove { } }
        public event EventHandler<CoreWebView2ProcessFailedEventArgs> ProcessFailed { add { } remove { } }

        /// <summary>A file address shows the file's text, any other address shows the address itself.</summary>
        public void Navigate(string uri)
        {
            var address = new Uri(uri);
            Load(address.AbsoluteUri, () => address.IsFile ? File.ReadAllText(address.LocalPath) : address.AbsoluteUri);
        }

        public void NavigateToString(string htmlContent)
        {
            Load("about:blank", () => htmlContent);
        }

        private void Load(string uri, Func<string> read)
        {
            var id = ++_navigationId;
            var starting = new CoreWebView2NavigationStartingEventArgs(uri, id);
            NavigationStarting?.Invoke(this, starting);
            if (starting.Cancel)
            {
                NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs(id, false, CoreWebView2WebErrorStatus.OperationCanceled));
                return;
            }
            Source = uri;
            SourceChanged?.Invoke(this, new CoreWebView2SourceChangedEventArgs());
            var success = false;
            try
            {
                _show(WebUtility.HtmlDecode(Markup.Replace(read(), " ")).Trim());
                success = true;
            }
            catch (IOException e)
            {
                _show(uri + Environment.NewLine + e.Message);
            }
            catch (UnauthorizedAccessException e)
            {
                _show(uri + Environment.NewLine + e.Message);
            }
            NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs(id, success, CoreWebView2WebErrorStatus.Unknown));
        }

        /// <summary>An unhandled request loads the address in this view.</summary>
        internal void RequestNewWindow(string uri)
        {
            // WebView2 opens a popup window for an unhandled request, whereas this stub loads the
            // address into the same view.
            var args = new CoreWebView2NewWindowRequestedEventArgs(uri);
            NewWindowRequested?.Invoke(this, args);
            if (!args.Handled)
                Navigate(uri);
        }
    }

    public enum CoreWebView2WebErrorStatus
    {
        Unknown,
        OperationCanceled
    }

    public enum CoreWebView2ProcessFailedKind
    {
        BrowserProcessExited
    }

    public class CoreWebView2NavigationStartingEventArgs : EventArgs
    {
        internal CoreWebView2NavigationStartingEventArgs(string uri, ulong navigationId)
        {
            Uri = uri;
            NavigationId = navigationId;
        }

        public string Uri { get; }
        public ulong NavigationId { get; }
        public bool Cancel { get; set; }
    }

    public class CoreWebView2SourceChangedEventArgs : EventArgs
    {
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        internal CoreWebView2NavigationCompletedEventArgs(ulong navigationId, bool isSuccess, CoreWebView2WebErrorStatus status)
        {
            NavigationId = navigationId;
            IsSuccess = isSuccess;
            WebErrorStatus = status;
        }

        public ulong NavigationId { get; }
        public bool IsSuccess { get; }
        public CoreWebView2WebErrorStatus WebErrorStatus { get; }
    }

    public class CoreWebView2NewWindowRequestedEventArgs : EventArgs
    {
        internal CoreWebView2NewWindowRequestedEventArgs(string uri)
        {
            Uri = uri;
        }

        public string Uri { get; }
        public bool Handled { get; set; }
    }

    public class CoreWebView2ProcessFailedEventArgs : EventArgs
    {
        public CoreWebView2ProcessFailedKind ProcessFailedKind { get; }
    }

    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        public string Source { get; }
        public string WebMessageAsJson { get; }
    }
}
