using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// State for CheckBox that registers/deregisters as event listener on
    /// CheckedChanged events that indicates changes.
    /// </summary>
    public class WinFormsCheckBoxCheckedState : AbstractWinFormsChangeState<bool>
    {
        private readonly CheckBox _checkBox;

        /// <summary>
        /// State for check box that registers/deregisters as event listener on
        /// CheckedChanged events that indicates changes.
        /// @param pControl The check box to manage.
        /// </summary>
        public WinFormsCheckBoxCheckedState(CheckBox checkBox) : this(checkBox, true)
        {
            // empty
        }

        /// <summary>
        /// State for check box that registers/deregisters as event listener on
        /// CheckedChanged events that indicates changes.
        /// @param pControl The check box to manage.
        /// @param pContent The initial content.
        /// </summary>
        public WinFormsCheckBoxCheckedState(CheckBox checkBox, bool compareChecked) : base(checkBox)
        {
            _checkBox = checkBox;
            // CleanContent is the checked value that counts as enabled; the default true means
            // enabled while checked.
            CleanContent = compareChecked;
            // Seeded before subscribing, so no event fires for the starting value.
            IsEnabledInternal = InternalState;
            SubscribeToEvent(checkBox, "CheckedChanged", this.HandleCheckedChanged);
        }

        /// <summary>
        /// Setter for state.
        /// </summary>
        public bool CompareChecked
        {
            set
            {
                // Changing the comparison value re-evaluates at once and may raise StateChanged.
                CleanContent = value;
                CheckStateChange();
            }
        }

        ///
        public override Control WatchedControl
        {
            get { return _checkBox; }
        }

        ///
        protected override bool DisplayedContent
        {
            get { return _checkBox.Checked; }
            set { _checkBox.Checked = value; }
        }

        ///
        protected sealed override bool InternalState
        {
            // Enabled when the box matches CleanContent, so false means enabled while unchecked.
            get { return CleanContent == _checkBox.Checked; }
        }

        ///
        protected override void SetReason()
        {
            ChangeReasonInternal = _checkBox;
        }

        /// <summary>
        /// CheckChanged occured, check for change of state.
        /// @param pSender The source of event.
        /// @param pArgs The missing argument (of type EventArgs).
        /// </summary>
        protected virtual void HandleCheckedChanged(object sender, System.EventArgs args)
        {
            CheckStateChange();
        }
    }
}
