/*
 * Runs the person navigation tree's context menu, the settings and navigation commands, project
 * reading, GEDCOM and vCard import, progress reporting, clearing and application shutdown for the
 * main window. Project reading and GEDCOM import each run as a background-worker pair. The DoWork
 * handler marshals onto the tree view's UI thread and performs the read, storing a success flag in
 * a field. The Completed handler then checks that flag before it activates a person and switches
 * dialogs. During a GEDCOM import, ReadGedcomFile, the static PersonParsed and progress handlers
 * and CancelBackgroundWork share the static progress window, cancel flag and counters; clearing
 * goes through ClearAll and HandleCurrentProject, and closing goes through OnClosing and
 * PrepareForClosing.
 */
using com.mivenia.core;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.assertions;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.gedcom;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.administration;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.dialog.management;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.files;
using com.mivenia.family.interfaces;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.family.service.navigation.hierarchies;
using com.mivenia.family.service.navigation.infos;
using com.mivenia.family.service.vCard;
using com.mivenia.Family.Enumerations;
using com.mivenia.framework.authorization;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.message;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.gedcom;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static com.mivenia.family.files.ProjectFileOperations;
using com.mivenia.family.dto;

namespace com.mivenia.family.dialog.anwendungsdialog.main {
    public sealed partial class Hauptdialog : DialogBase, ICurrentBoService, IDialogService, IApplicationService, IToolStripService, IMenuService {

        /// <summary>
        /// Right-click handler for the person tree. It finds the node under the pointer and trims
        /// the context menu back to its fixed entries. It then enables items depending on whether
        /// the node carries a person or is a hierarchy node, and appends hierarchy options in the
        /// second case. Finally it remembers the node and shows the menu at the click point. Other
        /// buttons, and clicks on empty space, return before anything changes.
        /// </summary>
        private void OnNavTreeMouseClick(object sender, MouseEventArgs e) {
            using (LogManager.GetTracer(log)) {
                if (e.Button != MouseButtons.Right) {
                    return;
                }
                Point location = new Point(e.X, e.Y);
                TreeNode node = treeViewPersons.GetNodeAt(location);
                if (node == null) {
                    return;
                }
                // Selecting starts disabled on every click and is turned on below only for a
                // person who is not already current.
                _selectPersonMenuItem.Enabled = false;
                _selectPersonToolStripButton.Enabled = false;
                // keep the fixed entries, drop the hierarchy options of the last call
                while (_personTreeContextMenu.Items.Count > 5) {
                    // Removing from the end keeps the first five items at their positions; a menu
                    // with eight items loses its last three, the separator and two options added
                    // by an earlier click.
                    _personTreeContextMenu.Items.RemoveAt(_personTreeContextMenu.Items.Count - 1);
                }
                if (node.Tag is PersonNodeInfo) {
                    selectedPerson = (node.Tag as PersonNodeInfo).Person;
                    _showInGraphicMenuItem.Enabled = true;
                    _deletePersonMenuItem.Enabled = true;
                    // The condition reduces to "no current person, or a different one". When the
                    // clicked person is already current, this block is skipped, so collapse and
                    // expand keep whatever state the previous click left.
                    if (_personService.CurrentPerson != null && _personService.CurrentPerson != selectedPerson || _personService.CurrentPerson == null) {
                        _selectPersonMenuItem.Enabled = true;
                        _selectPersonToolStripButton.Enabled = true;
                        _collapseTreeMenuItem.Enabled = false;
                        _expandTreeMenuItem.Enabled = false;
                    }
                } else {
                    _collapseTreeMenuItem.Enabled = true;
                    _expandTreeMenuItem.Enabled = true;
                    _showInGraphicMenuItem.Enabled = false;
                    _deletePersonMenuItem.Enabled = false;
                    // For a non-person node, the application's person navigation supplies the
                    // extra options for the wrapped node. Each option becomes a menu item carrying
                    // the option's check state, and a separator precedes the group.
                    HierarchyOptionItem[] options = ((DallaNorApplication)com.mivenia.framework.common.Application.Instanz).PersonNavigation.AdditionalMenuItems(new PfyTreeNode(node));
                    if (options.Any()) {
                        _personTreeContextMenu.Items.Add(new ToolStripSeparator());
                        foreach (HierarchyOptionItem option in options) {
                            // Each item gets its own handler object holding its own option, so a
                            // click acts on the option of that item rather than on the loop's last
                            // option.
                            HierarchyOptionClickHandler clickHandler = new HierarchyOptionClickHandler();
                            ToolStripMenuItem menuItem = new ToolStripMenuItem(option.Display) { Checked = option.Checked, Tag = option };
                            clickHandler.innerItem = option;
                            menuItem.Click += new EventHandler(clickHandler.OnClick);
                            _personTreeContextMenu.Items.Add(menuItem);
                        }
                    }
                }
                // The node is stored before the menu is shown, so it is already set when any menu
                // item's click handler runs.
                personTreeView = node;
                _personTreeContextMenu.Show(treeViewPersons, location);
            }
        }

