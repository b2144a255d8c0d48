using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;
using System.Xml.Serialization;
using com.mivenia.core.gedcom;
using com.mivenia.core.vcard;
using com.mivenia.Family.BusinessObjects;
using com.mivenia.Family.Enumerations.Person;
using com.mivenia.Family.GEDCOM.gui;
using com.mivenia.Family.Generator;
using com.mivenia.Family.Generator.interfaces;
using com.mivenia.Family.Resources.properties;
using com.mivenia.Family.VCardMetaService;
using com.mivenia.framework.authorization;
using com.mivenia.framework.authorization.exception;
using com.mivenia.framework.common;
using com.mivenia.framework.common.exception;
using com.mivenia.framework.common.helper;
using com.mivenia.framework.common.model;
using com.mivenia.framework.common.services;
using com.mivenia.framework.common.services.eventArg;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.Dialog.Bausteine;
using com.mivenia.framework.gui.exportieren;
using com.mivenia.framework.gui.Tree;
using com.mivenia.framework.gui.Tree.eventarg;
using com.mivenia.framework.gui.util.serviceProvider;
using com.mivenia.framework.serialization;
using com.mivenia.framework.serialization.helper;
using com.mivenia.framework.states;
using com.mivenia.family.dialog.anwendungsdialog.familie;
using com.mivenia.family.dialog.anwendungsdialog.person.grafic.converter;
using com.mivenia.framework.gui.services;
using com.mivenia.framework.gui.util;
using com.mivenia.pixgen.helper;
using com.mivenia.services.ppm;
using Lassalle.Flow;
using mivenia.library.Family.svg;
using treecontrol;

