/*
 * Tracks whether a network is up and whether PingUri answers an HTTP request with status 200.
 * Check reads the local network state, pings only when a network is up, and raises
 * ConnectionChanged only when either result differs from the stored flags. CheckAsync runs Check
 * on a thread-pool thread through BeginInvoke and raises CheckAsyncCompleted from its callback.
 * The constructor subscribes to the system network-change events: an address change or restored
 * availability starts such a check, and lost availability sets both flags false immediately.
 */
namespace com.mivenia.framework.common.web
{
    using System;
    using System.Net;
    using System.Net.NetworkInformation;
    using com.mivenia.framework.common.logging;

    public class ConnectionChecker
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ConnectionChecker));

        #region Delegates

        /// <summary>
        /// Matches Check's signature; it exists only to run Check through BeginInvoke and
        /// EndInvoke.
        /// </summary>
        protected delegate void CheckCaller();

        #endregion Delegates

        public bool IsConnected { get; protected set; }

        public bool IsInternetAvailable { get; protected set; }

        /// <summary>
        /// Set by CheckAsyncCancel and reported as Cancelled in every later completion, because
        /// nothing in this class clears it. Check does not read it, so a check that is already
        /// running still finishes.
        /// </summary>
        protected bool Cancel { get; set; }

        /// <summary>
        /// Needed once a network is up: Ping passes it to WebRequest.Create, and a null value ends
        /// as a logged warning and false.
        /// </summary>
        public Uri PingUri { get; set; }

        /// <summary>
        /// True while Check runs; CheckAsyncCancel also sets it false.
        /// </summary>
        public bool IsBusy { get; protected set; }

        /// <summary>
        /// The handlers attach to static NetworkChange events, which keeps this instance reachable;
        /// this class never unsubscribes them.
        /// </summary>
        public ConnectionChecker()
        {
            using (LogManager.GetTracer(Logger))
            {
                Cancel = false;
                IsBusy = false;
                IsConnected = false;
                IsInternetAvailable = false;
                NetworkChange.NetworkAvailabilityChanged += NetworkChangeNetworkAvailabilityChanged;
                NetworkChange.NetworkAddressChanged += NetworkChangeNetworkAddressChanged;
            }
        }

        public ConnectionChecker(string uri)
            : this()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Throws UriFormatException for text that is not an absolute URI.
                PingUri = new Uri(uri);
            }
        }

        /// <summary>
        /// Any address change starts a full asynchronous recheck.
        /// </summary>
        private void NetworkChangeNetworkAddressChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                CheckAsync();
            }
        }

        /// <summary>
        /// Lost availability sets both flags and raises ConnectionChanged at once, without pinging.
        /// Regained availability only starts a check, and that check raises the event only if its
        /// result differs.
        /// </summary>
        private void NetworkChangeNetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!e.IsAvailable)
                {
                    LanchConnectionEvent(false, false);
                }
                else
                {
                    CheckAsync();
                }
            }
        }

        #region Events

        public event EventHandler<ConnectionEventArgs> ConnectionChanged;

        /// <summary>
        /// Copies the current flags into e just before raising it, which is why
        /// LanchConnectionEvent can pass an empty args object. Without subscribers, e is left
        /// unfilled.
        /// </summary>
        protected virtual void OnConnectionChanged(ConnectionEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var handler = ConnectionChanged;
                if (handler != null)
                {
                    e.IsConnected = IsConnected;
                    e.IsInternetAvailable = IsInternetAvailable;
                    handler(this, e);
                }
            }
        }

        public event EventHandler<CheckAsyncCompletedEventArgs> CheckAsyncCompleted;

        protected virtual void OnCheckAsyncCompleted(CheckAsyncCompletedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                var handler = CheckAsyncCompleted;
                if (handler != null)
                {
                    handler(this, e);
                }
            }
        }

        /// <summary>
        /// EndInvoke rethrows here any exception from Check, including one thrown by a
        /// ConnectionChanged handler, and the completion event is then skipped. Otherwise the event
        /// reports the flags Check left behind, which stay unchanged if nothing differed, together
        /// with the current Cancel.
        /// </summary>
        protected void CheckAsyncCallback(IAsyncResult ar)
        {
            using (LogManager.GetTracer(Logger))
            {
                var caller = (CheckCaller)((System.Runtime.Remoting.Messaging.AsyncResult)ar).AsyncDelegate;
                caller.EndInvoke(ar);
                OnCheckAsyncCompleted(new CheckAsyncCompletedEventArgs(IsConnected, IsInternetAvailable, null, Cancel, null));
            }
        }

        /// <summary>
        /// Returns at once. The catch covers only failure to start the check, which is reported as
        /// a completion carrying the exception and the old flags.
        /// </summary>
        public void CheckAsync()
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    var caller = new CheckCaller(Check);
                    caller.BeginInvoke(CheckAsyncCallback, null);
                }
                catch (Exception ex)
                {
                    Logger.Warn("Check Connection: " + ex.Message);
                    OnCheckAsyncCompleted(new CheckAsyncCompletedEventArgs(IsConnected, IsInternetAvailable, ex, Cancel, null));
                }
            }
        }
        #endregion Events

        /// <summary>
        /// Runs synchronously on the calling thread. Example: with stored flags false/false, a
        /// network up and a 200 response give true/true, so the event fires. With no network the
        /// ping is skipped, the result is false/false and nothing fires.
        /// </summary>
        public void Check()
        {
            using (LogManager.GetTracer(Logger))
            {
                IsBusy = true;
                var checkConnection = CheckConnection();

                bool checkPing = false;
                if (checkConnection)
                {
                    checkPing = Ping(PingUri);
                }
                if (checkConnection != IsConnected || checkPing != IsInternetAvailable)
                {
                    LanchConnectionEvent(checkConnection, checkPing);
                }

                IsBusy = false;
            }
        }

        public void CheckAsyncCancel()
        {
            using (LogManager.GetTracer(Logger))
            {
                Cancel = true;
                IsBusy = false;
            }
        }

        #region Static-Method

        /// <summary>
        /// Reflects only whether the OS reports a network connection; it says nothing about
        /// internet access.
        /// </summary>
        public static bool CheckConnection()
        {
            using (LogManager.GetTracer(Logger))
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }
        }

        /// <summary>
        /// True only for an HTTP response with status 200. Any failure gives false with a logged
        /// warning: the 5000 ms timeout, an error status that makes GetResponse throw, or a
        /// non-HTTP URI whose response cannot be cast.
        /// </summary>
        public static bool Ping(Uri url)
        {
            using (LogManager.GetTracer(Logger))
            {
                bool success = false;
                try
                {
                    WebRequest webRequest = WebRequest.Create(url);
                    webRequest.Timeout = 5000; // 5 secounds
                    using (HttpWebResponse webResService = (HttpWebResponse)webRequest.GetResponse())
                    {
                        if (webResService.StatusCode == HttpStatusCode.OK)
                        {
                            success = true;
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn("Problem beim Ping: " + e.Message);
                }

                return success;
            }
        }

        /// <summary>
        /// Stores the new flags before raising the event, because OnConnectionChanged copies them
        /// from the properties.
        /// </summary>
        private void LanchConnectionEvent(bool isconnected, bool isinternetavailable)
        {
            using (LogManager.GetTracer(Logger))
            {
                IsConnected = isconnected;
                IsInternetAvailable = isinternetavailable;
                OnConnectionChanged(new ConnectionEventArgs());
            }
        }

        #endregion Static-Method
    }
}
