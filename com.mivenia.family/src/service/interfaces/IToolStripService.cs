/*
 * Declares a dialog and application service that takes ToolStrip controls in and out, either one
 * at a time or as a list.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.service.interfaces
{
  public interface IToolStripService : IDialogService, IApplicationService
  {
    void AddToolstrip(ToolStrip strip);

    void AddToolstrips(List<ToolStrip> lstStrips);

    void RemoveToolstrip(ToolStrip strip);

    void RemoveToolstrips(List<ToolStrip> lstStrips);
  }
}
