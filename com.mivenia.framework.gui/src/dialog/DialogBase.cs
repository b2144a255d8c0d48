/*
 * Base form for the application's dialogs. Each instance joins the node tree kept by
 * DialogManagerBase under a lazily reserved Id, registers its commands and services on that node,
 * and looks them up upward from it. On load, the subclass first creates its commands in
 * AddCommands. Methods marked with CommandHandlerAttribute are then wired to those commands,
 * language changes are hooked once, and some link labels are resized. Dispose undoes these
 * hookups. Network online-state changes from the application are re-raised as OnlineStateChanged
 * on the UI thread. Plain tooltips share one ToolTip; help, error, warning and info hints get one
 * ToolTip per icon.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.command.adapter;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.framework.gui.dialog
{
    /// <summary>
    /// Basisformular aller Dialoge: Knoten in der Dialoghierarchie des DialogManagerBase, Träger der
    /// Kommandos und Dienste dieses Knotens, Sprachwechsel, Tooltips und Hinweiszählungen.
    /// </summary>
    public class DialogBase : Form, IDialog, IAuthorized
    {
        /// <summary>
        /// Shared by all dialogs; it traces OnLoad and warns about handler methods whose command
        /// cannot be found.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DialogBase));

        /// <summary>
        /// Shared by every dialog. The ResourceManager getter fills it from the application's root
        /// services while it is null, and the setter can replace it.
        /// </summary>
        private static IResourceManager _resourceManager;

        /// <summary>
        /// Bildschlüssel der Sprachflaggen: IsoKeyPrefix + ISO-Code in Großbuchstaben + IsoKeySuffix.
        /// </summary>
        public const string IsoKeyPrefix = "Flag";
        public const string IsoKeySuffix = "";

        /// <summary>
        /// Reserved on the first read of Id and then kept, so every hierarchy call of one instance
        /// addresses the same node.
        /// </summary>
        private DialogInstanceId _id;
        private readonly ToolTip _toolTip = new ToolTip();
        /// <summary>
        /// Created per icon on first use by ApplyAdviceTip. Because each kind has its own ToolTip,
        /// one control can carry a help, error, warning and info hint at the same time.
        /// </summary>
        private readonly Dictionary<ToolTipIcon, ToolTip> _adviceTips = new Dictionary<ToolTipIcon, ToolTip>();
        /// <summary>
        /// Each handler attached by CollectCommands is stored with its command, so
        /// UncollectCommands can detach exactly these delegates again.
        /// </summary>
        private readonly List<KeyValuePair<Command, EventHandler>> _collectedHandlers = new List<KeyValuePair<Command, EventHandler>>();
        /// <summary>
        /// Commands whose adapter CollectCommands replaced; UncollectCommands restores their base
        /// adapter and empties this list.
        /// </summary>
        private readonly List<Command> _overloadedCommands = new List<Command>();
        /// <summary>
        /// Prevents a second subscription when OnLoad runs again, and tells Dispose whether there
        /// is a subscription to remove.
        /// </summary>
        private bool _languageHooked;

        /// <summary>
        /// Vom Dialog beobachtete Kontrollen und die dabei gefundenen TabControls (SimpleDialog füllt beide).
        /// </summary>
        protected List<Control> LstWatchedControls = new List<Control>();
        protected List<TabControl> LstTabControls = new List<TabControl>();

        #region Events

        public event CountErrorsChangedEvent CountErrorsChanged;
        public event CountWarningsChangedEvent CountWarningsChanged;
        public event CountInfosChangedEvent CountInfosChanged;
        public event DialogShownEvent DialogShown;
        public event DialogAfterShownEvent DialogAfterShown;
        public event DialogHiddenOrClosedEvent DialogHiddenOrClosed;
        public event OnlineStateChangedEvent OnlineStateChanged;

        /// <summary>
        /// Raised only when someone listens. The dialog is passed along so a listener attached to
        /// several dialogs can tell which one changed its count.
        /// </summary>
        protected void OnCountErrorsChanged(DialogBase d, int nErrors)
        {
            if (CountErrorsChanged != null)
            {
                CountErrorsChanged(d, nErrors);
            }
        }

        protected void OnCountWarningsChanged(DialogBase d, int nWarnings)
        {
            if (CountWarningsChanged != null)
            {
                CountWarningsChanged(d, nWarnings);
            }
        }

        protected void OnCountInfosChanged(DialogBase d, int nInfos)
        {
            if (CountInfosChanged != null)
            {
                CountInfosChanged(d, nInfos);
            }
        }

        #endregion

        public DialogBase()
        {
            // The subscription is skipped in the designer and before an application instance
            // exists. Dispose removes it under the same InstanzAssigned check.
            if (!IsRunningInDesigner && Application.InstanzAssigned)
            {
                Application.Instanz.NetworkConnectionAvailability.OnlineStateChangedEvent += NetworkOnlineStateChanged;
            }
        }

        #region statische Dienste

        public static bool IsRunningInDesigner => DesignerEnvironment.IsRunningInDesigner;

        /// <summary>
        /// Ohne eigene Zuweisung gilt der Ressourcenverwalter der Anwendung.
        /// </summary>
        public static IResourceManager ResourceManager
        {
            get
            {
                // The lookup is retried on every read until it succeeds, so a read made before the
                // root service is registered returns null, and a later read returns the service.
                // Assigning null makes the next read fetch it again.
                if (_resourceManager == null && Application.InstanzAssigned && Application.Instanz.HasRootService<IResourceManager>())
                {
                    _resourceManager = Application.Instanz.GetRootService<IResourceManager>();
                }
                return _resourceManager;
            }
            set { _resourceManager = value; }
        }

        public static IMessageService MessageService { get; set; }

        public static void ShowOnlineHelp(string topic)
        {
            XMessageBoxForm.ShowOnlineHelp(topic);
        }

        #endregion

        #region Eigenschaften

        public DialogInstanceId Id
        {
            // The first read reserves an Id keyed by the runtime type's full name, so two
            // instances of one dialog class ask for the same name. The ??= style assignment keeps
            // the first Id for all later reads.
            get { return _id ?? (_id = DialogManagerBase.Instanz.ReserveId(GetType().FullName)); }
        }

        /// <summary>
        /// Der zusammengesetzte Dialog (InfoPanel-, Wizard-Dialog), der diesen Dialog enthält.
        /// </summary>
        public DialogBase ComplexParent { get; set; }

        /// <summary>
        /// Der Dialog darüber: der zusammengesetzte Dialog, sonst der Hauptdialog, unter dem alle Dialoge hängen (EnsureKnownNode).
        /// </summary>
        public virtual DialogBase ParentDialog
        {
            // The main dialog itself returns null. For example, a dialog D without ComplexParent
            // under main dialog M returns M, while M returns null.
            get { return ComplexParent ?? (DialogManagerBase.Instanz.MainDialog == this ? null : DialogManagerBase.Instanz.MainDialog); }
        }

        public virtual DialogBase EmbeddedDialog
        {
            get { return this; }
        }

        public virtual bool IsDirty
        {
            get { return false; }
        }

        public bool IsShown { get; private set; }

        public bool CancelledClosing { get; protected set; }

        public bool IsOnline
        {
            get { return Application.Instanz.NetworkConnectionAvailability.IsOnline; }
        }

        public MiveniaBindingSource BindingSource { get; set; }

        /// <summary>
        /// Fehleranzeige des Dialogs: die der BindingSource, sonst die der Validierung.
        /// </summary>
        protected IMiveniaErrorProvider ErrorProvider
        {
            // The BindingSource's provider takes precedence. Otherwise Validation is used, which
            // this class leaves null, so a plain dialog without a bound provider has no error
            // provider at all.
            get { return BindingSource != null && BindingSource.ErrorProvider != null ? BindingSource.ErrorProvider : Validation; }
        }

        /// <summary>
        /// Fehleranzeige eines Dialogs, der selbst validiert; solche Dialoge zeigen Markierungen sofort.
        /// </summary>
        public virtual IMiveniaErrorProvider Validation
        {
            get { return null; }
        }

        /// <summary>
        /// Bindet die Kontrollen des Dialogs über seine BindingSource an das übergebene Objekt.
        /// </summary>
        protected void BindData(object data)
        {
            // BindingSource must already be assigned; unlike RefreshBinding, there is no null
            // check here.
            BindingSource.DataSource = data;
        }

        /// <summary>
        /// Liest die Werte der BindingSource neu in die Kontrollen.
        /// </summary>
        public void RefreshBinding()
        {
            if (BindingSource != null)
            {
                BindingSource.Refresh();
            }
        }

        /// <summary>
        /// Nimmt der fokussierten Kontrolle kurz den Fokus, damit ihre Eingabe verarbeitet wird.
        /// </summary>
        protected void FocussedControlRemoveFocusTemporarily()
        {
            Control focused = this.FocussedControl();
            // Nothing is done when no control has focus or when the form itself holds it.
            if (focused != null && focused != this)
            {
                // Clearing ActiveControl and focusing the same control again makes it leave and
                // re-enter focus within one call.
                ActiveControl = null;
                focused.Focus();
            }
        }

        public virtual string AuthorizedName
        {
            get { return string.Empty; }
        }

        public virtual void SetControlStates()
        {
        }

        #endregion

        #region Anzeige

        public virtual void OnDialogShown()
        {
            // Set before the subscribers run, so they already see the dialog as shown;
            // OnDialogHiddenOrClosed clears it the same way.
            IsShown = true;
            if (DialogShown != null)
            {
                DialogShown();
            }
        }

        public void OnAfterDialogShown()
        {
            if (DialogAfterShown != null)
            {
                DialogAfterShown();
            }
        }

        public virtual void OnDialogHiddenOrClosed()
        {
            IsShown = false;
            if (DialogHiddenOrClosed != null)
            {
                DialogHiddenOrClosed();
            }
        }

        private void NetworkOnlineStateChanged(bool isOnline)
        {
            // Returns early when nobody listens or the form is already disposed, because a
            // disposed form can no longer marshal the call onto its thread.
            if (OnlineStateChanged == null || IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                // Re-posts this same method onto the UI thread. There InvokeRequired is false, so
                // the second pass repeats the checks and raises the event.
                BeginInvoke(new Action<bool>(NetworkOnlineStateChanged), isOnline);
                return;
            }
            OnlineStateChanged(isOnline);
        }

        protected override void OnLoad(EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (!IsRunningInDesigner)
                {
                    // AddCommands must run first: CollectCommands looks commands up by name, and a
                    // handler whose command does not yet exist is skipped with only a warning.
                    AddCommands();
                    CollectCommands(this);
                    // Subscribes only when a resource manager exists, and only once per instance.
                    if (ResourceManager != null && !_languageHooked)
                    {
                        ResourceManager.LanguageChangedEvent += LanguageChangedEventReaction;
                        _languageHooked = true;
                    }
                    KeepLinksAtTheirTextSize(this);
                }
                // Runs last, so Load subscribers find commands and handlers already wired.
                base.OnLoad(e);
            }
        }

        /// <summary>
        /// Mono moves the clickable part of a LinkLabel by its TextAlign a second time, so a link stretched
        /// over a table cell draws no text: such a link keeps the size of its text, and the cell places it
        /// middle left as its TextAlign asks.
        /// </summary>
        private static void KeepLinksAtTheirTextSize(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                LinkLabel link = control as LinkLabel;
                // Only auto-sized, fill-docked, middle-left links placed directly in a
                // TableLayoutPanel are changed; the recursion below reaches links in nested
                // containers too.
                if (link != null && link.AutoSize && link.Dock == DockStyle.Fill && link.TextAlign == System.Drawing.ContentAlignment.MiddleLeft && link.Parent is TableLayoutPanel)
                {
                    link.Dock = DockStyle.None;
                    link.Anchor = AnchorStyles.Left;
                }
                KeepLinksAtTheirTextSize(control);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // base.OnClosing runs the Closing subscribers first, so CancelledClosing records what
            // they decided.
            base.OnClosing(e);
            CancelledClosing = e.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes only if OnLoad actually subscribed.
                if (_languageHooked)
                {
                    ResourceManager.LanguageChangedEvent -= LanguageChangedEventReaction;
                }
                if (Application.InstanzAssigned)
                {
                    Application.Instanz.NetworkConnectionAvailability.OnlineStateChangedEvent -= NetworkOnlineStateChanged;
                }
                // Detaches the handlers collected for this form and restores every overloaded
                // command adapter, so shared commands in the hierarchy no longer call into the
                // disposed form.
                UncollectCommands(this);
                _toolTip.Dispose();
                foreach (ToolTip tip in _adviceTips.Values)
                {
                    tip.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reaktion auf einen Sprachwechsel: Kontrollinformationen und Tooltips neu setzen.
        /// </summary>
        protected virtual void LanguageChangedEventReaction()
        {
            // Control texts are reapplied before tooltips; both are empty hooks here for
            // subclasses to fill.
            ApplyControlInfos();
            ApplyToolTips();
        }

        protected virtual void ApplyControlInfos()
        {
        }

        protected virtual void ApplyToolTips()
        {
        }

        public void SetTooltip(Control control, string resourceKey)
        {
            // Without a resource manager, the key itself becomes the visible tooltip text.
            _toolTip.SetToolTip(control, ResourceManager != null ? ResourceManager.GetLabel(resourceKey) : resourceKey);
        }

        public void SetSpecialTooltip(Control control, string text)
        {
            _toolTip.SetToolTip(control, text);
        }

        protected void ApplyHelptip(Control control, string text)
        {
            ApplyAdviceTip(ToolTipIcon.None, control, text);
        }

        protected void ApplyErrortip(Control control, string text)
        {
            ApplyAdviceTip(ToolTipIcon.Error, control, text);
        }

        protected void ApplyWarningtip(Control control, string text)
        {
            ApplyAdviceTip(ToolTipIcon.Warning, control, text);
        }

        protected void ApplyInfotip(Control control, string text)
        {
            ApplyAdviceTip(ToolTipIcon.Info, control, text);
        }

        private void ApplyAdviceTip(ToolTipIcon icon, Control control, string text)
        {
            ToolTip tip;
            // Get-or-create: the first hint of a kind creates its ToolTip with that icon, and
            // later hints reuse it.
            if (!_adviceTips.TryGetValue(icon, out tip))
            {
                tip = new ToolTip { ToolTipIcon = icon };
                _adviceTips[icon] = tip;
            }
            tip.SetToolTip(control, text);
        }

        #endregion

        #region Fokus, Hilfe, Navigation

        public virtual bool FocusControl(string controlName)
        {
            // A null or empty name yields an empty result instead of calling Find. Find with true
            // also searches nested child controls.
            Control[] found = string.IsNullOrEmpty(controlName) ? new Control[0] : Controls.Find(controlName, true);
            if (found.Length == 0)
            {
                // Fallback when no control matches: focus moves to the first tab-stop control in
                // tab order, nested controls included, wrapping around. The return value tells
                // whether any control was selected.
                return SelectNextControl(null, true, true, true, true);
            }
            // When several controls share the name, the first match wins; ShowControl can be
            // overridden to change how it is brought forward.
            ShowControl(found[0]);
            return true;
        }

        protected virtual void ShowControl(Control c)
        {
            c.Focus();
        }

        public virtual bool FocusNextErrorControl()
        {
            return false;
        }

        public virtual bool FocusNextWarningControl()
        {
            return false;
        }

        public virtual bool FocusNextInfoControl()
        {
            return false;
        }

        /// <summary>
        /// Zwischenablage: ohne eigene Behandlung des Dialogs wirkt sie auf das fokussierte Textfeld.
        /// </summary>
        public virtual void CutClipboard()
        {
            (this.FocussedControl() as TextBoxBase)?.Cut();
        }

        public virtual void CopyClipboard()
        {
            (this.FocussedControl() as TextBoxBase)?.Copy();
        }

        public virtual void PasteClipboard()
        {
            (this.FocussedControl() as TextBoxBase)?.Paste();
        }

        /// <summary>
        /// Hilfe öffnen, bzw. bei simulation nur melden, ob es eine Hilfe gibt.
        /// </summary>
        public virtual bool RequestHelp(bool simulation)
        {
            return false;
        }

        public bool RequestHelp()
        {
            // Asks for the help itself (simulation false) rather than only checking whether help
            // exists.
            return RequestHelp(false);
        }

        /// <summary>
        /// Blättern im Dialog; true, wenn navigiert wurde.
        /// </summary>
        public virtual bool Navigate(bool backward)
        {
            return false;
        }

        public virtual DragDropEffects DoInfoPanelDragEnter(DragEventArgs e)
        {
            return DragDropEffects.None;
        }

        public virtual void DoInfoPanelDragDrop(DragEventArgs e)
        {
        }

        #endregion

        #region Hierarchie und Dienste

        /// <summary>
        /// Nimmt den Dialog in die Hierarchie auf: unter den Hauptdialog, oder als Wurzel.
        /// </summary>
        private void EnsureKnownNode()
        {
            DialogManagerBase manager = DialogManagerBase.Instanz;
            // Returns at once when the node is known, so the repeated calls from AddChild,
            // RegisterService and RegisteredCommand cost nothing after the first.
            if (manager.IsKnownNode(Id))
            {
                return;
            }
            DialogBase main = manager.MainDialog;
            // The main dialog is registered before this dialog is attached to it, so the parent
            // node exists first. For example, with both unknown, M.EnsureKnownNode adds M as a
            // root (its main is itself), and then D is added as M's child.
            if (main != null && main != this)
            {
                main.EnsureKnownNode();
                manager.AddChild(main.Id, Id);
            }
            else
            {
                // Reached for the main dialog itself, or when no main dialog is set; the dialog
                // then becomes a root of its own.
                manager.AddRoot(Id);
            }
        }

        protected void AddChild(DialogBase child)
        {
            EnsureKnownNode();
            // A child that is already known keeps its place and is not moved under this dialog.
            if (!DialogManagerBase.Instanz.IsKnownNode(child.Id))
            {
                DialogManagerBase.Instanz.AddChild(Id, child.Id);
            }
        }

        public void RegisterService<TService>(TService service)
        {
            EnsureKnownNode();
            // Registers the service on this dialog's node, which EnsureKnownNode has just made
            // known.
            DialogManagerBase.Instanz.RegisterService(Id, service);
        }

        /// <summary>
        /// Sucht den Dienst vom Dialog aufwärts; default, wenn es ihn nicht gibt.
        /// </summary>
        public TService GetService<TService>()
        {
            DialogManagerBase manager = DialogManagerBase.Instanz;
            // For a dialog not yet in the hierarchy, only services registered with the manager
            // directly are searched, and the node is not created. A missing service gives
            // default(TService), which is null for interfaces.
            if (!manager.IsKnownNode(Id))
            {
                return manager.HasService<TService>() ? manager.GetService<TService>() : default(TService);
            }
            return manager.HasServiceInHierarchy<TService>(Id) ? manager.FindServiceInHierarchy<TService>(Id) : default(TService);
        }

        public bool Dialogwechsel(string dialogName)
        {
            // Requires an IDialogWechselService reachable from this dialog, since GetService
            // returns default when none is found.
            return GetService<IDialogWechselService>().Dialogwechsel(dialogName);
        }

        public bool Dialogwechsel(string dialogName, string controlToFocus)
        {
            return GetService<IDialogWechselService>().Dialogwechsel(dialogName, controlToFocus);
        }

        public bool DialogwechselWithContext(string dialogName, object context)
        {
            return GetService<IDialogWechselService>().DialogwechselWithContext(dialogName, context);
        }

        #endregion

        #region Kommandos

        /// <summary>
        /// Hier legen die Dialoge ihre Kommandos an; läuft beim Laden vor CollectCommands.
        /// </summary>
        protected virtual void AddCommands()
        {
        }

        private Command RegisteredCommand(string commandName)
        {
            // A name that this dialog already has returns the existing command. Calling AddCommand
            // twice with one name therefore adds a second invoker to the same command.
            if (HasCommand(commandName))
            {
                return GetCommand(commandName);
            }
            EnsureKnownNode();
            var cmd = new Command(commandName);
            DialogManagerBase.Instanz.RegisterCommand(Id, cmd);
            return cmd;
        }

        public Command AddCommandWithoutInvoker(string commandName)
        {
            return RegisteredCommand(commandName);
        }

        public Command AddCommand(string commandName, object invoker)
        {
            Command cmd = RegisteredCommand(commandName);
            // "Click" names the invoker's event that triggers the command.
            cmd.AddInvoker(invoker, "Click");
            return cmd;
        }

        /// <summary>
        /// Wie AddCommand(name, invoker); resource nennt den Bereich, dem das Kommando angehört.
        /// </summary>
        public Command AddCommand(string commandName, object invoker, string resource)
        {
            return AddCommand(commandName, invoker);
        }

        public void AddCommandAdapter(string commandName, CommandAdapter adapter)
        {
            // GetCommand may return a command found further up the hierarchy, so the adapter can
            // end up on a parent dialog's command.
            GetCommand(commandName).AddCommandAdapter(adapter);
        }

        public bool HasCommand(string commandName)
        {
            return DialogManagerBase.Instanz.HasCommandDirect(Id, commandName);
        }

        public bool HasCommandInHierarchy(string commandName)
        {
            return DialogManagerBase.Instanz.HasCommandInHierarchy(Id, commandName);
        }

        /// <summary>
        /// Das Kommando dieses Dialogs, sonst das nächste gleichnamige aufwärts in der Hierarchie.
        /// </summary>
        public Command GetCommand(string commandName)
        {
            return GetCommandOfDialog(commandName, Id);
        }

        public Command GetCommandOfDialog(string commandName, DialogInstanceId dialogId)
        {
            DialogManagerBase manager = DialogManagerBase.Instanz;
            // This dialog's own command wins; otherwise the manager searches the nodes above
            // dialogId.
            return manager.HasCommandDirect(dialogId, commandName)
                ? manager.GetCommandDirect(dialogId, commandName)
                : manager.FindCommandInHierarchy(dialogId, commandName);
        }

        /// <summary>
        /// Hängt die [CommandHandler]-Methoden von root an ihre Kommandos; überladende Handler
        /// übernehmen die Invoker des Kommandos.
        /// </summary>
        protected virtual void CollectCommands(object root)
        {
            // Scans instance methods of any visibility on root's runtime type. Per reflection
            // rules, private methods declared in base classes are not returned, while their public
            // and protected ones are.
            foreach (MethodInfo method in root.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                // inherit true also finds the attribute when it sits on a base declaration of an
                // overriding method.
                foreach (CommandHandlerAttribute attribute in method.GetCustomAttributes(typeof(CommandHandlerAttribute), true))
                {
                    // A handler for an unknown command is logged and skipped rather than failing
                    // the load.
                    if (!HasCommand(attribute.CommandName) && !HasCommandInHierarchy(attribute.CommandName))
                    {
                        Logger.Warn("Kein Kommando " + attribute.CommandName + " für " + method.Name);
                        continue;
                    }
                    Command cmd = GetCommand(attribute.CommandName);
                    // The method must match EventHandler, taking (object, EventArgs); otherwise
                    // CreateDelegate throws an ArgumentException.
                    var handler = (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), root, method);
                    if (attribute.IsOverloadedHandler)
                    {
                        // An overloaded handler replaces the command's adapter instead of joining
                        // ExecuteAction, and the command is remembered so the base adapter can be
                        // restored later.
                        cmd.OverloadCommandAdapter(handler);
                        _overloadedCommands.Add(cmd);
                    }
                    else if (!cmd.IsHandlerRegistered(root, method))
                    {
                        // Added only if IsHandlerRegistered reports that this root and method are
                        // not already attached, so a second OnLoad does not subscribe twice.
                        cmd.ExecuteAction += handler;
                        _collectedHandlers.Add(new KeyValuePair<Command, EventHandler>(cmd, handler));
                    }
                }
            }
        }

        protected virtual void UncollectCommands(object root)
        {
            // FindAll returns a copy, so entries can be removed from _collectedHandlers inside the
            // loop. Only delegates whose target is root are detached.
            foreach (KeyValuePair<Command, EventHandler> pair in _collectedHandlers.FindAll(p => p.Value.Target == root))
            {
                pair.Key.ExecuteAction -= pair.Value;
                _collectedHandlers.Remove(pair);
            }
            // Every overloaded command is restored, whatever root was passed.
            foreach (Command cmd in _overloadedCommands)
            {
                cmd.RestoreBaseCommandAdapter();
            }
            _overloadedCommands.Clear();
        }

        #endregion
    }
}
