using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms{
    /// <summary>
    /// When the watched state is enabled, the control's 'visible' property is set to true. When disabled it is set to false
    /// </summary>
    public class WinFormsVisibleAdapter : AbstractStateAdapter<Control>{

        public WinFormsVisibleAdapter(){}

        public WinFormsVisibleAdapter(IState state) : base(state){}

        /// <summary>
        /// Applies the current state to a target as soon as it is attached, so it does not wait for
        /// the first change.
        /// </summary>
        protected override void AdjustInitialState(Control target, bool enabled){
            ProcessStateChange(target,enabled);
        }

        protected override void ProcessStateChange(Control target, bool visible){
            // Enabled shows the control and disabled hides it; inversion, if any, is left to the
            // base class.
            target.Visible = visible;
        }
    }
}
