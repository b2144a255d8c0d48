/*
 * Shows a borderless splash form whose visible copy runs on its own STA thread with its own
 * message loop, so the calling thread stays free while startup work continues. The instance the
 * caller holds acts as a controller. ShowSplash creates a second DlgSplash on the new thread,
 * waits until it is shown, and keeps it in window. UpdateVersion, ShowMessage and CloseSplash then
 * pass changes to that copy through BeginInvoke or Invoke, but only once _initialized is set. A
 * left-button drag on any surface moves the window, and the close button ends the process.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using com.mivenia.core;
using com.mivenia.family.Properties;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
    public class DlgSplash : Form
    {
        /// <summary>
        /// Written on the splash thread and read on the caller's thread, hence volatile. It is set
        /// only after window is assigned, so a reader that sees true can use window.
        /// </summary>
        private volatile bool _initialized;
        /// <summary>
        /// The form running on the splash thread. On the controller it stays null until that form's
        /// Shown event fires.
        /// </summary>
        private DlgSplash window;
        private Label label1;
        private Label label2;
        private PictureBox pictureBox1;
        private Label lbVersion;
        private Button btnClose;

        private static ILog Logger => LogManager.GetLogger(typeof(DlgSplash));
        
        public DlgSplash()
        {
            InitializeComponent();

            MouseDown += MouseDownEvent;
            pictureBox1.MouseDown += MouseDownEvent;
            label1.MouseDown += MouseDownEvent;
            label2.MouseDown += MouseDownEvent;
            lbVersion.MouseDown += MouseDownEvent;
            
            btnClose.Image = CreateCloseIcon();
            
            Disposed += DlgSplash_Disposed;
            // Ends the whole process, not just the splash.
            btnClose.Click += (_, __) => Environment.Exit(0);
            // Cleared so that ShowSplash copies an empty version unless UpdateVersion ran first.
            lbVersion.Text = "";
        }

        /// <summary>
        /// Releases mouse capture and sends WM_NCLBUTTONDOWN with HTCAPTION. Windows then treats
        /// the press as a title-bar drag, so the borderless form can be moved.
        /// </summary>
        private void MouseDownEvent(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            ReleaseCapture();
            SendMessage(Handle, 0xA1, new IntPtr(2), IntPtr.Zero);
        }

        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// With FillMode.Alternate the two ellipses form a ring, and the X polygon inside the inner
        /// circle is filled again. The 24-unit drawing is scaled by 1.75 to fit 44 px, so the outer
        /// ellipse spans about 4.4 to 39.4 px.
        /// </summary>
        private static Bitmap CreateCloseIcon()
        {
            var bitmap = new Bitmap(44,44);
            using (var g = Graphics.FromImage(bitmap))
            using (var path = new GraphicsPath(FillMode.Alternate))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                path.AddEllipse(2, 2, 20, 20);
                path.AddEllipse(4, 4, 16, 16);
                path.AddPolygon(new[]
                {
                    new PointF(15.59f,7),
                    new PointF(12f,10.59f),
                    new PointF(8.41f,7),
                    new PointF(7,8.41f),
                    new PointF(10.59f,12),
                    new PointF(7,15.59f),
                    new PointF(8.41f,17),
                    new PointF(12,13.41f),
                    new PointF(15.59f,17),
                    new PointF(17,15.59f),
                    new PointF(13.41f,12),
                    new PointF(17,8.41f)
                });
                g.ScaleTransform(1.75f,1.75f);
                g.TranslateTransform(0.5f, 0.5f);
                // The translucent outline is drawn first and the white fill over it, so only the
                // outer half of the stroke shows as an edge.
                using (var pen = new Pen(Color.FromArgb(110,Color.Black),1.2f))
                {
                    g.DrawPath(pen,path);
                }
                g.FillPath(Brushes.White, path);
            }
            return bitmap;
        }

        /// <summary>
        /// Blocks until the splash copy is shown or fails before showing. An exception from that
        /// point is rethrown wrapped.
        /// </summary>
        public void ShowSplash()
        {
            string version = lbVersion.Text;
            Exception startupError = null;

            using (var ready = new ManualResetEvent(false))
            {
                var thread = new Thread(() =>
                {
                    var startupSignaled = false;
                    try
                    {
                        using (var splash = new DlgSplash())
                        {
                            splash.lbVersion.Text = version;
                            splash.Shown += (s, e) =>
                            {
                                var w = splash;
                                w.Refresh();

                                window = w;
                                _initialized = true;
                                startupSignaled = true;
                                ready.Set();
                            };

                            // Runs until the form closes, after which the using block disposes it.
                            Application.Run(splash);
                        }
                    }
                    catch (Exception ex)
                    {
                        startupError = ex;
                        // Signals only if Shown has not already done so, so WaitOne cannot hang
                        // after an early failure.
                        if (!startupSignaled) ready.Set();
                    }
                })
                { IsBackground = true, Name = "XsSplash" };

                // WinForms needs an STA thread. IsBackground keeps this thread from holding the
                // process open.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                ready.WaitOne();
            }

            if (startupError != null)
                throw new InvalidOperationException("Error starting the splash screen.", startupError);
        }

        /// <summary>
        /// Produces, for example, "Mivenia v" followed by the detail version. The local label is
        /// updated for a later ShowSplash, and a running splash is updated asynchronously.
        /// </summary>
        public void UpdateVersion()
        {
            var pv = new ProgramVersion();
            string host = ((Core.IsMiveniaIntegrated)?"Mivenia ":"Aphantasie ");
            string version = $"{host}v{pv.DetailVersion}";

            lbVersion.Text = version;
            if (_initialized)
                window.BeginInvoke((MethodInvoker)(() => window.lbVersion.Text = version));
        }

        /// <summary>
        /// Invoke waits until Close has run on the splash thread, which ends its Application.Run.
        /// Clearing the flag then turns later calls into no-ops.
        /// </summary>
        public void CloseSplash()
        {
            if (!_initialized) return;
            window.Invoke((MethodInvoker)CloseWindow);
            _initialized = false;
        }

        private void CloseWindow()
        {
            window.Close();
        }

        public void ShowMessage(string msg)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!_initialized) return;
                window.BeginInvoke((MethodInvoker)(() =>
                {
                    window.label1.Text = msg;
                    // Refresh repaints at once, so the text appears even while the loop is busy.
                    window.Refresh();
                }));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != components)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Labels are added before the picture box, so they sit above it in z-order. The picture
        /// box fills the 620×440 client area and hosts the close button at the top right.
        /// </summary>
        private void InitializeComponent()
        {
            label1 = new Label();
            label2 = new Label();
            pictureBox1 = new PictureBox();
            btnClose = new Button();
            lbVersion = new Label();
            ((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
            pictureBox1.SuspendLayout();
            SuspendLayout();
            label1.AutoSize = true;
            label1.BackColor = Color.SeaShell;
            label1.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label1.Location = new Point(186, 293);
            label1.Name = "label1";
            label1.Size = new Size(14, 12);
            label1.TabIndex = 7;
            label1.Text = "  ";
            label2.AutoSize = true;
            label2.BackColor = Color.SeaShell;
            label2.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            label2.Location = new Point(138, 293);
            label2.Name = "label2";
            label2.Size = new Size(42, 12);
            label2.TabIndex = 6;
            label2.Text = Resources.SplashLoading;
            pictureBox1.Controls.Add(btnClose);
            pictureBox1.Image = Resources.family;
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(620, 440);
            pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            pictureBox1.TabIndex = 8;
            pictureBox1.TabStop = false;
            btnClose.AccessibleDescription = Resources.CloseApp;
            btnClose.AccessibleName = Resources.CloseApp;
            btnClose.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnClose.BackColor = Color.Transparent;
            btnClose.Cursor = Cursors.Hand;
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnClose.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnClose.FlatStyle = FlatStyle.Flat;
            btnClose.Font = new Font("Consolas", 18F);
            btnClose.ForeColor = Color.Black;
            btnClose.Location = new Point(566, 6);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(48, 48);
            btnClose.TabIndex = 0;
            btnClose.UseVisualStyleBackColor = false;
            lbVersion.BackColor = Color.Transparent;
            lbVersion.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lbVersion.Location = new Point(438, 383);
            lbVersion.Name = "lbVersion";
            lbVersion.Size = new Size(170, 17);
            lbVersion.TabIndex = 9;
            lbVersion.TextAlign = ContentAlignment.TopCenter;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.ControlLight;
            CausesValidation = false;
            ClientSize = new Size(620, 440);
            ControlBox = false;
            Controls.Add(lbVersion);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(pictureBox1);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgAbout";
            Opacity = 0.95D;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "DlgAbout";
            TopMost = false;
            ((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
            pictureBox1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Frees the bitmap that the constructor created for the close button.
        /// </summary>
        private void DlgSplash_Disposed(object sender, EventArgs e)
        {
            btnClose.Image.Dispose();
        }
    }
}
