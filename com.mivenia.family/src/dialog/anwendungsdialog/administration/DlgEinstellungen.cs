/*
 * Provides a settings dialog whose tabs edit a settings DTO through a binding source, and which
 * also pushes some values straight into live services. The constructor builds the controls, wires
 * the update tab through closures over local state, binds two radio groups to string properties
 * and subscribes to the static tracing event. The Load handler then fetches the services, fills
 * the combos and binds the DTO, so most later handlers rely on Load having run. Limit boxes, the
 * name filter and the clear links act at once, while the log level choice is only recorded and is
 * applied in SaveDialog. SaveDialog also transfers the DTO to the global settings and writes it to
 * disk. The update tab searches and downloads off the UI thread and refuses to let the dialog
 * close while it is busy.
 */
#region

using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using com.mivenia.core;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.main;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.files;
using com.mivenia.family.interfaces;
using com.mivenia.family.Properties;
using com.mivenia.family.service;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.common.validation;
using FrameworkApplication = com.mivenia.framework.common.Application;

#endregion

namespace com.mivenia.family.dialog.anwendungsdialog.administration
{
    /// <summary>
    /// Einstellungsdialog
    /// </summary>
    public class DlgEinstellungen : CheckDirtyDialog
    {
        #region Fields

        /// <summary>
        /// Static so that the static helpers ValidateInt and the key filter can open tracer scopes
        /// and log through it too.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgEinstellungen));
        /// <summary>
        /// Set by InitializeCustomBindings to a closure over the update tab's local state, and
        /// invoked by ShowUpdate; it stays null in the designer.
        /// </summary>
        private Action<FamilyUpdateService.AvailableUpdate> checkCallback;
        /// <summary>
        /// Taken in AddCommands. The Enter and DirtyChanged handlers switch its status, so both
        /// need AddCommands to have run before they fire.
        /// </summary>
        private Command cmdSave;
        /// <summary>
        /// Global settings service fetched on Load. SaveDialog passes it by ref to TransferFromDto
        /// and then reads MiveniaPath from it.
        /// </summary>
        private ISettings globSettings;
        /// <summary>
        /// Settings DTO service fetched on Load. Its ToSettings object is the bound data and the
        /// fallback value for the limit boxes, and the service is cast to IPersistentSettings to
        /// save to disk.
        /// </summary>
        private ISettingsDtoService prefsDto;
        /// <summary>
        /// Person service fetched on Load. It supplies the person history count and limit, clears
        /// the history, and is updated after each save.
        /// </summary>
        private IPersonService personService;
        /// <summary>
        /// Level recorded by _cmbLogLevel_SelectedIndexChanged and applied only by
        /// ErrorAfterLogLevelChanged during a save; the value "_1" makes that method skip the
        /// change.
        /// </summary>
        private string strLogLevelSelected;
        /// <summary>
        /// Tracing flag recorded together with the level; only combo index 4 sets it true.
        /// </summary>
        private bool blnTracingEnabledSelected;

        #endregion

        #region Designer fields

        /// <summary>
        /// Owns the binding source and the image list created in InitializeComponent; Dispose
        /// releases them through it.
        /// </summary>
        private IContainer components;
        private FolderBrowserDialog _dialogFolderBrowser;
        /// <summary>
        /// Every binding in the dialog goes through this source: the constructor's radio bindings,
        /// the designer's text bindings and the checks in ValidateDialog.
        /// </summary>
        private MiveniaBindingSource _bindingSource;
        /// <summary>
        /// Attached to the binding source in InitializeComponent, so binding errors are marked on
        /// the bound controls.
        /// </summary>
        private MiveniaErrorProvider _errorProvider;
        private ImageList _imageList;
        private PictureBox _pictureBox;
        private Label _lblDescription;
        private GroupBox _groupBoxLogFilter;
        private Label _lblLogFilter;
        private TreeView _treeViewLog;
        private OpenFileDialog _dialogOpenFile;
        private TabPage _mTabPageGeneral;
        private TabControl _mainTabControl;
        private GroupBox _mGroupBoxStandard;
        private Label _lblMaxNumberDialogHistory;
        private Label _mLabMaxHistoryLetztePersonenauswahl;
        private TextBox _textBox;
        private ComboBox _comboLogFilter;
        private TextBox _textBoxMaxNumberDialogHistory;
        private TextBox _textBoxMaxHistoryPersons;
        private Label _mLabMaxNumberRecentFiles;
        private TabPage _mTabPageMode;
        private GroupBox _mGroupBehaviour;
        /// <summary>
        /// The three remark buttons all bind Checked to RemarkDetailsShownWhenClicked; suffixes 0,
        /// 1 and 2 pair them with Description, PopUp and Local.
        /// </summary>
        private RadioButton _flowBindingBemerkungenAnzeigen0;
        private RadioButton _flowBindingBemerkungenAnzeigen1;
        private RadioButton _flowBindingBemerkungenAnzeigen2;
        private TabPage _mTabPageUpdates;
        private Label _lblUpdateSource;
        /// <summary>
        /// Update address. Editing it drops any update found so far and hides the install link.
        /// </summary>
        private TextBox gTextSource;
        /// <summary>
        /// Starts a search. It is disabled together with the address while a search or an install
        /// runs.
        /// </summary>
        private LinkLabel gLinkUpdate;
        /// <summary>
        /// Installs the found update. Its visibility is decided through ControlState votes and is
        /// never set directly.
        /// </summary>
        private LinkLabel gLinkAdvice;
        /// <summary>
        /// Status label for the version text, the search results and the download progress.
        /// </summary>
        private Label gTextInformation;
        /// <summary>
        /// Writes CheckForUpdatesAtStartup and saves it at once, apart from SaveDialog.
        /// </summary>
        private CheckBox gCheckStartup;
        private TabPage _mTabPageLogging;
        private TabPage _mTabPageDatabase;
        private GroupBox _mGroupBoxLogging;
        private Label _gLabelLoggingLogLevel;
        /// <summary>
        /// Holds six items built in LanguageChangedEventReaction. The selected index, not the item
        /// text, drives the recorded level, so the item order must match the index switches in
        /// several methods.
        /// </summary>
        private ComboBox _cmbLogLevel;
        private GroupBox _frameDbConnection;
        /// <summary>
        /// Bound with OnPropertyChanged like the user box; after Load, each text change in either
        /// box also disconnects the database.
        /// </summary>
        private TextBox _txtBoxPassword;
        private Label _lblPasswort;
        private TextBox _txtBoxUser;
        private Label _mLabDbUser;
        private GroupBox _frameDateisystem;
        private TextBox _txtBoxDatabaseOtherPath;
        /// <summary>
        /// Picture box used as a button that opens the folder browser for the path box.
        /// </summary>
        private PictureBox _gBtnDatabaseOtherPath;
        private Label _mLabDatabaseOtherPath;
        private TabPage _mTabPageMisc;
        private GroupBox _mGroupBoxNameMachine;
        /// <summary>
        /// Picture box used as a button that empties both name filter combos and resets the filter.
        /// </summary>
        private PictureBox _btnResetNameMachine;
        /// <summary>
        /// Frequency filter, bound as text to NameMachineDefaultFrequency; its items are the
        /// numbers 0 to 13.
        /// </summary>
        private ComboBox _comboFreqency;
        /// <summary>
        /// Country filter bound by SelectedItem. Load fills it with an empty entry first, so "no
        /// country" can be chosen.
        /// </summary>
        private ComboBox comboBoxLand;
        private Label _mLabNameMachineFrequency;
        private Label _lblLand;
        private TextBox _textBoxMaxNumberRecentFiles;
        /// <summary>
        /// The three clear links are enabled in MethodRegistered by their list counts, and each is
        /// disabled again after its list is cleared.
        /// </summary>
        private LinkLabel _gLinksClearRecentFiles;
        private LinkLabel _gLinkClearPersonHistory;
        private LinkLabel _btnClearDialogHistory;
        private GroupBox _aGroupBoxDarstellung;
        private RadioButton _flowBindingDarstellungNamenseintraege0;
        private RadioButton _flowBindingDarstellungNamenseintraege1;
        private RadioButton _flowBindingDarstellungNamenseintraege2;
        private GroupBox _mGroupBoxDiagnose;
        private LinkLabel _gLinkSettingsFolder;
        private LinkLabel _gLinkFolder;
        private Label _lblLogFiles;
        private Button gButtonDebug;
        private Button gButtonInfo;
        private Button gButtonWarnings;
        private LinkLabel _gLinkAlterEintraege;
        /// <summary>
        /// The four log file buttons are enabled by LogDiagnose according to what each log still
        /// holds.
        /// </summary>
        private Button gButtonErrors;

        #endregion


        /// <summary>
        /// Expects InitializeCustomBindings to have run, since checkCallback is set there; it is
        /// null while the designer is running.
        /// </summary>
        internal void ShowUpdate(FamilyUpdateService.AvailableUpdate update)
        {
            // Switches to the update tab first, so the result shows where the callback writes it.
            _mainTabControl.SelectedTab = _mTabPageUpdates;
            checkCallback.Invoke(update);
        }

