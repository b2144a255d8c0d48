/*
 * Shows ErrorText through an ErrorProvider beside each target control while the state, inverted
 * per target where requested, is enabled, and clears it otherwise. Changing ErrorText reapplies
 * the current state to all targets at once.
 */
using System;
using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// A state adapter allowing ErrorProvider to watch controls.
    /// </summary>
    public class WinFormsErrorProviderAdapter : AbstractStateAdapter<Control>
    {
        private readonly ErrorProvider _errorProvider;
        private string _errorText;

        ///
        public WinFormsErrorProviderAdapter() : this(null, "")
        {
        }

        ///
        public WinFormsErrorProviderAdapter(IState state, string errorText)
            : this(state, errorText, new ErrorProvider())
        {
            // Only a provider created here is set to NeverBlink; a provider passed in keeps its
            // own BlinkStyle.
            _errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
        }

        ///
        public WinFormsErrorProviderAdapter(IState state, string errorText, ErrorProvider errorProvider)
            : base(state)
        {
            if (errorProvider == null)
            {
                throw new ArgumentNullException("errorProvider");
            }
            _errorProvider = errorProvider;
            ErrorText = errorText;
        }

        ///
        public string ErrorText
        {
            get { return _errorText; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _errorText = value;
                // With no state set, HandleStateChange returns at once, and the text is applied
                // when the state or targets are added later.
                HandleStateChange(null, null);
            }
        }

        ///
        protected override void AdjustInitialState(Control target, bool enabled)
        {
            ProcessStateChange(target, enabled);
        }

        ///
        protected override void ProcessStateChange(Control target, bool enabled)
        {
            // An empty string makes the ErrorProvider remove its icon from that control.
            _errorProvider.SetError(target, enabled ? ErrorText : string.Empty);
        }
    }
}
