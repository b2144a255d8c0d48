/*
 * Keeps the main window's ribbon, classic menus, tool bars and command statuses in line with
 * application events: the connection state, the navigation histories of the person, location,
 * browser and tabbed views, the current person, location and dialog, message counts and trace
 * entries. It also opens the file the program starts with. If that fails, it works through the
 * recent-file list, dropping files that fail to load. Handlers that touch a sub-dialog's commands
 * first look up its instance id through DialogManagerBase.Instanz and return when that dialog has
 * not been created. The fields _nErrors and _nWarnings carry the last counts between calls, so the
 * info boxes for a first error or warning are not shown again while the count stays up.
 */
namespace com.mivenia.family.dialog.anwendungsdialog.main
{
	using com.mivenia.family.businessobjects.location;
	using com.mivenia.family.dialog.management;
	using com.mivenia.framework.gui.service;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Drawing;
	using System.Windows.Forms;
	using com.mivenia.framework.common;
	using com.mivenia.framework.common.logging;
	using com.mivenia.framework.common.services.interfaces;
	using com.mivenia.framework.gui.dialog;
	using com.mivenia.family.application;
	using com.mivenia.family.businessobjects.person;
	using com.mivenia.family.businessobjects.person.interfaces;
	using com.mivenia.family.dialog.anwendungsdialog.common;
	using com.mivenia.family.dialog.anwendungsdialog.navigation;
	using com.mivenia.family.files;
	using com.mivenia.family.Properties;
	using com.mivenia.family.service.interfaces;
	using com.mivenia.family.service.navigation;
	using com.mivenia.framework.common.navigation;
	using com.mivenia.framework.gui.command;
	using Elegant.Ui;
	using Application = com.mivenia.framework.common.Application;
	using Theme = com.mivenia.family.dialog.anwendungsdialog.common.Theme;

