namespace com.mivenia.framework.gui.dialog.interfaces
{
    /// <summary>
    /// This Interface should be implemented by the child dialog derived from IWizardDialog
    /// </summary>
    public interface IWizardStepDialog
    {
        /// <summary>
        /// Called by the conatining IWizardDialog to initiate the navigation
        /// to the next step
        /// </summary>
        bool NextDialog();
        
        /// <summary>
        /// Called by the conatining IWizardDialog to initiate the navigation
        /// to the previos step
        /// </summary>
        bool PrevDialog();
        
        /// <summary>
        /// Called by the containing IWizardDialog to initiate the finish of the wizard
        /// </summary>
        bool FinishWizard();
    }
}
