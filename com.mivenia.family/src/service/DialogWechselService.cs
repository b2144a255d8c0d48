using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dialog.management;
using com.mivenia.framework.authorization.@interface;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.service;
using System;
using System.Windows.Forms;

namespace com.mivenia.family.service
{
    /// <summary>
    /// Zentrale, öffentliche Instanz für die Kontrolle der Navigation in der Anwendung.
    /// </summary>
    public class DialogWechselService : IDialogWechselService, IApplicationService
    {
        #region Membervariables

        /// <summary>
        /// Only one dialog is active at a time; every switch replaces this reference and disables
        /// the previous dialog.
        /// </summary>
        private DialogBase _activeDialog;
        private readonly System.Windows.Forms.Panel _dialogPanel;
        private readonly IDallaNorAuthorizationService _authorizationService;
        private NavTreeForm _navTree;

        #endregion

        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="dialogPanel">Panel mit verschiedenen dialogen.</param>
        public DialogWechselService(System.Windows.Forms.Panel dialogPanel)
        {
            _dialogPanel = dialogPanel;
            // The authorization service is fetched once, so the root service must already be
            // registered when this object is built.
            _authorizationService = com.mivenia.framework.common.Application.Instanz.GetRootService<IDallaNorAuthorizationService>();
        }

        /// <summary>
        /// Navigationssicht der Anwendung, die beim Dialogwechsel aktualisiert wird.
        /// </summary>
        public NavTreeForm NavTreeForm
        {
            get { return _navTree; } set { _navTree = value; }
        }

