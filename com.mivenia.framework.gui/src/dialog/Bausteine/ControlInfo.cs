/*
 * Holds the help and validation texts, severity and original back color that belong to one
 * control. Every constructor ends in the three-argument Init, which starts the severity at Ok and
 * the texts empty. Setting ErrorText, WarningText or InfoText first stores the value and then
 * raises ValidationMessageCreatedEvent with fresh args. A handler can then replace any of the
 * three texts or the help text, and only the values it flags as provided are taken over.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using com.mivenia.framework.gui.dialog.Interfaces;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    public class ControlInfo : IControlInfo
    {
        public event ValidationMessageCreated ValidationMessageCreatedEvent;

        /// <summary>
        /// With no subscriber the args stay unset, so the calling setter keeps exactly the value it
        /// was given.
        /// </summary>
        public void OnValidationMessageCreatedEvent(ValidateionMessageCreatedEventArgs args)
        {
            if (ValidationMessageCreatedEvent != null)
                ValidationMessageCreatedEvent(args);
        }

        public ControlInfo(Control parent, string helpText, int applicationTipp)
        {
            Init(parent, helpText, applicationTipp);
        }

        public ControlInfo(Control parent, string helpText)
        {
            Init(parent, helpText);
        }

        public ControlInfo(string helpText)
        {
            Init(helpText);
        }

        public ControlInfo(Control parent)
        {
            Init(parent, "");
        }

        /// <summary>
        /// The getter appends ": " only when a caption exists, e.g. "Name" yields "Name: ", while
        /// null or empty yields "". The result can then be put straight in front of a message.
        /// </summary>
        public string ControlCaption
        {
            get
            {
                if (!String.IsNullOrEmpty(_controlCaption))
                    return _controlCaption + ": ";
                return "";

            }
            set { _controlCaption = value; }
        }

        public string ErrorText
        {
            get { return _errorText; }
            // The value is stored before the event fires, so a handler that provides nothing
            // leaves it in place. A handler may overwrite this text and also the other two texts
            // and HelpText in the same call.
            set
            {
                _errorText = value;
                var args = new ValidateionMessageCreatedEventArgs();
                OnValidationMessageCreatedEvent(args);
                if (args.ErrorTextProvided) 
                    _errorText = args.ErrorText;
                if (args.WarningTextProvided)
                    _warningText = args.WarningText;
                if (args.InfoTextProvided)
                    _infoText = args.InfoText;
                if (args.HelpTextProvided)
                    HelpText = args.HelpText;
            }
        }

        public string WarningText
        {
            get { return _warningText; }
            set
            {
                _warningText = value;
                var args = new ValidateionMessageCreatedEventArgs();
                OnValidationMessageCreatedEvent(args);
                if (args.ErrorTextProvided)
                    _errorText = args.ErrorText;
                if (args.WarningTextProvided)
                    _warningText = args.WarningText;
                if (args.InfoTextProvided)
                    _infoText = args.InfoText;
                if (args.HelpTextProvided)
                    HelpText = args.HelpText;
            }
        }

        public string InfoText
        {
            get { return _infoText; }
            set
            {
                _infoText = value;
                var args = new ValidateionMessageCreatedEventArgs();
                OnValidationMessageCreatedEvent(args);
                if (args.ErrorTextProvided)
                    _errorText = args.ErrorText;
                if (args.WarningTextProvided)
                    _warningText = args.WarningText;
                if (args.InfoTextProvided)
                    _infoText = args.InfoText;
                if (args.HelpTextProvided)
                    HelpText = args.HelpText;
            }
        }

        public string HelpText { get; set; }

        /// <summary>
        /// Taken from the control at construction. It stays the default color when the info is
        /// built without a control.
        /// </summary>
        public Color BackColor { get; private set; }

        /// <summary>
        /// CheckDirtyDialog.UpdateSeverities overwrites this from its annotation map whenever the
        /// language changes.
        /// </summary>
        public Severity Severity { get; set; }

        public Control Control { get; private set; }

        /// <summary>
        /// This is 0 unless the three-argument constructor supplied a value.
        /// </summary>
        public int ApplicationTipp { get; private set; }

        /// <summary>
        /// A null parent is allowed: Control stays null and BackColor is not read.
        /// </summary>
        private void Init(Control parent, string helpText, int applicationTipp)
        {
            Control = parent;
            HelpText = helpText;
            ApplicationTipp = applicationTipp;
            if (Control != null)
                BackColor = Control.BackColor;
            Severity = Severity.Ok;
            _errorText = "";
            _warningText = "";
            _controlCaption = "";
        }

        private void Init(Control parent, string helpText)
        {
            Init(parent, helpText, 0);
        }

        private void Init(string helpText)
        {
            Init(null, helpText, 0);
        }

        /// <summary>
        /// These initializers run before any constructor, so every text is "" even where Init does
        /// not reset it.
        /// </summary>
        private string _errorText = "";
        private string _warningText = "";
        private string _infoText = "";
        private string _controlCaption = "";


    }
}
