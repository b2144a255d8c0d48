/*
 * Looks up commands by name for an Id, either on that Id directly or through its hierarchy, or on
 * the current dialog. The Has variants test for a command and the Find and Get variants return it,
 * and IsKnownId tells whether an Id is known.
 */
using com.mivenia.framework.common;
using com.mivenia.framework.gui.command;

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface IDialogCommandProvider
    {
        bool HasCommandInHierarchy(Id id, string commandName);
        Command FindCommandInHierarchy(Id id, string commandName);

        bool HasCommandDirect(Id id, string commandName);
        Command GetCommandDirect(Id id, string commandName);

        Command GetCommandOfCurrentDialog(string commandName);
        
        bool IsKnownId(Id id);
    }
}
