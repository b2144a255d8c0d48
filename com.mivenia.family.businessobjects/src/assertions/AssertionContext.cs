/*
 * Suppresses repeated assertion messages for object type T while a context from Define is open:
 * Assertion.Assert asks Suppressed with the formatted message before logging, so an identical
 * message is logged only on its first occurrence.
 */
using System;
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.assertions
{
	public class AssertionContext<T> : IDisposable where T : class
	{
		private static AssertionContext<T> _instance;

		private readonly HashSet<string> _storedDescriptions = new HashSet<string>();

		/// <summary>
		/// Replaces any context currently defined for this T with a new one whose message set is
		/// empty; disposing the returned object sets the shared instance to null, after which every
		/// message passes again.
		/// </summary>
		public static IDisposable Define()
		{
			_instance = new AssertionContext<T>();
			return _instance;
		}

		public static bool Suppressed(string assertionDescription)
		{
			if (_instance == null)
			{
				return false;
			}
			if (_instance._storedDescriptions.Contains(assertionDescription))
			{
				return true;
			}
			_instance._storedDescriptions.Add(assertionDescription);
			return false;
		}

		public void Dispose()
		{
			_instance = null;
		}
	}
}
