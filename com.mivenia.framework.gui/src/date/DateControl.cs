/*
 * Date entry made of a borderless textbox for typed dates and a small drop-down picker, with a
 * DateInformation value as the model behind both. Description is the bindable string form. Typed
 * text is parsed on leave, picked dates arrive through the picker's ValueChange, and each real
 * change raises ContentChanged. Text that does not parse is kept in _textBoxInput and reported
 * through ISyntaxErrorProvider instead of replacing the model. Display writes the model into both
 * children inside a ControlsSuspender, whose initializing flag stops those writes from counting as
 * user input; SuspendDisplay defers Display until it is disposed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common;
using Application = com.mivenia.framework.common.Application;
using com.mivenia.framework.common.dates;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.dialog.Interfaces;

namespace com.mivenia.framework.gui.date
{
    public class DateControl : UserControl, ISyntaxErrorProvider, ITooltipControl, IWatchedControl
    {
        /// <summary>
        /// Set only by DateControlSuspender; while it is true, Display does nothing.
        /// </summary>
        private bool _displayingSuspended;
        private DateInformation _dateInformation = DateInformation.None;
        /// <summary>
        /// Last text that failed to parse; Display shows it whenever the model formats to an empty
        /// string.
        /// </summary>
        private string _textBoxInput = String.Empty;
        /// <summary>
        /// True during Display and whenever SetInitializing(true) is in force; the event handlers
        /// and the Description getter skip their work then.
        /// </summary>
        private bool _controlsInitializing;

        private IContainer components;
        private TextBox _txtDate;
        private DatePicker _picker;
        private Panel panel1;

        protected static bool IsRunningInDesigner
        {
            get { return DesignerEnvironment.IsRunningInDesigner; }
        }

        public event EventHandler ContentChanged;

        public event EventHandler<EventArgs> Activating;

        private void OnContentChanged()
        {
            if (ContentChanged != null)
            {
                ContentChanged(this, EventArgs.Empty);
            }
        }

        public DateControl()
        {
            InitializeComponent();

            // Mouse and focus events of both children are forwarded to the UserControl's own, so
            // handlers attached to the DateControl see them.
            _picker.MouseHover += OnMouseHover;
            _txtDate.MouseHover += OnMouseHover;

            _picker.MouseLeave += OnMouseLeave;
            _txtDate.MouseLeave += OnMouseLeave;

            _picker.Enter += OnEnter;
            _txtDate.Enter += OnEnter;

            _picker.Leave += OnLeave;
            _txtDate.Leave += OnLeave;

            _picker.ValueChange += PickerValueChange;

            // The language handler is removed again in Dispose.
            if (!IsRunningInDesigner)
            {
                var rm = Application.Instanz.GetRootService<IResourceManager>();
                if (rm != null)
                    rm.LanguageChangeFinishedEvent += ApplicationLanguageChanged;
            }
        }

        public bool FocusInput()
        {
            return _txtDate.Focus();
        }

        #region Interface

        [Bindable(true)]
        [DefaultValue("")]
        public string Description
        {
            get
            {
                // Reads the textbox on each call, so typed text counts even before the textbox is
                // left; the parse result overwrites the model.
                if (!_controlsInitializing)
                    DateInformation.TryParse(_txtDate.Text, out _dateInformation);

                return _dateInformation.AsInformation;
            }
            set
            {
                _dateInformation = new DateInformation(value);
                // A null date keeps any pending invalid input, so Display can still show it.
                if (!_dateInformation.IsNull)
                    ClearError();
                Display();
            }
        }

        public string Content
        {
            // Returns the raw text while it does not parse, so state tracking sees invalid input
            // as a change.
            get { return HasSyntaxError ? _txtDate.Text : Description; }
        }

        public void Clear(MiveniaBindingSource bindingSource)
        {
            // Nothing happens when the model is already None, so there is no ContentChanged and no
            // write to the source. Otherwise the cleared value is written to the binding at once.
            if (_dateInformation != DateInformation.None)
            {
                ClearError();
                _dateInformation = DateInformation.None;
                Display();
                OnContentChanged();
                this.CommitTo(bindingSource);
            }
        }

        public void ClearError()
        {
            _textBoxInput = String.Empty;
        }

        public override Color BackColor
        {
            // Reads the textbox colour; the setter applies the colour to the control and both
            // children.
            get { return _txtDate.BackColor; }
            set
            {
                base.BackColor = value;
                _txtDate.BackColor = value;
                _picker.BackColor = value;
            }
        }

        /// <summary>
        /// Declared new, so it takes effect only through a DateControl reference, while code
        /// holding a Control reference gets the base property; the same holds for Visible below.
        /// </summary>
        public new Boolean Enabled
        {
            get { return _txtDate.Enabled; }
            set
            {
                base.Enabled = value;
                _txtDate.Enabled = value;
                _picker.Enabled = value;
            }
        }

        public new Boolean Visible
        {
            get { return _txtDate.Visible; }
            set
            {
                base.Visible = value;
                _txtDate.Visible = value;
                _picker.Visible = value;
            }
        }

        public Control TooltipControl
        {
            get { return _txtDate; }
        }

        #endregion

        #region ISyntaxErrorProvider Members

        public bool HasSyntaxError
        {
            get
            {
                DateInformation info;
                // Computed from the current textbox text, not from _textBoxInput.
                return !DateInformation.TryParse(_txtDate.Text, out info);
            }
        }

        public string SyntaxErrorMessage
        {
            // For example, text 31.31 gives the message 31.31 ist kein gültiges Datum.
            get { return !HasSyntaxError ? String.Empty : String.Format("{0} ist kein gültiges Datum.", _txtDate.Text); }
        }

        public void ResetSyntaxError()
        {
            // Only redraws the model; if the model formats to an empty string, the stored invalid
            // input reappears unless ClearError ran first.
            Display();
        }

        #endregion

        /// <summary>
        /// Meant for a using block: Display is skipped inside it and runs once when the suspender
        /// is disposed.
        /// </summary>
        public IDisposable SuspendDisplay()
        {
            return new DateControlSuspender(this);
        }

        public void SetInitializing(bool initializing)
        {
            _controlsInitializing = initializing;
            // The picker gets the same flag, so it stops raising ValueChange.
            _picker.SetInitializing(initializing);
        }

        private void OnLeave(object sender, EventArgs e)
        {
            OnLeave(e);
        }

        private void OnEnter(object sender, EventArgs e)
        {
            OnEnter(e);
        }

        private void OnMouseLeave(object sender, EventArgs e)
        {
            OnMouseLeave(e);
        }

        private void OnMouseHover(object sender, EventArgs e)
        {
            OnMouseHover(e);
        }

        private void PickerValueChange(DateTime date)
        {
            if (!_controlsInitializing)
            {
                // Compares the string form before and after, so picking the day already shown
                // raises no ContentChanged.
                var oldContent = _dateInformation.AsInformation;
                Date = date;
                var newContent = _dateInformation.AsInformation;

                if (oldContent != newContent)
                    OnContentChanged();
            }
        }

        private void TxtDateLeave(object sender, EventArgs e)
        {
            if (!_controlsInitializing)
            {
                DateInformation info;
                // A valid entry replaces the model only if its string form differs, and Display
                // then rewrites the text in its formatted form. Invalid text is kept for later
                // Display calls.
                if (DateInformation.TryParse(_txtDate.Text, out info))
                {
                    if (_dateInformation.AsInformation != info.AsInformation)
                    {
                        _dateInformation = info;
                        OnContentChanged();
                    }
                    Display();
                }
                else _textBoxInput = _txtDate.Text;
            }
        }

        private void TxtDateTextChanged(object sender, EventArgs e)
        {
            // Raised on every keystroke; the initializing flag filters out writes made by Display.
            if (!_controlsInitializing)
                OnContentChanged();
        }

        private void ApplicationLanguageChanged()
        {
            // Invalid input is left as typed, and a valid date is reformatted for the new
            // language. This write is not wrapped in a ControlsSuspender, so if the text changes
            // it raises ContentChanged through TextChanged.
            if (!_controlsInitializing)
                if (!HasSyntaxError)
                    _txtDate.Text = Converter.ConvertToString<DateInformation>(_dateInformation);
        }

        private DateTime? Date
        {
            get { return _dateInformation.ApproximatedDate; }
            set
            {
                // Keeps only year, month and day, dropping the time of day; a null date resets the
                // model to None.
                _dateInformation = value.HasValue
                    ? new DateInformation(value.Value.Year, value.Value.Month, value.Value.Day)
                    : DateInformation.None;
                if (value.HasValue)
                    ClearError();
                Display();
            }
        }

        private void Display()
        {
            if (!_displayingSuspended)
            {
                // Marks the control as initializing, so the textbox and picker events caused by
                // these writes are ignored.
                using (new ControlsSuspender(this))
                {
                    var str = Converter.ConvertToString<DateInformation>(_dateInformation);
                    _txtDate.Text = String.IsNullOrEmpty(str) ? _textBoxInput : str;
                    try
                    {
                        // Without a date the picker shows today. If the picker rejects a date with
                        // ArgumentOutOfRangeException, it stays at its previous value while the
                        // text still shows the date.
                        _picker.Value = Date ?? DateTime.Today;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                    }
                }
            }
        }

        #region Implementation of IWatchedControl

        public IControlInfo ControlInfo
        {
            get
            {
                if (!(Tag is ControlInfo))
                    Tag = new ControlInfo(this, "");
                return Tag as ControlInfo;
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Removes the language handler so the resource manager no longer references this
            // control.
            if (disposing && !IsRunningInDesigner)
            {
                var rm = Application.Instanz.GetRootService<IResourceManager>();
                if (rm != null)
                    rm.LanguageChangeFinishedEvent -= ApplicationLanguageChanged;
            }
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The textbox takes the left part, and the 14 by 16 panel at x=104 clips the 22 by 20
        /// picker placed at (-6,-3) to its own area. Minimum and maximum size fix the height at 16
        /// and keep the width at 120 or more.
        /// </summary>
        private void InitializeComponent()
        {
            _txtDate = new TextBox();
            panel1 = new Panel();
            _picker = new DatePicker();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // _txtDate
            // 
            _txtDate.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _txtDate.BorderStyle = BorderStyle.None;
            _txtDate.Location = new Point(1, 2);
            _txtDate.Name = "_txtDate";
            _txtDate.Size = new Size(102, 13);
            _txtDate.TabIndex = 0;
            _txtDate.TextAlign = HorizontalAlignment.Center;
            _txtDate.TextChanged += TxtDateTextChanged;
            _txtDate.Leave += TxtDateLeave;
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            panel1.BackColor = Color.White;
            panel1.Controls.Add(_picker);
            panel1.Location = new Point(104, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(14, 16);
            panel1.TabIndex = 2;
            // 
            // _picker
            // 
            _picker.Anchor = AnchorStyles.None;
            _picker.Location = new Point(-6, -3);
            _picker.Name = "_picker";
            _picker.Size = new Size(22, 20);
            _picker.TabIndex = 1;
            _picker.TabStop = false;
            // 
            // DateControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(panel1);
            Controls.Add(_txtDate);
            MaximumSize = new Size(0, 16);
            MinimumSize = new Size(120, 16);
            Name = "DateControl";
            Size = new Size(120, 16);
            panel1.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Sets the initializing flag for its lifetime; Dispose sets it to false whatever it was
        /// before.
        /// </summary>
        private class ControlsSuspender : IDisposable
        {
            private readonly DateControl _parent;

            public ControlsSuspender(DateControl parent)
            {
                _parent = parent;
                parent.SetInitializing(true);
            }

            public void Dispose()
            {
                _parent.SetInitializing(false);
            }
        }

        private class DateControlSuspender : IDisposable
        {
            private readonly DateControl _parent;

            /// <summary>
            /// Display runs when the suspender is disposed, showing whatever changed in between.
            /// </summary>
            public DateControlSuspender(DateControl parent)
            {
                _parent = parent;
                parent._displayingSuspended = true;
            }

            public void Dispose()
            {
                _parent._displayingSuspended = false;
                _parent.Display();
            }
        }
    }

    /// <summary>
    /// Picker that raises ValueChange only when the drop-down closes, and not while initializing or
    /// when the close counts as cancelled.
    /// </summary>
    internal class DatePicker : DateTimePicker
    {
        public event Action<DateTime> ValueChange;

        private bool _initializing;

        public void SetInitializing(bool initializing)
        {
            _initializing = initializing;
        }

        /// <summary>
        /// ValueChange is raised before the base close-up handling.
        /// </summary>
        protected override void OnCloseUp(EventArgs eventargs)
        {
            if (!_initializing && !_cancelled)
                if (ValueChange != null)
                {
                    ValueChange(Value);
                }
            base.OnCloseUp(eventargs);
        }

        private int _lastMsg;
        private bool _cancelled;

        /// <summary>
        /// Tracks the id of the previous message. On 0x87, _cancelled becomes true only if that
        /// message was 0x204E. On 0x100D, unless it was 0x102, _cancelled becomes true when it was
        /// anything but 0x204E. OnCloseUp reads the result.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 0x87:
                    _cancelled = _lastMsg == 0x204E;
                    break;

                case 0x100D:
                    if (_lastMsg != 0x102)
                        _cancelled = !(_lastMsg == 0x204E);
                    break;
            }
            _lastMsg = m.Msg;
            base.WndProc(ref m);
        }
    }
}
