/*
 * Adds registration and removal of commands under a provider Id to the command lookup of
 * IDialogCommandProvider.
 */
using com.mivenia.framework.common;
using com.mivenia.framework.gui.command;

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface IDialogCommandManager : IDialogCommandProvider
    {
        void RegisterCommand(Id providerId, Command cmd);
        void UnregisterCommand(Id providerId, Command cmd);
    }
}
