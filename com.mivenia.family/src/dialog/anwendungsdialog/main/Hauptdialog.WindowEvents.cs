/*
 * Runs the main window's life cycle and hosts its tool strip, menu and current-dialog services.
 * Credentials and the start file are only stored by their setters, so they take effect only if set
 * before FormLoad runs. FormLoad registers services, subscribes to person, location, browser,
 * status and log events, applies language and images, connects to the database, creates all
 * dialogs, opens the start file, and restores panel, ribbon and module state from
 * Settings.Default. OnShown then restores the window bounds and goes to the home dialog.
 * FormClosing writes the same settings back, stores suppressed messages in the file chosen at
 * load, and disposes the application services.
 */
using Elegant.Ui;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.core;
using com.mivenia.framework.common;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.framework.common.logging;
using com.mivenia.gedcom;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.family.dialog.konstanten;
using com.mivenia.family.dialog.management;
using com.mivenia.family.Properties;
using com.mivenia.framework.gui.service.Interfaces;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.common.navigation;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.application;
using com.mivenia.family.dto.interfaces;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.framework.states;
using com.mivenia.family.dialog.anwendungsdialog.commands;
using com.mivenia.family.files;
using com.mivenia.family.dto;
using com.mivenia.family.service;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.enumerations;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.family.dialog.anwendungsdialog.main

