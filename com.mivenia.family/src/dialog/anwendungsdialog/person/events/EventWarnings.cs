/*
 * Applies only when the highest severity found is Warning. It then asks a yes/no question, and
 * Confirmed is true only when the user answers Yes.
 */
using System.Windows.Forms;

using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.validation.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person.events
{
  internal class EventWarnings : IValidationIssue
  {
    private readonly Severity maxSeverity;

    public EventWarnings(Severity maxSeverity)
    {
      this.maxSeverity = maxSeverity;
    }

    public bool Applies()
    {
      return maxSeverity == Severity.Warning;
    }

    public bool Confirmed()
    {
      return XMessageBox.Show(hg.hqn(92920), hg.hqn(92732), MessageBoxButtons.YesNo) == DialogResult.Yes;
    }
  }
}
