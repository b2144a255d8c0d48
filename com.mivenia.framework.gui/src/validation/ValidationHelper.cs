/*
 * Extension methods on IMiveniaErrorProvider for direct checks of controls. Each tests one
 * condition, and on failure it reports the given resource text on the control and returns false;
 * on success nothing is shown and true is returned. Empty content and unassigned values are shown
 * as warnings, while a date control with a syntax error is shown as an error.
 */
using System;
using System.Windows.Forms;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.databinding.interfaces;

namespace com.mivenia.framework.gui.validation
{
    public static class ValidationHelper
    {

        public static bool ValidateMandatory(this IMiveniaErrorProvider errorProvider, Control control, Func<Control, string> getContent, string resource)
        {
            if (string.IsNullOrEmpty(getContent(control)))
            {
                errorProvider.ShowValidationWarning(control, resource);
                return false;
            }

            return true;
        }

        public static bool ValidateAssigned(this IMiveniaErrorProvider errorProvider, Control control, object assigned, string resource)
        {
            if (assigned == null)
            {
                errorProvider.ShowValidationWarning(control, resource);
                return false;
            }

            return true;
        }

        public static bool ValidateDateControl(this IMiveniaErrorProvider errorProvider, DateControl control, string resource)
        {
            if (control.HasSyntaxError)
            {
                errorProvider.ShowValidationError(control, resource);
                return false;
            }

            return true;
        }
    }
}
