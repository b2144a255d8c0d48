#region

using com.mivenia.contact.import;
using Elegant.Ui;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.Family.Data.Services;
using com.mivenia.family.dialog.anwendungsdialog.administrarion.location;
using com.mivenia.family.dialog.anwendungsdialog.administrarion.person;
using com.mivenia.family.dialog.anwendungsdialog.app.about;
using com.mivenia.family.dialog.anwendungsdialog.app.settings;
using com.mivenia.family.dialog.anwendungsdialog.commands;
using com.mivenia.family.dialog.anwendungsdialog.common.constants;
using com.mivenia.family.dialog.anwendungsdialog.common.ribbon;
using com.mivenia.family.dialog.anwendungsdialog.common.validation.validator;
using com.mivenia.family.dialog.anwendungsdialog.location.list;
using com.mivenia.family.dialog.anwendungsdialog.lightbox;
using com.mivenia.family.dialog.anwendungsdialog.loading;
using com.mivenia.family.dialog.anwendungsdialog.login;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dialog.anwendungsdialog.person.actions.import.vcards;
using com.mivenia.family.dialog.anwendungsdialog.person.create;
using com.mivenia.family.dialog.anwendungsdialog.person.list;
using com.mivenia.family.dialog.anwendungsdialog.person.tree;
using com.mivenia.family.dialog.anwendungsdialog.person.tree.data.linkingChildren;
using com.mivenia.family.dialog.anwendungsdialog.person.validation;
using com.mivenia.family.dialog.management;
using com.mivenia.family.files;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.errors;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.model.item.interfaces;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.settings;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.framework.gui.validation;
using com.mivenia.framework.serialization;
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

        [CommandHandler("PersistAllPersons")]
        public void personPersistAllPersonsHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(eia))
            {
                // If the user cancels the unsaved-data prompt, the whole save is aborted before
                // any connection or event change.
                if (! MessageUserForUnsavedData())
                {
                    return;
                }

                // Saving needs a database connection first. If the login is cancelled, nothing is
                // written and only an error is logged.
                if (GetService<IDallaNorCommonFunctionsService>().ConnectToDatabase())
                {
                    //Beim Speichern der Personen auf die EigeneFaimFreundN.xml sollen keine Events notified werden
                    eil.EnablePersonChangedEventsFor(eho, false);
                    // Person-changed events for eho stay switched off when PersistPersons succeeds
                    // and eho starts. Only the failure path turns them back on here, so events are
                    // never left off without eho running.
                    if (PersistPersons())
                    {
                        eho.RunWorkerAsync();
                    }
                    else
                    {
                        eil.EnablePersonChangedEventsFor(eho, true);
                    }
                }
                else
                {
                    eia.Error(DirectLinksSusceptible.OnlineLoginCancelled);
                }
            }
        }

        [CommandHandler("ImportPersons")]
        public void importPersonsEventHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(eia))
            {
                if (GetService<IDallaNorCommonFunctionsService>().ConnectToDatabase())
                {
                    bool changesAreSaved;

                    // The import worker starts only when the current dialog could be left. If
                    // leaving is refused, nothing is imported, whatever changesAreSaved holds.
                    if (DialogManager.LeaveCurrentDialog(out changesAreSaved))
                    {
                        ehn.RunWorkerAsync();
                    }
                }
                else
                {
                    eia.Error(DirectLinksSusceptible.OnlineLoginCancelled);
                }
            }
        }

        [CommandHandler("SearchPerson")]
        public void SearchPersonHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(eia))
            {
                IPerson person = DlgSimplePersonList.SelectSinglePerson(eil.PersonList,
                    DirectLinksSusceptible.SearchPers,
                    DirectLinksSusceptible.SearchPers,
                    DirectLinksSusceptible.SearchPerson, true);  //SELECT SINGLE PERSON
                // A null result means no person was chosen, and the current selection stays
                // unchanged.
                if (person != null)
                {
                   eil.OnPersonSelected(person);
                }
            }
        }

        [CommandHandler("ShowPersonInObjectTree")]
        public void ShowCurrentPersonInTreeHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(eia))
            {
                eil.ShowPersonInTrees(eil.CurrentPerson);
            }
        }

        [CommandHandler("ValidatePersons")]
        public void validatePersonsApplicationHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(eia))
            {
                // The view switches to the person tree only when ValidatePersons returns true.
                if (eil.ValidatePersons(true))
                {
                    Dialogwechsel(DialogNames.PersonTreeDialogName);
                }
            }
        }

        [CommandHandler("ShowValidationResultList")]
        public void validationResultsApplicationHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(eia))
            {
                Dialogwechsel(DialogNames.PersonTreeDialogName);
            }
        }

        [CommandHandler("ShowValidationRules")]
        public void showValidationRulesHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(eia))
            {
                Dialogwechsel(DialogNames.PersonValidationRulesName);
            }
        }


        [CommandHandler("CleanupProjectImages")]
        public void cleanupProjectImagesHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(eia))
            {
                ICommand command = new CleanupImages(eil.PictureService, eil, ein,
                    MessageService);
                bool changesAreSaved;

                // Enabled() is checked first, so the current dialog is only left when the cleanup
                // can actually run.
                if (command.Enabled() && DialogManager.LeaveCurrentDialog(out changesAreSaved))
                {
                    command.Execute();
                }
            }
        }

        [CommandHandler("ShowAllProjectImages")]
        public void showAllProjectImagesHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(eia))
            {
                List<string> imagesForDeletion = DlgLightBox.SelectManyImages(eil.PictureService.GetAllImages().ToArray(),
                    DirectLinksSusceptible.DelIde, DirectLinksSusceptible.ExpDel, DirectLinksSusceptible.ChoPic);
                // The command is built even for an empty selection. The check below keeps it from
                // running in that case.
                ICommand command = new DeleteImages(imagesForDeletion, eil.PictureService, eil, ein, MessageService);

                // An empty selection (nothing chosen in the light box) skips deletion entirely.
                if (imagesForDeletion.Any() && command.Enabled())
                {
                    command.Execute();
                }
            }
        }

        #endregion

        #region Menus

        //Ausgelagert wegen Code Complexity
        private void InitOtherRibbonMenus()
        {
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.SearchPerson, "SuchePerson");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ClipboardCut, "UI.RibbonHome.ClipboardCutButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ClipboardCopy, "UI.RibbonHome.ClipboardCopyButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ClipboardPaste, "UI.RibbonHome.ClipboardPasteButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.NewProject, "ProjektNeu");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.Openfile, "DateiOeffnen");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ImportFile, "DateiImport");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ExportFile, "DateiExport");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ImportVcfFile, "UI.RibbonFile.ImportVcfFileButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ImportVcfFolder, "UI.RibbonFile.ImportVcfFolderButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ExitApplication, "Beenden");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.PrintPageSetup, "UI.RibbonFile.PageSetup");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.PrintPreview, "UI.RibbonFile.PrintPreview");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.PrintDocument, "UI.RibbonFile.PrintDocument");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.SaveChanges, "UI.RibbonFile.SaveChanges");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.SaveChangesAs, "UI.RibbonFile.SaveChangesAs");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.UndoChanges, "RueckgaengigUI");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.RedoChanges, "WiederholenUI");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CancelChanges, "Abbrechen");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoHomeDialog, "Home");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoPreviousDialog, "Zurueck");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoNextDialog, "Vorwaerts");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoNextError, "IstFehler");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoNextWarning, "IstWarnung");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GoNextInfo, "IstInfo");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPersonManagement, "RibbonTools.GotoPersonsButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoLocationManagement, "RibbonTools.GotoLocationsButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoToolsManagement, "RibbonTools.GotoToolsButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoAdminsitrationManagement, "RibbonTools.GotoAdministrationButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ToggleShowNavigationTree, "GotoOrientationsbaumUI");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ToggleShowInfoPanel, "InfopanelUI");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowStatusMessages, "ShowControlPanelUI");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.DeleteStatusMessages, "RibbonTools.DeleteStatusMessagesButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowNormalMenuAndToolbar, "RibbonTools.ShowNormalAppMenuUI");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowOnlineHelp, "RibbonTools.ShowHelpButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowApplicationTipps, "TippdesTagesRibbonButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowAboutDialog, "RibbonTools.AboutRibbonButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoMiveniaWebsite, "RibbonTools.ShowMiveniaWebsiteButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.EditSettings, "RibbonTools.SettingsButton");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ImportLocations, "UI.RibbonLocations.ImportLocations");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ImportPersons, "UI.RibbonPersons.ImportPersons");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.PersistAllPersons, "UI.RibbonPersons.SavePersons");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.PersistAllLocations, "UI.RibbonLocations.SaveLocations");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ValidatePersons, "UI.RibbonPersons.ValidatePersons");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowValidationResultList, "UI.RibbonPersons.ShowValidationResultList");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowAllProjectImages, "ShowProjectImages");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.CleanupProjectImages, "CleanupProjectImages");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowValidationRules, "UI.RibbonPersons.ShowValidationRules");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoHomeBrowserPage, "UI.RibbonTools.GoToHomeBrowserPage");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoNextBrowserPage, "UI.RibbonTools.GoToNextBrowserPage");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.GotoPreviousBrowserPage, "UI.RibbonTools.GoToPreviousBrowserPage");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.OpenInExternalBrowser, "UI.RibbonTools.ShowInExternalBrowser");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowLocationsOfAllPersons, "UI.RibbonPersons.ShowLocationsOfAllPersons");
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.ShowEventLocationsOfAllPersons, "UI.RibbonPersons.ShowEventLocationsOfAllPersons");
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
            using (LogManager.GetTracer(eia))
            {
                eia.Info(DirectLinksSusceptible.ConfigMenu);
                // ehs makes this layout block run once. Later calls only switch visibility and the
                // splitter, so the size and location handlers are not attached a second time.
                if (!ehs)
                {
                    // The menu strip sits at the top with the form's width, and the tool strip
                    // container is placed directly below it.
                    _menuStrip.Bounds = new Rectangle(0, 0, Width, eki.Height);
                    _menuStrip.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    eow.Panel1.Controls.Add(_menuStrip);
                    eow.Panel1.Controls.Add(erq);
                    erq.Bounds = new Rectangle(0,
                        _menuStrip.Top + _menuStrip.Height,
                        Width, eki.Height);
                    erq.TopToolStripPanel.Height = eki.Height;
                    erq.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    erq.TopToolStripPanel.SizeChanged += ToolStripOnSizeChanged;
                    eki.Location = new Point(0, 0);
                    eki.AutoSize = true;
                    eki.LocationChanged += ToolStripOnLocationChanged;
                    eki.GripStyle = ToolStripGripStyle.Hidden;
                    erq.TopToolStripPanel.Controls.Add(eki);
                    eox.Left = 0;
                    ChangeApplicationTheme(default(EmbeddedTheme));
                    // Removing before adding keeps a single RibbonAppOnResize subscription even if
                    // this line were reached again.
                    eox.Resize -= RibbonAppOnResize;
                    eox.Resize += RibbonAppOnResize;
                    // The splitter is fixed so the user cannot drag the bar area. Its distance is
                    // set in code below.
                    eow.IsSplitterFixed = true;
                    ehs = true;
                }

                // Ribbon and menu/toolbar are mutually exclusive: exactly one of them is visible.
                eox.Visible = !showMenu;
                _menuStrip.Visible = showMenu;
                eki.Visible = showMenu;
                erq.Visible = showMenu;
                // With the menu shown, Panel1 must hold the menu plus the tool strip panel, e.g.
                // 24 + 25 = 49 pixels. With the ribbon, it holds the ribbon's height.
                eow.SplitterDistance = showMenu
                    ? _menuStrip.Height + erq.TopToolStripPanel.Height
                    : eox.Height;
            }
        }

        #endregion

        #region Navigate dialog

        //Letzter Dialog, der im Panel angezeigt wurde
        private bool NaviBackward(int nrOfSteps)
        {
            DialogNavigationItem item = DialogManager.Instance.PrevDialog(nrOfSteps);
            // The loop body returns on its first pass, so this works as an if: at most one
            // navigation happens, and false means there is no history entry that far back.
            while (item != null)
            {
                //skip all in between dialogs
                //if Current Dialog then skip automatically because previous and current are the same.
                eia.InfoFormat(DirectLinksSusceptible.NaviBackFrom0Step, nrOfSteps);
                NavigateTo(item, true, nrOfSteps);
                return true;
            }

            return false;
        }

        //Nächster Dialog, der im Panel angezeigt wurde
        private void NaviForward(int nrOfSteps)
        {
            DialogNavigationItem item = DialogManager.Instance.NextDialog(nrOfSteps);
            // The break makes this a single navigation. A null item means there is nothing to go
            // forward to, and the call does nothing.
            while (item != null)
            {
                //skip all in between dialogs
                //if Current Dialog then skip automatically because previous and current are the same.
                eia.InfoFormat(NavigationMessage, nrOfSteps);
                NavigateTo(item, false, nrOfSteps);
                break;
            }
        }

        private void NavigateTo(DialogNavigationItem item, bool backwards, int nrOfSteps)
        {
            // Everything, including the history move, runs inside the navigation context and ends
            // when it is disposed.
            using (DialogManager.Instance.NavigationContext())
            {
                // The person from the history entry is selected before the dialog is shown, so the
                // dialog opens on that person.
                if (item.Context is IPerson)
                {
                    eil.OnPersonSelected((IPerson) item.Context);
                }
                // langen Weg über den Dialogschalter, um LeaveDialog-Ereignis abzuarbeiten!
                // Wenn wir hier schon früher rausgehen, gibt es Probleme bei Validierung beim Wechsel der Personen
                if (!eip.ZeigeDialog(item.Dialog, false))
                {
                    // If the dialog switch is refused, the last change is rolled back.
                    eiv.UndoLastChange();
                }
                // The history position moves even when the switch failed.
                DialogManager.Instance.GotoDialogHistory(backwards, nrOfSteps);
            }
        }

        //Goto Homedialog
        private void NaviHome()
        {
            eia.Info(DirectLinksSusceptible.NaviHome);
            Dialogwechsel(((DallaNorApplication) com.mivenia.framework.common.Application.Instanz).DialogNameHome);
        }

        //goto Fehler

        private void NaviError()
        {
            eia.Info(DirectLinksSusceptible.NaviError);
            // The previous result is passed back in, so repeated calls step through the dialogs
            // with errors one after another.
            eis = eik.NextErrorDialog(eis);
            // The dialog is switched only if it is not already active. Focus moves to the next
            // error control either way.
            if (eis != DialogManager.Instance.ActiveDialog)
            {
                eip.Dialogwechsel(eis);
            }

            eis.FocusNextErrorControl();
        }

        //goto Info

        private void NaviInfo()
        {
            eia.Info(DirectLinksSusceptible.NaviInfo);
            // As with errors, eit carries the last info dialog so each call moves on to the next
            // one.
            eit = eik.NextInfoDialog(eit);
            if (eit != DialogManager.Instance.ActiveDialog)
            {
                eip.Dialogwechsel(eit);
            }

            eit.FocusNextInfoControl();
        }

        //goto Warnung
        private void NaviWarning()
        {
            using (LogManager.GetTracer(eia))
            {
                // The warning is logged only when the dialog actually changes. Focus always
                // advances to the next warning control.
                eiu = eik.NextWarningDialog(eiu);
                if (eiu != DialogManager.Instance.ActiveDialog)
                {
                    eia.Info(DirectLinksSusceptible.NaviWarning);
                    eip.Dialogwechsel(eiu);
                }

                eiu.FocusNextWarningControl();
            }
        }

        //Undo letzte Anderung
        private void UndoChanges()
        {
            using (LogManager.GetTracer(eia))
            {
                eia.Info(DirectLinksSusceptible.EditUndo);
                DialogBase db = DialogManager.Instance.ActiveDialog;

                // Binding and pictures are refreshed only if the active dialog supports cancelling
                // and the cancel succeeded.
                if (db is ICancel cancel && cancel.CancelDialog(true, out bool _))
                {
                    db.RefreshBinding();
                    eil.PictureService.UndoChanges();
                }
                // After undoing, the view goes back one step. With no earlier dialog in the
                // history, it falls back to the home dialog.
                if (!NaviBackward(1))
                {
                    NaviHome();
                }
            }
        }

        //Änderungen im Dialog undo/redo
        private static void HandleDirtyNotifier(bool isUndo)
        {
            using (LogManager.GetTracer(eia))
            {
                eia.Info(DirectLinksSusceptible.DirEditUndo);

                // Dialogs that do not implement IDirty ignore undo and redo.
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
            using (LogManager.GetTracer(eia))
            {
                OpenFileDialog dialog = new OpenFileDialog
                {
                    Filter = DialogBase.ResourceManager.GetLabel(DirectLinksSusceptible.AllSouFiles),
                    Title = DialogBase.ResourceManager.GetLabel(DirectLinksSusceptible.SelPersFile),
                    InitialDirectory = FileNames.DefaultDataFolder
                };

                // A cancelled file dialog leaves ejk and the loaded data untouched.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    eia.InfoFormat(DirectLinksSusceptible.StartReadOf0Source, dialog.FileName);
                    // The chosen name is stored in ejk before OpenFileFileMenu runs, which then
                    // works with that field.
                    ejk = dialog.FileName;
                    OpenFileFileMenu();
                }
            }
        }

        //interne Methode zum Lesen einer Datei
        private bool ReadGedcomFromFile(string fileName, bool showWarning)
        {
            using (LogManager.GetTracer(eia))
            using (Scope.KeepProperty(typeof(Person), "Settings", new object[] { "ReloadMode", "New" }))
            {
                eia.InfoFormat(DirectLinksSusceptible.StartReadOf0Source, fileName);
                // These settings are set before any reading, so the whole file is read with events
                // off and the fast relation engine with plausibility checks on.
                Person.Settings.FastRelationEngine = true;
                Person.Settings.EventsEnabled = false;
                Person.Settings.PlausiChecksRelationEngine = true;
                // A missing file returns false and only warns. No worker is started and nothing is
                // read.
                if (File.Exists(fileName))
                {
                    // ExecuteBackgroundWorker(false) runs before reading, still inside the
                    // settings scope.
                    ExecuteBackgroundWorker(false);
                    try
                    {
                        return eil.ReadFromFile(fileName);
                    }
                    catch (Exception ax)
                    {
                        eia.Error(DirectLinksSusceptible.ErrRead + fileName + ": "+ ax.Message);
                    }
                }
                else
                {
                    ShowWarning(fileName, showWarning);
                }

                return false;
            }
        }

        //Datei existiert nicht

        private static void ShowWarning(string fileName, bool showWarning)
        {
            using (LogManager.GetTracer(eia))
            {
                string msg = ResourceManager.GetLabel(DirectLinksSusceptible.MsgIsFound);
                // The message stacks the not-found text, the file name, and two hints, separated
                // by line breaks.
                string msgTxt = ResourceManager.GetLabel(DirectLinksSusceptible.FileNotExist) + Environment.NewLine + fileName + Environment.NewLine + ResourceManager.GetLabel(DirectLinksSusceptible.TryReadLast) + Environment.NewLine +
                                Environment.NewLine + ResourceManager.GetLabel(DirectLinksSusceptible.TryAutomLast);

                // The warning is always logged. The box appears only when showWarning is true and
                // a message service is registered.
                eia.Warn(msgTxt);
                if (showWarning)
                {
                    IMessageService messageService = DialogManagerBase.Instanz.GetService<IMessageService>();
                    messageService?.ShowWarningBoxPlain(msg, msgTxt);
                }
            }
        }

        //Kinder und Geburtsdaten
        private void ToggleChildren()
        {
            // The current Checked value is passed before it is flipped, so the panel follows the
            // state the check box had before the click.
            if (DialogManager.Instance.ActiveDialog is IInfoPanelDialog dialog)
            {
                dialog.MinimizeInfoPanel(ems.Checked);
            }
            else
            {
                // Dialogs without an info panel only store the state in DialogManager for later
                // use.
                DialogManager.Instance.InfoPanelIsMinimized = ems.Checked;
            }

            ems.Checked = !ems.Checked;
        }

        //Ausgelagerte Methode zur Anzeige des Menüs
        private void ShowMenu()
        {
            eia.Info(DirectLinksSusceptible.StartAppMenu);
            // The split container is hidden while Panel1 collapses and shown again afterwards.
            ekk.Visible = false;
            // The old Checked value decides the collapse, and the check box is then toggled to
            // match.
            ekk.Panel1Collapsed = emu.Checked;
            emu.Checked = !emu.Checked;
            ekk.Visible = true;
        }

        #endregion

        #region view

        private void StartNavigationBackgroundWorker()
        {
            using (LogManager.GetTracer(eia))
            {
                // The worker is started only when it is not already busy. A second request while
                // it runs is dropped, and enj stays as it was.
                if (!eix.IsBusy)
                {
                    enj.Visible = false;
                    eix.RunWorkerAsync();
                }
            }
        }

        #endregion
    }
}
