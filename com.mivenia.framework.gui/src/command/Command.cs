/*
 * Represents a named action whose Status gates execution and whose UI triggers are wired through
 * CommandAdapter objects. AddInvoker asks the root ICommandAdapterMapService for an adapter that
 * fits the invoker's type and registers the invoker and event name on it. AddCommandAdapter then
 * subscribes OnExecuteAction to the adapter's ExecuteCommand event. When the adapter fires,
 * OnExecuteAction forwards to the ExecuteAction handlers only while the status is Enabled. Execute
 * takes the same path directly and also records the command in the static LastRecentExecuted, and
 * Context attaches an object to the command for the span of a using block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.command.adapter;

namespace com.mivenia.framework.gui.command
{
    public class Command
    {
        #region Member

        /// <summary>
        /// Shared by every Command and set only by Execute, so runs started through an adapter
        /// leave it unchanged.
        /// </summary>
        private static Command _lastRecentExecuted;
        private readonly List<CommandAdapter> _lstAdapters = new List<CommandAdapter>();
        /// <summary>
        /// Starts at -1; this class only stores it through Number and never reads it.
        /// </summary>
        private int _number = -1;
        private CommandStatus _status;
        private readonly string _name;
        /// <summary>
        /// Set through CommandContext and read by handlers via InContextOf; it is null outside a
        /// context.
        /// </summary>
        private object _commandContext;

        #endregion

        #region Konstruktor

        public Command(string name)
        {
            _name = name;
        }

        #endregion

        #region IDisposable - Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposing detaches every adapter, which unsubscribes this command from their events; the
        /// false path does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                RemoveCommandAdapters();
            }
        }

        #endregion

        #region Properties

        public string Name
        {
            get { return _name; }
        }

        public CommandStatus Status
        {
            get
            {
                return _status;
            }
            // Changed fires only when the value actually differs, so assigning the current status
            // again raises nothing.
            set
            {
                CommandStatus oldStatus = _status;
                _status = value;
                if (oldStatus != value)
                    OnChanged();
            }
        }

        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }

        #endregion

        #region Public Static Eigenschaften

        public static Command LastRecentExecuted
        {
            get { return _lastRecentExecuted; }
        }

        #endregion


        #region Public ~ Methoden


        /// <summary>
        /// A command that is not Enabled is ignored without raising anything, and
        /// LastRecentExecuted changes only for enabled ones.
        /// </summary>
        public virtual void Execute()
        {
            if (_status == CommandStatus.Enabled)
            {
                _lastRecentExecuted = this;
                OnExecuteAction(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Passes the handler to each adapter already added; RestoreBaseCommandAdapter reverses it
        /// the same way, adapter by adapter.
        /// </summary>
        public virtual void OverloadCommandAdapter(EventHandler commandHandler)
        {
            foreach (CommandAdapter adapter in _lstAdapters)
                adapter.OverloadEventHandlers(commandHandler);
        }

        public virtual void RestoreBaseCommandAdapter()
        {
            foreach (CommandAdapter adapter in _lstAdapters)
                adapter.RestoreBaseEventHandlers();
        }

        /// <summary>
        /// Unsubscribes, unbinds and drops the adapter; for an adapter that was never added, the
        /// unsubscribe and the list removal have no effect.
        /// </summary>
        public virtual void RemoveCommandAdapter(CommandAdapter adapter)
        {
            adapter.ExecuteCommand -= OnExecuteAction;
            adapter.UnbindCommand(this);
            _lstAdapters.Remove(adapter);
        }

        /// <summary>
        /// There is no duplicate check, so adding the same adapter twice subscribes OnExecuteAction
        /// twice and one trigger then runs the handlers twice.
        /// </summary>
        public virtual void AddCommandAdapter(CommandAdapter adapter)
        {
            adapter.ExecuteCommand += OnExecuteAction;
            adapter.BindCommand(this);
            _lstAdapters.Add(adapter);
        }

        public virtual void AddInvoker(object invoker, string eventName)
        {
            // Bestimmen des CommandAdapters anahand des InvokerTyp
            ICommandAdapterMapService commandAdapaterMapService =
                Application.Instanz.GetRootService<ICommandAdapterMapService>();
            Type type = invoker.GetType();
            CommandAdapter adapter = commandAdapaterMapService.CreateAdapter(type);
            // Throws when the map service has no adapter for the invoker's concrete type.
            if (adapter == null)
                throw new Exception("Cannot Get Command Adapter for type: " + type);
            adapter.AddInvoker(invoker, eventName);
            AddCommandAdapter(adapter);
        }

        /// <summary>
        /// Moves every invoker and event name from cmdSource onto this command, with a separate new
        /// adapter for each invoker-event pair; for example, one source adapter holding two
        /// invokers with one event each yields two adapters here. The source adapters are collected
        /// first and removed after the loop, because removing them from cmdSource._lstAdapters
        /// while it is being enumerated would throw. If adapter creation throws midway, the pairs
        /// already moved stay here and cmdSource keeps all its adapters.
        /// </summary>
        public virtual void AddInvoker(Command cmdSource)
        {
            ICommandAdapterMapService commandAdapaterMapService = Application.Instanz.GetRootService<ICommandAdapterMapService>();
            List<CommandAdapter> lstToRemove = new List<CommandAdapter>();
            foreach (CommandAdapter adapter in cmdSource._lstAdapters)
            {
                foreach (object invoker  in adapter.Invokers)
                {
                    foreach (string eventName in adapter.InvokerToEventsMap[invoker])
                    {
                        CommandAdapter adapterToAdd = commandAdapaterMapService.CreateAdapter(invoker.GetType());
                        if (adapterToAdd == null)
                            throw new Exception("Cannot Get Command Adapter for type: " +
                                                invoker.GetType());
                        adapterToAdd.AddInvoker(invoker, eventName);
                        AddCommandAdapter(adapterToAdd);
                    }
                }
                lstToRemove.Add(adapter);
            }
            foreach(CommandAdapter adapter in lstToRemove)
                cmdSource.RemoveCommandAdapter(adapter);
        }

        /// <summary>
        /// Prüfen ob für das Kommando ein Handler registriert wurde.
        /// </summary>
        /// <param name="target">CommandTarget</param>
        /// <param name="methodInfo">Die zu überprüfende Methode auf diesem Target</param>
        /// <returns>true, wenn schon registriert, sonst false</returns>
        public bool IsHandlerRegistered(object target, MethodInfo methodInfo)
        {
            if (ExecuteAction != null)
            {
                foreach (Delegate del in ExecuteAction.GetInvocationList())
                {
                    // A handler matches only on the same target instance and the same method;
                    // static handlers have a null Target.
                    if (del.Target == target && del.Method == methodInfo)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the context at once and clears it to null when the returned object is disposed;
        /// with nested contexts, the inner Dispose clears it to null instead of restoring the outer
        /// one.
        /// </summary>
        public IDisposable Context(object commandContext)
        {
            return new CommandContext(this, commandContext);
        }

        public object InContextOf()
        {
            return _commandContext;
        }

        internal void SetContext(object context)
        {
            _commandContext = context;
        }

        #endregion

        public void ResetContext()
        {
            _commandContext = null;
        }

        #region Private ~ Methoden
        private void RemoveCommandAdapters()
        {
            // Iterates over a copy because RemoveCommandAdapter removes items from _lstAdapters.
            foreach (CommandAdapter adapter in _lstAdapters.ToList())
            {
                RemoveCommandAdapter(adapter);
            }
        }
        #endregion

        #region Events

        public event EventHandler Changed;
        public event EventHandler ExecuteAction;

        /// <summary>
        /// The incoming sender is replaced by this command, so handlers never see which adapter
        /// fired.
        /// </summary>
        protected virtual void OnExecuteAction(object sender, EventArgs e)
        {
            if (_status == CommandStatus.Enabled)
            {
                if (ExecuteAction != null)
                {
                    ExecuteAction(this, e);
                }
            }
        }

        protected virtual void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }
    }
    #endregion
}
