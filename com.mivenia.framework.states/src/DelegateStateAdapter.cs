/*
 * Passes the state's enabled value to each IStateChangeSink through NotifyState, inverted per
 * target where registered so, both when a target is added and on every later change.
 */
namespace com.mivenia.framework.states
{
    /// <summary>
    /// This state adapter can control an implementation of IStateChangeSink.
    /// </summary>
    public class DelegateStateAdapter : AbstractStateAdapter<IStateChangeSink>
    {
        ///
        public DelegateStateAdapter(IState state) : base(state)
        {
        }

        ///
        protected override void AdjustInitialState(IStateChangeSink target, bool enabled)
        {
            // A new sink hears the current value at once, just as a later change would reach it.
            ProcessStateChange(target, enabled);
        }

        ///
        protected override void ProcessStateChange(IStateChangeSink target, bool enabled)
        {
            target.NotifyState(enabled);
        }
    }
}
