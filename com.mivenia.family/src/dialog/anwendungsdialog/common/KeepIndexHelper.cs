using System;
using System.Collections.Generic;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	internal static class KeepIndexHelper
	{
		/// <summary>
		/// Holds one saved index per sub-dialog while a KeepIndex scope is open; a nested scope on
		/// the same sub-dialog replaces the saved index until it is disposed.
		/// </summary>
		static readonly Dictionary<ISubDialog, int> keeping = new Dictionary<ISubDialog, int>();

		/// <summary>
		/// Use in a using block: on dispose the index saved here is restored and rebound, whatever
		/// navigation happened inside.
		/// </summary>
		public static IDisposable KeepIndex(this ISubDialog subDialog)
		{
			int previous;
			bool hadPrevious = keeping.TryGetValue(subDialog, out previous);
			keeping[subDialog] = subDialog.CurrentIndex;
			return new KeepIndexInstance(subDialog, hadPrevious, previous);
		}

		public static bool KeepingIndex(this ISubDialog subDialog)
		{
			return keeping.ContainsKey(subDialog);
		}

		private class KeepIndexInstance: IDisposable
		{
			private readonly ISubDialog subDialog;
			private readonly bool hadPrevious;
			private readonly int previous;

			public KeepIndexInstance(ISubDialog subDialog, bool hadPrevious, int previous)
			{
				this.subDialog = subDialog;
				this.hadPrevious = hadPrevious;
				this.previous = previous;
			}

			public void Dispose()
			{
				// Restore and rebind happen before removal, so Navigate calls raised by the rebind
				// still see KeepingIndex as true and are ignored.
				int keptIndex = keeping[subDialog];
				subDialog.CurrentIndex = keptIndex;
				subDialog.BindToSubEntity();
				if (hadPrevious)
					keeping[subDialog] = previous;
				else
					keeping.Remove(subDialog);
			}
		}
	}
}
