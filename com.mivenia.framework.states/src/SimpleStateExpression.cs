/*
 * Combines several states into one boolean, evaluated strictly left to right with no precedence:
 * the root value first, then each added state, optionally inverted, folded in with And, Or or Xor.
 * Three parallel lists hold operand, inversion and operation at the same index, and Add appends to
 * all three together. Each distinct operand is subscribed once; its StateChanged, or adding an
 * operand, reruns CheckState. CheckState recomputes the whole chain and raises this expression's
 * own StateChanged only when the result changes or the expression first becomes initialized,
 * passing on the operand's reason.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace com.mivenia.framework.states
{
    /// <summary>
    /// A simple implementation of IStateExpression.
    /// </summary>
    public sealed class SimpleStateExpression : AbstractState, IStateExpression
    {
        /// <summary>
        /// Kept in a field so the same delegate instance is passed to every subscription.
        /// </summary>
        private readonly EventHandler _eventHandler;
        /// <summary>
        /// Index i of this list, _inverts and _operations together describe one operand; the same
        /// state may appear at several indices.
        /// </summary>
        private readonly List<IState> _states = new List<IState>();
        private readonly List<bool> _inverts = new List<bool>();
        private readonly List<OperationType> _operations = new List<OperationType>();

        ///
        public SimpleStateExpression(IState state, string name)
            : this(state, false, name)
        {
        }

        /// <summary>
        /// Ctor for internal use only.
        /// </summary>
        /// <param name='state'>the root state</param>
        /// <param name='invert'>if true, use inverted root state</param>
        /// <param name='name'>the optional name of the expression</param>
        public SimpleStateExpression(IState state, bool invert, string name) : base(name)
        {
            if (state == null) throw new ArgumentNullException("state");
            _eventHandler = this.HandleStateChange;
            // Seeded from the root alone; no event is raised during construction.
            IsEnabledInternal = invert ? !state.IsEnabled : state.IsEnabled;
            IsInitializedInternal = state.IsInitialized;
            Add(state, invert, OperationType.Value);
        }

        ///
        public override bool IsInitialized
        {
            get
            {
                // initialized only if all versions are initialized
                foreach (IState state in _states)
                {
                    // Because this getter is overridden, IsInitialized reports the live status of
                    // all operands, while IsInitializedInternal keeps the value CheckState last
                    // recorded.
                    if (!state.IsInitialized) return false;
                }
                return true;
            }
        }


        ///
        public void And(IState state)
        {
            And(state, false);
        }

        ///
        public void AndNot(IState state)
        {
            And(state, true);
        }

        ///
        public void And(IState state, bool invert)
        {
            Add(state, invert, OperationType.And);
            // The added state itself is passed as the reason, so listeners see which operand
            // caused a change.
            CheckState(state);
        }

        ///
        public void Or(IState state)
        {
            Or(state, false);
        }

        ///
        public void OrNot(IState state)
        {
            Or(state, true);
        }

        ///
        public void Or(IState state, bool invert)
        {
            Add(state, invert, OperationType.Or);
            CheckState(state);
        }

        ///
        public void Xor(IState state)
        {
            Xor(state, false);
        }

        ///
        public void XorNot(IState state)
        {
            Xor(state, true);
        }

        ///
        public void Xor(IState state, bool invert)
        {
            Add(state, invert, OperationType.Xor);
            CheckState(state);
        }

        ///
        public override string ToString()
        {
            StringBuilder buffer = new StringBuilder(base.ToString());
            buffer.Append(", isEnabled= ").Append(IsEnabledInternal).Append("]");
            return buffer.ToString();
        }

        /// <summary>
        /// Adds both state variable and operation to the regarded sets.
        /// @param state The state to add.
        /// @param invert If true, use inverted state.
        /// @param operation The operation to apply to the last two statesPar.
        /// @throws ArgumentNullException if
        /// <code>state == null</code>.
        /// </summary>
        private void Add(IState state, bool invert, OperationType operation)
        {
            if (state == null) throw new ArgumentNullException("state");

            // checking if we need to subscribe first to make code exception safe
            if (!_states.Contains(state))
            {
                // A repeated operand is subscribed only once, so one change of it triggers a
                // single recalculation even though it is evaluated at each of its positions.
                SubscribeToEvent(state, "StateChanged", _eventHandler);
            }
            _states.Add(state);
            _operations.Add(operation);
            _inverts.Add(invert);
        }

        ///
        private void HandleStateChange(object source, EventArgs args)
        {
            // The source is the operand that changed; for a SimpleState its ChangeReason is still
            // set here because it is cleared only after its handlers return.
            IState state = (IState)source;
            object reason = state.ChangeReason;

            CheckState(reason);
        }

        private enum OperationType
        {
            Value,
            And,
            Or,
            Xor
        }

        /// <summary>
        /// Checks whether the expression state changes and notifies if necessary.
        /// </summary>
        private void CheckState(object reason)
        {
            // While any operand is uninitialized the expression is marked uninitialized and stays
            // silent; its enabled value is left unchanged.
            if (!IsInitialized)
            {
                IsInitializedInternal = false;
                return;
            }

            // The first evaluation after becoming initialized always notifies, even if the value
            // is the same as before.
            bool initChanging = false;
            if (IsInitializedInternal == false)
            {
                IsInitializedInternal = true;
                initChanging = true;
            }

            bool oldState = IsEnabledInternal;
            // Index 0 is always the root with OperationType.Value, so the loop overwrites this
            // starting value on its first pass.
            bool newState = oldState;

            for (int i = 0; i < _states.Count; i++)
            {
                bool invStateValue = _states[i].IsEnabled;
                bool invert = _inverts[i];
                OperationType operation = _operations[i];

                if (invert)
                {
                    invStateValue = !invStateValue;
                }

                // Left-to-right fold: for root A, Or B, And C with A=true, B=false, C=false the
                // result is (true | false) & false = false, not A | (B & C) = true.
                switch (operation)
                {
                    case OperationType.Value:
                        newState = invStateValue;
                        break;

                    case OperationType.And:
                        newState &= invStateValue;
                        break;

                    case OperationType.Or:
                        newState |= invStateValue;
                        break;

                    case OperationType.Xor:
                        newState ^= invStateValue;
                        break;
                }
            }

            // Notifies on a changed result or on the first initialized evaluation; otherwise the
            // stored value and reason stay as they were.
            if (initChanging || oldState != newState)
            {
                IsEnabledInternal = newState;
                ChangeReasonInternal = reason;
                try
                {
                    OnStateChanged();
                }
                finally
                {
                    // Cleared in finally so the reason is seen only by handlers of this
                    // notification.
                    ChangeReasonInternal = null;
                }
            }
        }
    }
}
