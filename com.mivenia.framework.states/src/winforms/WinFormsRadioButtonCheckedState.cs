using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// State that checks the mark of RadioButtons.
    /// </summary>
    public class WinFormsRadioButtonCheckedState : AbstractWinFormsChangeState<bool>
    {
        private readonly RadioButton _radioButton;

        /// <summary>
        /// State that checks the mark of RadioButtons.
        /// @param pControl The Control that should be observed.
        /// </summary>
        public WinFormsRadioButtonCheckedState(RadioButton radioButton) : this(radioButton, true)
        {
            // empty
        }

        /// <summary>
        /// State that checks the mark of RadioButtons.
        /// @param pControl The Control that should be observed.
        /// </summary>
        public WinFormsRadioButtonCheckedState(RadioButton radioButton, bool compareChecked) : base(radioButton)
        {
            _radioButton = radioButton;
            // A group of radio buttons needs one state per button; the default true means enabled
            // while this button is checked.
            CleanContent = compareChecked;
            IsEnabledInternal = InternalState;
            SubscribeToEvent(radioButton, "CheckedChanged", this.HandleCheckedChanged);
        }

        /// <summary>
        /// Setter for state.
        /// </summary>
        public bool CompareChecked
        {
            set
            {
                CleanContent = value;
                CheckStateChange();
            }
        }

        ///
        public override Control WatchedControl
        {
            get { return _radioButton; }
        }

        ///
        protected override bool DisplayedContent
        {
            get { return _radioButton.Checked; }
            set { _radioButton.Checked = value; }
        }

        ///
        protected sealed override bool InternalState
        {
            // Enabled when this button's mark equals CleanContent.
            get { return CleanContent == _radioButton.Checked; }
        }

        ///
        protected override void SetReason()
        {
            ChangeReasonInternal = _radioButton;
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
