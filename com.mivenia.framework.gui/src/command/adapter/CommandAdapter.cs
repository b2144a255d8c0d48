/*
 * Wires named events of invoker objects to this adapter through reflection. Every firing goes to a
 * single routing method that prefers an overload handler over ExecuteCommand. Each bound command's
 * Changed event feeds a virtual hook, and that hook is called once at bind time so subclasses can
 * push the command's current state to the invokers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace com.mivenia.framework.gui.command.adapter
{
    /// <summary>
    /// Verbindet Invoker (Menüeinträge, Schaltflächen …) mit einem Kommando: ihre Ereignisse lösen
    /// ExecuteCommand aus, oder einen überladenden Handler; Statusänderungen des Kommandos
    /// erreichen die Invoker über OnCommandChanged.
    /// </summary>
    public class CommandAdapter
    {
        /// <summary>
        /// The event-name list may hold a name twice if AddInvoker is called twice with it, and
        /// each call adds another subscription.
        /// </summary>
        private readonly Dictionary<object, List<string>> _invokerToEventsMap = new Dictionary<object, List<string>>();
        private readonly List<Command> _commands = new List<Command>();
        private EventHandler _overloadHandler;

        public event EventHandler ExecuteCommand;

        public CommandAdapter()
        {
        }

        public CommandAdapter(object invoker)
        {
            // Registers the invoker with no events. It appears in Invokers, but none of its events
            // reach the adapter until AddInvoker is called.
            _invokerToEventsMap[invoker] = new List<string>();
        }

        public CommandAdapter(object invoker, string eventName)
        {
            AddInvoker(invoker, eventName);
        }

        public IEnumerable<object> Invokers
        {
            get { return _invokerToEventsMap.Keys; }
        }

        public Dictionary<object, List<string>> InvokerToEventsMap
        {
            get { return _invokerToEventsMap; }
        }

        public void AddInvoker(object invoker, string eventName)
        {
            List<string> events;
            if (!_invokerToEventsMap.TryGetValue(invoker, out events))
            {
                events = new List<string>();
                _invokerToEventsMap[invoker] = events;
            }
            // The named public event is looked up on the invoker's runtime type. An unknown name
            // throws after the invoker has already been entered into the map.
            EventInfo eventInfo = invoker.GetType().GetEvent(eventName);
            if (eventInfo == null)
            {
                throw new ArgumentException("Invoker " + invoker.GetType() + " has no event " + eventName);
            }
            // The handler is created for the event's own handler type and bound to OnInvokerEvent
            // on this adapter. The event name is recorded only after the subscription succeeds.
            eventInfo.AddEventHandler(invoker, Delegate.CreateDelegate(eventInfo.EventHandlerType, this, nameof(OnInvokerEvent)));
            events.Add(eventName);
        }

        private void OnInvokerEvent(object sender, EventArgs e)
        {
            // An overload handler replaces ExecuteCommand completely. When neither is set, the
            // firing is ignored.
            if (_overloadHandler != null)
            {
                _overloadHandler(sender, e);
            }
            else if (ExecuteCommand != null)
            {
                ExecuteCommand(sender, e);
            }
        }

        /// <summary>
        /// Only one overload handler is kept; a second call replaces the first.
        /// </summary>
        public virtual void OverloadEventHandlers(EventHandler commandHandler)
        {
            _overloadHandler = commandHandler;
        }

        public virtual void RestoreBaseEventHandlers()
        {
            _overloadHandler = null;
        }

        public void BindCommand(Command command)
        {
            _commands.Add(command);
            command.Changed += OnCommandChanged;
            // Called at once, so the invokers receive the command's current state before any
            // change is raised.
            OnCommandChanged(command);
        }

        public void UnbindCommand(Command command)
        {
            // Leaves the invoker subscriptions untouched; only this command's changes stop
            // arriving.
            command.Changed -= OnCommandChanged;
            _commands.Remove(command);
        }

        private void OnCommandChanged(object sender, EventArgs e)
        {
            // The sender is cast to Command, so a sender of any other type throws an
            // InvalidCastException.
            OnCommandChanged((Command)sender);
        }

        /// <summary>
        /// Überträgt den Status des Kommandos auf die Invoker.
        /// </summary>
        protected virtual void OnCommandChanged(Command command)
        {
        }
    }
}
