using System;
using System.ComponentModel;
using System.Text;

namespace com.mivenia.framework.states
{
    /// <summary>
    /// A common implementation of a State guarding various
    /// things.
    /// </summary>
    public abstract class AbstractState : IState
    {
        private readonly string _name;
        private bool _isInitialized;
        private bool _isEnabled;
        private object _reason;

        ///
        protected AbstractState(string name)
        {
            // A null name is stored as an empty string, so Name and ToString never see null.
            _name = (name == null) ? string.Empty : name;
            // A new state is neither initialized nor enabled until a subclass sets both.
            _isInitialized = false;
            _isEnabled = false;
            _reason = null;
        }

        ///
        public event EventHandler StateChanged;

        ///
        public virtual string Name
        {
            get { return _name; }
        }

        ///
        public virtual bool IsInitialized
        {
            get { return _isInitialized; }
        }

        ///
        public virtual object ChangeReason
        {
            get { return _reason; }
        }

        ///
        public virtual bool IsEnabled
        {
            get { return _isEnabled; }
        }

        ///
        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder(base.ToString());
            buffer.Append("[name= ").Append(_name).
                Append(", isInitialized= ").Append(_isInitialized).
                Append(", isEnabled= ").Append(_isEnabled).
                Append(", reason= ").Append(_reason).Append("]");
            return buffer.ToString();
        }

        /// <summary>
        /// Accessor to setter and getter for initialization state.
        /// </summary>
        protected bool IsInitializedInternal
        {
            get { return this._isInitialized; }
            set { this._isInitialized = value; }
        }

        /// <summary>
        /// Acceccor to setter and getter for state.
        /// @param pEnabled TRUE, if state is equal to support,
        /// FALSE otherwise.
        /// </summary>
        protected bool IsEnabledInternal
        {
            // Reads through the virtual IsEnabled, so an override of IsEnabled changes what
            // subclasses see here, while the setter always writes the field.
            get { return IsEnabled; }
            set { this._isEnabled = value; }
        }

        /// <summary>
        /// Variant of getter and setter for reasons that caused change in state
        /// which only can be used by implementing classes.
        /// </summary>
        protected object ChangeReasonInternal
        {
            // Reads through the virtual ChangeReason; the setter writes the field directly.
            get { return ChangeReason; }
            set { _reason = value; }
        }

        /// <summary>
        /// Notifier for state changes.
        /// </summary>
        protected virtual void OnStateChanged()
        {
            // Raised synchronously, so ChangeReason still holds the value set by the caller while
            // handlers run.
            if (StateChanged != null) StateChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Registers event handler for changes.
        /// </summary>
        /// <param name='eventProvider'>
        /// The object on which the event is raised.
        /// </param>
        /// <param name='eventName'>
        /// The name as string of the event
        /// </param>
        /// <param name='eventHandler'>
        /// The event handler delegate.
        /// </param>
        protected virtual void SubscribeToEvent(object eventProvider, string eventName,
                                                Delegate eventHandler)
        {
            if (eventProvider == null)
            {
                throw new ArgumentNullException("eventProvider");
            }
            if (string.IsNullOrEmpty(eventName))
            {
                throw new ArgumentException("Invalid value '" + eventName + "'", "eventName");
            }
            if (eventHandler == null)
            {
                throw new ArgumentNullException("eventHandler");
            }

            // TypeDescriptor looks the event up by its string name, so a renamed event surfaces
            // here as an ArgumentException at runtime rather than at compile time.
            EventDescriptor eventInfo = TypeDescriptor.GetEvents(eventProvider)[eventName];
            if (eventInfo == null)
            {
                // Any argument check that fails throws before a handler is attached, so no
                // subscription is made.
                throw new ArgumentException("Event '" + eventName + "' on object '" + eventProvider +
                                            "' not found", "eventName");
            }
            // The handler is added and never removed here, so the provider keeps this state
            // reachable for as long as the provider lives.
            // A method group arrives as an Action; the event takes its own delegate type.
            eventInfo.AddEventHandler(eventProvider, Delegate.CreateDelegate(eventInfo.EventType, eventHandler.Target, eventHandler.Method));
        }
    }
}