        /// <summary>
        /// Wires the update tab entirely through closures over local state, so the search and
        /// install handlers share busy and available without fields.
        /// </summary>
        private void InitializeCustomBindings()
        {
            // The root services are not available in the designer.
            if (IsRunningInDesigner)
                return;
            // Both services come from the root container. The explicit cast requires the
            // persistent settings to be an ApplicationSettings, otherwise it throws inside the
            // constructor.
            IResourceManager resources = FrameworkApplication.Instanz.GetRootService<IResourceManager>();
            ApplicationSettings preferences = (ApplicationSettings)FrameworkApplication.Instanz.GetRootService<IPersistentSettings>();
            // Controls are copied into locals, and the closures below capture these locals.
            CheckBox startup = gCheckStartup;
            startup.Text = resources.GetLabel("startup");
            // Read before any handler is attached, so setting Checked here does not start a save.
            startup.Checked = preferences.CheckForUpdatesAtStartup;   
            // The language event outlives this dialog, so the check box is updated only while it
            // still exists.
            resources.LanguageChangeFinishedEvent += () => 
            {
                if (!startup.IsDisposed)
                    startup.Text = resources.GetLabel("startup");
            };
            // Set only while the handler itself reverts the check box after a failed save.
            bool restoring = false;
            // Saves on every change of the check box. Example: if the user unchecks it and saving
            // throws, the stored true comes back both in the setting and in the box, and the error
            // is logged.
            startup.CheckedChanged += (sender, args) =>
                                              {
                                                  if (restoring)
                                                      return;
                                                  // Keeps the old value so a failed save can put both
                                                  // the setting and the check box back in step.
                                                  var previous = preferences.CheckForUpdatesAtStartup;
                                                  preferences.CheckForUpdatesAtStartup = startup.Checked;
                                                  try 
                                                  { 
                                                      preferences.SaveToDisk(); 
                                                  }
                                                  catch(Exception exception) 
                                                  {
                                                      // Rolls back the in-memory setting first, then the
                                                      // check box under the guard, so the UI never shows a
                                                      // value that was not stored.
                                                      preferences.CheckForUpdatesAtStartup = previous;
                                                      // The guard flag stops the rollback below from
                                                      // re-entering this handler and saving again.
                                                      restoring = true;
                                                      startup.Checked = previous;
                                                      restoring = false;
                                                      // The failure is only logged; the user sees the
                                                      // check box snap back.
                                                      log.Error("Saving preferences failed.",exception);
                                                  }
                                              };
            // Locals for the update controls, shared by all of the handlers below.
            TextBox source = gTextSource;
            LinkLabel button = gLinkUpdate;
            LinkLabel install = gLinkAdvice;  
            // The install link starts hidden and is shown only by the vote paths below once an
            // update is known.
            ControlState.Visibility.Vote("DlgEinstellungen", install, false);
            Label status = gTextInformation;
            // The same literal is passed to FindUpdate below, so the status text and the search
            // use one release number.
            status.Text = "v. " + new ProgramVersion().Value + ", Release " + 126 + ".";
            // Shared by the search and install handlers: while true, a second click is ignored and
            // the dialog refuses to close.
            bool busy = false;
            // The last update found; null means nothing to install. Cleared whenever the source
            // text changes, so a stale result is never installed from another address.
            FamilyUpdateService.AvailableUpdate available = null;
            // Progress messages may arrive after the dialog is gone, so the label is written only
            // while it still exists.
            var getUpdateResponseDelegate = new Action<string>(text =>
            {
                if (! status.IsDisposed)
                    status.Text = text;
            });
            // Used by ShowUpdate when an update was found elsewhere; it fills the address, keeps
            // the result and shows the install link without a new search.
            checkCallback = update =>
                            {
                                // Setting the address fires TextChanged, which clears available
                                // and hides the link. The two assignments below must therefore
                                // come after it, or the update passed in would be lost again.
                                source.Text = update.Source;
                                available = update;
                                status.Text = string.Format(resources.GetLabel("foundUpdate"), update.Version,
                                                                    update.Release);
                                ControlState.Visibility.Vote("DlgEinstellungen", install, true);
                            };
            // Visibility is voted again on Load because controls shown before Load may have
            // changed it; the install link appears only if an update is already known.
            Load += (sender, args) => ControlState.Visibility.Vote("DlgEinstellungen", install, available != null);
            // Another voter can make the install link visible; with no known update this handler
            // votes it hidden again.
            install.VisibleChanged += (sender, args) => 
            {
                // Returns early when an update is known, so another voter's decision stands.
                if(available != null)
                    return;
                // Ignores a change to hidden, which this handler's own vote also causes.
                if(!install.Visible)
                    return;
                ControlState.Visibility.Vote("DlgEinstellungen", install, false);
            };
            // Editing the address invalidates any earlier result, so the install link is hidden
            // until a new search succeeds.
            source.TextChanged += (sender, args) => 
            {
                available = null;
                ControlState.Visibility.Vote("DlgEinstellungen", install, false);
            };
            // Closing during a search or download is refused, because the handlers still write to
            // this dialog's controls when they finish.
            FormClosing += (sender, args) =>
                           {
                               if(busy)
                                   args.Cancel = true;
                           };
            // async void event handler: any exception not caught here would end up on the UI
            // thread, so the whole search is wrapped.
            button.LinkClicked += async(sender, args) => 
            {
                if(busy)
                    return;
                // The old result is dropped before searching, so a failed search never leaves an
                // earlier update installable.
                available = null;
                ControlState.Visibility.Vote("DlgEinstellungen", install, false);
                // Set before the await, so clicks during the search return at once and FormClosing
                // cancels.
                busy = true;
                // Disabling the address also stops edits from clearing the result while the search
                // runs.
                button.Enabled = source.Enabled = false;
                status.Text = "Aktualisierung wird gesucht...";
                try
                {
                    var address = source.Text.Trim();
                    // The search runs on a pool thread so the dialog stays responsive; the address
                    // is read before, because controls must not be touched off the UI thread.
                    var sent = await Task.Run(() => FamilyUpdateService.FindUpdate(address, new Version(new ProgramVersion().Value), 126));
                    available = sent;
                    // Example: a null result shows the up-to-date text. A found update fills the
                    // localized foundUpdate format with its version and release.
                    status.Text = available == null ? "Aktuelle Version verwendet": string.Format(resources.GetLabel("foundUpdate"), available.Version, available.Release);
                    // The vote follows the result, so the link appears only when an update was
                    // found.
                    ControlState.Visibility.Vote("DlgEinstellungen", install, available != null);
                }
                catch(Exception)
                {
                    // Any failure of the search lands here, including one thrown inside the task;
                    // available stays null from before the search.
                    status.Text = "Fehler bei der Suche: ";
                }
                finally
                {
                    // Cleared in finally, so even a failed search unlocks the tab and lets the
                    // dialog close again.
                    busy = false;
                    if(!button.IsDisposed)
                        button.Enabled = true;
                    if(!source.IsDisposed)
                        source.Enabled = true;
                }
            };
            // Installing needs both an idle dialog and a known update; either missing makes the
            // click do nothing.
            install.LinkClicked += async (sender, args) =>
                                           {
                                               if(busy || available == null)
                                                   return;
                                               // Copied so a later change of the source text, which
                                               // clears available, cannot swap the update being
                                               // downloaded.
                                               var selected = available;
                                               // Locks both handlers and the dialog's closing for
                                               // the whole install.
                                               busy = true;
                                               // The install link is disabled as well, so it cannot
                                               // start a second download.
                                               button.Enabled = source.Enabled = install.Enabled = false;
                                               // Progress<T> created on the UI thread posts each
                                               // message back to it, so the download thread can
                                               // report safely.
                                               IProgress<string> progress = new Progress<string>(getUpdateResponseDelegate);
                                               try
                                               {
                                                   // First() throws if no Hauptdialog is open; the
                                                   // catch below then reports the failure.
                                                   var mainDialog = System.Windows.Forms.Application.OpenForms.Cast<Form>().OfType<Hauptdialog>().First();
                                                   // The main window may decline; nothing is downloaded
                                                   // then.
                                                   if(! mainDialog.PrepareForClosing())
                                                   {
                                                       // The return still passes through the outer finally,
                                                       // which unlocks the tab and re-enables the controls.
                                                       status.Text = "Aktualisierungsdatei wird nicht geladen.";
                                                       return;
                                                   }
                                                   // The download runs on a pool thread and reports
                                                   // through progress. Its result is kept in setup and
                                                   // handed to RunSetup only when the main window
                                                   // closes.
                                                   var setup = await Task.Run(() => FamilyUpdateService.DownloadUpdate(selected, msg => progress.Report(msg)));
                                                   status.Text = "Aktualisierung hinterlegt: ";
                                                   // Cleared before closing the main window, so this
                                                   // dialog's FormClosing no longer cancels the
                                                   // shutdown.
                                                   busy = false;
                                                   // The setup is started only once the main window has
                                                   // actually closed.
                                                   FormClosedEventHandler fsOnClose = (s, e) => FamilyUpdateService.RunSetup(setup);
                                                   // Subscribed before the close call, so the handler
                                                   // is in place if FormClosed fires during it.
                                                   mainDialog.FormClosed += fsOnClose;
                                                   try
                                                   {
                                                       // If the close is cancelled, the finally removes the
                                                       // handler so a later close does not start the setup.
                                                       mainDialog.CloseWithoutQuestion();
                                                       // The dialog may already be disposed by the
                                                       // shutdown, so the text is set only while it still
                                                       // exists.
                                                       if(! IsDisposed)
                                                           status.Text = "Warten...";
                                                   }
                                                   finally
                                                   {
                                                       mainDialog.FormClosed -= fsOnClose;
                                                   }
                                               }
                                               catch(Exception)
                                               {
                                                   // Covers a missing main window, a failed download
                                                   // and a throwing close alike.
                                                   status.Text = "Die Installation der Aktualisierung ist gescheitert: ";
                                               }
                                               finally
                                               {
                                                   // Unlocks the tab in every outcome, including the
                                                   // early return when the main window declined to
                                                   // close.
                                                   busy = false;
                                                   if(!button.IsDisposed)
                                                       button.Enabled = true;
                                                   if(!source.IsDisposed)
                                                       source.Enabled = true;
                                                   if(!install.IsDisposed)
                                                       install.Enabled = true;
                                               }
                                           };
        }

        public void ShowDatabaseSettings()
        {
            // Lets callers open the dialog directly on the database tab.
            _mainTabControl.SelectedTab = _mTabPageDatabase;
        }

        public void ShowModeSettings()
        {
            // Lets callers open the dialog directly on the display tab.
            _mainTabControl.SelectedTab = _mTabPageMode;
        }

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DlgEinstellungen"/> class.
        /// </summary>
        public DlgEinstellungen()
        {
            // The tracer scope covers the whole construction, including the binding and event
            // setup.
            using (LogManager.GetTracer(log))
            {
                InitializeComponent();

                // Must follow InitializeComponent, which creates the controls captured by the
                // closures.
                InitializeCustomBindings();

                // The three remark buttons share one string property; Format checks a button when
                // the property equals its value.
                Binding bindingRemarks2 = new Binding("Checked", _bindingSource, "RemarkDetailsShownWhenClicked");
                // Example: with RemarkDetailsShownWhenClicked equal to PopUp, this Format gives
                // false, bindingRemarks1 gives true and bindingRemarks0 gives false, so only the
                // PopUp button is checked. A null value leaves all three unchecked.
                bindingRemarks2.Format += (s, args) => { args.Value = (string)args.Value == "Local"; };
                // Parse writes only when a button becomes checked; an unchecked button leaves the
                // value unchanged, so the newly checked sibling decides it.
                bindingRemarks2.Parse += (s, args) => 
                {
                    if ((bool)args.Value)
                    {
                        args.Value = "Local";
                    }
                };
                _flowBindingBemerkungenAnzeigen2.DataBindings.Add(bindingRemarks2);
                Binding bindingRemarks1 = new Binding("Checked", _bindingSource, "RemarkDetailsShownWhenClicked");
                bindingRemarks1.Format += (s, args) => { args.Value = (string)args.Value == "PopUp"; };
                bindingRemarks1.Parse += (s, args) => 
                {
                    if ((bool)args.Value)
                    {
                        args.Value = "PopUp";
                    }
                };
                _flowBindingBemerkungenAnzeigen1.DataBindings.Add(bindingRemarks1);
                Binding bindingRemarks0 = new Binding("Checked", _bindingSource, "RemarkDetailsShownWhenClicked");
                bindingRemarks0.Format += (s, args) => { args.Value = (string)args.Value == "Description"; };
                bindingRemarks0.Parse += (s, args) => 
                {
                    if ((bool)args.Value)
                    {
                        args.Value = "Description";
                    }
                };
                _flowBindingBemerkungenAnzeigen0.DataBindings.Add(bindingRemarks0);
                // Same scheme for the node appearance: each button stands for one string value of
                // NodeAppearance.
                Binding bindingNodes2 = new Binding("Checked", _bindingSource, "NodeAppearance");
                // Full checks button 2, BirthDate button 1 and Default button 0. The designer
                // pre-checks button 2, which shows until the binding formats the real value.
                bindingNodes2.Format += (s, args) => { args.Value = (string)args.Value == "Full"; };
                bindingNodes2.Parse += (s, args) => 
                {
                    if ((bool)args.Value)
                    {
                        args.Value = "Full";
                    }
                };
                _flowBindingDarstellungNamenseintraege2.DataBindings.Add(bindingNodes2);
                Binding bindingNodes1 = new Binding("Checked", _bindingSource, "NodeAppearance");
                bindingNodes1.Format += (s, args) => { args.Value = (string)args.Value == "BirthDate"; };
                bindingNodes1.Parse += (s, args) => 
                {
                    if ((bool)args.Value)
                    {
                        args.Value = "BirthDate";
                    }
                };
                _flowBindingDarstellungNamenseintraege1.DataBindings.Add(bindingNodes1);
                Binding bindingNodes0 = new Binding("Checked", _bindingSource, "NodeAppearance");
                bindingNodes0.Format += (s, args) => { args.Value = (string)args.Value == "Default"; };
                bindingNodes0.Parse += (s, args) => 
                {
                    if ((bool)args.Value)
                    {
                        args.Value = "Default";
                    }
                };
                _flowBindingDarstellungNamenseintraege0.DataBindings.Add(bindingNodes0);

                // Enter disables Save each time focus enters the dialog; DirtyChanged enables it
                // again once there is something to undo.
                Enter += EnterMachine_Enter;
                // Load fetches the services that most other handlers use, so it must run before
                // them.
                Load += OMyMachine_LoadEvent;
                DirtyChanged += OMyMachine_DirtyChanged;
                // DialogShown refreshes the enablement of the three clear links each time the
                // dialog appears.
                DialogShown += MethodRegistered;
                // The tab control and five tab pages route Enter to OnEnter, which acts only for a
                // TabPage sender. The updates tab is not subscribed and shows no description.
                _mainTabControl.Enter += OnEnter;
                _mTabPageGeneral.Enter += OnEnter;
                _mTabPageDatabase.Enter += OnEnter;
                _mTabPageLogging.Enter += OnEnter;
                _mTabPageMode.Enter += OnEnter;
                _mTabPageMisc.Enter += OnEnter;
                // A static event; LogLevelsChanged keeps the combo in step when tracing is
                // switched elsewhere.
                LogManager.TraceEnabledChanged += LogLevelsChanged;
            }
        }

        /// <summary>
        /// Runs when the dialog is shown; each clear link is enabled only when its list is not
        /// empty.
        /// </summary>
        private void MethodRegistered()
        {
            using (LogManager.GetTracer(log))
            {
                ControlState.Enablement.Vote("DlgEinstellungen", _gLinksClearRecentFiles, FileNames.RecentFilesCount > 0);
                ControlState.Enablement.Vote("DlgEinstellungen", _btnClearDialogHistory, DialogManagerBase.Instanz.HistoryCount > 0);
                // personService is set in the Load handler, which must have run before the dialog
                // is shown.
                ControlState.Enablement.Vote("DlgEinstellungen", _gLinkClearPersonHistory, personService.HistoryCount > 0);
                Themes.Raise(Theme.Other);
            }
        }

        /// <summary>
        /// Aligns the combo with a tracing change made elsewhere and saves at once so the stored
        /// level matches.
        /// </summary>
        private void LogLevelsChanged(bool isTraceEnabled, bool isSizeWarning, bool isSizeError)
        {
            using (LogManager.GetTracer(log))
            {
                // Saving is needed only if the selection was moved below.
                bool blnRebuildRequired = false;

                // Spezial-Level nicht anpassen
                if (_cmbLogLevel.SelectedIndex == 5)
                    return;

                // With tracing on, a selection below index 3 moves to index 5; with it off, index
                // 4 moves to 3.
                if (isTraceEnabled)
                {
                    // Example: tracing switched on while index 1 is selected moves the combo to 5.
                    // The change handler then records "_1", so the following save keeps the stored
                    // level.
                    if (_cmbLogLevel.SelectedIndex < 3)
                    {
                        _cmbLogLevel.SelectedIndex = 5;
                        blnRebuildRequired = true;
                    }
                }
                else
                {
                    // With tracing off, index 4, which records tracing on, drops to 3, which
                    // records FATAL with tracing off.
                    if (_cmbLogLevel.SelectedIndex == 4)
                    {
                        _cmbLogLevel.SelectedIndex = 3;
                        blnRebuildRequired = true;
                    }
                }

                if (blnRebuildRequired)
                {
                    // The whole dialog save runs, not just the log level, so any other pending
                    // edits are stored too.
                    SaveDialog();
                }
            }
        }

