/*
 * Carries the result of an asynchronous connection check. Both flags are read through
 * RaiseExceptionIfNecessary, so reading them throws TargetInvocationException wrapping Error, or
 * InvalidOperationException when the check was cancelled. Code must test Error and Cancelled
 * before reading them.
 */
using System;
using System.ComponentModel;

namespace com.mivenia.framework.common.web
{
    public class CheckAsyncCompletedEventArgs : AsyncCompletedEventArgs
    {
        // Fields
        private readonly bool _isConnectedValue;
        private readonly bool _isInternetAvailableValue;

        public bool IsConnected
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _isConnectedValue;
            }
        }
        public bool IsInternetAvailable
        {
            get
            {
                RaiseExceptionIfNecessary();
                return _isInternetAvailableValue;
            }
        }

        public CheckAsyncCompletedEventArgs(bool isConnected, bool isInternetAvailable, Exception e, bool canceled, object state)
            : base(e, canceled, state)
        {
            _isConnectedValue = isConnected;
            _isInternetAvailableValue = isInternetAvailable;
        }
    }
}
