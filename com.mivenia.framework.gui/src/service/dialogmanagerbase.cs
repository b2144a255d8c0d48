using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.navigation;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.dialog.Bausteine;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.service.interfaces;
using System.ComponentModel;

namespace com.mivenia.framework.gui.service
{
    public abstract class DialogManagerBase : IHierarchyManager, IHierarchyProvider
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DialogManagerBase));
        public event InfoPanelSizeChangeEvent InfoPanelSizeChanged;
        public void OnInfoPanelSizeChanged(bool isMinimized)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (InfoPanelSizeChanged != null)
                {
                    InfoPanelSizeChanged(isMinimized);
                }
            }
        }

        public event DialogEnablingChangedEvent DialogEnablingChanged;
        public void OnDialogEnablingChanged(string dialogName, bool bEnabled)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (DialogEnablingChanged != null)
                {
                    DialogEnablingChanged(dialogName, bEnabled);
                }
            }
        }

        public event ServiceRegistered ServiceRegisteredEvent;
        private void OnServiceRegistered(String name)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (ServiceRegisteredEvent != null)
                {
                    ServiceRegisteredEvent(name);
                }
            }
        }

        public event DirtyChangedEvent CurrentDialogDirtyChanged;
        private void OnCurrentDialogDirtyChanged(bool canUndo, bool canRedo)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (CurrentDialogDirtyChanged != null)
                {
                    CurrentDialogDirtyChanged(canUndo, canRedo);
                }
            }
        }

        public event DialogPositionChangedEvent CurrentDialogPositionChanged;
        private void OnCurrentDialogPositionChanged()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (CurrentDialogPositionChanged != null)
                {
                    CurrentDialogPositionChanged();
                }
            }
        }

        public event ChangedEventHandler<DialogNavigationItem> NavigationHistoryChanged;
        private void OnNavigationHistoryChanged(HistoryChangedArgs<DialogNavigationItem> args)
        {
            if (NavigationHistoryChanged != null)
            {
                NavigationHistoryChanged(args);
            }
        }

        /// <summary>
        /// Zugriff auf die einzige DialogManagerBase-Instanz
        /// </summary>
        public static DialogManagerBase Instanz
        {
            get
            {
                if (_instance == null)
                {
                    throw new Exception("Dialogverwalter noch nicht instantiiert.");
                }

                return _instance;
            }
        }

        protected DialogManagerBase()
        {
            using (LogManager.GetTracer(Logger))
            {
                _instanceIdGenerator = new DefaultInstanceIdGenerator();
                _hierarchyManager = new DefaultHierarchyManager();
                TheServiceManager = new DefaultDialogServiceManager(_hierarchyManager);
                _commandManager = new DefaultCommandManager(_hierarchyManager);
                _instance = this;
                TheServiceManager.ServiceRegisteredEvent += TheServiceRegisteredEventFired;
                _navigationHistory.Changed += OnNavigationHistoryChanged;
            }
        }

        private void TheServiceRegisteredEventFired(string serviceName)
        {
            using (LogManager.GetTracer(Logger))
            {
                OnServiceRegistered(serviceName);
            }
        }

        #region IDialogCommandProvider-Methoden
        /// <summary>
        /// neuen Command registrieren (wird gemeinsam für alle Komponenten durchgeführt, die DialogCommandManager
        /// implementieren werden)
        /// </summary>
        /// <param name="providerId"></param>
        /// <param name="cmd"></param>
        public void RegisterCommand(Id providerId, Command cmd)
        {
            using (LogManager.GetTracer(Logger))
            {
                _commandManager.RegisterCommand(providerId, cmd);
            }
        }

        /// <summary>
        /// bereits registrierten Command wieder abmelden (wird gemeinsam für alle Komponenten durchgeführt, die DialogCommandManager
        /// implementieren werden)
        /// </summary>
        /// <param name="providerId"></param>
        /// <param name="cmd"></param>
        public void UnregisterCommand(Id providerId, Command cmd)
        {
            using (LogManager.GetTracer(Logger))
            {
                _commandManager.UnregisterCommand(providerId, cmd);
            }
        }

        public bool HasCommandInHierarchy(Id providerId, string commandName)
        {
            using (LogManager.GetTracer(Logger))
            {
                return _commandManager.HasCommandInHierarchy(providerId, commandName);
            }
        }

        public Command FindCommandInHierarchy(Id providerId, string commandName)
        {
            using (LogManager.GetTracer(Logger))
            {
                return _commandManager.FindCommandInHierarchy(providerId, commandName);
            }
        }

        public bool HasCommandDirect(Id providerId, string commandName)
        {
            using (LogManager.GetTracer(Logger))
            {
                return _commandManager.HasCommandDirect(providerId, commandName);
            }
        }

        public Command GetCommandDirect(Id providerId, string commandName)
        {
            using (LogManager.GetTracer(Logger))
            {
                return _commandManager.GetCommandDirect(providerId, commandName);
            }
        }
        #endregion

        #region IDialogServiceProvider-Methoden
        public void RegisterService<TService>(Id providerId, TService serviceInstance)
        {
            using (LogManager.GetTracer(Logger))
            {
                TheServiceManager.RegisterService(providerId, serviceInstance);
            }
        }

        public void UnregisterService<TService>(Id providerId, TService serviceInstance)
        {
            using (LogManager.GetTracer(Logger))
            {
                TheServiceManager.UnregisterService(providerId, serviceInstance);
            }
        }

        public bool HasServiceInHierarchy<TService>(Id id)
        {
            using (LogManager.GetTracer(Logger))
            {
                return TheServiceManager.HasServiceInHierarchy<TService>(id);
            }
        }

        public TService FindServiceInHierarchy<TService>(Id id)
        {
            using (LogManager.GetTracer(Logger))
            {
                return TheServiceManager.FindServiceInHierarchy<TService>(id);
            }
        }

        public bool HasServiceDirect<TService>(Id id)
        {
            using (LogManager.GetTracer(Logger))
            {
                return TheServiceManager.HasServiceDirect<TService>(id);
            }
        }

        public TService GetServiceDirect<TService>(Id id)
        {
            using (LogManager.GetTracer(Logger))
            {
                return TheServiceManager.GetServiceDirect<TService>(id);
            }
        }


        public bool HasService<TService>()
        {
            using (LogManager.GetTracer(Logger))
            {
                // In den Anwenderprojekten funktioniert das mit HasServiceInHierarchy nicht
                // korrekt, weil im indirekt aufgerufenen RootNodePath stattdessen _hierarchyManager.RootNodes aufgerufen wird,
                // das ist befüllt in DialogMaker aber nicht in allen Anwenderprojekten

                // jedenfall reicht im anderem Code die Abfrage als null-check des Dialogs hier völlig aus

                if (_mainDialog != null)
                {
                    return TheServiceManager.HasServiceDirect<TService>(_mainDialog.Id);
                }

                return false;
            }
        }

        public TService GetService<TService>()
        {
            using (LogManager.GetTracer(Logger))
            {
                return TheServiceManager.GetServiceDirect<TService>(_mainDialog.Id);
            }
        }

        public bool IsKnownId(Id id)
        {
            using (LogManager.GetTracer(Logger))
            {
                return TheServiceManager.IsKnownId(id);
            }
        }
        #endregion

        #region factory internal
        private static DialogFactory Factory
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return DialogFactory.DialogFactoryInstance;
                }
            }
        }

        protected DialogRegistry Registry
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return DialogRegistry.DialogRegistryInstanz;
                }
            }
        }

        /// <summary>
        /// Liefert eine Collection mit den Namen der den DialogMaker registrierten Dialoge.
        /// </summary>
        public string[] RegisteredDialogs
        {
            get { return DialogFactory.DialogFactoryInstance.RegisteredDialogs; }
        }

        /// <summary>
        /// Zugriff auf den ServiceManager.
        /// </summary>
        public IDialogServiceManager ServiceManager
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return TheServiceManager;
                }
            }
        }

        /// <summary>
        /// Zugriff auf den CommandManager.
        /// </summary>
        public IDialogCommandManager CommandManager
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _commandManager;
                }
            }
        }

        /// <summary>
        /// Stellt die registrierte ImageList zur Verfügung.
        /// </summary>
        public ImageList LstImages
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return ListImages;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    ListImages = value;
                }
            }
        }

        /// <summary>
        /// This property indicates if there is any more forward item in the history stack that is enabled
        /// </summary>
        public bool HasNextDialog
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    foreach (DialogNavigationItem item in _navigationHistory.ForwardItems)
                    {
                        // Forward items whose dialog has been disabled are skipped, so this is
                        // true only while at least one later history entry can still be shown; an
                        // empty forward stack gives false.
                        if (Registry.IsDialogEnabled(item.Dialog))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        public bool HasPrevDialog
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // check if there would be some item on the back stack that is enabled
                    foreach (DialogNavigationItem item in _navigationHistory.BackItems)
                    {
                        // As with HasNextDialog, disabled dialogs on the back stack do not count;
                        // the loop stops at the first enabled one.
                        if (Registry.IsDialogEnabled(item.Dialog))
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        /// <summary>
        /// This property returns the current dialog
        /// </summary>
        public DialogBase CurrentDialog
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _currentDialog;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _currentDialog = value;
                }
            }
        }

        /// <summary>
        /// Wenn CurrentDialog ein EmbeddedDialog ist, wird der kapselnde Dialog geliefert.
        /// Ansonsten wird ein evtl vorhandener InfoPanelDialog geliefert.
        /// Damit kann man auch bei einem EmbeddedDialog oder InfoPanelDialog direkt auf die Eigenschaften
        /// des kapselnden Dialogs zugreifen.
        /// </summary>
        public DialogBase CurrentDialogCore
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Whenever a current dialog is set, its EmbeddedDialog is returned here and
                    // the EmbeddedDialog cast below is reached only with a null current dialog, so
                    // the cast then yields null and the method returns null.
                    if (_currentDialog != null)
                    {
                        return _currentDialog.EmbeddedDialog;
                    }

                    // Reached only when _currentDialog is null, so ed is null and the result is
                    // _currentDialog itself, which is null.
                    EmbeddedDialog ed = _currentDialog as EmbeddedDialog;
                    return ed != null ? ed.EnclosedDialog : _currentDialog;
                }
            }
        }


        //Nr der Navigationsschritte o(zulässig 1-20)
        public int MaxStepsInHistory
        {
            get { return _navigationHistory.MaxCount; }
            set { _navigationHistory.MaxCount = value; }
        }
        #endregion

        #region factory external - Dialogverwaltung
        /// <summary>
        /// Enables or Disables the specified dialog (identified by the dialog instance).
        /// </summary>
        /// <param name="dlg">the dialog to enable or disable</param>
        /// <param name="bEnable">Indicates if the dialog should be enabled or disabled</param>
        public void EnableDialog(DialogBase dlg, bool bEnable)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (Registry.EnableDialog(dlg, bEnable))
                {
                    string name = Registry.DialogName(dlg);
                    OnDialogEnablingChanged(name, bEnable);
                }
            }
        }

        /// <summary>
        /// Enables or Disables one or all dialogs given a specified dialog name
        /// If the name is invalid no dialog will be affected
        /// </summary>
        /// <param name="dlgName">Name of the dialog to enable/disable, if string.Empty is given the last dialog created with this name will be enabled/disabled</param>
        /// <param name="bEnable">Indicates if the dialog should be enabled or disabled</param>
        public void EnableDialog(string dlgName, bool bEnable)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (Registry.EnableDialog(dlgName, bEnable))
                {
                    OnDialogEnablingChanged(dlgName, bEnable);
                }
            }
        }

        /// <summary>
        /// indicates wheter or not a given dialog is enabled 
        /// Dialogs that are not registered are always enabled
        /// </summary>
        /// <param name="dlg">the dialog to inspect</param>
        /// <returns></returns>
        public bool IsDialogEnabled(DialogBase dlg)
        {
            using (LogManager.GetTracer(Logger))
            {
                return Registry.IsDialogEnabled(dlg);
            }
        }

		public string GetDialogName(System.Type t)
        {
            using (LogManager.GetTracer(Logger))
            {
                return Factory.RegisteredName(t);
            }
		}

        public string GetDialogName(DialogBase dialog)
        {
            using (LogManager.GetTracer(Logger))
            {
                return Registry.DialogName(dialog);
            }
        }
        #endregion

        #region factory external - Dialogerzeugung
        /// <summary>
        /// Trägt eine Type-Klasse und den Stringschlüssel (bei Vorhandensein eines resource-Schlüssels resourcenname/resourceschlüssel) in die Factory ein.
        /// Ein zweiter Versuch mit demselben Schlüssel schlägt mit einer Exception fehl.
        /// Damit beim Bau des dialogmaker.dll die Factoryregistrierung stattfinden kann, muss
        /// eine Klasse mit _FactoryRegistration stattfinden. Diese wird während des Baus in eine dialogmaker.dll
        /// registriert.
        /// </summary>
        /// <param name="t">Class-Type, die registriert werden soll</param>
        /// <param name="key">Schlüssel für die Registrierung</param>
        protected void RegisterDialog(System.Type t, string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                Factory.RegisterDialog(t, key);
            }
        }

        /// <summary>
        /// Instantiiert alle Dialoge, die in der Factory stehen und mit dem übergebenen key registriert sind.
        /// Werden Dialoge erzeugt, für die es kein VisualInheritance gibt, kommt eine Fehlermeldung.
        /// </summary>
        /// <param name="key">Der bestehende Schlüssel in der die jeweiligen Dialoge eingefügt werden</param>
        /// <returns></returns>
        protected DialogBase InternCreateDialog(string key)
        {
            using (LogManager.GetTracer(Logger))
            {
                //wenn der dialog bereits erzeugt und in der factory eingetragen ist
                return Factory.ContainsDialog(key) ? Factory.CreateDialog(key) : DefaultDialog;
            }
        }

        /// <summary>
        /// Erzeugt eine Dialog mit einer image- und textbox links.
        /// </summary>
        /// <param name="dlgNew">Der Dialog, der erweitert werden soll.</param>
        /// <param name="id">Die id, mit der der Dialog in der Factory versehen werden soll.</param>
        /// <param name="caption">Der Dialogname, der in der imagebox(h??)-Textbox stehen soll.</param>
        /// <param name="help">Der Helptext, der in der Textbox stehen soll.</param>
        /// <param name="resourceId">Die resourceId .. lässt sie noch als string zu (wahrscheinlich ist es ein eFeldname)</param>
        /// <returns>Ein DialogMaker-Dialog</returns>
        protected DialogBase CreateInfoPanelDialog(DialogBase dlgNew, string id, string caption, string help, string resourceId)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The resourceId looks up an image in LstImages, so LstImages must be assigned
                // before any info panel dialog is created; ImageList returns null for a missing
                // key rather than throwing.
                DialogBase dlg = new InfoPanelDialog(dlgNew, caption, help,
                                                         LstImages.Images[resourceId]);
                // Registry.RegisterDialog asserts that neither this instance nor this name is
                // already registered, so calling this twice with the same id fails on the second
                // call.
                Registry.RegisterDialog(dlg, id);
                ((IInfoPanelDialog)dlg).InfoPanelSizeChange += DialogManagerBaseMaximizeStatusChanged;
                return dlg;
            }
        }

        private void DialogManagerBaseMaximizeStatusChanged(bool isMaximized)
        {
            using (LogManager.GetTracer(Logger))
            {
                OnInfoPanelSizeChanged(isMaximized);
            }
        }

        /// <summary>
        /// Erzeugt eine Dialog mit einer image- und textbox links.
        /// </summary>
        /// <param name="id">Die id, mit der der Dialog in der Factory versehen werden soll.</param>
        /// <param name="caption">Der Dialogname, der in der imagebox(h??)-Textbox stehen soll.</param>
        /// <param name="help">Der Helptext, der in der Textbox stehen soll.</param>
        /// <param name="resourceId">Die resourceId .. lässt sie noch als string zu (wahrscheinlich ist es ein eFeldname)</param>
        /// <returns>Ein DialogMaker-Dialog</returns>
        protected DialogBase CreateInfoPanelDialog(string id, string caption, string help, string resourceId)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Unlike the overload taking dlgNew, the inner dialog is built through the
                // factory, so an unregistered id yields DefaultDialog wrapped in the info panel.
                DialogBase dlg = new InfoPanelDialog(InternCreateDialog(id), caption, help,
                                                         LstImages.Images[resourceId]);
                Registry.RegisterDialog(dlg, id);
                ((IInfoPanelDialog)dlg).InfoPanelSizeChange += DialogManagerBaseMaximizeStatusChanged;
                return dlg;
            }
        }

        /// <summary>
        /// Erzeugt einen einfachen Dialog (ein WinFormular). Der übergebene id wird in die DialogMaker-Dialoglist eingetragen.
        /// </summary>
        /// <param name="id">Die id, mit der der Dialog in der Factory versehen werden soll.</param>
        /// <returns>Ein DialogMaker-Dialog</returns>
        protected DialogBase CreateSimpleDialog(string id)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The created dialog is registered under the same id it was built from; a second
                // call with that id trips the registry's duplicate-name assertion.
                DialogBase dlg = InternCreateDialog(id);
                Registry.RegisterDialog(dlg, id);
                return dlg;
            }
        }

        /// <summary>
        /// Erzeugt einen Dialog mit mehreren Seiten (Wizards).
        /// </summary>
        /// <param name="idDialog">Dieser Name wird unter dem der Wizards in die dialoglist eingetragen.</param>
        /// <param name="wizards">Collection mit Dialogreferenzzen auf erzeugte Dialoge, die als Wizardseiten fungieren.</param>
        /// <param name="steps">Collection mit Stepbuttonnamen, die den Wizardseitenwechsel steuern.</param>
        /// <param name="descriptions">Collection mit Beschreibungtexten die bei jedem steps im Infobereich erscheinen.</param>
        /// <param name="wizardbarseparator">Trennzeichen, dass die steps-Beschriftungen voneinander trennt.</param>
        /// <param name="resIdCaption">Caption resourceid für Wizarddialog.</param>
        /// <param name="resIdDescription">Description-resourceid für Wizarddialog.</param>
        /// <param name="iconResourceId">resourceid für ein Icon-Image, das im Infobereich angezeigt werden soll.</param>
        /// <returns></returns>
        protected WizardDialog CreateWizardDialog(string idDialog, DialogBase[] wizards, string[] steps, string[] descriptions, string wizardbarseparator,
                                                         string resIdCaption, string resIdDescription, string iconResourceId)
        {
            using (LogManager.GetTracer(Logger))
            {
                // The icon comes from LstImages, so the image list must be set before a wizard is
                // created.
                WizardDialog dlg = new WizardDialog(wizards, steps, descriptions, wizardbarseparator,
                                                        resIdCaption, resIdDescription, LstImages.Images[iconResourceId]);
                Registry.RegisterDialog(dlg, idDialog);
                ((IInfoPanelDialog)dlg).InfoPanelSizeChange += DialogManagerBaseMaximizeStatusChanged;
                return dlg;
            }
        }

        /// <summary>
        /// Adds a given dialog to the session history stack, and Sets the Current Dialog
        /// </summary>
        /// <param name="dialog">a dialog instance</param>
        public void AddToDialogHistory(DialogBase dialog)
        {
            using (LogManager.GetTracer(Logger))
            {
                DialogNavigationItem item = new DialogNavigationItem(dialog);
                // Adding goes through the navigation history, which raises its Changed event and
                // so NavigationHistoryChanged before the current dialog is switched.
                _navigationHistory.Add(item);
                // The dialog becomes current only after it is in the history, so ActiveDialog and
                // CurrentDialog agree once CurrentDialogPositionChanged fires.
                SetCurrentDialog(dialog);
            }
        }

        public void SetDialogHistoryContext(object context)
        {
            // Without a current history entry the context is dropped silently.
            if (_navigationHistory.CurrentItem != null)
            {
                _navigationHistory.CurrentItem.Context = context;
            }
        }

        /// <summary>
        /// Moves the dialog history stack to the a given direction (forward / backwards) for a given amount of steps
        /// </summary>
        /// <param name="backwards">if true it goes backwards in the stack, if false it goes forwards</param>
        /// <param name="steps">pecifies the amount of steps a operation should perform</param>
        public void GotoDialogHistory(bool backwards, int steps)
        {
            DialogNavigationItem item = null;
            // A step count larger than the available back or forward items leaves the position
            // unchanged instead of moving partway; for example, with 2 back items, steps = 3 does
            // nothing.
            if (steps <= (backwards ? _navigationHistory.BackItems : _navigationHistory.ForwardItems).Count())
            {
                // Unlike PrevDialog and NextDialog, this moves by raw positions and does not skip
                // disabled dialogs.
                item = backwards ? _navigationHistory.GoBackwardSteps(steps) : _navigationHistory.GoForwardSteps(steps);
            }

            // A null item means nothing moved, so the current dialog and its events are left as
            // they were.
            if (item != null)
            {
                SetCurrentDialog(item.Dialog);
            }
        }

        /// <summary>
        /// Sets the current (active) and verifies if the given dialog is dirty the CurrentDialog changes will be listened for
        /// </summary>
        /// <param name="dialog">the new current dialog</param>
        private void SetCurrentDialog(DialogBase dialog)
        {
            // Only dialogs implementing IDirty report undo/redo state; others become current
            // without a DirtyChanged subscription.
            var prevDlg = _currentDialog as IDirty;
            if (prevDlg != null)
            {
                prevDlg.DirtyChanged -= OnDirtyChanged;
            }
            var dlg = dialog as IDirty;
            if (dlg != null)
            {
                // The handler is removed first, so each dialog holds at most one subscription
                // and only the current dialog drives CurrentDialogDirtyChanged.
                dlg.DirtyChanged -= OnDirtyChanged;
                dlg.DirtyChanged += OnDirtyChanged;
            }
            _currentDialog = dialog;

            // Raised on every switch, including when the same dialog is set again.
            OnCurrentDialogPositionChanged();
        }
        private void OnDirtyChanged(bool canUndo, bool canRedo)
        {
            using (LogManager.GetTracer(Logger))
            {
                OnCurrentDialogDirtyChanged(canUndo, canRedo);
            }
        }

        /// <summary>
        /// Zum Ändern / Speichern der Dialoge müssen alle offenen Dialoge zuerst gefragt werden,
        /// ob es in Ordnung ist zu schließen.
        /// Dafür ist nach jedem Formular der Befehl CloseDialog nötig.
        /// Dafür gibt es PrepareAllDialogsForClosing(2006-06716):
        /// Prüft alle offenen Dialoge mit der Funktion CancelDialog, ob geschlossen werden kann.
        /// </summary>
        /// <returns>True, wenn alle Dialoge abgefragt wurden und geschlossen werden können.</returns>
        public bool PrepareAllDialogsForClosing()
        {
            //teste alle dialoge ab, ob überall gespeichert werden kann
            foreach (DialogBase dlg in _navigationHistory.AllItems.Select(it => it.Dialog).Distinct().ToList())
            {
                var dlgCloser = dlg as ICancel;
                // Dialogs without ICancel cannot refuse and count as closable.
                if (dlgCloser == null)
                {
                    continue;
                }

                bool dlgCanBeClosed;
                // CancelDialog returning true means this dialog allows closing; its out value is
                // not used here.
                if (dlgCloser.CancelDialog(false, out dlgCanBeClosed))
                {
                    continue;
                }

                // The first refusing dialog stops the check; later dialogs are not asked, and the
                // save context is marked as failed before false is returned.
                SaveContext.Fail();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Der CloseDialog-Befehl, der im Formularserver für die Umsetzung der OnClosing-Methode benötigt wird.
        /// </summary>
        public void CloseAllDialogs(CancelEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                //schließe alle dialoge, wenn nicht übersprungen wird
                foreach (DialogBase dlg in _navigationHistory.AllItems.Select(it => it.Dialog))
                {
                    dlg.Close();
                    // A single dialog that cancels its closing is enough to cancel the whole
                    // close; the loop still goes on to close the remaining dialogs.
                    if (dlg.CancelledClosing)
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Wrapper um Dialog.Close und UnRegisterDialog
        /// </summary>
        /// <param name="dlgName"></param>
        public void CloseDialog(string dlgName)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Unknown names are ignored rather than reported.
                if (Registry.ContainsDialog(dlgName))
                {
                    // GetDialog can create a dialog if the name is enabled and unregistered; since
                    // ContainsDialog was just checked, the registered instance is returned here.
                    DialogBase dlg = GetDialog(dlgName);
                    dlg.Close();
                    // The registry is cleared by dlgName, the key the dialog was registered under.
                    DialogRegistry.DialogRegistryInstanz.UnRegisterDialog(dlgName);
                }
            }
        }

        /// <summary>
        /// Liefert die ViewId zu einem Dialognamen.
        /// </summary>
        /// <param name="dlgName">Name des Dialogs. Wird -leer- übergeben, wird der letzte Dialogname, der erzeugt wurde, zurückgeliefert.</param>
        public DialogInstanceId GetIdForDialogName(string dlgName)
        {
            using (LogManager.GetTracer(Logger))
            {
                // An unregistered name or a null entry gives null instead of throwing.
                if (Registry.TryGetValue(dlgName, out var dlg) && dlg != null)
                {
                    return dlg.EmbeddedDialog.Id;
                }
                return null;
            }
        }

        /// <summary>
        /// Erzeugt (falls nötig) und liefert die Instanz eines Dialogs. Gegebenenfalls müssen passende
        /// Parameter/ Kontext zusätzlich übergeben werden (für den Formularserver z.Bsp.ViewParam-Objekt).
        /// </summary>
        /// <param name="dlgName">Name des Dialogs. Wird -leer- übergeben, wird der letzte Dialogname, der erzeugt wurde, zurückgeliefert.</param>
        /// <returns>Der Dialog-Objekt (Anzeigestruktur) des Formulars</returns>
        public DialogBase GetEmbeddedDialog(string dlgName)
        {
            // A disabled dialog is treated as absent and null is returned; an unregistered name
            // counts as enabled but then fails the lookup, also giving null.
            if (Registry.IsDialogEnabled(dlgName)
                && Registry.TryGetValue(dlgName, out var dlg))
            {
                return dlg.EmbeddedDialog;
            }
            return null;
        }

        /// <summary>
        /// Erzeugt (falls nötig) und liefert die Instanz eines Dialogs. Gegebenenfalls müssen passende
        /// Parameter/ Kontext zusätzlich übergeben werden (für den Formularserver z.Bsp.ViewParam-Objekt).
        /// </summary>
        /// <param name="dlgName">Name des Dialogs. Wird -leer- übergeben, wird der letzte Dialogname, der erzeugt wurde, zurückgeliefert.</param>
        /// <returns>Der Dialog-Objekt des Formulars</returns>
        public DialogBase GetDialog(string dlgName)
        {
            using (LogManager.GetTracer(Logger))
            {
                // This starts as the current dialog, but TryGetValue below sets dlg to null
                // whenever the name is not registered, so that starting value is kept only when
                // the dialog is disabled.
                DialogBase dlg = _currentDialog;

                // TryGetValue runs only for enabled names; for a disabled registered name the
                // current dialog is returned instead of the requested one.
                if (Registry.IsDialogEnabled(dlgName) && (!Registry.TryGetValue(dlgName, out dlg)))
                {
                    // Creation is left to the derived class; whatever it returns is not registered
                    // here.
                    dlg = CreateDialog(dlgName);
                }

                // A pending minimize state set through InfoPanelIsMinimized is pushed to all info
                // panels the first time an info panel dialog is fetched;
                // MinimizeInfoPanelInAllDialogs then clears the pending flag.
                if (_needsInfoPanelMinimizeUpdate && dlg is IInfoPanelDialog)
                {
                    MinimizeInfoPanelInAllDialogs(_infoPanelIsMinimized, null);
                }
                return dlg;
            }
        }

        /// <summary>
        /// Called by GetDialog for enabled names that have no registered instance yet.
        /// </summary>
        protected abstract DialogBase CreateDialog(string dlgName);

        /// <summary>
        /// Holt den nächsten DialogMakerDialog im Infopanel-Verlauf.
        /// </summary>
        public DialogNavigationItem PrevDialog(int nrOfSteps)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Steps count from 1, the nearest back entry. A disabled dialog at exactly
                // nrOfSteps gives null instead of moving on to the next enabled one; nrOfSteps 0
                // or less always gives null.
                int step = 1;
                foreach (DialogNavigationItem item in _navigationHistory.BackItems)
                {
                    if (step == nrOfSteps && Registry.IsDialogEnabled(item.Dialog))
                    {
                        return item;
                    }
                    step++;
                }
                return null;
            }
        }

        /// <summary>
        /// Holt den nächsten DialogMakerDialog im Infopanel-Verlauf.
        /// </summary>
        public DialogNavigationItem NextDialog(int nrOfSteps)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Same counting as PrevDialog over the forward items: step 1 is the next entry,
                // and a disabled dialog at that position gives null.
                int step = 1;
                foreach (DialogNavigationItem item in _navigationHistory.ForwardItems)
                {
                    if (step == nrOfSteps && Registry.IsDialogEnabled(item.Dialog))
                    {
                        return item;
                    }
                    step++;
                }
                return null;
            }
        }

        /// <summary>
        /// Popups nest: the most recently shown one is on top and is the active popup.
        /// </summary>
        private readonly Stack<InfoPanelPopup> _currentPopUps = new Stack<InfoPanelPopup>();
        public InfoPanelPopup ActivePopUp
        {
            // With no open popup this is null, so ActiveDialog falls back to the history.
            get { return _currentPopUps.Count > 0 ? _currentPopUps.Peek() : null; }
            set
            {
                // Setting a popup pushes it and setting null pops the top one; the value given is
                // not compared to the top, and setting null with no open popup throws
                // InvalidOperationException from Stack.Pop.
                if (value != null)
                {
                    _currentPopUps.Push(value);
                }
                else
                {
                    _currentPopUps.Pop();
                }
            }
        }

        private readonly NavigationHistory<DialogNavigationItem> _navigationHistory =
            new NavigationHistory<DialogNavigationItem>();

        /// <summary>
        /// Liefert den aktiven bzw. sichtbaren Dialog
        /// falls ein PopUp vorhanden und sichtbar ist wird dieser zurückgegeben ansonsten der aktuell sichtbare Dialog
        /// falls keine von beiden existiert wird null zurückgegeben.
        /// </summary>
        public DialogBase ActiveDialog
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    // An open popup always takes precedence over the history's current dialog.
                    if (ActivePopUp != null)
                    {
                        return ActivePopUp;
                    }
                    // This follows the history position, which can differ from CurrentDialog if
                    // CurrentDialog was set directly through its setter.
                    return _navigationHistory.CurrentItem != null ? _navigationHistory.CurrentItem.Dialog : null;
                }
            }
        }

        public DialogBase MainDialog
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _mainDialog;
                }
            }
            set
            {
                using (LogManager.GetTracer(Logger))
                {
                    _mainDialog = value;
                }
            }
        }

        public void ClearHistory()
        {
            using (LogManager.GetTracer(Logger))
            {
                _navigationHistory.Clear();
            }
        }

        public int HistoryCount
        {
            get { return _navigationHistory.Count; }
        }

        /// <summary>
        /// Setzt den Modus der Infopanels (minimiert / maximiert) für alle Infopanel-Dialoge,
        /// so dass sie alle synchron angezeigt werden und danach automatisch aneinander gebunden
        /// sind.
        /// Das durch ihn ausgelöste OnMinimizeStatusChanged-Ereignis gilt in der Ereignisbehandlung als
        /// "abgeleitet" und löst deswegen kein weiteres Abschalten der Ereignisberarbeitung aus.
        /// </summary>
        /// <param name="isMinimized">True, wenn das Infopanel minimiert ist.</param>
        /// <param name="excludeDialog">Der Dialog, der nicht "umgestellt" werden soll.</param>
        public void MinimizeInfoPanelInAllDialogs(bool isMinimized, IInfoPanelDialog excludeDialog)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Minimizing a panel can raise its size event, which may call back here; the flag
                // stops that re-entry from looping through all dialogs again.
                if (_isMinimizing)
                {
                    return;
                }

                _isMinimizing = true;
                // The state is stored first so that GetDialog sees it as applied and does not
                // trigger the update again.
                _infoPanelIsMinimized = isMinimized;
                _needsInfoPanelMinimizeUpdate = false;
                foreach (DialogBase dlg in Registry.Dialogs)
                {
                    // The excluded dialog is usually the one whose panel already changed, so it is
                    // not set a second time.
                    if (dlg is IInfoPanelDialog && dlg != excludeDialog)
                    {
                        (dlg as IInfoPanelDialog).MinimizeInfoPanel(isMinimized);
                    }
                }

                // This reset is not in a finally block, so an exception from one dialog leaves
                // _isMinimizing set and all later calls return at once.
                _isMinimizing = false;
            }
        }

        protected internal virtual string NextInstanceId
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _instanceIdGenerator.GetNewUniqueInstanceId();
                }
            }
        }

        public void PrintHierarchy()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Only the root and section markers are logged; child nodes are visited
                // recursively but not written out.
                List<Id> rootNodes = _hierarchyManager.RootNodes;
                Logger.Debug("Hierarchie der Root-Servicenodes, Anzahl: " + rootNodes.Count.ToString(System.Globalization.CultureInfo.InvariantCulture));
                foreach (Id rootId in rootNodes)
                {
                    Logger.Debug("--- ROOT NODE BEGIN ---");
                    PrintHierarchy(rootId);
                    Logger.Debug("--- ROOT NODE END ---");
                }
            }
        }

        /// <summary>
        /// This recurses without a visited set, so a cycle in the hierarchy would recurse until the
        /// stack overflows.
        /// </summary>
        public void PrintHierarchy(Id i)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (Id childId in _hierarchyManager.GetChildren(i))
                {
                    PrintHierarchy(childId);
                }
            }
        }

        public virtual DialogInstanceId ReserveId(string dialogId)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Every call takes a fresh instance id from the generator, so reserving the same
                // dialogId twice gives two distinct ids.
                return new DialogInstanceId(dialogId, NextInstanceId);
            }
        }

        /// <summary>
        /// Adds a root node to the hierarchie.
        /// </summary>
        /// <param name="rootId">the node to add as root node</param>
        public void AddRoot(Id rootId)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Debug("Hirarchy Root angelegt: " + rootId);
                _hierarchyManager.AddRoot(rootId);
            }
        }

        /// <summary>
        /// Removes a root node from the hierarchy.
        /// </summary>
        /// <param name="rootId">the node to remove</param>
        public void RemoveRoot(Id rootId)
        {
            using (LogManager.GetTracer(Logger))
            {
                _hierarchyManager.RemoveRoot(rootId);
            }
        }

        /// <summary>
        /// Adds a child node to a given parent node.
        /// </summary>
        /// <param name="parentId">the parent node</param>
        /// <param name="childId">the child node to add</param>
        public void AddChild(Id parentId, Id childId)
        {
            using (LogManager.GetTracer(Logger))
            {
                Logger.Debug("Hirarchy Child angelegt: " + childId + " von Parent: " + parentId);
                _hierarchyManager.AddChild(parentId, childId);
            }
        }

        /// <summary>
        /// Removes a child from a given parent node in the hierarchy.
        /// </summary>
        /// <param name="parentId">the parent node</param>
        /// <param name="childId">the child node to remove</param>
        public void RemoveChild(Id parentId, Id childId)
        {
            using (LogManager.GetTracer(Logger))
            {
                _hierarchyManager.RemoveChild(parentId, childId);
            }
        }

        /// <summary>
        /// returns true, if the node is known in the tree
        /// </summary>
        /// <param name="id">the id of the node to check</param>
        public bool IsKnownNode(Id id)
        {
            using (LogManager.GetTracer(Logger))
            {
                return _hierarchyManager.IsKnownNode(id);
            }
        }

        /// <summary>
        /// returns the list of children for a given parent id
        /// Note, that this list can contain additional nodes that are not downwards inheriting
        /// </summary>
        /// <param name="parentId">the id of the parent owning the children</param>
        /// <returns>a List of istances, never returns null</returns>
        public List<Id> GetChildren(Id parentId)
        {
            using (LogManager.GetTracer(Logger))
            {
                return _hierarchyManager.GetChildren(parentId);
            }
        }

        /// <summary>
        /// returns the parent for a given child id
        /// </summary>
        public Id GetParentForChild(Id id)
        {
            using (LogManager.GetTracer(Logger))
            {
                return _hierarchyManager.GetParentForChild(id);
            }
        }


        public List<Id> RootNodes
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _hierarchyManager.RootNodes;
                }
            }
        }

        public bool InfoPanelIsMinimized
        {
            get { return _infoPanelIsMinimized; }
            set
            {
                _infoPanelIsMinimized = value;
                // Only marks the state as pending; panels are updated later, when GetDialog next
                // returns an info panel dialog or MinimizeInfoPanelInAllDialogs is called.
                _needsInfoPanelMinimizeUpdate = true;
            }
        }

        public void AddHierarchyProviderListener(IHierarchyProviderListener listener)
        {
            using (LogManager.GetTracer(Logger))
            {
                _hierarchyManager.AddHierarchyProviderListener(listener);
            }
        }

        public void RemoveHierarchyProviderListener(IHierarchyProviderListener listener)
        {
            using (LogManager.GetTracer(Logger))
            {
                _hierarchyManager.RemoveHierarchyProviderListener(listener);
            }
        }
        #endregion

        public IDisposable NavigationContext()
        {
            // The returned object is meant to be disposed so that the nesting counter goes back
            // down; each NavigationContext call should be paired with a Dispose.
            return new NavigationContext(this);
        }

        /// <summary>
        /// Liefert true falls dialogmaker.Instance.NavigationContext() genestet ist.
        /// </summary>
        public bool InNavigationContext()
        {
            // The counter supports nesting: two open contexts give 2, and this stays true until
            // both are reset.
            return _navigationContext > 0;
        }

        internal void SetNavigationContext()
        {
            _navigationContext++;
        }

        internal void ResetNavigationContext()
        {
            // There is no lower bound; an extra reset makes the counter negative and
            // InNavigationContext false even after a new context is opened.
            _navigationContext--;
        }

        #region DialogFactory
        /// <summary>
        /// Diese Klasse kümmert sich um die an Klassennamen gebundene, parameterlose Instanziierung
        /// von DialogBase Derivaten. Hinter jedem Formularnamen steht ein Formularobjekt,
        /// so dass jedes Formular nur genau einmal erzeugt wird.
        /// </summary>
        private class DialogFactory
        {
            /// <summary>
            /// der Name der Formulare und die Type-Objekten der Formulare, die registriert wurden
            /// </summary>
            private readonly Dictionary<string, System.Type> _registeredDialogs = new Dictionary<string, System.Type>();

            private DialogFactory()
            { }

            private static DialogFactory _dialogFactoryInstance;

            /// <summary>
            /// Liefert (bzw erzeugt) die (einzige) FormularFactory-Instanz.
            /// Und natürlich sind die Formulare in ihr registriert... logisch ;-)
            /// </summary>
            public static DialogFactory DialogFactoryInstance
            {
                get
                {
                    using (LogManager.GetTracer(Logger))
                    {
                        // Lazily created without locking; this relies on all access happening on
                        // the UI thread.
                        return _dialogFactoryInstance ?? (_dialogFactoryInstance = new DialogFactory());
                    }
                }
            }

            /// <summary>
            /// Liefert eine Collection mit den Namen der den DialogFactory registrierten Dialoge.
            /// </summary>
            public string[] RegisteredDialogs
            {
                get
                {
                    using (LogManager.GetTracer(Logger))
                    {
                        string[] dlgnames = new string[_registeredDialogs.Count];
                        _registeredDialogs.Keys.CopyTo(dlgnames, 0);
                        return dlgnames;
                    }
                }
            }

            /// <summary>
            /// Gibt den vergebene Name zum übergebenen Object bzw. der Type-Referenz und wendet die Factory
            /// auf diese Name an. Vorher muss ein Registrierung mit RegisterDialog(object o, string key) erfolgt sein.
            /// Wird eine Object (auch als Oberbegriff Type) übergeben, das nicht registriert wurde, erfolgt eine Exception.
            /// </summary>
            /// <param name="t">Der Type, dessen registrierter Name zurückgeliefert wird.</param>
            /// <returns>Ein Schlüssel, der registriert wurde</returns>
            public string RegisteredName(System.Type t)
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Guards the linear search below; for a type registered under several keys,
                    // the first key found by enumeration is returned.
                    if (_registeredDialogs.ContainsValue(t))
                    {
                        foreach (string name in _registeredDialogs.Keys)
                        {
                            if (_registeredDialogs[name] == t)
                            {
                                return name;
                            }
                        }
                    }

                    Logger.Error("Type " + t + " not registered in Dialogfactory!");
                    throw new Exception("Type " + t + " not registered in Dialogfactory!");
                }
            }

            /// <summary>
            /// Liefert true wenn der key existiert, also schon ein Service/Dialog unter diesem Namen erstellt wurde
            /// </summary>
            /// <param name="key">der namentliche Schlüssel, der registriert ist worden.</param>
            /// <returns>true, falls der Schlüssel schon registriert wurde.</returns>
            public bool ContainsDialog(string key)
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _registeredDialogs.ContainsKey(key);
                }
            }

            /// <summary>
            /// Trägt eine Type-Klasse und den Stringschlüssel (bei Vorhandensein eines resource-Schlüssels resourcenname/resourceschlüssel) in die Factory ein.
            /// Ein zweiter Versuch mit demselben Schlüssel schlägt mit einer Exception fehl.
            /// Damit beim Bau des dialogmaker.dll die Factoryregistrierung stattfinden kann, muss
            /// eine Klasse mit _FactoryRegistration stattfinden. Diese wird während des Baus in eine dialogmaker.dll
            /// registriert.
            /// </summary>
            /// <param name="t">Class-Type, die registriert werden soll</param>
            /// <param name="key">Schlüssel für die Registrierung</param>
            public void RegisterDialog(System.Type t, string key)
            {
                using (LogManager.GetTracer(Logger))
                {
                    // Keys must be unique; the indexer below would otherwise silently replace the
                    // type.
                    if (_registeredDialogs.ContainsKey(key))
                    {
                        throw new Exception("Der Dialog " + key + " ist bereits registriert.");
                    }

                    _registeredDialogs[key] = t;
                }
            }

            /// <summary>
            /// Erzeugt einen registrierten Dialog aus der Factory.
            /// </summary>
            /// <param name="key">namentlicher Schlüssel, der bei RegisterDialog benutzt wurde.
            /// Kann auch eine resource-Schlüssel-Referenz vom Typ ressource/key sein.</param>
            /// <returns>Der erstellte Dialog</returns>
            public DialogBase CreateDialog(string key)
            {
                using (LogManager.GetTracer(Logger))
                {
                    if (!_registeredDialogs.ContainsKey(key))
                    {
                        throw new Exception("Der Dialog " + key + " ist nicht registriert.");
                    }

                    // Activator needs a public parameterless constructor, so registered types
                    // without one fail here at creation time, not at registration.
                    return (DialogBase)Activator.CreateInstance(_registeredDialogs[key]);
                }
            }
        }
        #endregion
        #region DialogRegistry
        /// <summary>
        /// Verwaltet die Dialogverwaltung innerhalb des DialogMakers. Diese Liste enthält
        /// Referenzen der Instanzen von erzeugten Dialogen zu einem in der Factory registrierten Schlüssel.
        /// Darüber hinaus kann auch ein Dialog einem beliebigen, anderen Schlüssel zugewiesen werden.
        /// In diesem Fall muss sichergestellt werden, dass der Dialog eine eindeutige bzw. überschreibbare
        /// Referenz zu dem jeweiligen DialogBase-Derivat zugewiesen bekommt.
        /// </summary>
        protected class DialogRegistry
        {
            /// <summary>
            /// die Instanklisten aller Dialoge bzw. die vergeben-den-Names-Liste, die Eindeutigkeit der Namen sicherstellt
            /// uns zugiech als Schlüssen fungiert
            /// </summary>
            private readonly Dictionary<string, DialogBase> _dialogs = new Dictionary<string, DialogBase>();

            /// <summary>
            /// For faster access, it is indexed by the dialog name
            /// </summary>
            private readonly Dictionary<DialogBase, string> _dialogNames = new Dictionary<DialogBase, string>();

            /// <summary>
            /// All Dialogs that are not enabled are in this Dictionary with false as value
            /// Dialogs not enabled are not cancelled (not saved)
            /// </summary>
            private readonly Dictionary<DialogBase, bool> _dialogEnabling = new Dictionary<DialogBase, bool>();

            protected DialogRegistry()
            { }

            private static DialogRegistry _dialogRegistryInstance;

            /// <summary>
            /// Liefert (bzw erzeugt) die (einzige) FormularRegistry-Instanz.
            /// </summary>
            public static DialogRegistry DialogRegistryInstanz
            {
                get
                {
                    using (LogManager.GetTracer(Logger))
                    {
                        return _dialogRegistryInstance ?? (_dialogRegistryInstance = new DialogRegistry());
                    }
                }
            }

            /// <summary>
            /// registriert einen Dialog unter einem angegebenen Schlüssel in die Verwaltung ein
            /// verwirft alle schon registrierten Dialoge mit dem übergebenen Namen oder der übergebenen Instanz!
            /// </summary>
            /// <param name="dlg">die Dialog-Instanz</param>
            /// <param name="name">der namentliche Schlüssel, unter dem der Dialog gefunden wird</param>
            public void RegisterDialog(DialogBase dlg, string name)
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertNotNull(dlg, "dlg");
                    Assert.AssertNotEmpty(name, "name");
                    // The two dictionaries are kept as a one-to-one mapping between name and
                    // instance; these asserts reject both a second name for the same dialog and a
                    // second dialog for the same name.
                    Assert.AssertFalse(_dialogs.ContainsValue(dlg), "der übergebene Dialog ist bereits registriert");
                    Assert.AssertFalse(_dialogNames.ContainsValue(name), "der übergebene Name ist bereits für einen anderen Dialog vergeben");

                    _dialogs[name] = dlg;
                    _dialogNames[dlg] = name;
                }
            }

            /// <summary>
            /// gibt einen Formularnamen wieder frei
            /// Aktuell wird nur der Name-Wert wieder freigegeben! Der Dialog-Wert bleibt
            /// bestehen.
            /// </summary>
            public void UnRegisterDialog(string name)
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertNotEmpty(name, "name");
                    // The check is against _dialogNames values, the names, so the lookup by
                    // _dialogs[name] on the next line matches it.
                    Assert.AssertTrue(_dialogNames.ContainsValue(name), "der übergebene Name ist nicht für einen Dialog vergeben");

                    // Both directions of the mapping are removed, but any entry in _dialogEnabling
                    // for this dialog stays behind.
                    _dialogNames.Remove(_dialogs[name]);
                    _dialogs.Remove(name);
                }
            }

            /// <summary>
            /// stellt fest, ob der übergebene Name schon registriert wurde
            /// </summary>
            /// <param name="name">der namentliche Schlüssel des Dialogs</param>
            /// <returns>TRUE, wenn der Name registriert wurde, ansonsten FALSE</returns>
            public bool ContainsDialog(string name)
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _dialogs.ContainsKey(name);
                }
            }

            /// <summary>
            /// Enables or Disables the specified dialog (identified by the dialog instance).
            /// </summary>
            /// <param name="dlg">the dialog to enable or disable</param>
            /// <param name="bEnable">Indicates if the dialog should be enabled or disabled</param>
            public bool EnableDialog(DialogBase dlg, bool bEnable)
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertTrue(_dialogs.ContainsValue(dlg), "Dialog existiert nicht");
                    // True is returned, and the event raised by the caller, only on a real change
                    // or on the first explicit setting; setting the same value again returns
                    // false.
                    if (_dialogEnabling.ContainsKey(dlg) && _dialogEnabling[dlg] != bEnable
                        || !_dialogEnabling.ContainsKey(dlg))
                    {
                        _dialogEnabling[dlg] = bEnable;
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// Enables or Disables one or all dialogs given a specified dialog name
            /// If the name is invalid no dialog will be affected
            /// </summary>
            /// <param name="dlgName">Name of the dialog to enable/disable, if string.Empty is given the last dialog created with this name will be enabled/disabled</param>
            /// <param name="bEnable">Indicates if the dialog should be enabled or disabled</param>
            public bool EnableDialog(string dlgName, bool bEnable)
            {
                using (LogManager.GetTracer(Logger))
                {
                    // An unknown name fails the assertion instead of being ignored, even though
                    // the public comment on the caller says otherwise.
                    Assert.AssertTrue(_dialogs.ContainsKey(dlgName), "Dialog existiert nicht");
                    DialogBase dlg = _dialogs[dlgName];
                    if (_dialogEnabling.ContainsKey(dlg) && _dialogEnabling[dlg] != bEnable
                        || !_dialogEnabling.ContainsKey(dlg))
                    {
                        _dialogEnabling[dlg] = bEnable;
                        return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// indicates wheter or not a given dialog is enabled 
            /// Dialogs that are not registered are always enabled
            /// </summary>
            /// <param name="dlg">the dialog to inspect</param>
            /// <returns></returns>
            public bool IsDialogEnabled(DialogBase dlg)
            {
                using (LogManager.GetTracer(Logger))
                {
                    Assert.AssertNotNull(dlg, "dlg");
                    // A dialog with no explicit setting counts as enabled.
                    return _dialogEnabling.ContainsKey(dlg) ? _dialogEnabling[dlg] : true;
                }
            }

            /// <summary>
            /// indicates wheter or not a given dialog is enabled 
            /// Dialogs that are not registered are always enabled
            /// </summary>
            /// <param name="dlgName">the dialog to inspect</param>
            /// <returns></returns>
            public bool IsDialogEnabled(string dlgName)
            {
                using (LogManager.GetTracer(Logger))
                {
                    if (ContainsDialog(dlgName))
                    {
                        DialogBase dlg = _dialogs[dlgName];
                        return IsDialogEnabled(dlg);
                    }

                    // Unregistered names count as enabled, which is what lets GetDialog create
                    // them.
                    return true;
                }
            }
            public string DialogName(DialogBase dialog)
            {
                using (LogManager.GetTracer(Logger))
                {
                    // The dictionary indexer throws KeyNotFoundException for a dialog that is not
                    // registered.
                    return _dialogNames[dialog];
                }
            }

            public bool TryGetValue(string name, out DialogBase dlg)
            {
                return _dialogs.TryGetValue(name, out dlg);
            }

            public List<DialogBase> Dialogs
            {
                get
                {
                    using (LogManager.GetTracer(Logger))
                    {
                        // A copy is returned so callers can iterate while dialogs are registered
                        // or removed.
                        List<DialogBase> dlgList = new List<DialogBase>();
                        foreach (DialogBase dlg in _dialogs.Values)
                        {
                            dlgList.Add(dlg);
                        }

                        return dlgList;
                    }
                }
            }
        }
        #endregion

        #region private fields
        private static DialogManagerBase _instance;
        private DialogBase _currentDialog;
        protected ImageList ListImages;
        protected DialogBase DefaultDialog;
        private DialogBase _mainDialog;

        private readonly IInstanceIdGenerator _instanceIdGenerator;
        private readonly IHierarchyManager _hierarchyManager;
        protected IDialogServiceManager TheServiceManager;
        private readonly IDialogCommandManager _commandManager;

        private bool _isMinimizing;
        // ReSharper disable once InconsistentNaming
        private bool _infoPanelIsMinimized;
        private bool _needsInfoPanelMinimizeUpdate;

        private int _navigationContext;
        #endregion
    }
}
