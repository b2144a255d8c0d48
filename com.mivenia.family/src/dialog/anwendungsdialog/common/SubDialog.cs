/*
 * Moves a sub-dialog between its entries; the other navigation methods delegate to Navigate.
 * Navigate sets the current index and asks the views to leave detail editing. It then selects the
 * matching grid row when the details tab is shown and rebinds the details with state watching
 * suspended. A named context blocks re-entry while Navigate runs. Navigation is ignored completely
 * while a KeepIndex scope is open on the same sub-dialog.
 */
using System;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog.bausteine;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	internal class SubDialog
	{
		private readonly ISubDialog subDialog;
		private static readonly ILog log = LogManager.GetLogger(typeof(SubDialog));

		public SubDialog(ISubDialog parent)
		{
			subDialog = parent;
		}

		internal void Navigate(int newIndex)
		{
			if (NamedContextHelper.InContextOf(subDialog, Constants.SubDialogContext))
			{
				// Re-entrant calls made during an ongoing navigation return at once.
				return;
			}
			if (subDialog.KeepingIndex())
			{
				return;
			}
			using (LogManager.GetTracer(log))
			{
				using (NamedContextHelper.DefineContext(subDialog, Constants.SubDialogContext))
				{
					int currentIndex = subDialog.CurrentIndex;
					// The index is set before LeaveDetails runs. If LeaveDetails returns false,
					// the old index is restored and nothing is rebound; for example, a move from 2
					// to 3 is rolled back to 2.
					subDialog.CurrentIndex = newIndex;
					if (!subDialog.Views.LeaveDetails())
					{
						subDialog.CurrentIndex = currentIndex;
						return;
					}

					if (subDialog.Views.SelectedTab == subDialog.Details &&
						subDialog.CurrentIndex >= 0 && subDialog.CurrentIndex < subDialog.GridView.RowCount)
					{
						subDialog.GridView.Rows[subDialog.CurrentIndex].Selected = true;
					}
					using (StateWatchingContext.Suspend(subDialog.Dialog, subDialog.Details))
					{
						subDialog.BindToSubEntity();
					}
				}
			}
		}

		internal void NavigateSelection()
		{
			using (LogManager.GetTracer(log))
			{
				if (subDialog.GridView.SelectedRows.Count > 0)
				{
					Navigate(subDialog.GridView.SelectedRows[0].Index);
				}
			}
		}

		internal void NavigateNew()
		{
			using (LogManager.GetTracer(log))
			{
				if (subDialog.GridView.RowCount == 0)
				{
					return;
				}
				int selectedIndex = subDialog.GridView.SelectedRows[0].Index;
				if (selectedIndex < 0 || selectedIndex >= subDialog.GridView.RowCount)
				{
					return;
				}
				// The details tab is selected before navigating, so the row-selection step in
				// Navigate applies.
				ShowEditDetails();
				Navigate(selectedIndex);
			}
		}

		internal void NavigatePrev()
		{
			using (LogManager.GetTracer(log))
			{
				// Requires a CurrentIndex of at least 1, so index 0 fails the assertion before any
				// move.
				Assert.AssertTrue(subDialog.CurrentIndex > 0,
					string.Format(Constants.FirstSubEntity_0_of_1_detected, subDialog.SubTypeName, subDialog.MainTypeName));
				Navigate(subDialog.CurrentIndex - 1);
			}
		}

		internal void NavigateNext()
		{
			using (LogManager.GetTracer(log))
			{
				Assert.AssertTrue(subDialog.CurrentIndex < subDialog.ItemCount - 1,
					string.Format(Constants.LastSubEntity_0_of_1_detected, subDialog.SubTypeName, subDialog.MainTypeName));
				Navigate(subDialog.CurrentIndex + 1);
			}
		}

		internal void NavigateSame()
		{
			using (LogManager.GetTracer(log))
			{
				Navigate(subDialog.CurrentIndex);
			}
		}

		internal void ShowEditDetails()
		{
			subDialog.Views.SelectedTab = subDialog.Details;
		}
	}
}