        /// <summary>
        /// Any change to user or password drops the current connection, so the next test uses the
        /// new values.
        /// </summary>
        private void MethodReg1(object sender, EventArgs e)
        {
            // Runs on each single text change in either credential box once Load has attached it.
            Core.DisconnectFromDatabase();
        }

        /// <summary>
        /// Tests the connection only when both user and password are filled in, and reports the
        /// result in the status bar.
        /// </summary>
        private void EnterMachine()
        {
            using (LogManager.GetTracer(log))
            {
                if (string.IsNullOrEmpty(_txtBoxUser.Text))
                    return;
                if (string.IsNullOrEmpty(_txtBoxPassword.Text))
                    return;
                // The test goes through the common functions service, and its boolean result
                // selects one of two fixed status texts.
                MessageService.StatusbarMessage(GetService<IDallaNorCommonFunctionsService>().ConnectToDatabase() ? "Verbindung erfolgreich getestet" : "Die Datenbankverbindung konnte nicht hergestellt werden");
            }
        }

        /// <summary>
        /// Fills the country list, fetches the services and binds the settings; the services are
        /// null until this runs.
        /// </summary>
        private void OMyMachine_LoadEvent(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // In the designer there are no services or data, so nothing is loaded.
                if (IsRunningInDesigner)
                    return;

                // Länder
                comboBoxLand.Items.Add("");
                // The empty first entry means "no country"; SetNameMachinefilter ignores an empty
                // text.
                foreach (string strCountry in NameMachine.Instance.Countries)
                {
                    comboBoxLand.Items.Add(strCountry);
                }

                // globSettings and prefsDto come from the root container, personService from the
                // dialog's own service lookup.
                globSettings = FrameworkApplication.Instanz.GetRootService<ISettings>();
                prefsDto = FrameworkApplication.Instanz.GetRootService<ISettingsDtoService>();
                personService = GetService<IPersonService>();
                // Called after the services are set, and it rebuilds the log level items, so the
                // index choice below has entries to select.
                LanguageChangedEventReaction();

                // The combo index follows the item order built in LanguageChangedEventReaction: 0
                // info, 1 warning, 2 error, 3 fatal, 4 debug, 5 trace.
                if (LogManager.IsStandardLogsettings)
                {
                    // Example: a standard Warn level selects index 1, which records WARN. Debug
                    // selects index 5, which records "_1" through the change handler, so the next
                    // save leaves the stored level as it is.
                    switch (LogManager.StandardLogLevel)
                    {
                        case LogManager.StandardLogLevels.Debug:
                            _cmbLogLevel.SelectedIndex = 5;
                            break;
                        case LogManager.StandardLogLevels.Info:
                            _cmbLogLevel.SelectedIndex = 0;
                            break;
                        case LogManager.StandardLogLevels.Warn:
                            _cmbLogLevel.SelectedIndex = 1;
                            break;
                        case LogManager.StandardLogLevels.Error:
                            _cmbLogLevel.SelectedIndex = 2;
                            break;
                        case LogManager.StandardLogLevels.Off:
                            _cmbLogLevel.SelectedIndex = 3;
                            break;
                        default:
                            // An unknown level is only logged, and the selection stays as
                            // LanguageChangedEventReaction restored it.
                            log.Error("Unbekannter Wert für StandarLogLevel: " + LogManager.StandardLogLevel.ToString());
                            break;
                    }
                }
                else
                {
                    // Settings that are not the standard ones are shown as index 5.
                    _cmbLogLevel.SelectedIndex = 5;
                }

                _mainTabControl.Enter += OnEnter;
                // On Leave, each limit is applied at once to its live service, apart from saving.
                _textBoxMaxNumberDialogHistory.Leave += _textBoxMaxNumberDialogHistory_Leave;
                _textBoxMaxHistoryPersons.Leave += _textBoxMaxFillHistoryPerson_Leave;
                _textBoxMaxNumberRecentFiles.Leave += _textBoxMaxNumberRecentFiles_Leave;
                _textBoxMaxNumberDialogHistory.KeyPress += _textBoxMaxHistoryPersons_KeyPress;
                _textBoxMaxHistoryPersons.KeyPress += _textBoxMaxHistoryPersons_KeyPress;
                _textBoxMaxNumberRecentFiles.KeyPress += _textBoxMaxHistoryPersons_KeyPress;

                // Bound after the handlers are attached, so binding writes go through them.
                BindData(prefsDto.ToSettings);

                // Attached after binding, so filling the boxes from the settings does not
                // disconnect the database.
                _txtBoxUser.TextChanged += MethodReg1;
                _txtBoxPassword.TextChanged += MethodReg1;
            }
        }

