/*
 * Shows a modal-style message window with an endless marquee progress bar and, if allowed, a
 * Cancel button. The texts come either straight from the caller or from the resource manager,
 * which, together with the message service, is looked up once per type in the static constructor.
 * Init uses the hidden label's preferred size to enlarge the window to fit the message. The Cancel
 * button and the Escape key both lead to DoCancel, which raises ProgressMessageCancelled and then
 * closes with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;
using Application = com.mivenia.framework.common.Application;
using Keys = System.Windows.Forms.Keys;

namespace com.mivenia.framework.gui.message
{
    public partial class DlgProgressMessage : Form
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(DlgProgressMessage));
        private static readonly IResourceManager ResourceManager;
        private static readonly IMessageService MessageService;
        private bool _allowCancel;

        #region EVENT ProgressMessageCancelled

        /// <summary>
        /// Wird ausgelöst, wenn nach einer längeren Operation der Abbrechen-Button angeclickt wurde
        /// </summary>
        public event ProgressMessageCancelledEvent ProgressMessageCancelled;

        /// <summary>
        /// Löst das Event "ProgressMessageCancelled" aus.
        /// </summary>
        private void OnProgressMessageCancelled()
        {
            ProgressMessageCancelled?.Invoke();
        }

        #endregion

        static DlgProgressMessage()
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                // Runs once for the type; all instances share these services, so the resource
                // lookup must succeed before the first dialog is built.
                ResourceManager ??= Application.Instanz.GetRootService<IResourceManager>();
                MessageService ??= DialogManagerBase.Instanz.GetService<IMessageService>();
            }
        }

        /// <summary>
        /// Erzeugt eine neue Progress-Message-Dialogfenster
        /// </summary>
        /// <param name="resIdTopic">Ressource-Id für den Überschriftstext oder Text für Überschrift, wenn ressourceId == false</param>
        /// <param name="resIdMessage">Ressource-Id für den Text oder Text, wenn ressourceId == false</param>
        /// <param name="ressourceId">Übergebener Text ist Ressource-Id</param>
        /// <param name="allowCancel">Controlbox sichtbar</param>
        public DlgProgressMessage(string resIdTopic, string resIdMessage, bool ressourceId, bool allowCancel)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                InitializeComponent();
                // Init uses designer controls, so it must run after InitializeComponent.
                Init(resIdTopic, resIdMessage, ressourceId, allowCancel);
            }
        }

        private void Init(string resIdTopic, string resIdMessage, bool ressourceId, bool allowCancel)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                if (ressourceId)
                {
                    Text = ResourceManager.GetLabel(resIdTopic);
                    _txtMessage.Text = ResourceManager.GetLabel(resIdMessage);
                    // The label is hidden; it holds the same text only so that its preferred size
                    // can be measured below.
                    _lblMessage.Text = _txtMessage.Text;
                }
                else
                {
                    Text = resIdTopic;
                    _txtMessage.Text = resIdMessage;
                    _lblMessage.Text = resIdMessage;
                }

                _btnCancel.Visible = allowCancel;
                _allowCancel = allowCancel;

                // The button caption always comes from resources, even when the other texts were
                // passed in directly.
                _btnCancel.Text = ResourceManager.GetLabel("abbrechen");

                // A positive difference is how much the text box, and so the form, has to grow to
                // fit the message.
                var optWidth = (_lblMessage.PreferredWidth - _txtMessage.Width);
                var optHeight = (_lblMessage.PreferredHeight - _txtMessage.Height);

                int heightNeeded = Height + optHeight;
                if (optWidth > 0)
                    Width += optWidth;

                if (optHeight > 0)
                    Height += optHeight;

                // After growing, Height is below heightNeeded only when the form could not take
                // the full height, and only then is a scroll bar shown. For example, with Height
                // 125 and optHeight 24, Height becomes 149 and no scroll bar appears.
                _txtMessage.ScrollBars = (Height < heightNeeded) ? ScrollBars.Vertical : ScrollBars.None;

                ResizeForm();

                // Set in advance so that closing the window in any way reports Cancel.
                DialogResult = DialogResult.Cancel;

                SizeChanged += DlgProgressMessageSizeChanged;
                KeyDown += DlgUserMessageKeyDown;
                _btnCancel.Click += BtnCancelClick;
                
                _progressBar.Style = ProgressBarStyle.Marquee;
            }
        }

        private void DlgProgressMessageSizeChanged(object sender, EventArgs e)
        {
            ResizeForm();
        }

        private void ResizeForm()
        {
            // When Cancel is allowed, the button's width is taken off as well; for example, a
            // Width of 363 with the 84-wide button leaves a 229-wide bar.
            int paddingAndButton = 50;  // padding + border etc.
            if (_allowCancel)
            {
                paddingAndButton += _btnCancel.Width;
            }

            _progressBar.Width = Width - paddingAndButton;
        }

        private void DlgUserMessageKeyDown(object sender, KeyEventArgs e)
        {
            using (var tracer = LogManager.GetTracer(Logger))
            {
                // The designer sets KeyPreview, so the form sees Escape before any child control;
                // without allowCancel the key is ignored.
                if (e.KeyCode == Keys.Escape && _allowCancel)
                {
                    DoCancel();
                }
            }
        }

        private void BtnCancelClick(object sender, EventArgs e)
        {
            // This needs no allowCancel check, because the button is hidden when cancelling is not
            // allowed.
            DoCancel();
        }

        private void DoCancel()
        {
            Logger.Info("User Input >Cancel< on Message: '"+_lblMessage.Text+"', Topic: '"+Text+"'");
            // Subscribers are told before the window closes, while it is still showing.
            OnProgressMessageCancelled();
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