namespace com.mivenia.family.dialog.anwendungsdialog.person.grafic
{
    public partial class DlgGrafik : com.mivenia.framework.gui.dialog.bausteine.SimpleDialog, IDiagramService, com.mivenia.framework.common.services.interfaces.IDialogService, com.mivenia.framework.common.services.interfaces.IApplicationService
	{
        private void InitializeComponent(){
            this.dlh = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgGrafik));
            this.dli = new Lassalle.Flow.AddFlow();
            this.dlj = new System.Windows.Forms.ContextMenuStrip(this.dlh);
            this.dlk = new System.Windows.Forms.ToolStripMenuItem();
            this.dnf = new System.Windows.Forms.ToolStripMenuItem();
            this.dph = new System.Windows.Forms.ToolStripMenuItem();
            this.dpi = new System.Windows.Forms.ToolStripSeparator();
            this.dpb = new System.Windows.Forms.ToolStripMenuItem();
            this.dpc = new System.Windows.Forms.ToolStripMenuItem();
            this.dpd = new System.Windows.Forms.ToolStripMenuItem();
            this.dpe = new System.Windows.Forms.ToolStripMenuItem();
            this.dpf = new System.Windows.Forms.ToolStripMenuItem();
            this.dpg = new System.Windows.Forms.ToolStripMenuItem();
            this.dng = new System.Windows.Forms.ToolStripSeparator();
            this.dll = new System.Windows.Forms.ToolStripMenuItem();
            this.dlm = new System.Windows.Forms.ContextMenuStrip(this.dlh);
            this.dln = new System.Windows.Forms.ToolStripMenuItem();
            this.dlo = new System.Windows.Forms.SplitContainer();
            this.dma = new System.Windows.Forms.ToolStrip();
            this.dmu = new System.Windows.Forms.ToolStripButton();
            this.dmv = new System.Windows.Forms.ToolStripButton();
            this.dms = new System.Windows.Forms.ToolStripButton();
            this.dmt = new System.Windows.Forms.ToolStripButton();
            this.dnc = new System.Windows.Forms.ToolStripSeparator();
            this.dnd = new System.Windows.Forms.ToolStripButton();
            this.dne = new System.Windows.Forms.ToolStripButton();
            this.dlr = new System.Windows.Forms.ToolStrip();
            this.dls = new System.Windows.Forms.ToolStripDropDownButton();
            this.dmm = new System.Windows.Forms.ToolStripButton();
            this.dmn = new System.Windows.Forms.ToolStripButton();
            this.dmo = new System.Windows.Forms.ToolStripButton();
            this.dmp = new System.Windows.Forms.ToolStripButton();
            this.dmq = new System.Windows.Forms.ToolStripSeparator();
            this.dmc = new System.Windows.Forms.ToolStripButton();
            this.dmb = new System.Windows.Forms.ToolStripButton();
            this.dmd = new System.Windows.Forms.ToolStripButton();
            this.dmh = new System.Windows.Forms.ToolStrip();
            this.dmi = new System.Windows.Forms.ToolStripButton();
            this.dmj = new System.Windows.Forms.ToolStripButton();
            this.dmk = new System.Windows.Forms.ToolStripButton();
            this.dml = new System.Windows.Forms.ToolStripButton();
            this.dov = new System.Windows.Forms.ToolStripButton();
            this.dow = new System.Windows.Forms.ToolStripButton();
            this.dlz = new System.Windows.Forms.ToolStrip();
            this.dlt = new System.Windows.Forms.ToolStripButton();
            this.dlu = new System.Windows.Forms.ToolStripButton();
            this.dlv = new System.Windows.Forms.ToolStripButton();
            this.dlw = new System.Windows.Forms.ToolStripButton();
            this.dmy = new System.Windows.Forms.ToolStripSeparator();
            this.dmz = new System.Windows.Forms.ToolStripButton();
            this.dna = new System.Windows.Forms.ToolStripButton();
            this.dnb = new System.Windows.Forms.ToolStripButton();
            this.dme = new System.Windows.Forms.ToolStrip();
            this.dmf = new System.Windows.Forms.ToolStripButton();
            this.dmg = new System.Windows.Forms.ToolStripButton();
            this.doz = new System.Windows.Forms.ToolStripSeparator();
            this.dpa = new System.Windows.Forms.ToolStripButton();
            this._menuStrip = new System.Windows.Forms.MenuStrip();
            this.dnh = new System.Windows.Forms.ToolStripMenuItem();
            this.dni = new System.Windows.Forms.ToolStripMenuItem();
            this.dnj = new System.Windows.Forms.ToolStripSeparator();
            this.dny = new System.Windows.Forms.ToolStripMenuItem();
            this.dnz = new System.Windows.Forms.ToolStripMenuItem();
            this.doa = new System.Windows.Forms.ToolStripMenuItem();
            this.dnx = new System.Windows.Forms.ToolStripSeparator();
            this.doi = new System.Windows.Forms.ToolStripMenuItem();
            this.dob = new System.Windows.Forms.ToolStripMenuItem();
            this.doe = new System.Windows.Forms.ToolStripMenuItem();
            this.dof = new System.Windows.Forms.ToolStripMenuItem();
            this.dog = new System.Windows.Forms.ToolStripMenuItem();
            this.doh = new System.Windows.Forms.ToolStripMenuItem();
            this.dod = new System.Windows.Forms.ToolStripSeparator();
            this.dnk = new System.Windows.Forms.ToolStripMenuItem();
            this.dnl = new System.Windows.Forms.ToolStripMenuItem();
            this.dnm = new System.Windows.Forms.ToolStripMenuItem();
            this.dnn = new System.Windows.Forms.ToolStripMenuItem();
            this.dno = new System.Windows.Forms.ToolStripMenuItem();
            this.dox = new System.Windows.Forms.ToolStripMenuItem();
            this.doy = new System.Windows.Forms.ToolStripMenuItem();
            this.dnp = new System.Windows.Forms.ToolStripMenuItem();
            this.dnq = new System.Windows.Forms.ToolStripMenuItem();
            this.dnr = new System.Windows.Forms.ToolStripMenuItem();
            this.dns = new System.Windows.Forms.ToolStripMenuItem();
            this.dnt = new System.Windows.Forms.ToolStripMenuItem();
            this.dnu = new System.Windows.Forms.ToolStripMenuItem();
            this.dnv = new System.Windows.Forms.ToolStripMenuItem();
            this.dnw = new System.Windows.Forms.ToolStripMenuItem();
            this.doj = new System.Windows.Forms.ToolStripMenuItem();
            this.dok = new System.Windows.Forms.ToolStripMenuItem();
            this.dol = new System.Windows.Forms.ToolStripMenuItem();
            this.dom = new System.Windows.Forms.ToolStripMenuItem();
            this.don = new System.Windows.Forms.ToolStripMenuItem();
            this.doo = new System.Windows.Forms.ToolStripSeparator();
            this.dop = new System.Windows.Forms.ToolStripMenuItem();
            this.doq = new System.Windows.Forms.ToolStripMenuItem();
            this.dor = new System.Windows.Forms.ToolStripMenuItem();
            this.dos = new System.Windows.Forms.ToolStripMenuItem();
            this.dot = new System.Windows.Forms.ToolStripMenuItem();
            this.dou = new System.Windows.Forms.ToolStripMenuItem();
            this.dmw = new System.Windows.Forms.ComboBox();
            this.dmx = new System.Windows.Forms.Label();
            this.dmr = new System.Windows.Forms.Label();
            this.dlp = new System.Windows.Forms.Button();
            this.dlq = new System.Windows.Forms.ComboBox();
            this.dly = new System.Windows.Forms.ToolStripSeparator();
            this.dlx = new System.Windows.Forms.ToolStripSeparator();
            this.dlj.SuspendLayout();
            this.dlm.SuspendLayout();
            this.dlo.Panel1.SuspendLayout();
            this.dlo.Panel2.SuspendLayout();
            this.dlo.SuspendLayout();
            this.dma.SuspendLayout();
            this.dlr.SuspendLayout();
            this.dmh.SuspendLayout();
            this.dlz.SuspendLayout();
            this.dme.SuspendLayout();
            this._menuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // dli
            // 
            this.dli.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dli.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.dli.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.dli.DefLinkProp.Font = new System.Drawing.Font(hg.hqn(97832), 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dli.DefNodeProp.DrawColor = System.Drawing.SystemColors.ControlDark;
            this.dli.DefNodeProp.Font = new System.Drawing.Font(hg.hqn(97832), 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dli.DefNodeProp.TextColor = System.Drawing.SystemColors.ButtonFace;
            this.dli.Font = new System.Drawing.Font(hg.hqn(54490), 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dli.Location = new System.Drawing.Point(0, 0);
            this.dli.Name = hg.hqn(97838);
            this.dli.Size = new System.Drawing.Size(852, 398);
            this.dli.TabIndex = 0;
            // 
            // dlj
            // 
            this.dlj.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dlk,
            this.dnf,
            this.dng,
            this.dll});
            this.dlj.Name = hg.hqn(81148);
            this.dlj.Size = new System.Drawing.Size(234, 76);
            // 
            // dlk
            // 
            this.dlk.Image = global::com.mivenia.family.Properties.Resources.Next_16;
            this.dlk.Name = hg.hqn(81121);
            this.dlk.Size = new System.Drawing.Size(233, 22);
            this.dlk.Text = hg.hqn(81092);
            this.dlk.Click += new System.EventHandler(dqc);
            // 
            // dnf
            // 
            this.dnf.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dph,
            this.dpi,
            this.dpb,
            this.dpc,
            this.dpd,
            this.dpe,
            this.dpf,
            this.dpg});
            this.dnf.Image = global::com.mivenia.family.Properties.Resources.TreeNorth_16;
            this.dnf.Name = hg.hqn(97829);
            this.dnf.Size = new System.Drawing.Size(233, 22);
            this.dnf.Text = hg.hqn(68196);
            // 
            // dph
            // 
            this.dph.Image = global::com.mivenia.family.Properties.Resources.Stammbaum_16;
            this.dph.Name = hg.hqn(97913);
            this.dph.Size = new System.Drawing.Size(160, 22);
            this.dph.Text = hg.hqn(97894);
            this.dph.Click += new System.EventHandler(drn);
            // 
            // dpi
            // 
            this.dpi.Name = hg.hqn(78497);
            this.dpi.Size = new System.Drawing.Size(157, 6);
            // 
            // dpb
            // 
            this.dpb.Image = global::com.mivenia.family.Properties.Resources.Personen_16;
            this.dpb.Name = hg.hqn(97879);
            this.dpb.Size = new System.Drawing.Size(160, 22);
            this.dpb.Text = hg.hqn(71089);
            this.dpb.Click += new System.EventHandler(dro);
            // 
            // dpc
            // 
            this.dpc.Image = global::com.mivenia.family.Properties.Resources.Portraitbild_Ereignis_einfuegen_16;
            this.dpc.Name = hg.hqn(98226);
            this.dpc.Size = new System.Drawing.Size(160, 22);
            this.dpc.Text = hg.hqn(41292);
            this.dpc.Click += new System.EventHandler(drp);
            // 
            // dpd
            // 
            this.dpd.Image = global::com.mivenia.family.Properties.Resources.Location_16;
            this.dpd.Name = hg.hqn(98192);
            this.dpd.Size = new System.Drawing.Size(160, 22);
            this.dpd.Text = hg.hqn(42680);
            this.dpd.Click += new System.EventHandler(drq);
            // 
            // dpe
            // 
            this.dpe.Image = global::com.mivenia.family.Properties.Resources.Family_16;
            this.dpe.Name = hg.hqn(98302);
            this.dpe.Size = new System.Drawing.Size(160, 22);
            this.dpe.Text = hg.hqn(42673);
            this.dpe.Click += new System.EventHandler(drr);
            // 
            // dpf
            // 
            this.dpf.Image = global::com.mivenia.family.Properties.Resources.Schlagwort_16;
            this.dpf.Name = hg.hqn(98266);
            this.dpf.Size = new System.Drawing.Size(160, 22);
            this.dpf.Text = hg.hqn(42666);
            this.dpf.Click += new System.EventHandler(drs);
            // 
            // dpg
            // 
            this.dpg.Image = global::com.mivenia.family.Properties.Resources.Stern_16;
            this.dpg.Name = hg.hqn(98105);
            this.dpg.Size = new System.Drawing.Size(160, 22);
            this.dpg.Text = hg.hqn(42660);
            this.dpg.Click += new System.EventHandler(drt);
            // 
            // dng
            // 
            this.dng.Name = hg.hqn(81344);
            this.dng.Size = new System.Drawing.Size(230, 6);
            // 
            // dll
            // 
            this.dll.Image = global::com.mivenia.family.Properties.Resources.Cut_16;
            this.dll.Name = hg.hqn(80936);
            this.dll.Size = new System.Drawing.Size(233, 22);
            this.dll.Text = hg.hqn(98085);
            this.dll.Click += new System.EventHandler(dqe);
            // 
            // dlm
            // 
            this.dlm.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dln});
            this.dlm.Name = hg.hqn(81148);
            this.dlm.Size = new System.Drawing.Size(184, 26);
            // 
            // dln
            // 
            this.dln.Image = global::com.mivenia.family.Properties.Resources.Cut_16;
            this.dln.Name = hg.hqn(98049);
            this.dln.Size = new System.Drawing.Size(183, 22);
            this.dln.Text = hg.hqn(98149);
            this.dln.Click += new System.EventHandler(dqf);
            // 
            // dlo
            // 
            this.dlo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dlo.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.dlo.IsSplitterFixed = true;
            this.dlo.Location = new System.Drawing.Point(0, 0);
            this.dlo.Name = hg.hqn(98121);
            this.dlo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // dlo.Panel1
            // 
            this.dlo.Panel1.Controls.Add(this.dma);
            this.dlo.Panel1.Controls.Add(this.dlr);
            this.dlo.Panel1.Controls.Add(this.dmh);
            this.dlo.Panel1.Controls.Add(this.dlz);
            this.dlo.Panel1.Controls.Add(this.dme);
            this.dlo.Panel1.Controls.Add(this._menuStrip);
            this.dlo.Panel1.Controls.Add(this.dli);
            // 
            // dlo.Panel2
            // 
            this.dlo.Panel2.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.dlo.Panel2.Controls.Add(this.dmw);
            this.dlo.Panel2.Controls.Add(this.dmx);
            this.dlo.Panel2.Controls.Add(this.dmr);
            this.dlo.Panel2.Controls.Add(this.dlp);
            this.dlo.Panel2.Controls.Add(this.dlq);
            this.dlo.Size = new System.Drawing.Size(852, 438);
            this.dlo.SplitterDistance = 399;
            this.dlo.SplitterWidth = 1;
            this.dlo.TabIndex = 12;
            // 
            // dma
            // 
            this.dma.AutoSize = false;
            this.dma.Dock = System.Windows.Forms.DockStyle.None;
            this.dma.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dmu,
            this.dmv,
            this.dms,
            this.dmt,
            this.dnc,
            this.dnd,
            this.dne});
            this.dma.Location = new System.Drawing.Point(604, 170);
            this.dma.Name = hg.hqn(97465);
            this.dma.Size = new System.Drawing.Size(193, 25);
            this.dma.TabIndex = 4;
            this.dma.Text = hg.hqn(97459);
            // 
            // dmu
            // 
            this.dmu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmu.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97430))));
            this.dmu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmu.Name = hg.hqn(97532);
            this.dmu.Size = new System.Drawing.Size(23, 22);
            this.dmu.Text = hg.hqn(97516);
            // 
            // dmv
            // 
            this.dmv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmv.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97492))));
            this.dmv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmv.Name = hg.hqn(97339);
            this.dmv.Size = new System.Drawing.Size(23, 22);
            this.dmv.Text = hg.hqn(97324);
            // 
            // dms
            // 
            this.dms.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dms.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97301))));
            this.dms.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dms.Name = hg.hqn(97405);
            this.dms.Size = new System.Drawing.Size(23, 22);
            this.dms.Text = hg.hqn(97391);
            // 
            // dmt
            // 
            this.dmt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmt.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97355))));
            this.dmt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmt.Name = hg.hqn(97715);
            this.dmt.Size = new System.Drawing.Size(23, 22);
            this.dmt.Text = hg.hqn(97701);
            // 
            // dnc
            // 
            this.dnc.Name = hg.hqn(69430);
            this.dnc.Size = new System.Drawing.Size(6, 25);
            // 
            // dnd
            // 
            this.dnd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dnd.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97667))));
            this.dnd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dnd.Name = hg.hqn(97779);
            this.dnd.Size = new System.Drawing.Size(23, 22);
            this.dnd.Text = hg.hqn(97773);
            // 
            // dne
            // 
            this.dne.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dne.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(97746))));
            this.dne.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dne.Name = hg.hqn(97728);
            this.dne.Size = new System.Drawing.Size(23, 22);
            this.dne.Text = hg.hqn(97592);
            // 
            // dlr
            // 
            this.dlr.AutoSize = false;
            this.dlr.Dock = System.Windows.Forms.DockStyle.None;
            this.dlr.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dls,
            this.dmm,
            this.dmn,
            this.dmo,
            this.dmp,
            this.dmq,
            this.dmc,
            this.dmb,
            this.dmd});
            this.dlr.Location = new System.Drawing.Point(585, 45);
            this.dlr.Name = hg.hqn(97587);
            this.dlr.Size = new System.Drawing.Size(212, 25);
            this.dlr.TabIndex = 0;
            this.dlr.Text = hg.hqn(97568);
            // 
            // dls
            // 
            this.dls.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dls.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dls.Name = hg.hqn(97547);
            this.dls.Size = new System.Drawing.Size(13, 22);
            this.dls.Text = hg.hqn(97547);
            // 
            // dmm
            // 
            this.dmm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmm.Image = global::com.mivenia.family.Properties.Resources.TreeNorth_16;
            this.dmm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmm.Name = hg.hqn(97652);
            this.dmm.Size = new System.Drawing.Size(23, 22);
            this.dmm.Text = hg.hqn(97647);
            // 
            // dmn
            // 
            this.dmn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmn.Image = global::com.mivenia.family.Properties.Resources.Easttree_16;
            this.dmn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmn.Name = hg.hqn(97625);
            this.dmn.Size = new System.Drawing.Size(23, 22);
            this.dmn.Text = hg.hqn(97620);
            // 
            // dmo
            // 
            this.dmo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmo.Image = global::com.mivenia.family.Properties.Resources.Southtree_16;
            this.dmo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmo.Name = hg.hqn(97613);
            this.dmo.Size = new System.Drawing.Size(23, 22);
            this.dmo.Text = hg.hqn(94905);
            // 
            // dmp
            // 
            this.dmp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmp.Image = global::com.mivenia.family.Properties.Resources.Westtree_16;
            this.dmp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmp.Name = hg.hqn(94899);
            this.dmp.Size = new System.Drawing.Size(23, 22);
            this.dmp.Text = hg.hqn(94894);
            // 
            // dmq
            // 
            this.dmq.Name = hg.hqn(69169);
            this.dmq.Size = new System.Drawing.Size(6, 25);
            // 
            // dmc
            // 
            this.dmc.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmc.Image = global::com.mivenia.family.Properties.Resources.HorizontalLayout_16;
            this.dmc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmc.Name = hg.hqn(94872);
            this.dmc.Size = new System.Drawing.Size(23, 22);
            this.dmc.Text = hg.hqn(94869);
            this.dmc.ToolTipText = hg.hqn(94973);
            // 
            // dmb
            // 
            this.dmb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmb.Image = global::com.mivenia.family.Properties.Resources.Stammhalter_16;
            this.dmb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmb.Name = hg.hqn(94952);
            this.dmb.Size = new System.Drawing.Size(23, 22);
            this.dmb.Text = hg.hqn(94945);
            this.dmb.ToolTipText = hg.hqn(94933);
            // 
            // dmd
            // 
            this.dmd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmd.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(94924))));
            this.dmd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmd.Name = hg.hqn(94783);
            this.dmd.Size = new System.Drawing.Size(23, 22);
            this.dmd.Text = hg.hqn(94764);
            this.dmd.ToolTipText = hg.hqn(94740);
            // 
            // dmh
            // 
            this.dmh.AutoSize = false;
            this.dmh.Dock = System.Windows.Forms.DockStyle.None;
            this.dmh.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dmi,
            this.dmj,
            this.dmk,
            this.dml,
            this.dov,
            this.dow});
            this.dmh.Location = new System.Drawing.Point(605, 145);
            this.dmh.Name = hg.hqn(94735);
            this.dmh.Size = new System.Drawing.Size(192, 25);
            this.dmh.TabIndex = 6;
            this.dmh.Text = hg.hqn(94727);
            // 
            // dmi
            // 
            this.dmi.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmi.Image = global::com.mivenia.family.Properties.Resources.AlignBottom_16;
            this.dmi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmi.Name = hg.hqn(94834);
            this.dmi.Size = new System.Drawing.Size(23, 22);
            this.dmi.Text = hg.hqn(94817);
            // 
            // dmj
            // 
            this.dmj.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmj.Image = global::com.mivenia.family.Properties.Resources.AlignLeft_16;
            this.dmj.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmj.Name = hg.hqn(94802);
            this.dmj.Size = new System.Drawing.Size(23, 22);
            this.dmj.Text = hg.hqn(94798);
            // 
            // dmk
            // 
            this.dmk.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmk.Image = global::com.mivenia.family.Properties.Resources.AlignRight_16;
            this.dmk.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmk.Name = hg.hqn(95167);
            this.dmk.Size = new System.Drawing.Size(23, 22);
            this.dmk.Text = hg.hqn(95148);
            // 
            // dml
            // 
            this.dml.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dml.Image = global::com.mivenia.family.Properties.Resources.AlignTop_16;
            this.dml.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dml.Name = hg.hqn(95134);
            this.dml.Size = new System.Drawing.Size(23, 22);
            this.dml.Text = hg.hqn(95113);
            // 
            // dov
            // 
            this.dov.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dov.Image = global::com.mivenia.family.Properties.Resources.AlignCenteredHorizontal_16;
            this.dov.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dov.Name = hg.hqn(95225);
            this.dov.Size = new System.Drawing.Size(23, 22);
            this.dov.Text = hg.hqn(68315);
            // 
            // dow
            // 
            this.dow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dow.Image = global::com.mivenia.family.Properties.Resources.AlignCenteredVertical_16;
            this.dow.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dow.Name = hg.hqn(95201);
            this.dow.Size = new System.Drawing.Size(23, 22);
            this.dow.Text = hg.hqn(68315);
            // 
            // dlz
            // 
            this.dlz.AutoSize = false;
            this.dlz.Dock = System.Windows.Forms.DockStyle.None;
            this.dlz.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dlt,
            this.dlu,
            this.dlv,
            this.dlw,
            this.dmy,
            this.dmz,
            this.dna,
            this.dnb});
            this.dlz.Location = new System.Drawing.Point(585, 70);
            this.dlz.Name = hg.hqn(95191);
            this.dlz.Size = new System.Drawing.Size(212, 25);
            this.dlz.TabIndex = 2;
            this.dlz.Text = hg.hqn(95182);
            // 
            // dlt
            // 
            this.dlt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dlt.Image = global::com.mivenia.family.Properties.Resources.ZoomIn_16;
            this.dlt.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dlt.Name = hg.hqn(95020);
            this.dlt.Size = new System.Drawing.Size(23, 22);
            this.dlt.Text = hg.hqn(95013);
            // 
            // dlu
            // 
            this.dlu.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dlu.Image = global::com.mivenia.family.Properties.Resources.ZoomOut_16;
            this.dlu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dlu.Name = hg.hqn(95007);
            this.dlu.Size = new System.Drawing.Size(23, 22);
            this.dlu.Text = hg.hqn(94985);
            // 
            // dlv
            // 
            this.dlv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dlv.Image = global::com.mivenia.family.Properties.Resources.Zoom_orig_16;
            this.dlv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dlv.Name = hg.hqn(94979);
            this.dlv.Size = new System.Drawing.Size(23, 22);
            this.dlv.Text = hg.hqn(95102);
            // 
            // dlw
            // 
            this.dlw.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dlw.Image = global::com.mivenia.family.Properties.Resources.ZoomAll_16;
            this.dlw.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dlw.Name = hg.hqn(95074);
            this.dlw.Size = new System.Drawing.Size(23, 22);
            this.dlw.Text = hg.hqn(95068);
            // 
            // dmy
            // 
            this.dmy.Name = hg.hqn(68300);
            this.dmy.Size = new System.Drawing.Size(6, 25);
            // 
            // dmz
            // 
            this.dmz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmz.Image = global::com.mivenia.family.Properties.Resources.Grid_16;
            this.dmz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmz.Name = hg.hqn(95049);
            this.dmz.Size = new System.Drawing.Size(23, 22);
            this.dmz.Text = hg.hqn(94394);
            // 
            // dna
            // 
            this.dna.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dna.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(94378))));
            this.dna.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dna.Name = hg.hqn(94357);
            this.dna.Size = new System.Drawing.Size(23, 22);
            this.dna.Text = hg.hqn(94458);
            // 
            // dnb
            // 
            this.dnb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dnb.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(94446))));
            this.dnb.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dnb.Name = hg.hqn(94410);
            this.dnb.Size = new System.Drawing.Size(23, 22);
            this.dnb.Text = hg.hqn(94256);
            // 
            // dme
            // 
            this.dme.AutoSize = false;
            this.dme.Dock = System.Windows.Forms.DockStyle.None;
            this.dme.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dmf,
            this.dmg,
            this.doz,
            this.dpa});
            this.dme.Location = new System.Drawing.Point(605, 95);
            this.dme.Name = hg.hqn(94245);
            this.dme.Size = new System.Drawing.Size(192, 25);
            this.dme.TabIndex = 5;
            this.dme.Text = hg.hqn(94238);
            // 
            // dmf
            // 
            this.dmf.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmf.Image = global::com.mivenia.family.Properties.Resources.SaveAs_Image_16;
            this.dmf.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmf.Name = hg.hqn(94212);
            this.dmf.Size = new System.Drawing.Size(23, 22);
            this.dmf.Text = hg.hqn(94322);
            // 
            // dmg
            // 
            this.dmg.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dmg.Image = ((System.Drawing.Image)(resources.GetObject(hg.hqn(94309))));
            this.dmg.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dmg.Name = hg.hqn(94282);
            this.dmg.Size = new System.Drawing.Size(23, 22);
            this.dmg.Text = hg.hqn(94649);
            // 
            // doz
            // 
            this.doz.Name = hg.hqn(68160);
            this.doz.Size = new System.Drawing.Size(6, 25);
            // 
            // dpa
            // 
            this.dpa.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.dpa.Image = global::com.mivenia.family.Properties.Resources.Delete_Results_16;
            this.dpa.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.dpa.Name = hg.hqn(94627);
            this.dpa.Size = new System.Drawing.Size(23, 22);
            this.dpa.Text = hg.hqn(94619);
            // 
            // _menuStrip
            // 
            this._menuStrip.AutoSize = false;
            this._menuStrip.Dock = System.Windows.Forms.DockStyle.None;
            this._menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dnh});
            this._menuStrip.Location = new System.Drawing.Point(343, 45);
            this._menuStrip.Name = hg.hqn(80990);
            this._menuStrip.Size = new System.Drawing.Size(194, 24);
            this._menuStrip.TabIndex = 8;
            this._menuStrip.Text = hg.hqn(80969);
            // 
            // dnh
            // 
            this.dnh.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dni,
            this.dnj,
            this.dny,
            this.dnx,
            this.doi,
            this.dob,
            this.dod,
            this.dnk,
            this.dnp,
            this.dns,
            this.doj,
            this.dos});
            this.dnh.Name = hg.hqn(94593);
            this.dnh.Size = new System.Drawing.Size(50, 20);
            this.dnh.Text = hg.hqn(94717);
            // 
            // dni
            // 
            this.dni.Image = global::com.mivenia.family.Properties.Resources.Delete_Results_16;
            this.dni.Name = hg.hqn(94708);
            this.dni.Size = new System.Drawing.Size(180, 22);
            this.dni.Text = hg.hqn(94703);
            // 
            // dnj
            // 
            this.dnj.Name = hg.hqn(94687);
            this.dnj.Size = new System.Drawing.Size(177, 6);
            // 
            // dny
            // 
            this.dny.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dnz,
            this.doa});
            this.dny.Image = global::com.mivenia.family.Properties.Resources.SaveAs_Image_16;
            this.dny.Name = hg.hqn(94658);
            this.dny.Size = new System.Drawing.Size(180, 22);
            this.dny.Text = hg.hqn(94506);
            // 
            // dnz
            // 
            this.dnz.Image = global::com.mivenia.family.Properties.Resources.SaveAs_Image_16;
            this.dnz.Name = hg.hqn(94500);
            this.dnz.Size = new System.Drawing.Size(220, 22);
            this.dnz.Text = hg.hqn(94482);
            // 
            // doa
            // 
            this.doa.Image = global::com.mivenia.family.Properties.Resources.SaveAs_vector_16;
            this.doa.Name = hg.hqn(94584);
            this.doa.Size = new System.Drawing.Size(220, 22);
            this.doa.Text = hg.hqn(94583);
            // 
            // dnx
            // 
            this.dnx.Name = hg.hqn(94549);
            this.dnx.Size = new System.Drawing.Size(177, 6);
            // 
            // doi
            // 
            this.doi.Image = global::com.mivenia.family.Properties.Resources.Grid_16;
            this.doi.Name = hg.hqn(95928);
            this.doi.Size = new System.Drawing.Size(180, 22);
            this.doi.Text = hg.hqn(94394);
            // 
            // dob
            // 
            this.dob.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.doe,
            this.dof,
            this.dog,
            this.doh});
            this.dob.Image = global::com.mivenia.family.Properties.Resources.ZoomIn_16;
            this.dob.Name = hg.hqn(95923);
            this.dob.Size = new System.Drawing.Size(180, 22);
            this.dob.Text = hg.hqn(69396);
            // 
            // doe
            // 
            this.doe.Image = global::com.mivenia.family.Properties.Resources.ZoomIn_16;
            this.doe.Name = hg.hqn(95897);
            this.doe.Size = new System.Drawing.Size(188, 22);
            this.doe.Text = hg.hqn(95013);
            // 
            // dof
            // 
            this.dof.Image = global::com.mivenia.family.Properties.Resources.ZoomOut_16;
            this.dof.Name = hg.hqn(95890);
            this.dof.Size = new System.Drawing.Size(188, 22);
            this.dof.Text = hg.hqn(94985);
            // 
            // dog
            // 
            this.dog.Image = global::com.mivenia.family.Properties.Resources.ZoomAll_16;
            this.dog.Name = hg.hqn(95884);
            this.dog.Size = new System.Drawing.Size(188, 22);
            this.dog.Text = hg.hqn(95878);
            // 
            // doh
            // 
            this.doh.Image = global::com.mivenia.family.Properties.Resources.Zoom_orig_16;
            this.doh.Name = hg.hqn(95980);
            this.doh.Size = new System.Drawing.Size(188, 22);
            this.doh.Text = hg.hqn(95068);
            // 
            // dod
            // 
            this.dod.Name = hg.hqn(81166);
            this.dod.Size = new System.Drawing.Size(177, 6);
            // 
            // dnk
            // 
            this.dnk.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dnl,
            this.dnm,
            this.dnn,
            this.dno,
            this.dox,
            this.doy});
            this.dnk.Image = global::com.mivenia.family.Properties.Resources.AlignCenteredVertical_16;
            this.dnk.Name = hg.hqn(95963);
            this.dnk.Size = new System.Drawing.Size(180, 22);
            this.dnk.Text = hg.hqn(94727);
            // 
            // dnl
            // 
            this.dnl.Image = global::com.mivenia.family.Properties.Resources.AlignLeft_16;
            this.dnl.Name = hg.hqn(95944);
            this.dnl.Size = new System.Drawing.Size(175, 22);
            this.dnl.Text = hg.hqn(95940);
            // 
            // dnm
            // 
            this.dnm.Image = global::com.mivenia.family.Properties.Resources.AlignRight_16;
            this.dnm.Name = hg.hqn(95802);
            this.dnm.Size = new System.Drawing.Size(175, 22);
            this.dnm.Text = hg.hqn(95799);
            // 
            // dnn
            // 
            this.dnn.Image = global::com.mivenia.family.Properties.Resources.AlignTop_16;
            this.dnn.Name = hg.hqn(95790);
            this.dnn.Size = new System.Drawing.Size(175, 22);
            this.dnn.Text = hg.hqn(95769);
            // 
            // dno
            // 
            this.dno.Image = global::com.mivenia.family.Properties.Resources.AlignBottom_16;
            this.dno.Name = hg.hqn(95774);
            this.dno.Size = new System.Drawing.Size(175, 22);
            this.dno.Text = hg.hqn(95756);
            // 
            // dox
            // 
            this.dox.Image = global::com.mivenia.family.Properties.Resources.AlignCenteredHorizontal_16;
            this.dox.Name = hg.hqn(95746);
            this.dox.Size = new System.Drawing.Size(175, 22);
            this.dox.Text = hg.hqn(95850);
            // 
            // doy
            // 
            this.doy.Image = global::com.mivenia.family.Properties.Resources.AlignCenteredVertical_16;
            this.doy.Name = hg.hqn(95839);
            this.doy.Size = new System.Drawing.Size(175, 22);
            this.doy.Text = hg.hqn(95813);
            // 
            // dnp
            // 
            this.dnp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dnq,
            this.dnr});
            this.dnp.Image = global::com.mivenia.family.Properties.Resources.ShapeGroup_16;
            this.dnp.Name = hg.hqn(96168);
            this.dnp.Size = new System.Drawing.Size(180, 22);
            this.dnp.Text = hg.hqn(97592);
            // 
            // dnq
            // 
            this.dnq.Image = global::com.mivenia.family.Properties.Resources.ShapeGroup_16;
            this.dnq.Name = hg.hqn(96149);
            this.dnq.Size = new System.Drawing.Size(176, 22);
            this.dnq.Text = hg.hqn(96132);
            // 
            // dnr
            // 
            this.dnr.Image = global::com.mivenia.family.Properties.Resources.ShapeUngroup_16;
            this.dnr.Name = hg.hqn(96247);
            this.dnr.Size = new System.Drawing.Size(176, 22);
            this.dnr.Text = hg.hqn(96216);
            // 
            // dns
            // 
            this.dns.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dnt,
            this.dnu,
            this.dnv,
            this.dnw});
            this.dns.Image = global::com.mivenia.family.Properties.Resources.BringFront_16;
            this.dns.Name = hg.hqn(96201);
            this.dns.Size = new System.Drawing.Size(180, 22);
            this.dns.Text = hg.hqn(96054);
            // 
            // dnt
            // 
            this.dnt.Image = global::com.mivenia.family.Properties.Resources.BringFront_16;
            this.dnt.Name = hg.hqn(96034);
            this.dnt.Size = new System.Drawing.Size(232, 22);
            this.dnt.Text = hg.hqn(96031);
            // 
            // dnu
            // 
            this.dnu.Image = global::com.mivenia.family.Properties.Resources.BringBack_16;
            this.dnu.Name = hg.hqn(96002);
            this.dnu.Size = new System.Drawing.Size(232, 22);
            this.dnu.Text = hg.hqn(96126);
            // 
            // dnv
            // 
            this.dnv.Image = global::com.mivenia.family.Properties.Resources.BringForward_16;
            this.dnv.Name = hg.hqn(96098);
            this.dnv.Size = new System.Drawing.Size(232, 22);
            this.dnv.Text = hg.hqn(97391);
            // 
            // dnw
            // 
            this.dnw.Image = global::com.mivenia.family.Properties.Resources.BringBackward_16;
            this.dnw.Name = hg.hqn(96081);
            this.dnw.Size = new System.Drawing.Size(232, 22);
            this.dnw.Text = hg.hqn(97701);
            // 
            // doj
            // 
            this.doj.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dok,
            this.dol,
            this.dom,
            this.don,
            this.doo,
            this.dop,
            this.doq,
            this.dor});
            this.doj.Image = global::com.mivenia.family.Properties.Resources.TreeNorth_16;
            this.doj.Name = hg.hqn(96065);
            this.doj.Size = new System.Drawing.Size(180, 22);
            this.doj.Text = hg.hqn(95401);
            // 
            // dok
            // 
            this.dok.Image = global::com.mivenia.family.Properties.Resources.TreeNorth_16;
            this.dok.Name = hg.hqn(95392);
            this.dok.Size = new System.Drawing.Size(209, 22);
            this.dok.Text = hg.hqn(95378);
            // 
            // dol
            // 
            this.dol.Image = global::com.mivenia.family.Properties.Resources.Easttree_16;
            this.dol.Name = hg.hqn(95372);
            this.dol.Size = new System.Drawing.Size(209, 22);
            this.dol.Text = hg.hqn(95485);
            // 
            // dom
            // 
            this.dom.Image = global::com.mivenia.family.Properties.Resources.Southtree_16;
            this.dom.Name = hg.hqn(95478);
            this.dom.Size = new System.Drawing.Size(209, 22);
            this.dom.Text = hg.hqn(95448);
            // 
            // don
            // 
            this.don.Image = global::com.mivenia.family.Properties.Resources.Westtree_16;
            this.don.Name = hg.hqn(95442);
            this.don.Size = new System.Drawing.Size(209, 22);
            this.don.Text = hg.hqn(95427);
            // 
            // doo
            // 
            this.doo.Name = hg.hqn(95293);
            this.doo.Size = new System.Drawing.Size(206, 6);
            // 
            // dop
            // 
            this.dop.Image = global::com.mivenia.family.Properties.Resources.HorizontalLayout_16;
            this.dop.Name = hg.hqn(95264);
            this.dop.Size = new System.Drawing.Size(209, 22);
            this.dop.Text = hg.hqn(94869);
            // 
            // doq
            // 
            this.doq.Image = global::com.mivenia.family.Properties.Resources.Stammhalter_16;
            this.doq.Name = hg.hqn(95251);
            this.doq.Size = new System.Drawing.Size(209, 22);
            this.doq.Text = hg.hqn(94945);
            // 
            // dor
            // 
            this.dor.Image = global::com.mivenia.family.Properties.Resources.Orthogonal_16;
            this.dor.Name = hg.hqn(95234);
            this.dor.Size = new System.Drawing.Size(209, 22);
            this.dor.Text = hg.hqn(94764);
            // 
            // dos
            // 
            this.dos.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dot,
            this.dou});
            this.dos.Image = global::com.mivenia.family.Properties.Resources.ObjektVergroessern_16;
            this.dos.Name = hg.hqn(95349);
            this.dos.Size = new System.Drawing.Size(180, 22);
            this.dos.Text = hg.hqn(95307);
            // 
            // dot
            // 
            this.dot.Image = global::com.mivenia.family.Properties.Resources.ObjektVergroessern_16;
            this.dot.Name = hg.hqn(95665);
            this.dot.Size = new System.Drawing.Size(176, 22);
            this.dot.Text = hg.hqn(94256);
            // 
            // dou
            // 
            this.dou.Image = global::com.mivenia.family.Properties.Resources.ObjektVerkleinern_16;
            this.dou.Name = hg.hqn(95650);
            this.dou.Size = new System.Drawing.Size(176, 22);
            this.dou.Text = hg.hqn(94458);
            // 
            // dmw
            // 
            this.dmw.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dmw.FormattingEnabled = true;
            this.dmw.Items.AddRange(new object[] {
            hg.hqn(95634),
            hg.hqn(66230),
            hg.hqn(97843),
            hg.hqn(68998),
            hg.hqn(68918),
            hg.hqn(97941)});
            this.dmw.Location = new System.Drawing.Point(552, 7);
            this.dmw.Name = hg.hqn(95637);
            this.dmw.Size = new System.Drawing.Size(149, 21);
            this.dmw.TabIndex = 130;
            this.dmw.SelectedIndexChanged += new System.EventHandler(drm);
            // 
            // dmx
            // 
            this.dmx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dmx.AutoSize = true;
            this.dmx.Location = new System.Drawing.Point(414, 11);
            this.dmx.Name = hg.hqn(54479);
            this.dmx.Size = new System.Drawing.Size(132, 13);
            this.dmx.TabIndex = 129;
            this.dmx.Text = hg.hqn(95739);
            // 
            // dmr
            // 
            this.dmr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dmr.AutoSize = true;
            this.dmr.Location = new System.Drawing.Point(3, 11);
            this.dmr.Name = hg.hqn(54773);
            this.dmr.Size = new System.Drawing.Size(168, 13);
            this.dmr.TabIndex = 128;
            this.dmr.Text = hg.hqn(95716);
            // 
            // dlp
            // 
            this.dlp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dlp.AutoSize = true;
            this.dlp.Enabled = false;
            this.dlp.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlLight;
            this.dlp.FlatAppearance.BorderSize = 0;
            this.dlp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.dlp.Image = global::com.mivenia.family.Properties.Resources.Familie;
            this.dlp.Location = new System.Drawing.Point(332, 6);
            this.dlp.Name = hg.hqn(95684);
            this.dlp.Size = new System.Drawing.Size(22, 22);
            this.dlp.TabIndex = 127;
            this.dlp.UseVisualStyleBackColor = true;
            this.dlp.Click += new System.EventHandler(drl);
            // 
            // dlq
            // 
            this.dlq.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.dlq.FormattingEnabled = true;
            this.dlq.Items.AddRange(new object[] {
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
            this.dlq.Location = new System.Drawing.Point(177, 7);
            this.dlq.Name = hg.hqn(95529);
            this.dlq.Size = new System.Drawing.Size(149, 21);
            this.dlq.TabIndex = 126;
            // 
            // dly
            // 
            this.dly.Name = hg.hqn(69523);
            this.dly.Size = new System.Drawing.Size(6, 25);
            // 
            // dlx
            // 
            this.dlx.Name = hg.hqn(69230);
            this.dlx.Size = new System.Drawing.Size(6, 25);
            // 
            // DlgGrafik
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.ClientSize = new System.Drawing.Size(852, 438);
            this.Controls.Add(this.dlo);
            this.MainMenuStrip = this._menuStrip;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = hg.hqn(95516);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.dlj.ResumeLayout(false);
            this.dlm.ResumeLayout(false);
            this.dlo.Panel1.ResumeLayout(false);
            this.dlo.Panel2.ResumeLayout(false);
            this.dlo.Panel2.PerformLayout();
            this.dlo.ResumeLayout(false);
            this.dma.ResumeLayout(false);
            this.dma.PerformLayout();
            this.dlr.ResumeLayout(false);
            this.dlr.PerformLayout();
            this.dmh.ResumeLayout(false);
            this.dmh.PerformLayout();
            this.dlz.ResumeLayout(false);
            this.dlz.PerformLayout();
            this.dme.ResumeLayout(false);
            this.dme.PerformLayout();
            this._menuStrip.ResumeLayout(false);
            this._menuStrip.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
