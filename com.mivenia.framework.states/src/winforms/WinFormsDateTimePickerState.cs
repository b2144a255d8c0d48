using System;
using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// State for DateTimePicker with changes of the text (keyboard/combo).
    /// </summary>
    public class WinFormsDateTimePickerState : AbstractWinFormsChangeState<DateTime>
    {
        private readonly DateTimePicker _control;

        ///
        public WinFormsDateTimePickerState(DateTimePicker control)
            : this(control, control != null ? control.Value : DateTime.MinValue)
        {
            // empty
        }

        /// <summary>
        /// State for DateTimePicker with changes of the text (keyboard/combo).
        /// @param control The control, checked for changes.
        /// @param content The initial content.
        /// @throws ArgumentNullException if
        /// <code>control == null || content == DateTime.MinValue</code>.
        /// </summary>
        public WinFormsDateTimePickerState(DateTimePicker control, DateTime content) : base(control)
        {
            // DateTime.MinValue doubles as "no content" here; the one-argument constructor
            // passes the control's current value instead.
            if (content == DateTime.MinValue)
            {
                throw new ArgumentNullException("content");
            }
            _control = control;
            CleanContent = content;
            // Seeds the cached value before subscribing so the first TextChanged compares against
            // it.
            IsEnabledInternal = InternalState;
            SubscribeToEvent(control, "TextChanged", this.HandleTextChange);
        }

        ///
        public override Control WatchedControl
        {
            get { return _control; }
        }

        ///
        protected override DateTime DisplayedContent
        {
            get { return _control.Value; }
            set { _control.Value = value; }
        }

        ///
        protected override bool InternalState
        {
            get
            {
                DateTime state = GetDateTimeFromControl();
                // Enabled while the picker shows exactly the clean value, with time components
                // included in the comparison.
                return CleanContent.Equals(state);
            }
        }

        ///
        protected override void SetReason()
        {
            ChangeReasonInternal = _control;
        }

        /// <summary>
        /// Handles change events for text fields.
        /// @param pSender The event source.
        /// @param pArgs The event.
        /// </summary>
        protected virtual void HandleTextChange(object sender, EventArgs args)
        {
            CheckStateChange();
        }


        /// <summary>
        /// Returns a DateTime from control.
        /// </summary>
        /// <returns>DateTime from control</returns>
        protected DateTime GetDateTimeFromControl()
        {
            if (_control != null)
            {
                return _control.Value;
            }
            throw new Exception("Control in WinFormsDateTimePickerState is not DateTimePicker!");
        }
    }
}
