using System.Windows.Forms;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.service.interfaces
{
  /// <summary>
  /// Dialog service through which a dialog adds its menu branch to the main menu and removes it again.
  /// </summary>
  public interface IMenuService : IDialogService, IApplicationService
  {
    void AddMenuStrip(ToolStripMenuItem menuItem);

    void RemoveMenuStrip(ToolStripMenuItem menuItem);
  }
}
