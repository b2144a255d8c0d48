/*
 * Shows the image named by a PictureChangeState in a resizable window and pages through the
 * state's neighbouring images. The state holds the position: Navigate moves it, LoadImage replaces
 * the bitmap and fits the form to it, and RefreshSkipButtons shows only the buttons that still
 * lead somewhere. Resize and mouse wheel events of the form are handed on to the ZoomPictureBox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.Properties;
using com.mivenia.framework.gui.controls;

namespace com.mivenia.family.dialog.anwendungsdialog.common
{
	public class DlgDisplayItemImage : Form
	{
		private readonly Size frameDelta;
		private readonly PictureChangeState state;
		private Bitmap bitmap;
		private ZoomPictureBox zoomPictureBox;
		private FramelessImageButton btnGo;
		private FramelessImageButton btnBack;

		public DlgDisplayItemImage()
		{
			InitializeComponent();

			Resize += DlgDisplayItemImage_Resize;
			// With KeyPreview the form sees Escape even while a button has focus.
			KeyPreview = true;
			KeyDown += DlgDisplayItemImage_KeyDown;
			MouseWheel += DlgDisplayItemImage_MouseWheel;
		}

		/// <summary>
		/// Chains to the parameterless constructor, so the controls exist and still have their
		/// designer sizes when frameDelta is measured, before the first LoadImage resizes the form.
		/// </summary>
		public DlgDisplayItemImage(PictureChangeState state, string title) : this()
		{
			this.state = state;
			// The distance between form and picture box, kept so the form can be sized as image
			// size plus frame.
			this.frameDelta = Size - zoomPictureBox.Size;
			this.Text = title;
			this.LoadImage(state.PictureOrigin().FileName);
			this.RefreshSkipButtons();
		}

		protected override void Dispose(bool disposing)
		{
			// The form owns the bitmap and disposes it, since the picture box only shows it.
			if (bitmap != null)
			{
				bitmap.Dispose();
			}
			base.Dispose(disposing);
		}

		private void DlgDisplayItemImage_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		private void btnGo_Click(object pSender, EventArgs pE)
		{
			this.Navigate(false);
		}

		private void btnBack_Click(object pSender, EventArgs pE)
		{
			this.Navigate(true);
		}

		/// <summary>
		/// prev true steps back, false forward; at either end it returns before moving the state or
		/// reloading anything.
		/// </summary>
		private void Navigate(bool prev)
		{
			if (prev)
			{
				if (!state.HasPreviousImage)
				{
					return;
				}
			}
			else
			{
				if (!state.HasNextImage)
				{
					return;
				}
			}
			state.Navigate(prev);
			this.LoadImage(state.PictureOrigin().FileName);
			this.RefreshSkipButtons();
		}

		private void LoadImage(string fileName)
		{
			// The previous bitmap is disposed before loading; new Bitmap keeps its file locked
			// while it lives.
			if (bitmap != null)
			{
				bitmap.Dispose();
			}
            bitmap = new Bitmap(fileName);
			this.zoomPictureBox.Image = bitmap;

			if (!zoomPictureBox.Image.Size.IsEmpty)
			{
				// Resizing is paused while the form size changes, so the Resize handler does not
				// rescale the picture halfway.
				using (zoomPictureBox.SuspendResize(() => this.ClientSize))
				{
					// The size is still limited by MaximumSize, so large images are shown scaled
					// down.
					Size = zoomPictureBox.Image.Size + frameDelta;
				}
				// Recentres because setting Size keeps the location and only moves the right and
				// bottom edges.
				CenterToParent();
			}
		}

		private void RefreshSkipButtons()
		{
			// Buttons are hidden at either end so paging never runs past the first or last image.
			this.btnGo.Visible = state.HasNextImage;
			this.btnBack.Visible = state.HasPreviousImage;
		}

		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDisplayItemImage));
			this.zoomPictureBox = new com.mivenia.framework.gui.controls.ZoomPictureBox();
			this.btnGo = new com.mivenia.framework.gui.controls.FramelessImageButton();
			this.btnBack = new com.mivenia.framework.gui.controls.FramelessImageButton();
			((System.ComponentModel.ISupportInitialize)(this.zoomPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// zoomPictureBox
			// 
			this.zoomPictureBox.Location = new System.Drawing.Point(-2, -6);
			this.zoomPictureBox.Name = "zoomPictureBox";
			this.zoomPictureBox.Size = new System.Drawing.Size(294, 269);
			this.zoomPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.zoomPictureBox.TabIndex = 1;
			this.zoomPictureBox.TabStop = false;
			// 
			// btnGo
			// 
			this.btnGo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnGo.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnGo.FlatAppearance.BorderSize = 0;
			this.btnGo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnGo.Image = global::com.mivenia.family.Properties.Resources.MoveNode_32;
			this.btnGo.Location = new System.Drawing.Point(258, 229);
			this.btnGo.Name = "btnGo";
			this.btnGo.Size = new System.Drawing.Size(32, 32);
			this.btnGo.TabIndex = 123;
			this.btnGo.UseVisualStyleBackColor = true;
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// btnBack
			// 
			this.btnBack.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnBack.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.btnBack.FlatAppearance.BorderSize = 0;
			this.btnBack.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBack.Image = global::com.mivenia.family.Properties.Resources.MoveNodeBack_32;
			this.btnBack.Location = new System.Drawing.Point(0, 229);
			this.btnBack.Name = "btnBack";
			this.btnBack.Size = new System.Drawing.Size(32, 32);
			this.btnBack.TabIndex = 124;
			this.btnBack.UseVisualStyleBackColor = true;
			this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
			// 
			// DlgDisplayItemImage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(294, 266);
			this.Controls.Add(this.btnBack);
			this.Controls.Add(this.btnGo);
			this.Controls.Add(this.zoomPictureBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Icon = System.Drawing.SystemIcons.Application;
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(1200, 800);
			this.MinimizeBox = false;
			this.Name = "DlgDisplayItemImage";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.zoomPictureBox)).EndInit();
			this.ResumeLayout(false);
		}

		private void DlgDisplayItemImage_Resize(object sender, EventArgs args)
		{
			// Forwards the new client size so the picture box can follow the form.
			zoomPictureBox.Resizing(ClientSize);
        }

		private void DlgDisplayItemImage_MouseWheel(object sender, MouseEventArgs e)
		{
			zoomPictureBox.Mousewheeling(e);
		}
	}
}
