/*
 * Sets a suspended flag for the lifetime of a using block: the constructor calls
 * setSuspended(true) at once, and Dispose resets it, then runs the follow-up action.
 */
using System;

namespace com.mivenia.framework.common.context
{
    public class Suspension : IDisposable
    {
        private readonly Action _afterSuspension;
        private readonly Action<bool> _setSuspended;

        public Suspension(Action afterSuspension, Action<bool> setSuspended)
        {
            _afterSuspension = afterSuspension;
            _setSuspended = setSuspended;
            _setSuspended(true);
        }

        public void Dispose()
        {
            // The flag is cleared first, so afterSuspension observes the unsuspended state.
            _setSuspended(false);
            _afterSuspension();
        }
    }
}
