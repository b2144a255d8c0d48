/*
 * Creates instance ids from a running counter and a random suffix; the lock keeps the increment
 * and the Random call from running on two threads at once.
 */
using System;
using com.mivenia.framework.gui.dialog.interfaces;

namespace com.mivenia.framework.gui.service
{
	public class DefaultInstanceIdGenerator : IInstanceIdGenerator
	{
		private          long      _lastInstanceNumber;
		private readonly Random    _random;

		public DefaultInstanceIdGenerator()
		{
			_lastInstanceNumber = 0;
			_random             = new Random();
		}

		public virtual string GetNewUniqueInstanceId()
		{
			lock (this)
			{
				
				// The counter is incremented before use, so the first id is 1, a dot and a random
				// non-negative number, for example 1.48213.
				return (++_lastInstanceNumber).ToString() + "." + Math.Abs(_random.Next());
			}
		}
	}
}
