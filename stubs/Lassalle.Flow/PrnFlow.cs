// Stand-in for AddFlow's printing: page setup, print and preview of the diagram through a PrintDocument.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using Lassalle.Flow;

namespace Lassalle.PrnFlow
{
    public class PrnFlow
    {
        /// <summary>Diagram units per inch.</summary>
        private const float Dpi = 96f;
        private readonly PrintDocument document = new PrintDocument();
        private AddFlow flow;
        private int page;

        public PrnFlow()
        {
            document.BeginPrint += (sender, e) => page = 0;
            document.PrintPage += PrintPage;
        }

        public void PageSetup()
        {
            using (var dialog = new PageSetupDialog { Document = document })
            {
                dialog.ShowDialog();
            }
        }

        /// <summary>The printable part of a page in diagram units.</summary>
        public SizeF GetPageSize(AddFlow addFlow)
        {
            var settings = document.DefaultPageSettings;
            var margins = settings.Margins;
            return new SizeF((settings.Bounds.Width - margins.Left - margins.Right) * Dpi / 100f,
                (settings.Bounds.Height - margins.Top - margins.Bottom) * Dpi / 100f);
        }

        public void Print(AddFlow addFlow)
        {
            flow = addFlow;
            document.Print();
        }

        public void Preview(AddFlow addFlow)
        {
            flow = addFlow;
            // Mono's preview leaves its own print controller on the document, so a later Print would print nothing
            var controller = document.PrintController;
            using (var dialog = new PrintPreviewDialog { Document = document })
            {
                dialog.ShowDialog();
            }
            document.PrintController = controller;
        }

        /// <summary>Prints the diagram in page-sized pieces, row by row.</summary>
        private void PrintPage(object sender, PrintPageEventArgs e)
        {
            var m = e.MarginBounds;
            float width = m.Width * Dpi / 100f, height = m.Height * Dpi / 100f;
            var extent = flow.Extent;
            int columns = Math.Max(1, (int)Math.Ceiling(extent.Width / width));
            int rows = Math.Max(1, (int)Math.Ceiling(extent.Height / height));
            // Mono puts text on a printer's page at the wrong place, so the piece is drawn as a picture (twice the
            // screen's resolution) and the picture is printed
            using (var picture = new Bitmap((int)Math.Ceiling(width * 2), (int)Math.Ceiling(height * 2)))
            {
                using (var g = Graphics.FromImage(picture))
                {
                    g.Clear(Color.White);
                    g.ScaleTransform(2, 2);
                    g.TranslateTransform(-(page % columns) * width, -(page / columns) * height);
                    flow.DrawItems(g, false);
                }
                e.Graphics.DrawImage(picture, m);
            }
            e.HasMorePages = ++page < columns * rows;
        }
    }
}
