namespace com.mivenia.family.dialog.anwendungsdialog.common.ribbon {
    using com.mivenia.framework.common.logging;
    using com.mivenia.framework.gui.command;
    using com.mivenia.framework.gui.command.adapter;
    using com.mivenia.framework.gui.dialog;

    using Elegant.Ui;

    using System;

    using Command = com.mivenia.framework.gui.command.Command;

    /// <summary>
    /// Bindet ein Elegant.Ui Ribbon Command an ein MiveniaCommand.
    ///
    /// 1:1 Bindung.
    /// 
    /// Der Status des MiveniaCommand wird an die Invoker des Ribbon Command übertragen.
    /// Beim Ausführen des Ribbon Command wird entweder ein überlagerter Handler
    /// oder das MiveniaCommand ausgeführt.
    /// </summary>
    public class RibbonCommandAdapter : CommandAdapter {
        private static readonly ILog LOG = LogManager.GetLogger(typeof(RibbonCommandAdapter));

        private readonly Command _miveniaCommand;

        public RibbonCommandAdapter(Elegant.Ui.Command ribbonCommand, Command miveniaCommand)
            : base(ribbonCommand) {
            _miveniaCommand        = miveniaCommand;
            // Removing before adding keeps the handler attached exactly once; removing a handler
            // that is not attached does nothing.
            ribbonCommand.Executed -= DefaultExecutedHandler;
            ribbonCommand.Executed += DefaultExecutedHandler;
        }

        private EventHandler _commandHandler;

        /// <summary>
        /// While an override handler is stored, clicks go to it instead of the Mivenia command.
        /// </summary>
        public override void OverloadEventHandlers(EventHandler commandHandler) {
            base.OverloadEventHandlers(commandHandler);
            _commandHandler = commandHandler;
        }

        /// <summary>
        /// Clearing the stored handler sends later clicks back to the Mivenia command.
        /// </summary>
        public override void RestoreBaseEventHandlers() {
            base.RestoreBaseEventHandlers();
            _commandHandler = null;
        }

        /// <summary>
        /// bindet die Status Änderung des MiveniaCommand an den Enabled Zustand der Invoker des RibbonCommand.
        ///
        /// 1:1 binding.
        /// </summary>
        /// <param name="command">der Statusgeber</param>
        protected override void OnCommandChanged(Command command) {
            // Every invoker gets the same Enabled value; any status other than Enabled disables
            // the button.
            base.OnCommandChanged(command);
            foreach (Elegant.Ui.Command invoker in Invokers)
                invoker.Enabled = command.Status == CommandStatus.Enabled;
        }

        /// <summary>
        /// Ausführungshandler des RibbonCommand.
        /// 
        /// Ist das MiveniaCommand nicht aktiv, wird ein Fehler protokolliert.
        /// Ist ein Handler überlagert, wird dieser mit EventArgs.Empty aufgerufen,
        /// sonst wird das MiveniaCommand im Kontext des Tag des Invokers ausgeführt.
        /// </summary>
        /// <param name="sender">der Sender</param>
        /// <param name="e">Eventargument (liefert den Invoker, dessen Tag als Kontext dient)</param>
        private void DefaultExecutedHandler(object sender, CommandExecutedEventArgs e) {
            // Only logs the inactive status; execution still continues below.
            if (_miveniaCommand.Status != CommandStatus.Enabled) {
                LOG.Error("The ribbon command attempted to use an inactive Mivenia Command: " + _miveniaCommand.Name);
            }
            if (_commandHandler != null) {
                // The override handler gets this adapter as sender, not the ribbon command, and
                // never sees the invoker.
                _commandHandler(this, EventArgs.Empty); // our handler doesn't need the event -> pass EventArgs.Empty
                return;
            }
            // The invoker's Tag becomes the execution context; a button without a Tag passes null.
            object sourceObj = e.Invoker.Tag;
            // Disposing the context after Execute ends its scope, even if Execute throws.
            using (_miveniaCommand.Context(sourceObj)) {
                _miveniaCommand.Execute();
            }
        }

        /// <summary>
        /// Erzeugt einen Adapter für das Elegant.Ui Command und registriert ihn am Dialog
        /// unter dem Namen des Mivenia Command.
        /// </summary>
        /// <param name="dialog">den aktuellen Dialog</param>
        /// <param name="ribbonCommand">das Elegant.Ui Command</param>
        /// <param name="miveniaCommandName">der Name des Mivenia Command</param>
        public static void BindRibbonToMiveniaCommand(DialogBase dialog, Elegant.Ui.Command ribbonCommand, string miveniaCommandName) {
            // The adapter is registered under the same name that was used to look up the command.
            Command miveniaCommand = dialog.GetCommand(miveniaCommandName);
            dialog.AddCommandAdapter(miveniaCommandName, new RibbonCommandAdapter(ribbonCommand, miveniaCommand));
        }

    }
}
