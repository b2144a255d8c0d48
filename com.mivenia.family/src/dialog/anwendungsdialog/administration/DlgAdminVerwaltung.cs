/*
 * Builds one table row per entry of DialogNames and keeps each row's link and description at the
 * same array index as its dialog name, so a clicked link leads back to its dialog by position. The
 * texts are resource labels, read in the constructor and again on every language change.
 */
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog.bausteine;

namespace com.mivenia.family.dialog.anwendungsdialog.administration
{
    /// <summary>
    /// Overview page of the administration: one row of icon, link and description each for the
    /// settings, the diagnosis and the author; a link switches to its dialog.
    /// </summary>
    public class DlgAdminVerwaltung : SimpleDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgAdminVerwaltung));

        /// <summary>
        /// This order is the row order and must match the images array in InitializeComponent,
        /// which is read at the same index; a fourth name without a fourth image throws while the
        /// form is built.
        /// </summary>
        private static readonly string[] DialogNames =
        {
            DallaNorApplication.DialogConstants.Settings,
            DallaNorApplication.DialogConstants.Diagnosis,
            DallaNorApplication.DialogConstants.Author
        };

        private TableLayoutPanel tableLayoutPanel1;
        private readonly LinkLabel[] links = new LinkLabel[DialogNames.Length];
        private readonly Label[] descriptions = new Label[DialogNames.Length];

        public DlgAdminVerwaltung()
        {
            using (LogManager.GetTracer(log))
            {
                InitializeComponent();
                // Must follow InitializeComponent, which fills the arrays whose labels this
                // writes.
                LanguageChangedEventReaction();
            }
        }

        private void link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // The sender's position in links picks the dialog, e.g. the second link gives
                // index 1 and so the diagnosis dialog.
                Dialogwechsel(DialogNames[System.Array.IndexOf(links, sender)]);
            }
        }

        protected sealed override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(log))
            {
                for (int i = 0; i < DialogNames.Length; i++)
                {
                    links[i].Text = ResourceManager.GetLabel(DialogNames[i] + "Label");
                    descriptions[i].Text = ResourceManager.GetLabel(DialogNames[i] + "Description");
                }
                base.LanguageChangedEventReaction();
            }
        }

        private void InitializeComponent()
        {
            Image[] images = { Properties.Resources.Configure_16, Properties.Resources.Messages_16, Properties.Resources.Adresse_16 };
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            this.tableLayoutPanel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tableLayoutPanel1.BackColor = Color.Transparent;
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Location = new Point(12, 12);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = DialogNames.Length + 1;
            for (int i = 0; i < DialogNames.Length; i++)
            {
                this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
                this.tableLayoutPanel1.Controls.Add(new PictureBox { Dock = DockStyle.Fill, Image = images[i], SizeMode = PictureBoxSizeMode.CenterImage }, 0, i);
                links[i] = new LinkLabel { AutoSize = true, Dock = DockStyle.Fill, Name = "lnk" + DialogNames[i], TextAlign = ContentAlignment.MiddleLeft };
                links[i].LinkClicked += link_LinkClicked;
                this.tableLayoutPanel1.Controls.Add(links[i], 1, i);
                descriptions[i] = new Label { AutoSize = true, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
                this.tableLayoutPanel1.Controls.Add(descriptions[i], 2, i);
            }
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new Size(505, 190);
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.dallaNorBackground;
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.ClientSize = new Size(530, 363);
            this.Controls.Add(this.tableLayoutPanel1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "DlgAdminVerwaltung";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
