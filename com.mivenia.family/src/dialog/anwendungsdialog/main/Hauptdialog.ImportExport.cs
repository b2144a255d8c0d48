/*
 * Main-dialog code for moving persons between the application and a family database, plus resize
 * redraw handling and startup. Export first needs BackupFamilyStructure to pass: the active dialog
 * must save and no person may reference an unavailable photo. The two person jobs run as
 * BackgroundWorker handlers that marshal straight back onto the UI thread through treeViewPersons
 * and then run their loops there. They share m_ProgressWindow, m_PersonChanges, m_PersonBlackList,
 * the counters and the stored exception or report. Their RunWorkerCompleted handlers turn that
 * shared state into a message, a review dialog or a report.
 */
using com.mivenia.core;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.common.ribbon;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.dialog.anwendungsdialog.person.eximp;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dialog.anwendungsdialog.tipps;
using com.mivenia.family.dialog.management;
using com.mivenia.family.files;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.family.service.picdb;
using com.mivenia.family.service.pictures;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.message;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Framework = com.mivenia.framework.common.Application;

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
	public sealed partial class Hauptdialog : DialogBase, ICurrentBoService, IDialogService, IApplicationService, IToolStripService, IMenuService {

		#region Export

		/// <summary>
		/// Returns true only when the active dialog (if it can save) saved successfully and no
		/// person references an unavailable photo. Any missing photo makes it return false after
		/// the user has dealt with the list, so the caller has to start the export again.
		/// </summary>
		private bool BackupFamilyStructure()
		{
			ISave savableDialog = DialogManager.Instance.ActiveDialog as ISave;

			if (savableDialog != null)
			{
				if (!savableDialog.SaveDialog())
					return false;
			}

			List<UnavailablePhoto> unavailablePhotos;

			// The scan over every person's pictures can take a while, so a wait cursor is shown
			// for just that call.
			using (Suspender.ShowSandTimer(this))
			{
				unavailablePhotos = PhotoAvailability.Find(_personService.PersonList, _personService.PictureService);
			}

			if (unavailablePhotos.Count != 0)
			{
				using (UnavailablePhotosDialog dialog = new UnavailablePhotosDialog(unavailablePhotos, ApplicationResourceIds.ExportTitle, false))
				{
					dialog.ShowDialog(this);
					// Removing references changes person data, so the first affected person is
					// selected and the person list refreshed; otherwise only the photo the user
					// picked is navigated to.
					if (dialog.RemovePhotos != null && dialog.RemovePhotos.Count > 0)
					{
						foreach (UnavailablePhoto unavailablePhoto in dialog.RemovePhotos)
						{
							PhotoAvailability.RemoveReference(unavailablePhoto.Provider, unavailablePhoto.Locator);
						}
						_personService.OnPersonSelected(dialog.RemovePhotos[0].Person);
						PersonListChanged();
					}
					else if (dialog.SelectedPhoto != null)
					{
						_personService.OnPersonSelected(dialog.SelectedPhoto.Person);
					}
				}

				// Still false after removals: the export is not continued with the corrected data
				// in the same call.
				return false;
			}
			return true;
		}

		#endregion Export

		#region Import/Export persons
		private readonly BackgroundWorker m_ImportPersonBackgroundWorker = new BackgroundWorker();

		/// <summary>
		/// Resets the duplicate-name error count before each run so RunWorkerCompleted reports only
		/// this run's errors.
		/// </summary>
		private void ImportPersonBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				m_ImpExpPersonErrors = 0;
				ImportPersonBackgroundWorker_DoWork_Invoke(sender);
			}
		}
		/// <summary>
		/// When called on the worker thread, it re-posts itself to the tree view's UI thread and
		/// blocks in EndInvoke until that call finishes. The loop therefore runs on the UI thread
		/// while the worker only waits.
		/// </summary>
		private void ImportPersonBackgroundWorker_DoWork_Invoke(object sender)
		{
			using (LogManager.GetTracer(log))
			{
				if (treeViewPersons.InvokeRequired)
				{
					IAsyncResult res = treeViewPersons.BeginInvoke(new ThreadImpExpPersonsDelegate(ImportPersonBackgroundWorker_DoWork_Invoke), new object[] { sender });
					treeViewPersons.EndInvoke(res);
					return;
				}

				// Disabled for the duration; ImportPersonBackgroundWorker_RunWorkerCompleted
				// re-enables it only while a database connection exists.
				GetCommand(ApplicationConstants.Commands.Import).Status = CommandStatus.Disabled;

				// Exceptions are caught here on the UI thread and kept, so the completion handler
				// reads this field when e.Error is null.
				m_ImpExpPersonException = null;
				try
				{
					ImportPersonBackgroundWorker_DoWork();
				}
				catch (System.Exception ee)
				{
					m_ImpExpPersonException = ee;
					log.Error("{Hauptdialog.ImportPersonBackgroundWorker_DoWork_Invoke}: " + ee);
				}
			}
		}

		private void StartPersonImportDialog()
		{
			using (LogManager.GetTracer(log))
			{
				m_ProgressWindow.Caption = ResourceManager.GetLabel(ApplicationResourceIds.ImportIProgressMessage);
				m_ProgressWindow.CancelMethod = CancelBackgroundThreads;

				// Counts the persons not excluded in the review dialog. Progress advances once per
				// m_PersonCountWeight persons, so the bar has about 100 steps. With 250 persons
				// the weight is 250/100 = 2 and Maximum is 250/2 = 125. With 80 persons the weight
				// is 1 and Maximum is 80.
				int countImportPersons = _personService.PersonList.Count() - m_PersonBlackList.Count;
				// nach 1% des Gesamttasks ist ein Schritt getan:
				m_PersonCountWeight = countImportPersons > 100 ? countImportPersons / 100 : 1;
				m_ProgressWindow.Maximum = countImportPersons / m_PersonCountWeight;

				m_ActualPersonCount = 0;
				// Removing before adding keeps a single subscription when this setup runs more
				// than once.
				m_ProgressWindow.ProgressCancelled -= ImportPersonCancelWindow_ProgressCancelled;
				m_ProgressWindow.ProgressCancelled += ImportPersonCancelWindow_ProgressCancelled;
			}
		}

		/// <summary>
		/// m_ProgressWindow is assigned by the using statement, so the helpers and the cancel
		/// handler refer to this window until it is disposed at the end of the block.
		/// </summary>
		private void ImportPersonBackgroundWorker_DoWork()
		{
			using (LogManager.GetTracer(log))
			{
				using (m_ProgressWindow = MessageService.StartProgress(this))
				{
					StartPersonImportDialog();

					// Keyed by Rufname + "_" + Nachname with the full name as value, so a second
					// person with the same key can be detected and logged against the first.
					Dictionary<string, string> doubles = new Dictionary<string, string>();
					m_CancelAction = false;
					m_PersonChanges.Clear();
					LogManager.RecordOperationCheckpoint("ImportPersonBackgroundWorker_DoWork_Before_LoadNodes");
					// The reference set passed to each Export call. It contains the tree's persons
					// resolved by id, with nulls dropped, together with the non-excluded persons
					// of PersonList. Union removes entries that appear in both.
					List<IPerson> allPersons = Core.AllPersons.Select(id => _personService.GetPerson(id)).
						Where(nd => nd != null).Union(_personService.PersonList.Except(m_PersonBlackList)).ToList();


					foreach (IPerson person in _personService.PersonList)
					{
						if (!m_PersonBlackList.Contains(person))
						{
							// A repeated key raises m_ImpExpPersonErrors and logs both names. The
							// entry is then overwritten with the current name, and this person
							// still reaches Export below.
							if (doubles.ContainsKey(person.Rufname + "_" + person.Nachname))
							{
								m_ImpExpPersonErrors++;
								log.Error("Person-Name-Doublette: " + doubles[person.Rufname + "_" + person.Nachname] + ", " + person.Name + " identisch, wird übergangen.");
							}
							doubles[person.Rufname + "_" + person.Nachname] = person.Name;
							Location location = person.PrimaryAddress != null ? _locationService.GetLocation(person.PrimaryAddress.LocationId) as Location : null;
							// A failed export throws. That ends the loop, and the exception
							// reaches the catch in ImportPersonBackgroundWorker_DoWork_Invoke.
							if (!DatabaseImageTransfer.Export(person, location, allPersons, _personService.PictureService))
								throw new InvalidOperationException("Unable to import person "+person.Name);
							// Cancellation is checked only after the current person's export, so a
							// person that has started is always finished.
							if (m_ImportPersonBackgroundWorker.CancellationPending)
							{
								break;
							}
							// The counter counts processed persons, not steps. With weight 2 the
							// window steps on the 2nd, 4th, 6th person, and so on.
							m_ActualPersonCount++;
							if (m_ActualPersonCount % m_PersonCountWeight == 0)
							{
								m_ProgressWindow.PerformStep(person.Name);
							}
						}
					}

					// Nicht importierte Personen suchen für das Review-Fenster
					LogManager.RecordOperationCheckpoint("ImportPersonBackgroundWorker_DoWork_After_CompareNodes");
					// Collects review entries for tree persons that are missing from m_Nodes, the
					// list built by StartPersonExportDialog.
					foreach (string nodeId in Core.AllPersons)
					{
						IPerson node = _personService.GetPerson(nodeId);

						if (! m_Nodes.Contains(node))
						{
							m_PersonChanges.Add(new PersonReview(node));
						}
					} // for review of non imported persons
				} // dispose of ProgressWindow
			}
		}

		/// <summary>
		/// Prepares the person run and returns false if the user declines the review. It fills
		/// m_Nodes from the tree and lists every person as New or Update. On acceptance, the review
		/// dialog's exclusion list and counts are copied into the fields that the worker and the
		/// completion messages read.
		/// </summary>
		private bool StartPersonExportDialog()
		{
			using (LogManager.GetTracer(log))
			{
				m_Nodes = new List<IPerson>();
				m_PersonChanges = new List<PersonReview>();

				// 1. load persons from tree
				foreach (string nodeId in Core.AllPersons)
				{
					IPerson node = _personService.GetPerson(nodeId);
					m_Nodes.Add(node);
				}

				// 2. compare tree and mivenia database, for all persons: identify changes
				foreach (IPerson person in _personService.PersonList)
				{
					// A person already present among the tree nodes is shown as an update; any
					// other person is shown as new.
					PersonReview pm = new PersonReview(person);
					pm.Operation = m_Nodes.Contains(person) ?
						ApplicationResourceIds.General_Update :
						ApplicationResourceIds.General_New;
					m_PersonChanges.Add(pm);
				}

				if (m_PersonChanges.Any())
				{
					// Any answer other than Yes discards the review list and zeroes the counters,
					// so no stale counts appear in a later message.
					if (DlgReviewExportedPersons.ReviewExportedPersons(m_PersonChanges) != System.Windows.Forms.DialogResult.Yes)
					{
						m_PersonChanges.Clear();
						m_PersonUpdateCount = 0;
						m_PersonInsertCount = 0;
						m_PersonSkipCount = 0;
						return false;
					}
					// The blacklist replaces any earlier one. Both StartPersonImportDialog's count
					// and the worker loop skip these persons.
					m_PersonBlackList = DlgReviewExportedPersons.Blacklist;
					m_PersonUpdateCount = DlgReviewExportedPersons.CountUpdatedPersons;
					m_PersonInsertCount = DlgReviewExportedPersons.CountCreatedPersons;
					m_PersonSkipCount = DlgReviewExportedPersons.CountTouchedPersons;
				}
				else
				{
					// With no persons at all no dialog is shown, and an empty blacklist keeps
					// later Count and Contains calls valid.
					m_PersonBlackList = new List<IPerson>();
				}
				return true;
			}
		}

		/// <summary>
		/// Unsubscribes itself, so one cancel sets m_CancelAction once. The completion handler
		/// reads the flag to choose the cancel message.
		/// </summary>
		private void ImportPersonCancelWindow_ProgressCancelled()
		{
			using (LogManager.GetTracer(log))
			{
				m_ProgressWindow.ProgressCancelled -= ImportPersonCancelWindow_ProgressCancelled;
				m_CancelAction = true;
			}
		}

		/// <summary>
		/// Picks exactly one message in priority order: an exception from the worker or the
		/// UI-thread run, then user cancel, then duplicate-name errors, then success. Two duplicate
		/// names and no exception, for example, give the warning with the count 2.
		/// </summary>
		private void ImportPersonBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				m_ProgressWindow.ProgressCancelled -= ImportPersonCancelWindow_ProgressCancelled;

				// Person-changed events for this worker are switched back on here in every case,
				// including errors and cancel.
				_personService.EnablePersonChangedEventsFor(sender as BackgroundWorker, true);

				if (((DallaNorApplication)Framework.Instanz).IsDbConnected)
					GetCommand(ApplicationConstants.Commands.Import).Status = CommandStatus.Enabled;					// wieder ein

				// ERROR, if occurred
				Exception error = e.Error ?? m_ImpExpPersonException;

				if (error != null)
				{
					MessageService.ShowWarningBoxPlain(
						ResourceManager.GetLabel(ApplicationResourceIds.Warning),
						error.Message +
							Environment.NewLine +
							ResourceManager.GetLabel(ApplicationResourceIds.Todo6));
				}
				// CANCELED by user
				else if (m_CancelAction)
				{
					MessageService.ShowMessageBoxPlain(
						ResourceManager.GetLabel(ApplicationResourceIds.Warning),
						ResourceManager.GetLabel(ApplicationResourceIds.Todo7) + Environment.NewLine +
							Environment.NewLine +
							ResourceManager.GetLabel(ApplicationResourceIds.Todo8) +
							Environment.NewLine +
							ResourceManager.GetLabel(ApplicationResourceIds.LocationRemove)
							);
				}

				// REVIEW, if errors occurred or not successfull
				else if (m_ImpExpPersonErrors > 0)
				{
					MessageService.ShowWarningBoxPlain(
						ResourceManager.GetLabel(ApplicationResourceIds.Warning),
						ResourceManager.GetLabel(ApplicationResourceIds.Todo10) +
							Environment.NewLine +
							Environment.NewLine
							+ ResourceManager.GetLabel(ApplicationResourceIds.Todo11)
						+ m_ImpExpPersonErrors.ToString()
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.ImportPersonsCheckMessage)
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.Todo6)
						+ Environment.NewLine
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.Todo12)
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.Todo13)
						+ m_PersonSkipCount.ToString()
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.ImportPersonsTotalMessage)
						+ m_PersonBlackList.Count.ToString()
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.ImportPersonsAddedMessage)
						+ m_PersonInsertCount.ToString()
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.ImportPersonsUpdatedMessage)
						+ m_PersonUpdateCount.ToString());
				}
				// UNITE success message
				else
				{
					MessageService.ShowMessageBoxPlain(
						ResourceManager.GetLabel(ApplicationResourceIds.Warning),
						ResourceManager.GetLabel(ApplicationResourceIds.Todo14) +
							Environment.NewLine +
							Environment.NewLine +
						ResourceManager.GetLabel(ApplicationResourceIds.Todo12)
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.Todo13)
						+ m_PersonSkipCount.ToString()
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.ImportPersonsTotalMessage)
						+ m_PersonBlackList.Count.ToString()
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.ImportPersonsAddedMessage)
						+ m_PersonInsertCount.ToString()
						+ Environment.NewLine
						+ ResourceManager.GetLabel(ApplicationResourceIds.ImportPersonsUpdatedMessage)
						+ m_PersonUpdateCount.ToString());
				}
			}
		}

		// Export Person
		private void ExportPersonBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the worker thread and hands straight over to the marshaling method.
			ExportPersonBackgroundWorker_DoWork_Invoke(sender);
		}
		/// <summary>
		/// Uses the same self re-posting as the other job. The family-database scan runs on the UI
		/// thread while the worker waits in EndInvoke.
		/// </summary>
		private void ExportPersonBackgroundWorker_DoWork_Invoke(object sender)
		{
			using (LogManager.GetTracer(log))
			{
				if (treeViewPersons.InvokeRequired)
				{
					IAsyncResult res = treeViewPersons.BeginInvoke(new ThreadImpExpPersonsDelegate(ExportPersonBackgroundWorker_DoWork_Invoke), new object[] { sender });
					treeViewPersons.EndInvoke(res);
					return;
				}

				GetCommand(ApplicationConstants.Commands.Export).Status = CommandStatus.Disabled;

				// A fresh list per run; ExportPersonCancelWindow_ProgressFinished decides from its
				// count whether the review dialog opens.
				m_PersonChanges = new List<PersonReview>();
				// Person-changed events for this worker stay off while the scan runs and are
				// switched back on in ExportPersonBackgroundWorker_RunWorkerCompleted.
				_personService.EnablePersonChangedEventsFor(sender as BackgroundWorker, false);
				ExportPersonsBackgroundWorker_Process();
			}
		}

		private void StartPersonExportProgressDialog()
		{
			using (LogManager.GetTracer(log))
			{
				m_ProgressWindow.Caption = ResourceManager.GetLabel(ApplicationResourceIds.ExportActionLabel);
				m_ProgressWindow.CancelMethod = CancelBackgroundThreads;

				// The weight is based on the tree's person count, not on the database's. Steps are
				// counted per database person in the loop.
				int countExportPersons = Core.CountAllPersons;
				// nach 1% des Gesamttasks ist ein Schritt getan:
				m_PersonCountWeight = countExportPersons > 100 ? countExportPersons / 100 : 1;
				m_ProgressWindow.Maximum = countExportPersons / m_PersonCountWeight;

				m_ActualExportPersonCount = 0;
				// Added without a prior removal. The handler removes itself when it runs, and the
				// catch in ExportPersonsBackgroundWorker_Process removes it on failure.
				m_ProgressWindow.ProgressFinished += ExportPersonCancelWindow_ProgressFinished;
			}
		}

		/// <summary>
		/// Reads the family database and builds a preview for each database person whose first and
		/// last name match no person in the service. Only non-null previews are kept, while preview
		/// problems go into a report created fresh for each run.
		/// </summary>
		private void ExportPersonsBackgroundWorker_Process()
		{
			using (LogManager.GetTracer(log))
			{
				using (m_ProgressWindow = MessageService.StartProgress(this))
				{
					using (SimpleContext.Define("event targeted"))
					{
						StartPersonExportProgressDialog();
						m_ReportPersonException = new DatabaseImportReport();

						try
						{
							FamilyDatabase fdb = Core.ReadFamilyDatabase();

							m_PersonChanges.Clear();

							foreach (FamilyDatabasePerson pp in fdb.Persons.Values)
							{
								// Matching is by first and last name only, so a person already
								// known under that pair never gets a preview.
								if (_personService.GetPerson(pp.FirstName, pp.LastName) == null)
								{
									PersonReview pm = DatabasePersonImport.Preview(_personService, fdb, pp, m_ReportPersonException);
									if (pm != null)
									{
										m_PersonChanges.Add(pm);
									}
								}
								// Checked after each database person; the previews collected so
								// far stay in m_PersonChanges for the review.
								if (m_ExportBackgroundWorker.CancellationPending)
								{
									break;
								}
								m_ActualExportPersonCount++;
								if (m_ActualExportPersonCount % m_PersonCountWeight == 0)
								{
									m_ProgressWindow.PerformStep("");
								}

							}
						}
						catch
						{
							// On failure, the finished handler is detached and the previews
							// dropped before rethrowing, so no review or success box follows a
							// failed scan.
							m_ProgressWindow.ProgressFinished -= ExportPersonCancelWindow_ProgressFinished;
							m_PersonChanges.Clear();
							throw;
						}
					}
				}
			}
		}

		private void ExportPersonDocumentReview()
		{
			using (LogManager.GetTracer(log))
			{
				DlgReviewImportedPersons.ReviewImportedPersons(m_PersonChanges, _personService, GetService<IPersonCommand>(), m_ReportPersonException);
			}
		}

		/// <summary>
		/// Runs once per subscription and shows one result. Previews open the review dialog;
		/// failing that, a report with issues is shown; otherwise an information box appears.
		/// </summary>
		private void ExportPersonCancelWindow_ProgressFinished()
		{
			using (LogManager.GetTracer(log))
			{
				m_ProgressWindow.ProgressFinished -= ExportPersonCancelWindow_ProgressFinished;
				if (m_PersonChanges.Count > 0)
				{
					ExportPersonDocumentReview();
				}
				else if (m_ReportPersonException != null && m_ReportPersonException.Issues.Count > 0)
				{
					DatabaseImportReportDialog.Show(m_ReportPersonException, this);
				}
				else
				{
					MessageService.ShowInfoBox(ApplicationConstants.MIVENIA_FAMILY_COMPANY, ApplicationResourceIds.Todo15);
				}
			}
		}


		/// <summary>
		/// Logs a failure and adds it to the run's report, creating one if none exists. The report
		/// is marked aborted and shown, and the Export command is re-enabled only while connected.
		/// </summary>
		private void ExportPersonBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				_personService.EnablePersonChangedEventsFor(sender as BackgroundWorker, true);
				// ERROR, if occurred
				if (e.Error != null)
				{
					log.Error("{Hauptdialog.ImportPersonBackgroundWorker_RunWorkerCompleted} ", e.Error);

					m_ReportPersonException = m_ReportPersonException ?? new DatabaseImportReport();
					m_ReportPersonException.Aborted = true;
					m_ReportPersonException.Add("", ApplicationResourceIds.ImportPersonError, new string[0], new string[0], e.Error);
					DatabaseImportReportDialog.Show(m_ReportPersonException, this);
				}
				if (((DallaNorApplication)Framework.Instanz).IsDbConnected) GetCommand(ApplicationConstants.Commands.Export).Status = CommandStatus.Enabled;
			}
		}
		#endregion Import/Export persons

		#region Resizing

		/// <summary>
		/// Suspends layout once per interactive resize and, when the form is visible with a handle,
		/// switches its drawing off. The handle is recorded so that OnResizeEnd turns drawing back
		/// on for that same window.
		/// </summary>
		protected override void OnResizeBegin(EventArgs e)
		{
			base.OnResizeBegin(e);
			if (m_ResizeLayoutSuspended || IsDisposed || Disposing)
				return;

			SuspendLayout();
			m_ResizeLayoutSuspended = true;
			// Layout stays suspended even when redraw is not switched off, so OnResizeEnd always
			// has a matching ResumeLayout.
			if (m_RedrawSuspended || !IsHandleCreated || !Visible)
				return;

			m_RedrawSuspendedHandle = Handle;
			m_RedrawSuspended = true;
			// WM_SETREDRAW off
			SendMessage(m_RedrawSuspendedHandle, 11, IntPtr.Zero, IntPtr.Zero);
		}

		protected override void OnResizeEnd(EventArgs e)
		{
			try
			{
				if (m_ResizeLayoutSuspended)
				{
					m_ResizeLayoutSuspended = false;
					ResumeLayout(true);
				}
				base.OnResizeEnd(e);
			}
			finally
			{
				// The field is cleared before resuming, so a second OnResizeEnd, or one after an
				// exception, does not resume drawing twice.
				IntPtr windowHandle = m_RedrawSuspendedHandle;
				m_RedrawSuspendedHandle = IntPtr.Zero;
				if (windowHandle != IntPtr.Zero)
				{
					ResumeRedraw(windowHandle);
				}
			}
		}

		private void ResumeRedraw(IntPtr windowHandle)
		{
			m_RedrawSuspended = false;
			// The flag is cleared even when nothing is sent, so WndProc can suspend again later.
			// Messages go only to a handle that still belongs to this live form.
			if (!IsHandleCreated || Handle != windowHandle || IsDisposed || Disposing)
				return;

			// WM_SETREDRAW on
			SendMessage(windowHandle, 11, new IntPtr(1), IntPtr.Zero);
			// RDW_INVALIDATE | RDW_ERASE | RDW_FRAME | RDW_ALLCHILDREN
			RedrawWindow(windowHandle, IntPtr.Zero, IntPtr.Zero, 1157u);
		}

		/// <summary>
		/// Wraps ordinary size messages in a redraw-off and redraw-on pair, with the finally block
		/// making sure drawing is restored. While an interactive resize already holds redraw off,
		/// m_RedrawSuspended passes the message straight through.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// WM_SIZE, unless minimized
			if (m.Msg != 5 || m.WParam.ToInt32() == 1 || m_RedrawSuspended || !Visible || IsDisposed || Disposing)
			{
				base.WndProc(ref m);
				return;
			}

			IntPtr windowHandle = m.HWnd;
			m_RedrawSuspended = true;
			SendMessage(windowHandle, 11, IntPtr.Zero, IntPtr.Zero);
			try
			{
				base.WndProc(ref m);
			}
			finally
			{
				ResumeRedraw(windowHandle);
			}
		}

		#endregion Resizing

		#region Startup

		/// <summary>
		/// Until startup completes the form is fully transparent, so it can become visible without
		/// showing a half-built window. WinForms clamps Opacity values above 1.0, so 100 means
		/// fully opaque.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			Opacity = m_StartupCompleted ? 100 : 0;
			base.SetVisibleCore(value);
		}

		/// <summary>
		/// Disables the timer first so the body runs only once. The flag is set before Visible
		/// becomes true, so SetVisibleCore then applies full opacity.
		/// </summary>
		private void StartupTimer_Tick(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				m_StartupTimer.Enabled = false;
				// Changing Width produces a size change, which passes through the WndProc size
				// handling above.
				Width += 5;
				DlgApplicationTipp.ShowTipps(true);
				m_Splash.CloseSplash();
				m_StartupCompleted = true;
				Visible = true;
			}
		}

		/// <summary>
		/// Passing no splash makes the main constructor create its own, which it shows unless the
		/// application runs in debug mode.
		/// </summary>
		public Hauptdialog(Id applicationId) : this(applicationId, null)
		{
		}

		/// <summary>
		/// Its CancellationPending flag ends the database scan loop in
		/// ExportPersonsBackgroundWorker_Process.
		/// </summary>
		private readonly BackgroundWorker m_ExportBackgroundWorker = new BackgroundWorker();
		private readonly BackgroundWorker m_BackgroundWorker1 = new BackgroundWorker();
		private readonly BackgroundWorker m_BackgroundWorker2 = new BackgroundWorker();
		private readonly BackgroundWorker m_BackgroundWorker3 = new BackgroundWorker();
		private readonly List<ToolStrip> m_ToolStrips = new List<ToolStrip>();

		/// <summary>
		/// Skips all setup in the designer. Otherwise it reuses or creates the splash, forces
		/// ApplicationCommands' static initialisation before the controls are built, and publishes
		/// this form's controls and navigation on the application object. It also registers with
		/// the dialog manager and wires the event handlers.
		/// </summary>
		public Hauptdialog(Id applicationId, DlgSplash splash)
		{
			using (NoLogContext.Silence())
			{
				using (LogManager.GetTracer(log))
				{
					if (!IsRunningInDesigner)
					{
						m_StartupCompleted = false;
						m_Splash = splash ?? new DlgSplash();
						if (splash == null && !((DallaNorApplication)Framework.Instanz).Debug)
						{
							m_Splash.ShowSplash();
						}
						m_Splash.UpdateVersion();
						RuntimeHelpers.RunClassConstructor(typeof(ApplicationCommands).TypeHandle);
						InitializeComponent();
						PersonTreeIcons.Create(personTreeImageList);
						LocationTreeIcons.Create(locationTreeImageList);
						AddMenuAndToolStrip(false);
						MinimumSize = new Size(1080, 740);

						DallaNorApplication application = (DallaNorApplication)Framework.Instanz;
						application.ApplicationWideIconList = applicationImageList;
						application.StatusBarProgress = statusBarProgress;
						application.StatusBarCancel = statusBarCancel;
						application.PersonNavigation = new PersonNavigation(new PersonTreeView(treeViewPersons), Framework.Instanz.GetRootService<IResourceManager>());
						application.LocationNavigation = new LocationNavigation(new LocationTreeView(treeViewLocations), Framework.Instanz.GetRootService<IResourceManager>());
						application.MainDialog = this;

						DialogManagerBase.Instanz.ServiceRegisteredEvent += ShowService;
						OnlineStateChanged += OnIsOnlineChanged;
						// The node is added only when unknown, so this form is never registered
						// twice under the application id.
						if (!DialogManager.Instance.IsKnownNode(Id))
						{
							DialogManager.Instance.AddChild(applicationId, Id);
						}
						DialogManager.Instance.CurrentDialogPositionChanged += OnCurrentDialogChanged;
						DialogManagerBase.Instanz.InfoPanelSizeChanged += OnMinimizeBoxStateChanged;
						DialogManager.Instance.NavigationHistoryChanged += OnHistoryChangedInTabbedView;
						FileNames.RecentFileChanged += UpdateTitle;

						_DialogPanel.Paint += OnBorderPanelPaint;
						_mainSplitContainer.Panel1.Paint += OnBorderPanel2Paint;
						m_DialogWechselService = new DialogWechselService(_DialogPanel);
						RegisterService<IDialogWechselService>(m_DialogWechselService);

						Load += Hauptdialog_Load;
						Closing += Hauptdialog_FormClosing;

						_DialogPanel.AllowDrop = true;
						_DialogPanel.DragEnter += OnDragEnter;
						_DialogPanel.DragDrop += OnDragDrop;

						treeViewPersons.DrawMode = TreeViewDrawMode.OwnerDrawText;
						treeViewPersons.DrawNode += PersonTree_DrawNode;
						treeViewPersons.MouseHover += PersonTree_MouseHover;

						dgvEgonomy.MouseMove += OnGridMouseDown;
						dgvEgonomy.DoubleClick += OndgvEgonomy_CellDoubleClick;
						dgvEgonomy.MouseUp += OndgvEgonomy_MouseDown;
						dgvEgonomy.KeyDown += OnReturnKeyDown;

						txtName.TextChanged += OntxtName_TextChanged;
						txtFirstName.TextChanged += OnFilterFirstNameTextChanged;
						txtNotes.TextChanged += OnFilterNotesTextChanged;
						txtName.KeyDown += OntxtName_KeyDown;
						txtFirstName.KeyDown += OntxtName_KeyDown;
						txtNotes.KeyDown += OntxtName_KeyDown;

						_mainSplitContainer.SplitterMoved += ContainerLeftPanelSplitterMoved;

						m_RibbonCaptions = new RibbonCaptions(this);
						m_Printer = new Printer(this);
					}
				}
			}
		}

		#endregion Startup

		/// <summary>
		/// Stores the name in m_FileToOpen before OpenFileFileMenu runs, so the open goes through
		/// the same path as the file menu.
		/// </summary>
		public void OpenFile(string fileName)
		{
			using (LogManager.GetTracer(log))
			{
				m_FileToOpen = fileName;
				OpenFileFileMenu();
			}
		}
	}
}
