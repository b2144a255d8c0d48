/*
 * Builds the administration start page: a borderless form whose table holds four rows, each with
 * an icon, a link label and a description label. Clicking a link hands a dialog id to the
 * inherited Dialogwechsel; the GEDCOM, vCard, data cleanup and error log entries each have their
 * own id. The constructor first builds the controls and then calls LanguageChangedEventReaction,
 * which fills every link and description from the resource manager before the base reaction runs.
 */
namespace com.mivenia.family.dialog.anwendungsdialog.main
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using com.mivenia.framework.common.logging;
	using com.mivenia.framework.gui.dialog;
	using com.mivenia.framework.gui.dialog.bausteine;
	using Tracer = com.mivenia.framework.common.logging.LogManager.Tracer;
	/// <summary>
	/// Startdialog fuer die Administration
	///</summary> 
	public class DlgStartVerwaltung : SimpleDialog
	{
		//Logger
		private static readonly ILog Logger = LogManager.GetLogger(typeof (DlgStartVerwaltung));

		/// <summary>
		/// Disposed in Dispose when not null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Column 0 is fixed at 30 pixels and columns 1 and 2 size to their content. Every row is
		/// 60 pixels high, so with the 5-pixel padding row n starts at y = 5 + 60·n, for example
		/// row 2 at 125.
		/// </summary>
		private TableLayoutPanel tableLayoutPanel1;
		/// <summary>
		/// Despite its name, it shows the administration icon in row 2.
		/// </summary>
		private PictureBox pictureBoxImportGedcom;
		private LinkLabel linkLabelGedcom;
		private LinkLabel linkLabelVCard;
		/// <summary>
		/// This is the icon in row 0 beside the GEDCOM link. pictureBoxImportGedcom sits in row 2
		/// beside the cleanup link.
		/// </summary>
		private PictureBox pictureBoxOrte;
		/// <summary>
		/// Row 0, column 2.
		/// </summary>
		private Label labelGedcom;
		/// <summary>
		/// Row 1, column 2, beside the vCard link.
		/// </summary>
		private Label labelVCard;
		/// <summary>
		/// This label holds the data cleanup description in row 2.
		/// </summary>
		private Label labelDatensicherung;
		/// <summary>
		/// Sits in row 1 beside the vCard link, not beside the data cleanup link it is named after.
		/// </summary>
		private PictureBox pictureBoxDatenabgleich;
		/// <summary>
		/// Placed in row 2 and opens the data cleanup dialog.
		/// </summary>
		private LinkLabel linkLabelDatenabgleich;
		/// <summary>
		/// Row 3 holds the error log icon, link and description. The fifth row declared in
		/// InitializeComponent holds no control.
		/// </summary>
		private PictureBox pictureBoxFehlerProtokoll;
		private LinkLabel linkLabelFehlerprotokoll;
		private Label labelFehlerprotokoll;

		/// <summary>
		/// Konstruktor, implementiert den logging-Mechanismus
		/// </summary>
		public DlgStartVerwaltung()
		{
			// The tracer covers both initialization and text loading, so failures in either fall
			// inside the traced scope.
			using (Tracer tracer = LogManager.GetTracer(Logger))
			{			
				// Creates every control field. Any access to a label before this call would meet
				// null.
				InitializeComponent();

				// Runs after InitializeComponent, because it writes into the labels created there.
				// It replaces the designer placeholder texts, some of which, such as "Orte/Länder"
				// on the GEDCOM link, do not match their row.
				LanguageChangedEventReaction();
			}
		}

		#region Ereignisse

		/// <summary>
		/// Reagiert auf Klick im Linklabel Gedcom
		/// Wechsel in den Dialog GEDCOM-Import/-Export
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkLabelGedcom_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (Tracer tracer = LogManager.GetTracer(Logger))
			{
				// Each link handler only passes a dialog id to Dialogwechsel. The switch itself
				// happens there.
				this.Dialogwechsel(Constants.idDialogGedcomImportExportSwitch);
			}
		}


		/// <summary>
		/// Reagiert auf Klick im Linklabel vCard
		/// Wechsel in den Dialog vcard-Export
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkLabelVCard_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (Tracer tracer = LogManager.GetTracer(Logger))
			{
				this.Dialogwechsel(Constants.idDialogVCardExport);
			}
		}


		/// <summary>
		/// Setzt die Texte innerhalb der einzelnen Label anhand der Sprache
		/// </summary>
		protected sealed override void LanguageChangedEventReaction()
		{
			using (Tracer tracer = LogManager.GetTracer(Logger))
			{
				// Replaces the designer placeholder "Orte/Länder" with the GEDCOM title.
				linkLabelGedcom.Text = DialogBase.ResourceManager.GetLabel("GEDCOM Import/Export");
				// Each fragment is looked up separately with its German text as the resource key,
				// so a translation has to exist for every fragment. The line breaks keep the text
				// inside the 60-pixel table row.
				labelGedcom.Text = DialogBase.ResourceManager.GetLabel("Austausch von Daten anderer Anbieter") +
					Environment.NewLine + DialogBase.ResourceManager.GetLabel("(z.B. familie als Live-Version)") +
					Environment.NewLine + DialogBase.ResourceManager.GetLabel("GEDCOM ist eine plattformunabhängige") +
					" " + DialogBase.ResourceManager.GetLabel("Datenaustauschmöglichkeit") + Environment.NewLine + DialogBase.ResourceManager.GetLabel("für Personen- und Familiendaten");
              
				// Replaces the designer text "VCARD-Export" on both the link and its description
				// label.
				linkLabelVCard.Text = DialogBase.ResourceManager.GetLabel("vCard-Export");
				labelVCard.Text = DialogBase.ResourceManager.GetLabel("Ausgewählte Personen im vCard-Format exportieren") +
					Environment.NewLine + DialogBase.ResourceManager.GetLabel("z.B. für Outlook oder als Backup");
             
				// The looked-up key matches the designer text, so the shown text stays the same
				// when no translation exists.
				linkLabelDatenabgleich.Text = DialogBase.ResourceManager.GetLabel("Datenbereinigung");
				// The trailing space is part of the lookup key. Removing it changes the key and
				// loses any existing translation.
				labelDatensicherung.Text = DialogBase.ResourceManager.GetLabel("Alle Daten im Familienstammbaum ") + 
					Environment.NewLine + DialogBase.ResourceManager.GetLabel("prüfen und") +
					Environment.NewLine + DialogBase.ResourceManager.GetLabel("bereinigen");
             
				// Replaces the designer placeholder "Protokoll aktualisieren" on the link.
				linkLabelFehlerprotokoll.Text = DialogBase.ResourceManager.GetLabel("Fehlerprotokoll");
				// Two keys joined by a line break, giving two lines inside the 60-pixel row.
				labelFehlerprotokoll.Text = DialogBase.ResourceManager.GetLabel("Inhalt des Fehlerprotokolls") +
					Environment.NewLine + DialogBase.ResourceManager.GetLabel("anzeigen");
				// The base reaction runs last, after every label of this dialog has been set.
				base.LanguageChangedEventReaction();
			}
		}

		/// <summary>
		/// Reagiert auf Klick im Linklabel Datenabgleich
		/// Wechsel in den Dialog 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkLabelDatenabgleich_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (Tracer tracer = LogManager.GetTracer(Logger))
			{
				// Clicking the link in row 2, whose text is "Datenbereinigung", selects the data
				// cleanup start dialog.
				this.Dialogwechsel(Constants.idDialogStartDatenabgleich);
			}
		}


		/// <summary>
		/// Reagiert auf Klick im Linklabel Fehlerprotokoll
		/// Wechsel in den Dialog 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void linkLabelFehlerProtokoll_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (Tracer tracer = LogManager.GetTracer(Logger))
			{
				// Selects the dialog that shows the error log.
				this.Dialogwechsel(Constants.idDialogFehlerprotokollAnzeigen);
			}
		}

        #endregion Ereignisse

        /// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// components can be null because InitializeComponent never assigns it.
			if (disposing && (components != null))
			{
				// Disposes the container of designer components.
				components.Dispose();
			}
			// Runs in both cases, whether disposing is true or false, after this dialog's own
			// components have been released.
			base.Dispose(disposing);
		} 

		#region Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.labelDatensicherung = new System.Windows.Forms.Label();
			this.pictureBoxImportGedcom = new System.Windows.Forms.PictureBox();
			this.linkLabelVCard = new System.Windows.Forms.LinkLabel();
			this.pictureBoxOrte = new System.Windows.Forms.PictureBox();
			this.linkLabelGedcom = new System.Windows.Forms.LinkLabel();
			this.pictureBoxDatenabgleich = new System.Windows.Forms.PictureBox();
			this.labelGedcom = new System.Windows.Forms.Label();
			this.labelVCard = new System.Windows.Forms.Label();
			this.linkLabelDatenabgleich = new System.Windows.Forms.LinkLabel();
			this.pictureBoxFehlerProtokoll = new System.Windows.Forms.PictureBox();
			this.linkLabelFehlerprotokoll = new System.Windows.Forms.LinkLabel();
			this.labelFehlerprotokoll = new System.Windows.Forms.Label();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImportGedcom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxOrte)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDatenabgleich)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFehlerProtokoll)).BeginInit();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
			this.tableLayoutPanel1.ColumnCount = 3;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 30F));
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this.labelDatensicherung, 2, 2);
			this.tableLayoutPanel1.Controls.Add(this.pictureBoxImportGedcom, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.linkLabelVCard, 1, 1);
			this.tableLayoutPanel1.Controls.Add(this.pictureBoxOrte, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.linkLabelGedcom, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.pictureBoxDatenabgleich, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.labelGedcom, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.labelVCard, 2, 1);
			this.tableLayoutPanel1.Controls.Add(this.linkLabelDatenabgleich, 1, 2);
			this.tableLayoutPanel1.Controls.Add(this.pictureBoxFehlerProtokoll, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.linkLabelFehlerprotokoll, 1, 3);
			this.tableLayoutPanel1.Controls.Add(this.labelFehlerprotokoll, 2, 3);
			this.tableLayoutPanel1.Location = new System.Drawing.Point(12, 12);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(5);
			this.tableLayoutPanel1.RowCount = 5;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 60F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(642, 331);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// labelDatensicherung
			// 
			this.labelDatensicherung.AutoSize = true;
			this.labelDatensicherung.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelDatensicherung.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelDatensicherung.Location = new System.Drawing.Point(148, 125);
			this.labelDatensicherung.Name = "labelDatensicherung";
			this.labelDatensicherung.Size = new System.Drawing.Size(486, 60);
			this.labelDatensicherung.TabIndex = 16;
			this.labelDatensicherung.Text = "Alle Personen- und Familiendaten";
			this.labelDatensicherung.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pictureBoxImportGedcom
			// 
			this.pictureBoxImportGedcom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxImportGedcom.Image = global::com.mivenia.family.Properties.Resources.Administration_16;
			this.pictureBoxImportGedcom.Location = new System.Drawing.Point(8, 128);
			this.pictureBoxImportGedcom.Name = "pictureBoxImportGedcom";
			this.pictureBoxImportGedcom.Size = new System.Drawing.Size(24, 54);
			this.pictureBoxImportGedcom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxImportGedcom.TabIndex = 14;
			this.pictureBoxImportGedcom.TabStop = false;
			// 
			// linkLabelVCard
			// 
			this.linkLabelVCard.AutoSize = true;
			this.linkLabelVCard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.linkLabelVCard.Location = new System.Drawing.Point(38, 65);
			this.linkLabelVCard.Name = "linkLabelVCard";
			this.linkLabelVCard.Size = new System.Drawing.Size(104, 60);
			this.linkLabelVCard.TabIndex = 3;
			this.linkLabelVCard.TabStop = true;
			this.linkLabelVCard.Text = "VCARD-Export";
			this.linkLabelVCard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabelVCard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelVCard_LinkClicked);
			// 
			// pictureBoxOrte
			// 
			this.pictureBoxOrte.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxOrte.Image = global::com.mivenia.family.Properties.Resources.Familie;
			this.pictureBoxOrte.Location = new System.Drawing.Point(8, 8);
			this.pictureBoxOrte.Name = "pictureBoxOrte";
			this.pictureBoxOrte.Size = new System.Drawing.Size(24, 54);
			this.pictureBoxOrte.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxOrte.TabIndex = 0;
			this.pictureBoxOrte.TabStop = false;
			// 
			// linkLabelGedcom
			// 
			this.linkLabelGedcom.AutoSize = true;
			this.linkLabelGedcom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.linkLabelGedcom.Location = new System.Drawing.Point(38, 5);
			this.linkLabelGedcom.Name = "linkLabelGedcom";
			this.linkLabelGedcom.Size = new System.Drawing.Size(104, 60);
			this.linkLabelGedcom.TabIndex = 1;
			this.linkLabelGedcom.TabStop = true;
			this.linkLabelGedcom.Text = "Orte/Länder";
			this.linkLabelGedcom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabelGedcom.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelGedcom_LinkClicked);
			// 
			// pictureBoxDatenabgleich
			// 
			this.pictureBoxDatenabgleich.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxDatenabgleich.Image = global::com.mivenia.family.Properties.Resources.Location_16;
			this.pictureBoxDatenabgleich.Location = new System.Drawing.Point(8, 68);
			this.pictureBoxDatenabgleich.Name = "pictureBoxDatenabgleich";
			this.pictureBoxDatenabgleich.Size = new System.Drawing.Size(24, 54);
			this.pictureBoxDatenabgleich.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxDatenabgleich.TabIndex = 2;
			this.pictureBoxDatenabgleich.TabStop = false;
			// 
			// labelGedcom
			// 
			this.labelGedcom.AutoSize = true;
			this.labelGedcom.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelGedcom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelGedcom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.labelGedcom.Location = new System.Drawing.Point(148, 5);
			this.labelGedcom.Name = "labelGedcom";
			this.labelGedcom.Size = new System.Drawing.Size(486, 60);
			this.labelGedcom.TabIndex = 12;
			this.labelGedcom.Text = "Orte/Länder";
			this.labelGedcom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelVCard
			// 
			this.labelVCard.AutoSize = true;
			this.labelVCard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelVCard.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelVCard.Location = new System.Drawing.Point(148, 65);
			this.labelVCard.Name = "labelVCard";
			this.labelVCard.Size = new System.Drawing.Size(486, 60);
			this.labelVCard.TabIndex = 13;
			this.labelVCard.Text = "VCARD-Export";
			this.labelVCard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// linkLabelDatenabgleich
			// 
			this.linkLabelDatenabgleich.AutoSize = true;
			this.linkLabelDatenabgleich.Dock = System.Windows.Forms.DockStyle.Fill;
			this.linkLabelDatenabgleich.Location = new System.Drawing.Point(38, 125);
			this.linkLabelDatenabgleich.Name = "linkLabelDatenabgleich";
			this.linkLabelDatenabgleich.Size = new System.Drawing.Size(104, 60);
			this.linkLabelDatenabgleich.TabIndex = 15;
			this.linkLabelDatenabgleich.TabStop = true;
			this.linkLabelDatenabgleich.Text = "Datenbereinigung";
			this.linkLabelDatenabgleich.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabelDatenabgleich.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDatenabgleich_LinkClicked);
			// 
			// pictureBoxFehlerProtokoll
			// 
			this.pictureBoxFehlerProtokoll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxFehlerProtokoll.Image = global::com.mivenia.family.Properties.Resources.Tools_16;
			this.pictureBoxFehlerProtokoll.Location = new System.Drawing.Point(8, 188);
			this.pictureBoxFehlerProtokoll.Name = "pictureBoxFehlerProtokoll";
			this.pictureBoxFehlerProtokoll.Size = new System.Drawing.Size(24, 54);
			this.pictureBoxFehlerProtokoll.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pictureBoxFehlerProtokoll.TabIndex = 17;
			this.pictureBoxFehlerProtokoll.TabStop = false;
			// 
			// linkLabelFehlerprotokoll
			// 
			this.linkLabelFehlerprotokoll.AutoSize = true;
			this.linkLabelFehlerprotokoll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.linkLabelFehlerprotokoll.Location = new System.Drawing.Point(38, 185);
			this.linkLabelFehlerprotokoll.Name = "linkLabelFehlerprotokoll";
			this.linkLabelFehlerprotokoll.Size = new System.Drawing.Size(104, 60);
			this.linkLabelFehlerprotokoll.TabIndex = 18;
			this.linkLabelFehlerprotokoll.TabStop = true;
			this.linkLabelFehlerprotokoll.Text = "Protokoll aktualisieren";
			this.linkLabelFehlerprotokoll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.linkLabelFehlerprotokoll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelFehlerProtokoll_LinkClicked);
			// 
			// labelFehlerprotokoll
			// 
			this.labelFehlerprotokoll.AutoSize = true;
			this.labelFehlerprotokoll.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelFehlerprotokoll.Location = new System.Drawing.Point(148, 185);
			this.labelFehlerprotokoll.Name = "labelFehlerprotokoll";
			this.labelFehlerprotokoll.Size = new System.Drawing.Size(486, 60);
			this.labelFehlerprotokoll.TabIndex = 19;
			this.labelFehlerprotokoll.Text = "Inhalt des Fehlerprotokolls anzeigen";
			this.labelFehlerprotokoll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DlgStartVerwaltung
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.BackgroundImage = global::com.mivenia.family.Properties.Resources.dallaNorBackground;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
			this.ClientSize = new System.Drawing.Size(667, 352);
			this.Controls.Add(this.tableLayoutPanel1);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgStartVerwaltung";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxImportGedcom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxOrte)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDatenabgleich)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxFehlerProtokoll)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion Form Designer generated code


	}
}
