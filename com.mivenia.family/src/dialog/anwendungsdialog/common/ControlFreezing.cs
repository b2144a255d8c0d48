using System;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	/// <summary>
	/// Holds the layout of a control while it is rebuilt: use in a using block, the layout runs once on dispose.
	/// </summary>
	internal static class ControlFreezing
	{
		public static IDisposable FreezeControls(this Control control)
		{
			return new Freeze(control);
		}

		private sealed class Freeze : IDisposable
		{
			private readonly Control _control;

			public Freeze(Control control)
			{
				_control = control;
				_control.SuspendLayout();
			}

			public void Dispose()
			{
				_control.ResumeLayout(true);
			}
		}
	}
}
