using com.mivenia.family.dialog.konstanten;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.dialog;

namespace com.mivenia.family.service.interfaces
{
  /// <summary>
  /// Dialog service of the main window: the current business object, the open file and its recent-files list.
  /// </summary>
  public interface ICurrentBoService : IDialogService, IApplicationService
  {
    DallaNorDialogNames.DallaNorDialog GetCurrentBusinessObject(DialogBase dlg);

    void ErgebnisVerwerfen(DialogBase dlg);

    void OpenFile(string fileName);

    void RebuildLastRecentFilesInRibbon();
  }
}
