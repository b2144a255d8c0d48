/*
 * Drives a status-strip progress bar and its cancel label from any thread. A click on the label is
 * forwarded as the Cancelled event. Visibility and percent updates made off the parent form's UI
 * thread are posted there with BeginInvoke, so they apply after the call returns.
 */
using System;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.service
{
	public class ProgressbarService : IProgressbarService, IApplicationService
	{
		private static readonly ILog Logger = LogManager.GetLogger(typeof(ProgressbarService));

		private readonly ToolStripProgressBar _progressBar;
		private readonly ToolStripStatusLabel _btnCancel;
		private readonly Form _parent;

		public event ProgressCancelled Cancelled;

		/// <summary>
		/// With no subscribers this does nothing. The sender passed on is the clicked label, not
		/// this service.
		/// </summary>
		private void OnProgressCancelled(object sender, EventArgs e)
		{
			if (Cancelled != null)
			{
				Cancelled(sender,e);
			}
		}

		public ProgressbarService(ToolStripProgressBar progressBar, ToolStripStatusLabel btnCancel, Form parentDialog)
		{
			using (LogManager.GetTracer(Logger))
			{
				_progressBar = progressBar;
				_btnCancel = btnCancel;
				_parent = parentDialog;
				btnCancel.Click += BtnCancelClick;
			}
		}

		private void BtnCancelClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(Logger))
			{
				OnProgressCancelled(sender, e);
			}
		}

		public bool Visible
		{
			// The getter reads the bar directly, so right after a cross-thread set it can still
			// return the earlier value.
			get => _progressBar.Visible;
            set
			{
				// Always marshals, since the bar may not yet reflect a pending asynchronous change.
				SetVisible(value);
			}
		}

		private delegate void SetBoolDelegate(bool b);
		private void SetVisible(bool b)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (_parent.InvokeRequired)
				{
					// This re-enters SetVisible on the UI thread with the same value, and the
					// caller returns before the change is made.
					_parent.BeginInvoke(new SetBoolDelegate(SetVisible), b);
					return;
				}
				_progressBar.Visible = b;
				// The cancel label is shown and hidden together with the bar.
				_btnCancel.Visible = b;
			}
		}

		private delegate void SetIntDelegate(int n);

		public void Percent(int percent)
		{
			using (LogManager.GetTracer(Logger))
			{
				if (_parent.InvokeRequired)
				{
					_parent.BeginInvoke(new SetIntDelegate(Percent), percent);
					return;
				}
				// A value outside the bar's Minimum..Maximum range makes this setter throw. On the
				// BeginInvoke path the exception is raised on the UI thread, not in the caller.
				_progressBar.Value = percent;
			}
		}
    }
}
