using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.dialog;

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface IApplicationStatusFacilityService
    {
        event CountErrorsChangedEvent CountErrorsChanged;
        event CountInfosChangedEvent CountInfosChanged;
        event CountWarningsChangedEvent CountWarningsChanged;
        string ErrorToolTip
        {
            get;
        }

        int CountErrors
        {
            get;
        }

        string InfoToolTip
        {
            get;
        }

        int CountInfos
        {
            get;
        }

        string WarningToolTip
        {
            get;
        }

        int CountWarnings
        {
            get;
        }

        /// <summary>
        /// Sets focus to the next control, this the one after the specified
        /// control counted over all controls of type needed (and only this).
        /// counting done over all open dialogs.
        /// </summary>
        DialogBase NextErrorDialog(DialogBase dlg);

        /// <summary>
        /// Steps the same way as NextErrorDialog, but for infos and warnings.
        /// </summary>
        DialogBase NextInfoDialog(DialogBase dlg);

        DialogBase NextWarningDialog(DialogBase dlg);

        /// <summary>
        /// Dialogs report their count for one severity here, the same figure the per-dialog count
        /// events carry.
        /// </summary>
        void NoticeAdviceStatus(DialogBase dlg, Severity severity, int count);
        
        /// <summary>
        /// Returns the highest severity reported for dlg.
        /// </summary>
        Severity GetMaximalSeverity(DialogBase dlg);
    }
}
