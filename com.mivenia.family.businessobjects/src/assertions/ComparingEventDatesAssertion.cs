using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.assertions
{
	/// <summary>
	/// This is the base for checks that compare a set of events with one reference event, for
	/// example each christening against the birth.
	/// </summary>
	public abstract class ComparingEventDatesAssertion<T> : Assertion<T> where T : class
	{
		private readonly Func<T, IEnumerable<IPersonEvent>> _getAssertedEvents;
		private readonly Func<T, IPersonEvent> _getComparedEvent;
		private IPersonEvent _violatingEvent;

		protected ComparingEventDatesAssertion(string name, string assertionDescr, string violationDescr, Severity severity,
			Func<T, IEnumerable<IPersonEvent>> getAssertedEvents,
			Func<T, IPersonEvent> getComparedEvent)
			: base(name, assertionDescr, violationDescr)
		{
			_getAssertedEvents = getAssertedEvents;
			_getComparedEvent = getComparedEvent;
			Severity = severity;
			Enabled = true;
		}

		protected abstract bool CompareEvents(IPersonEvent assertedEvent, IPersonEvent comparedEvent);
		/// <summary>
		/// Ob alle Events vorhanden sind bzw. ein weiteres Objekt benötigt wird (je nach Vergleich)
		/// </summary>
		protected abstract bool HasCounterObject { get; }

		/// <summary>
		/// Every asserted event is checked. Among the violations that are not tolerated, the most
		/// extreme one is kept for the message.
		/// </summary>
		protected override bool HasToAssert(T objectToAssert)
		{
			var to_assert = false;
			_violatingEvent = null;
			foreach (var assertedEvent in _getAssertedEvents(objectToAssert))
			{
				var comparedEvent = _getComparedEvent(objectToAssert);
				// Pairs that cannot be compared, for example because a date is missing, are
				// skipped and never count as a violation.
				if (PersonEvent.CanCompare(assertedEvent, comparedEvent))
				{
					if (CompareEvents(assertedEvent, comparedEvent))
					{
						if (!Tolerate(objectToAssert, assertedEvent, comparedEvent))
						{
							to_assert = true;

							//letzten Verstoß speichern
							if (_violatingEvent == null || CompareEvents(assertedEvent, _violatingEvent))
							{
								_violatingEvent = assertedEvent;
							}
						}
					}
				}
			}
			return to_assert;
		}

		protected override string MessageFormat(string violationDescr, T objectToAssert)
		{
			//Beginn des Verstoßes für Meldung bestimmen
			var violationTimestampDesc = _violatingEvent != null ? _violatingEvent.Describe() : string.Empty;
			//ob das messenden Ereignisse von einem anderen Objekt abhängen (z.B.
			//der letzte Todesfall eines Kindes, wenn ein Kind der Person geboren wurde)
			if (HasCounterObject)
			{
				var counterObject = CounterObject(objectToAssert);
				var counterObjectDescription = counterObject == null ? string.Empty : counterObject.ToString();
				// Format placeholders: {0} is the person, {1} is the counter object and {2} is the
				// violation time. Without a counter object the time moves to {1}.
				return string.Format(violationDescr, objectToAssert, counterObjectDescription, violationTimestampDesc);
			}
			else
			{
				return string.Format(violationDescr, objectToAssert, violationTimestampDesc);
			}
		}

		/// <summary>
		/// weiteres Objekt, zu dem die geprüften Ereignisse gehören (z.B. das Kind
		/// bei der Geburt eines Kindes); wird in der Meldung ausgegeben
		/// </summary>
		/// <returns></returns>
		protected abstract T CounterObject(T thisObject);

		/// <summary>
		/// pruefung ob Ereignisse usnw in einem dekretierten Maß zueinander passen
		///
		/// diese Methode ist zu überschreiben wenn eine Toleranz benötigt wird
		/// </summary>
		/// <param name="objectToAssert">Personenobjekt</param>
		/// <param name="birthOfChild">Geburt eines Kindes</param>
		/// <param name="death">Todesereignis der Person</param>
		/// <returns></returns>
		protected virtual bool Tolerate(T objectToAssert,
			IPersonEvent birthOfChild,
			IPersonEvent death)
		{
			//ohne Toleranzannahme ist das EXACT falsch und sollte tattsächlich gemeldet werden
			return false;
		}
	}
}
