/*
 * Prints a snapshot of a form. Print, Preview and Settings each first copy the screen area under
 * the form into a bitmap. They then hook a print document whose page handler draws that bitmap at
 * the page origin. Settings prints only after the user confirms the print dialog.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	public class Printer
	{
		private readonly Form dialog;
		private Bitmap memoryImage;

		public Printer(Form form)
		{
			dialog = form;
		}

		public void Print()
		{
			CaptureScreen();
			PrintDocument printDocument = new PrintDocument();
			printDocument.PrintPage += printDocument_PrintPage;
			printDocument.Print();
		}

		public void Preview()
		{
			CaptureScreen();
			PrintDocument printDocument = new PrintDocument();
			printDocument.PrintPage += printDocument_PrintPage;
			PrintPreviewDialog printPreviewDialog = new PrintPreviewDialog { Document = printDocument };
            printPreviewDialog.ShowDialog();
		}

		public void Settings()
		{
			CaptureScreen();
			PrintDocument printDocument = new PrintDocument();
			printDocument.PrintPage += printDocument_PrintPage;
			PrintDialog printDialog = new PrintDialog { Document = printDocument };
			if (printDialog.ShowDialog() == DialogResult.OK)
				printDocument.Print();
		}

		private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
		{
			e.Graphics.DrawImage(memoryImage, 0, 0);
		}

		private void CaptureScreen()
		{
            Graphics graphics = dialog.CreateGraphics();
			Size size = dialog.Size;
			// The bitmap takes the form's outer size, including border and title bar, and takes
			// its resolution from the form's graphics.
			memoryImage = new Bitmap(size.Width, size.Height, graphics);
			Graphics memoryGraphics = Graphics.FromImage(memoryImage);
			memoryGraphics.CopyFromScreen(dialog.Location.X, dialog.Location.Y, 0, 0, size);
		}
	}
}
