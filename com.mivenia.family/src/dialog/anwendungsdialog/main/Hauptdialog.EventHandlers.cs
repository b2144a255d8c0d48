/*
 * Handles the main window's events: menu commands, status-bar messages, the person and location
 * tree, the name and notes filters, and the person grid with its context menu. Saving goes through
 * the active ISave dialog inside a SaveContext scope. The open-family-tree command first checks
 * photos and then exports to a GEDCOM file. InitializeIoData must wire the BackgroundWorker fields
 * before any of them is started. The picture database transfer runs in a fixed order:
 * CheckLocationConfigurations fills _whitelist and the counters, _excThread then copies each
 * location's images with progress and cancel support, and the completed handler reports these
 * counters.
 */
using Lassalle.Flow;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using com.mivenia.core;
using com.mivenia.family.application;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dialog.anwendungsdialog.location.eximp;
using com.mivenia.family.dialog.management;
using com.mivenia.family.files;
using com.mivenia.family.service.navigation.infos;
using com.mivenia.family.service.picdb;
using com.mivenia.family.service.pictures;
using Elegant.Ui;
using com.mivenia.family.resources.labels.dialog;
using com.mivenia.framework.common;
using com.mivenia.framework.common.collections;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.message;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.enumerations.picturedatabase;

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
	public sealed partial class Hauptdialog : DialogBase, ICurrentBoService, IToolStripService, IMenuService
	{
		#region Event handler

		// Menu File
		private void OnbtnOpenFamilyTreeClick()
		{
			// Hat der Benutzer alles gespeichert?
			//
			if (DialogManager.Instance.ActiveDialog is ISave activeUnsetOtherMenu)
			{
				// A dialog that refuses to save ends the command here, so the active dialog's
				// unsaved changes are never left behind.
				if (!activeUnsetOtherMenu.SaveDialog())
					return;
			}

			// When the user declines the photo check, the list stays empty and the
			// unavailable-photos dialog is skipped entirely.
			var unavailablePhotos = new List<UnavailablePhoto>();
			if (MessageBox.Show(this, Labels.Dlg_Info_UnavailablePhoto, Labels.Dlg_Info_UnavailablePhotoQuestion, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// The sand timer is shown only for the duration of the scan and is disposed right
				// after it.
				using (Suspender.ShowSandTimer(this)) 
					unavailablePhotos = PhotoAvailability.Find(_personService.PersonList, _personService.PictureService);
			}

			// The export continues after this dialog only when it was closed with Ignore; any
			// other result returns before the file dialog.
			if (unavailablePhotos.Count > 0)				  
				using (var unavailableDialog = new UnavailablePhotosDialog(unavailablePhotos, string.Empty, true))
				{
					var result = unavailableDialog.ShowDialog(this);
					// When photos were marked for removal, each reference is removed, the person
					// of the first entry is selected, the data is saved and the command ends
					// without exporting.
					if (unavailableDialog.RemovePhotos != null)
					{
						foreach (var up in unavailableDialog.RemovePhotos) 
							PhotoAvailability.RemoveReference(up.Provider, up.Locator);
						var person = unavailableDialog.RemovePhotos[0].Person;
						_personService.OnPersonSelected(person);
						OnbtnSaveClick();
						return;
					}
					// Selecting the person of the chosen photo still lets the export go on, if the
					// dialog was closed with Ignore.
					if (unavailableDialog.SelectedPhoto != null)
						_personService.OnPersonSelected(unavailableDialog.SelectedPhoto.Person);

					if (result != DialogResult.Ignore)
						return;
				}

			using (LogManager.GetTracer(log))
			{
				// Dateinamen auswählen
				//
				using (var saveFileDialog = new SaveFileDialog())
				{
					saveFileDialog.DefaultExt = FileNames.PfxExtension;
					saveFileDialog.AddExtension = true;
					// The filter has three description and pattern pairs: pfx files, the localized
					// family tree label for *.DALLANOR, and all files.
					saveFileDialog.Filter = "pfx files (*.pfx)|*.pfx|" + com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("lb_Familienstammbaum") + "|*.DALLANOR|All files|*.*";
					saveFileDialog.Title = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("lb_NeuerFamilienstammbaum");
					// A cancelled dialog or an empty file name does nothing further.
					if (saveFileDialog.ShowDialog() == DialogResult.OK &&
						!string.IsNullOrEmpty(saveFileDialog.FileName))
					{
						try
						{
							// Daten in der neuen Datei speichern
							//
							IList<string> info;
							// The progress window is open only while ExportToGedcom runs and is
							// disposed before any warning is shown.
							using (var progress = com.mivenia.framework.gui.dialog.DialogBase.MessageService.StartProgress(this))
							{
								progress.Caption = "lb_exportGedcom";
								info = _personService.ExportToGedcom(saveFileDialog.FileName, progress);
							}
							// Each entry in info is one export warning; the entries are joined
							// with a blank line between them, so two entries give the text, a
							// blank line, the first entry, a blank line, the second entry.
							if (info.Count > 0)
							{
								com.mivenia.framework.gui.dialog.DialogBase.MessageService.ShowWarningBoxPlain("lb_Warnung_Export", "Dlg_Info_GedcomExportWschl" + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine + Environment.NewLine, info));
							}
						}
						catch (Exception exception)
						{
							log.Error("Error on save-file-dialog (export): " + exception); // Log-Eintrag, womit die Suche auf dieser Ebene dann endet bzw. einen Schritt zurückgeht.
							// A failed export is logged and shown to the user, and the exception
							// goes no further.
							MessageBox.Show(this, "Dlg_ErrorMsg_CantWriteFile" + Environment.NewLine + exception.Message, saveFileDialog.Title, MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
			}
		}

		private void OnbtnOpenImageDatabaseClick()
		{
			using (LogManager.GetTracer(log))
			{
				// RunWorkerAsync throws when the worker is already running, so a second click
				// during a run is ignored. The tree is hidden while the worker runs.
				if (!_expThread.IsBusy)
				{
					treeViewPersons.Visible = false;
					_expThread.RunWorkerAsync();
				}
			}
		}

		private static void OnbtnDeleteMessagesClick()
		{
			using (LogManager.GetTracer(log))
			{
				MessageService.StatusbarClearMessages();
			}
		}

		private static void OnbtnShowAllMessagesClick()
		{
			using (LogManager.GetTracer(log))
			{
				// Each message is followed by a line break, so the messages "A" and "B" become
				// "A", break, "B", break.
				var text = "";
				foreach (var message in MessageService.StatusbarGetAllMessages())
				{
					text += message + Environment.NewLine;
				}
				MessageService.ShowInfoBoxPlain(com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("gui.hauptdialog.cmd_AlleMeldungenInFensterZeigen"), text, false);
			}
		}

		private void OnbtnSaveClick()
		{
			// Without an active ISave dialog there is nothing to save and no save context is
			// opened.
			var saveable = DialogManager.Instance.ActiveDialog as ISave;
			if (saveable == null) return;

			using (LogManager.GetTracer(log))
			{
				using (Suspender.ShowSandTimer(this))
				using (SaveContext.SavingToFile(null, speichernToolStripMenuItemClick))
				{
					// Engage is called before SaveDialog, and Fail only when SaveDialog returns
					// false; the context scope is disposed after either outcome.
					SaveContext.Engage();
					if (saveable.SaveDialog())
						log.Info("Save done.");
					else
					{
						log.Info("Save canceled by user.");
						SaveContext.Fail();
					}
				}
			}
		}

		/// <summary>
		/// Passed to SaveContext.SavingToFile as the step that chooses the target file. Returns
		/// true only when the user confirms a non-empty name, which is then stored in
		/// FileNames.SaveAsFileName.
		/// </summary>
		private bool OnSaveAs()
		{
			using (LogManager.GetTracer(log))
			{
				var currentFileName = FileNames.SaveToFileName;
				using (var saveFileDialog = new SaveFileDialog())
				{
					saveFileDialog.AddExtension = true;
					saveFileDialog.DefaultExt = FileNames.PfyExtension;
					saveFileDialog.Filter = string.Format("Mivenia Family-files (*{0})|*{0}|" + com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("lb_Familienstammbaum") + "|*.pfx|" + com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("lb_fs_alle") + "|*.*", FileNames.PfyExtension);
					// The dialog starts in the folder of the current save file and proposes its
					// name, so a file at dir\tree.pfy opens in dir with tree.pfy filled in.
					saveFileDialog.InitialDirectory = Path.GetDirectoryName(currentFileName);
					saveFileDialog.FileName = Path.GetFileName(currentFileName);
					saveFileDialog.OverwritePrompt = true;
					saveFileDialog.CheckPathExists = true;
					// RestoreDirectory puts the process's current directory back after the dialog,
					// so browsing doesn't change it.
					saveFileDialog.RestoreDirectory = true;

					if (saveFileDialog.ShowDialog(this) == DialogResult.OK &&
						!string.IsNullOrEmpty(saveFileDialog.FileName))
					{
						FileNames.SaveAsFileName = saveFileDialog.FileName;
						return true;
					}
				}
				return false;
			}
		}

		private void OnbtnSaveAsClick()
		{
			using (LogManager.GetTracer(log))
			{
				var saveable = DialogManager.Instance.ActiveDialog as ISave;
				// Unlike OnbtnSaveClick, the context is opened and engaged even without an ISave
				// dialog; Fail is called only when such a dialog exists and refuses to save.
				using (SaveContext.SavingToFile(OnSaveAs, sicherungStartenToolStripMenuItemClick))
				{
					SaveContext.Engage();				
					if (saveable != null && !saveable.SaveDialog())
					{
						log.Info("Save as canceled by user.");
						SaveContext.Fail();
					}
				}				
			}
		}

		// Menu Help
		private static void OnbtnBugReportingClick()
		{
			using (LogManager.GetTracer(log))
			{
				var dlgAboutBox = new DlgAboutBox(com.mivenia.framework.common.Application.Instanz.NetworkConnectionAvailability.IsOnline);
				dlgAboutBox.ShowDialog();
			}
		}

		/// <summary>
		/// The right and left message panes step forward and back through the status-bar message
		/// history.
		/// </summary>
		private void OnsttxtMessageRight_DoubleClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				MessageService.StatusbarShowNextMessage();
			}
		}

		private void OnsttxtMessageLeft_DoubleClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				MessageService.StatusbarShowPrevMessage();
			}
		}

		private void OnbtnDeleteAllMessagesClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// The messages themselves are cleared through the parameterless static handler.
				log.Info("Statusleiste Meldungen gelöscht wird.");
				OnbtnDeleteMessagesClick();
			}
		}

		// family tree
		private void OntvPersons_AfterSelect(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				var selectedNode = (sender as TreeView)?.SelectedNode;
				// The node of the person already shown selects no other person (the tree selects it again after a rename);
				// while another dialog is shown, it opens the person dialog on that person.
				if (selectedNode?.Tag is PersonNodeInfo ni && (ni.Person != _personService.CurrentPerson || DialogManager.Instance.CurrentDialog != DialogManager.Instance.GetDialog(DallaNorApplication.DialogConstants.Person)))
					_personService.OnPersonSelected(ni.Person);
				// A location node is checked independently of a person node, so each tag type goes
				// to its own service.
				if (selectedNode?.Tag is LocationNodeInfo ln)
					_locationService.OnLocationSelected(ln.Location);
			}
		}

		/// <summary>
		/// The first-name, notes and surname filters each store the text in the person service. The
		/// tree is rebuilt only when persons are loaded.
		/// </summary>
		private void OnFilterFirstNameTextChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				_personService.FilterFirstName = txtFirstName.Text;
				if (_personService.CountPersons > 0)
					UpdateTreeView();
			}
		}

		private void OnFilterNotesTextChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				_personService.FilterNotes = txtNotes.Text;
				if (_personService.CountPersons > 0)
					UpdateTreeView();
			}
		}

		private void OntxtName_KeyDown(object sender, KeyEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// Return opens the person selected in the grid; the null arguments are fine
				// because the double-click handler doesn't read them.
				if (e.KeyCode == Keys.Return) OndgvEgonomy_CellDoubleClick(null, null);
				if (e.KeyCode == Keys.Down) dgvEgonomy.Focus();
				// Clearing each box raises its TextChanged handler, which resets the matching
				// filter, and the final call rebuilds the tree once more with all filters empty.
				if (e.KeyCode == Keys.Escape)
				{
					txtName.Text = "";
					txtFirstName.Text = "";
					txtNotes.Text = "";
					if (_personService.CountPersons > 0)
						UpdateTreeView();
				}
			}
		}

		private void OnReturnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return) OndgvEgonomy_CellDoubleClick(null, null);
		}

		private void OntxtName_TextChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				_personService.FilterSurName = txtName.Text;
				if (_personService.CountPersons > 0)
					UpdateTreeView();
			}
		}

		private void OndgvEgonomy_CellDoubleClick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// The first selected row's bound object is used; rows that aren't bound to an
				// IPerson are ignored.
				if (dgvEgonomy.SelectedRows.Count > 0)
				{
					var row = dgvEgonomy.SelectedRows[0];
					if (row.DataBoundItem is IPerson p)
						_personService.OnPersonSelected(p);
				}
			}
		}

		private void OndgvEgonomy_MouseDown(object sender, MouseEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (dgvEgonomy.SelectedRows.Count > 0)
				{
					var row = dgvEgonomy.SelectedRows[0];
					// Both fields get the selected row's person first; ShowMenu then sets
					// currentPerson to the person under the mouse, which can be a different row.
					selectedPerson = currentPerson = row.DataBoundItem as IPerson;
					ShowMenu(e, dgvEgonomy, cmsEgonomy);
				}
			}
		}

		/// <summary>
		/// Shows the context menu only for a right click on a row bound to an IPerson. A click on a
		/// header or on empty space gives a row index of -1 and returns without a menu.
		/// </summary>
		private void ShowMenu(MouseEventArgs e, DataGridView dataGridView, ToolStripDropDown menuStrip)
		{
			if (e.Button != MouseButtons.Right) { return; }
			var menuPosition = new Point(e.X, e.Y);
			var hit = dataGridView.HitTest(e.X, e.Y).RowIndex;
			var rowIndex = hit;
			IPerson person;
			if (rowIndex < 0 || rowIndex >= dataGridView.Rows.Count ||
				(person = dataGridView.Rows[rowIndex].DataBoundItem as IPerson) == null)
				return;
			currentPerson = person;

			// The menu opens at the click point in the grid's own coordinates.
			menuStrip.Show(dataGridView, menuPosition);
		}

		private void OnSetHomeLocationFromList()
		{
			using (LogManager.GetTracer(log))
			{
				// The dialog change happens only when the import dialog returns OK.
				if (DlgImportLocations.ImportLocations(_locationService, GetService<ListDialog>()) == DialogResult.OK)
				{
					log.Info("Heimatorte importiert.");
					m_DialogWechselService.Dialogwechsel(com.mivenia.framework.gui.resources.labels.gui.Labels.vdobtnHeimatortJe_TextKey);
				}
			}
		}

		private void ConnectLocationsOTTEXTEHomeLocationsOfPersons()
		{
			using (LogManager.GetTracer(log))
			{
				// The command's context value picks the connection mode when it is an int;
				// otherwise mode 1 is used.
				var tag = GetCommand(CoreCommands.SelectHomeLocationForConnectingCommand).InContextOf();
				var mode = 1;
				if (tag is int i) mode = i;
				ConnectLocationsOTTEXTEHomeLocations(mode);
			}
		}

		private void ConnectLocationsOTTEXTEHomeLocationsOfFamilies()
		{
			using (LogManager.GetTracer(log))
			{
				// The same defaulting as for persons: a non-int context leaves mode at 1.
				var tag = GetCommand(CoreCommands.SelectHomeLocationForFamilyConnectingCommand).InContextOf();
				var mode = 1;
				if (tag is int i) mode = i;
				ConnectLocationsOTTEXTEHomeLocationsOfFamilies(mode);
			}
		}

		private void OnChangeLookAndFeel(bool showMenu)
		{
			// WM_SETREDRAW with a zero wParam stops the window from redrawing while menus and tool
			// strips are rebuilt, which avoids flicker.
			const int WM_SETREDRAW = 0x000B;

			var hwnd = IntPtr.Zero;
			// Redraw is turned off only for a shown window with a handle, and _handlePending keeps
			// a nested call from turning it off again.
			if (!_handlePending && IsHandleCreated && Visible)
			{
				hwnd = Handle;
				_handlePending = true;
				SendMessage(hwnd, WM_SETREDRAW, IntPtr.Zero, IntPtr.Zero);
			}

			SuspendLayout();
			try
			{
				AddMenuAndToolStrip(showMenu);
				ResetMenu();
			}
			finally
			{
				// The nested finally blocks make sure that redraw is turned back on even when
				// ResumeLayout throws; a zero hwnd means redraw was never turned off.
				try
				{
					ResumeLayout(performLayout: true);
				}
				finally
				{
					if (hwnd != IntPtr.Zero) ResumeRedraw(hwnd);
				}
			}
		}

		private void OnChangeLookAndFeelWithMenu()
		{
			{
				using (LogManager.GetTracer(log))
					OnChangeLookAndFeel(true);
			}
		}

		private void OnChangeLookAndFeelWithoutMenu()
		{
			using (LogManager.GetTracer(log))
				OnChangeLookAndFeel(false);
		}

		private void OnRestartDatabase()
		{
			using (LogManager.GetTracer(log))
			{
				var service = GetService<IDallaNorCommonFunctionsService>();
				// A failed connection logs the name of PictureDatabaseOpenType.Failed. The worker
				// starts only when the connection succeeds and the user confirms the location
				// review.
				if (service.ConnectToDatabase())
				{
					if (CheckLocationConfigurations())
						_excThread.RunWorkerAsync();
				}
				else
					log.Error(PictureDatabaseOpenType.Failed.ToString());
			}
		}

		#endregion Event handler


		#region internal methods

		private void OnChangeLookAndFeel(Color formForeColor, Color formBackColor, EmbeddedTheme theme, bool surroundOnly)
		{
			try
			{
				// With surroundOnly the theme is not loaded and only the form colors change. The
				// finally block repaints the form and its children even when loading the theme
				// throws.
				if (!surroundOnly)
				{
					SkinManager.LoadEmbeddedTheme(theme, Product.RibbonForm);
				}

				ForeColor = formForeColor;
				BackColor = formBackColor;
			}
			finally
			{
				Invalidate(invalidateChildren: true);
			}
		}

		private void SetStyle(EmbeddedTheme theme)
		{
			// Applies fixed form colors and loads the given theme fully.
			OnChangeLookAndFeel(Color.FromArgb(21, 74, 147), Color.FromArgb(191, 219, 255), theme, surroundOnly: false);
		}

		private void InitializeIoData()
		{
			using (LogManager.GetTracer(log))
			{
				// Each handler is removed before it is added, so calling InitializeIoData again
				// doesn't subscribe it twice.
				_expThread.DoWork -= OnGedcomImportDoWork;
				_expThread.DoWork += OnGedcomImportDoWork;
				_expThread.WorkerSupportsCancellation = true;
				_expThread.WorkerReportsProgress = false;
				_expThread.RunWorkerCompleted -= OnGedcomImportCompleted;
				_expThread.RunWorkerCompleted += OnGedcomImportCompleted;

				m_ExportBackgroundWorker.DoWork += ExportPersonBackgroundWorker_DoWork;
				m_ExportBackgroundWorker.WorkerSupportsCancellation = true;
				m_ExportBackgroundWorker.WorkerReportsProgress = true;
				m_ExportBackgroundWorker.RunWorkerCompleted -= ExportPersonBackgroundWorker_RunWorkerCompleted;
				m_ExportBackgroundWorker.RunWorkerCompleted += ExportPersonBackgroundWorker_RunWorkerCompleted;

				m_ImportPersonBackgroundWorker.DoWork -= ImportPersonBackgroundWorker_DoWork;
				m_ImportPersonBackgroundWorker.DoWork += ImportPersonBackgroundWorker_DoWork;
				m_ImportPersonBackgroundWorker.WorkerSupportsCancellation = true;
				m_ImportPersonBackgroundWorker.WorkerReportsProgress = true;
				m_ImportPersonBackgroundWorker.RunWorkerCompleted -= ImportPersonBackgroundWorker_RunWorkerCompleted;
				m_ImportPersonBackgroundWorker.RunWorkerCompleted += ImportPersonBackgroundWorker_RunWorkerCompleted;

				_locThread.DoWork -= OnReadProjectDoWork;
				_locThread.DoWork += OnReadProjectDoWork;
				_locThread.WorkerSupportsCancellation = true;
				_locThread.WorkerReportsProgress = true;
				_locThread.RunWorkerCompleted -= OnReadProjectCompleted;
				_locThread.RunWorkerCompleted += OnReadProjectCompleted;

				// Image-Import-Background-Process:
				_excThread.DoWork -= ExcThread_DoWork;
				_excThread.DoWork += ExcThread_DoWork;
				_excThread.WorkerSupportsCancellation = true;
				_excThread.WorkerReportsProgress = true;
				_excThread.RunWorkerCompleted -= ExcThread_RunWorkerCompleted;
				_excThread.RunWorkerCompleted += ExcThread_RunWorkerCompleted;
			}
		}

		/// <summary>
		/// Used as the progress window's cancel method. CancelAsync only sets CancellationPending;
		/// the transfer loop in ImportLocationsAndPictures polls it on _excThread.
		/// </summary>
		private void CancelBackgroundThreads()
		{
			using (LogManager.GetTracer(log))
			{
				log.Info("BackgroundThreads wird abgebrochen");
				if (m_ImportPersonBackgroundWorker.IsBusy)
					m_ImportPersonBackgroundWorker.CancelAsync();
				if (_locThread.IsBusy)
					_locThread.CancelAsync();
				if (_excThread.IsBusy)
					_excThread.CancelAsync();
			}
		}

		/// <summary>
		/// Builds the review list that the user must confirm before the picture transfer. Returns
		/// false, with the counters reset, when the user doesn't answer Yes, and in that case the
		/// worker is not started.
		/// </summary>
		private bool CheckLocationConfigurations()
		{
			using (LogManager.GetTracer(log))
			{
				_locationsTransfer = new List<Location>();
				_locationsReview = new List<LocationReview>();
				// Get all configured locations with review
				//
				foreach (var locationName in Core.AllLocationNames)
				{
					// Each configured name is resolved to a location; the list that results tells
					// overwrite from create below.
					var location = _locationService.LocationByCustomName(locationName);
					_locationsTransfer.Add(location);
				}
				foreach (var location in _locationService.AllLocations)
				{
					// A location that is also a configured one is marked overwrite, any other is
					// marked create.
					var r = new LocationReview(location) { Operation = _locationsTransfer.Contains(location) ? Labels.dlg_ExportedLocation_OverWrite : Labels.dlg_ExportedLocation_Create };
					_locationsReview.Add(r);
				}

				// Nothing to show?
				//
				if (_locationsReview.Count > 0)
				{
					if (DlgReviewExportedLocations.ReviewExportedLocations(_locationsReview) != DialogResult.Yes)
					{
						_locationsReview.Clear();
						_newLocations = 0;
						_renLocations = 0;
						_modLocations = 0;
						return false;
					}

					// The locations listed here are skipped by the transfer loop and counted as
					// not changed in the summary.
					_whitelist = DlgReviewExportedLocations.Blacklist;
					_newLocations = DlgReviewExportedLocations.CountCreatedLocations;
					_renLocations = DlgReviewExportedLocations.CountUpdatedLocations;
					_modLocations = DlgReviewExportedLocations.CountTouchedLocations;
				}
				else
					_whitelist = new List<Location>();
				return true;
			}
		}

		private void ExcThread_DoWork(object sender, DoWorkEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				ThreadImportDatabase(sender);
			}
		}

		private void ThreadImportDatabase(object sender)
		{
			using (LogManager.GetTracer(log))
			{
				// When called on the worker thread, the same method is queued on the tree's UI
				// thread with the sender, and EndInvoke waits until it has finished there. On the
				// UI thread InvokeRequired is false and the transfer runs.
				if (treeViewPersons.InvokeRequired)
				{
					var result = treeViewPersons.BeginInvoke(new ThreadImpExpPersonsDelegate(ThreadImportDatabase), sender);
					treeViewPersons.EndInvoke(result);
					return;
				}
				// The connect command stays disabled during the transfer; the completed handler
				// turns it on again only while the database is connected.
				GetCommand(CoreCommands.ConnectDatabaseCommand).Status = CommandStatus.Disabled;

				// Reset so that an error from an earlier run isn't reported again. Errors are
				// caught here and stored, so the completed handler checks both e.Error and
				// _impError.
				_impError = null;
				try
				{				   
					ImportLocationsAndPictures();
				}
				catch (Exception exception)
				{
					_impError = exception;
					log.Error("ThreadImportDatabase" + exception); // Log-Eintrag, womit die Suche auf dieser Ebene dann endet bzw. einen Schritt zurückgeht.
				}
			}
		}

		private void InitializeImportProgress()
		{
			using (LogManager.GetTracer(log))
			{
				m_ProgressWindow.Caption = com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("lb_MediereBildSpeicher");
				m_ProgressWindow.CancelMethod = CancelBackgroundThreads;
				// Sets the step size so that the progress bar has about 100 steps: 250 locations
				// to copy give _step 2 and Maximum 125, and 50 give _step 1 and Maximum 50.
				var c = _locationService.AllLocations.CountAll() - _whitelist.Count;
				_step = c > 100 ? c / 100 : 1; // 100 Prozentpunkte insgesamt
				m_ProgressWindow.Maximum = c / _step;
				_counter = 0;

				m_ProgressWindow.ProgressCancelled -= ImportCancelled;
				m_ProgressWindow.ProgressCancelled += ImportCancelled;
			}
		}

		private void ImportLocationsAndPictures()
		{
			using (LogManager.GetTracer(log))
			{
				// The progress window field is assigned by this using block and disposed when the
				// loop ends or returns.
				using (m_ProgressWindow = com.mivenia.framework.gui.dialog.DialogBase.MessageService.StartProgress(this))
				{
					InitializeImportProgress();

					foreach (var location in _locationService.AllLocations)
					{
						if (!_whitelist.Contains(location))
						{
							// A failed copy throws, and this stops the loop; ThreadImportDatabase
							// catches the exception.
							if (!DatabaseImageTransfer.Export(location, _whitelist, _personService.PictureService))
							{
								throw new InvalidOperationException("Failed to copy content from BLOB to container for: " + location.CustomName);
							}
							else
							{
								// Cancellation is checked only after a successful copy, so the
								// location in progress is finished first.
								if (_excThread.CancellationPending) return;
								_counter++;
								// The bar moves once every _step copied locations, each step
								// labelled with the current location's name.
								if (_counter % _step == 0) m_ProgressWindow.PerformStep(location.CustomName);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs once per cancel, since it removes its own subscription first. When there was a
		/// review, it shows the reviewed locations that match the configured names again, with the
		/// extra true argument; otherwise it shows the cancelled and not completed message.
		/// </summary>
		private void ImportCancelled()
		{
			using (LogManager.GetTracer(log))
			{
				m_ProgressWindow.ProgressCancelled -= ImportCancelled;
				if (_locationsReview.Count > 0)
				{
					var valueLocations = new List<Location>();
					foreach (var locationName in Core.AllLocationNames)
					{
						valueLocations.Add(_locationService.LocationByCustomName(locationName));
					}
					var list = new List<LocationReview>();
					foreach (var l in _locationsReview)
					{
						if (valueLocations.Contains(l.Location)) list.Add(l);
					}
					DlgReviewExportedLocations.ReviewExportedLocations(list, true);
					return;
				}

				com.mivenia.framework.gui.dialog.DialogBase.MessageService.ShowMessageBoxPlain(com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("gui.hauptdialog.flbbtnImportDB.Caption"), com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Info_Abgebrochen") + Environment.NewLine + com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Info_NichtAbgeschlossen"));
			}
		}

		private void ExcThread_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// Removes the cancel handler so that a later progress window doesn't call it for
				// this finished run.
				m_ProgressWindow.ProgressCancelled -= ImportCancelled;
				if (((DallaNorApplication)com.mivenia.framework.common.Application.Instanz).IsDbConnected)
					GetCommand(CoreCommands.ConnectDatabaseCommand).Status = CommandStatus.Enabled;

				// An error stored by ThreadImportDatabase counts the same as one reported by the
				// worker.
				var error = e.Error ?? _impError;
				if (error != null)
				{
					com.mivenia.framework.gui.dialog.DialogBase.MessageService.ShowWarningBoxPlain(com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Frage_Warnung"), error.Message + Environment.NewLine + com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Info_AktiveDateiNichtMehrKonsist"));
				}
				else
				{
					// The summary shows the counts taken from the review dialog: updated, not
					// changed (the _whitelist size), renamed and new locations.
					com.mivenia.framework.gui.dialog.DialogBase.MessageService.ShowMessageBoxPlain(com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Frage_Warnung"), com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Info_Ready") + Environment.NewLine + Environment.NewLine + com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Info_Summary") + Environment.NewLine + com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Info_Updates") + _modLocations + Environment.NewLine + com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Info_NotChanged") + _whitelist.Count + Environment.NewLine + com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Info_Renames") + _renLocations + Environment.NewLine + com.mivenia.framework.gui.dialog.DialogBase.ResourceManager.GetLabel("Dlg_Info_New") + _newLocations);
				}
			}
		}
		#endregion internal methods
	}
}
