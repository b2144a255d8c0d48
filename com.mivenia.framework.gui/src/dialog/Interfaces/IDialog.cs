using System;

namespace com.mivenia.framework.gui.dialog.interfaces
{
    /// <summary>
    /// Base interface for IAdviceDialog and IWizardDialog.
    /// </summary>
    public interface IDialog : IDisposable
    {
        /// <summary>
        /// Identifies this dialog instance; IInstanceIdGenerator supplies unique ids.
        /// </summary>
        DialogInstanceId Id
        {
            get;
        }
    }
}
