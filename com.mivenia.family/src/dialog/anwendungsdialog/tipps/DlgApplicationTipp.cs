/*
 * Shows a browsable series of JPEG tip images from the tip folder, either as a modeless browser
 * that resumes at the stored tip or as a modal window for one requested tip. The static ShowTipps
 * overloads load the shared static state (file list, count, current index, auto-show flag) from
 * settings and the folder, then create the form; its Load handler moves to the requested tip,
 * shows the image and sets button visibility. Next, Previous, the arrow and page keys and the
 * number jump box all change the shared index and redraw through SetButtonVisibility and
 * ShowActTipp_. Closing the form by any of its paths runs ShowNextTipp_, which saves index,
 * auto-show flag, zoom and window bounds to settings and re-enables the tips command.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.family.application;
using com.mivenia.family.Properties;
using com.mivenia.framework.gui.controls;
using com.mivenia.family.files;
using System.IO;
using System.Globalization;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.Family.Enumerations;
using com.mivenia.framework.states;

namespace com.mivenia.family.dialog.anwendungsdialog.tipps
{
	/// <summary>
	/// Anzeige der Anwendungstipps für dallaNor
	/// </summary>
	public class DlgApplicationTipp : SimpleDialog
	{
		/// <summary>
		/// Registry key under HKCU from which Load reads the user name and e-mail address that
		/// btnFeedback_Click passes to SupportMail.Send.
		/// </summary>
		private const string ProgSetting = @"Software\VB and VBA Program Settings\PictureDB\picdb";
		private const string nameName = "BenutzerName";
		private const string emailName = "EmailAddress";
		/// <summary>
		/// Command whose Status is set to Unavailable while a tip form is open and back to Enabled
		/// when it closes, so the menu entry cannot open a second browser.
		/// </summary>
		private const string cmdNameMenue_getmore_help_tip = GlobalCommandNames.Tipps;

		private static readonly ILog log = LogManager.GetLogger(typeof(DlgApplicationTipp));

		readonly ToolTip toolTip = new System.Windows.Forms.ToolTip();

		private string userName;
		private string emailAddress;
		/// <summary>
		/// The static fields hold state shared by all instances; ShowTipps refills them through
		/// InitValues before each form is created, and the form reads and changes them directly.
		/// </summary>
		private static string[] tippFiles;
		private static int tippIndex;
		private static int tippCount;
		private static string tippFolder;
		private static bool autoShowTipps;
		/// <summary>
		/// Set just before Close() in ShowNextTipp_, so the Closing handler does not run the save
		/// path a second time.
		/// </summary>
		private bool isClosing;
		/// <summary>
		/// True after the jump box moved forward; the next Next or Previous step then returns to
		/// savedTippIndex instead of stepping (see ProcessFollowingGo).
		/// </summary>
		private bool jumpedForward;
		/// <summary>
		/// Used for two things: in single-tip mode it keeps the browser's index so closing does not
		/// store the requested tip, and after a forward jump it keeps the index to return to.
		/// </summary>
		private int savedTippIndex;
		/// <summary>
		/// One-based number of a single tip to show; 0 selects the normal browsing mode, and most
		/// handlers branch on this value.
		/// </summary>
		private readonly int requestedTipp = 0;

		#region Startup

		private DlgApplicationTipp() : this(0) { }

		private DlgApplicationTipp(int specificTipp)
		{
			using (LogManager.GetTracer(log))
			{
				//
				// Required for Windows Form Designer support
				//
				InitializeComponent();
				// Stored before Load runs, because the Load handler and InitTooltips branch on
				// requestedTipp.
				this.requestedTipp = specificTipp;
				this.Load += new EventHandler(DlgApplicationTipp_Load);

				//Show position from setting
				if (!SetPosition())
				{
					// With no usable stored position, the form is centred over the main window:
					// for a main window at X 100 with width 1200 and a form width of 980, Left =
					// 100 + (1200 - 980) / 2 = 210.
					Form MainForm = (Form)((DallaNorApplication)com.mivenia.framework.common.Application.Instanz).MainDialog;
					Point ptMain = MainForm.Location;
					Size szMain = MainForm.Size;
					this.Left = ptMain.X + (szMain.Width - this.Width) / 2;
					this.Top = ptMain.Y + (szMain.Height - this.Height) / 2;
				}

				// Enable the ToolTip to function even when it is not active.
				toolTip.ShowAlways = true;

				// Set up the delays for the ToolTip.
				toolTip.AutoPopDelay = 10000;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Opens the browser at the stored tip and shows an info box when no tips exist.
		/// </summary>
		public static void ShowTipps()
		{
			using (LogManager.GetTracer(log))
			{
				ShowTipps(false, 0);
			}
		}

		/// <summary>
		/// Opens only the given one-based tip, modally.
		/// </summary>
		public static void ShowTipps(int specificTipp)
		{
			using (LogManager.GetTracer(log))
			{
				ShowTipps(false, specificTipp);
			}
		}

		/// <summary>
		/// With latestPosition true, the call respects the auto-show setting, stays silent when
		/// there are no tips and shows nothing once the stored index lies past the last tip.
		/// </summary>
		public static void ShowTipps(bool latestPosition)
		{
			using (LogManager.GetTracer(log))
			{
				ShowTipps(latestPosition, 0);
			}
		}

		public static void ShowTipps(bool latestPosition, int specificTipp)
		{
			using (LogManager.GetTracer(log))
			{
				//Lookup and save count of current tipps
				tippIndex = 0;
				// InitValues overwrites tippIndex with the stored value, so the reset above only
				// matters if that read does not happen.
				InitValues();
				if (tippCount == 0)
				{
					DialogManagerBase.Instanz.CommandManager.GetCommandOfCurrentDialog(cmdNameMenue_getmore_help_tip).Status = CommandStatus.Unavailable;
					if (!latestPosition)
					{
						log.Warn("Es sind keine Tipps vorhanden");
						DialogBase.MessageService.ShowInfoBox("Tipp", "Es sind keine Tipps vorhanden");
					}
					return;
				}

				// Auto-show switched off by LinkDontLike: a startup call without a specific tip
				// ends here.
				if (!autoShowTipps && latestPosition && specificTipp == 0)
				{
					//tipps nicht bei jedem Start des Programms anzeigen
					return;
				}

				// A startup call opens the form only while the stored index is before the end;
				// btnClose leaves the index equal to tippCount, which stops further startup
				// display.
				if (!latestPosition || tippIndex < tippCount || specificTipp > 0)
				{
					// An explicit call made after the last tip was closed with btnClose (index ==
					// count, e.g. 12 of 12) starts again at the first tip.
					if (!latestPosition && tippIndex == tippCount && specificTipp == 0)
					{
						//Start tips from beginning again
						tippIndex = 0;
					}
					DialogManagerBase.Instanz.CommandManager.GetCommandOfCurrentDialog(cmdNameMenue_getmore_help_tip).Status = CommandStatus.Unavailable;
					if (specificTipp > 0)
					{
						// A specific tip is shown modally and disposed when the modal loop ends;
						// the browsing mode is modeless and returns at once.
						using (var Dlg = new DlgApplicationTipp(specificTipp))
						{
							Dlg.ShowDialog();
						}
					}
					else
					{
						var Dlg = new DlgApplicationTipp(specificTipp);
						Dlg.Show();
					}
				}
			}
		}

		/// <summary>
		/// Shared close path: restores the browser index in single-tip mode, saves settings and
		/// bounds, re-enables the command, then closes.
		/// </summary>
		private void ShowNextTipp_()
		{
			using (LogManager.GetTracer(log))
			{
				if (requestedTipp > 0)
				{
					// The requested tip must not become the stored browsing position.
					tippIndex = savedTippIndex;
				}
				SaveValues();
				SetPositionSettings();
				DialogManagerBase.Instanz.CommandManager.GetCommandOfCurrentDialog(cmdNameMenue_getmore_help_tip).Status = CommandStatus.Enabled;
				isClosing = true;
				Close();
			}
		}

		private void ShowNextTipp()
		{
			using (LogManager.GetTracer(log))
			{
				// Closing by Escape, the window's close box or linkShowAgain switches tips at
				// startup back on.
				autoShowTipps = true;
				ShowNextTipp_();
			}
		}
		#endregion Methods

		#region Event-Methoden
		private void DlgApplicationTipp_Resize(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// Centres the three navigation buttons vertically: for a client height of 609 and
				// a 64-pixel button, top = 304 - 32 = 272.
				int top = this.ClientSize.Height / 2 - btnNext.Height / 2;

				btnNext.Top = top;
				btnPrevious.Top = top;
				btnClose.Top = top;
			}
		}

		private void DlgApplicationTipp_Load(object sender, System.EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				userName = RegistryAccessor.HKCUReadString(ProgSetting, nameName);
				emailAddress = RegistryAccessor.HKCUReadString(ProgSetting, emailName);

				// KeyPreview makes the form's KeyUp see arrow, page, Escape and F1 keys even while
				// a child control has focus.
				this.KeyPreview = true;
				this.KeyUp += new KeyEventHandler(DlgApplicationTipp_KeyUp);
				this.Resize += new EventHandler(DlgApplicationTipp_Resize);
				this.Closing += new System.ComponentModel.CancelEventHandler(DlgApplicationTipp_Closing);
				this.Closed += new EventHandler(DlgApplicationTipp_Closed);

				xImagePanel.KeepZoomOnLoadImage = true;
				xImagePanel.ZoomFactor = Settings.Default.TippZoomFactor;
				InitTooltips();

				// requestedTipp is one-based and the index zero-based, so tip 5 becomes index 4;
				// the browser's index is kept in savedTippIndex first.
				if (requestedTipp > 0)
				{
					savedTippIndex = tippIndex;
					tippIndex = requestedTipp - 1;
				}
				else
				{
					// The jump box handlers are attached only in browsing mode; in single-tip mode
					// linkTipp is disabled as well.
					textBoxGo.KeyPress += new KeyPressEventHandler(textBoxGo_KeyPress);
					textBoxGo.KeyUp += new KeyEventHandler(textBoxGo_KeyUp);
				}

				ShowActTipp_();
				SetButtonVisibility();
			}
		}

		private void DlgApplicationTipp_Closed(object sender, EventArgs e)
		{
			// Disposes the image panel as soon as the form is closed.
			xImagePanel.Dispose();
		}

		/// <summary>
		/// Setzt Position
		/// </summary>
		private bool SetPosition()
		{
			using (LogManager.GetTracer(log))
			{
				// The setting has the form "x,y,width,height", as written by SetPositionSettings;
				// int.Parse throws on a part that is not a number.
				string position = Settings.Default.TippLocation;
				if (!string.IsNullOrEmpty(position))
				{
					Point location = new Point(0, 0);
					Size size = Size;
					string[] values = position.Split(',');
					// With fewer than two parts the location stays (0,0) and the current size is
					// kept, and the method still returns true.
					if (values.Length >= 2)
						location = new Point(int.Parse(values[0]), int.Parse(values[1]));

					if (values.Length >= 4)
						size = new Size(int.Parse(values[2]), int.Parse(values[3]));

					// Rejects stored bounds outside the form's limits: "100,50,600,400" fails
					// because 600 is below the minimum width of 640, so the constructor centres
					// the form instead.
					if (size.Width < this.MinimumSize.Width ||
						size.Height < this.MinimumSize.Height ||
						(this.MaximumSize.Width > 0 && size.Width > this.MaximumSize.Width) ||
						(this.MaximumSize.Height > 0 && size.Height > this.MaximumSize.Height) ||
						location.X < 0 ||
						location.Y < 0)
						return false;

					Size = size;
					Location = location;
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Setzt Position in Settings
		/// </summary>
		private void SetPositionSettings()
		{
			using (LogManager.GetTracer(log))
			{
				Point loc = Location;
				Size size = Size;
				// When the form is minimized (linkMinimized) or otherwise not Normal,
				// RestoreBounds gives the normal bounds, so the stored size passes the
				// minimum-size check on the next start.
				if (WindowState != FormWindowState.Normal)
				{
					loc = RestoreBounds.Location;
					size = RestoreBounds.Size;
				}
				int[] values = { loc.X, loc.Y, size.Width, size.Height };
				// Invariant culture keeps the numbers free of culture-specific group separators,
				// so SetPosition can split and parse them again.
				string positionString = string.Join(",", values.Select(x => x.ToString(CultureInfo.InvariantCulture)).ToArray());
				Settings.Default.TippLocation = positionString;
				Settings.Default.Save();
			}
		}

		private void DlgApplicationTipp_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// A close started by the user or the system runs the save path first; closes
				// started by ShowNextTipp_ already did it.
				if (!isClosing)
				{
					ShowNextTipp();
				}
			}
		}

		private void InitTooltips()
		{
			using (LogManager.GetTracer(log))
			{
				Text = DialogBase.ResourceManager.GetLabel("Anwendungstipp");

				// In single-tip mode the counter link does not open the jump box, and
				// linkShowAgain is relabelled to open online help (see linkShowAgain_LinkClicked).
				if (requestedTipp > 0)
				{
					linkTipp.Enabled = false;
					linkShowAgain.Text = DialogBase.ResourceManager.GetLabel("OnlineHelp");
				}
				else
				{
					toolTip.SetToolTip(linkTipp, DialogBase.ResourceManager.GetLabel("AllOpenCloseDialog"));
					linkShowAgain.Text = DialogBase.ResourceManager.GetLabel("ShowTippAtStart");
					toolTip.SetToolTip(linkShowAgain, DialogBase.ResourceManager.GetLabel("ALLShowTipsAtStartMouseOver"));
					linkMinimized.Text = DialogBase.ResourceManager.GetLabel("GoTo");
					toolTip.SetToolTip(linkMinimized, DialogBase.ResourceManager.GetLabel("AnwendungstippGotoMouseOver"));
					LinkDontLike.Text = DialogBase.ResourceManager.GetLabel("DontLikeTipp");
					toolTip.SetToolTip(LinkDontLike, DialogBase.ResourceManager.GetLabel("ALLDontLikeTippMouseOver"));
				}

				// The minimize and "don't show again" links are visible only in browsing mode.
				ControlState.Visibility.Vote("TipScreen", linkMinimized, requestedTipp == 0);
				ControlState.Visibility.Vote("TipScreen", LinkDontLike, requestedTipp == 0);

				toolTip.SetToolTip(btnHelp, DialogBase.ResourceManager.GetLabel("AnwendungstippClockwiseMouseOver"));
				toolTip.SetToolTip(btnFeedback, DialogBase.ResourceManager.GetLabel("AnwendungstippCounterClockwiseMouseOver"));
				toolTip.SetToolTip(btnZoomIn, DialogBase.ResourceManager.GetLabel("AnwendungstippZoomInMouseOver"));
				toolTip.SetToolTip(btnZoomOut, DialogBase.ResourceManager.GetLabel("AnwendungstippZoomOutMouseOver"));
				toolTip.SetToolTip(btnZoomAll, DialogBase.ResourceManager.GetLabel("AnwendungstippZoomAllMouseOver"));
				toolTip.SetToolTip(btnNext, DialogBase.ResourceManager.GetLabel("OKNext"));
				toolTip.SetToolTip(btnPrevious, DialogBase.ResourceManager.GetLabel("OKPrevious"));
				toolTip.SetToolTip(btnClose, DialogBase.ResourceManager.GetLabel("ALLCloseDialog"));
			}
		}

		private void ShowActTipp_()
		{
			using (LogManager.GetTracer(log))
			{
				// The bounds check skips loading when the index is out of range, for example equal
				// to tippCount; the last image and counter then stay as they were.
				if (tippIndex >= 0 && tippIndex < tippCount)
				{
					xImagePanel.LoadImage(tippFiles[tippIndex]);
					// Shows the one-based position: index 4 of 12 tips gives "5/12".
					linkTipp.Text = (tippIndex + 1).ToString(CultureInfo.InvariantCulture) + "/" + tippCount.ToString(CultureInfo.InvariantCulture);
				}
			}
		}

		/// <summary>
		/// Ermittelt tipp Anzahl
		/// </summary>
		private static void InitValues()
		{
			using (LogManager.GetTracer(log))
			{
				tippIndex = Settings.Default.TippIndex;
				autoShowTipps = Settings.Default.AutoShowTipps;
				tippCount = 0;
				tippFolder = FileNames.TippFolder;
				if (Directory.Exists(tippFolder))
				{
					// All *.jpg files in the folder and its subfolders make up the tips; their
					// order in this array is the display order.
					tippFiles = Directory.GetFiles(tippFolder, "*.jpg", SearchOption.AllDirectories);
					tippCount = tippFiles.Length;
				}
			}
		}

		/// <summary>
		/// sichert attributes
		/// </summary>
		private void SaveValues()
		{
			using (LogManager.GetTracer(log))
			{
				Settings.Default.TippIndex = tippIndex;
				Settings.Default.AutoShowTipps = autoShowTipps;
				Settings.Default.TippZoomFactor = xImagePanel.ZoomFactor;
				Settings.Default.Save();
			}
		}

		/// <summary>
		/// Setzt nach einem Sprung nach vorn auf den vorherigen Tipp zurück
		/// </summary>
		/// <returns>true wenn Änderung ignoriert wurde</returns>
		private bool ProcessFollowingGo()
		{
			using (LogManager.GetTracer(log))
			{
				// After a forward jump from index 2 to index 7, the next Next or Previous press
				// returns to index 2 instead of moving to 8 or 6.
				if (jumpedForward)
				{
					jumpedForward = false;
					tippIndex = savedTippIndex;
					return true;
				}
				return false;
			}
		}

		/// <summary>
		/// Wechselt zum nächsten Tipp
		/// </summary>
		private void ProceedToNext()
		{
			using (LogManager.GetTracer(log))
			{
				// Keyboard navigation uses the same bounds as the buttons, since a hidden button
				// means the step is not allowed.
				if (btnNext.Visible == false)
				{
					return;
				}
				//Vorwärts
				if (!ProcessFollowingGo())
				{
					tippIndex++;
				}
				SetButtonVisibility();
				ShowActTipp_();
			}
		}

		/// <summary>
		/// Wechselt zum vorhergehenden Tipp
		/// </summary>
		private void ProceedToPrevious()
		{
			using (LogManager.GetTracer(log))
			{
				if (btnPrevious.Visible == false)
				{
					return;
				}
				//Zurück
				if (!ProcessFollowingGo())
				{
					tippIndex--;
				}
				SetButtonVisibility();
				ShowActTipp_();
			}
		}

		private void btnNext_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				ProceedToNext();
			}
		}

		private void btnPrevious_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				ProceedToPrevious();
			}
		}

		private void SetButtonVisibility()
		{
			using (LogManager.GetTracer(log))
			{
				// btnNext and btnClose share one location, so on the last tip btnClose takes the
				// place of btnNext; in single-tip mode neither shows there.
				ControlState.Visibility.Vote("TipScreen", btnNext, (tippIndex < tippCount - 1));
				ControlState.Visibility.Vote("TipScreen", btnPrevious, (tippIndex > 0));
				ControlState.Visibility.Vote("TipScreen", btnClose, (tippIndex == tippCount - 1 && requestedTipp == 0));
				ControlState.Visibility.Vote("TipScreen", textBoxGo, false);
			}
		}

		private void DlgApplicationTipp_KeyUp(object sender, KeyEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (e.KeyCode == Keys.Escape)
				{
					// The LostFocus handler is removed before hiding the jump box, so hiding it
					// does not apply the typed number.
					if (textBoxGo.Visible)
					{
						this.textBoxGo.LostFocus -= new System.EventHandler(textBoxGo_LostFocus);
						xImagePanel.AutoFocus = true;
						ControlState.Visibility.Vote("TipScreen", textBoxGo, false);
					}
					else
					{
						this.ShowNextTipp();
					}
				}
				else if (e.KeyCode == Keys.Right || e.KeyCode == Keys.Next)
				{
					ProceedToNext();
				}
				else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Prior)
				{
					ProceedToPrevious();
				}
				// F1 is checked separately from the chain above and opens help regardless of the
				// other keys.
				if (e.KeyCode == Keys.F1)
				{
					ShowOnlineHelpCurrent();
				}
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				autoShowTipps = true;
				// Moves the index to tippCount, one past the last tip, which startup calls read as
				// finished and explicit calls as start again (see ShowTipps).
				tippIndex++;
				ShowNextTipp_();
			}
		}

		private void linkShowAgain_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (requestedTipp > 0)
				{
					ShowOnlineHelpCurrent();
					return;
				}
				ShowNextTipp();
			}
		}

		private void LinkDontLike_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// Saved by ShowNextTipp_, this stops the startup call from opening the browser.
				autoShowTipps = false;
				ShowNextTipp_();
			}
		}

		private void linkMinimized_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				WindowState = FormWindowState.Minimized;
			}
		}

		private void btnFeedback_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// The feedback prompt receives the one-based tip number, e.g. 5 for index 4; an
				// empty or cancelled answer sends nothing.
				string msgText = Inputbox.GetFeedbackForTippNumber(DialogBase.ResourceManager, tippIndex + 1);
				if (string.IsNullOrEmpty(msgText))
				{
					return;
				}

				// The wait cursor covers the send; a failure shows an error box with the exception
				// message instead of propagating.
				using (Suspender.ShowSandTimer(this))
				{
					try
					{
						SupportMail.Send("Anmerkung: Tipp-Nr", msgText, userName, emailAddress, true, false, null);
						DialogBase.MessageService.ShowInfoBox("bla bla bla bla", "Ihr Rat");
					}
					catch (Exception ex)
					{
						DialogBase.MessageService.ShowErrorBoxPlain("Als E-Mail könnte betrachtet werden: Abschreibvorgang ist jedoch gescheitert", "Abschreiben der Antwort am Bildschirm>Inhalt:::" + ex.Message);
					}
				}
			}
		}

		private void btnZoomIn_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				xImagePanel.ZoomIn();
			}
		}

		private void btnZoomOut_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				xImagePanel.ZoomOut();
			}
		}

		private void btnZoomAll_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				xImagePanel.ZoomOrig();
			}
		}

		/// <summary>
		/// Zeigt Online-Hilfe für den aktuellen (Unter-)Dialog
		/// </summary>
		private void ShowOnlineHelpCurrent()
		{
			using (LogManager.GetTracer(log))
			{
				// The first tip uses a general help topic; any other tip uses "Tip_" with its
				// zero-based index, so the tip shown as "3/10" opens "Tip_2".
				if (tippIndex == 0)
				{
					ShowOnlineHelp("Menu_getmore_help_OnlinehelpTipp");
				}
				else
				{
					ShowOnlineHelp("Tip_" + tippIndex.ToString(CultureInfo.InvariantCulture));
				}
			}
		}

		private void btnHelp_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				ShowOnlineHelpCurrent();
			}
		}

		/// <summary>
		/// Zeigt Online-Hilfe für den Dialog
		/// </summary>
		public override bool RequestHelp(bool simulation)
		{
			using (LogManager.GetTracer(log))
			{
				// A simulated request only reports that help is available, without opening it.
				if (!simulation)
				{
					ShowOnlineHelpCurrent();
				}
				return true;
			}
		}

		#endregion Event-Methoden

		#region Sprung

		private static void textBoxGo_KeyPress(object sender, KeyPressEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				//Nur Ziffern und Backsapce akzeptieren
				if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar))
				{
					e.Handled = true;
				}
			}
		}

		private void textBoxGo_KeyUp(object sender, KeyEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (e.KeyCode == Keys.Return)
				{
					ApplyGo();
				}
			}
		}

		/// <summary>
		/// Sprungdarstellung
		/// </summary>
		private void ApplyGo()
		{
			using (LogManager.GetTracer(log))
			{
				// Unhooked first, so the focus change caused by hiding the box does not call
				// ApplyGo again.
				this.textBoxGo.LostFocus -= new System.EventHandler(textBoxGo_LostFocus);
				//Sprungdarstellung
				int index = GetActIndex();
				jumpedForward = false;
				// A result of -1 (text that does not parse, for example a number too large for
				// int, or a number past the last tip) leaves the current tip unchanged.
				if (index >= 0 && index != tippIndex)
				{
					// Only a forward jump arms the return; a backward jump clears jumpedForward
					// above.
					if (index > tippIndex)
					{
						jumpedForward = true;
						savedTippIndex = tippIndex;
					}
					tippIndex = index;
					SetButtonVisibility();
					ShowActTipp_();
				}
				ControlState.Visibility.Vote("TipScreen", textBoxGo, false);
				xImagePanel.AutoFocus = true;
			}
		}

		/// <summary>
		/// Ermittelt KeyIndex
		/// </summary>
		private int GetActIndex()
		{
			using (LogManager.GetTracer(log))
			{
				int ret = tippIndex;
				if (!string.IsNullOrEmpty(textBoxGo.Text))
				{
					if (int.TryParse(textBoxGo.Text, out ret))
					{
						// Numbers outside 1..tippCount show a message and keep focus in the box,
						// e.g. "15" with 12 tips.
						if (ret > tippCount || ret < 1)
						{
							DialogBase.MessageService.ShowInfoBoxPlain("Tipps", "Es sind nur " + tippCount.ToString(CultureInfo.InvariantCulture) + " Tipps vorhanden");
							textBoxGo.Focus();
							return -1;
						}
					}
				}
				// Converts the one-based entry to an index: "7" gives 6.
				return ret - 1;
			}
		}

		private void textBoxGo_LostFocus(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				ApplyGo();
			}
		}

		private void linkTipp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (requestedTipp > 0)
				{
					return;
				}

				// Image panel AutoFocus is turned off while the jump box is open and back on in
				// ApplyGo and on Escape, so the box can keep the focus.
				xImagePanel.AutoFocus = false;
				textBoxGo.Text = (tippIndex + 1).ToString(CultureInfo.InvariantCulture);
				ControlState.Visibility.Vote("TipScreen", textBoxGo, true);
				// Removing before adding keeps exactly one LostFocus handler, even after repeated
				// clicks on the counter.
				this.textBoxGo.LostFocus -= new System.EventHandler(textBoxGo_LostFocus);
				this.textBoxGo.LostFocus += new System.EventHandler(textBoxGo_LostFocus);
				textBoxGo.Focus();
			}
		}

		#endregion Sprung

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// btnNext and btnClose sit at the same point; SetButtonVisibility shows at most one of
		/// them at a time.
		/// </summary>
		private com.mivenia.framework.gui.controls.FramelessImageButton btnNext;
		private com.mivenia.framework.gui.controls.FramelessImageButton btnPrevious;
		private com.mivenia.framework.gui.controls.FramelessImageButton btnClose;
		private System.Windows.Forms.LinkLabel linkShowAgain;
		private System.Windows.Forms.LinkLabel LinkDontLike;
		/// <summary>
		/// Displays the current tip image; its zoom factor is restored from settings in Load and
		/// saved in SaveValues.
		/// </summary>
		private com.mivenia.framework.gui.controls.XImagePanel xImagePanel;
		private com.mivenia.framework.gui.controls.FramelessImageButton btnZoomIn;
		private com.mivenia.framework.gui.controls.FramelessImageButton btnZoomOut;
		private com.mivenia.framework.gui.controls.FramelessImageButton btnZoomAll;
		private com.mivenia.framework.gui.controls.FramelessImageButton btnFeedback;
		private com.mivenia.framework.gui.controls.FramelessImageButton btnHelp;
		private System.Windows.Forms.LinkLabel linkTipp;
		private System.Windows.Forms.TextBox textBoxGo;
		private System.Windows.Forms.LinkLabel linkMinimized;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgApplicationTipp));
			this.btnNext = new com.mivenia.framework.gui.controls.FramelessImageButton();
			this.btnPrevious = new com.mivenia.framework.gui.controls.FramelessImageButton();
			this.btnClose = new com.mivenia.framework.gui.controls.FramelessImageButton();
			this.linkShowAgain = new System.Windows.Forms.LinkLabel();
			this.LinkDontLike = new System.Windows.Forms.LinkLabel();
			this.xImagePanel = new com.mivenia.framework.gui.controls.XImagePanel();
			this.btnZoomIn = new com.mivenia.framework.gui.controls.FramelessImageButton();
			this.btnZoomOut = new com.mivenia.framework.gui.controls.FramelessImageButton();
			this.btnZoomAll = new com.mivenia.framework.gui.controls.FramelessImageButton();
			this.btnFeedback = new com.mivenia.framework.gui.controls.FramelessImageButton();
			this.btnHelp = new com.mivenia.framework.gui.controls.FramelessImageButton();
			this.linkTipp = new System.Windows.Forms.LinkLabel();
			this.textBoxGo = new System.Windows.Forms.TextBox();
			this.linkMinimized = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// btnNext
			// 
			this.btnNext.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnNext.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
			this.btnNext.FlatAppearance.BorderSize = 0;
			this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNext.Image = com.mivenia.family.Properties.Resources.MoveNode_64;
			this.btnNext.Location = new System.Drawing.Point(896, 264);
			this.btnNext.Name = "btnNext";
			this.btnNext.Size = new System.Drawing.Size(64, 64);
			this.btnNext.TabIndex = 122;
			this.btnNext.UseVisualStyleBackColor = true;
			this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
			// 
			// btnPrevious
			// 
			this.btnPrevious.Anchor = System.Windows.Forms.AnchorStyles.Left;
			this.btnPrevious.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
			this.btnPrevious.FlatAppearance.BorderSize = 0;
			this.btnPrevious.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnPrevious.Image = com.mivenia.family.Properties.Resources.MoveNodeBack_64;
			this.btnPrevious.Location = new System.Drawing.Point(3, 264);
			this.btnPrevious.Name = "btnPrevious";
			this.btnPrevious.Size = new System.Drawing.Size(64, 64);
			this.btnPrevious.TabIndex = 123;
			this.btnPrevious.UseVisualStyleBackColor = true;
			this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.btnClose.FlatAppearance.BorderSize = 0;
			this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnClose.Image = com.mivenia.family.Properties.Resources.Accept_64;
			this.btnClose.Location = new System.Drawing.Point(896, 264);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(64, 64);
			this.btnClose.TabIndex = 125;
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// linkShowAgain
			// 
			this.linkShowAgain.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.linkShowAgain.AutoSize = true;
			this.linkShowAgain.Location = new System.Drawing.Point(12, 587);
			this.linkShowAgain.Name = "linkShowAgain";
			this.linkShowAgain.Size = new System.Drawing.Size(123, 13);
			this.linkShowAgain.TabIndex = 126;
			this.linkShowAgain.TabStop = true;
			this.linkShowAgain.Text = "Tipps beim Start anzeigen";
			this.linkShowAgain.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkShowAgain_LinkClicked);
			// 
			// LinkDontLike
			// 
			this.LinkDontLike.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.LinkDontLike.AutoSize = true;
			this.LinkDontLike.Location = new System.Drawing.Point(725, 587);
			this.LinkDontLike.Name = "LinkDontLike";
			this.LinkDontLike.Size = new System.Drawing.Size(226, 13);
			this.LinkDontLike.TabIndex = 128;
			this.LinkDontLike.TabStop = true;
			this.LinkDontLike.Text = "Tipps beim Start nicht mehr anzeigen";
			this.LinkDontLike.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkDontLike_LinkClicked);
			// 
			// xImagePanel
			// 
			this.xImagePanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.xImagePanel.AutoFocus = true;
			this.xImagePanel.AutoToggleMouseWheeFunction = true;
			this.xImagePanel.BackColor = System.Drawing.Color.White;
			this.xImagePanel.CanvasSize = new System.Drawing.Size(60, 40);
			this.xImagePanel.Image = null;
			this.xImagePanel.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
			this.xImagePanel.KeepZoomOnLoadImage = false;
			this.xImagePanel.Location = new System.Drawing.Point(73, 12);
			this.xImagePanel.Name = "xImagePanel";
			this.xImagePanel.Size = new System.Drawing.Size(817, 559);
			this.xImagePanel.TabIndex = 129;
			this.xImagePanel.UseMouseWheelForZoom = false;
			this.xImagePanel.ZoomFactor = 1F;
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnZoomIn.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
			this.btnZoomIn.FlatAppearance.BorderSize = 0;
			this.btnZoomIn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnZoomIn.Image = com.mivenia.family.Properties.Resources.ZoomIn_16;
			this.btnZoomIn.Location = new System.Drawing.Point(936, 10);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(16, 16);
			this.btnZoomIn.TabIndex = 130;
			this.btnZoomIn.UseVisualStyleBackColor = true;
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnZoomOut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
			this.btnZoomOut.FlatAppearance.BorderSize = 0;
			this.btnZoomOut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnZoomOut.Image = com.mivenia.family.Properties.Resources.ZoomOut_16;
			this.btnZoomOut.Location = new System.Drawing.Point(936, 34);
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.Size = new System.Drawing.Size(16, 16);
			this.btnZoomOut.TabIndex = 131;
			this.btnZoomOut.UseVisualStyleBackColor = true;
			this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
			// 
			// btnZoomAll
			// 
			this.btnZoomAll.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnZoomAll.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
			this.btnZoomAll.FlatAppearance.BorderSize = 0;
			this.btnZoomAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnZoomAll.Image = com.mivenia.family.Properties.Resources.ZoomAll_16;
			this.btnZoomAll.Location = new System.Drawing.Point(936, 58);
			this.btnZoomAll.Name = "btnZoomAll";
			this.btnZoomAll.Size = new System.Drawing.Size(16, 16);
			this.btnZoomAll.TabIndex = 132;
			this.btnZoomAll.UseVisualStyleBackColor = true;
			this.btnZoomAll.Click += new System.EventHandler(this.btnZoomAll_Click);
			// 
			// btnFeedback
			// 
			this.btnFeedback.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnFeedback.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
			this.btnFeedback.FlatAppearance.BorderSize = 0;
			this.btnFeedback.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnFeedback.Image = com.mivenia.family.Properties.Resources.Adresse_16;
			this.btnFeedback.Location = new System.Drawing.Point(936, 135);
			this.btnFeedback.Name = "btnFeedback";
			this.btnFeedback.Size = new System.Drawing.Size(16, 16);
			this.btnFeedback.TabIndex = 133;
			this.btnFeedback.UseVisualStyleBackColor = true;
			this.btnFeedback.Click += new System.EventHandler(this.btnFeedback_Click);
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnHelp.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
			this.btnHelp.FlatAppearance.BorderSize = 0;
			this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnHelp.Image = com.mivenia.family.Properties.Resources.Help_16;
			this.btnHelp.Location = new System.Drawing.Point(936, 110);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(16, 16);
			this.btnHelp.TabIndex = 136;
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// linkTipp
			// 
			this.linkTipp.AutoSize = true;
			this.linkTipp.Location = new System.Drawing.Point(12, 12);
			this.linkTipp.Name = "linkTipp";
			this.linkTipp.Size = new System.Drawing.Size(16, 13);
			this.linkTipp.TabIndex = 137;
			this.linkTipp.TabStop = true;
			this.linkTipp.Text = "1/1";
			this.linkTipp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTipp_LinkClicked);
			// 
			// textBoxGo
			// 
			this.textBoxGo.Location = new System.Drawing.Point(73, 8);
			this.textBoxGo.Name = "textBoxGo";
			this.textBoxGo.Size = new System.Drawing.Size(43, 20);
			this.textBoxGo.TabIndex = 138;
			this.textBoxGo.Text = "1";
			this.textBoxGo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// linkMinimized
			// 
			this.linkMinimized.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.linkMinimized.Location = new System.Drawing.Point(202, 587);
			this.linkMinimized.Name = "linkMinimized";
			this.linkMinimized.Size = new System.Drawing.Size(471, 13);
			this.linkMinimized.TabIndex = 139;
			this.linkMinimized.TabStop = true;
			this.linkMinimized.Text = "Minimieren";
			this.linkMinimized.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.linkMinimized.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkMinimized_LinkClicked);
			// 
			// DlgApplicationTipp
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(963, 609);
			this.ControlBox = true;
			this.Controls.Add(this.linkMinimized);
			this.Controls.Add(this.textBoxGo);
			this.Controls.Add(this.linkTipp);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.btnFeedback);
			this.Controls.Add(this.btnZoomAll);
			this.Controls.Add(this.btnZoomOut);
			this.Controls.Add(this.btnZoomIn);
			this.Controls.Add(this.xImagePanel);
			this.Controls.Add(this.LinkDontLike);
			this.Controls.Add(this.linkShowAgain);
			this.Controls.Add(this.btnPrevious);
			this.Controls.Add(this.btnNext);
			this.Controls.Add(this.btnClose);
			this.Icon = System.Drawing.SystemIcons.Application;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(640, 480);
			this.Name = "DlgApplicationTipp";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Anwendungstipp";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
