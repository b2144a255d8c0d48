/*
 * Holds one boolean that callers set directly and raises StateChanged only when it really changes.
 * A new or reset state counts as uninitialized, so the first SetEnabled notifies even when the
 * value is false. The reason passed in is visible through ChangeReason only while handlers run.
 */
namespace com.mivenia.framework.states
{
    /// <summary>
    /// This is the simple state implementation. It isn't more than a container
    /// for boolean value 'isEnabled'.
    /// </summary>
    public sealed class SimpleState : AbstractState, IMutableState
    {
        ///
        public SimpleState(string name) : base(name)
        {
            ResetIntern();
        }


        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name='isEnabled'>
        /// If state is enabled.
        /// </param>
        public SimpleState(bool isEnabled, string name)
            : this(name)
        {
            SetEnabled(isEnabled);
        }


        ///
        public void SetEnabled(bool enabled)
        {
            SetEnabled(enabled, null);
        }

        ///
        public void SetEnabled(bool enabled, object reason)
        {
            // Example: after construction SetEnabled(false) notifies because the state is
            // uninitialized; a second SetEnabled(false) does nothing.
            if (!IsInitializedInternal || IsEnabledInternal != enabled)
            {
                IsInitializedInternal = true;
                IsEnabledInternal = enabled;
                ChangeReasonInternal = reason;
                try
                {
                    OnStateChanged();
                }
                finally
                {
                    // Cleared in finally so a reason never outlives its own notification, even
                    // when a handler throws.
                    ChangeReasonInternal = null;
                }
            }
        }

        ///
        public void Reset()
        {
            // Reset raises no event, so listeners keep the last value they saw until the next
            // SetEnabled.
            ResetIntern();
        }

        ///
        private void ResetIntern()
        {
            IsInitializedInternal = false;
            IsEnabledInternal = false;
        }
    }
}
