using System;
using System.Windows.Forms;

using com.mivenia.framework.common;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// Common base for states observing a Windows Forms control.
    /// </summary>
    public abstract class AbstractWinFormsState : AbstractState, IWinFormsState
    {
        /// <summary>
        /// While silent, control changes do not update the cached value or raise events.
        /// </summary>
        private bool _silent;

        /// <summary>
        /// Getter for internal state.
        /// </summary>
        protected abstract bool InternalState { get; }

        /// <summary>
        /// Used to refelect the state's change reason.
        /// </summary>
        protected abstract void SetReason();

        /// <summary>
        /// DesignerEnvironment.IsRunningInDesigner
        /// </summary>
        protected static bool IsRunningInDesigner
        {
            get { return DesignerEnvironment.IsRunningInDesigner; }
        }

        ///
        protected AbstractWinFormsState(Control control)
            : base(control != null ? control.Name : string.Empty)
        {
            if (control == null)
            {
                throw new ArgumentNullException("control");
            }
            _silent = false;
            // Control-backed states count as initialized from construction on.
            IsInitializedInternal = true;
        }

        ///
        public virtual bool Silent
        {
            get { return _silent; }
            set
            {
                _silent = value;
                if (!_silent)
                {
                    // Leaving silence re-reads the control so changes made while silent are
                    // reported.
                    CheckStateChange();
                }
            }
        }

        ///
        public virtual void QuitSilence()
        {
            // Unlike setting Silent to false, this does not re-check the control, so changes made
            // while silent stay unreported until the next event.
            _silent = false;
        }

        /// <summary>
        /// Checks for change of internal state and notifies if
        /// necessary.
        /// </summary>
        protected void CheckStateChange()
        {
            if (_silent)
            {
                return;
            }
            bool internState = InternalState;
            // Notifies only on a real change of value.
            if (IsEnabledInternal != internState)
            {
                IsEnabledInternal = internState;
                SetReason();
                try
                {
                    OnStateChanged();
                }
                finally
                {
                    ChangeReasonInternal = null;
                }
            }
        }

        /// <summary>
        /// Suppress this sort of event handling (occurs within VS.NET designer, just only because
        /// implementations inherits from AbstractWinFormsState)
        /// </summary>
        protected sealed override void SubscribeToEvent(object eventProvider, string eventName, Delegate eventHandler)
        {
          // In the designer no control events are hooked, so the state keeps its value from
          // construction.
          if (!IsRunningInDesigner)
          {
            base.SubscribeToEvent(eventProvider, eventName, eventHandler);
          }
        }
    }
}
