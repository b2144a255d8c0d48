namespace com.mivenia.family.dialog.anwendungsdialog.person.grafic
{
    public partial class DlgGrafik : com.mivenia.framework.gui.dialog.bausteine.SimpleDialog, IDiagramService, com.mivenia.framework.common.services.interfaces.IDialogService, com.mivenia.framework.common.services.interfaces.IApplicationService
	{
        private void InitializeComponent(){
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgGrafik));
            this.mFlow = new Lassalle.Flow.AddFlow();
            this.cmsNode = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiNode1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOther = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMisc7 = new System.Windows.Forms.ToolStripMenuItem();
            this.tssMisc = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiMisc1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMisc2 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMisc3 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMisc4 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMisc5 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiMisc6 = new System.Windows.Forms.ToolStripMenuItem();
            this.tssMenu1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiNode2 = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsToolStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tsLayout = new System.Windows.Forms.ToolStrip();
            this.tsbOrderFront = new System.Windows.Forms.ToolStripButton();
            this.tsbOrderBack = new System.Windows.Forms.ToolStripButton();
            this.tsbOrderForward = new System.Windows.Forms.ToolStripButton();
            this.tsbOrderBackward = new System.Windows.Forms.ToolStripButton();
            this.tssObjekt3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbUngroup = new System.Windows.Forms.ToolStripButton();
            this.tsbGroup = new System.Windows.Forms.ToolStripButton();
            this.tsZoom = new System.Windows.Forms.ToolStrip();
            this.tsddbZoom = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsbLayoutTreeNorth = new System.Windows.Forms.ToolStripButton();
            this.tsbLayoutTreeEast = new System.Windows.Forms.ToolStripButton();
            this.tsbLayoutTreeSouth = new System.Windows.Forms.ToolStripButton();
            this.tsbLayoutTreeWest = new System.Windows.Forms.ToolStripButton();
            this.tssObjekt1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbLayoutTreeHorizontal = new System.Windows.Forms.ToolStripButton();
            this.tsbLayoutTreeRadial = new System.Windows.Forms.ToolStripButton();
            this.tsbLayoutTreeOrthogonal = new System.Windows.Forms.ToolStripButton();
            this.tsObjekt = new System.Windows.Forms.ToolStrip();
            this.tsbAlignButton = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignRight = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignTop = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignCenteredHorizontal = new System.Windows.Forms.ToolStripButton();
            this.tsbAlignCenteredVertical = new System.Windows.Forms.ToolStripButton();
            this.tsEdit = new System.Windows.Forms.ToolStrip();
            this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOrig = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomAll = new System.Windows.Forms.ToolStripButton();
            this.tssObjekt2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbShowRaster = new System.Windows.Forms.ToolStripButton();
            this.tsbShrink = new System.Windows.Forms.ToolStripButton();
            this.tsbExpand = new System.Windows.Forms.ToolStripButton();
            this.tsDatei = new System.Windows.Forms.ToolStrip();
            this.tsbExportAsImage = new System.Windows.Forms.ToolStripButton();
            this.tsbExportAsVector = new System.Windows.Forms.ToolStripButton();
            this.tssObjekt4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbCloseDocument = new System.Windows.Forms.ToolStripButton();
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this.tsmiGrafik = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tssMenu2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExportMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsImage = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExportAsVector = new System.Windows.Forms.ToolStripMenuItem();
            this.tssMenu3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiShowRaster = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiZoomMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiZoomAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiZoomOrig = new System.Windows.Forms.ToolStripMenuItem();
            this.tssMenu4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAlignMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAlignRight = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAlignTop = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAlignButton = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAlignCenteredHorizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAlignCenteredVertical = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiGroupMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiUngroup = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOrderMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOrderFront = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOrderBack = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOrderForward = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOrderBackward = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLayoutMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLayoutTreeNorth = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLayoutTreeEast = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLayoutTreeSouth = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLayoutTreeWest = new System.Windows.Forms.ToolStripMenuItem();
            this.tssMenu5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiLayoutTreeHorizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLayoutTreeRadial = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiLayoutTreeOrthogonal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSizeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiExpand = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShrink = new System.Windows.Forms.ToolStripMenuItem();
            this.cbOption = new System.Windows.Forms.ComboBox();
            this.lblOption = new System.Windows.Forms.Label();
            this.lblSelection = new System.Windows.Forms.Label();
            this.btnAction = new System.Windows.Forms.Button();
            this.cbSelection = new System.Windows.Forms.ComboBox();
            this.tssZoom2 = new System.Windows.Forms.ToolStripSeparator();
            this.tssZoom1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmsNode.SuspendLayout();
            this.cmsToolStrip.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tsLayout.SuspendLayout();
            this.tsZoom.SuspendLayout();
            this.tsObjekt.SuspendLayout();
            this.tsEdit.SuspendLayout();
            this.tsDatei.SuspendLayout();
            this._menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mFlow
            // 
            this.mFlow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mFlow.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.mFlow.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.mFlow.DefLinkProp.Font = new System.Drawing.Font(hg.hqn(97832), 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mFlow.DefNodeProp.DrawColor = System.Drawing.SystemColors.ControlDark;
            this.mFlow.DefNodeProp.Font = new System.Drawing.Font(hg.hqn(97832), 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mFlow.DefNodeProp.TextColor = System.Drawing.SystemColors.ButtonFace;
            this.mFlow.Font = new System.Drawing.Font(hg.hqn(54490), 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mFlow.Location = new System.Drawing.Point(0, 0);
            this.mFlow.Name = hg.hqn(97838);
            this.mFlow.Size = new System.Drawing.Size(852, 398);
            this.mFlow.TabIndex = 0;
            // 
            // cmsNode
            // 
            this.cmsNode.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiNode1,
            this.tsmiOther,
            this.tssMenu1,
            this.tsmiNode2});
            this.cmsNode.Name = hg.hqn(81148);
            this.cmsNode.Size = new System.Drawing.Size(234, 76);
            // 
            // tsmiNode1
            // 
            this.tsmiNode1.Image = global::com.mivenia.family.Properties.Resources.Next_16;
            this.tsmiNode1.Name = hg.hqn(81121);
            this.tsmiNode1.Size = new System.Drawing.Size(233, 22);
            this.tsmiNode1.Text = hg.hqn(81092);
            this.tsmiNode1.Click += new System.EventHandler(mnuOpenPerson_Click);
            // 
            // tsmiOther
            // 
            this.tsmiOther.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiMisc7,
            this.tssMisc,
            this.tsmiMisc1,
            this.tsmiMisc2,
            this.tsmiMisc3,
            this.tsmiMisc4,
            this.tsmiMisc5,
            this.tsmiMisc6});
            this.tsmiOther.Image = global::com.mivenia.family.Properties.Resources.TreeNorth_16;
            this.tsmiOther.Name = hg.hqn(97829);
            this.tsmiOther.Size = new System.Drawing.Size(233, 22);
            this.tsmiOther.Text = hg.hqn(68196);
            // 
            // tsmiMisc7
            // 
            this.tsmiMisc7.Image = global::com.mivenia.family.Properties.Resources.Stammbaum_16;
            this.tsmiMisc7.Name = hg.hqn(97913);
            this.tsmiMisc7.Size = new System.Drawing.Size(160, 22);
            this.tsmiMisc7.Text = hg.hqn(97894);
            this.tsmiMisc7.Click += new System.EventHandler(ToTreeBtn_Click);
            // 
            // tssMisc
            // 
            this.tssMisc.Name = hg.hqn(78497);
            this.tssMisc.Size = new System.Drawing.Size(157, 6);
            // 
            // tsmiMisc1
            // 
            this.tsmiMisc1.Image = global::com.mivenia.family.Properties.Resources.Personen_16;
            this.tsmiMisc1.Name = hg.hqn(97879);
            this.tsmiMisc1.Size = new System.Drawing.Size(160, 22);
            this.tsmiMisc1.Text = hg.hqn(71089);
            this.tsmiMisc1.Click += new System.EventHandler(ToNameTreeBtn_Click);
            // 
            // tsmiMisc2
            // 
            this.tsmiMisc2.Image = global::com.mivenia.family.Properties.Resources.Portraitbild_Ereignis_einfuegen_16;
            this.tsmiMisc2.Name = hg.hqn(98226);
            this.tsmiMisc2.Size = new System.Drawing.Size(160, 22);
            this.tsmiMisc2.Text = hg.hqn(41292);
            this.tsmiMisc2.Click += new System.EventHandler(ToBirthDayTreeBtn_Click);
            // 
            // tsmiMisc3
            // 
            this.tsmiMisc3.Image = global::com.mivenia.family.Properties.Resources.Location_16;
            this.tsmiMisc3.Name = hg.hqn(98192);
            this.tsmiMisc3.Size = new System.Drawing.Size(160, 22);
            this.tsmiMisc3.Text = hg.hqn(42680);
            this.tsmiMisc3.Click += new System.EventHandler(ToLocationTreeBtn_Click);
            // 
            // tsmiMisc4
            // 
            this.tsmiMisc4.Image = global::com.mivenia.family.Properties.Resources.Family_16;
            this.tsmiMisc4.Name = hg.hqn(98302);
            this.tsmiMisc4.Size = new System.Drawing.Size(160, 22);
            this.tsmiMisc4.Text = hg.hqn(42673);
            this.tsmiMisc4.Click += new System.EventHandler(ToFamilyTreeBtn_Click);
            // 
            // tsmiMisc5
            // 
            this.tsmiMisc5.Image = global::com.mivenia.family.Properties.Resources.Schlagwort_16;
            this.tsmiMisc5.Name = hg.hqn(98266);
            this.tsmiMisc5.Size = new System.Drawing.Size(160, 22);
            this.tsmiMisc5.Text = hg.hqn(42666);
            this.tsmiMisc5.Click += new System.EventHandler(ToLastNameTreeBtn_Click);
            // 
            // tsmiMisc6
            // 
            this.tsmiMisc6.Image = global::com.mivenia.family.Properties.Resources.Stern_16;
            this.tsmiMisc6.Name = hg.hqn(98105);
            this.tsmiMisc6.Size = new System.Drawing.Size(160, 22);
            this.tsmiMisc6.Text = hg.hqn(42660);
            this.tsmiMisc6.Click += new System.EventHandler(ToSternzeichenTreeBtn_Click);
            // 
            // tssMenu1
            // 
            this.tssMenu1.Name = hg.hqn(81344);
            this.tssMenu1.Size = new System.Drawing.Size(230, 6);
            // 
            // tsmiNode2
            // 
            this.tsmiNode2.Image = global::com.mivenia.family.Properties.Resources.Cut_16;
            this.tsmiNode2.Name = hg.hqn(80936);
            this.tsmiNode2.Size = new System.Drawing.Size(233, 22);
            this.tsmiNode2.Text = hg.hqn(98085);
            this.tsmiNode2.Click += new System.EventHandler(mnuDeleteNode_Click);
            // 
            // cmsToolStrip
            // 
            this.cmsToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiToolStrip});
            this.cmsToolStrip.Name = hg.hqn(81148);
            this.cmsToolStrip.Size = new System.Drawing.Size(184, 26);
            // 
            // tsmiToolStrip
            // 
            this.tsmiToolStrip.Image = global::com.mivenia.family.Properties.Resources.Cut_16;
            this.tsmiToolStrip.Name = hg.hqn(98049);
            this.tsmiToolStrip.Size = new System.Drawing.Size(183, 22);
            this.tsmiToolStrip.Text = hg.hqn(98149);
            this.tsmiToolStrip.Click += new System.EventHandler(mnuDeleteLink_Click);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer.IsSplitterFixed = true;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = hg.hqn(98121);
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tsLayout);
            this.splitContainer.Panel1.Controls.Add(this.tsZoom);
            this.splitContainer.Panel1.Controls.Add(this.tsObjekt);
            this.splitContainer.Panel1.Controls.Add(this.tsEdit);
            this.splitContainer.Panel1.Controls.Add(this.tsDatei);
            this.splitContainer.Panel1.Controls.Add(this._menuStrip);
            this.splitContainer.Panel1.Controls.Add(this.mFlow);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.splitContainer.Panel2.Controls.Add(this.cbOption);
            this.splitContainer.Panel2.Controls.Add(this.lblOption);
            this.splitContainer.Panel2.Controls.Add(this.lblSelection);
            this.splitContainer.Panel2.Controls.Add(this.btnAction);
            this.splitContainer.Panel2.Controls.Add(this.cbSelection);
            this.splitContainer.Size = new System.Drawing.Size(852, 438);
            this.splitContainer.SplitterDistance = 399;
            this.splitContainer.SplitterWidth = 1;
            this.splitContainer.TabIndex = 12;
            // 
            // tsLayout
            // 
            this.tsLayout.AutoSize = false;
            this.tsLayout.Dock = System.Windows.Forms.DockStyle.None;
            this.tsLayout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbOrderFront,
            this.tsbOrderBack,
            this.tsbOrderForward,
            this.tsbOrderBackward,
            this.tssObjekt3,
            this.tsbUngroup,
            this.tsbGroup});
            this.tsLayout.Location = new System.Drawing.Point(604, 170);
            this.tsLayout.Name = hg.hqn(97465);
            this.tsLayout.Size = new System.Drawing.Size(193, 25);
            this.tsLayout.TabIndex = 4;
            this.tsLayout.Text = hg.hqn(97459);
            // 
            // tsbOrderFront
            // 
            this.tsbOrderFront.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbOrderFront.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97430))));
            this.tsbOrderFront.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOrderFront.Name = hg.hqn(97532);
            this.tsbOrderFront.Size = new System.Drawing.Size(23, 22);
            this.tsbOrderFront.Text = hg.hqn(97516);
            // 
            // tsbOrderBack
            // 
            this.tsbOrderBack.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbOrderBack.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97492))));
            this.tsbOrderBack.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOrderBack.Name = hg.hqn(97339);
            this.tsbOrderBack.Size = new System.Drawing.Size(23, 22);
            this.tsbOrderBack.Text = hg.hqn(97324);
            // 
            // tsbOrderForward
            // 
            this.tsbOrderForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbOrderForward.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97301))));
            this.tsbOrderForward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOrderForward.Name = hg.hqn(97405);
            this.tsbOrderForward.Size = new System.Drawing.Size(23, 22);
            this.tsbOrderForward.Text = hg.hqn(97391);
            // 
            // tsbOrderBackward
            // 
            this.tsbOrderBackward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbOrderBackward.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97355))));
            this.tsbOrderBackward.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbOrderBackward.Name = hg.hqn(97715);
            this.tsbOrderBackward.Size = new System.Drawing.Size(23, 22);
            this.tsbOrderBackward.Text = hg.hqn(97701);
            // 
            // tssObjekt3
            // 
            this.tssObjekt3.Name = hg.hqn(69430);
            this.tssObjekt3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbUngroup
            // 
            this.tsbUngroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbUngroup.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97667))));
            this.tsbUngroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbUngroup.Name = hg.hqn(97779);
            this.tsbUngroup.Size = new System.Drawing.Size(23, 22);
            this.tsbUngroup.Text = hg.hqn(97773);
            // 
            // tsbGroup
            // 
            this.tsbGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbGroup.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97746))));
            this.tsbGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbGroup.Name = hg.hqn(97728);
            this.tsbGroup.Size = new System.Drawing.Size(23, 22);
            this.tsbGroup.Text = hg.hqn(97592);
            // 
            // tsZoom
            // 
            this.tsZoom.AutoSize = false;
            this.tsZoom.Dock = System.Windows.Forms.DockStyle.None;
            this.tsZoom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsddbZoom,
            this.tsbLayoutTreeNorth,
            this.tsbLayoutTreeEast,
            this.tsbLayoutTreeSouth,
            this.tsbLayoutTreeWest,
            this.tssObjekt1,
            this.tsbLayoutTreeHorizontal,
            this.tsbLayoutTreeRadial,
            this.tsbLayoutTreeOrthogonal});
            this.tsZoom.Location = new System.Drawing.Point(585, 45);
            this.tsZoom.Name = hg.hqn(97587);
            this.tsZoom.Size = new System.Drawing.Size(212, 25);
            this.tsZoom.TabIndex = 0;
            this.tsZoom.Text = hg.hqn(97568);
            // 
            // tsddbZoom
            // 
            this.tsddbZoom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsddbZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbZoom.Name = hg.hqn(97547);
            this.tsddbZoom.Size = new System.Drawing.Size(13, 22);
            this.tsddbZoom.Text = hg.hqn(97547);
            // 
            // tsbLayoutTreeNorth
            // 
            this.tsbLayoutTreeNorth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayoutTreeNorth.Image = global::com.mivenia.family.Properties.Resources.TreeNorth_16;
            this.tsbLayoutTreeNorth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayoutTreeNorth.Name = hg.hqn(97652);
            this.tsbLayoutTreeNorth.Size = new System.Drawing.Size(23, 22);
            this.tsbLayoutTreeNorth.Text = hg.hqn(97647);
            // 
            // tsbLayoutTreeEast
            // 
            this.tsbLayoutTreeEast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayoutTreeEast.Image = global::com.mivenia.family.Properties.Resources.Easttree_16;
            this.tsbLayoutTreeEast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayoutTreeEast.Name = hg.hqn(97625);
            this.tsbLayoutTreeEast.Size = new System.Drawing.Size(23, 22);
            this.tsbLayoutTreeEast.Text = hg.hqn(97620);
            // 
            // tsbLayoutTreeSouth
            // 
            this.tsbLayoutTreeSouth.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayoutTreeSouth.Image = global::com.mivenia.family.Properties.Resources.Southtree_16;
            this.tsbLayoutTreeSouth.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayoutTreeSouth.Name = hg.hqn(97613);
            this.tsbLayoutTreeSouth.Size = new System.Drawing.Size(23, 22);
            this.tsbLayoutTreeSouth.Text = hg.hqn(94905);
            // 
            // tsbLayoutTreeWest
            // 
            this.tsbLayoutTreeWest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayoutTreeWest.Image = global::com.mivenia.family.Properties.Resources.Westtree_16;
            this.tsbLayoutTreeWest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayoutTreeWest.Name = hg.hqn(94899);
            this.tsbLayoutTreeWest.Size = new System.Drawing.Size(23, 22);
            this.tsbLayoutTreeWest.Text = hg.hqn(94894);
            // 
            // tssObjekt1
            // 
            this.tssObjekt1.Name = hg.hqn(69169);
            this.tssObjekt1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbLayoutTreeHorizontal
            // 
            this.tsbLayoutTreeHorizontal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayoutTreeHorizontal.Image = global::com.mivenia.family.Properties.Resources.HorizontalLayout_16;
            this.tsbLayoutTreeHorizontal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayoutTreeHorizontal.Name = hg.hqn(94872);
            this.tsbLayoutTreeHorizontal.Size = new System.Drawing.Size(23, 22);
            this.tsbLayoutTreeHorizontal.Text = hg.hqn(94869);
            this.tsbLayoutTreeHorizontal.ToolTipText = hg.hqn(94973);
            // 
            // tsbLayoutTreeRadial
            // 
            this.tsbLayoutTreeRadial.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayoutTreeRadial.Image = global::com.mivenia.family.Properties.Resources.Stammhalter_16;
            this.tsbLayoutTreeRadial.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayoutTreeRadial.Name = hg.hqn(94952);
            this.tsbLayoutTreeRadial.Size = new System.Drawing.Size(23, 22);
            this.tsbLayoutTreeRadial.Text = hg.hqn(94945);
            this.tsbLayoutTreeRadial.ToolTipText = hg.hqn(94933);
            // 
            // tsbLayoutTreeOrthogonal
            // 
            this.tsbLayoutTreeOrthogonal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayoutTreeOrthogonal.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(94924))));
            this.tsbLayoutTreeOrthogonal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayoutTreeOrthogonal.Name = hg.hqn(94783);
            this.tsbLayoutTreeOrthogonal.Size = new System.Drawing.Size(23, 22);
            this.tsbLayoutTreeOrthogonal.Text = hg.hqn(94764);
            this.tsbLayoutTreeOrthogonal.ToolTipText = hg.hqn(94740);
            // 
            // tsObjekt
            // 
            this.tsObjekt.AutoSize = false;
            this.tsObjekt.Dock = System.Windows.Forms.DockStyle.None;
            this.tsObjekt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAlignButton,
            this.tsbAlignLeft,
            this.tsbAlignRight,
            this.tsbAlignTop,
            this.tsbAlignCenteredHorizontal,
            this.tsbAlignCenteredVertical});
            this.tsObjekt.Location = new System.Drawing.Point(605, 145);
            this.tsObjekt.Name = hg.hqn(94735);
            this.tsObjekt.Size = new System.Drawing.Size(192, 25);
            this.tsObjekt.TabIndex = 6;
            this.tsObjekt.Text = hg.hqn(94727);
            // 
            // tsbAlignButton
            // 
            this.tsbAlignButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAlignButton.Image = global::com.mivenia.family.Properties.Resources.AlignBottom_16;
            this.tsbAlignButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignButton.Name = hg.hqn(94834);
            this.tsbAlignButton.Size = new System.Drawing.Size(23, 22);
            this.tsbAlignButton.Text = hg.hqn(94817);
            // 
            // tsbAlignLeft
            // 
            this.tsbAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAlignLeft.Image = global::com.mivenia.family.Properties.Resources.AlignLeft_16;
            this.tsbAlignLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignLeft.Name = hg.hqn(94802);
            this.tsbAlignLeft.Size = new System.Drawing.Size(23, 22);
            this.tsbAlignLeft.Text = hg.hqn(94798);
            // 
            // tsbAlignRight
            // 
            this.tsbAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAlignRight.Image = global::com.mivenia.family.Properties.Resources.AlignRight_16;
            this.tsbAlignRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignRight.Name = hg.hqn(95167);
            this.tsbAlignRight.Size = new System.Drawing.Size(23, 22);
            this.tsbAlignRight.Text = hg.hqn(95148);
            // 
            // tsbAlignTop
            // 
            this.tsbAlignTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAlignTop.Image = global::com.mivenia.family.Properties.Resources.AlignTop_16;
            this.tsbAlignTop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignTop.Name = hg.hqn(95134);
            this.tsbAlignTop.Size = new System.Drawing.Size(23, 22);
            this.tsbAlignTop.Text = hg.hqn(95113);
            // 
            // tsbAlignCenteredHorizontal
            // 
            this.tsbAlignCenteredHorizontal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAlignCenteredHorizontal.Image = global::com.mivenia.family.Properties.Resources.AlignCenteredHorizontal_16;
            this.tsbAlignCenteredHorizontal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignCenteredHorizontal.Name = hg.hqn(95225);
            this.tsbAlignCenteredHorizontal.Size = new System.Drawing.Size(23, 22);
            this.tsbAlignCenteredHorizontal.Text = hg.hqn(68315);
            // 
            // tsbAlignCenteredVertical
            // 
            this.tsbAlignCenteredVertical.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAlignCenteredVertical.Image = global::com.mivenia.family.Properties.Resources.AlignCenteredVertical_16;
            this.tsbAlignCenteredVertical.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAlignCenteredVertical.Name = hg.hqn(95201);
            this.tsbAlignCenteredVertical.Size = new System.Drawing.Size(23, 22);
            this.tsbAlignCenteredVertical.Text = hg.hqn(68315);
            // 
            // tsEdit
            // 
            this.tsEdit.AutoSize = false;
            this.tsEdit.Dock = System.Windows.Forms.DockStyle.None;
            this.tsEdit.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbZoomIn,
            this.tsbZoomOut,
            this.tsbZoomOrig,
            this.tsbZoomAll,
            this.tssObjekt2,
            this.tsbShowRaster,
            this.tsbShrink,
            this.tsbExpand});
            this.tsEdit.Location = new System.Drawing.Point(585, 70);
            this.tsEdit.Name = hg.hqn(95191);
            this.tsEdit.Size = new System.Drawing.Size(212, 25);
            this.tsEdit.TabIndex = 2;
            this.tsEdit.Text = hg.hqn(95182);
            // 
            // tsbZoomIn
            // 
            this.tsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomIn.Image = global::com.mivenia.family.Properties.Resources.ZoomIn_16;
            this.tsbZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomIn.Name = hg.hqn(95020);
            this.tsbZoomIn.Size = new System.Drawing.Size(23, 22);
            this.tsbZoomIn.Text = hg.hqn(95013);
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomOut.Image = global::com.mivenia.family.Properties.Resources.ZoomOut_16;
            this.tsbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomOut.Name = hg.hqn(95007);
            this.tsbZoomOut.Size = new System.Drawing.Size(23, 22);
            this.tsbZoomOut.Text = hg.hqn(94985);
            // 
            // tsbZoomOrig
            // 
            this.tsbZoomOrig.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomOrig.Image = global::com.mivenia.family.Properties.Resources.Zoom_orig_16;
            this.tsbZoomOrig.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomOrig.Name = hg.hqn(94979);
            this.tsbZoomOrig.Size = new System.Drawing.Size(23, 22);
            this.tsbZoomOrig.Text = hg.hqn(95102);
            // 
            // tsbZoomAll
            // 
            this.tsbZoomAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomAll.Image = global::com.mivenia.family.Properties.Resources.ZoomAll_16;
            this.tsbZoomAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomAll.Name = hg.hqn(95074);
            this.tsbZoomAll.Size = new System.Drawing.Size(23, 22);
            this.tsbZoomAll.Text = hg.hqn(95068);
            // 
            // tssObjekt2
            // 
            this.tssObjekt2.Name = hg.hqn(68300);
            this.tssObjekt2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbShowRaster
            // 
            this.tsbShowRaster.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShowRaster.Image = global::com.mivenia.family.Properties.Resources.Grid_16;
            this.tsbShowRaster.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShowRaster.Name = hg.hqn(95049);
            this.tsbShowRaster.Size = new System.Drawing.Size(23, 22);
            this.tsbShowRaster.Text = hg.hqn(94394);
            // 
            // tsbShrink
            // 
            this.tsbShrink.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbShrink.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(94378))));
            this.tsbShrink.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbShrink.Name = hg.hqn(94357);
            this.tsbShrink.Size = new System.Drawing.Size(23, 22);
            this.tsbShrink.Text = hg.hqn(94458);
            // 
            // tsbExpand
            // 
            this.tsbExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExpand.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(94446))));
            this.tsbExpand.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExpand.Name = hg.hqn(94410);
            this.tsbExpand.Size = new System.Drawing.Size(23, 22);
            this.tsbExpand.Text = hg.hqn(94256);
            // 
            // tsDatei
            // 
            this.tsDatei.AutoSize = false;
            this.tsDatei.Dock = System.Windows.Forms.DockStyle.None;
            this.tsDatei.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbExportAsImage,
            this.tsbExportAsVector,
            this.tssObjekt4,
            this.tsbCloseDocument});
            this.tsDatei.Location = new System.Drawing.Point(605, 95);
            this.tsDatei.Name = hg.hqn(94245);
            this.tsDatei.Size = new System.Drawing.Size(192, 25);
            this.tsDatei.TabIndex = 5;
            this.tsDatei.Text = hg.hqn(94238);
            // 
            // tsbExportAsImage
            // 
            this.tsbExportAsImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExportAsImage.Image = global::com.mivenia.family.Properties.Resources.SaveAs_Image_16;
            this.tsbExportAsImage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExportAsImage.Name = hg.hqn(94212);
            this.tsbExportAsImage.Size = new System.Drawing.Size(23, 22);
            this.tsbExportAsImage.Text = hg.hqn(94322);
            // 
            // tsbExportAsVector
            // 
            this.tsbExportAsVector.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbExportAsVector.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(94309))));
            this.tsbExportAsVector.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbExportAsVector.Name = hg.hqn(94282);
            this.tsbExportAsVector.Size = new System.Drawing.Size(23, 22);
            this.tsbExportAsVector.Text = hg.hqn(94649);
            // 
            // tssObjekt4
            // 
            this.tssObjekt4.Name = hg.hqn(68160);
            this.tssObjekt4.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbCloseDocument
            // 
            this.tsbCloseDocument.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbCloseDocument.Image = global::com.mivenia.family.Properties.Resources.Delete_Results_16;
            this.tsbCloseDocument.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbCloseDocument.Name = hg.hqn(94627);
            this.tsbCloseDocument.Size = new System.Drawing.Size(23, 22);
            this.tsbCloseDocument.Text = hg.hqn(94619);
            // 
            // _menuStrip
            // 
            this._menuStrip.AutoSize = false;
            this._menuStrip.Dock = System.Windows.Forms.DockStyle.None;
            this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiGrafik});
            this._menuStrip.Location = new System.Drawing.Point(343, 45);
            this._menuStrip.Name = hg.hqn(80990);
            this._menuStrip.Size = new System.Drawing.Size(194, 24);
            this._menuStrip.TabIndex = 8;
            this._menuStrip.Text = hg.hqn(80969);
            // 
            // tsmiGrafik
            // 
            this.tsmiGrafik.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiClose,
            this.tssMenu2,
            this.tsmiExportMenu,
            this.tssMenu3,
            this.tsmiShowRaster,
            this.tsmiZoomMenu,
            this.tssMenu4,
            this.tsmiAlignMenu,
            this.tsmiGroupMenu,
            this.tsmiOrderMenu,
            this.tsmiLayoutMenu,
            this.tsmiSizeMenu});
            this.tsmiGrafik.Name = hg.hqn(94593);
            this.tsmiGrafik.Size = new System.Drawing.Size(50, 20);
            this.tsmiGrafik.Text = hg.hqn(94717);
            // 
            // tsmiClose
            // 
            this.tsmiClose.Image = global::com.mivenia.family.Properties.Resources.Delete_Results_16;
            this.tsmiClose.Name = hg.hqn(94708);
            this.tsmiClose.Size = new System.Drawing.Size(180, 22);
            this.tsmiClose.Text = hg.hqn(94703);
            // 
            // tssMenu2
            // 
            this.tssMenu2.Name = hg.hqn(94687);
            this.tssMenu2.Size = new System.Drawing.Size(177, 6);
            // 
            // tsmiExportMenu
            // 
            this.tsmiExportMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExportAsImage,
            this.tsmiExportAsVector});
            this.tsmiExportMenu.Image = global::com.mivenia.family.Properties.Resources.SaveAs_Image_16;
            this.tsmiExportMenu.Name = hg.hqn(94658);
            this.tsmiExportMenu.Size = new System.Drawing.Size(180, 22);
            this.tsmiExportMenu.Text = hg.hqn(94506);
            // 
            // tsmiExportAsImage
            // 
            this.tsmiExportAsImage.Image = global::com.mivenia.family.Properties.Resources.SaveAs_Image_16;
            this.tsmiExportAsImage.Name = hg.hqn(94500);
            this.tsmiExportAsImage.Size = new System.Drawing.Size(220, 22);
            this.tsmiExportAsImage.Text = hg.hqn(94482);
            // 
            // tsmiExportAsVector
            // 
            this.tsmiExportAsVector.Image = global::com.mivenia.family.Properties.Resources.SaveAs_vector_16;
            this.tsmiExportAsVector.Name = hg.hqn(94584);
            this.tsmiExportAsVector.Size = new System.Drawing.Size(220, 22);
            this.tsmiExportAsVector.Text = hg.hqn(94583);
            // 
            // tssMenu3
            // 
            this.tssMenu3.Name = hg.hqn(94549);
            this.tssMenu3.Size = new System.Drawing.Size(177, 6);
            // 
            // tsmiShowRaster
            // 
            this.tsmiShowRaster.Image = global::com.mivenia.family.Properties.Resources.Grid_16;
            this.tsmiShowRaster.Name = hg.hqn(95928);
            this.tsmiShowRaster.Size = new System.Drawing.Size(180, 22);
            this.tsmiShowRaster.Text = hg.hqn(94394);
            // 
            // tsmiZoomMenu
            // 
            this.tsmiZoomMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiZoomIn,
            this.tsmiZoomOut,
            this.tsmiZoomAll,
            this.tsmiZoomOrig});
            this.tsmiZoomMenu.Image = global::com.mivenia.family.Properties.Resources.ZoomIn_16;
            this.tsmiZoomMenu.Name = hg.hqn(95923);
            this.tsmiZoomMenu.Size = new System.Drawing.Size(180, 22);
            this.tsmiZoomMenu.Text = hg.hqn(69396);
            // 
            // tsmiZoomIn
            // 
            this.tsmiZoomIn.Image = global::com.mivenia.family.Properties.Resources.ZoomIn_16;
            this.tsmiZoomIn.Name = hg.hqn(95897);
            this.tsmiZoomIn.Size = new System.Drawing.Size(188, 22);
            this.tsmiZoomIn.Text = hg.hqn(95013);
            // 
            // tsmiZoomOut
            // 
            this.tsmiZoomOut.Image = global::com.mivenia.family.Properties.Resources.ZoomOut_16;
            this.tsmiZoomOut.Name = hg.hqn(95890);
            this.tsmiZoomOut.Size = new System.Drawing.Size(188, 22);
            this.tsmiZoomOut.Text = hg.hqn(94985);
            // 
            // tsmiZoomAll
            // 
            this.tsmiZoomAll.Image = global::com.mivenia.family.Properties.Resources.ZoomAll_16;
            this.tsmiZoomAll.Name = hg.hqn(95884);
            this.tsmiZoomAll.Size = new System.Drawing.Size(188, 22);
            this.tsmiZoomAll.Text = hg.hqn(95878);
            // 
            // tsmiZoomOrig
            // 
            this.tsmiZoomOrig.Image = global::com.mivenia.family.Properties.Resources.Zoom_orig_16;
            this.tsmiZoomOrig.Name = hg.hqn(95980);
            this.tsmiZoomOrig.Size = new System.Drawing.Size(188, 22);
            this.tsmiZoomOrig.Text = hg.hqn(95068);
            // 
            // tssMenu4
            // 
            this.tssMenu4.Name = hg.hqn(81166);
            this.tssMenu4.Size = new System.Drawing.Size(177, 6);
            // 
            // tsmiAlignMenu
            // 
            this.tsmiAlignMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAlignLeft,
            this.tsmiAlignRight,
            this.tsmiAlignTop,
            this.tsmiAlignButton,
            this.tsmiAlignCenteredHorizontal,
            this.tsmiAlignCenteredVertical});
            this.tsmiAlignMenu.Image = global::com.mivenia.family.Properties.Resources.AlignCenteredVertical_16;
            this.tsmiAlignMenu.Name = hg.hqn(95963);
            this.tsmiAlignMenu.Size = new System.Drawing.Size(180, 22);
            this.tsmiAlignMenu.Text = hg.hqn(94727);
            // 
            // tsmiAlignLeft
            // 
            this.tsmiAlignLeft.Image = global::com.mivenia.family.Properties.Resources.AlignLeft_16;
            this.tsmiAlignLeft.Name = hg.hqn(95944);
            this.tsmiAlignLeft.Size = new System.Drawing.Size(175, 22);
            this.tsmiAlignLeft.Text = hg.hqn(95940);
            // 
            // tsmiAlignRight
            // 
            this.tsmiAlignRight.Image = global::com.mivenia.family.Properties.Resources.AlignRight_16;
            this.tsmiAlignRight.Name = hg.hqn(95802);
            this.tsmiAlignRight.Size = new System.Drawing.Size(175, 22);
            this.tsmiAlignRight.Text = hg.hqn(95799);
            // 
            // tsmiAlignTop
            // 
            this.tsmiAlignTop.Image = global::com.mivenia.family.Properties.Resources.AlignTop_16;
            this.tsmiAlignTop.Name = hg.hqn(95790);
            this.tsmiAlignTop.Size = new System.Drawing.Size(175, 22);
            this.tsmiAlignTop.Text = hg.hqn(95769);
            // 
            // tsmiAlignButton
            // 
            this.tsmiAlignButton.Image = global::com.mivenia.family.Properties.Resources.AlignBottom_16;
            this.tsmiAlignButton.Name = hg.hqn(95774);
            this.tsmiAlignButton.Size = new System.Drawing.Size(175, 22);
            this.tsmiAlignButton.Text = hg.hqn(95756);
            // 
            // tsmiAlignCenteredHorizontal
            // 
            this.tsmiAlignCenteredHorizontal.Image = global::com.mivenia.family.Properties.Resources.AlignCenteredHorizontal_16;
            this.tsmiAlignCenteredHorizontal.Name = hg.hqn(95746);
            this.tsmiAlignCenteredHorizontal.Size = new System.Drawing.Size(175, 22);
            this.tsmiAlignCenteredHorizontal.Text = hg.hqn(95850);
            // 
            // tsmiAlignCenteredVertical
            // 
            this.tsmiAlignCenteredVertical.Image = global::com.mivenia.family.Properties.Resources.AlignCenteredVertical_16;
            this.tsmiAlignCenteredVertical.Name = hg.hqn(95839);
            this.tsmiAlignCenteredVertical.Size = new System.Drawing.Size(175, 22);
            this.tsmiAlignCenteredVertical.Text = hg.hqn(95813);
            // 
            // tsmiGroupMenu
            // 
            this.tsmiGroupMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiGroup,
            this.tsmiUngroup});
            this.tsmiGroupMenu.Image = global::com.mivenia.family.Properties.Resources.ShapeGroup_16;
            this.tsmiGroupMenu.Name = hg.hqn(96168);
            this.tsmiGroupMenu.Size = new System.Drawing.Size(180, 22);
            this.tsmiGroupMenu.Text = hg.hqn(97592);
            // 
            // tsmiGroup
            // 
            this.tsmiGroup.Image = global::com.mivenia.family.Properties.Resources.ShapeGroup_16;
            this.tsmiGroup.Name = hg.hqn(96149);
            this.tsmiGroup.Size = new System.Drawing.Size(176, 22);
            this.tsmiGroup.Text = hg.hqn(96132);
            // 
            // tsmiUngroup
            // 
            this.tsmiUngroup.Image = global::com.mivenia.family.Properties.Resources.ShapeUngroup_16;
            this.tsmiUngroup.Name = hg.hqn(96247);
            this.tsmiUngroup.Size = new System.Drawing.Size(176, 22);
            this.tsmiUngroup.Text = hg.hqn(96216);
            // 
            // tsmiOrderMenu
            // 
            this.tsmiOrderMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiOrderFront,
            this.tsmiOrderBack,
            this.tsmiOrderForward,
            this.tsmiOrderBackward});
            this.tsmiOrderMenu.Image = global::com.mivenia.family.Properties.Resources.BringFront_16;
            this.tsmiOrderMenu.Name = hg.hqn(96201);
            this.tsmiOrderMenu.Size = new System.Drawing.Size(180, 22);
            this.tsmiOrderMenu.Text = hg.hqn(96054);
            // 
            // tsmiOrderFront
            // 
            this.tsmiOrderFront.Image = global::com.mivenia.family.Properties.Resources.BringFront_16;
            this.tsmiOrderFront.Name = hg.hqn(96034);
            this.tsmiOrderFront.Size = new System.Drawing.Size(232, 22);
            this.tsmiOrderFront.Text = hg.hqn(96031);
            // 
            // tsmiOrderBack
            // 
            this.tsmiOrderBack.Image = global::com.mivenia.family.Properties.Resources.BringBack_16;
            this.tsmiOrderBack.Name = hg.hqn(96002);
            this.tsmiOrderBack.Size = new System.Drawing.Size(232, 22);
            this.tsmiOrderBack.Text = hg.hqn(96126);
            // 
            // tsmiOrderForward
            // 
            this.tsmiOrderForward.Image = global::com.mivenia.family.Properties.Resources.BringForward_16;
            this.tsmiOrderForward.Name = hg.hqn(96098);
            this.tsmiOrderForward.Size = new System.Drawing.Size(232, 22);
            this.tsmiOrderForward.Text = hg.hqn(97391);
            // 
            // tsmiOrderBackward
            // 
            this.tsmiOrderBackward.Image = global::com.mivenia.family.Properties.Resources.BringBackward_16;
            this.tsmiOrderBackward.Name = hg.hqn(96081);
            this.tsmiOrderBackward.Size = new System.Drawing.Size(232, 22);
            this.tsmiOrderBackward.Text = hg.hqn(97701);
            // 
            // tsmiLayoutMenu
            // 
            this.tsmiLayoutMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiLayoutTreeNorth,
            this.tsmiLayoutTreeEast,
            this.tsmiLayoutTreeSouth,
            this.tsmiLayoutTreeWest,
            this.tssMenu5,
            this.tsmiLayoutTreeHorizontal,
            this.tsmiLayoutTreeRadial,
            this.tsmiLayoutTreeOrthogonal});
            this.tsmiLayoutMenu.Image = global::com.mivenia.family.Properties.Resources.TreeNorth_16;
            this.tsmiLayoutMenu.Name = hg.hqn(96065);
            this.tsmiLayoutMenu.Size = new System.Drawing.Size(180, 22);
            this.tsmiLayoutMenu.Text = hg.hqn(95401);
            // 
            // tsmiLayoutTreeNorth
            // 
            this.tsmiLayoutTreeNorth.Image = global::com.mivenia.family.Properties.Resources.TreeNorth_16;
            this.tsmiLayoutTreeNorth.Name = hg.hqn(95392);
            this.tsmiLayoutTreeNorth.Size = new System.Drawing.Size(209, 22);
            this.tsmiLayoutTreeNorth.Text = hg.hqn(95378);
            // 
            // tsmiLayoutTreeEast
            // 
            this.tsmiLayoutTreeEast.Image = global::com.mivenia.family.Properties.Resources.Easttree_16;
            this.tsmiLayoutTreeEast.Name = hg.hqn(95372);
            this.tsmiLayoutTreeEast.Size = new System.Drawing.Size(209, 22);
            this.tsmiLayoutTreeEast.Text = hg.hqn(95485);
            // 
            // tsmiLayoutTreeSouth
            // 
            this.tsmiLayoutTreeSouth.Image = global::com.mivenia.family.Properties.Resources.Southtree_16;
            this.tsmiLayoutTreeSouth.Name = hg.hqn(95478);
            this.tsmiLayoutTreeSouth.Size = new System.Drawing.Size(209, 22);
            this.tsmiLayoutTreeSouth.Text = hg.hqn(95448);
            // 
            // tsmiLayoutTreeWest
            // 
            this.tsmiLayoutTreeWest.Image = global::com.mivenia.family.Properties.Resources.Westtree_16;
            this.tsmiLayoutTreeWest.Name = hg.hqn(95442);
            this.tsmiLayoutTreeWest.Size = new System.Drawing.Size(209, 22);
            this.tsmiLayoutTreeWest.Text = hg.hqn(95427);
            // 
            // tssMenu5
            // 
            this.tssMenu5.Name = hg.hqn(95293);
            this.tssMenu5.Size = new System.Drawing.Size(206, 6);
            // 
            // tsmiLayoutTreeHorizontal
            // 
            this.tsmiLayoutTreeHorizontal.Image = global::com.mivenia.family.Properties.Resources.HorizontalLayout_16;
            this.tsmiLayoutTreeHorizontal.Name = hg.hqn(95264);
            this.tsmiLayoutTreeHorizontal.Size = new System.Drawing.Size(209, 22);
            this.tsmiLayoutTreeHorizontal.Text = hg.hqn(94869);
            // 
            // tsmiLayoutTreeRadial
            // 
            this.tsmiLayoutTreeRadial.Image = global::com.mivenia.family.Properties.Resources.Stammhalter_16;
            this.tsmiLayoutTreeRadial.Name = hg.hqn(95251);
            this.tsmiLayoutTreeRadial.Size = new System.Drawing.Size(209, 22);
            this.tsmiLayoutTreeRadial.Text = hg.hqn(94945);
            // 
            // tsmiLayoutTreeOrthogonal
            // 
            this.tsmiLayoutTreeOrthogonal.Image = global::com.mivenia.family.Properties.Resources.Orthogonal_16;
            this.tsmiLayoutTreeOrthogonal.Name = hg.hqn(95234);
            this.tsmiLayoutTreeOrthogonal.Size = new System.Drawing.Size(209, 22);
            this.tsmiLayoutTreeOrthogonal.Text = hg.hqn(94764);
            // 
            // tsmiSizeMenu
            // 
            this.tsmiSizeMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiExpand,
            this.tsmiShrink});
            this.tsmiSizeMenu.Image = global::com.mivenia.family.Properties.Resources.ObjektVergroessern_16;
            this.tsmiSizeMenu.Name = hg.hqn(95349);
            this.tsmiSizeMenu.Size = new System.Drawing.Size(180, 22);
            this.tsmiSizeMenu.Text = hg.hqn(95307);
            // 
            // tsmiExpand
            // 
            this.tsmiExpand.Image = global::com.mivenia.family.Properties.Resources.ObjektVergroessern_16;
            this.tsmiExpand.Name = hg.hqn(95665);
            this.tsmiExpand.Size = new System.Drawing.Size(176, 22);
            this.tsmiExpand.Text = hg.hqn(94256);
            // 
            // tsmiShrink
            // 
            this.tsmiShrink.Image = global::com.mivenia.family.Properties.Resources.ObjektVerkleinern_16;
            this.tsmiShrink.Name = hg.hqn(95650);
            this.tsmiShrink.Size = new System.Drawing.Size(176, 22);
            this.tsmiShrink.Text = hg.hqn(94458);
            // 
            // cbOption
            // 
            this.cbOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbOption.FormattingEnabled = true;
            this.cbOption.Items.AddRange(new object[] {
            hg.hqn(95634),
            hg.hqn(66230),
            hg.hqn(97843),
            hg.hqn(68998),
            hg.hqn(68918),
            hg.hqn(97941)});
            this.cbOption.Location = new System.Drawing.Point(552, 7);
            this.cbOption.Name = hg.hqn(95637);
            this.cbOption.Size = new System.Drawing.Size(149, 21);
            this.cbOption.TabIndex = 130;
            this.cbOption.SelectedIndexChanged += new System.EventHandler(mouseMovecmb_Changed);
            // 
            // lblOption
            // 
            this.lblOption.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblOption.AutoSize = true;
            this.lblOption.Location = new System.Drawing.Point(414, 11);
            this.lblOption.Name = hg.hqn(54479);
            this.lblOption.Size = new System.Drawing.Size(132, 13);
            this.lblOption.TabIndex = 129;
            this.lblOption.Text = hg.hqn(95739);
            // 
            // lblSelection
            // 
            this.lblSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblSelection.AutoSize = true;
            this.lblSelection.Location = new System.Drawing.Point(3, 11);
            this.lblSelection.Name = hg.hqn(54773);
            this.lblSelection.Size = new System.Drawing.Size(168, 13);
            this.lblSelection.TabIndex = 128;
            this.lblSelection.Text = hg.hqn(95716);
            // 
            // btnAction
            // 
            this.btnAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAction.AutoSize = true;
            this.btnAction.Enabled = false;
            this.btnAction.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.btnAction.FlatAppearance.BorderSize = 0;
            this.btnAction.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAction.Image = global::com.mivenia.family.Properties.Resources.Familie;
            this.btnAction.Location = new System.Drawing.Point(332, 6);
            this.btnAction.Name = hg.hqn(95684);
            this.btnAction.Size = new System.Drawing.Size(22, 22);
            this.btnAction.TabIndex = 127;
            this.btnAction.UseVisualStyleBackColor = true;
            this.btnAction.Click += new System.EventHandler(bezcmb_Changed);
            // 
            // cbSelection
            // 
            this.cbSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbSelection.FormattingEnabled = true;
            this.cbSelection.Items.AddRange(new object[] {
            hg.hqn(67130),
            hg.hqn(68918),
            hg.hqn(68998),
            hg.hqn(66230),
            hg.hqn(98036),
            hg.hqn(98027),
            hg.hqn(68982),
            hg.hqn(98017),
            hg.hqn(97994),
            hg.hqn(65641),
            hg.hqn(66009)});
            this.cbSelection.Location = new System.Drawing.Point(177, 7);
            this.cbSelection.Name = hg.hqn(95529);
            this.cbSelection.Size = new System.Drawing.Size(149, 21);
            this.cbSelection.TabIndex = 126;
            // 
            // tssZoom2
            // 
            this.tssZoom2.Name = hg.hqn(69523);
            this.tssZoom2.Size = new System.Drawing.Size(6, 25);
            // 
            // tssZoom1
            // 
            this.tssZoom1.Name = hg.hqn(69230);
            this.tssZoom1.Size = new System.Drawing.Size(6, 25);
            // 
            // DlgGrafik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.ClientSize = new System.Drawing.Size(852, 438);
            this.Controls.Add(this.splitContainer);
            this.MainMenuStrip = this._menuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = hg.hqn(95516);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.cmsNode.ResumeLayout(false);
            this.cmsToolStrip.ResumeLayout(false);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.tsLayout.ResumeLayout(false);
            this.tsLayout.PerformLayout();
            this.tsZoom.ResumeLayout(false);
            this.tsZoom.PerformLayout();
            this.tsObjekt.ResumeLayout(false);
            this.tsObjekt.PerformLayout();
            this.tsEdit.ResumeLayout(false);
            this.tsEdit.PerformLayout();
            this.tsDatei.ResumeLayout(false);
            this.tsDatei.PerformLayout();
            this._menuStrip.ResumeLayout(false);
            this._menuStrip.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
