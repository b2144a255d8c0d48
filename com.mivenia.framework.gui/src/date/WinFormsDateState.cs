/*
 * Tracks whether a DateControl still shows the content it had when this state was created. The
 * constructor captures Content as CleanContent. Each ContentChanged from the control leads to
 * CheckStateChange, which evaluates InternalState against the current Content.
 */
using com.mivenia.framework.common;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.states;
using com.mivenia.framework.states.winforms;
using System;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.date
{
    public sealed class WinFormsDateState : AbstractWinFormsChangeState<string>
    {
        private readonly DateControl _dateControl;

        public WinFormsDateState(DateControl control) : base(control)
        {
            _dateControl = control;
            Assert.AssertNotNull(_dateControl, "_dateControl must not be null");
            CleanContent = _dateControl.Content;
            IsEnabledInternal = InternalState;
            // The event is named by a string here, so renaming DateControl.ContentChanged needs a
            // matching change here.
            SubscribeToEvent(control, "ContentChanged", new EventHandler(HandleContentChange));
        }

        protected override bool InternalState
        {
            get
            {
                string str = GetContentFromControl();
                // True while unchanged: with a non-empty clean content the strings must match
                // exactly, and with an empty one the control must be empty too; clean "" and typed
                // "1" gives false.
                return ((!String.IsNullOrEmpty(CleanContent))
                    ? CleanContent.Equals(str)
                    : (str.Length == 0));
            }
        }

        protected override void SetReason()
        {
            ChangeReasonInternal = _dateControl;
        }

        public override System.Windows.Forms.Control WatchedControl
        {
            get { return _dateControl; }
        }

        protected override string DisplayedContent
        {
            get { return _dateControl.Description; }
            set
            {
                // Clearing the pending invalid input first keeps Display from putting old invalid
                // text back when the new value is empty or null.
                _dateControl.ClearError();
                _dateControl.Description = value;
            }
        }

        private void HandleContentChange(Object sender, EventArgs args)
        {
            CheckStateChange();
        }

        private string GetContentFromControl()
        {
            var str = _dateControl.Content;
            // Maps null to an empty string so InternalState can read Length.
            return !String.IsNullOrEmpty(str)
                       ? str
                       : String.Empty;
        }
    }
}
