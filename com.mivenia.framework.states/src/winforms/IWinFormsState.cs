namespace com.mivenia.framework.states.winforms{
    /// <summary>
    /// Winforms are often weird. For the boolean state winforms have a special property "Silent"
    /// which will cause them to be treated as if they never change.
    /// For an example, consider the tristate from the world of winforms.
    /// This usually isn't really 3 different states because someone somewhere has to make that decision
    /// about what "3-state" means to the business value proposition.<br/>
    /// So silent is a way in which you can ignore the tri-state in the winforms and
    /// Manage the decisions in the 'real' state yourself.
    /// CheckState != Indeterminite IsSilent = true; Else if(CheckState==Indeterminite) IsSilent=false Nullable(CheckState) == null;
    /// This causes the state to act as if it just got set without triggering the 'changing'
    /// </summary>
    public interface IWinFormsState : IState{
        /// <summary>
        /// While true, the state is meant to act as if it never changes.
        /// </summary>
        bool Silent { get; set; }
        /// <summary>
        /// Stop being silent.
        /// </summary>
        void QuitSilence();
    }
}
