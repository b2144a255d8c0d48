/*
 * Name-keyed registry of commands: register, check for, look up and unregister a command by its
 * name.
 */
using com.mivenia.framework.gui.command;

namespace com.mivenia.framework.gui.service.interfaces
{
    public interface ICommandCollection
    {
        void RegisterCommand(string commandName, Command cmd);
        bool HasCommand(string commandName);
        Command GetCommand(string commandName);
        void UnregisterCommand(string commandName);
    }
}
