using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace com.mivenia.framework.states
{
    /// <summary>
    /// A common implementation of a StateAdapter supporting
    /// special features.
    /// </summary>
    public abstract class AbstractStateAdapter<T> : IStateAdapter<T> where T : class // struct not working with _targets.Add
    {
        private IState _state;
        private string _name;
        /// <summary>
        /// Maps each target to its invert flag. A target added twice keeps only its latest flag and
        /// is driven once per change.
        /// </summary>
        private readonly IDictionary<T, bool> _targets = new Dictionary<T, bool>();
        private readonly EventHandler _eventHandler;

        ///
        protected AbstractStateAdapter()
        {
            _state = null;
            _name = "";
            // Created once and kept, so the same delegate instance can later be removed from the
            // old state.
            _eventHandler = this.HandleStateChange;
        }

        ///
        protected AbstractStateAdapter(IState state) : this()
        {
            this.State = state;
        }

        ///
        protected AbstractStateAdapter(IState state, string pName) : this()
        {
            this.State = state;
            this.Name = pName;
        }

        ///
        public virtual string Name
        {
            get { return _name; }
            set
            {
                // Null is rejected so Name is never null; the default is an empty string.
                if (value == null) throw new ArgumentNullException("value");
                this._name = value;
            }
        }

        ///
        public virtual IState State
        {
            get { return _state; }
            set
            {
                // Unhook from the previous state first, or its changes would keep driving our
                // targets.
                if (_state != null)
                {
                    // remove ourselves from the old state
                    TypeDescriptor.GetEvents(_state)["StateChanged"].RemoveEventHandler(_state, _eventHandler);
                }
                // Assigning null detaches this adapter and leaves every target at its last value.
                _state = value;
                if (_state != null)
                {
                    // add to new state
                    TypeDescriptor.GetEvents(_state)["StateChanged"].AddEventHandler(_state, _eventHandler);

                    // we need to adjust all our targets again
                    // since they may differ by initial state!
                    foreach (KeyValuePair<T, bool> target in _targets)
                    {
                        T targetObject = target.Key;
                        bool invert = target.Value;

                        // Inverted targets get the opposite value: with IsEnabled true, an
                        // inverted target receives false.
                        bool targetState = invert ? !_state.IsEnabled : _state.IsEnabled;

                        AdjustInitialState(targetObject, targetState);
                    }
                }
            }
        }

        ///
        ICollection<T> IStateAdapter<T>.Targets
        {
            // Returns the live key collection, so it reflects later Add and Remove calls.
            get { return _targets.Keys; }
        }

        ///
        public virtual void Add(T target)
        {
            this.Add(target, false);
        }

        ///
        public virtual void AddInvert(T target)
        {
            this.Add(target, true);
        }

        ///
        public virtual void Add(T target, bool invert)
        {
            // Null is rejected because Dictionary keys may not be null.
            if (target == null) throw new ArgumentNullException("target");

            // immediately handle inital state
            if (_state != null)
            {
                bool targetState = invert ? !_state.IsEnabled : _state.IsEnabled;
                AdjustInitialState(target, targetState);
            }
            // Stored after the adjustment, so an exception from AdjustInitialState leaves the
            // target unregistered.
            _targets[target] = invert;
        }

        ///
        public virtual void Remove(T target)
        {
            // Removing leaves the target at its last value; an unknown target is ignored.
            _targets.Remove(target);
        }

        /// <summary>
        /// Setting the initial state if the target differs from the state
        /// of the associated <see cref="IState">IState</see>.
        /// </summary>
        protected abstract void AdjustInitialState(T target, bool enabled);

        /// <summary>
        /// This method is notified for every relevant state change. This may be
        /// after the initial processing.
        /// </summary>
        protected abstract void ProcessStateChange(T target, bool enabled);

        /// <summary>
        /// The state has changed so update all relevant changes.
        ///
        /// @param pSource The source that raised the event.
        /// @param pArgs The arguments.
        /// </summary>
        protected virtual void HandleStateChange(object source, EventArgs args)
        {
            // Also called with null arguments by subclasses after a setting changes; with no state
            // attached it does nothing.
            if (_state == null) return;
            bool state = _state.IsEnabled;

            foreach (KeyValuePair<T, bool> target in _targets)
            {
                T targetObject = target.Key;
                bool invert = target.Value;

                bool targetState = invert ? !state : state;

                ProcessStateChange(targetObject, targetState);
            }
        }
    }
}
