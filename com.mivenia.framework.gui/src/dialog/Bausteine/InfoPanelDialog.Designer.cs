using System.Windows.Forms;

using com.mivenia.framework.common.validation;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog.interfaces;

namespace com.mivenia.framework.gui.dialog.Bausteine
{
    public partial class InfoPanelDialog
    {
        private Panel _panelInfo;
        private Panel _panelDialog;
    }
}