        /// <summary>
        /// Entering the dialog disables Save until a change makes it dirty.
        /// </summary>
        private void EnterMachine_Enter(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Runs on every Enter, not only the first one, so Save stays disabled until
                // DirtyChanged reports a change again.
                cmdSave.Status = CommandStatus.Disabled;
            }
        }

        /// <summary>
        /// Save is enabled exactly while there is something to undo.
        /// </summary>
        private void OMyMachine_DirtyChanged(bool canUndo, bool canRedo)
        {
            using (LogManager.GetTracer(log))
            {
                // Example: one edit gives canUndo true and enables Save; undoing it gives false
                // and disables Save again. canRedo plays no part.
                cmdSave.Status = (canUndo ? CommandStatus.Enabled : 
                                  CommandStatus.Disabled);
            }
        }

        #endregion

        #region Overwritten methods

        /// <summary>
        /// cmdSave is taken here; the handlers that set its status rely on AddCommands having run.
        /// </summary>
        protected override void AddCommands()
        {
            using (LogManager.GetTracer(log))
            {
                // The base commands are added first, then the save command is added and kept.
                base.AddCommands();

                cmdSave = AddCommandWithoutInvoker("save");
            }
        }

        /// <summary>
        /// Überschriebene Methode zum Setzen aller Labels.
        /// </summary>
        protected override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(log))
            {
                // Help texts are refreshed first, since they are also localized labels.
                ApplyControlInfos();

                // Reiter 
                _mTabPageGeneral.Text = ResourceManager.GetLabel("tabPageGeneral"); // Allgemein
                _mTabPageMode.Text = ResourceManager.GetLabel("tabPageMode"); // Darstellung
                _mTabPageMisc.Text = ResourceManager.GetLabel("tabPageMisc"); // Diverses
                _mTabPageDatabase.Text = ResourceManager.GetLabel("tabPageDatabase"); // Datenbank
                _mTabPageLogging.Text = ResourceManager.GetLabel("tabPageLogging"); // Logging
                // __mGroupBehaviour (Verhalten)
                _mGroupBehaviour.Text = ResourceManager.GetLabel("tabPageGeneral");
                _flowBindingBemerkungenAnzeigen2.Text = ResourceManager.GetLabel("_btnRemarksIn");
                _flowBindingBemerkungenAnzeigen1.Text = ResourceManager.GetLabel("_btnRemarksPopUp");
                _flowBindingBemerkungenAnzeigen0.Text = ResourceManager.GetLabel("_btnRemarksDescription");
                // _aGroupBoxDarstellung (Darstellung)
                _aGroupBoxDarstellung.Text = ResourceManager.GetLabel("_aGroupBoxDarstellung");
                _flowBindingDarstellungNamenseintraege2.Text = ResourceManager.GetLabel("_btnShowFull");
                _flowBindingDarstellungNamenseintraege1.Text = ResourceManager.GetLabel("_btnShowBirthdate");
                _flowBindingDarstellungNamenseintraege0.Text = ResourceManager.GetLabel("_btnShowOnlyName");

                // All three clear links share one label.
                _btnClearDialogHistory.Text = ResourceManager.GetLabel("_btnClearMRU");
                _gLinkClearPersonHistory.Text = ResourceManager.GetLabel("_btnClearMRU");
                _gLinksClearRecentFiles.Text = ResourceManager.GetLabel("_btnClearMRU");

                _mGroupBoxStandard.Text = ResourceManager.GetLabel("tabPageGeneral");
                _lblMaxNumberDialogHistory.Text = ResourceManager.GetLabel("_maximumHistoryDialogs");
                _mLabMaxHistoryLetztePersonenauswahl.Text = ResourceManager.GetLabel("_maximumHistoryPersons");
                _mLabMaxNumberRecentFiles.Text = ResourceManager.GetLabel("_maximumRecentFiles");

                _frameDbConnection.Text = ResourceManager.GetLabel("dbConnection");
                _mLabDbUser.Text = ResourceManager.GetLabel("dbUser");
                _lblPasswort.Text = ResourceManager.GetLabel("dbPassword");
                _frameDateisystem.Text = ResourceManager.GetLabel("_mGroupDatabaseOther");
                _mLabDatabaseOtherPath.Text = ResourceManager.GetLabel("_mLabDatabaseOtherPath");

                _mGroupBoxLogging.Text = ResourceManager.GetLabel("tabPageLogging");
                _gLabelLoggingLogLevel.Text = ResourceManager.GetLabel("_gLabelLoggingLogLevel");

                _mGroupBoxNameMachine.Text = ResourceManager.GetLabel("_mGroupBoxNameMachineFilter");

                _lblLand.Text = ResourceManager.GetLabel("_mLabNameMachineCountry");
                _mLabNameMachineFrequency.Text = ResourceManager.GetLabel("_mLabNameMachineFrequency");

                // Kept before clearing, because Items.Clear resets the selection; restoring it
                // also refires SelectedIndexChanged.
                object selectedIndex = _cmbLogLevel.SelectedIndex;
                _cmbLogLevel.Text = "";
                _cmbLogLevel.Items.Clear();
                _cmbLogLevel.Items.Add(ResourceManager.GetLabel("_lblLogLevelInfo"));
                _cmbLogLevel.Items.Add(ResourceManager.GetLabel("_lblLogLevelWarning"));
                _cmbLogLevel.Items.Add(ResourceManager.GetLabel("_lblLogLevelError"));
                _cmbLogLevel.Items.Add(ResourceManager.GetLabel("_lblLogLevelFatal"));
                _cmbLogLevel.Items.Add(ResourceManager.GetLabel("_lblLogLevelDebug"));
                _cmbLogLevel.Items.Add(ResourceManager.GetLabel("_lblLogLevelTrace"));
                // On the first load this restores -1, so no item is selected until Load picks one.
                // The cast unboxes the saved index.
                _cmbLogLevel.SelectedIndex = (int)selectedIndex;

                // Syncronisierung
                _bindingSource.LanguageChange();

                // The base reaction runs last, after the dialog's own labels are set.
                base.LanguageChangedEventReaction();
            }
        }

        /// <summary>
        /// Sets help texts from resources for the update, history, name filter, log level and
        /// database controls; LanguageChangedEventReaction calls it so they follow each language
        /// change.
        /// </summary>
        protected override void ApplyControlInfos()
        {
            using (LogManager.GetTracer(log))
            {
                ControlHelper.HelpText(gLinkUpdate, ResourceManager.GetLabel("updateSearchInfo"));
                ControlHelper.HelpText(gLinkAdvice, ResourceManager.GetLabel("updateAvailableInfo"));
                ControlHelper.HelpText(gCheckStartup, ResourceManager.GetLabel("updateStartupInfo"));

                ControlHelper.HelpText(_btnClearDialogHistory, ResourceManager.GetLabel("tooltip_gLinkClearDialogHistory"));
                ControlHelper.HelpText(_gLinkClearPersonHistory, ResourceManager.GetLabel("tooltip_gLinkClearPersonHistory"));

                ControlHelper.HelpText(_gLinksClearRecentFiles, ResourceManager.GetLabel("tooltip_gLinkClearNamensliste"));

                ControlHelper.HelpText(_btnResetNameMachine, ResourceManager.GetLabel("tooltip_mBtnResetNameMachineFilter"));

                ControlHelper.HelpText(comboBoxLand, ResourceManager.GetLabel("tooltip_comboBoxLand"));
                ControlHelper.HelpText(_comboFreqency, ResourceManager.GetLabel("tooltip_comboFreqency"));
                
                ControlHelper.HelpText(_cmbLogLevel, ResourceManager.GetLabel("tooltip_cmbLogLevel"));

                ControlHelper.HelpText(_txtBoxDatabaseOtherPath, ResourceManager.GetLabel("tooltip_txtBoxDatabaseOtherPath"));
                ControlHelper.HelpText(_gBtnDatabaseOtherPath, ResourceManager.GetLabel("tooltip_gBtnDatabaseOtherPath"));

                ControlHelper.HelpText(_txtBoxPassword, ResourceManager.GetLabel("tooltip_txtBoxPassword"));
                ControlHelper.HelpText(_txtBoxUser, ResourceManager.GetLabel("tooltip_txtBoxUser"));
            }
        }

        /// <summary>
        /// Log Level was changed
        /// </summary>
        private void ErrorAfterLogLevelChanged()
        {
            using (LogManager.GetTracer(log))
            {
                // Example: index 2 recorded ERROR, so the settings file is cleared, the logger is
                // configured with ERROR, tracing follows the recorded flag, and both are stored
                // before logging is adjusted.
                if (strLogLevelSelected != "_1")
                {
                    LogManager.ClearLogsettingsFile(true);
                    LogManager.ConfigureLogger("Mivenia.Family", strLogLevelSelected);
                    LogManager.IsTraceEnabled = blnTracingEnabledSelected;
                    LogManager.StoreLogSettings();

                    log.Info("LogLevel changed to " + strLogLevelSelected);
                    log.Info(blnTracingEnabledSelected ? "Trace is active" : "Trace is inactive");
                    DallaNorApplication.AdjustLogging();
                }
                else
                {
                    log.Info("No change in Log Level");
                }
            }
        }

        /// <summary>
        /// Speichert die Einstellungen.
        /// </summary>
        /// <returns></returns>
        public override bool SaveDialog()
        {
            using (LogManager.GetTracer(log))
            {
                // A failed base save stops here, before anything is written to the DTO or to disk.
                if (!base.SaveDialog())
                    return false;

                // The credential boxes are written explicitly so the latest typed text is in the
                // DTO before EndEdit.
                _txtBoxUser.DataBindings[0].WriteValue();
                _txtBoxPassword.DataBindings[0].WriteValue();
                // EndEdit commits the remaining bound values into the DTO before it is
                // transferred.
                _bindingSource.EndEdit();

                // Applies the log level before TracingEnabled is copied, so the stored value
                // reflects the new tracing state.
                ErrorAfterLogLevelChanged();

                // The tracing state is copied into the DTO first; TransferFromDto then moves the
                // DTO into globSettings, which is passed by ref.
                prefsDto.ToSettings.TracingEnabled = LogManager.IsTraceEnabled;
                prefsDto.ToSettings.TransferFromDto(ref globSettings);
                // The person service updates its settings only after the transfer, so it sees the
                // new values.
                personService.UpdateSettings();

                // The status bar shows the returned number followed by the localized
                // tableChangesSaved label.
                int intSuccess = ((IPersistentSettings)prefsDto).SaveToDisk();
                MessageService.StatusbarMessagePlain(intSuccess + " " + ResourceManager.GetLabel("tableChangesSaved"));

                // The path is applied only when set and changed; a failure is logged and the save
                // still counts as successful.
                if (!string.IsNullOrEmpty(globSettings.MiveniaPath) && Core.MiveniaDLLPath != globSettings.MiveniaPath)
                {
                    try
                    {
                        Core.MiveniaDLLPath = globSettings.MiveniaPath;
                    }
                    catch (Exception e)
                    {
                        log.Error("Set MiveniaDLLPath to database: " + e.Message);
                    }
                }

                // The tracing check runs after the settings are stored and gets the dialog's
                // message service for any question it asks.
                GetService<IDallaNorCommonFunctionsService>().ConfirmAndAdjustTracingLoglevel(MessageService);

                SetControlStates();

                // Tests the connection with the saved credentials.
                EnterMachine();

                // Returns true even when the connection test or the path change failed, since
                // those only report or log.
                return true;
            }
        }

        /// <summary>
        /// Validiert den Dialog
        /// </summary>
        /// <returns>Schweregrad der Fehler</returns>
        public override Severity ValidateDialog()
        {
            using (LogManager.GetTracer(log))
            {
                // Pushes pending edits so the checks below see current values.
                _bindingSource.EndEdit();

                // Severities are checked from worst to mildest, so errors outrank warnings and
                // warnings outrank infos.
                if (_bindingSource.HasErrors)
                    return Severity.Error;
                else
                {
                    // With no binding errors, the count of error controls must also be zero; the
                    // assertion checks that both sources agree.
                    Assert.AssertTrue(CountErrorControls == 0, "ValidateDialog: There are errors in the error list");
                }

                if (_bindingSource.HasWarnings)
                    return Severity.Warning;
                else
                {
                    Assert.AssertTrue(CountWarningControls == 0, "ValidateDialog: There are errors in the warning list");
                }

                // Infos are checked last; with none of the three, the dialog is OK.
                if (_bindingSource.HasInfos)
                    return Severity.Info;

                return Severity.OK;
            }
        }

        #endregion

        private void _gBtnDatabaseOtherPath_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Only an OK result copies the chosen path. The box's OnPropertyChanged binding
                // then writes it to MiveniaPath.
                if (_dialogFolderBrowser.ShowDialog() == DialogResult.OK)
                {
                    _txtBoxDatabaseOtherPath.Text = _dialogFolderBrowser.SelectedPath;
                }
            }
        }

        /// <summary>
        /// Name machien settings are deleted
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void _gBtnResetNameMachine_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Empties the country combo and sets the frequency combo to 0, then resets the
                // filter object itself.
                comboBoxLand.Text = "";
                _comboFreqency.Text = "0";
                NameMachine.Instance.ResetFilter();
            }
        }

        /// <summary>
        /// Set name machine filter acc. to combobox settings
        /// </summary>
        private void SetNameMachinefilter()
        {
            using (LogManager.GetTracer(log))
            {
                // Each filter part is set only when its combo has text, so an empty country keeps
                // the current country filter.
                if (!string.IsNullOrEmpty(comboBoxLand.Text))
                {
                    NameMachine.Instance.FilterCountry = NameMachine.GetCountry(comboBoxLand.Text);
                }
                // Example: a frequency text of 7 sets FilterFrequency to 7; text that is not a
                // number leaves it unchanged.
                if (!string.IsNullOrEmpty(_comboFreqency.Text) && int.TryParse(_comboFreqency.Text, out int frequency))
                {
                    NameMachine.Instance.FilterFrequency = frequency;
                }
            }
        }

        private void _kombiLandNameMachine_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Both combos call the same method, so a change to either one reapplies both
                // filter parts.
                SetNameMachinefilter();
            }
        }

        /// <summary>
        /// The tab pages that lay behind the single tap pages
        /// do not have explecit controls so this select
        /// event reaction is necessary
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void OnEnter(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (IsRunningInDesigner)
                    return;

                // The sender is a TabPage only for page Enter events; the tab control's own Enter
                // stops here.
                TabPage b = sender as TabPage;
                if (b == null)
                    return;
                // Pages are compared by reference; a page without a match, such as the updates
                // tab, shows nothing.
                if (b == _mTabPageDatabase)
                {
                    MessageService.InfoPanelStepDescription("Einstellungen zur Datenbank (wird erst nach einem gesetzten Pfad aktiv)");
                }
                if (b == _mTabPageLogging)
                {
                    MessageService.InfoPanelStepDescription("Einstellungen zur Protokollierung");
                }
                if (b == _mTabPageMode)
                {
                    MessageService.InfoPanelStepDescription("Darstellungstechnische Einstellungen");
                }
                if (b == _mTabPageMisc)
                {
                    MessageService.InfoPanelStepDescription("verschiedene Einstellungsmöglichkeiten");
                }
                if (b == _mTabPageGeneral)
                {
                    MessageService.InfoPanelStepDescription("Allgemeine Einstellungen zur Programmnutzung");
                }
            }
        }

        private void _cmbFreqency_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                SetNameMachinefilter();
            }
        }

        /// <summary>
        /// Shared by all three limit boxes: lets through control keys, digits and a single '.'.
        /// </summary>
        private static void _textBoxMaxHistoryPersons_KeyPress(object sender, KeyPressEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Example: a typed letter is marked handled and dropped, while Backspace passes as
                // a control key.
                if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && (e.KeyChar != '.'))
                {
                    e.Handled = true;
                }

                // only allow one decimal point
                if (sender is TextBox tb && (e.KeyChar == '.') && (tb.Text.IndexOf('.') > -1))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Validates textboxes and returns the value, -1 if it is not a number or too small, -2 if it is too large
        /// </summary>
        /// <param name="enteredText">text to validate</param>
        /// <returns></returns>
        private static int ValidateInt(string enteredText)
        {
            using (LogManager.GetTracer(log))
            {
                // Text that is not a number, including empty text, returns -1 without a message.
                if (!int.TryParse(enteredText, out int value))
                {
                    return -1;
                }

                // Example: 2 shows the range message and returns -1, 21 shows it and returns -2,
                // and 3 and 20 pass unchanged.
                if (value < 3)
                {
                    MessageService.ShowInfoBox("allgemeine Einstellungen", "Der Wert muss zwischen 3 und 20 liegen");
                    return -1;
                }

                if (value > 20)
                {
                    MessageService.ShowInfoBox("allgemeine Einstellungen", "Der Wert muss zwischen 3 und 20 liegen");
                    return -2;
                }

                return value;
            }
        }

        /// <summary>
        /// On an invalid value the box is reset and the limit stays; an unchanged value is not
        /// written again.
        /// </summary>
        private void _textBoxMaxNumberDialogHistory_Leave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                int intRet = ValidateInt(_textBoxMaxNumberDialogHistory.Text);

                if (intRet < 0)
                {
                    // -1 (not a number, or below 3) puts 5 in the box; -2 (above 20) restores the
                    // stored DTO value. Example: 25 with a stored 8 shows 8 again.
                    _textBoxMaxNumberDialogHistory.Text = intRet == -1 ? "5" : prefsDto.ToSettings.MaxStepcountDialogHistory.ToString();
                    return;
                }

                // The limit goes straight to the dialog manager, and equal values are skipped.
                if (DialogManagerBase.Instanz.MaxStepsInHistory == intRet)
                    return;
                DialogManagerBase.Instanz.MaxStepsInHistory = intRet;
            }
        }

        private void _textBoxMaxFillHistoryPerson_Leave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                int intRet = ValidateInt(_textBoxMaxHistoryPersons.Text);

                if (intRet < 0)
                {
                    // Same fallback as the dialog history box, using the stored person limit.
                    _textBoxMaxHistoryPersons.Text = intRet == -1 ? "5" : prefsDto.ToSettings.MaxStepcountPersonHistory.ToString();
                    return;
                }

                // Writes to the person service directly, and skips the write when the value is
                // unchanged.
                if (personService.MaxItemsInHistory == intRet)
                    return;
                personService.MaxItemsInHistory = intRet;
            }
        }

        private void _textBoxMaxNumberRecentFiles_Leave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                int intRet = ValidateInt(_textBoxMaxNumberRecentFiles.Text);

                if (intRet < 0)
                {
                    // Same fallback as the other limit boxes, using the stored recent files limit.
                    _textBoxMaxNumberRecentFiles.Text = intRet == -1 ? "5" : prefsDto.ToSettings.MaxCountRecentFiles.ToString();
                    return;
                }

                // Compared with the current number of entries; the ribbon list is rebuilt only
                // when the limit drops below it, e.g. 8 entries and a new limit of 5.
                int alt = FileNames.RecentFilesCount;
                if (alt == intRet)
                    return;
                
                // The new maximum is set before the ribbon rebuild, so the rebuilt list uses it.
                FileNames.RecentFilesMaxCount = intRet;

                // If no ribbon service is found, the null-conditional call skips the rebuild.
                if (intRet < alt)
                    base.GetService<ICurrentBoService>()?.RebuildLastRecentFilesInRibbon();
            }
        }

        /// <summary>
        /// Only records the choice; ErrorAfterLogLevelChanged applies it when saving. Tracing is
        /// reset first and set again only for index 4.
        /// </summary>
        private void _cmbLogLevel_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Reset first, so every case except index 4 records tracing off.
                blnTracingEnabledSelected = false;
                switch (_cmbLogLevel.SelectedIndex)
                {
                    // Example: index 1 records WARN with tracing off. Index 5, or -1 when nothing
                    // is selected, falls to the default case.
                    case 0:
                        strLogLevelSelected = "_3";
                        return;
                    case 1:
                        strLogLevelSelected = "WARN";
                        return;
                    case 2:
                        strLogLevelSelected = "ERROR";
                        return;
                    case 3:
                        strLogLevelSelected = "FATAL";
                        return;
                    case 4:
                        // Index 4 records the same level as index 3; only the tracing flag
                        // differs.
                        strLogLevelSelected = "FATAL";
                        blnTracingEnabledSelected = true;
                        return;
                    default:
                        strLogLevelSelected = "_1";
                        return;
                }
            }
        }

        /// <summary>
        /// Clear the recent files list
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gLinkClearRecentFilesList_LinkClicked(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // The list is cleared first, then the ribbon is rebuilt from it if the service
                // exists, then the link is disabled because nothing is left.
                FileNames.RecentFileListClear();
                ICurrentBoService serv = base.GetService<ICurrentBoService>();
                serv?.RebuildLastRecentFilesInRibbon();
                ControlState.Enablement.Vote("DlgEinstellungen", _gLinksClearRecentFiles, false);
                MessageService.ShowInfoBox("Dateienliste", "Die letzten Dateien sind aus der Liste entfernt");
            }
        }

        /// <summary>
        /// Clear the action / dialog history
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gLinkClearDialogHistory_LinkClicked(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // The link is voted disabled right after clearing; MethodRegistered enables it
                // again only on a later show when new entries exist.
                DialogManagerBase.Instanz.ClearHistory();
                ControlState.Enablement.Vote("DlgEinstellungen", _btnClearDialogHistory, false);
                MessageService.ShowInfoBox("Dialogliste", "Die Dialog-Liste wurde geleert");
            }
        }

        /// <summary>
        /// Clear links to persons
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gLinkClearPersonHistory_LinkClicked(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Clears through the person service, then disables the link the same way the
                // dialog history link does.
                personService.ClearHistory();
                ControlState.Enablement.Vote("DlgEinstellungen", _gLinkClearPersonHistory, false);
                MessageService.ShowInfoBox("Personenliste", "Die Personen-Liste wurde geleert");
            }
        }

        /// <summary>
        /// Clear the log files
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gLinkAlterEintraege_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                LogDiagnose();
            }
        }

        /// <summary>
        /// Clears the log files and updates the log file buttons
        /// </summary>
        private void LogDiagnose()
        {
            // Clears every log and then enables each file button only if its log still has
            // entries.
            using (LogManager.GetTracer(log))
            {
                LogManager.ClearDebug();
                LogManager.ClearInfo();
                LogManager.ClearWarning();
                LogManager.ClearError();
                // Example: after clearing, an error count of 0 disables the error button. The
                // debug button uses a yes/no flag instead of a count.
                gButtonErrors.Enabled = LogManager.CountErrors > 0;
                gButtonWarnings.Enabled = LogManager.CountWarnings > 0;
                gButtonInfo.Enabled = LogManager.CountInfos > 0;
                gButtonDebug.Enabled = LogManager.HasDebug;
            }
        }

        /// <summary>
        /// Show the logs folder.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gLinkFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Opens the log folder with the desktop's default handler.
                Io.OpenWithDesktop(LogManager.LoggerPath);
            }
        }

        /// <summary>
        /// Show the diagnosis dialog.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gLinkDiagnose_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                DlgDiagnose dlgDiagnose = new DlgDiagnose();
                dlgDiagnose.ShowDialog();
            }
        }

        /// <summary>
        /// Show the folder of the user settings.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gLinkSettingsFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // The folder of the per-user config file; opened only if it exists.
                string strFolder = Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);
                // Nothing happens when the path has no folder part or the folder does not exist.
                if (!string.IsNullOrEmpty(strFolder) && Directory.Exists(strFolder))
                {
                    Io.OpenWithDesktop(strFolder);
                }
            }
        }

        /// <summary>
        /// Show the error logfile file.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gButtonErrors_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Each log button opens its own file from LogManager; LogDiagnose decides which
                // buttons are enabled.
                Io.OpenWithDesktop(LogManager.ErrorFile);
            }
        }

        /// <summary>
        /// Show the warning logfile file.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gButtonWarnings_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                Io.OpenWithDesktop(LogManager.WarningFile);
            }
        }

        /// <summary>
        /// Show the information logfile file.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gButtonInfo_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                Io.OpenWithDesktop(LogManager.InfoFile);
            }
        }

        /// <summary>
        /// Show the debug logfile file.
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">event arguments</param>
        private void _gButtonDebug_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                Io.OpenWithDesktop(LogManager.DebugFile);
            }
        }

        #region Designer

        /// <summary>
        /// Removes the static subscription when disposing. Otherwise the static event would keep
        /// this dialog reachable and call LogLevelsChanged on a disposed combo.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the binding source and image list; the controls are disposed
            // through the form's control tree.
            if (disposing)
            {
                LogManager.TraceEnabledChanged -= LogLevelsChanged;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The base dispose runs last, after the dialog's own cleanup.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every control and its layout. The limit boxes and the frequency combo bind with
        /// OnValidation and the N0 format, while user, password and path bind OnPropertyChanged and
        /// write to the DTO on each keystroke. The clear links, picture buttons, log buttons and
        /// both combos get their handlers here; the update links are wired later by
        /// InitializeCustomBindings.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(DlgEinstellungen));
            _errorProvider = new MiveniaErrorProvider();
            _textBoxMaxNumberDialogHistory = new TextBox();
            _bindingSource = new MiveniaBindingSource(components);
            _lblMaxNumberDialogHistory = new Label();
            _textBoxMaxHistoryPersons = new TextBox();
            _mLabMaxHistoryLetztePersonenauswahl = new Label();
            _imageList = new ImageList(components);
            _dialogFolderBrowser = new FolderBrowserDialog();
            _pictureBox = new PictureBox();
            _lblDescription = new Label();
            _textBox = new TextBox();
            _groupBoxLogFilter = new GroupBox();
            _comboLogFilter = new ComboBox();
            _lblLogFilter = new Label();
            _treeViewLog = new TreeView();
            _dialogOpenFile = new OpenFileDialog();
            _mTabPageGeneral = new TabPage();
            _mGroupBoxStandard = new GroupBox();
            _gLinksClearRecentFiles = new LinkLabel();
            _gLinkClearPersonHistory = new LinkLabel();
            _btnClearDialogHistory = new LinkLabel();
            _textBoxMaxNumberRecentFiles = new TextBox();
            _mLabMaxNumberRecentFiles = new Label();
            _mainTabControl = new TabControl();
            _mTabPageMode = new TabPage();
            _mGroupBehaviour = new GroupBox();
            _flowBindingBemerkungenAnzeigen0 = new RadioButton();
            _flowBindingBemerkungenAnzeigen1 = new RadioButton();
            _flowBindingBemerkungenAnzeigen2 = new RadioButton();
            _mTabPageMisc = new TabPage();
            _aGroupBoxDarstellung = new GroupBox();
            _flowBindingDarstellungNamenseintraege0 = new RadioButton();
            _flowBindingDarstellungNamenseintraege1 = new RadioButton();
            _flowBindingDarstellungNamenseintraege2 = new RadioButton();
            _mGroupBoxNameMachine = new GroupBox();
            _btnResetNameMachine = new PictureBox();
            _comboFreqency = new ComboBox();
            comboBoxLand = new ComboBox();
            _mLabNameMachineFrequency = new Label();
            _lblLand = new Label();
            _mTabPageDatabase = new TabPage();
            _frameDbConnection = new GroupBox();
            _txtBoxPassword = new TextBox();
            _lblPasswort = new Label();
            _txtBoxUser = new TextBox();
            _mLabDbUser = new Label();
            _frameDateisystem = new GroupBox();
            _txtBoxDatabaseOtherPath = new TextBox();
            _gBtnDatabaseOtherPath = new PictureBox();
            _mLabDatabaseOtherPath = new Label();
            _mTabPageUpdates = new TabPage();
            _lblUpdateSource = new Label();
            gTextSource = new TextBox();
            gLinkUpdate = new LinkLabel();
            gLinkAdvice = new LinkLabel();
            gTextInformation = new Label();
            gCheckStartup = new CheckBox();
            _mTabPageLogging = new TabPage();
            _mGroupBoxDiagnose = new GroupBox();
            _gLinkSettingsFolder = new LinkLabel();
            _gLinkFolder = new LinkLabel();
            _lblLogFiles = new Label();
            gButtonDebug = new Button();
            gButtonInfo = new Button();
            gButtonWarnings = new Button();
            _gLinkAlterEintraege = new LinkLabel();
            gButtonErrors = new Button();
            _mGroupBoxLogging = new GroupBox();
            _gLabelLoggingLogLevel = new Label();
            _cmbLogLevel = new ComboBox();
            ((ISupportInitialize)_bindingSource).BeginInit();
            ((ISupportInitialize)_pictureBox).BeginInit();
            _groupBoxLogFilter.SuspendLayout();
            _mTabPageGeneral.SuspendLayout();
            _mGroupBoxStandard.SuspendLayout();
            _mainTabControl.SuspendLayout();
            _mTabPageMode.SuspendLayout();
            _mGroupBehaviour.SuspendLayout();
            _mTabPageMisc.SuspendLayout();
            _aGroupBoxDarstellung.SuspendLayout();
            _mGroupBoxNameMachine.SuspendLayout();
            ((ISupportInitialize)_btnResetNameMachine).BeginInit();
            _mTabPageDatabase.SuspendLayout();
            _frameDbConnection.SuspendLayout();
            _frameDateisystem.SuspendLayout();
            ((ISupportInitialize)_gBtnDatabaseOtherPath).BeginInit();
            _mTabPageUpdates.SuspendLayout();
            _mTabPageLogging.SuspendLayout();
            _mGroupBoxDiagnose.SuspendLayout();
            _mGroupBoxLogging.SuspendLayout();
            SuspendLayout();
            // 
            // _errorProvider
            // 
            _errorProvider.MarkControlDelegate = null;
            // 
            // _textBoxMaxNumberDialogHistory
            // 
            _textBoxMaxNumberDialogHistory.BorderStyle = BorderStyle.None;
            _textBoxMaxNumberDialogHistory.DataBindings.Add(new Binding("Text", _bindingSource, "MaxStepcountDialogHistory", true, DataSourceUpdateMode.OnValidation, null, "N0"));
            _textBoxMaxNumberDialogHistory.Location = new Point(236, 26);
            _textBoxMaxNumberDialogHistory.Name = "_textBoxMaxNumberDialogHistory";
            _textBoxMaxNumberDialogHistory.Size = new Size(47, 13);
            _textBoxMaxNumberDialogHistory.TabIndex = 54;
            _textBoxMaxNumberDialogHistory.TextAlign = HorizontalAlignment.Center;
            // 
            // _bindingSource
            // 
            _bindingSource.DataSource = typeof(SettingsDto);
            _bindingSource.ErrorProvider = _errorProvider;
            _bindingSource.IgnoreMandatoryErrors = false;
            // 
            // _lblMaxNumberDialogHistory
            // 
            _lblMaxNumberDialogHistory.AutoSize = true;
            _lblMaxNumberDialogHistory.Font = new Font("Microsoft Sans Serif", 8.25f);
            _lblMaxNumberDialogHistory.Location = new Point(8, 26);
            _lblMaxNumberDialogHistory.Name = "_lblMaxNumberDialogHistory";
            _lblMaxNumberDialogHistory.Size = new Size(218, 13);
            _lblMaxNumberDialogHistory.TabIndex = 53;
            _lblMaxNumberDialogHistory.Text = "Maximale Anzahl Dialoge im Verlauf:";
            // 
            // _textBoxMaxHistoryPersons
            // 
            _textBoxMaxHistoryPersons.BorderStyle = BorderStyle.None;
            _textBoxMaxHistoryPersons.DataBindings.Add(new Binding("Text", _bindingSource, "MaxStepcountPersonHistory", true, DataSourceUpdateMode.OnValidation, null, "N0"));
            _textBoxMaxHistoryPersons.Location = new Point(236, 55);
            _textBoxMaxHistoryPersons.Name = "_textBoxMaxHistoryPersons";
            _textBoxMaxHistoryPersons.Size = new Size(47, 13);
            _textBoxMaxHistoryPersons.TabIndex = 56;
            _textBoxMaxHistoryPersons.TextAlign = HorizontalAlignment.Center;
            // 
            // _mLabMaxHistoryLetztePersonenauswahl
            // 
            _mLabMaxHistoryLetztePersonenauswahl.AutoSize = true;
            _mLabMaxHistoryLetztePersonenauswahl.Font = new Font("Microsoft Sans Serif", 8.25f);
            _mLabMaxHistoryLetztePersonenauswahl.Location = new Point(8, 55);
            _mLabMaxHistoryLetztePersonenauswahl.Name = "_mLabMaxHistoryLetztePersonenauswahl";
            _mLabMaxHistoryLetztePersonenauswahl.Size = new Size(221, 13);
            _mLabMaxHistoryLetztePersonenauswahl.TabIndex = 55;
            _mLabMaxHistoryLetztePersonenauswahl.Text = "Maximale Anzahl Personen im Verlauf:";
            // 
            // _imageList
            // 
            _imageList.ColorDepth = ColorDepth.Depth32Bit;
            for (int i = 0; i < 6; i++) _imageList.Images.Add(new Bitmap(16, 16));
            _imageList.TransparentColor = Color.Transparent;
            _imageList.Images.SetKeyName(0, "Error");
            _imageList.Images.SetKeyName(1, "Warning");
            _imageList.Images.SetKeyName(2, "Info");
            _imageList.Images.SetKeyName(3, "Debug");
            _imageList.Images.SetKeyName(4, "Fatal");
            _imageList.Images.SetKeyName(5, "Trace");
            // 
            // _pictureBox
            // 
            _pictureBox.Location = new Point(0, 0);
            _pictureBox.Name = "_pictureBox";
            _pictureBox.Size = new Size(100, 50);
            _pictureBox.TabIndex = 0;
            _pictureBox.TabStop = false;
            // 
            // _lblDescription
            // 
            _lblDescription.AutoSize = true;
            _lblDescription.Font = new Font("Microsoft Sans Serif", 8.25f);
            _lblDescription.Location = new Point(6, 32);
            _lblDescription.Name = "_lblDescription";
            _lblDescription.Size = new Size(90, 13);
            _lblDescription.TabIndex = 1;
            _lblDescription.Text = "Beschreibung";
            // 
            // _textBox
            // 
            _textBox.Location = new Point(0, 0);
            _textBox.Name = "_textBox";
            _textBox.Size = new Size(100, 20);
            _textBox.TabIndex = 0;
            // 
            // _groupBoxLogFilter
            // 
            _groupBoxLogFilter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _groupBoxLogFilter.Controls.Add(_comboLogFilter);
            _groupBoxLogFilter.Controls.Add(_lblLogFilter);
            _groupBoxLogFilter.Location = new Point(6, 318);
            _groupBoxLogFilter.Name = "_groupBoxLogFilter";
            _groupBoxLogFilter.Size = new Size(447, 57);
            _groupBoxLogFilter.TabIndex = 13;
            _groupBoxLogFilter.TabStop = false;
            _groupBoxLogFilter.Text = "Filter";
            // 
            // _comboLogFilter
            // 
            _comboLogFilter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _comboLogFilter.FormattingEnabled = true;
            _comboLogFilter.Items.AddRange(new object[] { "ALL", "ERROR", "WARN", "_3", "FATAL" });
            _comboLogFilter.Location = new Point(11, 25);
            _comboLogFilter.Name = "_comboLogFilter";
            _comboLogFilter.Size = new Size(118, 21);
            _comboLogFilter.TabIndex = 8;
            _comboLogFilter.Text = "Alle";
            // 
            // _lblLogFilter
            // 
            _lblLogFilter.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _lblLogFilter.AutoSize = true;
            _lblLogFilter.Location = new Point(135, 29);
            _lblLogFilter.Name = "_lblLogFilter";
            _lblLogFilter.Size = new Size(74, 13);
            _lblLogFilter.TabIndex = 12;
            _lblLogFilter.Text = "Protokollstufe";
            // 
            // _treeViewLog
            // 
            _treeViewLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _treeViewLog.BorderStyle = BorderStyle.None;
            _treeViewLog.ImageIndex = 0;
            _treeViewLog.ImageList = _imageList;
            _treeViewLog.LineColor = Color.Empty;
            _treeViewLog.Location = new Point(6, 19);
            _treeViewLog.Name = "_treeViewLog";
            _treeViewLog.SelectedImageIndex = 0;
            _treeViewLog.ShowNodeToolTips = true;
            _treeViewLog.Size = new Size(447, 293);
            _treeViewLog.TabIndex = 11;
            // 
            // _dialogOpenFile
            // 
            _dialogOpenFile.FileName = "_dialogOpenFile";
            // 
            // _mTabPageGeneral
            // 
            _mTabPageGeneral.BackColor = SystemColors.Control;
            _mTabPageGeneral.Controls.Add(_mGroupBoxStandard);
            _mTabPageGeneral.Location = new Point(4, 22);
            _mTabPageGeneral.Name = "_mTabPageGeneral";
            _mTabPageGeneral.Size = new Size(670, 401);
            _mTabPageGeneral.TabIndex = 2;
            _mTabPageGeneral.Text = "Allgemein";
            // 
            // _mGroupBoxStandard
            // 
            _mGroupBoxStandard.Controls.Add(_gLinksClearRecentFiles);
            _mGroupBoxStandard.Controls.Add(_gLinkClearPersonHistory);
            _mGroupBoxStandard.Controls.Add(_btnClearDialogHistory);
            _mGroupBoxStandard.Controls.Add(_textBoxMaxNumberRecentFiles);
            _mGroupBoxStandard.Controls.Add(_mLabMaxNumberRecentFiles);
            _mGroupBoxStandard.Controls.Add(_textBoxMaxHistoryPersons);
            _mGroupBoxStandard.Controls.Add(_mLabMaxHistoryLetztePersonenauswahl);
            _mGroupBoxStandard.Controls.Add(_textBoxMaxNumberDialogHistory);
            _mGroupBoxStandard.Controls.Add(_lblMaxNumberDialogHistory);
            _mGroupBoxStandard.Location = new Point(8, 8);
            _mGroupBoxStandard.Name = "_mGroupBoxStandard";
            _mGroupBoxStandard.Size = new Size(435, 128);
            _mGroupBoxStandard.TabIndex = 56;
            _mGroupBoxStandard.TabStop = false;
            _mGroupBoxStandard.Text = "Allgemein";
            // 
            // _gLinksClearRecentFiles
            // 
            _gLinksClearRecentFiles.AutoSize = true;
            _gLinksClearRecentFiles.Location = new Point(301, 84);
            _gLinksClearRecentFiles.Name = "_gLinksClearRecentFiles";
            _gLinksClearRecentFiles.Size = new Size(61, 13);
            _gLinksClearRecentFiles.TabIndex = 69;
            _gLinksClearRecentFiles.TabStop = true;
            _gLinksClearRecentFiles.Text = "Leeren";
            _gLinksClearRecentFiles.TextAlign = ContentAlignment.MiddleCenter;
            _gLinksClearRecentFiles.LinkClicked += _gLinkClearRecentFilesList_LinkClicked;
            // 
            // _gLinkClearPersonHistory
            // 
            _gLinkClearPersonHistory.AutoSize = true;
            _gLinkClearPersonHistory.Location = new Point(301, 55);
            _gLinkClearPersonHistory.Name = "_gLinkClearPersonHistory";
            _gLinkClearPersonHistory.Size = new Size(61, 13);
            _gLinkClearPersonHistory.TabIndex = 68;
            _gLinkClearPersonHistory.TabStop = true;
            _gLinkClearPersonHistory.Text = "Leeren";
            _gLinkClearPersonHistory.TextAlign = ContentAlignment.MiddleCenter;
            _gLinkClearPersonHistory.LinkClicked += _gLinkClearPersonHistory_LinkClicked;
            // 
            // _btnClearDialogHistory
            // 
            _btnClearDialogHistory.AutoSize = true;
            _btnClearDialogHistory.Location = new Point(301, 26);
            _btnClearDialogHistory.Name = "_btnClearDialogHistory";
            _btnClearDialogHistory.Size = new Size(61, 13);
            _btnClearDialogHistory.TabIndex = 67;
            _btnClearDialogHistory.TabStop = true;
            _btnClearDialogHistory.Text = "Leeren";
            _btnClearDialogHistory.TextAlign = ContentAlignment.MiddleCenter;
            _btnClearDialogHistory.LinkClicked += _gLinkClearDialogHistory_LinkClicked;
            // 
            // _textBoxMaxNumberRecentFiles
            // 
            _textBoxMaxNumberRecentFiles.BorderStyle = BorderStyle.None;
            _textBoxMaxNumberRecentFiles.DataBindings.Add(new Binding("Text", _bindingSource, "MaxCountRecentFiles", true, DataSourceUpdateMode.OnValidation, null, "N0"));
            _textBoxMaxNumberRecentFiles.Location = new Point(236, 84);
            _textBoxMaxNumberRecentFiles.Name = "_textBoxMaxNumberRecentFiles";
            _textBoxMaxNumberRecentFiles.Size = new Size(47, 13);
            _textBoxMaxNumberRecentFiles.TabIndex = 66;
            _textBoxMaxNumberRecentFiles.TextAlign = HorizontalAlignment.Center;
            // 
            // _mLabMaxNumberRecentFiles
            // 
            _mLabMaxNumberRecentFiles.AutoSize = true;
            _mLabMaxNumberRecentFiles.Font = new Font("Microsoft Sans Serif", 8.25f);
            _mLabMaxNumberRecentFiles.Location = new Point(8, 84);
            _mLabMaxNumberRecentFiles.Name = "_mLabMaxNumberRecentFiles";
            _mLabMaxNumberRecentFiles.Size = new Size(154, 13);
            _mLabMaxNumberRecentFiles.TabIndex = 64;
            _mLabMaxNumberRecentFiles.Text = "Maximale Anzahl letzter Dateien:";
            // 
            // _mainTabControl
            // 
            _mainTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _mainTabControl.Controls.Add(_mTabPageMode);
            _mainTabControl.Controls.Add(_mTabPageGeneral);
            _mainTabControl.Controls.Add(_mTabPageMisc);
            _mainTabControl.Controls.Add(_mTabPageDatabase);
            _mainTabControl.Controls.Add(_mTabPageUpdates);
            _mainTabControl.Controls.Add(_mTabPageLogging);
            _mainTabControl.Location = new Point(3, 3);
            _mainTabControl.Name = "_mainTabControl";
            _mainTabControl.SelectedIndex = 0;
            _mainTabControl.Size = new Size(678, 427);
            _mainTabControl.TabIndex = 1;
            _mainTabControl.TabStop = false;
            // 
            // _mTabPageMode
            // 
            _mTabPageMode.BackColor = SystemColors.Control;
            _mTabPageMode.Controls.Add(_mGroupBehaviour);
            _mTabPageMode.Location = new Point(4, 22);
            _mTabPageMode.Name = "_mTabPageMode";
            _mTabPageMode.Size = new Size(670, 401);
            _mTabPageMode.TabIndex = 3;
            _mTabPageMode.Text = "Darstellung";
            // 
            // _mGroupBehaviour
            // 
            _mGroupBehaviour.Controls.Add(_flowBindingBemerkungenAnzeigen0);
            _mGroupBehaviour.Controls.Add(_flowBindingBemerkungenAnzeigen1);
            _mGroupBehaviour.Controls.Add(_flowBindingBemerkungenAnzeigen2);
            _mGroupBehaviour.Location = new Point(8, 8);
            _mGroupBehaviour.Name = "_mGroupBehaviour";
            _mGroupBehaviour.Size = new Size(154, 106);
            _mGroupBehaviour.TabIndex = 56;
            _mGroupBehaviour.TabStop = false;
            _mGroupBehaviour.Text = "Bemerkungen";
            // 
            // _flowBindingBemerkungenAnzeigen0
            // 
            _flowBindingBemerkungenAnzeigen0.AutoSize = true;
            _flowBindingBemerkungenAnzeigen0.Location = new Point(11, 65);
            _flowBindingBemerkungenAnzeigen0.Name = "_flowBindingBemerkungenAnzeigen0";
            _flowBindingBemerkungenAnzeigen0.Size = new Size(62, 17);
            _flowBindingBemerkungenAnzeigen0.TabIndex = 2;
            _flowBindingBemerkungenAnzeigen0.TabStop = true;
            _flowBindingBemerkungenAnzeigen0.Text = "Description";
            _flowBindingBemerkungenAnzeigen0.UseVisualStyleBackColor = true;
            // 
            // _flowBindingBemerkungenAnzeigen1
            // 
            _flowBindingBemerkungenAnzeigen1.AutoSize = true;
            _flowBindingBemerkungenAnzeigen1.Location = new Point(11, 42);
            _flowBindingBemerkungenAnzeigen1.Name = "_flowBindingBemerkungenAnzeigen1";
            _flowBindingBemerkungenAnzeigen1.Size = new Size(61, 17);
            _flowBindingBemerkungenAnzeigen1.TabIndex = 1;
            _flowBindingBemerkungenAnzeigen1.TabStop = true;
            _flowBindingBemerkungenAnzeigen1.Text = "Pop-up";
            _flowBindingBemerkungenAnzeigen1.UseVisualStyleBackColor = true;
            // 
            // _flowBindingBemerkungenAnzeigen2
            // 
            _flowBindingBemerkungenAnzeigen2.AutoSize = true;
            _flowBindingBemerkungenAnzeigen2.Location = new Point(11, 19);
            _flowBindingBemerkungenAnzeigen2.Name = "_flowBindingBemerkungenAnzeigen2";
            _flowBindingBemerkungenAnzeigen2.Size = new Size(58, 17);
            _flowBindingBemerkungenAnzeigen2.TabIndex = 0;
            _flowBindingBemerkungenAnzeigen2.TabStop = true;
            _flowBindingBemerkungenAnzeigen2.Text = "Local";
            _flowBindingBemerkungenAnzeigen2.UseVisualStyleBackColor = true;
            // 
            // _mTabPageMisc
            // 
            _mTabPageMisc.BackColor = SystemColors.Control;
            _mTabPageMisc.Controls.Add(_aGroupBoxDarstellung);
            _mTabPageMisc.Controls.Add(_mGroupBoxNameMachine);
            _mTabPageMisc.Location = new Point(4, 22);
            _mTabPageMisc.Name = "_mTabPageMisc";
            _mTabPageMisc.Size = new Size(670, 401);
            _mTabPageMisc.TabIndex = 6;
            _mTabPageMisc.Text = "Diverses";
            // 
            // _aGroupBoxDarstellung
            // 
            _aGroupBoxDarstellung.Controls.Add(_flowBindingDarstellungNamenseintraege0);
            _aGroupBoxDarstellung.Controls.Add(_flowBindingDarstellungNamenseintraege1);
            _aGroupBoxDarstellung.Controls.Add(_flowBindingDarstellungNamenseintraege2);
            _aGroupBoxDarstellung.Location = new Point(8, 114);
            _aGroupBoxDarstellung.Name = "_aGroupBoxDarstellung";
            _aGroupBoxDarstellung.Size = new Size(536, 132);
            _aGroupBoxDarstellung.TabIndex = 56;
            _aGroupBoxDarstellung.TabStop = false;
            _aGroupBoxDarstellung.Text = "Namenseinträge";
            // 
            // _flowBindingDarstellungNamenseintraege0
            // 
            _flowBindingDarstellungNamenseintraege0.AutoSize = true;
            _flowBindingDarstellungNamenseintraege0.Location = new Point(16, 83);
            _flowBindingDarstellungNamenseintraege0.Name = "_flowBindingDarstellungNamenseintraege0";
            _flowBindingDarstellungNamenseintraege0.Size = new Size(143, 17);
            _flowBindingDarstellungNamenseintraege0.TabIndex = 2;
            _flowBindingDarstellungNamenseintraege0.Text = "Nur Name";
            _flowBindingDarstellungNamenseintraege0.UseVisualStyleBackColor = true;
            // 
            // _flowBindingDarstellungNamenseintraege1
            // 
            _flowBindingDarstellungNamenseintraege1.AutoSize = true;
            _flowBindingDarstellungNamenseintraege1.Location = new Point(16, 60);
            _flowBindingDarstellungNamenseintraege1.Name = "_flowBindingDarstellungNamenseintraege1";
            _flowBindingDarstellungNamenseintraege1.Size = new Size(106, 17);
            _flowBindingDarstellungNamenseintraege1.TabIndex = 1;
            _flowBindingDarstellungNamenseintraege1.Text = "Mit Geburtsdatum";
            _flowBindingDarstellungNamenseintraege1.UseVisualStyleBackColor = true;
            // 
            // _flowBindingDarstellungNamenseintraege2
            // 
            _flowBindingDarstellungNamenseintraege2.AutoSize = true;
            _flowBindingDarstellungNamenseintraege2.Checked = true;
            _flowBindingDarstellungNamenseintraege2.Location = new Point(16, 37);
            _flowBindingDarstellungNamenseintraege2.Name = "_flowBindingDarstellungNamenseintraege2";
            _flowBindingDarstellungNamenseintraege2.Size = new Size(104, 17);
            _flowBindingDarstellungNamenseintraege2.TabIndex = 0;
            _flowBindingDarstellungNamenseintraege2.TabStop = true;
            _flowBindingDarstellungNamenseintraege2.Text = "Vollständig";
            _flowBindingDarstellungNamenseintraege2.UseVisualStyleBackColor = true;
            // 
            // _mGroupBoxNameMachine
            // 
            _mGroupBoxNameMachine.Controls.Add(_btnResetNameMachine);
            _mGroupBoxNameMachine.Controls.Add(_comboFreqency);
            _mGroupBoxNameMachine.Controls.Add(comboBoxLand);
            _mGroupBoxNameMachine.Controls.Add(_mLabNameMachineFrequency);
            _mGroupBoxNameMachine.Controls.Add(_lblLand);
            _mGroupBoxNameMachine.Location = new Point(8, 8);
            _mGroupBoxNameMachine.Name = "_mGroupBoxNameMachine";
            _mGroupBoxNameMachine.Size = new Size(536, 100);
            _mGroupBoxNameMachine.TabIndex = 55;
            _mGroupBoxNameMachine.TabStop = false;
            _mGroupBoxNameMachine.Text = "Namensmaschine";
            // 
            // _btnResetNameMachine
            // 
            _btnResetNameMachine.Cursor = Cursors.Hand;
            _btnResetNameMachine.ErrorImage = null;
            _btnResetNameMachine.Image = Resources.Cancel_16;
            _btnResetNameMachine.InitialImage = null;
            _btnResetNameMachine.Location = new Point(308, 57);
            _btnResetNameMachine.Name = "_btnResetNameMachine";
            _btnResetNameMachine.Size = new Size(16, 16);
            _btnResetNameMachine.SizeMode = PictureBoxSizeMode.AutoSize;
            _btnResetNameMachine.TabIndex = 66;
            _btnResetNameMachine.TabStop = false;
            _btnResetNameMachine.Click += _gBtnResetNameMachine_Click;
            // 
            // _comboFreqency
            // 
            _comboFreqency.DataBindings.Add(new Binding("Text", _bindingSource, "NameMachineDefaultFrequency", true, DataSourceUpdateMode.OnValidation, null, "N0"));
            _comboFreqency.FormattingEnabled = true;
            _comboFreqency.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "11", "12", "13" });
            _comboFreqency.Location = new Point(114, 53);
            _comboFreqency.Name = "_comboFreqency";
            _comboFreqency.Size = new Size(188, 21);
            _comboFreqency.TabIndex = 57;
            _comboFreqency.Text = "0";
            _comboFreqency.SelectedIndexChanged += _cmbFreqency_SelectedIndexChanged;
            // 
            // comboBoxLand
            // 
            comboBoxLand.DataBindings.Add(new Binding("SelectedItem", _bindingSource, "NameMachineDefaultCountry", true));
            comboBoxLand.FormattingEnabled = true;
            comboBoxLand.Location = new Point(114, 26);
            comboBoxLand.Name = "comboBoxLand";
            comboBoxLand.Size = new Size(188, 21);
            comboBoxLand.TabIndex = 56;
            comboBoxLand.SelectedIndexChanged += _kombiLandNameMachine_SelectedIndexChanged;
            // 
            // _mLabNameMachineFrequency
            // 
            _mLabNameMachineFrequency.AutoSize = true;
            _mLabNameMachineFrequency.Font = new Font("Microsoft Sans Serif", 8.25f);
            _mLabNameMachineFrequency.Location = new Point(13, 57);
            _mLabNameMachineFrequency.Name = "_mLabNameMachineFrequency";
            _mLabNameMachineFrequency.Size = new Size(56, 13);
            _mLabNameMachineFrequency.TabIndex = 55;
            _mLabNameMachineFrequency.Text = "Häufigkeit:";
            // 
            // _lblLand
            // 
            _lblLand.AutoSize = true;
            _lblLand.Font = new Font("Microsoft Sans Serif", 8.25f);
            _lblLand.Location = new Point(13, 29);
            _lblLand.Name = "_lblLand";
            _lblLand.Size = new Size(31, 13);
            _lblLand.TabIndex = 53;
            _lblLand.Text = "Land:";
            // 
            // _mTabPageDatabase
            // 
            _mTabPageDatabase.BackColor = SystemColors.Control;
            _mTabPageDatabase.Controls.Add(_frameDbConnection);
            _mTabPageDatabase.Controls.Add(_frameDateisystem);
            _mTabPageDatabase.Location = new Point(4, 22);
            _mTabPageDatabase.Name = "_mTabPageDatabase";
            _mTabPageDatabase.Size = new Size(670, 401);
            _mTabPageDatabase.TabIndex = 5;
            _mTabPageDatabase.Text = "Datenbank";
            // 
            // _frameDbConnection
            // 
            _frameDbConnection.Controls.Add(_txtBoxPassword);
            _frameDbConnection.Controls.Add(_lblPasswort);
            _frameDbConnection.Controls.Add(_txtBoxUser);
            _frameDbConnection.Controls.Add(_mLabDbUser);
            _frameDbConnection.Location = new Point(8, 8);
            _frameDbConnection.Name = "_frameDbConnection";
            _frameDbConnection.Size = new Size(635, 99);
            _frameDbConnection.TabIndex = 55;
            _frameDbConnection.TabStop = false;
            _frameDbConnection.Text = "Verbindung";
            // 
            // _txtBoxPassword
            // 
            _txtBoxPassword.Anchor = AnchorStyles.None;
            _txtBoxPassword.BorderStyle = BorderStyle.None;
            _txtBoxPassword.DataBindings.Add(new Binding("Text", _bindingSource, "MiveniaPassword", true, DataSourceUpdateMode.OnPropertyChanged));
            _txtBoxPassword.Location = new Point(115, 54);
            _txtBoxPassword.Name = "_txtBoxPassword";
            _txtBoxPassword.PasswordChar = '*';
            _txtBoxPassword.Size = new Size(188, 13);
            _txtBoxPassword.TabIndex = 56;
            // 
            // _lblPasswort
            // 
            _lblPasswort.Anchor = AnchorStyles.None;
            _lblPasswort.AutoSize = true;
            _lblPasswort.Font = new Font("Microsoft Sans Serif", 8.25f);
            _lblPasswort.Location = new Point(8, 54);
            _lblPasswort.Name = "_lblPasswort";
            _lblPasswort.Size = new Size(50, 13);
            _lblPasswort.TabIndex = 55;
            _lblPasswort.Text = "Passwort:";
            // 
            // _txtBoxUser
            // 
            _txtBoxUser.Anchor = AnchorStyles.None;
            _txtBoxUser.BorderStyle = BorderStyle.None;
            _txtBoxUser.DataBindings.Add(new Binding("Text", _bindingSource, "MiveniaUser", true, DataSourceUpdateMode.OnPropertyChanged));
            _txtBoxUser.Location = new Point(115, 30);
            _txtBoxUser.Name = "_txtBoxUser";
            _txtBoxUser.Size = new Size(188, 13);
            _txtBoxUser.TabIndex = 54;
            // 
            // _mLabDbUser
            // 
            _mLabDbUser.Anchor = AnchorStyles.None;
            _mLabDbUser.AutoSize = true;
            _mLabDbUser.Font = new Font("Microsoft Sans Serif", 8.25f);
            _mLabDbUser.Location = new Point(8, 30);
            _mLabDbUser.Name = "_mLabDbUser";
            _mLabDbUser.Size = new Size(91, 13);
            _mLabDbUser.TabIndex = 53;
            _mLabDbUser.Text = "Benutzer:";
            // 
            // _frameDateisystem
            // 
            _frameDateisystem.Controls.Add(_txtBoxDatabaseOtherPath);
            _frameDateisystem.Controls.Add(_gBtnDatabaseOtherPath);
            _frameDateisystem.Controls.Add(_mLabDatabaseOtherPath);
            _frameDateisystem.Location = new Point(8, 113);
            _frameDateisystem.Name = "_frameDateisystem";
            _frameDateisystem.Size = new Size(635, 72);
            _frameDateisystem.TabIndex = 54;
            _frameDateisystem.TabStop = false;
            _frameDateisystem.Text = "Dateisystem";
            // 
            // _txtBoxDatabaseOtherPath
            // 
            _txtBoxDatabaseOtherPath.BorderStyle = BorderStyle.None;
            _txtBoxDatabaseOtherPath.DataBindings.Add(new Binding("Text", _bindingSource, "MiveniaPath", true, DataSourceUpdateMode.OnPropertyChanged));
            _txtBoxDatabaseOtherPath.Location = new Point(178, 28);
            _txtBoxDatabaseOtherPath.Name = "_txtBoxDatabaseOtherPath";
            _txtBoxDatabaseOtherPath.Size = new Size(391, 13);
            _txtBoxDatabaseOtherPath.TabIndex = 54;
            // 
            // _gBtnDatabaseOtherPath
            // 
            _gBtnDatabaseOtherPath.Cursor = Cursors.Hand;
            _gBtnDatabaseOtherPath.ErrorImage = null;
            _gBtnDatabaseOtherPath.Image = Resources.Openfile_16;
            _gBtnDatabaseOtherPath.InitialImage = null;
            _gBtnDatabaseOtherPath.Location = new Point(154, 26);
            _gBtnDatabaseOtherPath.Name = "_gBtnDatabaseOtherPath";
            _gBtnDatabaseOtherPath.Size = new Size(16, 16);
            _gBtnDatabaseOtherPath.SizeMode = PictureBoxSizeMode.AutoSize;
            _gBtnDatabaseOtherPath.TabIndex = 55;
            _gBtnDatabaseOtherPath.TabStop = false;
            _gBtnDatabaseOtherPath.Click += _gBtnDatabaseOtherPath_Click;
            // 
            // _mLabDatabaseOtherPath
            // 
            _mLabDatabaseOtherPath.AutoSize = true;
            _mLabDatabaseOtherPath.Font = new Font("Microsoft Sans Serif", 8.25f);
            _mLabDatabaseOtherPath.Location = new Point(8, 28);
            _mLabDatabaseOtherPath.Name = "_mLabDatabaseOtherPath";
            _mLabDatabaseOtherPath.Size = new Size(138, 13);
            _mLabDatabaseOtherPath.TabIndex = 53;
            _mLabDatabaseOtherPath.Text = "Pfad:";
            // 
            // _mTabPageUpdates
            // 
            _mTabPageUpdates.BackColor = SystemColors.Control;
            _mTabPageUpdates.Controls.Add(_lblUpdateSource);
            _mTabPageUpdates.Controls.Add(gTextSource);
            _mTabPageUpdates.Controls.Add(gLinkUpdate);
            _mTabPageUpdates.Controls.Add(gLinkAdvice);
            _mTabPageUpdates.Controls.Add(gTextInformation);
            _mTabPageUpdates.Controls.Add(gCheckStartup);
            _mTabPageUpdates.Location = new Point(4, 22);
            _mTabPageUpdates.Name = "_mTabPageUpdates";
            _mTabPageUpdates.Padding = new Padding(16);
            _mTabPageUpdates.Size = new Size(670, 401);
            _mTabPageUpdates.TabIndex = 7;
            _mTabPageUpdates.Text = "Updates";
            // 
            // _lblUpdateSource
            // 
            _lblUpdateSource.AutoSize = true;
            _lblUpdateSource.Location = new Point(16, 16);
            _lblUpdateSource.Name = "_lblUpdateSource";
            _lblUpdateSource.Size = new Size(132, 13);
            _lblUpdateSource.TabIndex = 0;
            _lblUpdateSource.Text = "Quelle der Aktualisierungen:";
            // 
            // gTextSource
            // 
            gTextSource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gTextSource.Location = new Point(16, 36);
            gTextSource.Name = "gTextSource";
            gTextSource.Size = new Size(638, 20);
            gTextSource.TabIndex = 1;
            gTextSource.Text = "https://updates.example/family";
            // 
            // gLinkUpdate
            // 
            gLinkUpdate.AutoSize = true;
            gLinkUpdate.Location = new Point(16, 88);
            gLinkUpdate.Name = "gLinkUpdate";
            gLinkUpdate.Size = new Size(114, 13);
            gLinkUpdate.TabIndex = 2;
            gLinkUpdate.TabStop = true;
            gLinkUpdate.Text = "Nach Updates suchen";
            gLinkUpdate.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // gLinkAdvice
            // 
            gLinkAdvice.AutoSize = true;
            gLinkAdvice.Location = new Point(188, 88);
            gLinkAdvice.Name = "gLinkAdvice";
            gLinkAdvice.Size = new Size(94, 13);
            gLinkAdvice.TabIndex = 3;
            gLinkAdvice.TabStop = true;
            gLinkAdvice.Text = "Update installieren";
            gLinkAdvice.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // gTextInformation
            // 
            gTextInformation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            gTextInformation.Location = new Point(16, 118);
            gTextInformation.Name = "gTextInformation";
            gTextInformation.Size = new Size(638, 48);
            gTextInformation.TabIndex = 4;
            // 
            // gCheckStartup
            // 
            gCheckStartup.AutoSize = true;
            gCheckStartup.Location = new Point(16, 182);
            gCheckStartup.Name = "gCheckStartup";
            gCheckStartup.Size = new Size(227, 17);
            gCheckStartup.TabIndex = 5;
            gCheckStartup.Text = "Beim Start nach Updates suchen";
            // 
            // _mTabPageLogging
            // 
            _mTabPageLogging.BackColor = SystemColors.Control;
            _mTabPageLogging.Controls.Add(_mGroupBoxDiagnose);
            _mTabPageLogging.Controls.Add(_mGroupBoxLogging);
            _mTabPageLogging.Location = new Point(4, 22);
            _mTabPageLogging.Name = "_mTabPageLogging";
            _mTabPageLogging.Size = new Size(670, 401);
            _mTabPageLogging.TabIndex = 4;
            _mTabPageLogging.Text = "Logging";
            // 
            // _mGroupBoxDiagnose
            // 
            _mGroupBoxDiagnose.Controls.Add(_gLinkSettingsFolder);
            _mGroupBoxDiagnose.Controls.Add(_gLinkFolder);
            _mGroupBoxDiagnose.Controls.Add(_lblLogFiles);
            _mGroupBoxDiagnose.Controls.Add(gButtonDebug);
            _mGroupBoxDiagnose.Controls.Add(gButtonInfo);
            _mGroupBoxDiagnose.Controls.Add(gButtonWarnings);
            _mGroupBoxDiagnose.Controls.Add(_gLinkAlterEintraege);
            _mGroupBoxDiagnose.Controls.Add(gButtonErrors);
            _mGroupBoxDiagnose.Location = new Point(8, 70);
            _mGroupBoxDiagnose.Name = "_mGroupBoxDiagnose";
            _mGroupBoxDiagnose.Size = new Size(519, 103);
            _mGroupBoxDiagnose.TabIndex = 60;
            _mGroupBoxDiagnose.TabStop = false;
            _mGroupBoxDiagnose.Text = "Diagnose";
            // 
            // _gLinkSettingsFolder
            // 
            _gLinkSettingsFolder.AutoSize = true;
            _gLinkSettingsFolder.Location = new Point(8, 70);
            _gLinkSettingsFolder.Name = "_gLinkSettingsFolder";
            _gLinkSettingsFolder.Size = new Size(134, 13);
            _gLinkSettingsFolder.TabIndex = 35;
            _gLinkSettingsFolder.TabStop = true;
            _gLinkSettingsFolder.Text = "Einstellungsordner öffnen";
            _gLinkSettingsFolder.LinkClicked += _gLinkSettingsFolder_LinkClicked;
            // 
            // _gLinkFolder
            // 
            _gLinkFolder.AutoSize = true;
            _gLinkFolder.Location = new Point(8, 49);
            _gLinkFolder.Name = "_gLinkFolder";
            _gLinkFolder.Size = new Size(151, 13);
            _gLinkFolder.TabIndex = 34;
            _gLinkFolder.TabStop = true;
            _gLinkFolder.Text = "Protokollordner öffnen";
            _gLinkFolder.LinkClicked += _gLinkFolder_LinkClicked;
            // 
            // _lblLogFiles
            // 
            _lblLogFiles.AutoSize = true;
            _lblLogFiles.Location = new Point(183, 28);
            _lblLogFiles.Name = "_lblLogFiles";
            _lblLogFiles.Size = new Size(125, 13);
            _lblLogFiles.TabIndex = 30;
            _lblLogFiles.Text = "Protokolldateien anzeigen:";
            // 
            // gButtonDebug
            // 
            gButtonDebug.Cursor = Cursors.Hand;
            gButtonDebug.FlatAppearance.BorderSize = 0;
            gButtonDebug.FlatStyle = FlatStyle.Flat;
            gButtonDebug.Image = Resources.Diagnose_16;
            gButtonDebug.Location = new Point(441, 23);
            gButtonDebug.Name = "gButtonDebug";
            gButtonDebug.Size = new Size(18, 18);
            gButtonDebug.TabIndex = 25;
            gButtonDebug.TextImageRelation = TextImageRelation.ImageAboveText;
            gButtonDebug.UseVisualStyleBackColor = true;
            gButtonDebug.Click += _gButtonDebug_Click;
            // 
            // gButtonInfo
            // 
            gButtonInfo.Cursor = Cursors.Hand;
            gButtonInfo.FlatAppearance.BorderSize = 0;
            gButtonInfo.FlatStyle = FlatStyle.Flat;
            gButtonInfo.Image = Resources.Info_16;
            gButtonInfo.Location = new Point(410, 23);
            gButtonInfo.Name = "gButtonInfo";
            gButtonInfo.Size = new Size(18, 18);
            gButtonInfo.TabIndex = 24;
            gButtonInfo.TextImageRelation = TextImageRelation.ImageAboveText;
            gButtonInfo.UseVisualStyleBackColor = true;
            gButtonInfo.Click += _gButtonInfo_Click;
            // 
            // gButtonWarnings
            // 
            gButtonWarnings.Cursor = Cursors.Hand;
            gButtonWarnings.FlatAppearance.BorderSize = 0;
            gButtonWarnings.FlatStyle = FlatStyle.Flat;
            gButtonWarnings.Image = Resources.Warning_16;
            gButtonWarnings.Location = new Point(379, 23);
            gButtonWarnings.Name = "gButtonWarnings";
            gButtonWarnings.Size = new Size(18, 18);
            gButtonWarnings.TabIndex = 23;
            gButtonWarnings.TextImageRelation = TextImageRelation.ImageAboveText;
            gButtonWarnings.UseVisualStyleBackColor = true;
            gButtonWarnings.Click += _gButtonWarnings_Click;
            // 
            // _gLinkAlterEintraege
            // 
            _gLinkAlterEintraege.AutoSize = true;
            _gLinkAlterEintraege.Location = new Point(8, 28);
            _gLinkAlterEintraege.Name = "_gLinkAlterEintraege";
            _gLinkAlterEintraege.Size = new Size(142, 13);
            _gLinkAlterEintraege.TabIndex = 27;
            _gLinkAlterEintraege.TabStop = true;
            _gLinkAlterEintraege.Text = "Protokolle zurücksetzen";
            _gLinkAlterEintraege.LinkClicked += _gLinkAlterEintraege_LinkClicked;
            // 
            // gButtonErrors
            // 
            gButtonErrors.Cursor = Cursors.Hand;
            gButtonErrors.FlatAppearance.BorderSize = 0;
            gButtonErrors.FlatStyle = FlatStyle.Flat;
            gButtonErrors.Image = Resources.Error_16;
            gButtonErrors.Location = new Point(348, 23);
            gButtonErrors.Name = "gButtonErrors";
            gButtonErrors.Size = new Size(18, 18);
            gButtonErrors.TabIndex = 22;
            gButtonErrors.TextImageRelation = TextImageRelation.ImageAboveText;
            gButtonErrors.UseVisualStyleBackColor = true;
            gButtonErrors.Click += _gButtonErrors_Click;
            // 
            // _mGroupBoxLogging
            // 
            _mGroupBoxLogging.Controls.Add(_gLabelLoggingLogLevel);
            _mGroupBoxLogging.Controls.Add(_cmbLogLevel);
            _mGroupBoxLogging.Location = new Point(8, 8);
            _mGroupBoxLogging.Name = "_mGroupBoxLogging";
            _mGroupBoxLogging.Size = new Size(519, 56);
            _mGroupBoxLogging.TabIndex = 59;
            _mGroupBoxLogging.TabStop = false;
            _mGroupBoxLogging.Text = "Logging";
            // 
            // _gLabelLoggingLogLevel
            // 
            _gLabelLoggingLogLevel.AutoSize = true;
            _gLabelLoggingLogLevel.Font = new Font("Microsoft Sans Serif", 8.25f);
            _gLabelLoggingLogLevel.Location = new Point(8, 26);
            _gLabelLoggingLogLevel.Name = "_gLabelLoggingLogLevel";
            _gLabelLoggingLogLevel.Size = new Size(77, 13);
            _gLabelLoggingLogLevel.TabIndex = 53;
            _gLabelLoggingLogLevel.Text = "Protokollstufe:";
            // 
            // _cmbLogLevel
            // 
            _cmbLogLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            _cmbLogLevel.FormattingEnabled = true;
            _cmbLogLevel.Location = new Point(100, 23);
            _cmbLogLevel.Name = "_cmbLogLevel";
            _cmbLogLevel.Size = new Size(391, 21);
            _cmbLogLevel.TabIndex = 57;
            _cmbLogLevel.SelectedIndexChanged += _cmbLogLevel_SelectedIndexChanged;
            // 
            // DlgEinstellungen
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BindingSource = _bindingSource;
            ClientSize = new Size(690, 433);
            Controls.Add(_mainTabControl);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgEinstellungen";
            Padding = new Padding(0, 0, 6, 0);
            ((ISupportInitialize)_bindingSource).EndInit();
            ((ISupportInitialize)_pictureBox).EndInit();
            _groupBoxLogFilter.ResumeLayout(false);
            _groupBoxLogFilter.PerformLayout();
            _mTabPageGeneral.ResumeLayout(false);
            _mGroupBoxStandard.ResumeLayout(false);
            _mGroupBoxStandard.PerformLayout();
            _mainTabControl.ResumeLayout(false);
            _mTabPageMode.ResumeLayout(false);
            _mGroupBehaviour.ResumeLayout(false);
            _mGroupBehaviour.PerformLayout();
            _mTabPageMisc.ResumeLayout(false);
            _aGroupBoxDarstellung.ResumeLayout(false);
            _aGroupBoxDarstellung.PerformLayout();
            _mGroupBoxNameMachine.ResumeLayout(false);
            _mGroupBoxNameMachine.PerformLayout();
            ((ISupportInitialize)_btnResetNameMachine).EndInit();
            _mTabPageDatabase.ResumeLayout(false);
            _frameDbConnection.ResumeLayout(false);
            _frameDbConnection.PerformLayout();
            _frameDateisystem.ResumeLayout(false);
            _frameDateisystem.PerformLayout();
            ((ISupportInitialize)_gBtnDatabaseOtherPath).EndInit();
            _mTabPageUpdates.ResumeLayout(false);
            _mTabPageUpdates.PerformLayout();
            _mTabPageLogging.ResumeLayout(false);
            _mGroupBoxDiagnose.ResumeLayout(false);
            _mGroupBoxDiagnose.PerformLayout();
            _mGroupBoxLogging.ResumeLayout(false);
            _mGroupBoxLogging.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
    }
}
