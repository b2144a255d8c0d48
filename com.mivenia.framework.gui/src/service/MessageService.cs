/*
 * Routes user-facing messages to four outputs: the status bar label, the info-panel fields of the
 * currently active dialog, a progress box run on a separate thread, and XMessageBox dialogs whose
 * answers are converted to MessageResult. Status-bar texts can be recorded in a list that the
 * next/previous methods walk with a shared index, and each recorded change raises a count event.
 * Resource-id variants resolve topic and message through the resource manager before showing them,
 * while Plain variants show the text as given. HideProgressBox acts only after a ShowProgress call
 * has set the progress box field.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common;
using Application = com.mivenia.framework.common.Application;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.Bausteine;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.message;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.service
{
    /// <summary>
    /// Most public members open a tracer scope from the log manager with a using block, so the
    /// scope is disposed when the member returns or throws; LoadSuppressedMessages,
    /// StoreSuppressedMessages, ShowFatalErrorBox and the overloads that only forward to another
    /// overload do not.
    /// </summary>
    public class MessageService : IMessageService
    {
        #region statics

        /// <summary>
        /// Static, so all instances share one logger; it is the argument to every GetTracer call in
        /// the class.
        /// </summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(MessageService));

        #region Nested type: MessageTopic

        /// <summary>
        /// Value type that pairs a topic with a message text in two public fields.
        /// </summary>
        public struct MessageTopic
        {
            public string Topic;
            public string Message;
            public MessageTopic(string topic, string message)
            {
                Topic = topic;
                Message = message;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Set once in the constructor; its only use is as the second argument to
        /// DlgFinalExceptionHandler.Show in ShowFatalErrorBox.
        /// </summary>
        private readonly bool _isMiveniaIntegrated;
        /// <summary>
        /// History of recorded status-bar texts in the order they were set. Only a text equal to
        /// the label's current text is skipped, so setting A, then B, then A again records [A, B,
        /// A].
        /// </summary>
        private readonly List<string> _lstStatusMessages = new List<string>();
        /// <summary>
        /// Replaced by each ShowProgress call and read by HideProgressBox. It stays null until the
        /// first progress box, so HideProgressBox does nothing before then; after a close it still
        /// holds the closed box until the next ShowProgress.
        /// </summary>
        private DlgProgressMessage _progressBox;
        /// <summary>
        /// The label whose Text every status-bar method writes.
        /// </summary>
        private readonly ToolStripStatusLabel _statusMessage;
        /// <summary>
        /// Used to test InvokeRequired and to queue status-bar updates onto the thread that owns
        /// this control. A call from another thread therefore returns at once, and the label change
        /// happens later on the owning thread.
        /// </summary>
        private readonly Control _threadContext;
        /// <summary>
        /// Fetched once in the constructor and reused for every label and message lookup.
        /// </summary>
        private readonly IResourceManager _resourceManager;
        /// <summary>
        /// Position in the history that the next/previous methods show. It is set to the last entry
        /// after each recorded text and reset to 0 by StatusbarClearMessages, so it stays within
        /// 0..Count-1 while the history is not empty.
        /// </summary>
        private int _idxMessage;

        #region Delegates

        /// <summary>
        /// These delegates match the signatures of the methods that re-enter themselves through
        /// BeginInvoke. StatusbarMessageDelegate serves both StatusbarMessage and
        /// StatusbarMessagePlain, because both take (string, bool).
        /// </summary>
        private delegate void HideProgressBoxDelegate();

        private delegate void StatusbarMessageClearDelegate();

        private delegate void StatusbarMessageDelegate(string s, bool record);

        #endregion

        #region Events

        /// <summary>
        /// Das Feedback-Event
        /// </summary>
        public event CountSuppressedMessagesChangedEvent CountSuppressedMessagesChanged;

        /// <summary>
        /// Raises the event only when at least one handler is attached; with no subscribers,
        /// invoking the null delegate would throw.
        /// </summary>
        private void OnCountSuppressedMessagesChanged(int nMessages)
        {
            if (CountSuppressedMessagesChanged != null)
            {
                CountSuppressedMessagesChanged(nMessages);
            }
        }

        public event CountStatusbarMessagesChangedEvent CountStatusbarMessagesChanged;

        /// <summary>
        /// Called with the current length of the history after each recorded text, and with 0 after
        /// StatusbarClearMessages.
        /// </summary>
        private void OnCountMessagesChanged(int nMessages)
        {
            if (CountStatusbarMessagesChanged != null)
            {
                CountStatusbarMessagesChanged(nMessages);
            }
        }

        public event ProgressMessageCancelledEvent ProgressMessageCancelled;

        #endregion

        /// <summary>
        /// The status label and thread context must be non-null, because the status-bar methods
        /// dereference them without checks.
        /// </summary>
        public MessageService(ToolStripStatusLabel statusLabel, Control threadContext, bool isIntegrated)
        {
            using (LogManager.GetTracer(Logger))
            {
                _isMiveniaIntegrated = isIntegrated;
                _statusMessage = statusLabel;
                _threadContext = threadContext;
                // Application here is the framework class named in the using alias, not the
                // Windows Forms one; the resource manager is obtained as a root service.
                _resourceManager = Application.Instanz.GetRootService<IResourceManager>();
                // Subscribes to the static XMessageBox.CountChanged event so that changes to the
                // suppressed-message count are re-raised as CountSuppressedMessagesChanged. Each
                // constructed instance adds its own handler.
                XMessageBox
                    .CountChanged += new XMessageBox.CountSuppressedMessagesChangedEvent(XMessageBoxCountChanged);
            }
        }

        /// <summary>
        /// Passes the count on unchanged.
        /// </summary>
        private void XMessageBoxCountChanged(int count)
        {
            OnCountSuppressedMessagesChanged(count);
        }

        #region IMessageService Members

        /// <summary>
        /// Write-only. It sets the Windows Forms application-wide UseWaitCursor flag, so the cursor
        /// changes on every open form, not just one dialog.
        /// </summary>
        public bool WaitCursor
        {
            set { System.Windows.Forms.Application.UseWaitCursor = value; }
        }

        public IResourceManager ResourceManager
        {
            get { return _resourceManager; }
        }

        /// <summary>
        /// When called from a thread other than the one that owns the thread context, it queues
        /// itself with BeginInvoke and returns, so the clearing happens asynchronously. Clearing
        /// the label leaves the history and the index untouched.
        /// </summary>
        public void StatusbarMessageClear()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_threadContext.InvokeRequired)
                {
                    _threadContext.BeginInvoke(new StatusbarMessageClearDelegate(StatusbarMessageClear));
                    return;
                }
                _statusMessage.Text = "";
            }
        }

        /// <summary>
        /// A null or empty text only clears the label; any other text is shown as given and
        /// recorded by default.
        /// </summary>
        public void StatusbarMessagePlain(string s)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(s))
                {
                    StatusbarMessageClear();
                    return;
                }
                StatusbarMessagePlain(s, true);
            }
        }

        /// <summary>
        /// Same as the one-argument Plain overload, except that the text is treated as a resource
        /// id and translated before it is shown.
        /// </summary>
        public void StatusbarMessage(string s)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(s))
                {
                    StatusbarMessageClear();
                    return;
                }
                StatusbarMessage(s, true);
            }
        }

        /// <summary>
        /// The empty check runs before marshalling, so a clear request goes through
        /// StatusbarMessageClear, which does its own marshalling.
        /// </summary>
        public void StatusbarMessage(string s, bool record)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(s))
                {
                    StatusbarMessageClear();
                    return;
                }
                // Re-enters this method with the same arguments on the owning thread and returns
                // without waiting for it.
                if (_threadContext.InvokeRequired)
                {
                    _threadContext.BeginInvoke(new StatusbarMessageDelegate(StatusbarMessage), new object[] {s, record});
                    return;
                }
                // The lookup runs on the owning thread after marshalling, and s is treated as a
                // label id.
                string msg = _resourceManager.GetLabel(s);
                // The comparison uses the translated text. Calling twice in a row with the same id
                // therefore records it once and raises the count event once.
                if (_statusMessage.Text.Equals(msg))
                {
                    return;
                }

                _statusMessage.Text = msg;
                // Example: with history [A], recording B makes the list [A, B], raises the count
                // event with 2 and sets the index to 1. The event fires before the index moves.
                if (record)
                {
                    _lstStatusMessages.Add(msg);
                    OnCountMessagesChanged(_lstStatusMessages.Count);
                    _idxMessage = _lstStatusMessages.Count - 1;
                }
            }
        }

        /// <summary>
        /// Works like StatusbarMessage(s, record), but it compares, shows and records the raw text
        /// without any resource lookup.
        /// </summary>
        public void StatusbarMessagePlain(string s, bool record)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (string.IsNullOrEmpty(s))
                {
                    StatusbarMessageClear();
                    return;
                }
                if (_threadContext.InvokeRequired)
                {
                    _threadContext.BeginInvoke(new StatusbarMessageDelegate(StatusbarMessagePlain),
                                               new object[] {s, record});
                    return;
                }

                if (_statusMessage.Text.Equals(s))
                {
                    return;
                }

                _statusMessage.Text = s;
                if (record)
                {
                    _lstStatusMessages.Add(s);
                    OnCountMessagesChanged(_lstStatusMessages.Count);
                    _idxMessage = _lstStatusMessages.Count - 1;
                }
            }
        }

        /// <summary>
        /// ToArray returns a new array, so changes to it do not affect the history, and later
        /// recordings do not show up in it.
        /// </summary>
        public String[] StatusbarGetAllMessages()
        {
            using (LogManager.GetTracer(Logger))
            {

                return _lstStatusMessages.ToArray();

            }

        }

        /// <summary>
        /// Moves the index forward unless it is already at the last entry, so repeated calls stay
        /// on the newest text; with history [A, B, C] and index 2, the label shows C again. An
        /// empty history clears the label. The shown text is not recorded, and the label is written
        /// without marshalling, so callers must be on the thread that owns it.
        /// </summary>
        public void StatusbarShowNextMessage()
        {
            using (LogManager.GetTracer(Logger))
            {
                string msg = "";
                if (_lstStatusMessages.Count > 0)
                {
                    if (_idxMessage < _lstStatusMessages.Count - 1)
                        _idxMessage++;

                    msg = _lstStatusMessages[_idxMessage];
                }
                _statusMessage.Text = msg;
            }
        }

        /// <summary>
        /// Mirror of StatusbarShowNextMessage: it stops at index 0, so with history [A, B] and
        /// index 0 it keeps showing A. An empty history clears the label.
        /// </summary>
        public void StatusbarShowPrevMessage()
        {
            using (LogManager.GetTracer(Logger))
            {
                string msg = "";
                if (_lstStatusMessages.Count > 0)
                {
                    if (_idxMessage > 0)
                        _idxMessage--;

                    msg = _lstStatusMessages[_idxMessage];
                }
                _statusMessage.Text = msg;
            }
        }

        /// <summary>
        /// Resets the label, the history and the index together, then reports a count of 0.
        /// </summary>
        public void StatusbarClearMessages()
        {
            using (LogManager.GetTracer(Logger))
            {
                _statusMessage.Text = "";
                _lstStatusMessages.Clear();
                _idxMessage = 0;
                OnCountMessagesChanged(0);
            }
        }

        /// <summary>
        /// Takes effect only when the active dialog is an InfoPanelDialog. Any other dialog type,
        /// or no active dialog, makes the call a no-op.
        /// </summary>
        public void InfoPanelNavigationAllowed(bool forward, bool backward)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dialog = DialogManagerBase.Instanz.ActiveDialog as InfoPanelDialog;
                if (dialog != null)
                {
                    dialog.ForwardNavigationIconVisible = forward;
                    dialog.BackwardNavigationIconVisible = backward;
                }
            }
        }

        /// <summary>
        /// Same as the overload above, but on the dialog passed in; a null dialog casts to null and
        /// nothing happens.
        /// </summary>
        public void InfoPanelNavigationAllowed(DialogBase dialog, bool forward, bool backward)
        {
            using (LogManager.GetTracer(Logger))
            {
                var infoPanelDialog = dialog as InfoPanelDialog;
                if (infoPanelDialog != null)
                {
                    infoPanelDialog.ForwardNavigationIconVisible = forward;
                    infoPanelDialog.BackwardNavigationIconVisible = backward;
                }
            }
        }

        /// <summary>
        /// The active dialog is tested against three types in separate ifs rather than else-ifs, so
        /// a dialog that matches more than one cast gets the value once per match. A dialog of any
        /// other type, or no active dialog, ignores the call.
        /// </summary>
        public void InfoPanelTipp(int tipp)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dialog = DialogManagerBase.Instanz.ActiveDialog;
                var wizardDialog = dialog as WizardDialog;
                if (wizardDialog != null)
                {
                    wizardDialog.FeldTipp = tipp;
                }
                var infoPanelDialog = dialog as InfoPanelDialog;
                if (infoPanelDialog != null)
                {
                    infoPanelDialog.FeldTipp = tipp;
                }
                var infoPanelPopup = dialog as InfoPanelPopup;
                if (infoPanelPopup != null)
                {
                    infoPanelPopup.FeldTipp = tipp;
                }
            }
        }

        /// <summary>
        /// Writes FeldHilfe using the same three-way dispatch on the active dialog as
        /// InfoPanelTipp.
        /// </summary>
        public void InfoPanelMessage(string s)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dialog = DialogManagerBase.Instanz.ActiveDialog;
                var wizardDialog = dialog as WizardDialog;
                if (wizardDialog != null)
                {
                    wizardDialog.FeldHilfe = s;
                }
                var infoPanelDialog = dialog as InfoPanelDialog;
                if (infoPanelDialog != null)
                {
                    infoPanelDialog.FeldHilfe = s;
                }
                var infoPanelPopup = dialog as InfoPanelPopup;
                if (infoPanelPopup != null)
                {
                    infoPanelPopup.FeldHilfe = s;
                }
            }
        }

        /// <summary>
        /// The format string is expanded with the FormatStringSafe extension before it is passed
        /// on. Unlike InfoPanelStepDescriptionFormat, no resource lookup happens here.
        /// </summary>
        public void InfoPanelMessageFormat(string format, params object[] parameters)
        {
            using (LogManager.GetTracer(Logger))
            {
                InfoPanelMessage(format.FormatStringSafe(parameters));
            }
        }

        /// <summary>
        /// Writes FeldError on the active dialog, using the same three independent casts as the
        /// other InfoPanel setters.
        /// </summary>
        public void InfoPanelError(string s)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dialog = DialogManagerBase.Instanz.ActiveDialog;
                var wizardDialog = dialog as WizardDialog;
                if (wizardDialog != null)
                {
                    wizardDialog.FeldError = s;
                }
                var infoPanelDialog = dialog as InfoPanelDialog;
                if (infoPanelDialog != null)
                {
                    infoPanelDialog.FeldError = s;
                }
                var infoPanelPopup = dialog as InfoPanelPopup;
                if (infoPanelPopup != null)
                {
                    infoPanelPopup.FeldError = s;
                }
            }
        }

        /// <summary>
        /// Formats first, then delegates to InfoPanelError.
        /// </summary>
        public void InfoPanelErrorFormat(string format, params object[] parameters)
        {
            using (LogManager.GetTracer(Logger))
            {
                InfoPanelError(format.FormatStringSafe(parameters));
            }
        }

        /// <summary>
        /// Writes FeldWarnung on the active dialog, using the same dispatch as InfoPanelError.
        /// </summary>
        public void InfoPanelWarning(string s)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dialog = DialogManagerBase.Instanz.ActiveDialog;
                var wizardDialog = dialog as WizardDialog;
                if (wizardDialog != null)
                {
                    wizardDialog.FeldWarnung = s;
                }
                var infoPanelDialog = dialog as InfoPanelDialog;
                if (infoPanelDialog != null)
                {
                    infoPanelDialog.FeldWarnung = s;
                }
                var infoPanelPopup = dialog as InfoPanelPopup;
                if (infoPanelPopup != null)
                {
                    infoPanelPopup.FeldWarnung = s;
                }
            }
        }

        public void InfoPanelWarningFormat(string format, params object[] parameters)
        {
            using (LogManager.GetTracer(Logger))
            {
                InfoPanelWarning(format.FormatStringSafe(parameters));
            }
        }

        /// <summary>
        /// Writes FeldInfo on the active dialog, using the same dispatch as InfoPanelError.
        /// </summary>
        public void InfoPanelInfo(string s)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dialog = DialogManagerBase.Instanz.ActiveDialog;
                var wizardDialog = dialog as WizardDialog;
                if (wizardDialog != null)
                {
                    wizardDialog.FeldInfo = s;
                }
                var infoPanelDialog = dialog as InfoPanelDialog;
                if (infoPanelDialog != null)
                {
                    infoPanelDialog.FeldInfo = s;
                }
                var infoPanelPopup = dialog as InfoPanelPopup;
                if (infoPanelPopup != null)
                {
                    infoPanelPopup.FeldInfo = s;
                }
            }
        }

        [Obsolete("Method1 is deprecated, implement it correctly.")]
        public void InfoPanelInfoFormat(string format, params object[] parameters)
        {
            using (LogManager.GetTracer(Logger))
            {
                InfoPanelInfo(format.FormatStringSafe(parameters));
            }
        }

        /// <summary>
        /// Setting a step description also empties the help, info, warning and error fields, so
        /// texts left over from the previous step do not stay visible next to the new description.
        /// </summary>
        public void InfoPanelStepDescription(string s)
        {
            using (LogManager.GetTracer(Logger))
            {
                var dialog = DialogManagerBase.Instanz.ActiveDialog;
                var wizardDialog = dialog as WizardDialog;
                if (wizardDialog != null)
                {
                    wizardDialog.WizardStepDescription = s;
                    wizardDialog.FeldHilfe = "";
                    wizardDialog.FeldInfo = "";
                    wizardDialog.FeldWarnung = "";
                    wizardDialog.FeldError = "";
                }
                var infoPanelDialog = dialog as InfoPanelDialog;
                if (infoPanelDialog != null)
                {
                    infoPanelDialog.WizardStepDescription = s;
                    infoPanelDialog.FeldHilfe = "";
                    infoPanelDialog.FeldInfo = "";
                    infoPanelDialog.FeldWarnung = "";
                    infoPanelDialog.FeldError = "";
                }
                var infoPanelPopup = dialog as InfoPanelPopup;
                if (infoPanelPopup != null)
                {
                    infoPanelPopup.WizardStepDescription = s;
                    infoPanelPopup.FeldHilfe = "";
                    infoPanelPopup.FeldInfo = "";
                    infoPanelPopup.FeldWarnung = "";
                    infoPanelPopup.FeldError = "";
                }
            }
        }

        /// <summary>
        /// The text comes from ResourceManager.GetMessage with the parameters, not from
        /// FormatStringSafe. The lookup and the panel update both run inside a SimpleContext
        /// defined as "WizardStepDescription", which is disposed after the update.
        /// </summary>
        public void InfoPanelStepDescriptionFormat(string format, params object[] parameters)
        {
            using (LogManager.GetTracer(Logger))
            {
                using (SimpleContext.Define("WizardStepDescription"))
                {
                    InfoPanelStepDescription(ResourceManager.GetMessage(format, parameters));
                }
            }
        }

        /// <summary>
        /// Passing an empty string clears the description and, through InfoPanelStepDescription,
        /// all four message fields as well.
        /// </summary>
        public void InfoPanelStepDescriptionClear()
        {
            using (LogManager.GetTracer(Logger))
            {
                using (SimpleContext.Define("WizardStepDescription"))
                {
                    InfoPanelStepDescription("");
                }
            }
        }

        /// <summary>
        /// ressourceId is true when called from the ShowProgress overloads, whose parameters are
        /// resource ids, and false from ShowProgressPlain. A new box is created on every call and
        /// replaces the field.
        /// </summary>
        private void ShowProgress(string progressTopic, string progressMessage, bool ressourceId, bool allowCancel)
        {
            _progressBox = new DlgProgressMessage(progressTopic, progressMessage, ressourceId, allowCancel);
            // The position is set before the box is shown, from the main dialog's location and
            // size.
            CenterForm(_progressBox);
            // The box is shown modally on its own thread so the caller can keep working while the
            // progress window stays up; HideProgressBox must therefore marshal its Close onto that
            // thread. The caller returns once the box is shown, so a Close cannot come before it.
            using var shown = new System.Threading.ManualResetEvent(false);
            // The handler must be attached before the thread starts. Otherwise Shown could fire
            // before the subscription, and WaitOne would never return.
            _progressBox.Shown += (sender, e) => shown.Set();
            // A new thread is created for each box. It ends when ShowDialog returns after the box
            // closes.
            var thread = new System.Threading.Thread(ThreadProc);
            thread.Start();
            // Blocks the caller until the Shown event has signalled the event.
            shown.WaitOne();
        }

        /// <summary>
        /// ShowDialog blocks this thread and runs the box's message loop until the box is closed.
        /// The thread reads the field when it runs.
        /// </summary>
        private void ThreadProc()
        {
            _progressBox.ShowDialog();
        }

        /// <summary>
        /// Returns a new DlgProgress over the given step range. It is not stored in the service, so
        /// HideProgressBox never closes it; the caller owns it.
        /// </summary>
        public IProgressControl StartProgress(Form parentForm, int minimumSteps, int maximumSteps)
        {
            using (LogManager.GetTracer(Logger))
            {
                return new DlgProgress(parentForm, minimumSteps, maximumSteps);
            }
        }

        /// <summary>
        /// Uses a step range of 0 to 0.
        /// </summary>
        public IProgressControl StartProgress(Form parentForm)
        {
            using (LogManager.GetTracer(Logger))
            {
                return new DlgProgress(parentForm, 0, 0);
            }
        }

        /// <summary>
        /// false marks topic and message as final text, not resource ids.
        /// </summary>
        public void ShowProgressPlain(string topic, string message, bool allowCancel)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgress(topic, message, false, allowCancel);
            }
        }

        /// <summary>
        /// Cancelling is allowed by default.
        /// </summary>
        public void ShowProgressPlain(string topic, string message)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgress(topic, message, false, true);
            }
        }

        /// <summary>
        /// Does nothing before the first ShowProgress call.
        /// </summary>
        public void HideProgressBox()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_progressBox == null)
                {
                    return;
                }

                // InvokeRequired is true for any thread other than the progress thread that owns
                // the box. The call re-enters there through BeginInvoke and returns at once, so
                // the box closes asynchronously.
                if (_progressBox.InvokeRequired)
                {
                    _progressBox.BeginInvoke(new HideProgressBoxDelegate(HideProgressBox));
                    return;
                }

                _progressBox.Close();
            }
        }

        /// <summary>
        /// true marks both strings as resource ids for DlgProgressMessage.
        /// </summary>
        public void ShowProgress(string resIdTopic, string resIdMessage, bool allowCancel)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgress(resIdTopic, resIdMessage, true, allowCancel);
            }
        }

        /// <summary>
        /// Resource-id variant with cancelling allowed.
        /// </summary>
        public void ShowProgress(string resIdTopic, string resIdMessage)
        {
            using (LogManager.GetTracer(Logger))
            {
                ShowProgress(resIdTopic, resIdMessage, true, true);
            }
        }

        /// <summary>
        /// Centers the form over the main dialog, with integer division truncating. Example: main
        /// dialog at (100, 50), sized 800x600, and a 300x100 form give X = 100 + (800 - 300)/2 =
        /// 350 and Y = 50 + (600 - 100)/2 = 300. A form larger than the main dialog gets a negative
        /// offset and starts left of or above it. MainDialog must be non-null.
        /// </summary>
        private static void CenterForm(Form form)
        {
            using (LogManager.GetTracer(Logger))
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Location = new Point(DialogManagerBase.Instanz.MainDialog.Location.X +
                                          (DialogManagerBase.Instanz.MainDialog.Width - form.Width)/2,
                                          DialogManagerBase.Instanz.MainDialog.Location.Y +
                                          (DialogManagerBase.Instanz.MainDialog.Height - form.Height)/2);
            }
        }

        /// <summary>
        /// Delegates directly to the static XMessageBox store, so the suppressed state is shared by
        /// all instances.
        /// </summary>
        public void LoadSuppressedMessages(String filename)
        {
            XMessageBox.LoadSuppressedMessages(filename);
        }

        public void StoreSuppressedMessages(String filename)
        {
            // Resetting the attributes to Normal clears flags such as ReadOnly on an existing file
            // before XMessageBox writes it.
            if (System.IO.File.Exists(filename))
            {
                System.IO.File.SetAttributes(filename, System.IO.FileAttributes.Normal);
            }

            XMessageBox.StoreSuppressedMessages(filename);
            //Jede Option wird einzelnd gespeichert ohne, dass das setzen schon bewirkt, dass eine
            //weitere gespeichert wird.
            //So werden erst nach dem Speichern die Optionen neu geladen.
            XMessageBox.LoadSuppressedMessages(filename);
        }

        /// <summary>
        /// The class is named with its full namespace because the Application alias points to the
        /// framework class. Exit runs only after the fatal dialog's Show call returns, and it asks
        /// all Windows Forms message loops to end.
        /// </summary>
        public void ShowFatalErrorBox(string errordescription)
        {
            DlgFinalExceptionHandler.Show(errordescription, _isMiveniaIntegrated);
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// XMessageBox.Show takes the text first and the caption second, the reverse of this
        /// method's parameters. No buttons or icon are passed, so XMessageBox's defaults apply.
        /// </summary>
        public MessageResult ShowMessageBoxPlain(string caption, string messageTextPlain)
        {
            using (LogManager.GetTracer(Logger))
            {
                return XMessageBox.Show(messageTextPlain, caption).ConvertFrom<MessageResult>();
            }
        }

        /// <summary>
        /// Uses OK with an error icon and true for the fifth argument, the same position where the
        /// showManager overloads pass their flag.
        /// </summary>
        public MessageResult ShowErrorBoxPlain(string caption, string message)
        {
            using (LogManager.GetTracer(Logger))
            {
                return
                    XMessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, true).ConvertFrom
                        <MessageResult>();
            }
        }

        /// <summary>
        /// A null help link leads the three-argument overload into its no-link branch.
        /// </summary>
        public MessageResult ShowErrorBox(string resIdTopic, string resIdMessage)
        {
            return ShowErrorBox(resIdTopic, resIdMessage, null);
        }

        /// <summary>
        /// Both ids are resolved before showing. Only a non-empty help link selects the XMessageBox
        /// overload that takes one, so null and "" behave the same.
        /// </summary>
        public MessageResult ShowErrorBox(string resIdTopic, string resIdMessage, string helpLink)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                string message = _resourceManager.GetLabel(resIdMessage);
                MessageResult result;
                if (string.IsNullOrEmpty(helpLink))
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Error, true).ConvertFrom
                            <MessageResult>();
                }
                else
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Error, true, helpLink).
                            ConvertFrom<MessageResult>();
                }
                return result;
            }
        }

        /// <summary>
        /// Forwards showManager in place of the fixed true, without a help link.
        /// </summary>
        public MessageResult ShowErrorBox(string resIdTopic, string resIdMessage, bool showManager)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                return XMessageBox.Show(_resourceManager.GetLabel(resIdMessage), topic, MessageBoxButtons.OK,
                                        MessageBoxIcon.Error, showManager).ConvertFrom<MessageResult>();
            }
        }

        /// <summary>
        /// Combines the showManager flag with the same null-or-empty help-link branch as the
        /// three-argument overload.
        /// </summary>
        public MessageResult ShowErrorBox(string resIdTopic, string resIdMessage, bool showManager, string helpLink)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                string message = _resourceManager.GetLabel(resIdMessage);
                MessageResult result;
                if (string.IsNullOrEmpty(helpLink))
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                         showManager).ConvertFrom<MessageResult>();
                }
                else
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Error,
                                         showManager, helpLink).ConvertFrom<MessageResult>();
                }
                return result;
            }
        }

        /// <summary>
        /// Yes and No only; the answer comes back as a MessageResult.
        /// </summary>
        public MessageResult ShowQuestionBoxPlain(string caption, string message)
        {
            using (LogManager.GetTracer(Logger))
            {
                return
                    XMessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, true).
                        ConvertFrom<MessageResult>();
            }
        }

        /// <summary>
        /// Adds Cancel as a third choice to the plain question box.
        /// </summary>
        public MessageResult ShowCancelQuestionBoxPlain(string caption, string message)
        {
            using (LogManager.GetTracer(Logger))
            {
                return
                    XMessageBox.Show(message, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, true).
                        ConvertFrom<MessageResult>();
            }
        }

        /// <summary>
        /// Chains through the help-link overload with null, ending in the private core with YesNo.
        /// </summary>
        public MessageResult ShowQuestionBox(string resIdTopic, string resIdMessage)
        {
            return ShowQuestionBox(resIdTopic, resIdMessage, null);
        }

        /// <summary>
        /// Chains through the help-link overload with null, ending in the private core with
        /// YesNoCancel.
        /// </summary>
        public MessageResult ShowCancelQuestionBox(string resIdTopic, string resIdMessage)
        {
            return ShowCancelQuestionBox(resIdTopic, resIdMessage, null);
        }

        public MessageResult ShowQuestionBox(string resIdTopic, string resIdMessage, string helpLink)
        {
            return ShowQuestionBox(resIdTopic, resIdMessage, helpLink, MessageBoxButtons.YesNo);
        }

        public MessageResult ShowCancelQuestionBox(string resIdTopic, string resIdMessage, string helpLink)
        {
            return ShowQuestionBox(resIdTopic, resIdMessage, helpLink, MessageBoxButtons.YesNoCancel);
        }

        /// <summary>
        /// Shared core for both question variants. The conditional expression picks the XMessageBox
        /// overload with or without the help link, and its result is converted once.
        /// </summary>
        private MessageResult ShowQuestionBox(string resIdTopic, string resIdMessage, string helpLink,
                                              MessageBoxButtons buttons)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                string message = _resourceManager.GetLabel(resIdMessage);

                return (string.IsNullOrEmpty(helpLink)
                            ? XMessageBox.Show(message, topic, buttons, MessageBoxIcon.Question, true)
                            : XMessageBox.Show(message, topic, buttons, MessageBoxIcon.Question, true, helpLink))
                    .ConvertFrom<MessageResult>();
            }
        }

        /// <summary>
        /// Always YesNo; no Cancel variant exists with showManager.
        /// </summary>
        public MessageResult ShowQuestionBox(string resIdTopic, string resIdMessage, bool showManager)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                return XMessageBox.Show(_resourceManager.GetLabel(resIdMessage), topic, MessageBoxButtons.YesNo,
                                        MessageBoxIcon.Question, showManager).ConvertFrom<MessageResult>();
            }
        }

        /// <summary>
        /// YesNo with the showManager flag, and the help link passed only when non-empty.
        /// </summary>
        public MessageResult ShowQuestionBox(string resIdTopic, string resIdMessage, bool showManager, string helpLink)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                string message = _resourceManager.GetLabel(resIdMessage);
                MessageResult result;
                if (string.IsNullOrEmpty(helpLink))
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                         showManager).ConvertFrom<MessageResult>();
                }
                else
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                         showManager, helpLink).ConvertFrom<MessageResult>();
                }
                return result;
            }
        }

        /// <summary>
        /// OK with a warning icon and the fifth argument set to true.
        /// </summary>
        public MessageResult ShowWarningBoxPlain(string caption, string message)
        {
            using (LogManager.GetTracer(Logger))
            {
                return
                    XMessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning, true).
                        ConvertFrom<MessageResult>();
            }
        }

        /// <summary>
        /// Null help link, so the no-link branch of the next overload runs.
        /// </summary>
        public MessageResult ShowWarningBox(string resIdTopic, string resIdMessage)
        {
            return ShowWarningBox(resIdTopic, resIdMessage, null);
        }

        /// <summary>
        /// Resolves both ids, then chooses the overload with or without the help link.
        /// </summary>
        public MessageResult ShowWarningBox(string resIdTopic, string resIdMessage, string helpLink)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                string message = _resourceManager.GetLabel(resIdMessage);
                MessageResult result;
                if (string.IsNullOrEmpty(helpLink))
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Warning, true).
                            ConvertFrom<MessageResult>();
                }
                else
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Warning, true, helpLink).
                            ConvertFrom<MessageResult>();
                }
                return result;
            }
        }

        /// <summary>
        /// Forwards showManager instead of the fixed true.
        /// </summary>
        public MessageResult ShowWarningBox(string resIdTopic, string resIdMessage, bool showManager)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                return XMessageBox.Show(_resourceManager.GetLabel(resIdMessage), topic, MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning, showManager).ConvertFrom<MessageResult>();
            }
        }

        /// <summary>
        /// Combines showManager with the null-or-empty help-link branch.
        /// </summary>
        public MessageResult ShowWarningBox(string resIdTopic, string resIdMessage, bool showManager, string helpLink)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                string message = _resourceManager.GetLabel(resIdMessage);
                MessageResult result;
                if (string.IsNullOrEmpty(helpLink))
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Warning, showManager).
                            ConvertFrom<MessageResult>();
                }
                else
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Warning, showManager,
                                         helpLink).ConvertFrom<MessageResult>();
                }
                return result;
            }
        }

        /// <summary>
        /// Defaults showMessageManager to true, matching the other Plain boxes.
        /// </summary>
        public MessageResult ShowInfoBoxPlain(string caption, string message)
        {
            using (LogManager.GetTracer(Logger))
            {
                return ShowInfoBoxPlain(caption, message, true);
            }
        }

        /// <summary>
        /// OK with an information icon; the flag is passed through unchanged.
        /// </summary>
        public MessageResult ShowInfoBoxPlain(string caption, string message, bool showMessageManager)
        {
            using (LogManager.GetTracer(Logger))
            {
                return XMessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information,
                                        showMessageManager).ConvertFrom<MessageResult>();
            }
        }

        /// <summary>
        /// Null help link, so the no-link branch runs.
        /// </summary>
        public MessageResult ShowInfoBox(string resIdTopic, string resIdMessage)
        {
            return ShowInfoBox(resIdTopic, resIdMessage, null);
        }

        /// <summary>
        /// Resolves both ids, then chooses the overload with or without the help link.
        /// </summary>
        public MessageResult ShowInfoBox(string resIdTopic, string resIdMessage, string helpLink)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                string message = _resourceManager.GetLabel(resIdMessage);
                MessageResult result;
                if (string.IsNullOrEmpty(helpLink))
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Information, true).
                            ConvertFrom<MessageResult>();
                }
                else
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Information, true,
                                         helpLink).ConvertFrom<MessageResult>();
                }
                return result;
            }
        }

        /// <summary>
        /// Forwards showManager instead of the fixed true.
        /// </summary>
        public MessageResult ShowInfoBox(string resIdTopic, string resIdMessage, bool showManager)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                return XMessageBox.Show(_resourceManager.GetLabel(resIdMessage), topic, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information, showManager).ConvertFrom<MessageResult>();
            }
        }

        /// <summary>
        /// Combines showManager with the same null-or-empty help-link branch as the other box
        /// types.
        /// </summary>
        public MessageResult ShowInfoBox(string resIdTopic, string resIdMessage, bool showManager, string helpLink)
        {
            using (LogManager.GetTracer(Logger))
            {
                string topic = _resourceManager.GetLabel(resIdTopic);
                string message = _resourceManager.GetLabel(resIdMessage);
                MessageResult result;
                if (string.IsNullOrEmpty(helpLink))
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Information,
                                         showManager).ConvertFrom<MessageResult>();
                }
                else
                {
                    result =
                        XMessageBox.Show(message, topic, MessageBoxButtons.OK, MessageBoxIcon.Information,
                                         showManager, helpLink).ConvertFrom<MessageResult>();
                }
                return result;
            }
        }

        #endregion
    }
}
