using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.tipps
{
	/// <summary>
	/// Asks the user for a feedback text on a tip.
	/// </summary>
	internal static class Inputbox
	{
		/// <summary>
		/// Returns the text entered, or an empty string when the input was cancelled.
		/// </summary>
		public static string GetFeedbackForTippNumber(IResourceManager resourceManager, int tippNumber)
		{
			using (Form form = new Form { Text = resourceManager.GetLabel("Tipp") + " " + tippNumber, ClientSize = new Size(420, 200),
				FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
			{
				TextBox text = new TextBox { Multiline = true, Dock = DockStyle.Fill };
				FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
				Button cancel = new Button { Text = "Abbrechen", DialogResult = DialogResult.Cancel };
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
				buttons.Controls.AddRange(new Control[] { cancel, ok });
				form.Controls.Add(text);
				form.Controls.Add(buttons);
				form.CancelButton = cancel;
				return form.ShowDialog() == DialogResult.OK ? text.Text : string.Empty;
			}
		}
	}
}
