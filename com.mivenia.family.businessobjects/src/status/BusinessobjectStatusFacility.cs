/*
 * Keeps a flat list of rule-violation records for objects and exposes per-severity counts that are
 * recomputed by scanning that list on every read. AddState builds a record from a rule and skips
 * it if the same object, severity and description are already stored, or if it is the second side
 * of two objects whose rule points each to the other. Each add or remove then goes through
 * RaiseEvent, which fires the changed-event for that severity with a freshly counted value. A
 * Severity.None record changes the list but fires no event.
 */
namespace com.mivenia.family.businessobjects.status
{
	using System;
	using System.Collections.Generic;
    using System.Linq;
    using framework.common.services.interfaces;
    using framework.common.validation;
    using interfaces;
    using rules.interfaces;


    /// <summary>
    /// Holds rule violations per object and raises a count-changed event for the severity affected
    /// by every add or remove.
    /// </summary>
    public class BusinessobjectStatusFacility<T> : IBusinessobjectStatusFacility<T>, IBusinessService, IApplicationService where T : class
	{
	    /// <summary>
	    /// Holds every stored state in insertion order, which is also the order States yields. One
	    /// object may have several records when severity or description differ.
	    /// </summary>
	    private readonly List<ObjectStatus<T>> _objectStati = new List<ObjectStatus<T>>();

        public event CountErrorsChanged CountErrorsChangedEvent;
	    private void OnCountErrorsChanged()
	    {
            // The count is computed only when a handler is subscribed, since this.CountErrors is
            // read inside the call.
            if (CountErrorsChangedEvent != null)
                CountErrorsChangedEvent(this.CountErrors);
	    }

        public event CountInformationsChanged CountInformationsChangedEvent;
	    private void OnCountInformationsChanged()
	    {
            if (CountInformationsChangedEvent != null)
                CountInformationsChangedEvent(this.CountInformations);
	    }

        public event CountWarningsChanged CountWarningsChangedEvent;
	    private void OnCountWarningsChanged()
	    {
            if (CountWarningsChangedEvent != null)
                CountWarningsChangedEvent(this.CountWarnings);
	    }

	    /// <summary>
	    /// Counting is not cached. For example, with two errors and one warning stored, this
	    /// returns 2 and CountWarnings returns 1. Records with Severity.None appear only in Count.
	    /// </summary>
	    public int CountErrors
        {
	        get
	        {
	            int sum = 0;
                foreach (ObjectStatus<T> os in this._objectStati)
	                if (os.Severity == Severity.Error)
	                    ++sum;

	            return sum;
	        }
	    }

        public int CountWarnings
        {
            get
            {
                int sum = 0;
                foreach (ObjectStatus<T> os in this._objectStati)
                    if (os.Severity == Severity.Warning)
                        ++sum;

                return sum;
            }
        }

        public int CountInformations
        {
            get
            {
                int sum = 0;
                foreach (ObjectStatus<T> os in this._objectStati)
                    if (os.Severity == Severity.Info)
                        ++sum;

                return sum;
            }
        }

        public int Count => this._objectStati.Count;

	    /// <summary>
	    /// Any value outside the four handled cases throws. That exception comes out of the add or
	    /// remove call after the list has already changed.
	    /// </summary>
	    private void RaiseEvent(Severity severity)
	    {
	        switch (severity)
	        {
                case Severity.Info:
	                OnCountInformationsChanged();
	                break;
                case Severity.Warning:
                    OnCountWarningsChanged();
                    break;
	            case Severity.Error:
                    OnCountErrorsChanged();
	                break;
	            case Severity.None:
                    return;
	            default:
	                throw new ArgumentOutOfRangeException(nameof(severity));
	        }
	    }



	    private bool Contains(ObjectStatus<T> status)
	    {
	        // Two states count as equal when object, severity and description match, not the rule
	        // instance.
	        return this.FindStatus(status.Object, status.Severity, status.Description) != null;
	    }

