/*
 * Shows a dialog with no control box, minimize or maximize buttons whose client area is filled by
 * two overlapping, zoomed picture boxes. The constructor builds everything in InitializeComponent
 * inside a trace scope.
 */
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.family.dialog.anwendungsdialog.navigation
{
   public class DlgDefault : DialogBase
   {
      private static readonly ILog log = LogManager.GetLogger(typeof(DlgDefault));

      private IContainer components = null;
      private PictureBox pictureBoxAlternativ;
      /// <summary>
      /// Shares pictureBoxAlternativ's bounds and starts with a 1x1 bitmap. It is added to Controls
      /// first, so it sits in front.
      /// </summary>
      private PictureBox pictureBoxTamariokiKinder;

      public DlgDefault()
      {
         using (LogManager.GetTracer(log))
         {
            InitializeComponent();
         }
      }

      public override string AuthorizedName => string.Empty;

      public override void SetControlStates()
      {

      }

      /// <summary> 
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      /// <summary>
      /// Both boxes keep 12 px margins in the 646x353 client area (12+622+12=646, 12+329+12=353).
      /// They are anchored on all sides, so they stretch with the form.
      /// </summary>
      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgDefault));
         pictureBoxAlternativ = new PictureBox();
         pictureBoxTamariokiKinder = new PictureBox();

         ((ISupportInitialize)pictureBoxAlternativ).BeginInit();
         ((ISupportInitialize)pictureBoxTamariokiKinder).BeginInit();
         SuspendLayout();

         //
         // pictureBoxAlternativ
         //
         pictureBoxAlternativ.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         pictureBoxAlternativ.InitialImage = null;
         pictureBoxAlternativ.Location = new Point(12, 12);
         pictureBoxAlternativ.Name = "pictureBoxAlternativ";
         pictureBoxAlternativ.Size = new Size(622, 329);
         pictureBoxAlternativ.SizeMode = PictureBoxSizeMode.Zoom;
         pictureBoxAlternativ.TabIndex = 0;
         pictureBoxAlternativ.TabStop = false;

         //
         // pictureBoxTamariokiKinder
         //
         pictureBoxTamariokiKinder.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
         pictureBoxTamariokiKinder.Image = new Bitmap(1, 1);
         pictureBoxTamariokiKinder.Location = new Point(12, 12);
         pictureBoxTamariokiKinder.Name = "pictureBoxTamariokiKinder";
         pictureBoxTamariokiKinder.Size = new Size(622, 329);
         pictureBoxTamariokiKinder.SizeMode = PictureBoxSizeMode.Zoom;
         pictureBoxTamariokiKinder.TabIndex = 1;
         pictureBoxTamariokiKinder.TabStop = false;

         //
         // DlgDefault
         //
         AutoScaleDimensions = new SizeF(6F, 13F);
         AutoScaleMode = AutoScaleMode.Font;
         BackColor = SystemColors.InactiveCaptionText;
         ClientSize = new Size(646, 353);
         ControlBox = false;
         Controls.Add(pictureBoxTamariokiKinder);
         Controls.Add(pictureBoxAlternativ);
         MaximizeBox = false;
         MinimizeBox = false;
         Name = "DlgDefault";
         ShowIcon = false;
         ShowInTaskbar = false;

         ((ISupportInitialize)pictureBoxAlternativ).EndInit();
         ((ISupportInitialize)pictureBoxTamariokiKinder).EndInit();
         ResumeLayout(false);
      }
   }
}
