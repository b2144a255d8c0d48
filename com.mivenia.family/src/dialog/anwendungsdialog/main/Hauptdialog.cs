/*
 * Binds the main window's menu items, toolbar buttons and ribbon entries to named commands and
 * handles each command by handing off to the window's own helpers, the dialog manager or a service
 * looked up through GetService. AddCommands registers the names. Some names get several invokers
 * so that a menu item and a button reach one handler, and names added without an invoker can only
 * be fired or queried by name. SetCommandStates enables the file, print and navigation commands
 * from the start and keeps the next-error, next-info and next-warning jumps disabled. Several
 * handlers first ask DialogManager to leave the current dialog and act only when it agrees. Dialog
 * changes go through Dialogwechsel, sometimes followed by a call on a command service that is
 * fetched only after the switch.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.application;
using com.mivenia.family.dialog.management;
using com.mivenia.family.dialog.ressources;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.validation;

using System.IO.Compression;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.core;
using com.mivenia.Family.Enumerations;
using com.mivenia.framework.states;
using Microsoft.Web.WebView2.Core;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.tipps;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.framework.authorization;
using Lassalle.Flow;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using LightBoxControl.Controls;
using com.mivenia.framework.gui.service;
using System.Runtime.CompilerServices;

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
	public sealed partial class Hauptdialog
		: DialogBase
		, ICurrentBoService
		, IDialogService
		, IApplicationService
		, IToolStripService
		, IMenuService
	{
        #region
        /// <summary>
        /// Runs the base registration, then ties each command name to its invokers under the
        /// FAMILIENDATEN resource. A name registered more than once, such as "Neu" for both the
        /// menu item and the toolbar button, sends both controls to the one [CommandHandler] method
        /// with that name.
        /// </summary>
        protected override void AddCommands()
		{
			// Keeps the commands that DialogBase registers. Without this call only the names below
			// would exist.
			base.AddCommands();

			// "ribbongroup" gets no invoker here and has no handler in this class.
			AddCommandWithoutInvoker("ribbongroup");

			// The menu entry and the toolbar button share one command, so both run
			// neuApplicationHandler.
			this.AddCommand("Neu", newToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("Neu", newToolStripButton, miveniaResources.FAMILIENDATEN);

			// Import and export have only menu entries. Their handlers first ask DialogManager
			// whether the current dialog may be left.
			this.AddCommand("ImportDocument", importToolStripMenuItem, miveniaResources.FAMILIENDATEN); //Import und Export von Daten
			this.AddCommand("ExportDocument", exportToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			this.AddCommand("ImportVcfFile", importVcardFileToolStripMenuItem, miveniaResources.FAMILIENDATEN); //Import von Adressen VCard
			this.AddCommand("ImportVcfFolder", importVcardsFromFolderToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			// Leads to the settings dialog through Dialogwechsel, with no leave check in this
			// class.
			this.AddCommand("EditSettings", settingsToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			this.AddCommand("OpenDocument", openToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("OpenDocument", openToolStripButton, miveniaResources.FAMILIENDATEN);
			this.AddCommand("SaveDocument", saveToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("SaveDocumentAs", saveAsToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("Beenden", exitToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			this.AddCommand("PrintDocument", printToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("PrintPreview", printPreviewToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("PrintSettings", pageSetupToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			// Undo and Redo each have a menu entry and a toolbar button, and both handlers go
			// through HandleDirtyNotifier.
			this.AddCommand("UndoAction", globaleVeraenderungZuruecknehmenToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("UndoAction", tBZuruecknehmen, miveniaResources.FAMILIENDATEN);

			this.AddCommand("RedoAction", globaleVeraenderungWiederholtomenToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("RedoAction", tbWiederholen, miveniaResources.FAMILIENDATEN);

			this.AddCommand("CancelDialog", cancelToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("CancelDialog", tbCancelDlg, miveniaResources.FAMILIENDATEN);

			// Cut, Copy and Paste have only toolbar buttons. Their handlers pass the action to
			// whichever dialog is current.
			this.AddCommand("Cut", tbOutl, miveniaResources.FAMILIENDATEN);

			this.AddCommand("Copy", tbCopy, miveniaResources.FAMILIENDATEN);

			this.AddCommand("Paste", tbPaste, miveniaResources.FAMILIENDATEN);

			this.AddCommand("NavigateHome", navigateHomeToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("NavigateHome", btnNavigateHome, miveniaResources.FAMILIENDATEN);
			// NavigateBack and NavigateForward each have three invokers: the menu entry, a button
			// and a dialog toolbar button.
			this.AddCommand("NavigateBack", navigatePrevToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("NavigateBack", _btnPrev, miveniaResources.FAMILIENDATEN);
			this.AddCommand("NavigateBack", tsBtnDialogBack, miveniaResources.FAMILIENDATEN);
			this.AddCommand("NavigateForward", navigateNextToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("NavigateForward", _btnNext, miveniaResources.FAMILIENDATEN);
			this.AddCommand("NavigateForward", tsBtnDialogForward, miveniaResources.FAMILIENDATEN);

			this.AddCommand("NavigateNextError", navigateNextErrorToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("NavigateNextInfo", navigateNextInfoToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("NavigateNextWarning", navigateNextWarningToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			this.AddCommand("ToggleShowInfoPanel", toggleShowInfoPanelToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("ToggleShowNavigationTree", toggleShowNavigationTreeToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			// The status output commands act on the message list, and MenuAnzeigen and
			// RibbonAnzeigen switch the window layout.
			this.AddCommand("StatusausgabeAnzeigen", statsToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("StatusausgabeLoeschen", clearstatusToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("MenuAnzeigen", showMenuToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("RibbonAnzeigen", showRibbonToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			// These command strings must match the [CommandHandler] attributes below character for
			// character, so a change to a name has to be made in both places.
			this.AddCommand("GotoLocationManagement", goToLocationSupportIDToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("GotoAdminsitrationManagement", goToAdmSupDatIDToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("GotoToolsManagement", goToWerkzeugeIDToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("GotoPersonManagement", goToPersonalSupportIDToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("GotoCurrentPerson", goToCurrentPersonIDToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("GotoCurrentPersonEvent", goToEventsIDToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("GotoCurrentPersonAddress", goToAddressesIDToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			this.AddCommand("GotoCurrentLocation", goToCurrentLocationIDToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			// The pedigree menu entry leads to the graphics dialog.
			this.AddCommand("GrafikGeheZuAktuellerGrafik", goToCurrentPedigreeIDToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			
			this.AddCommand("ShowLocationsOfAllPersons", showLocationsOfAllPersonsToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("ShowEventLocationsOfAllPersons", showEventLocationsOfAllPersonsToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			this.AddCommand("Help", helpContentsToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("Tipps", tipsToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("About", helpAboutProfiDataManagerToolStripMenuItem, miveniaResources.FAMILIENDATEN);
			this.AddCommand("MiveniaWeb", profidatamanagerWebsiteToolStripMenuItem, miveniaResources.FAMILIENDATEN);

			// The browser toolbar commands use the IBrowserService and do nothing when no such
			// service is registered.
			this.AddCommand("BrowserBack", tsbGoBack, miveniaResources.FAMILIENDATEN);
            this.AddCommand("BrowserHome", tsbHome, miveniaResources.FAMILIENDATEN);
            this.AddCommand("BrowserExtern", tsbGoExtern, miveniaResources.FAMILIENDATEN);
            this.AddCommand("BrowserNext", tsbGoForward, miveniaResources.FAMILIENDATEN);

			// These names have no control attached. ImportLocations and PersistAllLocations still
			// have handlers below, so they run when fired by name.
			AddCommandWithoutInvoker("ImportLocations");
			AddCommandWithoutInvoker("PersistAllLocations");
			foreach (string name in new[] { "PersistAllPersons", "ImportPersons", "SearchPerson", "ShowPersonInObjectTree", "ValidatePersons",
				"ShowValidationResultList", "ShowValidationRules", "CleanupProjectImages", "ShowAllProjectImages", CommandNames.SearchEventCommand,
				CoreCommands.SelectHomeLocationForConnectingCommand, CoreCommands.SelectHomeLocationForFamilyConnectingCommand, RESTful_REFRESH,
				RESTful_SHOW_MESSAGEBOX, RESTful_CONNECTED, RESTful_OFFLINE, RESTful_FORCE_CONNECTED, RESTful_FORCE_OFFLINE, INFOBOX_NAMES, INFOBOX_LASTNAMES })
			{
				// Each entry is registered the same way, including the constants from CommandNames
				// and CoreCommands and this class's RESTful_ and INFOBOX_ fields. No handler for
				// any of them is defined in this class.
				AddCommandWithoutInvoker(name);
			}
        }

		public override string AuthorizedName => string.Empty;

		/// <summary>
		/// Does nothing here. Command statuses are set in SetCommandStates instead.
		/// </summary>
		public override void SetControlStates()
		{
		}

		#region Command-Status
		/// <summary>
		/// Sets the statuses that hold no matter which dialog is shown. Every name used here is one
		/// registered in AddCommands.
		/// </summary>
		private void SetCommandStates()
		{

			base.GetCommand("Neu").Status = CommandStatus.Enabled;
			base.GetCommand("ImportDocument").Status = CommandStatus.Enabled;
			base.GetCommand("ExportDocument").Status = CommandStatus.Enabled;
			base.GetCommand("ImportVcfFile").Status = CommandStatus.Enabled;
			base.GetCommand("ImportVcfFolder").Status = CommandStatus.Enabled;
			base.GetCommand("SaveDocument").Status = CommandStatus.Enabled;
			base.GetCommand("OpenDocument").Status = CommandStatus.Enabled;
			// the next error, warning and info follow the counts (SetCommandStatusError, -Warning, -Info): none yet
			base.GetCommand("NavigateNextError").Status = CommandStatus.Disabled;
			base.GetCommand("NavigateNextInfo").Status = CommandStatus.Disabled;
			base.GetCommand("NavigateNextWarning").Status = CommandStatus.Disabled;
			// The ribbon and menu layout toggles are both enabled, so the user can switch either
			// way.
			base.GetCommand("RibbonAnzeigen").Status = CommandStatus.Enabled;
			base.GetCommand("MenuAnzeigen").Status = CommandStatus.Enabled;
						
			base.GetCommand("PrintDocument").Status = CommandStatus.Enabled;
			base.GetCommand("PrintPreview").Status = CommandStatus.Enabled;
			base.GetCommand("PrintSettings").Status = CommandStatus.Enabled;

			base.GetCommand("NavigateHome").Status = CommandStatus.Enabled;
			// ImportLocations and PersistAllLocations get a status even though no control is bound
			// to them, because they can still be fired by name.
			base.GetCommand("ImportLocations").Status = CommandStatus.Enabled;
			base.GetCommand("SaveDocumentAs").Status = CommandStatus.Enabled;
			base.GetCommand("PersistAllLocations").Status = CommandStatus.Enabled;
			base.GetCommand("EditSettings").Status = CommandStatus.Enabled;

		}
		#endregion

		#region Commandhandler

		#region File-Commands
		[CommandHandler("Neu")]
		public void neuApplicationHandler(object sender, EventArgs e)
		{
			// Clears everything with ClearAll(true). Unlike the import handlers, this one skips
			// the leave-dialog check.
			ClearAll(true);
		}

		[CommandHandler("OpenDocument")]
		public void openEventHandler(object sender, EventArgs e)
		{
			OpenFile();
		}

		[CommandHandler("ImportDocument")]
		public void importEventHandler(object sender, EventArgs e)
		{
			// The import starts only when DialogManager agrees that the current dialog can be
			// left. The out value is thrown away.
			if (DialogManager.LeaveCurrentDialog(out _))
			{
				// The import work is started through StartNavigationBackgroundWorker.
				StartNavigationBackgroundWorker();

			}
		}

		[CommandHandler("ExportDocument")]
		public void exportEventHandler(object sender, EventArgs e)
		{
			if (DialogManager.LeaveCurrentDialog(out _))
			{
				// Export is carried out by OnbtnOpenFamilyTreeClick once the current dialog has
				// been left.
				OnbtnOpenFamilyTreeClick();
			}
		}

		[CommandHandler("ImportVcfFile")]
		public void ImportVcfFileEventHandler(object sender, EventArgs e)
		{
			if (DialogManager.LeaveCurrentDialog(out _))
			{
				// Imports one business card file. The folder variant below differs only in calling
				// ImportBusinessCardFolder.
				ImportBusinessCard();
			}
		}

		[CommandHandler("ImportVcfFolder")]
		public void ImportVcfFolderEventHandler(object sender, EventArgs e)
		{
			if (DialogManager.LeaveCurrentDialog(out _))
			{
				ImportBusinessCardFolder();
			}
		}

		[CommandHandler("EditSettings")]
		public void editSettingsEventHandler(object sender, EventArgs e)
		{
			this.Dialogwechsel(DallaNorApplication.DialogConstants.Settings);
		}

		[CommandHandler("SaveDocument")]
		public void saveEventHandler(object sender, EventArgs e)
		{
			// Logging is silenced for the whole save. The using block ends the silence scope when
			// OnbtnSaveClick returns or throws.
			using (NoLogContext.Silence())
			{
                    OnbtnSaveClick();
			}

		}

		[CommandHandler("SaveDocumentAs")]
		public void saveAsEventHandler(object sender, EventArgs e)
		{
			// Save As calls OnbtnSaveAsClick directly, without the logging silence used by Save.
			OnbtnSaveAsClick();
		}

		[CommandHandler("Beenden")]
		public void endApplicationHandler(object sender, EventArgs e)
		{
			// Exit goes through ExitApplication, with no leave-dialog check in this class.
			ExitApplication();
		}
		#endregion File-Commands

		#region Ausdruck-Commands
		[CommandHandler("PrintDocument")]
		public void globalPrintHandler(object sender, EventArgs e)
		{
			// All three print commands hand off to m_Printer, which does the printing, the preview
			// and the page setup.
			m_Printer.Print();
		}

		[CommandHandler("PrintPreview")]
		public void globalPrintpreviewHandler(object sender, EventArgs e)
		{
			m_Printer.Preview();
		}

		[CommandHandler("PrintSettings")]
		public void globalPrintSettingsHandler(object sender, EventArgs e)
		{
			m_Printer.Settings();
		}
		#endregion

		#region Undo/Redo
		[CommandHandler("UndoAction")]
		public void globalundoEventHandler(object sender, EventArgs e)
		{
			// Undo and Redo share HandleDirtyNotifier. The flag is true for undo and false for
			// redo.
			HandleDirtyNotifier(true);
		}

		[CommandHandler("RedoAction")]
		public void globalredoEventHandler(object sender, EventArgs e)
		{
			HandleDirtyNotifier(false);
		}
		#endregion 

		[CommandHandler("CancelDialog")]
		public void cancelEventHandler(object sender, EventArgs e)
		{
			// CancelDialog throws away pending changes through UndoChanges.
			UndoChanges();
		}  

		[CommandHandler("Cut")]
		public void cutEventHandler(object sender, EventArgs e)
		{
			// CurrentDialog can be null, and the null-conditional call then makes Cut do nothing.
			// Copy and Paste follow the same pattern.
			DialogBase currentdialog = DialogManagerBase.Instanz.CurrentDialog;
			currentdialog?.CutClipboard();

		}

		[CommandHandler("Copy")]
		public void copyEventHandler(object sender, EventArgs e)
		{
            DialogBase currentdialog = DialogManagerBase.Instanz.CurrentDialog;
            currentdialog?.CopyClipboard();
		}

		[CommandHandler("Paste")]
		public void pasteEventHandler(object sender, EventArgs e)
		{
            DialogBase currentdialog = DialogManagerBase.Instanz.CurrentDialog;
            currentdialog?.PasteClipboard();
		}

		[CommandHandler("NavigateHome")]
		public void navigationHomeEventHandler(object sender, EventArgs e)
		{
			// NaviHome returns to the start page.
			NaviHome();
		}

		[CommandHandler("NavigateBack")]
		public void navigationPrevEventHandler(object sender, EventArgs e)
		{
			// an entry of the ribbon's history menu gives its number of steps as the context
			NaviBackward(GetCommand(NAVIGATE_HISTORY_BACK).InContextOf() is int steps ? steps : 1);
		}

		[CommandHandler("NavigateForward")]
		public void navigationNextEventHandler(object sender, EventArgs e)
		{
			// Works like NavigateBack. A ribbon history entry that is three steps ahead passes the
			// context 3, giving NaviForward(3). A button or menu click passes no int, so the
			// handler moves one step.
			NaviForward(GetCommand(NAVIGATE_HISTORY_FORWARD).InContextOf() is int steps ? steps : 1);
		}

		[CommandHandler("NavigateNextError")]
		public void navigationNextErrorEventHandler(object sender, EventArgs e)
		{
			// The next-error, next-info and next-warning handlers call NaviError, NaviInfo and
			// NaviWarning. These commands start out disabled in SetCommandStates.
			NaviError();
		}

		[CommandHandler("NavigateNextInfo")]
		public void navigationNextInfoEventHandler(object sender, EventArgs e)
		{
			NaviInfo();
		}

		[CommandHandler("NavigateNextWarning")]
		public void navigationNextWarningEventHandler(object sender, EventArgs e)
		{
			NaviWarning();
		}

		[CommandHandler("ToggleShowInfoPanel")]
		public void ToggleShowInfoPanel(object sender, EventArgs e)
		{
			// The info panel toggle runs ToggleChildren.
			ToggleChildren();
		}

		[CommandHandler("ToggleShowNavigationTree")]
		public void toggleShowNavigationTreeHandler(object sender, EventArgs e)
		{
			ToggleNavigationTree();
		}

		[CommandHandler("StatusausgabeAnzeigen")]
		public void statusBarShowEventHandler(object sender, EventArgs e)
		{
			// Shows all status messages. The next handler deletes them.
			OnbtnShowAllMessagesClick();
		}

		[CommandHandler("StatusausgabeLoeschen")]
		public void statusBarClearEventHandler(object sender, EventArgs e)
		{
			OnbtnDeleteMessagesClick();
		}

		[CommandHandler("MenuAnzeigen")]
		public void showMenuEventHandler(object sender, EventArgs e)
		{
			// "MenuAnzeigen" switches to the layout with a menu, and "RibbonAnzeigen" switches to
			// the layout without one.
			OnChangeLookAndFeelWithMenu();
		}

		[CommandHandler("RibbonAnzeigen")]
		public void showRibbonEventHandler(object sender, EventArgs e)
		{
			OnChangeLookAndFeelWithoutMenu();
		}

		#endregion

		#region Sprung in den Einzelmanagementbereich

	


		[CommandHandler("GotoLocationManagement")]
		public void geheZuOrtManagementHandler(object sender, EventArgs e)
		{
			// Each Goto handler changes to one fixed DialogConstants entry through Dialogwechsel.
			this.Dialogwechsel(DallaNorApplication.DialogConstants.LocationAdmin);
		}

		[CommandHandler("GotoAdminsitrationManagement")]
		public void geheZuAdminManagementHandler(object sender, EventArgs e)
		{
			this.Dialogwechsel(DallaNorApplication.DialogConstants.Administration);
		}

		[CommandHandler("GotoToolsManagement")]
        public void geheZuWerkzeugManagementHandler(object sender, EventArgs e)
        {
            this.Dialogwechsel(DallaNorApplication.DialogConstants.ToolsAdmin);
        }

		[CommandHandler("GotoPersonManagement")]
		public void geheZuPersonManagementHandler(object sender, EventArgs e)
		{
			this.Dialogwechsel(DallaNorApplication.DialogConstants.PersonAdmin);
		}

        [CommandHandler("GotoCurrentPerson")]
		public void personGotoCurrentPersonHandler(object sender, EventArgs e)
		{
        	this.Dialogwechsel(DallaNorApplication.DialogConstants.Person);
		}
        
		[CommandHandler("GotoCurrentPersonEvent")]
		public void personGotoCurrentPersonEventHandler(object sender, EventArgs e)
		{
			// Switches to the person dialog first and only then asks for IPersonCommand. When
			// GetService returns null, the person dialog is shown without changing to the events
			// tab.
			Dialogwechsel(DallaNorApplication.DialogConstants.Person);
			GetService<IPersonCommand>()?.SwitchToEvents();
		}

		[CommandHandler("GotoCurrentPersonAddress")]
		public void personGotoCurrentPersonAddressHandler(object sender, EventArgs e)
		{
			Dialogwechsel(DallaNorApplication.DialogConstants.Person);
			// Same order as the events handler, but this one changes to the addresses tab.
			GetService<IPersonCommand>()?.SwitchToAddresses();
		}		       
        
		[CommandHandler("GotoCurrentLocation")]
		public void locationGotoCurrentLocationHandler(object sender, EventArgs e)
		{
        	this.Dialogwechsel(DallaNorApplication.DialogConstants.Location);
		}        
        
		[CommandHandler("GrafikGeheZuAktuellerGrafik")]
        public void geheZuPersonenManagementHandler(object sender, EventArgs e)
        {
			// Leads to the graphics dialog.
			this.Dialogwechsel(DallaNorApplication.DialogConstants.Graphics);
        }
        #endregion
        #region Help-Commands
        [CommandHandler("Help")]
        public void helpApplicationHandler(object sender, EventArgs e)
        {
            // RequestHelp(true) asks the current dialog whether it has its own help, and
            // RequestHelp() then shows that help. When there is no current dialog or it answers
            // false, the comparison with true fails and the program's online help page opens
            // instead.
            if (DialogManager.Instance.CurrentDialogCore?.RequestHelp(true) == true)
            {
                DialogManager.Instance.CurrentDialogCore.RequestHelp();
            }
            else
            {
                DialogBase.ShowOnlineHelp(I18NKeyMain.I18N_H_PROGRAMM);
            }
        }

        [CommandHandler("Tipps")]
        public void tippsApplicationHandler(object sender, EventArgs e)
        {
            object obj = GetCommand("Tipps").InContextOf();
			// A tip chosen from a list passes its index as the command context. With no int
			// context, for example a menu click, the tips start at index 0.
			int index = obj is int intVal ? intVal : 0;

			DlgApplicationTipp.ShowTipps(index);

		}

		[CommandHandler("About")]
        public void helpAboutApplicationHandler(object sender, EventArgs e)
        {
			// The About command runs OnbtnBugReportingClick.
			OnbtnBugReportingClick();
        }

        [CommandHandler("MiveniaWeb")]
        public void helpWebApplicationHandler(object sender, EventArgs e)
        {
			if(GetService<IBrowserService>() is IBrowserService browser)
			{
				// The URL is set before the switch, so the browser dialog opens on the web page.
				// Without a browser service neither step happens.
				browser.Url = CommonValues.MIVENIA_WEB_HP;
				this.Dialogwechsel(DallaNorApplication.DialogConstants.Browser);
			}
        }

		[CommandHandler("BrowserBack")]
		public void browserGoBackHandler(object sender, EventArgs e)
		{
			if(GetService<IBrowserService>() is IBrowserService browser)
			{
				// Acts only when the browser has an earlier page. Otherwise it does nothing, not
				// even the dialog switch.
				if(browser.HasPrevUrlInHistory)
				{
					int n = 1;
					// A history entry passes the number of pages to go back. Without one the step
					// count stays 1, so a context of 2 skips two pages back.
					if(GetCommand("BrowserBack").InContextOf() is int value)
						n = value;
					browser.NavigateBack(n);
					this.Dialogwechsel(DallaNorApplication.DialogConstants.Browser);
				}
			}
		}

		[CommandHandler("BrowserHome")]
		public void browserGoHomeHandler(object sender, EventArgs e)
		{
			if(GetService<IBrowserService>() is IBrowserService browser)
			{
				// Loads the browser's home page and then shows the browser dialog.
				browser.GoHome();
				this.Dialogwechsel(DallaNorApplication.DialogConstants.Browser);
			}
		}

		[CommandHandler("BrowserExtern")]
		public void browserUseExternHandler(object sender, EventArgs e)
		{
			if(GetService<IBrowserService>() != null)
			{
				// Opens the URL held by the tsbtMiveniaWeb control with the desktop's default
				// program. The browser service is only checked for existence and is not otherwise
				// used.
				com.mivenia.framework.common.Io.OpenWithDesktop(tsbtMiveniaWeb.Url);
			}
		}

		[CommandHandler("BrowserNext")]
		public void browserGoNextHandler(object sender, EventArgs e)
		{
			if(GetService<IBrowserService>() is IBrowserService browser)
			{
				int n = 1;
				// Takes its step count from the context the same way BrowserBack does, with 1 as
				// the default, and calls NavigateForward without checking the history first.
				if(GetCommand("BrowserNext").InContextOf() is int value)
					n = value;
				browser.NavigateForward(n);
				this.Dialogwechsel(DallaNorApplication.DialogConstants.Browser);
			}            
		}

		#endregion

		#region Location-Commands
		[CommandHandler("ShowLocationsOfAllPersons")]
		public void showLocationsOfAllPersonsHandler(object sender, EventArgs e)
		{
			// The location dialog registers the location commands when it is first shown; if none is
			// registered, the map command does nothing.
			Dialogwechsel(DallaNorApplication.DialogConstants.Location);
			GetService<ILocationCommand>()?.ShowAllPersonsLocationsOnMap();
		}

		[CommandHandler("ShowEventLocationsOfAllPersons")]
		public void showEventLocationsOfAllPersonsHandler(object sender, EventArgs e)
		{
			// Same order as the handler above, but this one asks for the event locations of all
			// persons.
			Dialogwechsel(DallaNorApplication.DialogConstants.Location);
            GetService<ILocationCommand>()?.ShowAllPersonsEventLocationsOnMap();
        }
        #endregion

		#region Datenbasis löschen
        /// <summary>
        /// Deletes the whole family database after three checks in this order: no background job is
        /// running, the user confirms, and the database connection succeeds.
        /// </summary>
        private void deleteAllDatariesToolStripMenuItem_Click(object sender, EventArgs e)
        {

			// Deleting is refused while any of the three workers is busy, so data is never cleared
			// under a running import or export.
			if (_excThread.IsBusy || m_ImportPersonBackgroundWorker.IsBusy || m_ExportBackgroundWorker.IsBusy)
			{
				MessageBox.Show(this, I18NKeyNodeManagement.I18N_DELETE_ALL_NOT_POSSIBLE, I18NKeyMain.I18N_S_MAIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			// MessageBoxDefaultButton.Button2 makes "No" the default, so pressing Enter does not
			// delete. Any answer other than Yes stops here.
			if (MessageBox.Show(this, I18NKeyNodeManagement.I18N_DELETE_ALL_QUESTION, I18NKeyMain.I18N_S_MAIN, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)!= DialogResult.Yes)
				return;

			// Only an open connection lets the clear run. A failed connect shows the database
			// error and stops.
			if (!GetService<IDallaNorCommonFunctionsService>().ConnectToDatabase())
			{
				MessageBox.Show(this, I18NKeyNodeManagement.I18N_NODEMANAGEMENT_DB_ERR, I18NKeyMain.I18N_S_MAIN, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			try
			{
				// The wait cursor is shown and the home button disabled while the clear runs. Both
				// are reset in the finally block, whether the clear succeeds or fails.
				UseWaitCursor = true;
				btnNavigateHome.Enabled = false;
				Core.ClearFamilyDatabase();
				MessageBox.Show(this, I18NKeyNodeManagement.I18N_DELETE_ALL_DONE, I18NKeyMain.I18N_S_MAIN, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			catch (Exception exception)
			{
				// Failures are logged with the exception, and the exception's message is appended
				// to the error text shown to the user.
				log.Error(I18NKeyNodeManagement.I18N_DELETE_ALL_ERR, exception);
				MessageBox.Show(this, I18NKeyNodeManagement.I18N_DELETE_ERR_0 + exception.Message, I18NKeyMain.I18N_S_MAIN, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			finally
			{
				UseWaitCursor = false;
				// The home button is enabled again only when IsDbConnected is true after the
				// clear.
				btnNavigateHome.Enabled = IsDbConnected;
			}
		}
		#endregion
		#region ImportLocations
		[CommandHandler("ImportLocations")]
        public void importLocationsEventHandler(object sender, EventArgs e)
        {
            if (DialogManager.LeaveCurrentDialog(out _))
            {
                // Importing locations also waits for the current dialog to agree to be left, then
                // runs OnSetHomeLocationFromList.
                OnSetHomeLocationFromList();
            }
        }

        [CommandHandler("PersistAllLocations")]
        public void persistAllLocationsEventHandler(object sender, EventArgs e)
        {
	        // PersistAllLocations runs OnRestartDatabase, with no leave-dialog check.
	        OnRestartDatabase();
        }
		#endregion ImportLocations
		#endregion Commandhandler		
	}
}
