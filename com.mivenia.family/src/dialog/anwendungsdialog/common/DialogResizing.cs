/*
 * Suspends a form's layout while the user drags its border and resumes it when the drag ends,
 * after widening the form by one pixel so that a new size is applied.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	// Workaround for user full window dragging problem.
	// See https://bytes.com/topic/c-sharp/answers/750786-resizing-probems-winforms-c
	internal class DialogResizing
	{
		/// <summary>
		/// Keeps each helper, and with it its form, reachable. Entries are never removed, so
		/// calling ApplyFor twice on one form subscribes its handlers twice.
		/// </summary>
		static List<DialogResizing> instances = new List<DialogResizing>();

		readonly Form dialog;

		DialogResizing(Form dialog)
		{
			this.dialog = dialog;
			dialog.ResizeBegin += new EventHandler(form_ResizeBegin);
			dialog.ResizeEnd += new EventHandler(form_ResizeEnd);
		}

		void form_ResizeEnd(object sender, EventArgs e)
		{
			dialog.Width = dialog.Width + 1;
			dialog.ResumeLayout();
		}

		private void form_ResizeBegin(object sender, EventArgs e)
		{
			dialog.SuspendLayout();
		}

		public static void ApplyFor(Form dialog)
		{
			instances.Add(new DialogResizing(dialog));
		}
	}
}