{
  /// <summary>
  /// Hauptdialog
  /// </summary>
  public sealed partial class Hauptdialog : DialogBase, ICurrentBoService, IDialogService, IApplicationService, IToolStripService, IMenuService
  {
    #region properties

    /// <summary>
    /// Read fresh from the application singleton on every access, so it reflects the current
    /// connection; the cast throws InvalidCastException if the singleton is not a
    /// DallaNorApplication.
    /// </summary>
    private static bool IsDbConnected
    {
      get
      {
        return ((DallaNorApplication)Application.Instanz).IsDbConnected;
      }
    }

    #endregion

    #region start parameters

    /// <summary>
    /// Sets the credentials handed over by the classic application
    /// </summary>
    /// <param name="userName">user name</param>
    /// <param name="passWord">password</param>
    public void SetMiveniaClassicCredentials(string userName, string passWord)
    {
      using (LogManager.GetTracer())
      {
        // Only stored here: FormLoad copies both values into the settings DTO when both are
        // non-empty, and the flag also selects the suppressed-messages file at load and at close.
        _loginUserName = userName;
        _loginPassWord = passWord;
        WasStartedFromMiveniaClassic = true;
      }
    }

    /// <summary>
    /// Sets the file to be opened after loading
    /// </summary>
    /// <param name="fileName">file name</param>
    public void SetFileToOpen(string fileName)
    {
      using (LogManager.GetTracer())
      {
        // Read once by OpenStartFile near the end of FormLoad; a value set later is not opened.
        m_FileToOpen = fileName;
      }
    }

    #endregion

    #region from ICurrentBoService

    /// <summary>
    /// Gets the dialog name of the given dialog or of its complex parent
    /// </summary>
    /// <param name="dlg">dialog</param>
    /// <returns>dialog name</returns>
    public DallaNorDialogNames.DallaNorDialog GetCurrentBusinessObject(DialogBase dlg)
    {
      using (LogManager.GetTracer())
      {
        // A dialog hosted inside a complex parent, such as a wizard page, reports the parent's
        // name; the manager's name string is then converted to the enum value.
        var dialog = dlg.ComplexParent ?? dlg;
        return Converter.ConvertFrom<DallaNorDialogNames.DallaNorDialog>(DialogManagerBase.Instanz.GetDialogName(dialog));
      }
    }

    /// <summary>
    /// Disables the result step of the wizard holding the given dialog
    /// </summary>
    /// <param name="dlg">dialog</param>
    public void ErgebnisVerwerfen(DialogBase dlg)
    {
      using (LogManager.GetTracer())
      {
        // The as-cast gives null both when there is no parent and when the parent is not a wizard,
        // and in both cases nothing is disabled.
        var wizard = dlg.ComplexParent as IWizardDialog;
        if (wizard != null)
        {
          wizard.EnableWizardStep(WizardStepNames.Ergebnis, false);
        }
      }
    }

    #endregion

    #region event reactions

    #region OnClosing

    private void Hauptdialog_FormClosing(object sender, CancelEventArgs e)
    {
      using (LogManager.GetTracer())
      {
        // Each Save method calls Settings.Default.Save itself, so the settings file is written
        // five times here; all of them read controls or the dialog manager and run before the
        // application services are disposed.
        SaveWindowState();
        SaveInfoPanelState();
        SaveNavigationTreeState();
        SaveShowRibbon();
        SaveModuleVisibility();
        // Suppressed messages are stored in the same file they were loaded from during FormLoad;
        // both choices depend on WasStartedFromMiveniaClassic.
        if (WasStartedFromMiveniaClassic)
        {
          // Same choice of file as the load in FormLoad, so suppressed messages round-trip through
          // one location.
          MessageService.StoreSuppressedMessages(FileNames.SuppressedMessagesFileNameInMiveniaFoler(FileNames.ApplicationName));
        }
        else
        {
          MessageService.StoreSuppressedMessages(FileNames.SuppressedMessagesFileName(FileNames.ApplicationName));
        }

        // Runs last, after every setting and the suppressed messages have been written.
        Application.Instanz.DisposeService();
      }
    }

    #endregion

    #region OnShown

    protected override void OnShown(EventArgs e)
    {
      base.OnShown(e);
      // Bounds are restored only once the form is shown, after FormLoad has already built the
      // dialogs and opened the start file.
      RestoreWindowState();
      NaviHome();
    }


    #endregion

    #region OnFormLoad

    private void Hauptdialog_FormLoad(object sender, EventArgs e)
    {
      // Both the silence scope and the tracer cover the whole start sequence; in the designer it
      // returns before any service or control is touched.
      using (NoLogContext.Silence())
      {
        using (LogManager.GetTracer())
        {
          if (IsRunningInDesigner)
          {
            return;
          }
          Application.Instanz.SetUiIsLoaded();

          #region register services

          ResourceManager = Application.Instanz.GetRootService<IResourceManager>();
          _imageService = Application.Instanz.GetRootService<IImageService>();
          // The message service writes to the status label and uses the text-module selection box;
          // registering it lets dialogs look it up, and the label is cleared of any designer text.
          MessageService = new MessageService(
            lblMeldungsanzeige,
            txtTextbausteinAuswahl,
            Core.IsMiveniaIntegrated);
          RegisterService<IMessageService>(MessageService);
          lblMeldungsanzeige.Text = "";
          RegisterService<ICurrentBoService>(this);
          RegisterService<IToolStripService>(this);
          RegisterService<IMenuService>(this);
          RegisterService<IDallaNorCommonFunctionsService>(new DallaNorCommonFunctionsService());
          #endregion


          // Log trace and health changes are routed to this window for display.
          LogManager.TraceEnabledChanged += OnTraceEntryCreated;
          LogManager.HealthChanged += OnMessageProcessingProgress;

          #region register event handler
          // The dialog manager learns the main dialog before DialogInit runs, and the navigation
          // tree form is handed to the dialog change service right after.
          DialogManagerBase.Instanz.MainDialog = this;
          DialogInit();
          m_DialogWechselService.NavTreeForm = _navigationTreeDialog;
          DialogBase.ResourceManager.LanguageChangeFinishedEvent += ProgressBox_Closed;
          _appService = ((DallaNorApplication)Application.Instanz).AppStatusService;
          _personService = GetService<IPersonService>();
          _personService.MessageService = MessageService;
          _personService.PersonHistoryChanged += OnHistoryChangedInPersonView;
          _browserService = GetService<IBrowserService>();
          _browserService.BowserHistoryChanged += OnHistoryChangedInRestView;
          _locationService = GetService<ILocationService>();
          _locationService.LocationHistoryChanged += OnHistoryChangedInLocationView;
          // Removing a handler before adding it keeps exactly one subscription even if this code
          // runs again; removing an absent handler does nothing.
          _appService.CountErrorsChanged -= SetCommandStatusError;
          _appService.CountErrorsChanged += SetCommandStatusError;
          _appService.CountWarningsChanged -= SetCommandStatusWarning;
          _appService.CountWarningsChanged += SetCommandStatusWarning;
          _appService.CountInfosChanged -= SetCommandStatusInfo;
          _appService.CountInfosChanged += SetCommandStatusInfo;
          MessageService.CountStatusbarMessagesChanged += MessageService_CountStatusbarMessagesChanged;
          MessageService.CountSuppressedMessagesChanged += OnRestServiceInstanceCountChanged;
          // Same file choice as in FormClosing, based on WasStartedFromMiveniaClassic.
          MessageService.LoadSuppressedMessages(WasStartedFromMiveniaClassic ? FileNames.SuppressedMessagesFileNameInMiveniaFoler(FileNames.ApplicationName) : FileNames.SuppressedMessagesFileName(FileNames.ApplicationName));
          _personService.PersonSelected -= OnCurrentPersonChanged;
          _personService.PersonSelected += OnCurrentPersonChanged;
          _locationService.LocationSelected -= OnCurrentLocationChanged;
          _locationService.LocationSelected += OnCurrentLocationChanged;
          _applicationState = Application.Instanz.GetRootService<ISettingsDtoService>();
          SettingsDto settingdsDto = _applicationState.ToSettings;
          // The language comes from the stored ISO code, for example settings holding "de" give
          // the image key IsoKeyPrefix + "DE" + IsoKeySuffix for the language button.
          DialogBase.ResourceManager.Language = DialogBase.ResourceManager.String2IsoCode(settingdsDto.IsoCode);
          var isoKey = DialogBase.IsoKeyPrefix + _applicationState.ToSettings.IsoCode.ToUpper() + DialogBase.IsoKeySuffix;
          tsBtnLanguage.Image = _imageService.GetImage(isoKey);
          tsbtnMigration.Image = _imageService.GetImage(ImageKeys.ConnectionToDbBlue);
          tsBtnGarbageCollection.Image = _imageService.GetImage(ImageKeys.PfyFile);
          tsbtnBackupGenerations.Image = _imageService.GetImage(ImageKeys.JsonFile);
          tsBtnBackupRestore.Image = _imageService.GetImage(ImageKeys.GedcomFile);
          tsbtnDatabaseSettings.Image = _imageService.GetImage(ImageKeys.SettingsDatabase);
          // Called once here so all texts match the language just set, before later steps read
          // captions such as the document history label.
          LanguageChangedEventReaction();
          _miMigrationStatus.ShowItemToolTips = true;
          tsLabelOnline.Visible = IsOnline;
          tsLabelOffline.Visible = !IsOnline;


          #endregion
          #region SQLConnection
          ((DallaNorApplication)Application.Instanz).DatabseConnectionChangedEvent += OnConnectState;
          // These reflect the connection at load time: the cloud download tab is enabled, and
          // exactly one of the two interface menu items is visible; later changes arrive through
          // DatabseConnectionChangedEvent in OnConnectState.
          ribbonTabCloudDownload.Enabled = IsDbConnected;
          gemCheSchnittstelleToolStripMenuItem.Visible = IsDbConnected;
          gemCheSchnittstelleDBNichtVerbundenToolStripMenuItem.Visible = !IsDbConnected;
          generationenbaumToolStripMenuItem.Visible = true;
          toolStripMaster.Visible = false;
          toolStripGeneration.Visible = false;

          #endregion

          DialogManager.Instance.CurrentDialogDirtyChanged += UpdateUndoRedo;
          DisableMenuItems();
          DialogManagerBase.Instanz.PrintHierarchy();
          // Undo and redo start disabled until the current dialog reports a dirty change.
          UpdateUndoRedo(false, false);
          SettingsService_ChangedSettings();
          // Reading a GEDCOM document first reports its line count to set up the progress steps,
          // then advances one step per line read.
          GedcomDocument.MaxNumberOfLinesDetermined += InitProgressSteps;
          GedcomDocument.LineRead += PerformProgressStep;
          CreateLRUMenuItemsInFileMenu();
          FileNames.RecentFileItemsCreate(new MruStripMenuInline(recentFilesToolStripMenuItem, recentOnlineFilesToolStripMenuItem, OpenRecentFile, ImageKeys.RecentFileHistory, 6));

          // The ribbon's application page shows recent documents in its right pane, captioned in
          // the language set above.
          _recentFilesControlForRibbon = new RecentDocumentsControl
          {
            Caption = DialogBase.ResourceManager.GetLabel("Caption.DocumentHistory")
          };

          _applicationPage.RightPaneControl = _recentFilesControlForRibbon;
          _recentFilesControlForRibbon.ItemClick += OnRecentDocumentClick;
          RebuildLastRecentFilesInRibbon();
          Application.Instanz.GetRootService<IDallaNorAuthorizationService>().AuthorizationChanged += DallaNorAuthorizationService_ChangedItem;
          // Invoked once directly with null arguments so the current role is shown at start, not
          // only after the first change.
          DallaNorAuthorizationService_ChangedItem(this, null);
          GetService<IDallaNorCommonFunctionsService>().ConfirmAndAdjustTracingLoglevel(MessageService);
          // Handed-over credentials replace the stored user and password only when both are
          // non-empty, and they are written before ConnectToDatabase is called.
          if (!string.IsNullOrEmpty(_loginUserName) && !string.IsNullOrEmpty(_loginPassWord))
          {
            settingdsDto.MiveniaUser = _loginUserName;
            settingdsDto.MiveniaPassword = _loginPassWord;
          }
          GetService<IDallaNorCommonFunctionsService>().ConnectToDatabase();
          // Person selection and event search stay disabled until PersonListChanged finds at least
          // one person.
          GetCommand(CommandNames.PersonSelectCommand).Status = CommandStatus.Disabled;
          GetCommand(CommandNames.SearchEventCommand).Status = CommandStatus.Disabled;
          _personService.PersonListChanged -= PersonListChanged;
          _personService.PersonListChanged += PersonListChanged;
          // every dialog of the navigation tree is made once, and the home page becomes the current
          // dialog, before anything of the start can show a box
          ShowAllDialogs();
          // The start file is opened only after all dialogs exist, so loading it can update them.
          OpenStartFile(m_FileToOpen);
          Application.Instanz.NetworkConnectionAvailability.Ping();
          DialogResizing.ApplyFor(this);
          RestoreInfoPanelState();
          RestoreNavigationTreeState();
          RestoreHideRibbon();
          RestoreModuleVisibility();
          // Limits for recent files and history lengths are taken from the settings read at the
          // start of FormLoad.
          FileNames.RecentFilesMaxCount = settingdsDto.MaxCountRecentFiles;
          DialogManagerBase.Instanz.MaxStepsInHistory = settingdsDto.MaxStepcountDialogHistory;
          _personService.MaxItemsInHistory = settingdsDto.MaxStepcountPersonHistory;
          GetCommand(CommandNames.ShowInNavigationTreeCommand).Status = CommandStatus.Disabled;
          GetCommand(CommandNames.PersonOpenCommand).Status = CommandStatus.Disabled;
          // Ticks every 600 milliseconds from now on, because it is created enabled and never
          // stopped here.
          _showDialogInfoTimer = new Timer { Interval = 600, Enabled = true };
          _showDialogInfoTimer.Tick += ShowDialogInfoTimerTick;
          Themes.ChangingTo += SwitchToTheme;
          // Subscribing to ChangingTo before the first ChangeTo means the person theme is applied
          // to the ribbon through SwitchToTheme.
          new Themes(ThemeOfTabPage, TabPageOfTheme).ChangeTo(_mainRibbon, Theme.Person);
          // Each history and navigation control gets a hover text in the info panel, and every one
          // of them clears that text on mouse leave.
          tsBtnDialogHistory.MouseHover += HistoryItemToolStripBtn_MouseHover;
          tsBtnDialogBack.MouseHover += BackItemToolStripBtnStep_MouseHover;
          tsBtnDialogForward.MouseHover += ForwardItemToolStripBtnStep_MouseHover;
          historyToolStripMenuItem.MouseHover += HistoryMenuItem_MouseHover;
          backToolStripMenuItem.MouseHover += BackMenuItem_MouseHover;
          forwardToolStripMenuItem.MouseHover += ForwardMenuItem_MouseHover;
          backOrForwardPersonToolStripMenuItem.MouseHover += PersonHistoryMenuItem_MouseHover;
          cboPersonHistory.MouseHover += ToolStripComboBox_MouseHover;
          tsBtnDialogHistory.MouseLeave += InfoPanelStepDescriptionClear;
          tsBtnDialogBack.MouseLeave += InfoPanelStepDescriptionClear;
          tsBtnDialogForward.MouseLeave += InfoPanelStepDescriptionClear;
          historyToolStripMenuItem.MouseLeave += InfoPanelStepDescriptionClear;
          backToolStripMenuItem.MouseLeave += InfoPanelStepDescriptionClear;
          forwardToolStripMenuItem.MouseLeave += InfoPanelStepDescriptionClear;
          backOrForwardPersonToolStripMenuItem.MouseLeave += InfoPanelStepDescriptionClear;
          cboPersonHistory.MouseLeave += InfoPanelStepDescriptionClear;
          // Close and migration flags start cleared for the new session.
          _hauptdialog_Should_Close = false;
          _hauptdialog_Closed = false;
          _hauptdialog_Is_Closing = false;
          _hauptdialog_Is_MigratingDatabase = false;
          tsBtnDialogHistory.Checked = false;
          SetPersonTabImages();
        }
      }
    }

    #endregion

    #region info panel step descriptions

    /// <summary>
    /// Static handlers are possible because MessageService is a static member, so it must be set in
    /// FormLoad before any hover occurs.
    /// </summary>
    private static void ForwardItemToolStripBtnStep_MouseHover(object sender, EventArgs e)
    {
      MessageService.InfoPanelStepDescription(InfoPanelTexts.DialogForward);
    }

    private static void BackItemToolStripBtnStep_MouseHover(object sender, EventArgs e)
    {
      MessageService.InfoPanelStepDescription(InfoPanelTexts.DialogBack);
    }

    private static void HistoryItemToolStripBtn_MouseHover(object sender, EventArgs e)
    {
      MessageService.InfoPanelStepDescription(InfoPanelTexts.DialogHistory);
    }

    private void ToolStripComboBox_MouseHover(object sender, EventArgs e)
    {
      // These handlers cast CurrentPerson to IPersonData and read its Name; without a current
      // person an empty name is used.
      MessageService.InfoPanelStepDescriptionFormat(InfoPanelTexts.PersonHistorySelection, CurrentPersonName());
    }

    /// <summary>
    /// Returns an empty name when no person is selected; a current person that does not implement
    /// IPersonData makes the cast throw InvalidCastException.
    /// </summary>
    private string CurrentPersonName()
    {
      var person = _personService.CurrentPerson;
      return person != null ? ((IPersonData)person).Name : string.Empty;
    }

    private void PersonHistoryMenuItem_MouseHover(object sender, EventArgs e)
    {
      MessageService.InfoPanelStepDescriptionFormat(InfoPanelTexts.PersonBackOrForward, CurrentPersonName());
    }

    private void ForwardMenuItem_MouseHover(object sender, EventArgs e)
    {
      MessageService.InfoPanelStepDescriptionFormat(InfoPanelTexts.PersonForward, CurrentPersonName());
    }

    private void BackMenuItem_MouseHover(object sender, EventArgs e)
    {
      MessageService.InfoPanelStepDescriptionFormat(InfoPanelTexts.PersonBack, CurrentPersonName());
    }

    private void HistoryMenuItem_MouseHover(object sender, EventArgs e)
    {
      MessageService.InfoPanelStepDescriptionFormat(InfoPanelTexts.PersonHistory, CurrentPersonName());
    }

    private static void InfoPanelStepDescriptionClear(object sender, EventArgs e)
    {
      MessageService.InfoPanelStepDescriptionClear();
    }

    #endregion

    #region window state

    private void RestoreWindowState()
    {
      using (LogManager.GetTracer())
      {
        // Holding Shift while the window is shown skips the restore, so it opens with its designer
        // bounds; SaveWindowState checks the same key at close and then leaves the stored bounds
        // untouched.
        if ((ModifierKeys & Keys.Shift) != 0)
        {
          return;
        }

        string initialLocation = Settings.Default.InitialLocation;
        // The stored text is "x,y,width,height"; for example "100,50,800,600" gives location
        // (100,50) and size 800x600, two parts keep the current Size, and one part gives location
        // (0,0); a non-number makes int.Parse throw.
        string[] parts = string.IsNullOrEmpty(initialLocation) ? new string[0] : initialLocation.Split(',');
        // Maximized takes precedence, so stored bounds are not applied; they still hold the normal
        // bounds saved from RestoreBounds.
        if (Settings.Default.InitMaximized)
        {
          WindowState = FormWindowState.Maximized;
          return;
        }

        if (parts.Any())
        {
          var location = parts.Length >= 2 ? new Point(int.Parse(parts[0]), int.Parse(parts[1])) : new Point(0, 0);
          var size = parts.Length >= 4 ? new Size(int.Parse(parts[2]), int.Parse(parts[3])) : Size;
          DesktopBounds = new Rectangle(location, size);
        }
      }
    }

    private void SaveWindowState()
    {
      using (LogManager.GetTracer())
      {
        if ((ModifierKeys & Keys.Shift) != 0)
        {
          return;
        }

        var location = Location;
        var size = Size;
        // While maximized or minimized, Location and Size describe that state, so the normal-state
        // bounds are taken from RestoreBounds instead.
        if (WindowState != FormWindowState.Normal)
        {
          location = RestoreBounds.Location;
          size = RestoreBounds.Size;
        }

        int[] bounds = { location.X, location.Y, size.Width, size.Height };
        // Written as four comma-separated integers, the format RestoreWindowState parses.
        Settings.Default.InitialLocation = string.Join(",", bounds.Select(value => value.ToString()).ToArray());
        Settings.Default.InitMaximized = WindowState == FormWindowState.Maximized;
        Settings.Default.Save();
      }
    }

    private void RestoreNavigationTreeState()
    {
      using (LogManager.GetTracer())
      {
        // Only hiding is restored, because the tree is shown by default.
        if (!Settings.Default.NavigationTreeShown)
        {
          _leftPanelSplitContainer.Panel1Collapsed = true;
          toggleShowNavigationTreeToolStripMenuItem.Checked = false;
        }
      }
    }

    private void SaveNavigationTreeState()
    {
      using (LogManager.GetTracer())
      {
        Settings.Default.NavigationTreeShown = toggleShowNavigationTreeToolStripMenuItem.Checked;
        Settings.Default.Save();
      }
    }

    private void RestoreHideRibbon()
    {
      using (LogManager.GetTracer())
      {
        // The stored flag is the inverse of the menu strip's visibility, and the look-and-feel
        // switch runs only when the flag is false.
        if (!Settings.Default.ShowRibbon)
        {
          OnChangeLookAndFeel(true);
        }
      }
    }

    private void SaveShowRibbon()
    {
      using (LogManager.GetTracer())
      {
        Settings.Default.ShowRibbon = !_menuStrip.Visible;
        Settings.Default.Save();
      }
    }

    private void RestoreInfoPanelState()
    {
      using (LogManager.GetTracer())
      {
        if (!Settings.Default.InfoPanelShown)
        {
          toggleShowInfoPanelToolStripMenuItem.Checked = false;
          // The manager flag is reset and only the active dialog's info panel is minimized,
          // provided that dialog implements IInfoPanelDialog.
          DialogManager.Instance.InfoPanelIsMinimized = false;
          var infoPanelDialog = DialogManager.Instance.ActiveDialog as IInfoPanelDialog;
          if (infoPanelDialog != null)
          {
            infoPanelDialog.MinimizeInfoPanel(true);
          }
        }
      }
    }

    private static void SaveInfoPanelState()
    {
      using (LogManager.GetTracer())
      {
        // Stored as the inverse of the manager's minimized flag, the value RestoreInfoPanelState
        // checks at the next start.
        Settings.Default.InfoPanelShown = !DialogManager.Instance.InfoPanelIsMinimized;
        Settings.Default.Save();
      }
    }

    private void RestoreModuleVisibility()
    {
      using (LogManager.GetTracer())
      {
        if (!Settings.Default.ShowModules)
        {
          // Only hiding is restored, because the modules tool strip is visible by default.
          HideModules();
        }
      }
    }

    private void SaveModuleVisibility()
    {
      using (LogManager.GetTracer())
      {
        Settings.Default.ShowModules = modulesToolStrip.Visible;
        Settings.Default.Save();
      }
    }

    #endregion

    #region OnDragDrop

    private void OnDragDrop(object sender, DragEventArgs e)
    {
      using (LogManager.GetTracer())
      {
        #region get filename

        var filename = DragHelper.GetFilename(e);
        // Only files whose extension equals FileNames.PfyExtension are opened, compared with
        // case-sensitive string equality; any other drop is ignored.
        if (Path.GetExtension(filename) == FileNames.PfyExtension)
        {
          OpenFile(filename);
        }

        #endregion
      }
    }
    #endregion

    #region OnDragEnter

    private static void OnDragEnter(object sender, DragEventArgs e)
    {
      using (LogManager.GetTracer())
      {
        #region check filename

        var filename = DragHelper.GetFilename(e);
        // A null file name or a different extension refuses the drop, so OnDragDrop is reached
        // only for accepted files.
        e.Effect = ((filename != null) && (Path.GetExtension(filename) == FileNames.PfyExtension)) ? DragDropEffects.Copy : DragDropEffects.None;

        #endregion
      }
    }

    #endregion

    #region OnGridMouseDown

    private void OnGridMouseDown(object sender, MouseEventArgs e)
    {
      using (LogManager.GetTracer())
      {
        #region check datasource and get person

        var grid = sender as DataGridView;
        // The assertion flags a sender that is not a grid, and the null check then returns, in
        // case assertions do not stop execution.
        Assert.AssertNotNull(grid, "DataGridView expected");
        if (grid == null)
        {
          return;
        }

        // Only a left-button press starts a drag.
        if ((e.Button & MouseButtons.Left) != MouseButtons.Left)
        {
          return;
        }

        var x = grid.HitTest(e.X, e.Y);
        var rowIndex = x.RowIndex;
        // HitTest reports a negative row index for headers and empty grid space, so those clicks
        // are ignored.
        if (rowIndex < 0)
        {
          return;
        }

        if (rowIndex >= grid.Rows.Count)
        {
          return;
        }

        // Only rows bound to a person can be dragged; the record is kept in _draggedRecord, and
        // DoDragDrop blocks until the drag ends.
        if (!(grid.Rows[rowIndex].DataBoundItem is IPerson))
        {
          return;
        }

        _draggedRecord = (IPerson)grid.Rows[rowIndex].DataBoundItem;
        grid.DoDragDrop(_draggedRecord, DragDropEffects.Move);

        #endregion
      }
    }

    #endregion

    #region focus

    private void Hauptdialog_Activated(object sender, EventArgs e)
    {
      // Each time the window is activated, focus goes to the dialog panel.
      _DialogPanel.Focus();
    }

    #endregion

    #endregion

    #region ribbon

    /// <summary>
    /// The ribbon control of the main dialog
    /// </summary>
    internal Ribbon RibbonControl
    {
      get
      {
        return _mainRibbon;
      }
    }

    #endregion

    #region from IToolStripStrip

    /// <summary>
    /// Adds the toolstrip to the hauptdialog
    /// </summary>
    /// <param name="strip">ToolStrip to add</param>
    public void AddToolstrip(ToolStrip strip)
    {
      using (this.FreezeControls())
      {
        // Controls stay frozen while the fixer arranges the strip over the left and right
        // containers together with m_ToolStrips.
        using (var fixer = ToolStripContainerFixer.Get(_toolstripContainerLeft, _toolstripContainerRight, m_ToolStrips))
        {
          fixer.Add(strip);
        }
      }
    }

    /// <summary>
    /// Adds the entire list of toolstrips
    /// </summary>
    /// <param name="lstStrips">List with ToolStrips to be added</param>
    public void AddToolstrips(List<ToolStrip> lstStrips)
    {
      using (this.FreezeControls())
      {
        using (ToolStripContainerFixer accu = ToolStripContainerFixer.Get(_toolstripContainerLeft, _toolstripContainerRight, m_ToolStrips))
        {
          // The stack reverses the list, so strips are added from last to first: [A, B, C] is
          // added as C, B, A.
          Stack<ToolStrip> stack = new Stack<ToolStrip>();
          foreach (ToolStrip strip in lstStrips)
          {
            stack.Push(strip);
          }
          while (stack.Count > 0)
          {
            accu.Add(stack.Pop());
          }
        }
      }
    }

    /// <summary>
    /// Removes the toolstrip from the hauptdialog
    /// </summary>
    /// <param name="strip">ToolStrip to remove</param>
    public void RemoveToolstrip(ToolStrip strip)
    {
      using (this.FreezeControls())
      {
        using (var fixer = ToolStripContainerFixer.Get(_toolstripContainerLeft, _toolstripContainerRight, m_ToolStrips))
        {
          fixer.Remove(strip);
        }
      }
    }

    /// <summary>
    /// Removes the entire list of toolstrips
    /// </summary>
    /// <param name="lstStrips">List with ToolStrips to be removed</param>
    public void RemoveToolstrips(List<ToolStrip> lstStrips)
    {
      using (this.FreezeControls())
      {
        using (var fixer = ToolStripContainerFixer.Get(_toolstripContainerLeft, _toolstripContainerRight, m_ToolStrips))
        {
          // Strips are removed in list order within one freeze and fixer scope.
          foreach (ToolStrip strip in lstStrips)
          {
            fixer.Remove(strip);
          }
        }
      }
    }

    #endregion

    #region from IMenuService

    /// <summary>
    /// Adds a Menucommand to the menustrip
    /// </summary>
    /// <param name="menuItem">MenuItem</param>
    public void AddMenuStrip(ToolStripMenuItem menuItem)
    {
      using (LogManager.GetTracer())
      {
        // The item is made visible before it moves; a branch added again after RemoveMenuStrip
        // becomes visible again this way.
        menuItem.Visible = true;
        // the branch leaves the dialog's own menu strip first, which would otherwise go on placing it
        menuItem.Owner?.Items.Remove(menuItem);
        //Add an entire menu-branch
        _menuStrip.Items.Add(menuItem);
      }
    }

    /// <summary>
    /// Removes a MenuCommand from the menustrip
    /// </summary>
    /// <param name="menuItem">MenuItem</param>
    public void RemoveMenuStrip(ToolStripMenuItem menuItem)
    {
      using (LogManager.GetTracer())
      {
        // The branch is hidden and taken off the main menu strip, but not returned to any former
        // owner.
        menuItem.Visible = false;
        //remove the entire menu-branch
        _menuStrip.Items.Remove(menuItem);
      }
    }
    #endregion

    #region event reactions

    #region dialog person or family opened only possible if person or persons available

    private void PersonListChanged()
    {
      // The tree view is refreshed only while the person tab is selected.
      if (_dialogTabControl.SelectedTab == _personTabPage)
      {
        UpdateTreeView();
      }
      // Both commands are enabled exactly when the person list has at least one entry.
      bool personAvailable = _personService.PersonList.Any();
      GetCommand(CommandNames.PersonSelectCommand).Status = personAvailable ? CommandStatus.Enabled : CommandStatus.Disabled;
      GetCommand(CommandNames.SearchEventCommand).Status = personAvailable ? CommandStatus.Enabled : CommandStatus.Disabled;
    }

    #endregion

    #region on splitter moved, update width of left panel content and show the panel if it was hidden
    private void ContainerMainSplitterMoved(object sender, SplitterEventArgs e)
    {
      _mainSplitContainer.Panel1.Refresh();
      _mainSplitContainer.Panel2.Refresh();
    }
    private void ContainerLeftPanelSplitterMoved(object sender, SplitterEventArgs e)
    {
      // The fix-up runs only when the main splitter is closer than 80 pixels to the left edge.
      if (_mainSplitContainer.SplitterDistance >= 80)
      {
        return;
      }
      _leftPanelSplitContainer.Visible = false;
      var splitterDistanceHorizontal = _mainSplitContainer.SplitterDistance;
      // The splitter is moved to 350 for a moment so the navigation tree takes the panel's wider
      // width, then moved back; for example, a splitter at 50 goes to 350 for the resize and
      // returns to 50, with the panel hidden meanwhile.
      _mainSplitContainer.SplitterDistance = 350;
      _navigationTreeDialog.Width = _leftPanelSplitContainer.Panel1.Width;
      _leftPanelSplitContainer.Refresh();
      _navigationTreeDialog.Refresh();
      _mainSplitContainer.SplitterDistance = splitterDistanceHorizontal;
      _leftPanelSplitContainer.Visible = true;
    }
    #endregion


    #region draw tree node

    private static void _treeViewLocations_DrawNode(object sender, DrawTreeNodeEventArgs e)
    {
      // Default drawing is kept, and only the text colour follows the selection state.
      e.DrawDefault = true;
      e.Node.ForeColor = e.Node.IsSelected ? SystemColors.HighlightText : SystemColors.ControlText;
    }

    #endregion

    #region DallaNorAuthorizationService

    private void DallaNorAuthorizationService_ChangedItem(object sender, EventArgs e)
    {
      using (LogManager.GetTracer())
      {
        using (LogManager.GetTracer())
        {
          // The role is read again on every change, logged, and shown in the ribbon label; the
          // text-module access level also logs a warning.
          string roleName = Application.Instanz.GetRootService<IDallaNorAuthorizationService>().CurrentUserRole;
          log.Info("Role:" + roleName);
          if (roleName == PrivilegeNames.AccessLevelTextBausteine)
            log.Warn("AccessLevel.Textbausteine kann eliminiert werden, weil Fallback nicht Viewer sondern Contributor");
          tsLblCurrentRoleInRibbon.Text = roleName;
          return;
        }
      }
    }
    #endregion
    #endregion

  }

}