        /// <summary>
        /// This is lazy and yields matches in list order. Callers that change the list must
        /// materialise the results first.
        /// </summary>
        private IEnumerable<ObjectStatus<T>> FindStatus(T obj)
        {
            foreach (ObjectStatus<T> os in this._objectStati)
            {
                // Uses Equals of the stored object, so obj must not be null.
                if (!obj.Equals(os.Object)) continue;

                yield return os;
            }
        }

        private IEnumerable<ObjectStatus<T>> FindStatus(T obj, Severity severity)
        {
            foreach (ObjectStatus<T> os in this._objectStati)
            {
                if (!(obj.Equals(os.Object) && (severity == os.Severity))) continue;

                yield return os;
            }
        }

        /// <summary>
        /// Only the first match is returned. AddState skips a record that matches an existing one
        /// on these three keys, so records added through it are unique on them.
        /// </summary>
        private ObjectStatus<T> FindStatus(T obj, Severity severity, string description)
        {
            foreach (ObjectStatus<T> os in this._objectStati)
            {
                if (!(obj.Equals(os.Object) && (description == os.Description) && (severity == os.Severity))) continue;

                return os;
            }

            return null;
        }

	    /// <summary>
	    /// Removes at most one record and fires one event for the passed severity. When nothing
	    /// matches, it returns false and fires nothing.
	    /// </summary>
	    public bool RemoveState(T obj, Severity severity, string description)
	    {
	        var os = this.FindStatus(obj, severity, description);
            if (os != null)
	        {
                this._objectStati.Remove(os);
                this.RaiseEvent(severity);
	            return true;
	        }
	        return false;
	    }

        public bool RemoveStates(T obj, Severity severity)
        {
            bool retValue = false;
            // ToList snapshots the lazy search so removing from the list while iterating does not
            // throw.
            foreach (ObjectStatus<T> os in FindStatus(obj, severity).ToList())
            {
                this._objectStati.Remove(os);
                // Raises one event per removed state, so listeners may be notified several times.
                this.RaiseEvent(severity);
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// Each removed record fires the event for its own severity. Removing one error and two
        /// warnings fires the error event once and the warning event twice, each time with the
        /// count at that moment.
        /// </summary>
        public bool RemoveStates(T obj)
        {
            bool retValue = false;
            foreach (ObjectStatus<T> os in FindStatus(obj).ToList())
            {
                this._objectStati.Remove(os);
                this.RaiseEvent(os.Severity);
                retValue = true;
            }

            return retValue;
        }

        /// <summary>
        /// Raises all three counters even if the list was already empty.
        /// </summary>
        public void RemoveAll()
        {
            // Clearing happens first, so each of the three handlers receives 0.
            this._objectStati.Clear();
            this.RaiseEvent(Severity.Error);
            this.RaiseEvent(Severity.Info);
            this.RaiseEvent(Severity.Warning);
        }

        public void AddState(T obj, IRule<T> rule, object memberToCheck)
        {
            var status = new ObjectStatus<T>(obj, rule, memberToCheck);
            if (Contains(status)) return;

            // A pairwise rule is recorded only once: if the counterpart already has a state for
            // the same rule name and pair, this object gets none.
            var counterObject = rule.HasCounterObject ? rule.CounterObject(obj) : null;
            // The counterpart check uses ==, which compares references here, while the lookups use
            // Equals. Both sides must point to each other, so a one-way relation records a state
            // on both objects. Example: with A and B pointing to each other, adding for A records
            // it. Adding for B then finds A's record with the same Rulename and stops.
            if (counterObject != null && rule.CounterObject(counterObject) == obj && this._objectStati.Any(s => s.Object == counterObject && s.Rulename == status.Rulename))
                return;
				
	        this._objectStati.Add(status);
            // The event fires after the add, so handlers see the new count.
            this.RaiseEvent(rule.Severity);
        }

	    public IEnumerable<IObjectStatus<T>> States
	    {
	        get
	        {
                // This iterates the live list lazily, so adding or removing states while a caller
                // enumerates makes the List enumerator throw InvalidOperationException.
                foreach (ObjectStatus<T> os in this._objectStati)
                    yield return os;
	        }
	    }
	}
}
