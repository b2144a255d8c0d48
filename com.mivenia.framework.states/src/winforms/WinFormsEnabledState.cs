using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// State that observes Enabled states.
    /// </summary>
    public class WinFormsEnabledState : AbstractWinFormsState
    {
        private readonly Control _control;

        /// <summary>
        /// State that observes Enabled states.
        /// @param pControl The Control that should be observed.
        /// </summary>
        public WinFormsEnabledState(Control control) : base(control)
        {
            _control = control;
            // Mirrors the control's Enabled flag, which is also false while a parent is disabled.
            IsEnabledInternal = InternalState;
            SubscribeToEvent(_control, "EnabledChanged", this.HandleEnabledChanged);
        }

        ///
        protected override bool InternalState
        {
            get { return _control.Enabled; }
        }

        ///
        protected override void SetReason()
        {
            ChangeReasonInternal = _control;
        }

        /// <summary>
        /// Handles Enabled change events.
        /// @param pSender The event source.
        /// @param pArgs The event.
        /// </summary>
        protected virtual void HandleEnabledChanged(object sender, System.EventArgs args)
        {
            CheckStateChange();
        }
    }
}