	/// <summary>
	/// The hauptdialog.
	/// </summary>
	public sealed partial class Hauptdialog : DialogBase,
											  ICurrentBoService, IDialogService, IApplicationService, IToolStripService, IMenuService
	{
		#region Public / Constructors
		/// <summary>
		/// Refills the ribbon's recent-documents control from FileNames.RecentFiles in the list's
		/// own order. OnRecentDocumentClick calls it after every open, so the control also drops a
		/// file that OpenRecentFile removed from the list.
		/// </summary>
		public void RebuildLastRecentFilesInRibbon()
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Clearing first keeps repeated rebuilds from duplicating entries.
				_recentFilesControlForRibbon.Items.Clear();

				foreach (object file in FileNames.RecentFiles)
				{
					_recentFilesControlForRibbon.Items.Add(file);
				}
			}
		}
		#endregion

		#region Private
		/// <summary>
		/// Brings the search strip, the picture-database tab, the online/offline groups and the four connection commands into
		/// line with the connection state; the two groups are always set to opposite visibility.
		/// </summary>
		void OnConnectState(bool bIsConnected)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				var connectState = (bIsConnected) ? Resources.Common_ConnectedModeActive : Resources.Common_OfflineModeActive;
				log.Info("OnConnectState() '" + connectState);

				_searchToolStrip.Enabled = bIsConnected;
				ribbonTabCloudDownload.Enabled = bIsConnected;
				_groupOnline.Visible = bIsConnected;
				_groupOffline.Visible = !bIsConnected;
				// All four connection commands get the same status: enabled only while connected.
				GetCommand(RESTful_CONNECTED).Status = bIsConnected ? CommandStatus.Enabled : CommandStatus.Disabled;
				GetCommand(RESTful_OFFLINE).Status = bIsConnected ? CommandStatus.Enabled : CommandStatus.Disabled;
				GetCommand(RESTful_FORCE_CONNECTED).Status = bIsConnected ? CommandStatus.Enabled : CommandStatus.Disabled;
				GetCommand(RESTful_FORCE_OFFLINE).Status = bIsConnected ? CommandStatus.Enabled : CommandStatus.Disabled;

			}
		}

		/// <summary>
		/// Updates the person dialog's back and forward commands, the ribbon's history menus, the
		/// classic Verlauf and Personenverlauf menus, the history combo and the message service
		/// from one history change.
		/// </summary>
		void OnHistoryChangedInPersonView(HistoryChangedArgs<IPerson> args)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				DialogInstanceId personViewId =
					DialogManagerBase.Instanz.GetIdForDialogName(Ressource.DIALOG_NAME_PERSON);
				// Until the dialog has been created there are no commands to update.
				if (personViewId == null)
				{
					return;
				}

				// A command is enabled only when its side of the history has at least one entry.
				GetCommandOfDialog(Kommando.INFO_PANEL_NAVIGATION_BACK, personViewId).Status =
					(args.BackItems.Any()
						? CommandStatus.Enabled
						: CommandStatus.Disabled);
				GetCommandOfDialog(Kommando.INFO_PANEL_NAVIGATION_FORWARD, personViewId).Status =
					(args.ForwardItems.Any()
						? CommandStatus.Enabled
						: CommandStatus.Disabled);


				// Only history entries that implement IShortDisplay reach the menus; OfType drops
				// the others, so a menu can be shorter than the history it shows. An entry runs the
				// ribbon's Vorige/Nächste Person, whose button the menu hangs on, its number of steps far.
				DialogNavigationHelper.BuildHistoryMenu(_btnInfoPanelBackMenu, ApplicationCommands.GotoPreviousPerson.Name,
														args.BackItems.OfType<IShortDisplay>());
				DialogNavigationHelper.BuildHistoryMenu(_btnInfoPanelForwardMenu, ApplicationCommands.GotoNextPerson.Name,
														args.ForwardItems.OfType<IShortDisplay>());
				// The classic menu shows the same entries: Verlauf the persons before, Personenverlauf
				// and the tool bar's combo those before and after.
				IEnumerable<string> back = args.BackItems.OfType<IShortDisplay>().Select(p => p.ShortDisplay);
				// Both drop-downs are cleared before refilling, because the back entries go into
				// both and Personenverlauf also gets the forward entries appended. Example: back
				// [A, B], forward [C] gives Verlauf A(1), B(2) and Personenverlauf A(1 back), B(2
				// back), C(1 forward).
				historyToolStripMenuItem.DropDownItems.Clear();
				backOrForwardPersonToolStripMenuItem.DropDownItems.Clear();
				AddHistoryItems(historyToolStripMenuItem.DropDownItems, back, n => GotoPersonInHistory(Kommando.INFO_PANEL_NAVIGATION_BACK, n));
				AddHistoryItems(backOrForwardPersonToolStripMenuItem.DropDownItems, back, n => GotoPersonInHistory(Kommando.INFO_PANEL_NAVIGATION_BACK, n));
				AddHistoryItems(backOrForwardPersonToolStripMenuItem.DropDownItems, args.ForwardItems.OfType<IShortDisplay>().Select(p => p.ShortDisplay),
								n => GotoPersonInHistory(Kommando.INFO_PANEL_NAVIGATION_FORWARD, n));
				cboPersonHistory.Items.Clear();
				// The combo takes the very items of the combined menu just built, so it must be
				// filled after that menu.
				cboPersonHistory.Items.AddRange(backOrForwardPersonToolStripMenuItem.DropDownItems.Cast<object>().ToArray());
				backToolStripMenuItem.Enabled = args.BackItems.Any();
				forwardToolStripMenuItem.Enabled = args.ForwardItems.Any();

				// Forward availability is passed before back availability, the reverse of the
				// order used above.
				MessageService.InfoPanelNavigationAllowed(DialogManager.Instance.GetDialog(Ressource.DIALOG_NAME_PERSON),
														  args.ForwardItems.Any(),
														  args.BackItems.Any());
			}

		}

		/// <summary>
		/// Updates the browser view's navigation commands and ribbon history menus; the URL strings
		/// are used as menu texts directly.
		/// </summary>
		void OnHistoryChangedInRestView(HistoryChangedArgs<string> args)
		{
			using (var tracer = LogManager.GetTracer(log))
			{

				// Navigation itself depends on the online state, not on the history.
				GetCommand(RESTful_NAVIGATE).Status = IsOnline ? CommandStatus.Enabled : CommandStatus.Disabled;
				GetCommand(RESTful_NAVIGATE_HISTORY_BACK).Status = args.BackItems.Any()
																	? CommandStatus.Enabled
																	: CommandStatus.Disabled;
				GetCommand(RESTful_NAVIGATE_HISTORY_FORWARD).Status = args.ForwardItems.Any()
																		? CommandStatus.Enabled
																		: CommandStatus.Disabled;

				DialogNavigationHelper.BuildHistoryMenu(_restViewBackMenuButton, ApplicationCommands.GotoPreviousBrowserPage.Name,
														args.BackItems);
				DialogNavigationHelper.BuildHistoryMenu(_restViewForwardMenuButton, ApplicationCommands.GotoNextBrowserPage.Name,
														args.ForwardItems);
			}
		}

		/// <summary>
		/// Does for the location dialog what OnHistoryChangedInPersonView does for the person
		/// dialog, but without the classic menus or combo.
		/// </summary>
		void OnHistoryChangedInLocationView(HistoryChangedArgs<Location> args)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				DialogInstanceId locationViewId =
					DialogManagerBase.Instanz.GetIdForDialogName(Ressource.DIALOG_NAME_LOCATION);
				// Until the dialog has been created there are no commands to update.
				if (locationViewId == null)
				{
					return;
				}

				GetCommandOfDialog(Kommando.LOCATION_NAVIGATION_BACK, locationViewId).Status =
					(args.BackItems.Any()
						? CommandStatus.Enabled
						: CommandStatus.Disabled);
				GetCommandOfDialog(Kommando.LOCATION_NAVIGATION_FORWARD, locationViewId).Status =
					(args.ForwardItems.Any()
						? CommandStatus.Enabled
						: CommandStatus.Disabled);

				DialogNavigationHelper.BuildHistoryMenu(_btnLocationNavigatorBackMenu, ApplicationCommands.GotoPreviousLocation.Name,
														args.BackItems.OfType<IShortDisplay>());
				DialogNavigationHelper.BuildHistoryMenu(_btnLocationNavigatorForwardMenu, ApplicationCommands.GotoNextLocation.Name,
														args.ForwardItems.OfType<IShortDisplay>());

				MessageService.InfoPanelNavigationAllowed(DialogManager.Instance.GetDialog(Ressource.DIALOG_NAME_LOCATION),
														  args.ForwardItems.Any(),
														  args.BackItems.Any());
			}
		}


		/// <summary>
		/// Stores the number of recent files to show and hides the recent-files menu item when that
		/// number is zero; any other value, negative included, leaves it visible.
		/// </summary>
		private void SetRecentFilesContextMenu(int count)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				Int_LastFiles = count;
				recentFilesToolStripMenuItem.Visible = count != 0;
			}
		}

		/// <summary>
		/// Only MruMenuItem entries are acted on; any other item type is ignored. The ribbon list
		/// is rebuilt whether or not the file could be read.
		/// </summary>
		private void OnRecentDocumentClick(object sender, RecentDocumentsControlItemClickEventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				var item = e.Item as MruStripMenu.MruMenuItem;
				if (item != null)
				{
					int number = FileNames.RecentFileIndex(item.Filename);
					OpenRecentFile(number, item.Filename);
					RebuildLastRecentFilesInRibbon();
				}
			}
		}

		private void OnRestControlMouseEnter(object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Moving the logo panel to the top-left corner and invalidating it makes it
				// repaint there at once.
				_logoRestViewPanel.Location = new Point(0, 0);
				_logoRestViewPanel.Invalidate();
			}
		}

		/// <summary>
		/// Schließt den View/tabbedView
		/// </summary>
		private void OnMouseLeaveView(object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Only when the ribbon is hidden: the left container shrinks to its top tool strip
				// panel, and the splitter sits just below the menu and that panel. Example: menu
				// 24 px and panel 25 px give a splitter distance of 49.
				if (!_mainRibbon.Visible)
				{
					_toolstripContainerLeft.Height = _toolstripContainerLeft.TopToolStripPanel.Height;
					_mainViewSplitContainer2.SplitterDistance = _menuStrip.Height + _toolstripContainerLeft.TopToolStripPanel.Height;    // Das Menü und die Sessionpanels bleiben sichtbar
				}
			}
		}

		private void OnOfflineViewResize(object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Wenn der OfflineView sichtbar ist und die Applikation nicht minimiert ist, dann wird nach dem öffnen des OfflineView/Tabbedview Kontrolle der Splitter neu gezeichnet
				if (_mainRibbon.Visible && WindowState != FormWindowState.Minimized)
				{
					// The splitter is placed right under the ribbon, so the view below starts
					// where the ribbon ends.
					_mainViewSplitContainer2.SplitterDistance = _mainRibbon.Height;
				}
			}
		}

		/// <summary>
		/// Opens the file given at start if it exists and loads. Otherwise it tries the most recent
		/// file, removing each one that fails and retrying, until one loads or the list yields
		/// nothing. The given file is not removed from the list when it fails.
		/// </summary>
		private void OpenStartFile(string fileNameDoubleClick)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				if (!string.IsNullOrEmpty(fileNameDoubleClick) && System.IO.File.Exists(fileNameDoubleClick))
				{
					var sw = new StartWithFile(fileNameDoubleClick);

					// A StartWithFile that asks for an empty start counts as success without
					// reading any file.
					if (sw.StartEmpty || ReadGedcomFromFile(sw.FileName, false))
					{
						ActivateLoadedProject();
						NaviHome();
						return;
					}
					else
					{
						log.Error(String.Format(Resources.Hauptdialog_Task_LoadFail, fileNameDoubleClick));
					}
				}

				// The loop ends only when RecentFile becomes null or empty, so it relies on
				// RecentFileListRemove changing what RecentFile returns next.
				var googfile = FileNames.RecentFile;
				while (!String.IsNullOrEmpty(googfile))
				{
					var sw = new StartWithFile(googfile);
					if (sw.StartEmpty || ReadGedcomFromFile(sw.FileName, false))
					{
						ActivateLoadedProject();
						NaviHome();
						return;
					}
					else
					{
						log.Error(String.Format(Resources.Hauptdialog_Task_LoadFail, googfile));
						FileNames.RecentFileListRemove(googfile);
					}
					googfile = FileNames.RecentFile;
				}
			}
		}

		/// <summary>
		/// Reads the file directly without StartWithFile, so there is no empty-start case here. A
		/// failed read logs and drops the file from the recent list; a successful one activates the
		/// project and goes to the home view.
		/// </summary>
		private void OpenRecentFile(int number, string filename)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				if (!ReadGedcomFromFile(filename, false))
				{
					log.Error(String.Format(Resources.Hauptdialog_Task_LoadFail, filename));
					FileNames.RecentFileListRemove(filename);
				}
				else
				{
					ActivateLoadedProject();
					NaviHome();
				}
			}
		}


		/// <summary>
		/// Updates the tabbed view's history commands, the ribbon history menus and the tool bar's
		/// dialog history from one history change.
		/// </summary>
		private void OnHistoryChangedInTabbedView(HistoryChangedArgs<DialogNavigationItem> args)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				GetCommand(NAVIGATE_HISTORY_BACK).Status = args.BackItems.Any() ? CommandStatus.Enabled : CommandStatus.Disabled;
				GetCommand(NAVIGATE_HISTORY_FORWARD).Status = args.ForwardItems.Any() ? CommandStatus.Enabled : CommandStatus.Disabled;
				// The ribbon's menus and the tool bar's Verlauf name the dialogs before and after by the
				// captions their info panels show; a ribbon entry runs Voriger/Nächster Dialog its number of steps far.
				IEnumerable<string> back = args.BackItems.Select(i => DialogBase.ResourceManager.GetLabel(i.Dialog.Text));
				IEnumerable<string> forward = args.ForwardItems.Select(i => DialogBase.ResourceManager.GetLabel(i.Dialog.Text));
				DialogNavigationHelper.BuildHistoryMenu(_btnTabbedViewBackMenu, ApplicationCommands.GoPreviousDialog.Name, back);
				DialogNavigationHelper.BuildHistoryMenu(_btnTabbedViewForwardMenu, ApplicationCommands.GoNextDialog.Name, forward);
				// The tool bar drop-down lists the back entries first, then the forward ones, each
				// numbered from 1.
				tsBtnDialogHistory.DropDownItems.Clear();
				AddHistoryItems(tsBtnDialogHistory.DropDownItems, back, n => NaviBackward(n));
				AddHistoryItems(tsBtnDialogHistory.DropDownItems, forward, NaviForward);
			}
		}

		/// <summary>
		/// Adds an entry of the classic menu or tool bar per history entry, numbered as
		/// BuildHistoryMenu numbers the ribbon's: the n-th entry goes n steps.
		/// </summary>
		private static void AddHistoryItems(ToolStripItemCollection items, IEnumerable<string> entries, Action<int> gotoEntry)
		{
			// Counts entries, so the first entry is 1 step, the second 2, and so on.
			int steps = 0;
			foreach (string entry in entries)
			{
				// Copying into n gives each click handler its own value. Capturing steps itself
				// would make every entry go as far as the last one; with three entries, all three
				// would go 3 steps.
				int n = ++steps;
				items.Add(entry, null, (sender, e) => gotoEntry(n));
			}
		}

		/// <summary>
		/// Runs the person dialog's step through its history as its own tool bar does, steps persons
		/// far.
		/// </summary>
		private void GotoPersonInHistory(string commandName, int steps)
		{
			// Looks up the person dialog's id without a null check, unlike the history handlers.
			var command = GetCommandOfDialog(commandName, DialogManagerBase.Instanz.GetIdForDialogName(Ressource.DIALOG_NAME_PERSON));
			// The context object from Context(steps) is disposed once Execute returns or throws.
			using (command.Context(steps))
			{
				command.Execute();
			}
		}

		private void OnFileOpenRequested(string fileName)
		{
			OpenFile(fileName);
		}

		/// <summary>
		/// Switches the offline view to the ribbon page for toTheme, using ThemeOfTabPage and
		/// TabPageOfTheme to map pages to themes and back.
		/// </summary>
		private void SwitchToTheme(Theme toTheme)
		{
			// A new Themes object is built on every call, with the two mapping methods below.
			new Themes(ThemeOfTabPage, TabPageOfTheme).ChangeTo(_mainRibbon, toTheme);
		}

		/// <summary>
		/// Pages are compared by reference; any other page, including _mainRibbonTab, maps to
		/// Theme.Other.
		/// </summary>
		private Theme ThemeOfTabPage(RibbonTabPage tabPage)
		{
			if (tabPage == _locationsViewRibbonTab) return Theme.Location;
			if (tabPage == _personRibbonTab) return Theme.Person;
			if (tabPage == _graphicsRibbonTab) return Theme.Graphics;
			return tabPage == _administrationRibbonTab ? Theme.Administration : Theme.Other;
		}

		/// <summary>
		/// Theme.Other and any value not listed map to _mainRibbonTab, so _mainRibbonTab maps to
		/// Other and back to itself.
		/// </summary>
		private RibbonTabPage TabPageOfTheme(Theme theme)
		{
			switch (theme)
			{
				case Theme.Person:
					return _personRibbonTab;

				case Theme.Location:
					return _locationsViewRibbonTab;

				case Theme.Graphics:
					return _graphicsRibbonTab;

				case Theme.Administration:
					return _administrationRibbonTab;
			}
			return _mainRibbonTab;
		}

		#endregion

		#region Implementation of IBoService

		/// <summary>
		/// Aktualisiert den Dialog nach einem Wechsel der aktuellen Person
		/// </summary>
		private void OnCurrentPersonChanged(IPerson person)
		{
			// The panel is usable only while the person service reports a current person in its
			// history.
			tableLayoutPanel1.Enabled = _personService.HasCurrentPersonInHistory;

			int count = _personService.CountPersons;
			int n = _personService.IndexOfPerson(person);

			var personViewId = DialogManagerBase.Instanz.GetIdForDialogName(Ressource.DIALOG_NAME_PERSON);
			if (personViewId != null)
			{
				// Last and Prev depend only on the person count, First on the index, Next on both.
				// Example: count 5, index 0 enables Last, Next and Prev and disables First; index
				// 4 disables Next.
				GetCommandOfDialog(Kommando.INFO_PANEL_NAVIGATION_LAST, personViewId).Status =
					(count > 0 ? CommandStatus.Enabled : CommandStatus.Disabled);
				GetCommandOfDialog(Kommando.INFO_PANEL_NAVIGATION_FIRST, personViewId).Status =
					(n > 0 ? CommandStatus.Enabled : CommandStatus.Disabled);
				GetCommandOfDialog(Kommando.INFO_PANEL_NAVIGATION_NEXT, personViewId).Status =
					((count > 0) && (n < (count - 1))
						? CommandStatus.Enabled
						: CommandStatus.Disabled);
				GetCommandOfDialog(Kommando.INFO_PANEL_NAVIGATION_PREV, personViewId).Status =
					count > 0
							? CommandStatus.Enabled
							: CommandStatus.Disabled;
			}

			// The mark button is unchecked after every person change, even when the person dialog
			// does not exist yet.
			_btnMarkPerson.Checked = false;
		}

		/// <summary>
		/// Aktualisiert den Dialog nach dem Wechsel des Fokuslandes
		/// </summary>
		private void OnCurrentLocationChanged(Location location)
		{
			// Count and index are taken from one materialised list, so they agree. List.IndexOf
			// gives -1 for a location not in the list: then First is disabled while Next stays
			// enabled for any non-empty list, since -1 < count - 1.
			var locationList = _locationService.AllLocations.ToList();
			var locationCount = locationList.Count;
			var locationIndex = locationList.IndexOf(location);

			DialogInstanceId locationViewId =
				DialogManagerBase.Instanz.GetIdForDialogName(Ressource.DIALOG_NAME_LOCATION);

			if (locationViewId == null)
			{
				return;
			}

			GetCommandOfDialog(Kommando.LOCATION_NAVIGATION_LAST, locationViewId).Status =
				locationCount > 0 ? CommandStatus.Enabled : CommandStatus.Disabled;
			GetCommandOfDialog(Kommando.LOCATION_NAVIGATION_FIRST, locationViewId).Status =
				locationIndex > 0 ? CommandStatus.Enabled : CommandStatus.Disabled;
			GetCommandOfDialog(Kommando.LOCATION_NAVIGATION_NEXT, locationViewId).Status =
				locationCount > 0 && locationIndex < locationCount - 1
					? CommandStatus.Enabled
					: CommandStatus.Disabled;
			GetCommandOfDialog(Kommando.LOCATION_NAVIGATION_PREV, locationViewId).Status =
				locationCount > 0
					? CommandStatus.Enabled
					: CommandStatus.Disabled;
		}

		/// <summary>
		/// Messages the processing progress.
		/// </summary>
		/// <param name="countInformations">The count informations.</param>
		/// <param name="countWarnings">The count warnings.</param>
		/// <param name="countErrors">The count errors.</param>
		private void OnMessageProcessingProgress(int countInformations, int countWarnings, int countErrors)
		{
			// a worker thread's log entry is shown by the window's own thread
			if (InvokeRequired)
			{
				// BeginInvoke queues the call without waiting. On the window's thread
				// InvokeRequired is false, so the repeated call runs the update below.
				BeginInvoke((MethodInvoker)(() => OnMessageProcessingProgress(countInformations, countWarnings, countErrors)));
				return;
			}
			// For non-negative counts exactly one indicator shows: information with no warnings or
			// errors, warnings with warnings but no errors, errors whenever errors exist.
			_lblInformation.Visible = countWarnings == 0 && countErrors == 0;
			_lblInformation.ToolTipText = ResourceManager.GetMessage(Resources.Hauptdialog_InformationenState_Tooltip, countInformations);

			_btnWarnings.Visible = (countErrors == 0 && countWarnings > 0);
			_btnWarnings.ToolTipText = ResourceManager.GetMessage(Resources.Hauptdialog_Btn_Warnings_TooltipText, countInformations, countWarnings);
			// May show a one-time info box; see LogWarnings.
			LogWarnings(countWarnings);

			_btnErrors.Visible = (countErrors > 0);
			_btnErrors.ToolTipText = ResourceManager.GetMessage(Resources.Hauptdialog_Btn_Errors_TooltipText, countInformations, countWarnings, countErrors);
			// May show a one-time info box; see LogErrors.
			LogErrors(countErrors);
		}

		/// <summary>
		/// Called when [trace entry created].
		/// </summary>
		/// <param name="isTraceEnabled">if set to <c>true</c> [is trace enabled].</param>
		/// <param name="isTraceWarning">if set to <c>true</c> [is trace warning].</param>
		/// <param name="isTraceError">if set to <c>true</c> [is trace error].</param>
		private void OnTraceEntryCreated(bool isTraceEnabled, bool isTraceWarning, bool isTraceError)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// All three buttons are hidden first, then at most one is shown: error before
				// warning before information. Nothing shows while tracing is off.
				_btnDebugError.Visible = false;
				_btnDebugWarning.Visible = false;
				_btnDebugInformation.Visible = false;
				if (!isTraceEnabled)
				{
					return;
				}
				if (isTraceError)
				{
					_btnDebugError.Visible = true;
					return;
				}
				if (isTraceWarning)
				{
					_btnDebugWarning.Visible = true;
					return;
				}
				_btnDebugInformation.Visible = true;
			}
		}

		private void ProgressBox_Closed()
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// The progress box is hidden only once application state exists and reports
				// loaded.
				if (_applicationState != null && _applicationState.IsLoaded)
				{
					MessageService.HideProgressBox();
				}
			}
		}
		#endregion

		#region Implementation of IMessageProcessingService
		/// <summary>
		/// Zeigt den ausgewählten Dialog an.
		/// </summary>
		/// <param name="dlgSelected">Der ausgewählte Dialog.</param>
		private void ShowSelectedDialog(DialogBase dlgSelected)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// The dialog switch runs inside the SavingToFile scope. When ZeigeDialog returns
				// false, the navigation tree's last change is reverted through UndoLastChange.
				using (SaveContext.SavingToFile(null, aktualisiereZeitachseClick))
				{
					if (!m_DialogWechselService.ZeigeDialog(dlgSelected, false))
					{
						_navigationTreeDialog.UndoLastChange();
					}
				}
			}
		}

		private void SetCommandStatusWarning(DialogBase d, int nWarnings)
		{
			// The command is enabled only for a positive count. The tooltip comes from the
			// application service, and the navigation tree gets the dialog's advice;
			// SetCommandStatusInfo and SetCommandStatusError do the same for their counts.
			GetCommand(Kommando.SHOW_WARNING_MESSAGES).Status = nWarnings > 0 ? CommandStatus.Enabled : CommandStatus.Disabled;
			_toolStripLabel4.ToolTipText = _appService.WarningToolTip;
			_navigationTreeDialog.ChangeDialogAdvice(d);
		}

		private void SetCommandStatusInfo(DialogBase d, int nInfos)
		{
			GetCommand(Kommando.SHOW_INFORMATION_MESSAGES).Status = nInfos > 0 ? CommandStatus.Enabled : CommandStatus.Disabled;
			_toolStripLabel3.ToolTipText = _appService.InfoToolTip;
			_navigationTreeDialog.ChangeDialogAdvice(d);
		}

		private void LogErrors(int nErrors)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// The info box appears only when the count goes from 0 to exactly 1 and
				// FastRelationEngine is off; counts above 1 leave _nErrors as it was. Example: 0,
				// 1, 2, 1 shows one box; 0, 1, 0, 1 shows two; 0, 3, 1 shows a box at the 1, since
				// _nErrors stayed 0.
				if (nErrors == 0)
				{
					_nErrors = nErrors; return;
				}
				else if (nErrors == 1)
				{
					if (_nErrors == 0 && !Person.Settings.FastRelationEngine)
					{
						_nErrors = 1;
						MessageService.ShowInfoBox(Resources.ErrorFound_Hauptdialog, Resources.ErrorFound_Hauptdialog_Box);
					}
					_nErrors = nErrors;
				}
			}
		}

		private void LogWarnings(int nWarning)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Works like LogErrors, with _nWarnings and the warning texts.
				if (nWarning == 0)
				{
					_nWarnings = nWarning; return;
				}
				else if (nWarning == 1)
				{
					if (_nWarnings == 0 && !Person.Settings.FastRelationEngine)
					{
						_nWarnings = 1;
						MessageService.ShowInfoBox(Resources.WarningFound_Hauptdialog, Resources.WarningFound_Hauptdialog_Box);
					}
					_nWarnings = nWarning;
				}
			}
		}

		private void SetCommandStatusError(DialogBase d, int nErrors)
		{
			GetCommand(Kommando.SHOW_ERROR_MESSAGES).Status = nErrors > 0 ? CommandStatus.Enabled : CommandStatus.Disabled;
			_toolStripLabel5.ToolTipText = _appService.ErrorToolTip;
			_navigationTreeDialog.ChangeDialogAdvice(d);
		}

		#endregion

		#region Implementation of IToolStripService

		/// <summary>
		/// Zeigt einen Service im Hauptpanel an.
		/// </summary>
		/// <param name="serviceName">Name des Services.</param>
		private void ShowService(string serviceName)
		{
			// Shows the service name on the splash and logs the selection.
			m_Splash.ShowMessage(serviceName);
			log.Info("ShowService: " + serviceName + " selected");
		}

		#endregion

		#region Implementation of IDialogService

		/// <summary>
		/// Aktualisiert den Dialog nach einem Wechsel des Aktuellen Dialoges.
		/// </summary>
		private void OnCurrentDialogChanged()
		{
			// Next and previous buttons and menu items follow the dialog manager. START_VIEW keeps
			// its status when there is no current dialog, and the home button is enabled in every
			// case.
			var hasNext = DialogManager.Instance.HasNextDialog;

			//Vorwaert-Navigation
			_btnNext.Enabled = hasNext;
			_nextToolStripMenuItem.Enabled = hasNext;

			var hasPrev = DialogManager.Instance.HasPrevDialog;

			//Rueckwaert-Navigation
			_btnPrev.Enabled = hasPrev;
			_prevToolStripMenuItem.Enabled = hasPrev;

			//Context-Navigation
			if (DialogManagerBase.Instanz.CurrentDialog != null)
			{
				// The start-view command is inactive while the home dialog is current; the cast
				// requires that the application instance is a DallaNorApplication.
				bool isHome = DialogManagerBase.Instanz.CurrentDialog.Name == ((DallaNorApplication)Application.Instanz).DialogNameHome;
				GetCommand(START_VIEW).Status = isHome ? CommandStatus.Disabled : CommandStatus.Enabled;
			}
			btnNavigateHome.Enabled = true;
		}

		private void OnIsOnlineChanged(bool bIsOnline)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// The groups get opposite visibility. The history commands test the IsOnline
				// property rather than the parameter.
				_restGroupOnline.Visible = bIsOnline;
				_restGroupOffline.Visible = !bIsOnline;
				GetCommand(RESTful_NAVIGATE).Status = bIsOnline ? CommandStatus.Enabled : CommandStatus.Disabled;
				GetCommand(RESTful_HOME).Status = bIsOnline ? CommandStatus.Enabled : CommandStatus.Disabled;
				GetCommand(RESTful_NAVIGATE_HISTORY_BACK).Status = _browserService.HasPrevUrlInHistory && IsOnline ? CommandStatus.Enabled : CommandStatus.Disabled;
				GetCommand(RESTful_NAVIGATE_HISTORY_FORWARD).Status = _browserService.HasNextUrlInHistory && IsOnline ? CommandStatus.Enabled : CommandStatus.Disabled;
				GetCommand(RESTful_REFRESH).Status = bIsOnline ? CommandStatus.Enabled : CommandStatus.Disabled;

				// Offline disables both info-box commands; online enables them only when the
				// person list is not empty.
				if (!bIsOnline)
				{
					GetCommand(INFOBOX_LASTNAMES).Status = CommandStatus.Disabled;
					GetCommand(INFOBOX_NAMES).Status = CommandStatus.Disabled;
					return;
				}

				var flag = _personService.PersonList.Any();

				GetCommand(INFOBOX_LASTNAMES).Status = flag ? CommandStatus.Enabled : CommandStatus.Disabled;
				GetCommand(INFOBOX_NAMES).Status = flag ? CommandStatus.Enabled : CommandStatus.Disabled;
			}
		}

		private void OnMinimizeBoxStateChanged(bool isMinimized)
		{
			// The maximize item is checked exactly when the box is not minimized.
			_maximizeToolStripMenuItem.Checked = !isMinimized;
		}

		private void OnRestServiceInstanceCountChanged(int nMessages)
		{
			// Only more than one message shows the button and enables the commands. Example: 1
			// hides them, 2 shows them.
			if (nMessages > 1)
			{
				_btnRestMessages.Visible = true;

				GetCommand(RESTful_SHOW_MESSAGEBOX).Status = CommandStatus.Enabled;
				GetCommand(RESTful_SHOW_BROWSER).Status = CommandStatus.Enabled;
			}
			else
			{
				_btnRestMessages.Visible = false;

				GetCommand(RESTful_SHOW_MESSAGEBOX).Status = CommandStatus.Disabled;
				GetCommand(RESTful_SHOW_BROWSER).Status = CommandStatus.Disabled;
			}
		}

		/// <summary>
		/// These menu handlers differ only in the section and header text they pass to
		/// ShowPersonInSection.
		/// </summary>
		private void ShowAllPersonNamesInDialog(object sender, EventArgs e)
		{
			ShowPersonInSection(PersonTreeSection.LastNames, Resources.Hauptdialog_Lasttab_LastNames);
		}

		private void ShowAllLocationsInDialog(object sender, EventArgs e)
		{
			ShowPersonInSection(PersonTreeSection.Locations, Resources.Hauptdialog_MenuLocations_Header);
		}

		private void ShowAllBirthdaysInDialog(object sender, EventArgs e)
		{
			ShowPersonInSection(PersonTreeSection.Birthdays, Resources.FamilyNames_That_Is_How_We_Fetch);
		}

		private void ShowAllFirstNamesInDialog(object sender, EventArgs e)
		{
			ShowPersonInSection(PersonTreeSection.Names, Resources.Hauptdialog_Lasttab_LastNames);
		}

		private void ShowAllBloodlinesInDialog(object sender, EventArgs e)
		{
			ShowPersonInSection(PersonTreeSection.Families, Resources.Hauptdialog_MenuBloodlines_Header);
		}

		private void ShowAllStarSignsInDialog(object sender, EventArgs e)
		{
			ShowPersonInSection(PersonTreeSection.StarSigns, Resources.Hauptdialog_Menu_StarSigns_Header);
		}

		private void OnHomeButtonClick(object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// PersonTreeSection.None asks the person service for its home section.
				_personService.ShowPersonInSection(PersonTreeSection.None);
			}
		}

		private void OnMarkedPersonRecentClick(object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Does nothing without a marked person; otherwise the person tab is selected
				// before the person service is told about the mark.
				if (_markedPerson == null)
				{
					return;
				}
				_dialogTabControl.SelectedTab = _personTabPage;
				_personService.OnPersonMarked(_markedPerson);
			}
		}

		private void OnResetRestControl(object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Clears the user's forced offline setting on the shared network availability
				// object; OnSetAsRestControl sets it.
				Application.Instanz.NetworkConnectionAvailability.UserForceOffline = false;
			}
		}

		private void OnSetAsRestControl(object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				Application.Instanz.NetworkConnectionAvailability.UserForceOffline = true;
			}
		}

		#endregion
	}
}
