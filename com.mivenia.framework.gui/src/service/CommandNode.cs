/*
 * Holds commands under string names, one per name; registering a name again replaces the earlier
 * command.
 */
using com.mivenia.framework.common;
using com.mivenia.framework.gui.service.interfaces;
using System.Collections.Generic;

namespace com.mivenia.framework.gui.service
{
    public class CommandNode : ICommandCollection
    {
        private readonly Dictionary<string, gui.command.Command> _commandCollection
            = new Dictionary<string, gui.command.Command>();

        public void RegisterCommand(string commandName, gui.command.Command cmd)
        {
            _commandCollection[commandName] = cmd;
        }

        public bool HasCommand(string commandName)
        {
            return _commandCollection.ContainsKey(commandName);
        }

        /// <summary>
        /// The Dictionary indexer throws KeyNotFoundException for an unregistered name, so call
        /// HasCommand first when the name may be absent.
        /// </summary>
        public gui.command.Command GetCommand(string commandName)
        {
            return _commandCollection[commandName];
        }

        /// <summary>
        /// Removing an unknown name does nothing.
        /// </summary>
        public void UnregisterCommand(string commandName)
        {
            _commandCollection.Remove(commandName);
        }
    }
}
