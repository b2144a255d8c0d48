/*
 * Runs the main dialog's application commands, builds its menu and ribbon layout and moves between
 * dialogs. Handlers marked with [CommandHandler] are bound by name; InitOtherRibbonMenus ties
 * ribbon commands to the same kind of name strings, several of them those of the handlers here.
 * Most handlers first reach a shared service such as _personService, DialogManager.Instance or the
 * database connection check, and do their work only when that step succeeds. History navigation
 * goes through NavigateTo, which reselects a person carried by the history entry, switches dialogs
 * and then moves the history position. The fields _menuLayoutDone and the _last…Dialog fields
 * carry state from one call to the next.
 */
#region

using Elegant.Ui;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.commands;
using com.mivenia.family.dialog.anwendungsdialog.common.ribbon;
using com.mivenia.family.dialog.anwendungsdialog.lightbox;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dialog.anwendungsdialog.person.list;
using com.mivenia.family.dialog.management;
using com.mivenia.family.files;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.framework.gui.validation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace com.mivenia.family.dialog.anwendungsdialog.main
{
    public sealed partial class Hauptdialog : DialogBase, ICurrentBoService, IDialogService, IApplicationService, IToolStripService, IMenuService
    {
        #region Commands

        /// <summary>
        /// Runs three gated steps: the family structure backup, the database connection, then the
        /// export dialog. The background worker starts only when all three succeed. Person-changed
        /// events for m_ImportPersonBackgroundWorker are switched off before the export dialog
        /// opens, so they are already off when the worker starts.
        /// </summary>
        [CommandHandler("PersistAllPersons")]
        public void personPersistAllPersonsHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // A failed backup stops the handler before any connection attempt is made.
                if (! BackupFamilyStructure())
                {
                    return;
                }

                if (GetService<IDallaNorCommonFunctionsService>().ConnectToDatabase())
                {
                    //Beim Speichern der Personen auf die EigeneFaimFreundN.xml sollen keine Events notified werden
                    _personService.EnablePersonChangedEventsFor(m_ImportPersonBackgroundWorker, false);
                    if (StartPersonExportDialog())
                    {
                        m_ImportPersonBackgroundWorker.RunWorkerAsync();
                    }
                    else
                    {
                        // The export dialog was cancelled and the worker does not start, so events
                        // are switched back on here. Without this line they would stay off for
                        // that worker.
                        _personService.EnablePersonChangedEventsFor(m_ImportPersonBackgroundWorker, true);
                    }
                }
                else
                {
                    // A refused or cancelled login is only logged; nothing is shown to the user
                    // from this handler.
                    log.Error(DirectLinksSusceptible.OnlineLoginCancelled);
                }
            }
        }

        /// <summary>
        /// Connects to the database first, then asks DialogManager to leave the current dialog.
        /// m_ExportBackgroundWorker starts only when both steps succeed. The changesAreSaved result
        /// is not used; only the return value of LeaveCurrentDialog decides.
        /// </summary>
        [CommandHandler("ImportPersons")]
        public void importPersonsEventHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (GetService<IDallaNorCommonFunctionsService>().ConnectToDatabase())
                {
                    bool changesAreSaved;

                    if (DialogManager.LeaveCurrentDialog(out changesAreSaved))
                    {
                        m_ExportBackgroundWorker.RunWorkerAsync();
                    }
                }
                else
                {
                    log.Error(DirectLinksSusceptible.OnlineLoginCancelled);
                }
            }
        }

        [CommandHandler("SearchPerson")]
        public void SearchPersonHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Offers the whole _personService.PersonList for a single choice. The same
                // resource key is passed for the first two text arguments.
                IPerson person = DlgSimplePersonList.SelectSinglePerson(_personService.PersonList,
                    DirectLinksSusceptible.SearchPers,
                    DirectLinksSusceptible.SearchPers,
                    DirectLinksSusceptible.SearchPerson, true);  //SELECT SINGLE PERSON
                // A null result leaves the current person as it is; only a real choice goes
                // through OnPersonSelected.
                if (person != null)
                {
                   _personService.OnPersonSelected(person);
                }
            }
        }

        [CommandHandler("ShowPersonInObjectTree")]
        public void ShowCurrentPersonInTreeHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Passes the current person of the person service to the tree display as it is,
                // without any check here.
                _personService.ShowPersonInTrees(_personService.CurrentPerson);
            }
        }

        [CommandHandler("ValidatePersons")]
        public void validatePersonsApplicationHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Validation runs first. The results dialog opens only when ValidatePersons(true)
                // returns true; otherwise the current dialog stays open.
                if (_personService.ValidatePersons(true))
                {
                    Dialogwechsel(DallaNorApplication.DialogConstants.ValidationResults);
                }
            }
        }

        [CommandHandler("ShowValidationResultList")]
        public void validationResultsApplicationHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Shows the stored results without validating again, unlike ValidatePersons above.
                Dialogwechsel(DallaNorApplication.DialogConstants.ValidationResults);
            }
        }

        [CommandHandler("ShowValidationRules")]
        public void showValidationRulesHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Switches to the rules dialog through the same Dialogwechsel path as the
                // validation result list.
                Dialogwechsel(DallaNorApplication.DialogConstants.Rules);
            }
        }


        [CommandHandler("CleanupProjectImages")]
        public void cleanupProjectImagesHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // A new CleanupImages command is built on each call from the picture, person and
                // location services and the message service.
                ICommand command = new CleanupImages(_personService.PictureService, _personService, _locationService,
                    MessageService);
                bool changesAreSaved;

                // Enabled() is tested before LeaveCurrentDialog. Through && short-circuiting, a
                // disabled command never makes the user leave the dialog.
                if (command.Enabled() && DialogManager.LeaveCurrentDialog(out changesAreSaved))
                {
                    command.Execute();
                }
            }
        }

        [CommandHandler("ShowAllProjectImages")]
        public void showAllProjectImagesHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Every image known to the picture service is offered in the light box. The images
                // picked there are the ones to delete.
                List<string> imagesForDeletion = DlgLightBox.SelectManyImages(_personService.PictureService.GetAllImages().ToArray(),
                    DirectLinksSusceptible.DelIde, DirectLinksSusceptible.ExpDel, DirectLinksSusceptible.ChoPic);
                // The command is built even for an empty selection; the condition below decides
                // whether it runs.
                ICommand command = new DeleteImages(imagesForDeletion, _personService.PictureService, _personService, _locationService, MessageService);
                bool changesAreSaved;

                // An empty selection (nothing chosen in the light box) skips deletion entirely. As
                // for the clean-up, the current dialog is left first; afterwards the current person
                // is shown again, so the person dialog holds none of the deleted pictures.
                if (imagesForDeletion.Any() && command.Enabled() && DialogManager.LeaveCurrentDialog(out changesAreSaved))
                {
                    command.Execute();
                    // Reselecting is skipped when no person is current, so OnPersonSelected never
                    // gets null from this handler.
                    if (_personService.CurrentPerson != null)
                        _personService.OnPersonSelected(_personService.CurrentPerson);
                }
            }
        }

        #endregion

        #region Menus

        //Ausgelagert wegen Code Complexity
        private void InitOtherRibbonMenus()
        {
            // Each call ties one ApplicationCommands entry to a name string. Several strings
            // (SearchPerson, ImportPersons, PersistAllPersons, ValidatePersons,
            // ShowValidationResultList, ShowValidationRules, ShowAllProjectImages,
            // CleanupProjectImages) are the same as the [CommandHandler] names in this file.
            // Renaming one side without the other breaks the pairing.
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.SearchPerson, "SearchPerson");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ClipboardCut, "Cut");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ClipboardCopy, "Copy");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ClipboardPaste, "Paste");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.NewProject, "Neu");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.Openfile, "OpenDocument");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ImportFile, "ImportDocument");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ExportFile, "ExportDocument");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ImportVcfFile, "ImportVcfFile");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ImportVcfFolder, "ImportVcfFolder");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ExitApplication, "Beenden");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.PrintPageSetup, "PrintSettings");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.PrintPreview, "PrintPreview");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.PrintDocument, "PrintDocument");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.SaveChanges, "SaveDocument");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.SaveChangesAs, "SaveDocumentAs");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.UndoChanges, "UndoAction");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RedoChanges, "RedoAction");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CancelChanges, "CancelDialog");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoHomeDialog, "NavigateHome");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoPreviousDialog, "NavigateBack");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoNextDialog, "NavigateForward");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoNextError, "NavigateNextError");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoNextWarning, "NavigateNextWarning");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoNextInfo, "NavigateNextInfo");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPersonManagement, "GotoPersonManagement");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoLocationManagement, "GotoLocationManagement");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoToolsManagement, "GotoToolsManagement");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoAdminsitrationManagement, "GotoAdminsitrationManagement");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ToggleShowNavigationTree, "ToggleShowNavigationTree");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ToggleShowInfoPanel, "ToggleShowInfoPanel");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowStatusMessages, "StatusausgabeAnzeigen");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.DeleteStatusMessages, "StatusausgabeLoeschen");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowNormalMenuAndToolbar, "MenuAnzeigen");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowOnlineHelp, "Help");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowApplicationTipps, "Tipps");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowAboutDialog, "About");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoMiveniaWebsite, "MiveniaWeb");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.EditSettings, "EditSettings");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ImportLocations, "ImportLocations");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ImportPersons, "ImportPersons");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.PersistAllPersons, "PersistAllPersons");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.PersistAllLocations, "PersistAllLocations");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ValidatePersons, "ValidatePersons");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowValidationResultList, "ShowValidationResultList");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowAllProjectImages, "ShowAllProjectImages");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CleanupProjectImages, "CleanupProjectImages");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowValidationRules, "ShowValidationRules");
            // The four browser commands and the two location commands that follow have no handler
            // in this file; their name strings must match wherever they are handled.
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoHomeBrowserPage, "BrowserHome");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoNextBrowserPage, "BrowserNext");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPreviousBrowserPage, "BrowserBack");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.OpenInExternalBrowser, "BrowserExtern");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowLocationsOfAllPersons, "ShowLocationsOfAllPersons");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowEventLocationsOfAllPersons, "ShowEventLocationsOfAllPersons");
        }

        // Zeige oder verstecke Menu und Toolstrip
        /// <summary>
        /// Depending on the setting in the settingsmenu
        /// the programmer is able to set whether to present a
        /// menubar or a ribbon bar
        /// </summary>
        /// <param name="showMenu">true' menubar false: ribbon</param>
        private void AddMenuAndToolStrip(bool showMenu)
        {
            using (LogManager.GetTracer(log))
            {
                log.Info(DirectLinksSusceptible.ConfigMenu);
                // _menuLayoutDone makes this layout block run once. Later calls only switch visibility and the
                // splitter, so the size and location handlers are not attached a second time.
                if (!_menuLayoutDone)
                {
                    // The menu strip spans the full form width at the top of Panel1 and takes the
                    // height of the right tool strip container.
                    _menuStrip.Bounds = new Rectangle(0, 0, Width, _toolstripContainerRight.Height);
                    _menuStrip.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    _mainViewSplitContainer2.Panel1.Controls.Add(_menuStrip);
                    _mainViewSplitContainer2.Panel1.Controls.Add(_toolstripContainerLeft);
                    // The left container is placed directly below the menu strip, at
                    // _menuStrip.Top + _menuStrip.Height.
                    _toolstripContainerLeft.Bounds = new Rectangle(0,
                        _menuStrip.Top + _menuStrip.Height,
                        Width, _toolstripContainerRight.Height);
                    _toolstripContainerLeft.TopToolStripPanel.Height = _toolstripContainerRight.Height;
                    _toolstripContainerLeft.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    // These two handlers are attached only inside the one-time block, because +=
                    // on a second run would attach them twice.
                    _toolstripContainerLeft.TopToolStripPanel.SizeChanged += ToolStripOnSizeChanged;
                    _toolstripContainerRight.Location = new Point(0, 0);
                    _toolstripContainerRight.AutoSize = true;
                    _toolstripContainerRight.LocationChanged += ToolStripOnLocationChanged;
                    _toolstripContainerRight.GripStyle = ToolStripGripStyle.Hidden;
                    // The right tool strip is nested inside the left container's top panel. It is
                    // not added to Panel1 directly.
                    _toolstripContainerLeft.TopToolStripPanel.Controls.Add(_toolstripContainerRight);
                    _mainRibbon.Left = 0;
                    SetStyle(default(EmbeddedTheme));
                    // Removing the handler before adding it keeps exactly one RibbonAppOnResize
                    // subscription, even if one was already attached.
                    _mainRibbon.Resize -= RibbonAppOnResize;
                    _mainRibbon.Resize += RibbonAppOnResize;
                    // The splitter is fixed, so the top panel's height comes only from
                    // SplitterDistance below.
                    _mainViewSplitContainer2.IsSplitterFixed = true;
                    _menuLayoutDone = true;
                }

                // The ribbon and the menu/tool strips are always in opposite visibility states.
                _mainRibbon.Visible = !showMenu;
                _menuStrip.Visible = showMenu;
                _toolstripContainerRight.Visible = showMenu;
                _toolstripContainerLeft.Visible = showMenu;
                // The top panel gets the height of whichever bar is shown. For example, a 24-pixel
                // menu strip over a 25-pixel tool strip panel gives 49; in ribbon mode the
                // ribbon's own height is used.
                _mainViewSplitContainer2.SplitterDistance = showMenu
                    ? _menuStrip.Height + _toolstripContainerLeft.TopToolStripPanel.Height
                    : _mainRibbon.Height;
            }
        }

        #endregion

        #region Navigate dialog

        //Letzter Dialog, der im Panel angezeigt wurde
        private bool NaviBackward(int nrOfSteps)
        {
            // Goes back nrOfSteps entries in the dialog history. Returns true when there was an
            // entry to navigate to and false when there was none. UndoChanges uses the false
            // result to fall back to the home dialog.
            DialogNavigationItem item = DialogManager.Instance.PrevDialog(nrOfSteps);
            // The loop body always returns, so it runs at most once and acts as a null check.
            while (item != null)
            {
                //skip all in between dialogs
                //if Current Dialog then skip automatically because previous and current are the same.
                log.InfoFormat(DirectLinksSusceptible.NaviBackFrom0Step, nrOfSteps);
                NavigateTo(item, true, nrOfSteps);
                return true;
            }

            return false;
        }

        //Nächster Dialog, der im Panel angezeigt wurde
        private void NaviForward(int nrOfSteps)
        {
            // The forward counterpart of NaviBackward. The break makes the loop run at most once,
            // and no result is returned to the caller.
            DialogNavigationItem item = DialogManager.Instance.NextDialog(nrOfSteps);
            while (item != null)
            {
                //skip all in between dialogs
                //if Current Dialog then skip automatically because previous and current are the same.
                log.InfoFormat(NavigationMessage, nrOfSteps);
                NavigateTo(item, false, nrOfSteps);
                break;
            }
        }

        private void NavigateTo(DialogNavigationItem item, bool backwards, int nrOfSteps)
        {
            // All steps run inside the DialogManager navigation context. Person selection, the
            // dialog switch and the history move all happen while it is open.
            using (DialogManager.Instance.NavigationContext())
            {
                // A person stored as the history entry's context is made current first, so the
                // target dialog opens on that person.
                if (item.Context is IPerson)
                {
                    _personService.OnPersonSelected((IPerson) item.Context);
                }
                // langen Weg über den Dialogschalter, um LeaveDialog-Ereignis abzuarbeiten!
                // Wenn wir hier schon früher rausgehen, gibt es Probleme bei Validierung beim Wechsel der Personen
                if (!m_DialogWechselService.ZeigeDialog(item.Dialog, false))
                {
                    // The dialog switch was refused, so the last change in the navigation tree is
                    // undone to match the dialog that is still shown.
                    _navigationTreeDialog.UndoLastChange();
                }
                // The history position is moved in the given direction whether the switch
                // succeeded or not.
                DialogManager.Instance.GotoDialogHistory(backwards, nrOfSteps);
            }
        }

        //Goto Homedialog
        private void NaviHome()
        {
            log.Info(DirectLinksSusceptible.NaviHome);
            // The direct cast requires Application.Instanz to be a DallaNorApplication; any other
            // type throws InvalidCastException here.
            Dialogwechsel(((DallaNorApplication) com.mivenia.framework.common.Application.Instanz).DialogNameHome);
        }

        //goto Fehler

        private void NaviError()
        {
            log.Info(DirectLinksSusceptible.NaviError);
            // The previous error dialog is passed in so that the application service can return
            // the next one. The field keeps it for the next call.
            _lastErrorDialog = _appService.NextErrorDialog(_lastErrorDialog);
            // A dialog switch happens only when the error dialog is not already active, so
            // repeated calls in one dialog just move the focus.
            if (_lastErrorDialog != DialogManager.Instance.ActiveDialog)
            {
                m_DialogWechselService.Dialogwechsel(_lastErrorDialog);
            }

            // Runs on every call, after any switch, so focus moves to the next error control in
            // the dialog now shown.
            _lastErrorDialog.FocusNextErrorControl();
        }

        //goto Info

        private void NaviInfo()
        {
            log.Info(DirectLinksSusceptible.NaviInfo);
            // As with errors, _lastInfoDialog carries the last info dialog so each call moves on to the next
            // one.
            _lastInfoDialog = _appService.NextInfoDialog(_lastInfoDialog);
            // As with errors, the switch is skipped when the info dialog is already the active
            // one.
            if (_lastInfoDialog != DialogManager.Instance.ActiveDialog)
            {
                m_DialogWechselService.Dialogwechsel(_lastInfoDialog);
            }

            // Focus moves on even when no switch was needed.
            _lastInfoDialog.FocusNextInfoControl();
        }

        //goto Warnung
        private void NaviWarning()
        {
            using (LogManager.GetTracer(log))
            {
                _lastWarningDialog = _appService.NextWarningDialog(_lastWarningDialog);
                if (_lastWarningDialog != DialogManager.Instance.ActiveDialog)
                {
                    // Unlike NaviError and NaviInfo, this logs only when it actually switches
                    // dialogs.
                    log.Info(DirectLinksSusceptible.NaviWarning);
                    m_DialogWechselService.Dialogwechsel(_lastWarningDialog);
                }

                // Runs whether or not a switch happened, so focus always moves to the next warning
                // control.
                _lastWarningDialog.FocusNextWarningControl();
            }
        }

        //Undo letzte Anderung
        private void UndoChanges()
        {
            using (LogManager.GetTracer(log))
            {
                log.Info(DirectLinksSusceptible.EditUndo);
                // Cancels the active dialog's changes if it supports ICancel, then always
                // navigates away from it.
                DialogBase db = DialogManager.Instance.ActiveDialog;

                // Binding refresh and picture undo happen only when the dialog implements ICancel
                // and CancelDialog reports success. The discarded out value is not used.
                if (db is ICancel cancel && cancel.CancelDialog(true, out bool _))
                {
                    db.RefreshBinding();
                    _personService.PictureService.UndoChanges();
                }
                // Navigation back one step happens in every case, even when nothing was cancelled.
                // Without history the home dialog is shown instead.
                if (!NaviBackward(1))
                {
                    NaviHome();
                }
            }
        }

        //Änderungen im Dialog undo/redo
        private static void HandleDirtyNotifier(bool isUndo)
        {
            // Static, because it only uses DialogManager.Instance and the static log. isUndo true
            // calls UndoStep and false calls RedoStep. An active dialog without IDirty is only
            // logged and left unchanged.
            using (LogManager.GetTracer(log))
            {
                log.Info(DirectLinksSusceptible.DirEditUndo);

                if (DialogManager.Instance.ActiveDialog is IDirty dialog)
                {
                    if (isUndo)
                    {
                        dialog.UndoStep();
                    }
                    else
                    {
                        dialog.RedoStep();
                    }
                }
            }
        }

        //öffnet eine Datei
        private void OpenFile()
        {
            using (LogManager.GetTracer(log))
            {
                // The filter and title come from resource labels, and the dialog starts in the
                // default data folder.
                OpenFileDialog dialog = new OpenFileDialog
                {
                    Filter = DialogBase.ResourceManager.GetLabel(DirectLinksSusceptible.AllSouFiles),
                    Title = DialogBase.ResourceManager.GetLabel(DirectLinksSusceptible.SelPersFile),
                    InitialDirectory = FileNames.DefaultDataFolder
                };

                // Cancelling the dialog does nothing further and stores no file name.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    log.InfoFormat(DirectLinksSusceptible.StartReadOf0Source, dialog.FileName);
                    // The chosen path goes into m_FileToOpen before OpenFileFileMenu runs; it is
                    // not passed as an argument.
                    m_FileToOpen = dialog.FileName;
                    OpenFileFileMenu();
                }
            }
        }

        //interne Methode zum Lesen einer Datei
        private bool ReadGedcomFromFile(string fileName, bool showWarning)
        {
            // The three Person.Settings values are changed only inside the KeepProperty scope,
            // which is given those three setting paths.
            using (LogManager.GetTracer(log))
            using (Scope.KeepProperty(typeof(Person), "Settings.FastRelationEngine", new object[] { "Settings.EventsEnabled", "Settings.PlausiChecksRelationEngine" }))
            {
                log.InfoFormat(DirectLinksSusceptible.StartReadOf0Source, fileName);
                // During the read the fast relation engine and plausibility checks are on and
                // events are off.
                Person.Settings.FastRelationEngine = true;
                Person.Settings.EventsEnabled = false;
                Person.Settings.PlausiChecksRelationEngine = true;
                if (File.Exists(fileName))
                {
                    // ExecuteBackgroundWorker(false) runs outside the try, so an exception it
                    // throws is not caught by the handler below.
                    ExecuteBackgroundWorker(false);
                    try
                    {
                        // The result is true only when ReadFromFile returns true. Every other
                        // path, whether a thrown read, a logged error or a missing file, returns
                        // false.
                        return _personService.ReadFromFile(fileName);
                    }
                    catch (Exception ax)
                    {
                        // Read failures are logged with the file name and the exception message,
                        // and the method then returns false.
                        log.Error(DirectLinksSusceptible.ErrRead + fileName + ": "+ ax.Message);
                    }
                }
                else
                {
                    // A missing file is always logged, and it produces a message box only when
                    // showWarning is true.
                    ShowWarning(fileName, showWarning);
                }

                return false;
            }
        }

        //Datei existiert nicht

        private static void ShowWarning(string fileName, bool showWarning)
        {
            using (LogManager.GetTracer(log))
            {
                // The box title is the MsgIsFound label. The text has one line each for
                // FileNotExist, the file name and TryReadLast, then a blank line and TryAutomLast.
                string msg = ResourceManager.GetLabel(DirectLinksSusceptible.MsgIsFound);
                string msgTxt = ResourceManager.GetLabel(DirectLinksSusceptible.FileNotExist) + Environment.NewLine + fileName + Environment.NewLine + ResourceManager.GetLabel(DirectLinksSusceptible.TryReadLast) + Environment.NewLine +
                                Environment.NewLine + ResourceManager.GetLabel(DirectLinksSusceptible.TryAutomLast);

                log.Warn(msgTxt);
                if (showWarning)
                {
                    IMessageService messageService = DialogManagerBase.Instanz.GetService<IMessageService>();
                    // The null-conditional call skips the box without error when no
                    // IMessageService is registered.
                    messageService?.ShowWarningBoxPlain(msg, msgTxt);
                }
            }
        }

        //Kinder und Geburtsdaten
        private void ToggleChildren()
        {
            // The menu item's current Checked state is passed on before it is flipped. For
            // example, Checked true calls MinimizeInfoPanel(true) and then leaves the item
            // unchecked.
            if (DialogManager.Instance.ActiveDialog is IInfoPanelDialog dialog)
            {
                dialog.MinimizeInfoPanel(toggleShowInfoPanelToolStripMenuItem.Checked);
            }
            else
            {
                // With no info panel in the active dialog, the state is kept in DialogManager for
                // dialogs shown later.
                DialogManager.Instance.InfoPanelIsMinimized = toggleShowInfoPanelToolStripMenuItem.Checked;
            }

            toggleShowInfoPanelToolStripMenuItem.Checked = !toggleShowInfoPanelToolStripMenuItem.Checked;
        }

        //Ausgelagerte Methode zur Anzeige des Menüs
        private void ShowMenu()
        {
            log.Info(DirectLinksSusceptible.StartAppMenu);
            // The split container is hidden while Panel1 is collapsed or restored, and shown again
            // afterwards.
            _mainViewSplitContainer2.Visible = false;
            // Panel1 collapses when the item was checked, and then Checked is flipped. For
            // example, true collapses the menu panel and leaves the item unchecked.
            _mainViewSplitContainer2.Panel1Collapsed = showMenuToolStripMenuItem.Checked;
            showMenuToolStripMenuItem.Checked = !showMenuToolStripMenuItem.Checked;
            _mainViewSplitContainer2.Visible = true;
        }

        #endregion

        #region view

        private void StartNavigationBackgroundWorker()
        {
            using (LogManager.GetTracer(log))
            {
                // RunWorkerAsync throws on a BackgroundWorker that is still busy, so a second call
                // while it runs does nothing. The person tree is hidden only when the worker
                // actually starts.
                if (!_expThread.IsBusy)
                {
                    treeViewPersons.Visible = false;
                    _expThread.RunWorkerAsync();
                }
            }
        }

        #endregion
    }
}
