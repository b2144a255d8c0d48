using System;
using System.Collections.Generic;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	internal static class KeepIndexHelper
	{
		/// <summary>
		/// Holds one saved index per sub-dialog while a KeepIndex scope is open; nesting scopes on
		/// the same sub-dialog overwrites the saved index.
		/// </summary>
		static readonly Dictionary<ISubDialog, int> keeping = new Dictionary<ISubDialog, int>();

		/// <summary>
		/// Use in a using block: on dispose the index saved here is restored and rebound, whatever
		/// navigation happened inside.
		/// </summary>
		public static IDisposable KeepIndex(this ISubDialog subDialog)
		{
			keeping[subDialog] = subDialog.CurrentIndex;
			return new KeepIndexInstance(subDialog);
		}

		public static bool KeepingIndex(this ISubDialog subDialog)
		{
			return keeping.ContainsKey(subDialog);
		}

		private class KeepIndexInstance: IDisposable
		{
			private readonly ISubDialog subDialog;

			public KeepIndexInstance(ISubDialog subDialog)
			{
				this.subDialog = subDialog;
			}

			public void Dispose()
			{
				// Restore and rebind happen before removal, so Navigate calls raised by the rebind
				// still see KeepingIndex as true and are ignored.
				int keptIndex = keeping[subDialog];
				subDialog.CurrentIndex = keptIndex;
				subDialog.BindToSubEntity();
				keeping.Remove(subDialog);
			}
		}
	}
}