        /// <summary>
        /// Aufrufen des Dialogs.
        /// </summary>
        /// <param name="dialog">Eigentlicher Dialog.</param>
        /// <param name="silentCancel">Ändernungen stillschweignend verwerfen.</param>
        /// <param name="preload">Dialog laden.</param>
        /// <returns>Erfolgsmeldung.</returns>
        public bool ZeigeDialog(DialogBase dialog, bool silentCancel, bool preload)
        {
            using (LogManager.GetTracer(_log))
            {
                // Showing the already active dialog, or null, does nothing and returns false, so
                // callers cannot tell it apart from a refused switch.
                if ((dialog != null) && (!dialog.Equals(_activeDialog)))
                {
                    // Preloading skips the permission check, so a dialog can be loaded before the
                    // user may see it.
                    if (!preload)
                    {
                        string autoName = dialog.AuthorizedName;
                        if (!string.IsNullOrEmpty(autoName) && !_authorizationService.IsDialogVisible(autoName))
                        {
                            return false;
                        }
                    }

                    if (!preload)
                    {
                        // Unsaved changes only block the switch if the active dialog implements
                        // both IDirty and ICancel; if CancelDialog returns false, the old dialog
                        // stays active and nothing else changes.
                        if (_activeDialog is IDirty dirtyDlg && dirtyDlg.IsDirty && _activeDialog is ICancel cDialog)
                        {
                            if (!cDialog.CancelDialog(silentCancel, out bool answer)) return false;
                        }
                    }

                    // The previous dialog is kept so it can be disabled only after the new one is
                    // shown, which avoids a moment with no enabled dialog.
                    var oldDialog = _activeDialog;
                    // During back/forward navigation the dialog is already in the history, so
                    // adding it again would create duplicate entries.
                    if (!preload && !DialogManager.Instance.InNavigationContext())
                    {
                        // only add the NEW dialog. the OLD dialog is already in the history
                        DialogManager.Instance.AddToDialogHistory(dialog);
                    }

                    // Set even when preloading, so a preloaded dialog becomes the active one and a
                    // later ZeigeDialog call for it returns false.
                    _activeDialog = dialog;
                    // Preloaded pages too get the panel's size before they are first shown: under Mono a page shown
                    // at the wrapper's small size kept its controls' anchors from that size when it grew.
                    dialog.Size = _dialogPanel.Size;
                    if (!preload)
                    {
                        dialog.Dock = _dialogPanel.Dock;
                        dialog.Anchor = _dialogPanel.Anchor;
                        dialog.AutoScaleMode = AutoScaleMode.Inherit;
                        dialog.FormBorderStyle = FormBorderStyle.None;
                        dialog.Size = _dialogPanel.Size;
                        // The embedded page scrolls only once it has the panel's size: under Mono a page that
                        // scrolled while small kept its controls at that size when it grew.
                        dialog.EmbeddedDialog.AutoScroll = true;
                        // The wrapper scrolls only a page that scrolls itself: under Mono a page that does not (its grid
                        // scrolls its rows) was anchored to the wrapper's scroll area, which it enlarged at each layout.
                        dialog.AutoScroll = dialog.EmbeddedDialog.AutoScroll;
                    }

                    // A Form must stop being top-level before it can be parented into the panel.
                    dialog.TopLevel = false;
                    dialog.Parent = _dialogPanel;

                    dialog.Enabled = true;
                    // Layout is held until the shown callbacks finish, so controls changed there
                    // are arranged only once, at ResumeLayout.
                    dialog.SuspendLayout();
                    dialog.Show();

                    if (!preload)
                    {
                        dialog.BringToFront();
                        dialog.Activate();
                    }

                    dialog.OnDialogShown();
                    dialog.OnAfterDialogShown();
                    dialog.ResumeLayout();

                    // On the first dialog there is no predecessor, so neither the control-state
                    // refresh nor the navigation-tree update happens, and a null NavTreeForm is
                    // only reached after that.
                    if (oldDialog != null)
                    {
                        oldDialog.Enabled = false;
                        oldDialog.OnDialogHiddenOrClosed();
                        dialog.SetControlStates();

                        // Requires NavTreeForm to be set before the second dialog switch.
                        NavTreeForm.SetDialog(dialog.Name);
                    }

                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Rufe Dialog auf. - Wrapper fuer ZeigeDialog()
        /// </summary>
        /// <param name="dialog">Der aufzurufende Dialog</param>
        /// <param name="silentCancel">Indikator, ob der Dialog stillschweigend verlassen werden soll.</param>
        public bool ZeigeDialog(DialogBase dialog, bool silentCancel)
        {
            using (LogManager.GetTracer(_log))
            {
                return ZeigeDialog(dialog, silentCancel, false);
            }
        }

        /// <summary>
        /// Zeige Dialog mit dem angegebenen Namen.
        /// </summary>
        /// <param name="s">Name des Dialogs.</param>
        /// <returns>Erfolgsmeldung.</returns>
        public bool Dialogwechsel(string s)
        {
            var dialog = DialogManager.Instance.GetDialog(s);
            return ZeigeDialog(dialog, false);
        }

        /// <summary>
        /// Zeige Dialog mit dem angegebenen Kontext.
        /// </summary>
        /// <param name="s">Name des Dialogs.</param>
        /// <param name="context">Kontext.</param>
        /// <returns>Erfolgsmeldung.</returns>
        public bool DialogwechselWithContext(string s, object context)
        {
            DialogBase dialog = DialogManager.Instance.GetDialog(s);
            var result = ZeigeDialog(dialog, false);
            // The context is stored only when the dialog is shown now or was shown already, never on
            // a refused switch, and it is attached to whatever entry is last in the dialog history.
            if ((result || dialog == _activeDialog) && !DialogManager.Instance.InNavigationContext())
            {
                // set the context to the last dialog only
                DialogManager.Instance.SetDialogHistoryContext(context);
            }

            return result;
        }

        /// <summary>
        /// Zeige Dialog mit dem angegebenen Namen und bewege Fokus auf angegebenes Control.
        /// </summary>
        /// <param name="dialogName">Name des Dialogs.</param>
        /// <param name="controlToFocus">Zu fokussieres Conrtol.</param>
        public bool Dialogwechsel(string dialogName, string controlToFocus)
        {
            // Focus is moved only when the switch succeeded, which the method then reports.
            if (ZeigeDialog(DialogManager.Instance.GetDialog(dialogName), false))
            {
                DialogManager.Instance.CurrentDialog.FocusControl(controlToFocus);
                return true;
            }
            return false;
        }

        public bool Dialogwechsel(DialogBase dlg)
        {
            // Resolves the dialog back to its registered name so the switch goes through the
            // name-based lookup path.
            return Dialogwechsel(DialogManagerBase.Instanz.GetDialogName(dlg));
        }

        #region Logging
        private static readonly ILog _log = LogManager.GetLogger(typeof(DialogWechselService));
        #endregion

    }
}
