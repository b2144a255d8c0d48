/*
 * Maintains an application-wide online flag that combines the checker's result with a user
 * override. IsOnline is true only when the last result was connected and the user has not forced
 * offline mode. Only local network availability feeds the flag; the ping result is ignored. The
 * constructor starts a check at once, and both checker events update the raw value. Each
 * assignment to IsOnline or UserForceOffline, and each Ping, raises OnlineStateChangedEvent with
 * the combined value, even when that value did not change.
 */
using System;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.common.web
{
    public class NetworkConnectionAvailability : INetworkConnectionAvailability, ITechnicalService, IApplicationService
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(NetworkConnectionAvailability));

        private bool _userForceOffline;
        private bool _isOnline;
        /// <summary>
        /// Created with the field; the constructor sets its PingUri before the first check.
        /// </summary>
        private readonly ConnectionChecker _checker = new ConnectionChecker();

        public NetworkConnectionAvailability()
        {
            using (LogManager.GetTracer(Logger))
            {
                _checker.PingUri = new Uri("https://www.google.de");
                _checker.CheckAsyncCompleted += CheckerCheckAsyncCompleted;
                _checker.ConnectionChanged += CheckerConnectionChanged;
                // Handlers are attached before the check starts, so its completion cannot be
                // missed.
                _checker.CheckAsync();
            }
        }

        /// <summary>
        /// Takes only IsConnected; IsInternetAvailable is ignored.
        /// </summary>
        private void CheckerConnectionChanged(object sender, ConnectionEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                IsOnline = e.IsConnected;
            }
        }

        /// <summary>
        /// Runs on the checker's callback thread. Cancelled and Error are tested first because the
        /// IsConnected getter throws in either case; after an error, the local network state is
        /// read directly instead. A cancelled check counts as offline. The catch turns any
        /// exception, including one from an OnlineStateChangedEvent handler, into offline.
        /// </summary>
        private void CheckerCheckAsyncCompleted(object sender, CheckAsyncCompletedEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                try
                {
                    if (e.Cancelled)
                    {
                        IsOnline = false;
                        return;
                    }

                    if (e.Error != null)
                    {
                        IsOnline = ConnectionChecker.CheckConnection();
                    }
                    else
                    {
                        IsOnline = e.IsConnected;
                    }
                }
                catch (Exception exc)
                {
                    Logger.Error("Problem beim Check der Netzverbindung: " + exc.Message);
                    IsOnline = false;
                }
            }
        }

        #region INetworkConnectionAvailability Members

        public event OnlineStateChanged OnlineStateChangedEvent;

        public bool IsOnline
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Example: connected but forced offline reads false, and clearing the override
                    // makes it true again without a new check.
                    return _isOnline && !_userForceOffline;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _isOnline = value;
                    // The event carries the combined value, not the raw value just assigned.
                    OnOnlineStateChanged(IsOnline);
                }
            }
        }

        public bool UserForceOffline
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _userForceOffline;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _userForceOffline = value;
                    OnOnlineStateChanged(IsOnline);

                    //On Connect Ping the connection
                    if (!value)
                    {
                        _checker.CheckAsync();
                    }
                }
            }
        }

        public void Ping()
        {
            // The event carries the state from before the new check, which reports through the
            // checker's events later.
            OnOnlineStateChanged(IsOnline);

            //Das ping hat nix mit IsConnected zu tun, das aber prüfen wir IMMER wenn wir pingen
            if (!UserForceOffline)
            {
                _checker.CheckAsync();
            }
        }

        /// <summary>
        /// Raised synchronously on the calling thread; for check results that is the checker's
        /// callback thread.
        /// </summary>
        private void OnOnlineStateChanged(bool bOnlineState)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (OnlineStateChangedEvent != null)
                {
                    OnlineStateChangedEvent(bOnlineState);
                }
            }
        }

        #endregion
    }
}