        private void OnNavTreeMouseDown(object sender, MouseEventArgs e) {
        }

        private void OnMessageBoxManagerClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(log)) {
                XMessageBoxManager manager = new XMessageBoxManager();
                manager.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the database section of the settings dialog. This happens either after a
        /// successful switch to that dialog or when it is already current. If the switch fails
        /// while another dialog stays current, nothing happens, and an embedded dialog of another
        /// type is skipped by the cast.
        /// </summary>
        private void OnDatabaseSettingsClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(log)) {
                if (m_DialogWechselService.Dialogwechsel(hg.hqn(56616)) || DialogManager.Instance.CurrentDialog == DialogManager.Instance.GetDialog(hg.hqn(56616))) {
                    DlgEinstellungen settingsDialog = DialogManager.Instance.GetEmbeddedDialog(hg.hqn(56616)) as DlgEinstellungen;
                    if (settingsDialog != null) {
                        settingsDialog.ShowDatabaseSettings();
                    }
                }
            }
        }

        /// <summary>
        /// Shows an information box first and then switches to the same settings dialog that the
        /// neighbouring handlers use, without choosing a section.
        /// </summary>
        private void OnSettingsInfoClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(log)) {
                MessageService.ShowInfoBox(hg.hqn(114590), hg.hqn(114562));
                m_DialogWechselService.Dialogwechsel(hg.hqn(56616));
            }
        }

        /// <summary>
        /// Same switch-or-already-current check as the database handler, but opens the mode
        /// section.
        /// </summary>
        private void OnModeSettingsClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(log)) {
                if (m_DialogWechselService.Dialogwechsel(hg.hqn(56616)) || DialogManager.Instance.CurrentDialog == DialogManager.Instance.GetDialog(hg.hqn(56616))) {
                    DlgEinstellungen settingsDialog = DialogManager.Instance.GetEmbeddedDialog(hg.hqn(56616)) as DlgEinstellungen;
                    if (settingsDialog != null) {
                        settingsDialog.ShowModeSettings();
                    }
                }
            }
        }

        private void OnNavigationToggleClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(log)) {
                ToggleNavigationTree();
            }
        }

        /// <summary>
        /// Restores the left panel, hides the button that brought it back and sets the splitter
        /// distance to 350.
        /// </summary>
        private void OnShowNavigationClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(log)) {
                _leftPanelSplitContainer.Visible = true;
                _showNavigationButton.Visible = false;
                _mainSplitContainer.SplitterDistance = 350;
            }
        }

        /// <summary>
        /// After a Yes, ClearAll runs with askUser false. It asks no deletion questions then, but
        /// it still offers to save unsaved changes through HandleCurrentProject.
        /// </summary>
        private void OnResetClick(object sender, EventArgs e) {
            using (LogManager.GetTracer(log)) {
                if (MessageService.ShowQuestionBox(hg.hqn(113807), hg.hqn(113898)) == MessageResult.Yes) {
                    ClearAll(false);
                }
            }
        }

        /// <summary>
        /// Completion of the project-reading worker. It re-enables the command that ReadProject
        /// disabled and shows the tree. It then either activates the loaded project or, when
        /// ReadGedcomFromFile returned false, shows an information box.
        /// </summary>
        private void OnReadProjectCompleted(object sender, RunWorkerCompletedEventArgs e) {
            using (LogManager.GetTracer(log)) {
                GetCommand(hg.hqn(12088)).Status = CommandStatus.Enabled;
                treeViewPersons.Visible = true;
                if (_startFileRead) {
                    ActivateLoadedProject();
                } else {
                    MessageService.ShowInfoBox(hg.hqn(114168), hg.hqn(114167));
                }
            }
        }

        /// <summary>
        /// The first person is activated before the dialog switches, so the second switch can pass
        /// it as context. The history is cleared between the two switches. The person list is
        /// refreshed only when it has entries, and the recent-files list in the ribbon is rebuilt
        /// afterwards.
        /// </summary>
        private void ActivateLoadedProject() {
            using (LogManager.GetTracer(log)) {
                _personService.ActivateFirstPerson();
                Dialogwechsel(hg.hqn(51265));
                DialogManagerBase.Instanz.ClearHistory();
                DialogwechselWithContext(hg.hqn(39456), _personService.CurrentPerson);
                if (_personService.PersonList.Any()) {
                    PersonListChanged();
                }
                treeViewPersons.Visible = true;
                RebuildLastRecentFilesInRibbon();
            }
        }

        private void OnReadProjectDoWork(object sender, DoWorkEventArgs e) {
            ReadProject();
        }

        /// <summary>
        /// When called on the worker thread, it invokes itself on the tree view's UI thread and
        /// blocks in EndInvoke until that call finishes. The nested call then disables the command
        /// and reads m_FileToOpen, leaving the result in _startFileRead for OnReadProjectCompleted.
        /// </summary>
        private void ReadProject() {
            using (LogManager.GetTracer(log)) {
                if (treeViewPersons.InvokeRequired) {
                    IAsyncResult result = treeViewPersons.BeginInvoke(new ReadGedcomFileDelegate(ReadProject));
                    treeViewPersons.EndInvoke(result);
                    return;
                }
                GetCommand(hg.hqn(12088)).Status = CommandStatus.Disabled;
                _startFileRead = ReadGedcomFromFile(m_FileToOpen, true);
            }
        }

        /// <summary>
        /// The import command is disabled while the file dialog and the vCard import run, and
        /// enabled again afterwards. Persons are saved to file only after OK.
        /// </summary>
        private void ImportBusinessCard() {
            using (LogManager.GetTracer(log)) {
                GetCommand(hg.hqn(4511)).Status = CommandStatus.Disabled;
                OpenFileDialog fileDialog = new OpenFileDialog() {
                    Filter = ResourceManager.GetLabel(hg.hqn(114036)),
                    Title = ResourceManager.GetLabel(hg.hqn(114022))
                };
                if (fileDialog.ShowDialog() == DialogResult.OK) {
                    new BusinessCardImport(_personService, _locationService).Import(fileDialog.FileName);
                    _personService.SaveToFile();
                }
                GetCommand(hg.hqn(4511)).Status = CommandStatus.Enabled;
            }
        }

        /// <summary>
        /// Imports every file in the chosen folder that matches the pattern, using one shared
        /// BusinessCardImport. The two-argument GetFiles searches only the folder itself, not
        /// subfolders. Saving happens once at the end, and only when at least one file matched.
        /// </summary>
        private void ImportBusinessCardFolder() {
            using (LogManager.GetTracer(log)) {
                GetCommand(hg.hqn(4493)).Status = CommandStatus.Disabled;
                using (FolderBrowserDialog folderDialog = new FolderBrowserDialog()) {
                    folderDialog.Description = ResourceManager.GetLabel(hg.hqn(114004));
                    if (folderDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(folderDialog.SelectedPath)) {
                        string[] files = Directory.GetFiles(folderDialog.SelectedPath, hg.hqn(111260));
                        BusinessCardImport import = new BusinessCardImport(_personService, _locationService);
                        foreach (string file in files) {
                            import.Import(file);
                        }
                        if (files.Any()) {
                            _personService.SaveToFile();
                        }
                    }
                }
                GetCommand(hg.hqn(4493)).Status = CommandStatus.Enabled;
            }
        }

        /// <summary>
        /// Completion of the GEDCOM import worker. It resets the static cancel flag that
        /// CancelBackgroundWork may have set, so a later load does not start already cancelled. The
        /// report runs only when ImportGedcom recorded success.
        /// </summary>
        private void OnGedcomImportCompleted(object sender, RunWorkerCompletedEventArgs e) {
            using (LogManager.GetTracer(log)) {
                GetCommand(hg.hqn(103387)).Status = CommandStatus.Enabled;
                GedcomDocument.CancelRead = false;
                treeViewPersons.Visible = true;
                if (_gedcomFileRead) {
                    // Restores the Person property that ReadGedcomFile kept under the same name
                    // before loading.
                    Scope.RestoreProperty(hg.hqn(111250));
                    _personService.ActivateFirstPerson();
                    // Each count is the difference from the log counter saved before the import,
                    // so only messages logged during this import are reported. For example, 12
                    // errors before and 15 after give 3.
                    int errors = LogManager.CountErrors - _errorCountBeforeImport;
                    int warnings = LogManager.CountWarnings - _warningCountBeforeImport;
                    int infos = LogManager.CountInfos - _infoCountBeforeImport;
                    MessageResult answer;
                    string caption = ResourceManager.GetLabel(hg.hqn(111234));
                    // With any error, warning or info, the user is asked a question, and Yes leads
                    // to the first dialog. Without messages, an information box is shown and the
                    // answer is taken as No, which selects the second dialog.
                    if (errors > 0 || warnings > 0 || infos > 0) {
                        string message = ResourceManager.GetMessage(hg.hqn(111342), new object[] { _gedcomFileName, errors, warnings, infos });
                        answer = MessageService.ShowQuestionBoxPlain(caption, message);
                    } else {
                        MessageService.ShowInfoBoxPlain(caption, ResourceManager.GetMessage(hg.hqn(111588), new object[] { _gedcomFileName }));
                        answer = MessageResult.No;
                    }
                    // _parsedPersonCount is the number of persons that OnPersonParsed counted
                    // during parsing.
                    MessageService.StatusbarMessagePlain(ResourceManager.GetMessage(hg.hqn(111392), new object[] { _parsedPersonCount }));
                    Dialogwechsel(answer == MessageResult.Yes ? hg.hqn(56768) : hg.hqn(39456));
                }
            }
        }

        private void OnGedcomImportDoWork(object sender, DoWorkEventArgs e) {
            ImportGedcom();
        }

        /// <summary>
        /// _gedcomFileRead is reset before marshalling, so a cancelled dialog or cancelled load
        /// leaves it false. The read runs inside an AssertionContext for IPerson that is disposed
        /// when the using block ends.
        /// </summary>
        private void ImportGedcom() {
            using (LogManager.GetTracer(log)) {
                _gedcomFileRead = false;
                if (treeViewPersons.InvokeRequired) {
                    IAsyncResult result = treeViewPersons.BeginInvoke(new ReadGedcomFileDelegate(ImportGedcom));
                    treeViewPersons.EndInvoke(result);
                    return;
                }
                GetCommand(hg.hqn(103387)).Status = CommandStatus.Disabled;
                using (AssertionContext<IPerson>.Define()) {
                    _gedcomFileRead = ReadGedcomFile();
                }
            }
        }

        /// <summary>
        /// Cancels whichever worker is busy. For the GEDCOM worker it also sets the static flag
        /// that document loading and ReadGedcomFile check. Setting m_ProgressWindow to null stops
        /// further steps, because the static progress handlers check it for null.
        /// </summary>
        private void CancelBackgroundWork() {
            using (LogManager.GetTracer(log)) {
                if (_expThread.IsBusy) {
                    _expThread.CancelAsync();
                    GedcomDocument.CancelRead = true;
                    m_ProgressWindow = null;
                }
                if (_locThread.IsBusy) {
                    _locThread.CancelAsync();
                    m_ProgressWindow = null;
                }
            }
        }

        /// <summary>
        /// Static handler for PersonParsed. It raises Maximum when the reported total exceeds it,
        /// counts every person, and steps the bar with the person's name every
        /// _personsPerProgressStep persons. Without a progress window it does nothing, not even
        /// counting.
        /// </summary>
        private static void OnPersonParsed(IPerson person, int totalCount) {
            using (LogManager.GetTracer(log)) {
                if (m_ProgressWindow != null) {
                    if (totalCount > m_ProgressWindow.Maximum) {
                        m_ProgressWindow.Maximum = totalCount;
                    }
                    _parsedPersonCount++;
                    // The bar advances once every _personsPerProgressStep parsed persons; _personsPerProgressStep is 1 during a GEDCOM
                    // parse, so there every person is a step.
                    if (_parsedPersonCount % _personsPerProgressStep == 0) {
                        m_ProgressWindow.PerformStep(((IPersonData)person).Name);
                    }
                }
            }
        }

        /// <summary>
        /// Counts like OnPersonParsed but steps without a name and never changes Maximum. With a
        /// step size of 250, the bar moves at counts 250, 500, 750 and so on.
        /// </summary>
        private static void PerformProgressStep() {
            using (LogManager.GetTracer(log)) {
                if (m_ProgressWindow != null) {
                    _parsedPersonCount++;
                    if (_parsedPersonCount % _personsPerProgressStep == 0) {
                        m_ProgressWindow.PerformStep("");
                    }
                }
            }
        }

        /// <summary>
        /// Without a progress window it returns early and leaves _personsPerProgressStep unchanged.
        /// Integer division means 199 lines give a step of 1 and a Maximum of 199.
        /// </summary>
        private static void InitProgressSteps(int maxNumberOfLines) {
            using (LogManager.GetTracer(log)) {
                if (m_ProgressWindow == null) {
                    return;
                }
                if (maxNumberOfLines > 100) {
                    _personsPerProgressStep = maxNumberOfLines / 100;
                } else {
                    _personsPerProgressStep = 1;
                }
                // Groups lines so the bar has at most about 100 steps, e.g. 25,000 lines give _personsPerProgressStep
                // = 250 and Maximum = 100, while 80 lines give _personsPerProgressStep = 1 and Maximum = 80.
                m_ProgressWindow.Maximum = maxNumberOfLines / _personsPerProgressStep;
            }
        }

        /// <summary>
        /// Returns false when the file dialog is cancelled. When persons already exist, a three-way
        /// question follows: Yes imports on top of them, No clears first through ClearAll(false),
        /// and any other answer aborts. A failed ClearAll also aborts. Otherwise it returns true
        /// unless loading was cancelled.
        /// </summary>
        private bool ReadGedcomFile() {
            using (LogManager.GetTracer(log)) {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Filter = ResourceManager.GetLabel(hg.hqn(111472));
                fileDialog.Title = ResourceManager.GetLabel(hg.hqn(111458));
                if (fileDialog.ShowDialog() != DialogResult.OK) {
                    return false;
                }
                if (_personService.CountPersons > 0) {
                    MessageResult answer = MessageService.ShowCancelQuestionBoxPlain(ResourceManager.GetLabel(hg.hqn(111434)), hg.hqn(110776) + Environment.NewLine + Environment.NewLine + hg.hqn(110806) + Environment.NewLine + hg.hqn(110624) + Environment.NewLine + hg.hqn(110592));
                    if (answer != MessageResult.Yes && answer != MessageResult.No) {
                        return false;
                    }
                    if (answer == MessageResult.No && !ClearAll(false)) {
                        return false;
                    }
                }
                GedcomDocument document = new GedcomDocument();
                // The window is held both in the static field and in a local. The finally block
                // disposes the local even if CancelBackgroundWork has set the field to null
                // meanwhile.
                IProgressControl progress = m_ProgressWindow = MessageService.StartProgress(this);
                try {
                    // Snapshots of the log counters that OnGedcomImportCompleted subtracts to
                    // report this import's messages.
                    _errorCountBeforeImport = LogManager.CountErrors;
                    _warningCountBeforeImport = LogManager.CountWarnings;
                    _infoCountBeforeImport = LogManager.CountInfos;
                    m_ProgressWindow.Caption = ResourceManager.GetLabel(hg.hqn(110701));
                    m_ProgressWindow.CancelMethod = new DlgProgress.AbbruchDelegate(CancelBackgroundWork);
                    // Kept here and restored by name in OnGedcomImportCompleted when the import
                    // succeeded.
                    Scope.KeepProperty(hg.hqn(111250), typeof(Person), hg.hqn(101174), new object[] { hg.hqn(72179), hg.hqn(101138) });
                    Person.Settings.FastRelationEngine = true;
                    Person.Settings.EventsEnabled = false;
                    Person.Settings.PlausiChecksRelationEngine = true;
                    m_ProgressWindow.AutoHide = false;
                    _gedcomFileName = fileDialog.FileName;
                    // Loading can be cancelled through the static flag; parsing starts only when
                    // it was not.
                    document.Load(fileDialog.FileName);
                    if (!GedcomDocument.CancelRead) {
                        try {
                            m_ProgressWindow.Maximum = m_ProgressWindow.Maximum;
                            m_ProgressWindow.Caption = ResourceManager.GetLabel(hg.hqn(110686));
                            // The counter is reset and the step size set to 1 before subscribing,
                            // so OnPersonParsed counts from zero and steps for every person.
                            _parsedPersonCount = 0;
                            _personsPerProgressStep = 1;
                            _personService.PersonParsed += new PersonParsedEvent(OnPersonParsed);
                            try {
                                _personService.ParseGedcomDocument(document, m_ProgressWindow);
                            } finally {
                                // Unsubscribing in finally keeps the static handler from staying
                                // attached to the service when parsing throws.
                                _personService.PersonParsed -= new PersonParsedEvent(OnPersonParsed);
                            }
                        } catch (Exception ex) {
                            // A parse exception is logged and shown, but the method still returns
                            // true unless loading was cancelled. The completed handler then
                            // reports the log counts.
                            log.Error(hg.hqn(110661) + ex.Message);
                            MessageService.ShowErrorBox(hg.hqn(111434), hg.hqn(111009));
                        }
                    }
                    return !GedcomDocument.CancelRead;
                } finally {
                    if (progress != null) {
                        ((IDisposable)progress).Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// A non-empty path contributes only its file name, after a prefix; a null or empty one
        /// sets the default title.
        /// </summary>
        private void UpdateTitle(string fileName) {
            using (LogManager.GetTracer(log)) {
                if (!string.IsNullOrEmpty(fileName)) {
                    string name = Path.GetFileName(fileName);
                    this.Text = hg.hqn(111051) + name;
                    return;
                }
                this.Text = hg.hqn(102109);
            }
        }

        /// <summary>
        /// Draws a rectangle over the visible clip bounds in the system's inactive caption colour;
        /// the pen is disposed after drawing.
        /// </summary>
        private static void DrawBorder(PaintEventArgs e) {
            using (Pen pen = new Pen(SystemColors.InactiveCaption)) {
                e.Graphics.DrawRectangle(pen, e.Graphics.VisibleClipBounds.Left, e.Graphics.VisibleClipBounds.Top, e.Graphics.VisibleClipBounds.Width, e.Graphics.VisibleClipBounds.Height);
            }
        }

        /// <summary>
        /// Both panel handlers draw the border and then pass the panel's paint arguments on to the
        /// form's OnPaint.
        /// </summary>
        private void OnBorderPanelPaint(object sender, PaintEventArgs e) {
            DrawBorder(e);
            this.OnPaint(e);
        }

        private void OnBorderPanel2Paint(object sender, PaintEventArgs e) {
            DrawBorder(e);
            this.OnPaint(e);
        }

        /// <summary>
        /// Shows each dialog named in the navigation tree once, reporting each name on the splash
        /// screen and in the log. It then switches to the home dialog, clears the history and marks
        /// the application as loaded.
        /// </summary>
        private void ShowAllDialogs() {
            foreach (string dialogName in _navigationTreeDialog.GetDialogNamesFromTreeView()) {
                DialogBase dialog = DialogManager.Instance.GetDialog(dialogName);
                m_DialogWechselService.ZeigeDialog(dialog, true, true);
                m_Splash.ShowMessage(dialogName);
                log.Info(hg.hqn(110908) + dialogName);
            }
            Dialogwechsel(((DallaNorApplication)com.mivenia.framework.common.Application.Instanz).DialogNameHome);
            DialogManagerBase.Instanz.ClearHistory();
            ((DallaNorApplication)com.mivenia.framework.common.Application.Instanz).IsLoaded = true;
        }

        /// <summary>
        /// Runs PrepareAllDialogsForClosing inside a SaveContext whose action is the save-as
        /// handler; a false result makes OnClosing cancel.
        /// </summary>
        internal bool PrepareForClosing() {
            using (SaveContext.SavingToFile((Func<bool>)null, new Action(speichernUnterToolStripMenuItemClick))) {
                return DialogManager.Instance.PrepareAllDialogsForClosing();
            }
        }

        /// <summary>
        /// The flag holds only during this Close call and is reset in finally, so later closes ask
        /// again even if Close throws.
        /// </summary>
        internal void CloseWithoutQuestion() {
            _closeWithoutQuestion = true;
            try {
                Close();
            } finally {
                _closeWithoutQuestion = false;
            }
        }

        protected override void OnClosing(CancelEventArgs e) {
            // _closeWithoutQuestion skips the confirmation; otherwise any answer but Yes cancels closing.
            if (!_closeWithoutQuestion && MessageService.ShowQuestionBox(hg.hqn(110900), hg.hqn(110886)) != MessageResult.Yes) {
                e.Cancel = true;
                return;
            }
            // Every dialog with changed data offers to save them while the services still run; a
            // cancel there keeps the window open.
            if (!_closeWithoutQuestion && !PrepareForClosing()) {
                e.Cancel = true;
                return;
            }
            // Settings are transferred and written to disk only when application state exists and
            // the settings were touched.
            if (_applicationState != null) {
                ISettings settings = com.mivenia.framework.common.Application.Instanz.GetRootService<ISettings>();
                if (settings.Touched) {
                    _applicationState.ToSettings.TransferToDto(settings);
                    ((IPersistentSettings)_applicationState).SaveToDisk();
                }
            }
            // The file for suppressed messages lies in a different folder depending on how the
            // application was started.
            if (WasStartedFromMiveniaClassic) {
                MessageService.StoreSuppressedMessages(FileNames.SuppressedMessagesFileNameInMiveniaFoler(hg.hqn(100021)));
            } else {
                MessageService.StoreSuppressedMessages(FileNames.SuppressedMessagesFileName(hg.hqn(100021)));
            }
            // Base closing runs before the dialogs close. CloseAllDialogs gets the same event
            // arguments inside a SaveContext whose action is the import handler.
            base.OnClosing(e);
            using (SaveContext.SavingToFile((Func<bool>)null, new Action(importiereDatenToolStripMenuItemClick))) {
                DialogManager.Instance.CloseAllDialogs(e);
            }
        }

        private void ExitApplication() {
            using (LogManager.GetTracer(log)) {
                // Closing the window runs OnClosing once, with its confirmation and the offer to
                // save; the window is disposed only when nothing cancelled it.
                Close();
                // IsDisposed is true only when closing went through. Then the suppressed messages
                // are stored and the application exits; the final log line is written in both
                // cases.
                if (IsDisposed) {
                    log.Info(hg.hqn(110969));
                    if (WasStartedFromMiveniaClassic) {
                        MessageService.StoreSuppressedMessages(FileNames.SuppressedMessagesFileNameInMiveniaFoler(hg.hqn(100021)));
                    } else {
                        MessageService.StoreSuppressedMessages(FileNames.SuppressedMessagesFileName(hg.hqn(100021)));
                    }
                    System.Windows.Forms.Application.Exit();
                }
                log.Info(hg.hqn(110957));
            }
        }

        /// <summary>
        /// Mirrors _isDirty, which UpdateUndoRedo sets from the undo state.
        /// </summary>
        public override bool IsDirty {
            get {
                return _isDirty;
            }
        }

        /// <summary>
        /// Static, so every instance sees the same value; only this class can set it.
        /// </summary>
        public static bool WasStartedFromMiveniaClassic {
            get {
                return _wasStartedFromMiveniaClassic;
            }
            private set {
                _wasStartedFromMiveniaClassic = value;
            }
        }

        /// <summary>
        /// Offers to save unsaved changes; a save suppresses the deletion offer. With askUser true
        /// and a current file, it asks whether to keep the project. Only No, followed by Yes to a
        /// second question, deletes it. The non-short-circuit &amp; gives the same result as
        /// &amp;&amp; here. It returns false only when deletion fails with an I/O or access error.
        /// </summary>
        private bool HandleCurrentProject(bool askUser) {
            bool offerDeletion = true;
            if (IsDirty && MessageService.ShowQuestionBox(hg.hqn(110914), hg.hqn(112311)) == MessageResult.Yes) {
                OnbtnSaveClick();
                offerDeletion = false;
            }
            if (!(offerDeletion & askUser) || string.IsNullOrEmpty(FileNames.CurrentFileName)) {
                return true;
            }
            if (MessageService.ShowQuestionBoxPlain(ResourceManager.GetLabel(hg.hqn(112362)), ResourceManager.GetMessage(hg.hqn(112348), new object[] { FileNames.CurrentFileName })) != MessageResult.No) {
                return true;
            }
            if (MessageService.ShowQuestionBoxPlain(ResourceManager.GetLabel(hg.hqn(112166)), ResourceManager.GetMessage(hg.hqn(112129), new object[] { FileNames.CurrentFileName })) != MessageResult.Yes) {
                return true;
            }
            try {
                ProjectFileOperations.DeleteProject(FileNames.CurrentFileName);
            } catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException) {
                log.Error(hg.hqn(112524) + FileNames.CurrentFileName, ex);
                MessageService.ShowWarningBoxPlain(ResourceManager.GetLabel(hg.hqn(112166)), hg.hqn(112612) + Environment.NewLine + FileNames.CurrentFileName + Environment.NewLine + ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false when the user declines or deletion fails. Otherwise it empties the status
        /// facility, unknown GEDCOM ids, location and person services, grid, name fields and log
        /// counters. It then creates a new person and switches dialog.
        /// </summary>
        private bool ClearAll(bool askUser) {
            using (LogManager.GetTracer(log)) {
                log.Info(hg.hqn(112405));
                if (askUser && MessageService.ShowQuestionBox(hg.hqn(112496), hg.hqn(112494)) != MessageResult.Yes) {
                    return false;
                }
                if (!HandleCurrentProject(askUser)) {
                    return false;
                }
                com.mivenia.framework.common.Application.Instanz.GetRootService<IBusinessobjectStatusFacility<IPerson>>().RemoveAll();
                UnknownGedcomId.Clear();
                _locationService.Clear();
                _personService.Clear();
                dgvEgonomy.Rows.Clear();
                txtName.Text = "";
                txtFirstName.Text = "";
                LogManager.ClearError();
                LogManager.ClearWarning();
                GetService<IPersonCommand>().NewPerson();
                // The graphic registers its service when it is first opened; before that there is
                // no diagram to clear.
                GetService<IDiagramService>()?.Clear(false);
                Dialogwechsel(hg.hqn(105833));
                MessageService.StatusbarMessage(hg.hqn(111719));
                return true;
            }
        }

        /// <summary>
        /// The dirty flag equals canUndo, so undoing every change marks the project clean. Four
        /// commands follow canUndo and two follow canRedo.
        /// </summary>
        private void UpdateUndoRedo(bool canUndo, bool canRedo) {
            _isDirty = canUndo;
            GetCommand(hg.hqn(103217)).Status = canUndo ? CommandStatus.Enabled : CommandStatus.Disabled;
            GetCommand(hg.hqn(77640)).Status = canUndo ? CommandStatus.Enabled : CommandStatus.Disabled;
            GetCommand(hg.hqn(83769)).Status = canUndo ? CommandStatus.Enabled : CommandStatus.Disabled;
            GetCommand(hg.hqn(83764)).Status = canRedo ? CommandStatus.Enabled : CommandStatus.Disabled;
            GetCommand("UndoAction").Status = canUndo ? CommandStatus.Enabled : CommandStatus.Disabled;
            GetCommand("RedoAction").Status = canRedo ? CommandStatus.Enabled : CommandStatus.Disabled;
        }
    }
}
