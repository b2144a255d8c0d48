using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.gui.dialog.interfaces
{
    public interface IDialogWechselService : IApplicationService
    {
        /// <summary>
        /// The bool result tells whether the switch to dialogName succeeded.
        /// </summary>
        bool Dialogwechsel(string dialogName);

        /// <summary>
        /// control to focus may be null, 
        /// if so, the first focusable control is focused
        /// </summary>
        bool Dialogwechsel(string dialogName, string controlToFocus);

        bool DialogwechselWithContext(string dialogName, object context);
    }
}
