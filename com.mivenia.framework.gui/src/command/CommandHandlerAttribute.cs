/*
 * Marks a method as a handler for the command with the given name; IsOverloadedHandler is false
 * unless the two-argument constructor passes true.
 */
using System;

namespace com.mivenia.framework.gui.command
{
    /// <summary>
    /// AllowMultiple lets one method carry several of these attributes and so handle several
    /// commands.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class CommandHandlerAttribute : Attribute
    {
        private readonly string _commandName;
        private readonly bool _isOverloadedHandler;

        public CommandHandlerAttribute(string commandName)
        {
            _commandName = commandName;
            _isOverloadedHandler = false;
        }

        public CommandHandlerAttribute(string commandName, bool isOverloaded)
        {
            _commandName = commandName;
            _isOverloadedHandler = isOverloaded;
        }

        public string CommandName
        {
            get { return _commandName; }
        }

        public bool IsOverloadedHandler
        {
            get { return _isOverloadedHandler; }
        }

    }
}
