// Stand-in for Elegant.Ui: a named command that ribbon buttons bind to through their CommandName.
using System;
using System.Collections.Generic;

namespace Elegant.Ui
{
    public class Command
    {
        private static readonly Dictionary<string, Command> named = new Dictionary<string, Command>();

        private bool enabled = true;

        public Command(string name)
        {
            Name = name;
            if (name != null)
            {
                named[name] = this;
            }
        }

        /// <summary>Raised with the command as sender when its Enabled changes.</summary>
        internal static event EventHandler EnabledChanged;

        public event EventHandler<CommandExecutedEventArgs> Executed;

        /// <summary>The name a button gives as its CommandName to be bound to this command.</summary>
        public string Name { get; }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (enabled == value)
                {
                    return;
                }
                enabled = value;
                EnabledChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        internal static Command Find(string name)
        {
            return name != null && named.TryGetValue(name, out Command command) ? command : null;
        }

        internal void Execute(Control invoker)
        {
            Executed?.Invoke(this, new CommandExecutedEventArgs(invoker));
        }
    }

    public class CommandExecutedEventArgs : EventArgs
    {
        internal CommandExecutedEventArgs(Control invoker)
        {
            Invoker = invoker;
        }

        /// <summary>The control that was clicked.</summary>
        public Control Invoker { get; }
    }
}
