namespace com.mivenia.framework.gui.dialog.interfaces
{
    /// <summary>
    /// The interface is implemented by a derived dialog class
    /// </summary>
    public interface IWizardDialog
    {
        /// <summary>
        /// Activates/deactivates a IWizardStepDialog
        /// </summary>
        void EnableWizardStep( string resIdWizard, bool bEnable );

        /// <summary>
        /// Navigates to the first IWizardStepDialog.
        /// </summary>
        void NavigateToFirstWizardStep();

        /// <summary>
        /// Activates the child Dialog, her through the resIdWizard is identified.
        /// if the current dialog has the same resIdWizard
        /// nothing is navigated. 
        /// </summary>
        void NavigateToWizardStep( string resIdWizard );

        /// <summary>
        /// Called by the child dialog IWizardStepDialog to save
        /// the state. 
        /// </summary>
        /// <returns></returns>
        bool SaveState();
    }
}
