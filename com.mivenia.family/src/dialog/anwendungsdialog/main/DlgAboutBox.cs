/*
 * Builds a small fixed-size info window whose centered label shows the program's detail version
 * and the online state passed in.
 */
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
	/// <summary>
	/// Shows the program's version and whether the program is online.
	/// </summary>
	public class DlgAboutBox : Form
	{
		public DlgAboutBox(bool isOnline)
		{
			Text = "Info";
			ClientSize = new Size(360, 140);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			Label text = new Label
			{
				Dock = DockStyle.Fill,
				TextAlign = ContentAlignment.MiddleCenter,
				Text = "Familienstammbaum v" + new ProgramVersion().DetailVersion + "\n" + (isOnline ? "Online" : "Offline")
			};
			// With DialogResult.OK the button closes a modal ShowDialog with that result, and
			// AcceptButton makes Enter press it.
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(text);
			Controls.Add(ok);
			AcceptButton = ok;
		}
	}
}
