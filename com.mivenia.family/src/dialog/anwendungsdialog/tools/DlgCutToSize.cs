/*
 * Shows an image file in a zoomed picture box, lets the user drag a rectangle over it and hands
 * that rectangle back as a frame relative to the image. The constructor loads the bitmap, resizes
 * the form to the image's aspect ratio and wires the load, key and close handlers. The mouse
 * handlers keep shared selection state, and the paint handler reads it to draw a red dashed
 * rectangle, plus a black one for any frame set through Frame. Points are stored in relative form
 * and turned back into pixels at paint time. OK is enabled only after a drag finishes, and closing
 * the form disposes the bitmap.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.tools
{
  public partial class DlgCutToSize : Form
  {
    public DlgCutToSize()
    {
      using (LogManager.GetTracer(Log))
      {
        InitializeComponent();
      }
    }

    /// <summary>
    /// The Designer-generated handlers are wired by the parameterless constructor; this one adds
    /// the form-level handlers and needs a readable image file and a resource manager that the Load
    /// handler uses for labels.
    /// </summary>
    public DlgCutToSize(string fileName,
                        IResourceManager resourceManager)
     : this()
    {
      using (LogManager.GetTracer(Log))
      {
        labelResourceManager = resourceManager;
        Load += DlgCutToSize_Load;
        KeyDown += DlgCutToSize_KeyDown;
        Closed += DlgCutToSize_Closed;

        //Load the image
        pictureBox.Image = new Bitmap(fileName);

        //Fit the dialog to the aspect ratio of the image
        for (int i = pictureBox.Image.Width; i > 0; i -= 1)
        {
          // Every path leaves the loop on its first pass, so it only acts as a check that the
          // image has positive width and height before dividing.
          if (pictureBox.Image.Height <= 0)
            break;

          int borderWidth = Width - pictureBox.Width;
          int borderHeight = Height - pictureBox.Height;

          double userRatio = (double)pictureBox.Width / pictureBox.Height;
          double imageRation = (double)pictureBox.Image.Width / pictureBox.Image.Height;
          // A wider image keeps the width and shrinks the height, otherwise the width shrinks. For
          // example, with a 624x441 picture box (ratio about 1.415) and a 1000x500 image (ratio
          // 2.0), the new height is 624 / 2.0 = 312, plus the border height.
          if (imageRation > userRatio)
          {
            var newHeight = (int)(pictureBox.Width / imageRation);
            Height = newHeight + borderHeight;
            break;
          }
          var newWidth = (int)(pictureBox.Height * imageRation);
          Width = newWidth + borderWidth;
          break;
        }

        // OK stays disabled until a drag has been completed in PictureBox_MouseUp.
        btnOk.Enabled = false;
      }
    }

    private void DlgCutToSize_Closed(System.Object sender, System.EventArgs e)
    {
      using (LogManager.GetTracer(Log))
      {
        //Free the memory occupied by this object
        //So the tempfile can be deleted on dispose of another object
        pictureBox.Image.Dispose();
        // Clearing the reference stops later paints from using a disposed bitmap.
        pictureBox.Image = null;
      }
    }

    private void DlgCutToSize_KeyDown(object sender,
                                      KeyEventArgs e)
    {
      using (LogManager.GetTracer(Log))
      {
        if (e.KeyCode == Keys.Escape)
          CancelDialog();
        // Return only accepts once a selection exists, matching the state of the OK button.
        if (e.KeyCode == Keys.Return
            && btnOk.Enabled)
          Accept();
      }
    }

    private void DlgCutToSize_Load(object sender,
                                   EventArgs e)
    {
      using (LogManager.GetTracer(Log))
      {
        Text = labelResourceManager.GetLabel(kHighscoreGestaltung.tggz9hc());
        toolTip.SetToolTip(btnOk, labelResourceManager.GetLabel(kHighscoreGestaltung.gpqzm8j()));
        toolTip.SetToolTip(btnCancel, labelResourceManager.GetLabel(kHighscoreGestaltung.vvdjwkj()));
        toolTip.ShowAlways = true;
        // The tooltip stays visible for 10000 ms, that is 10 seconds.
        toolTip.AutoPopDelay = 10000;
      }
    }

    /// <summary>
    /// The getter builds a new frame from the user's two selection points, or a default frame if
    /// either is not valid; the setter only stores the frame that is drawn in black and is not what
    /// the getter returns.
    /// </summary>
    public IRelativeFrame Frame
    {
      get
      {
        if (!selectionStart.Valid
            || !selectionEnd.Valid)
          return new RelativeFrame();

        return new RelativeFrame(selectionStart,
                                 selectionEnd);
      }
      set
      {
        currentFrame = value;
      }
    }

    private void PictureBox_MouseDown(object sender,
                                      System.Windows.Forms.MouseEventArgs e)
    {
      using (LogManager.GetTracer(Log))
      {
        isSelecting = true;
        // Starting a new drag drops any previous selection, so the red rectangle and the OK button
        // reflect only the current drag.
        hasSelection = false;

        btnOk.Enabled = false;

        //The start coordinate of the desired frame
        selectionStart = ToRelative(e.Location);
        mousePosition = e.Location;
      }
    }

    private void PictureBox_MouseUp(object sender,
                                    System.Windows.Forms.MouseEventArgs e)
    {
      using (LogManager.GetTracer(Log))
      {
        // If the pointer left the picture box during the drag, MouseLeave has cleared isSelecting
        // and the release is ignored, so no selection is made.
        if (isSelecting)
        {
          isSelecting = false;
          hasSelection = true;

          btnOk.Enabled = true;

          //The end coordinate of the desired frame
          selectionEnd = ToRelative(e.Location);
          mousePosition = e.Location;
        }
      }
    }

    private void PictureBox_Paint(object sender,
                                  PaintEventArgs e)
    {
      using (LogManager.GetTracer(Log))
      {
        if (currentFrame != null
            && currentFrame.Valid
            && !currentFrame.IsFull)
          DrawFrame(ToAbsolute(currentFrame.TopLeft), ToAbsolute(currentFrame.BottomRight), e.Graphics, Color.Black);

        // While dragging, the live end is the raw pixel mouse position, so it is not converted;
        // after the drag both ends come from relative points.
        if (isSelecting)
          DrawFrame(ToAbsolute(selectionStart), mousePosition, e.Graphics, Color.Red);
        else if (hasSelection)
          DrawFrame(ToAbsolute(selectionStart), ToAbsolute(selectionEnd), e.Graphics, Color.Red);
      }
    }

    private void PictureBox_MouseMove(object sender,
                                      System.Windows.Forms.MouseEventArgs e)
    {
      using (LogManager.GetTracer(Log))
      {
        mousePosition = e.Location;
        // Only repaints during a drag, which redraws the rectangle as the mouse moves.
        if (isSelecting)
          pictureBox.Refresh();
      }
    }

    private void PictureBox_MouseLeave(object sender,
                                       EventArgs e)
    {
      using (LogManager.GetTracer(Log))
      {
        isSelecting = false;
      }
    }

    private static void DrawFrame(Point p1,
                                  Point p2,
                                  Graphics graphics,
                                  Color color)
    {
      using (LogManager.GetTracer(Log))
      {
        // Taking minimum and absolute difference lets a drag go in any direction. For example, p1
        // (50,80) and p2 (10,20) give x 10, y 20, width 40, height 60.
        int x = Math.Min(p1.X, p2.X);
        int width = Math.Abs(p1.X - p2.X);
        int y = Math.Min(p1.Y, p2.Y);
        int height = Math.Abs(p1.Y - p2.Y);

        Rectangle rectangle = new Rectangle(x,
                                            y,
                                            width,
                                            height);
        using (Pen pen = new Pen(color,
                                 2f))
        {
          // Dash lengths are multiples of the 2-pixel pen width, giving 4-pixel dashes with
          // 8-pixel gaps.
          pen.DashPattern = new[] { 2f, 4f };
          graphics.DrawRectangle(pen,
                                 rectangle);
        }
      }
    }

    private Point ToAbsolute(IRelativePoint relative)
    {
      using (LogManager.GetTracer(Log))
      {
        // The image's height-to-width ratio, e.g. 0.5 for a 1000x500 image, is computed the same
        // way here and in ToRelative.
        double ratio = (double)pictureBox.Image.PhysicalDimension.Height
                        / (double)pictureBox.Image.PhysicalDimension.Width;
        return relative.ToAbsolute(pictureBox.Size,
                                   ratio);
      }
    }

    private RelativePoint ToRelative(Point point)
    {
      using (LogManager.GetTracer(Log))
      {
        double ratio = (double)pictureBox.Image.PhysicalDimension.Height
                        / (double)pictureBox.Image.PhysicalDimension.Width;
        return new RelativePoint(point,
                                 pictureBox.Size,
                                 ratio);
      }
    }

    private void Accept()
    {
      using (LogManager.GetTracer(Log))
      {
        // Setting the result before closing makes ShowDialog return OK.
        DialogResult = DialogResult.OK;
        Close();
      }
    }

    private void CancelDialog()
    {
      using (LogManager.GetTracer(Log))
      {
        DialogResult = DialogResult.Cancel;
        Close();
      }
    }

    private void BtnOk_Click(object sender,
                             EventArgs e)
    {
      using (LogManager.GetTracer(Log))
      {
        Accept();
      }
    }

    private void BtnCancel_Click(object sender,
                                 EventArgs e)
    {
      using (LogManager.GetTracer(Log))
      {
        CancelDialog();
      }
    }

    protected override void Dispose(bool disposing)
    {
      // Components are released only on an explicit dispose, not from a finalizer.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private readonly ToolTip toolTip = new ToolTip();
    private static readonly ILog Log = LogManager.GetLogger(typeof(DlgCutToSize));
    private bool isSelecting;
    private bool hasSelection;
    private IRelativePoint selectionEnd;
    private IRelativePoint selectionStart;
    /// <summary>
    /// Starts as the full frame, which Paint skips through IsFull, so no black frame appears until
    /// a different frame is set.
    /// </summary>
    private IRelativeFrame currentFrame = RelativeFrame.Full;
    /// <summary>
    /// Held in picture box pixels, unlike the relative selection points.
    /// </summary>
    private Point mousePosition;
    private System.ComponentModel.IContainer components;
    private readonly IResourceManager labelResourceManager;
  }
}
