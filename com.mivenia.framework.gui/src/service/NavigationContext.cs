/*
 * Scopes a dialog manager's navigation context: constructing it sets the context and Dispose
 * resets it.
 */
using System;

namespace com.mivenia.framework.gui.service
{
	internal class  NavigationContext : IDisposable
	{
		private readonly DialogManagerBase _dialogManager;

		public NavigationContext(DialogManagerBase dialogManager)
		{
			_dialogManager = dialogManager;
			_dialogManager.SetNavigationContext();
		}

		public void Dispose()
		{
			_dialogManager.ResetNavigationContext();
		}
	}
}
