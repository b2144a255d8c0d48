/*
 * Fixes the date comparison of ComparingEventDatesAssertion to "earlier than": an asserted event
 * dated before the compared event is a violation, for example a christening before the birth.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common.validation;

namespace com.mivenia.family.businessobjects.assertions
{
	public abstract class NotEarlierThanAssertion<T> : ComparingEventDatesAssertion<T> where T : class
	{
		protected NotEarlierThanAssertion(string name, string assertionDescr, string violationDescr, Severity severity,
			Func<T, IEnumerable<IPersonEvent>> getAssertedEvents, Func<T, IPersonEvent> getComparedEvent)
			: base(name, assertionDescr, violationDescr, severity, getAssertedEvents, getComparedEvent)
		{
		}

		/// <summary>
		/// The base class also calls this to pick among several violations, replacing the stored
		/// one when a new one is earlier, so the earliest offending event is reported.
		/// </summary>
		protected override bool CompareEvents(IPersonEvent assertedEvent, IPersonEvent comparedEvent)
		{
			return PersonEventHelper.EarlierThan(assertedEvent, comparedEvent);
		}
	}
}
