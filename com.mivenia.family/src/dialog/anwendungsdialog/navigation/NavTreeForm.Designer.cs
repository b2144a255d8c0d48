using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace com.mivenia.family.dialog.anwendungsdialog.navigation
{
	partial class NavTreeForm
	{

		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Person");
			System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Personlist");
			System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Grafiken");
			System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Regelnlist");
			System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Validierungsergebnisse");
			System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Personadmin", new System.Windows.Forms.TreeNode[] {
									treeNode6,
									treeNode7,
									treeNode8,
									treeNode9,
									treeNode10});
			System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Ort");
			System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Ortlist");
			System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Ortlistnichtzugeordnet");
			System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Ortadmin", new System.Windows.Forms.TreeNode[] {
									treeNode12,
									treeNode13,
									treeNode23});
			System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Einstellungen");
			System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Diagnose");
			System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Autor");
			System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Toolsadmin");
			System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Administration", new System.Windows.Forms.TreeNode[] {
									treeNode15,
									treeNode16,
									treeNode17,
									treeNode18});
			System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Lexikon");
			System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Browser");
			System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Startseite", new System.Windows.Forms.TreeNode[] {
									treeNode20,
									treeNode21});
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NavTreeForm));
			this.tv = new System.Windows.Forms.TreeView();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// tv
			// 
			this.tv.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.tv.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.tv.CausesValidation = false;
			this.tv.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tv.HideSelection = false;
			this.tv.ImageIndex = 0;
			this.tv.ImageList = this.imageList;
			this.tv.Location = new System.Drawing.Point(0, 0);
			this.tv.Margin = new System.Windows.Forms.Padding(0);
			this.tv.Name = "tv";
			treeNode6.ImageKey = "Dialog";
			treeNode6.Name = "Person";
			treeNode6.SelectedImageKey = "Dialog";
			treeNode6.Tag = "person";
			treeNode6.Text = "Person";
			treeNode7.ImageKey = "DialogFramed";
			treeNode7.Name = "Personlist";
			treeNode7.SelectedImageKey = "DialogFramed";
			treeNode7.Tag = "personlist";
			treeNode7.Text = "Personlist";
			treeNode8.ImageKey = "Browser";
			treeNode8.Name = "Grafiken";
			treeNode8.SelectedImageKey = "Browser";
			treeNode8.Tag = "grafiken";
			treeNode8.Text = "Grafiken";
			treeNode9.ImageKey = "EreignisseFrame";
			treeNode9.Name = "Regelnlist";
			treeNode9.SelectedImageKey = "EreignisseFrame";
			treeNode9.Tag = "regelnlist";
			treeNode9.Text = "Regelnlist";
			treeNode10.ImageKey = "Kennzeichen";
			treeNode10.Name = "Validierungsergebnisse";
			treeNode10.SelectedImageKey = "Kennzeichen";
			treeNode10.Tag = "validierungsergebnisse";
			treeNode10.Text = "Validierungsergebnisse";
			treeNode11.ImageKey = "GruppeO";
			treeNode11.Name = "Personadmin";
			treeNode11.SelectedImageKey = "GruppeO";
			treeNode11.Tag = "personadmin";
			treeNode11.Text = "Personadmin";
			treeNode12.ImageKey = "Details";
			treeNode12.Name = "Ort";
			treeNode12.SelectedImageKey = "Details";
			treeNode12.Tag = "ort";
			treeNode12.Text = "Ort";
			treeNode13.ImageKey = "Familienstammbaum";
			treeNode13.Name = "Ortlist";
			treeNode13.SelectedImageKey = "Familienstammbaum";
			treeNode13.Tag = "ortlist";
			treeNode13.Text = "Ortlist";
			treeNode23.ImageKey = "Familienstammbaum";
			treeNode23.Name = "Ortlistnichtzugeordnet";
			treeNode23.SelectedImageKey = "Familienstammbaum";
			treeNode23.Tag = "ortlistnichtzugeordnet";
			treeNode23.Text = "Ortlistnichtzugeordnet";
			treeNode14.ImageKey = "GruppeO";
			treeNode14.Name = "Ortadmin";
			treeNode14.SelectedImageKey = "GruppeO";
			treeNode14.Tag = "ortadmin";
			treeNode14.Text = "Ortadmin";
			treeNode15.ImageKey = "KriterienEingabe";
			treeNode15.Name = "Einstellungen";
			treeNode15.SelectedImageKey = "KriterienEingabe";
			treeNode15.Tag = "einstellungen";
			treeNode15.Text = "Einstellungen";
			treeNode16.ImageKey = "NavigatorViewDlg";
			treeNode16.Name = "Diagnose";
			treeNode16.SelectedImageKey = "NavigatorViewDlg";
			treeNode16.Tag = "diagnose";
			treeNode16.Text = "Diagnose";
			treeNode17.ImageKey = "PersonenSuch";
			treeNode17.Name = "Autor";
			treeNode17.SelectedImageKey = "PersonenSuch";
			treeNode17.Tag = "autor";
			treeNode17.Text = "Autor";
			treeNode18.ImageKey = "DialogFramed";
			treeNode18.Name = "Toolsadmin";
			treeNode18.SelectedImageKey = "DialogFramed";
			treeNode18.Tag = "toolsadmin";
			treeNode18.Text = "Toolsadmin";
			treeNode19.ImageKey = "SuchenSortierenFenster";
			treeNode19.Name = "Administration";
			treeNode19.SelectedImageKey = "SuchenSortierenFenster";
			treeNode19.Tag = "administration";
			treeNode19.Text = "Administration";
			treeNode20.ImageKey = "InfoFrame";
			treeNode20.Name = "Lexikon";
			treeNode20.SelectedImageKey = "InfoFrame";
			treeNode20.Tag = "lexikon";
			treeNode20.Text = "Lexikon";
			treeNode21.ImageKey = "NotesBrowserDlg";
			treeNode21.Name = "Browser";
			treeNode21.SelectedImageKey = "NotesBrowserDlg";
			treeNode21.Tag = "browser";
			treeNode21.Text = "Browser";
			treeNode22.ImageKey = "ZusatzInfo";
			treeNode22.Name = "Startseite";
			treeNode22.SelectedImageKey = "ZusatzInfo";
			treeNode22.Tag = "startseite";
			treeNode22.Text = "Startseite";
			this.tv.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
									treeNode22,
									treeNode11,
									treeNode14,
									treeNode19});
			this.tv.SelectedImageIndex = 0;
			this.tv.ShowNodeToolTips = true;
			this.tv.Size = new System.Drawing.Size(238, 354);
			this.tv.TabIndex = 3;
			this.tv.TabStop = false;
			// 
			// imageList
			// 
			for (int i = 0; i < 27; i++) this.imageList.Images.Add(new System.Drawing.Bitmap(16, 16)); // blank placeholders for the missing art
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "GruppeU");
			this.imageList.Images.SetKeyName(1, "GruppeC");
			this.imageList.Images.SetKeyName(2, "GruppeU");
			this.imageList.Images.SetKeyName(3, "GruppeO");
			this.imageList.Images.SetKeyName(4, "Disabled");
			this.imageList.Images.SetKeyName(5, "Error");
			this.imageList.Images.SetKeyName(6, "PersonenSuch");
			this.imageList.Images.SetKeyName(7, "InfoFrame");
			this.imageList.Images.SetKeyName(8, "DialogFramed");
			this.imageList.Images.SetKeyName(9, "SuchenSortierenFenster");
			this.imageList.Images.SetKeyName(10, "Browser");
			this.imageList.Images.SetKeyName(11, "EreignisseFrame");
			this.imageList.Images.SetKeyName(12, "Details");
			this.imageList.Images.SetKeyName(13, "Kennzeichen");
			this.imageList.Images.SetKeyName(14, "KriterienEingabe");
			this.imageList.Images.SetKeyName(15, "GruppeUyellow");
			this.imageList.Images.SetKeyName(16, "NavigatorViewDlg");
			this.imageList.Images.SetKeyName(17, "GruppeO");
			this.imageList.Images.SetKeyName(18, "GruppeOyellow");
			this.imageList.Images.SetKeyName(19, "Dialog");
			this.imageList.Images.SetKeyName(20, "DialogFramed");
			this.imageList.Images.SetKeyName(21, "Familienstammbaum");
			this.imageList.Images.SetKeyName(22, "ZusatzInfo");
			this.imageList.Images.SetKeyName(23, "GruppeO");
			this.imageList.Images.SetKeyName(24, "NotesBrowserDlg");
			this.imageList.Images.SetKeyName(25, "GruppeUorange");
			this.imageList.Images.SetKeyName(26, "GruppeOorange");
			// 
			// NavTreeForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(238, 354);
			this.Controls.Add(this.tv);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "NavTreeForm";
			this.Text = "NavTreeForm";
			this.ResumeLayout(false);
		}
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TreeView tv;
		private System.Windows.Forms.ImageList imageList;
	}
}
