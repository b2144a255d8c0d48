/*
 * Shows a borderless popup with one person's picture, name link, relation, birth name, age, life
 * data and location, or one row per person for several persons inside a scrolling panel. The
 * one-person path closes any earlier tip held in the static _currentDialog, fills the
 * designer-built controls and fits the width to the rightmost label. The several-person path hides
 * those controls and builds rows, summing their size through ref parameters. In both paths,
 * leaving the form starts a hide timer that closes it after ten ticks, entering a child control
 * stops it, and Escape closes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.context;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
   public class DlgPersonTip : Form
   {
      /// <summary>
      /// Context key checked with SimpleContext.InContextOf; while it is active, name links get no
      /// click handler, and the one-person link label is disabled.
      /// </summary>
      public const string PersonTipNoLinkLabel = "PersonTipNoLinkLabel";
      /// <summary>
      /// Used as the hide timer's interval in milliseconds, so the ten ticks counted in
      /// HideTimerTick close the tip after roughly 200 ms outside it.
      /// </summary>
      private const int STARTMOVEDISTANCE = 20;
      /// <summary>
      /// The tip is placed 10 px left of and above the start point, so that point lies inside its
      /// top-left corner.
      /// </summary>
      private const int TIPDELTA = 10;
      /// <summary>
      /// Cap on the client height of the several-person list; taller content scrolls inside the
      /// panel.
      /// </summary>
      private const int MAXTIPHEIGHT = 180;
      /// <summary>
      /// The open one-person tip; a new one-person tip closes it before taking its place, and Close
      /// sets it back to null.
      /// </summary>
      private static DlgPersonTip _currentDialog;
      private int _posX;
      private int _posY;
      private IPersonService _personService;
      private ILocationService _locationService;
      private IPerson _person;
      private PictureChangeState _pictureChangeState;
      private Timer _hideTimer;
      /// <summary>
      /// Ticks since the hide timer was last started; reset to zero only when ActivateHideTimer
      /// starts the timer.
      /// </summary>
      private int _hideTimerCount;

      private System.ComponentModel.IContainer components = null;
      private PictureBox _pictureBox;
      private System.Windows.Forms.Label _lblLebensdaten;
      private System.Windows.Forms.Label _lblAltersangabe;
      private LinkLabel _linkLabelName;
      private System.Windows.Forms.Label _lblLocation;
      private System.Windows.Forms.Label _lblName;
      private System.Windows.Forms.Label _lblGeburtsname;
      private PictureBox _pictureBoxClose;
      private Panel _flowLayoutPanel;

      /// <summary>
      /// Persons passed to the params constructor, kept so that a clicked row's link text can be
      /// mapped back to its person.
      /// </summary>
      private readonly List<IPerson> _persons = new List<IPerson>();

      public DlgPersonTip(Point startPosition, IPersonService personService, ILocationService locationService, IPerson person)
      {
         InitializeComponents(startPosition, personService, locationService, person);
      }

      /// <summary>
      /// With exactly one person this defers to the one-person setup; with zero or several it
      /// builds rows. Zero persons leaves no rows and a client size of 50 by 0.
      /// </summary>
      public DlgPersonTip(Point startPosition, IPersonService personService, ILocationService locationService, params IPerson[] parameters)
      {
         foreach (IPerson p in parameters)
         {
            _persons.Add(p);
         }

         if (_persons.Count == 1)
         {
            InitializeComponents(startPosition, personService, locationService, _persons[0]);
            return;
         }

         InitializeComponents();
         KeyPreview = true;
         KeyDown += CloseDialog;

         // Same placement and services as the one-person path, but _person and _currentDialog are
         // left unset here.
         _posX = startPosition.X - TIPDELTA;
         _posY = startPosition.Y - TIPDELTA;
         _personService = personService;
         _locationService = locationService;

         // The designer's one-person controls stay in the form but are hidden; only the close
         // button remains visible above the row panel.
         _pictureBox.Visible = false;
         _linkLabelName.Visible = false;
         _lblName.Visible = false;
         _lblGeburtsname.Visible = false;
         _lblAltersangabe.Visible = false;
         _lblLebensdaten.Visible = false;
         _lblLocation.Visible = false;

         _hideTimer = new Timer
         {
            Interval = STARTMOVEDISTANCE,
            Enabled = false
         };
         _hideTimer.Tick += HideTimerTick;

         SuspendLayout();

         // Running layout state for AddPersonInformation: top of the next row, widest right edge
         // plus margin (starting at 50), and summed row height.
         int top = 5;
         int width = 50;
         int totalHeight = 0;

         _pictureBoxClose.MouseEnter += mouseEnter;

         foreach (IPerson i in _persons)
         {
            AddPersonInformation(i, ref top, ref width, ref totalHeight);
         }

         // Example: four persons sum to 200, which is above 180, so the scroll range becomes 0 to
         // 20, the width grows by 20 px and the client height is clamped to 180.
         if (totalHeight > MAXTIPHEIGHT)
         {
            _flowLayoutPanel.Height = totalHeight;
            _flowLayoutPanel.VerticalScroll.Minimum = 0;
            _flowLayoutPanel.VerticalScroll.Maximum = totalHeight - MAXTIPHEIGHT;
            width += 20;
            totalHeight = MAXTIPHEIGHT;
         }

         ClientSize = new System.Drawing.Size(width, totalHeight);

         ResumeLayout(false);
         PerformLayout();
         Load += PersonTip_Load;
         MouseLeave += mouseLeave;
         LostFocus += mouseLeave;
         Deactivate += mouseLeave;
      }

      /// <summary>
      /// Adds one row to the panel: a 40 px picture at x 25, the name link to its right, an
      /// optional birth name after the link, and age and life data on the next line. Each row moves
      /// top down by 45 px but adds 50 to totalHeight; with top starting at 5, three persons get
      /// tops 5, 50 and 95 and a total of 150.
      /// </summary>
      private void AddPersonInformation(IPerson person, ref int top, ref int width, ref int totalHeight)
      {
         PictureBox pictureBoxItem = new PictureBox
         {
            Top = top,
            Left = 25,
            Width = 40,
            Height = 40,
            SizeMode = PictureBoxSizeMode.Zoom

         };

         pictureBoxItem.MouseEnter += mouseEnter;
         _flowLayoutPanel.Controls.Add(pictureBoxItem);

         // Each row gets its own PictureChangeState, which loads this person's picture into the
         // row's picture box.
         PictureChangeState picState = new PictureChangeState(pictureBoxItem, _personService.PictureService, false);
         picState.SetProvider(person);

         LinkLabel lnkLabel = new LinkLabel
         {
            Left = pictureBoxItem.Left + pictureBoxItem.Width + 5,
            Top = pictureBoxItem.Top,
            AutoSize = true,
            AutoEllipsis = true,
            Text = person.Name
         };

         if (!SimpleContext.InContextOf(PersonTipNoLinkLabel))
         {
            lnkLabel.LinkClicked += lnkLabelItem_LinkClicked;
         }

         lnkLabel.MouseEnter += mouseEnter;

         _flowLayoutPanel.Controls.Add(lnkLabel);

         // The birth name is shown only when it is non-empty and differs from the surname.
         if (person.Geburtsname != person.Nachname && !string.IsNullOrEmpty(person.Geburtsname))
         {
            System.Windows.Forms.Label lblGeburtsname = new System.Windows.Forms.Label
            {
               Left = lnkLabel.Left + lnkLabel.Width + 2,
               Top = lnkLabel.Top,
               AutoSize = true,
               Text = "(" + person.Geburtsname + ")",
               AutoEllipsis = true
            };
            lblGeburtsname.MouseEnter += mouseEnter;
            _flowLayoutPanel.Controls.Add(lblGeburtsname);
         }

         System.Windows.Forms.Label lblAltersangabe = new System.Windows.Forms.Label
         {
            Left = lnkLabel.Left,
            Top = lnkLabel.Top + lnkLabel.Height + 2,
            Text = person.Altersangabe,
            AutoSize = true,
            AutoEllipsis = true
         };
         lblAltersangabe.MouseEnter += mouseEnter;
         _flowLayoutPanel.Controls.Add(lblAltersangabe);

         System.Windows.Forms.Label lblLebensdaten = new System.Windows.Forms.Label
         {
            Left = lblAltersangabe.Left + lblAltersangabe.Width + 2,
            Top = lblAltersangabe.Top,
            Text = person.LebensDaten,
            AutoSize = true,
            AutoEllipsis = true
         };
         lblLebensdaten.MouseEnter += mouseEnter;
         _flowLayoutPanel.Controls.Add(lblLebensdaten);

         top = pictureBoxItem.Top + pictureBoxItem.Height + 5;
         // The width grows only when the life data label's right edge plus 5 exceeds the largest
         // value so far.
         width = Math.Max(width, lblLebensdaten.Right + 5);
         totalHeight = totalHeight + 50;
      }

      /// <summary>
      /// One-person setup. Order matters: the previous tip is closed and replaced before the
      /// controls are built, and _personService must be set before PictureChangeState is created
      /// from its PictureService.
      /// </summary>
      private void InitializeComponents(Point startPosition, IPersonService personService, ILocationService locationService, IPerson person)
      {
         if (_currentDialog != null)
         {
            _currentDialog.Close();
         }
         _currentDialog = this;

         InitializeComponents();
         KeyPreview = true;
         KeyDown += CloseDialog;

         _posX = startPosition.X - TIPDELTA;
         _posY = startPosition.Y - TIPDELTA;
         _personService = personService;
         _locationService = locationService;
         _person = person;

         _pictureChangeState = new PictureChangeState(_pictureBox, _personService.PictureService, false);

         InitializeComponent4Person(_person);

         _lblLocation.AutoEllipsis = true;
         _lblLebensdaten.AutoEllipsis = true;
         _lblAltersangabe.AutoEllipsis = true;
         _linkLabelName.AutoEllipsis = true;
         _lblGeburtsname.AutoEllipsis = true;

         _hideTimer = new Timer
         {
            Interval = STARTMOVEDISTANCE,
            Enabled = false
         };
         _hideTimer.Tick += HideTimerTick;
         Load += PersonTip_Load;
         // Stops the timer on close; the several-person path registers no Closed handler.
         Closed += PersonTip_Closed;
         MouseLeave += mouseLeave;
         LostFocus += mouseLeave;
         Deactivate += mouseLeave;
         // Every child control stops the hide countdown on entry, since moving the pointer from
         // the form onto a child raises the form's MouseLeave.
         _pictureBox.MouseEnter += mouseEnter;
         _linkLabelName.MouseEnter += mouseEnter;
         _lblGeburtsname.MouseEnter += mouseEnter;
         _lblAltersangabe.MouseEnter += mouseEnter;
         _lblName.MouseEnter += mouseEnter;
         _lblLocation.MouseEnter += mouseEnter;
         _lblLebensdaten.MouseEnter += mouseEnter;
         _pictureBoxClose.MouseEnter += mouseEnter;

         if (!SimpleContext.InContextOf(PersonTipNoLinkLabel))
         {
            _linkLabelName.LinkClicked += lnkLabel_LinkClicked;
         }
         else
         {
            // With the context key active, the name stays visible but cannot be clicked.
            _linkLabelName.Enabled = false;
         }
      }

      private void PersonTip_Closed(object sender, EventArgs e)
      {
         _hideTimer.Enabled = false;
      }

      /// <summary>
      /// Hides Form.Close with a non-virtual method, so only calls made through a DlgPersonTip
      /// reference run it; it stops the timer, closes, and then clears the static reference.
      /// </summary>
      public void Close()
      {
         _hideTimer.Stop();
         base.Close();
         _currentDialog = null;
      }

      /// <summary>
      /// For each person whose Name equals the clicked link text, the tip is closed and that person
      /// is passed to OnPersonSelected.
      /// </summary>
      private void lnkLabelItem_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         if (!(sender is LinkLabel item))
         {
            return;
         }

         string content = item.Text;

         foreach (IPerson person in _persons)
         {
            if (person.Name == content)
            {
               Close();
               _personService.OnPersonSelected(person);
            }
         }
      }

      /// <summary>
      /// Leaving the form, losing focus or deactivation starts the hide countdown; mouseEnter
      /// cancels it.
      /// </summary>
      private void mouseLeave(object sender, EventArgs e)
      {
         MouseEnter += mouseEnter;
         ActivateHideTimer(true);
      }

      /// <summary>
      /// Registered on the child controls; stops the countdown and makes sure the form is fully
      /// opaque.
      /// </summary>
      private void mouseEnter(object sender, EventArgs e)
      {
         MouseLeave += mouseLeave;
         ActivateHideTimer(false);
      }

      private void CloseDialog(object sender, KeyEventArgs e)
      {
         if (e.KeyCode == Keys.Escape)
            Close();
      }

      /// <summary>
      /// Counts ticks and closes the tip on the tenth; ticks arriving after disposal are ignored.
      /// </summary>
      private void HideTimerTick(object sender, EventArgs e)
      {
         if (IsDisposed)
         {
            return;
         }

         _hideTimerCount++;

         if (_hideTimerCount >= 10)
         {
            Close();
         }
      }

      /// <summary>
      /// StartPosition is Manual, so the position computed in the constructor is applied here when
      /// the form loads.
      /// </summary>
      private void PersonTip_Load(object sender, EventArgs e)
      {
         SetDesktopLocation(_posX, _posY);
      }

      private void lnkLabel_LinkClicked(object sender, EventArgs e)
      {
         Close();
         _personService.OnPersonSelected(_person);
      }

      private void btnClose_Click(object sender, EventArgs e)
      {
         Close();
      }

      /// <summary>
      /// Fills the designer controls for one person and widens the form to the rightmost of the
      /// link, relation, birth name, life data and location labels plus 5 px; the height stays as
      /// designed. Birth name and life data are placed 5 px after the label to their left.
      /// </summary>
      private void InitializeComponent4Person(IPerson person)
      {
         _pictureChangeState.SetProvider(person);
         _linkLabelName.Text = person.Name;

         int right = _linkLabelName.Right;

         _lblName.Text = GetRelationDescription(person);
         right = Math.Max(right, _lblName.Right);

         if (person.Geburtsname != person.Nachname && !string.IsNullOrEmpty(person.Geburtsname))
         {
            _lblGeburtsname.Visible = true;
            _lblGeburtsname.Left = _linkLabelName.Left + _linkLabelName.Width + 5;
            _lblGeburtsname.Text = "(" + person.Geburtsname + ")";
            right = Math.Max(right, _lblGeburtsname.Right);
         }
         else
         {
            _lblGeburtsname.Visible = false;
         }

         _lblAltersangabe.Text = person.Altersangabe;
         _lblLebensdaten.Left = _lblAltersangabe.Left + _lblAltersangabe.Width + 5;
         _lblLebensdaten.Text = person.LebensDaten;
         right = Math.Max(right, _lblLebensdaten.Right);

         // Without a primary address the location stays empty; otherwise the location service
         // resolves the address's LocationId and its Short text is shown.
         _lblLocation.Text = person.PrimaryAddress != null ? _locationService.GetLocation(person.PrimaryAddress.LocationId).Short : string.Empty;
         right = Math.Max(right, _lblLocation.Right);

         ClientSize = new System.Drawing.Size(right + 5, ClientSize.Height);
      }

      /// <summary>
      /// Asks the person service's Stammhalter to describe its relation to the person and returns
      /// the detailed text. A missing Stammhalter or description gives an empty string; the
      /// argument is cast to the concrete Person type and is null for any other IPerson
      /// implementation.
      /// </summary>
      private string GetRelationDescription(IPerson person)
      {
         IPerson stammhalter = _personService.Stammhalter;

         var desc = stammhalter?.DescribRelationToPerson(person as com.mivenia.family.businessobjects.person.Person);

         if (desc != null)
         {
            return desc.Detailed;
         }

         return string.Empty;
      }

      /// <summary>
      /// true starts the countdown only if it is not already running, so repeated leave events do
      /// not restart it; false stops it and restores full opacity, repainting only if opacity was
      /// lowered.
      /// </summary>
      private void ActivateHideTimer(bool value)
      {
         if (value)
         {
            if (!_hideTimer.Enabled)
            {
               _hideTimer.Enabled = true;
               _hideTimer.Start();
               _hideTimerCount = 0;
            }
         }
         else
         {
            _hideTimer.Enabled = false;
            _hideTimer.Stop();

            if (Opacity < 1)
            {
               Opacity = 1;
               Refresh();
            }
         }
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Builds the designer controls used by the one-person path, plus the docked panel that holds
      /// the rows in the several-person path.
      /// </summary>
      private void InitializeComponents()
      {
         _pictureBox = new PictureBox();
         _lblLebensdaten = new System.Windows.Forms.Label();
         _lblAltersangabe = new System.Windows.Forms.Label();
         _linkLabelName = new LinkLabel();
         _lblLocation = new System.Windows.Forms.Label();
         _lblName = new System.Windows.Forms.Label();
         _lblGeburtsname = new System.Windows.Forms.Label();
         _pictureBoxClose = new PictureBox();
         _flowLayoutPanel = new Panel();
         ((System.ComponentModel.ISupportInitialize)_pictureBox).BeginInit();
         ((System.ComponentModel.ISupportInitialize)_pictureBoxClose).BeginInit();
         SuspendLayout();

         _pictureBox.BackColor = Color.DimGray;
         _pictureBox.Location = new Point(22, 12);
         _pictureBox.Name = "_pictureBox";
         _pictureBox.Size = new System.Drawing.Size(80, 80);
         _pictureBox.SizeMode = PictureBoxSizeMode.Zoom;
         _pictureBox.TabIndex = 83;
         _pictureBox.TabStop = false;

         _lblLebensdaten.AutoEllipsis = true;
         _lblLebensdaten.AutoSize = true;
         _lblLebensdaten.Location = new Point(240, 34);
         _lblLebensdaten.Name = "_lblLebensdaten";
         _lblLebensdaten.Size = new System.Drawing.Size(69, 13);
         _lblLebensdaten.TabIndex = 85;
         _lblLebensdaten.Text = "Lebensdaten";

         _lblAltersangabe.AutoEllipsis = true;
         _lblAltersangabe.AutoSize = true;
         _lblAltersangabe.Location = new Point(106, 34);
         _lblAltersangabe.Name = "_lblAltersangabe";
         _lblAltersangabe.Size = new System.Drawing.Size(28, 13);
         _lblAltersangabe.TabIndex = 86;
         _lblAltersangabe.Text = "Alter";

         _linkLabelName.AutoEllipsis = true;
         _linkLabelName.AutoSize = true;
         _linkLabelName.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
         _linkLabelName.Location = new Point(106, 12);
         _linkLabelName.Name = "_linkLabelName";
         _linkLabelName.Size = new System.Drawing.Size(45, 17);
         _linkLabelName.TabIndex = 87;
         _linkLabelName.TabStop = true;
         _linkLabelName.Text = "Name";

         _lblLocation.AutoEllipsis = true;
         _lblLocation.AutoSize = true;
         _lblLocation.Location = new Point(106, 84);
         _lblLocation.Name = "_lblLocation";
         _lblLocation.Size = new System.Drawing.Size(45, 13);
         _lblLocation.TabIndex = 88;
         _lblLocation.Text = "Ort";

         _lblName.AutoEllipsis = true;
         _lblName.AutoSize = true;
         _lblName.Location = new Point(106, 50);
         // The relation text is limited to 265 by 29 px, and overflowing text is ellipsized.
         _lblName.MaximumSize = new System.Drawing.Size(265, 29);
         _lblName.Name = "_lblName";
         _lblName.Size = new System.Drawing.Size(57, 13);
         _lblName.TabIndex = 89;
         _lblName.Text = "Beziehung";

         _lblGeburtsname.AutoEllipsis = true;
         _lblGeburtsname.AutoSize = true;
         _lblGeburtsname.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
         _lblGeburtsname.Location = new Point(200, 12);
         _lblGeburtsname.Name = "_lblGeburtsname";
         _lblGeburtsname.Size = new System.Drawing.Size(102, 17);
         _lblGeburtsname.TabIndex = 90;
         _lblGeburtsname.Text = "(Geburtsname)";

         _pictureBoxClose.BackgroundImageLayout = ImageLayout.None;
         _pictureBoxClose.Cursor = Cursors.Hand;
         // Close icon from the project resources; clicking it runs btnClose_Click.
         _pictureBoxClose.Image = com.mivenia.family.Properties.Resources.Delete_Results_16;
         _pictureBoxClose.Location = new Point(2, 2);
         _pictureBoxClose.Margin = new Padding(2);
         _pictureBoxClose.Name = "_pictureBoxClose";
         _pictureBoxClose.Size = new System.Drawing.Size(19, 20);
         _pictureBoxClose.SizeMode = PictureBoxSizeMode.CenterImage;
         _pictureBoxClose.TabIndex = 91;
         _pictureBoxClose.TabStop = false;
         _pictureBoxClose.Click += btnClose_Click;

         _flowLayoutPanel.AutoScroll = true;
         _flowLayoutPanel.Dock = DockStyle.Fill;
         _flowLayoutPanel.Location = new Point(0, 0);
         _flowLayoutPanel.Name = "_flowLayoutPanel";
         _flowLayoutPanel.Size = new System.Drawing.Size(360, 100);
         _flowLayoutPanel.TabIndex = 0;

         AutoScaleDimensions = new SizeF(6f, 13f);
         AutoScaleMode = AutoScaleMode.Font;
         BackColor = SystemColors.ButtonFace;
         ClientSize = new System.Drawing.Size(381, 107);
         ControlBox = false;
         // Added first, so the close button is on top of the z-order; the docked panel is added
         // last and lies beneath all other controls.
         Controls.Add(_pictureBoxClose);
         Controls.Add(_lblGeburtsname);
         Controls.Add(_lblName);
         Controls.Add(_lblLocation);
         Controls.Add(_linkLabelName);
         Controls.Add(_lblAltersangabe);
         Controls.Add(_lblLebensdaten);
         Controls.Add(_pictureBox);
         Controls.Add(_flowLayoutPanel);
         // Borderless, with no control box or taskbar entry, and placed manually through
         // SetDesktopLocation when the form loads.
         FormBorderStyle = FormBorderStyle.None;
         MaximizeBox = false;
         MinimizeBox = false;
         Name = "DlgPersonTip";
         ShowIcon = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.Manual;
         Text = "DlgPersonTip";
         ((System.ComponentModel.ISupportInitialize)_pictureBox).EndInit();
         ((System.ComponentModel.ISupportInitialize)_pictureBoxClose).EndInit();
         ResumeLayout(false);
         PerformLayout();
      }
   }
}
