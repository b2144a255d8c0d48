/*
 * Signature for marking a control according to a validation severity, matching the MarkControl
 * method of IAdviceDialog.
 */
using com.mivenia.framework.common.validation;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.dialog
{
    public delegate void MarkControlDelegate( Control c, Severity severity );
}
