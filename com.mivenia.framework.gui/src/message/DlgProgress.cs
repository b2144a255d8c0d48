/*
 * Shows a small modeless, top-most progress window over a parent form, disables the parent's
 * enabled controls and ControlBox while it is open, and gives them back when progress ends or is
 * cancelled. Callers may use it from any thread: the setters and the step methods hand work to the
 * UI thread with BeginInvoke when InvokeRequired is true, so they can return before the display
 * has changed. Each step updates the text, the count label and the percentage, then checks whether
 * the bar has reached its maximum. Finish then closes the window either through a short timer that
 * raises ProgressFinished, or directly with ProgressCancelled if the Cancel button ran
 * CancelMethod.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;

namespace com.mivenia.framework.gui.message
{
    /// <summary>
    /// A minimalistic ProgressBar
    /// </summary>
    public partial class DlgProgress : Form, IProgressControl, IDisposable
    {
        /// <summary>
        /// Signatures used to run a setter again on the UI thread through BeginInvoke; SetValue
        /// reuses SetProgressMaxDelegate because it also takes a single int.
        /// </summary>
        private delegate void SetProgressMaxDelegate(int maximum);
        private delegate void SetStepDelegate(string step, int steps);
        private delegate void SetTextDelegate(string step);
        private delegate void EnableControlDelegate(Control c, bool b);
        /// <summary>
        /// Type of CancelMethod, which is what the Cancel button runs.
        /// </summary>
        public delegate void AbbruchDelegate();

        #region EVENT ProgressFinished

        /// <summary>
        /// Definiert die Möglichkeit einen Delegate an das Event anzuhängen.
        /// </summary>
        public event ProgressFinished ProgressFinished;
        /// <summary>
        /// Löst das Event "ProgressFinished" aus.
        /// </summary>
        private void OnProgressFinished()
        {
            // A null check is needed because invoking an event with no subscribers would throw.
            if (ProgressFinished is { })
            {
                ProgressFinished();
            }
        }

        #endregion

        #region EVENT ProgressCancelled

        /// <summary>
        /// Raised by Finish instead of ProgressFinished once the Cancel button has run
        /// CancelMethod.
        /// </summary>
        public event ProgressCancelled ProgressCancelled;


        /// <summary>
        /// Löst das Event "ProgressCancelled" aus.
        /// </summary>
        private void OnProgressCancelled()
        {
            ProgressCancelled?.Invoke();
        }

        #endregion

        /// <summary>
        /// Parent window whose controls are disabled on Load and re-enabled by EnableParent; it is
        /// also the reference point for centring.
        /// </summary>
        private readonly Form _parent;
        /// <summary>
        /// Holds only the parent controls that were enabled at Load, so EnableParent leaves
        /// controls that were already disabled as they were.
        /// </summary>
        private readonly List<Control> _controlsOfParent = new List<Control>();
        /// <summary>
        /// Kept separately from the progress bar, which keeps its own minimum at the designer
        /// value; it is used only to decide whether to hide or finish.
        /// </summary>
        private int _minimum;
        /// <summary>
        /// Set once Value reaches Maximum and cleared again by SetMaximum, so a new maximum
        /// restarts auto-hide.
        /// </summary>
        private bool _completed;
        /// <summary>
        /// Keeps Finish from starting the close timer again after the timer has already closed the
        /// window.
        /// </summary>
        private bool _finished = false;
        /// <summary>
        /// Chooses which path Finish takes, the close timer with ProgressFinished or an immediate
        /// close with ProgressCancelled.
        /// </summary>
        private bool _cancelled = false;
        /// <summary>
        /// Original-Value of ControlBox of the parent window
        /// </summary>
        private bool _parentControlBoxOrigValue = false;

        /// <summary>
        /// Creates the DlgProgress object
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="minimumSteps"></param>
        /// <param name="maximumSteps"></param>
        public DlgProgress(Form parent, int minimumSteps, int maximumSteps)
        {
            // Set before the null check, so AutoHide is already true when the first step comes in.
            AutoHide = true;

            if (parent == null)
                throw new ArgumentNullException(nameof(parent));

            _parent = parent;

            Load += ProgressLoad;
            // Shown and the parent's Move (hooked in ProgressLoad) both re-centre the window on
            // the parent.
            Shown += CenterOnParentForm;

            InitializeComponent();

            // For example, a parent 800 wide with this form 451 wide gives leftShift 174.
            var leftShift = (parent.Width - Width)/2;
            var upShift = (parent.Height - Height)/2;
            Left = parent.Left + leftShift;
            Top = parent.Top + upShift;

            _finishProgressTimer.Enabled = false;
            _finishProgressTimer.Tick += FinishProgressTimerTick;
            // Replaces the designer's 200 ms interval, so the window closes about 10 ms after the
            // last step.
            _finishProgressTimer.Interval = 10;

            // Maximum must be set before Minimum, because the Maximum setter also writes Minimum.
            // For example, (0, 10) sets the bar maximum to 10, then Minimum to 10 and then to 0,
            // and since 0 <= 10 the window is shown.
            Maximum = maximumSteps;
            Minimum = minimumSteps;
            if (Minimum <= Maximum)
            {
                Show();
            }
        }

        /// <summary>
        /// Der Delegtete, der aufgerufen wird, wenn auf btnCancel geclickt wird.
        /// </summary>
        public AbbruchDelegate CancelMethod { get; set; }

        /// <summary>
        /// Sets the current progress bar maximum
        /// </summary>
        public int Maximum
        {
            get => _progressBar.Maximum;
            set
            {
                // SetMaximum resets Value to 0, so setting Maximum in the middle of a run starts
                // the bar again.
                SetMaximum(value);
                Minimum = value;
            }
        }

        /// <summary>
        /// Sets the progress bar minimum
        /// </summary>
        public int Minimum
        {
            get => _minimum;
            set
            {
                _minimum = value;
                // Hides the window, but does not close it, whenever the minimum is larger than the
                // maximum.
                if (Minimum > Maximum)
                    Hide();
            }
        }

        /// <summary>
        /// Gets or sets the current value of progress bar
        /// </summary>
        public int Value
        {
            get => _progressBar.Value;
            // Goes through SetValue so that calls from other threads are marshalled; the value is
            // not checked against the bar's range here.
            set => SetValue(value);
        }

        /// <summary>
        /// When set all progress
        /// </summary>
        public bool AutoHide { get; set; }

        /// <summary>
        /// Sets the status message
        /// </summary>
        public string ProgressText
        {
            set => SetText(value);
        }

        /// <summary>
        /// Gets or sets the caption
        /// </summary>
        public string Caption
        {
            get => this.Text;
            set
            {
                // Sets both the window title and the bold caption label to the same text.
                Text = value;
                SetCaption(value);
            }
        }

        /// <summary>
        /// Advances the current position of the progress
        /// </summary>
        public void PerformStep()
        {
            // Every overload advances the bar through the same thread-safe path; the parameterless
            // one shows an empty step text.
            ThreadSafePerformStep(string.Empty, 1);
        }

        /// <summary>
        /// Advances the current position of the progress
        /// </summary>
        public void PerformStep(string stepText)
        {
            ThreadSafePerformStep(stepText, 1);
        }

        /// <summary>
        /// Advances the current position of the progress
        /// </summary>
        public void PerformStep(string stepText, int steps)
        {
            ThreadSafePerformStep(stepText, steps);
        }

        /// <summary>
        /// Finish in case of IDisposable
        /// </summary>
        void IDisposable.Dispose()
        {
            // Because IDisposable is declared on this class again, a using block or a cast to
            // IDisposable runs Finish here instead of the Form's own Dispose.
            Finish();
        }

        private void ProgressLoad(object sender, System.EventArgs e)
        {
            // Only the parent's direct child controls are visited; disabling a container also
            // disables what it contains.
            foreach (Control c in _parent.Controls)
            {
                if (c.Enabled)
                {
                    _controlsOfParent.Add(c);
                    EnableControl(c, false);
                }
            }

            // The original ControlBox value is stored first so that EnableParent can restore it.
            _parentControlBoxOrigValue = _parent.ControlBox;
            _parent.ControlBox = false;

            _parent.Move += CenterOnParentForm;

            UpdateStepscountInfo();
            // Clears the guard so that Finish can work again when the window is loaded.
            _finished = false;
        }

        private void CenterOnParentForm(object sender, System.EventArgs e)
        {
            // Switches to manual placement so the computed Location is used instead of
            // CenterParent.
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(_parent.Location.X + (_parent.Width - Width)/2,
                _parent.Location.Y + (_parent.Height - Height)/2);
        }

        private void BtnCancelClick(object sender, System.EventArgs e)
        {
            // Without a CancelMethod the click does nothing, and _cancelled stays false.
            if (CancelMethod is { })
            {
                _cancelled = true;
                CancelMethod();
            }
        }

        private void FinishProgressTimerTick(object sender, System.EventArgs e)
        {
            // Set before Close so that a Finish call made during closing does nothing.
            _finished = true;
            EnableParent();
            Close();
            OnProgressFinished();
        }

        private void EnableParent()
        {
            foreach (Control c in _controlsOfParent)
            {
                EnableControl(c, true);
            }
            _parent.ControlBox = _parentControlBoxOrigValue;
        }

        private static void EnableControl(Control c, bool b)
        {
            // Uses BeginInvoke, which does not wait, so the control may change state after this
            // call has returned.
            if (c.InvokeRequired)
            {
                c.BeginInvoke(new EnableControlDelegate(EnableControl), new object[] {c, b});
            } 
            else
            {
                c.Enabled = b;
            }
        }

        private void SetMaximum(int maximum)
        {
            if (_progressBar.InvokeRequired)
            {
                _progressBar.BeginInvoke(new SetProgressMaxDelegate(SetMaximum), new object[] {maximum});
            }
            else
            {

                // A maximum of 0 switches to marquee mode and leaves the bar's old Maximum in
                // place, so the Maximum getter still returns the earlier value.
                if (maximum == 0)
                {
                    _progressBar.Style = ProgressBarStyle.Marquee;
                }
                else
                {
                    _progressBar.Style = ProgressBarStyle.Blocks;
                    _progressBar.Maximum = maximum;
                }

                _completed = false;
                _progressBar.Step = 1;
                _progressBar.Value = 0;
                UpdateStepscountInfo();
                Refresh();
            }
        }

        private void SetValue(int val)
        {
            if (_progressBar.InvokeRequired)
            {
                _progressBar.BeginInvoke(new SetProgressMaxDelegate(SetValue), new object[] {val});
            }
            else
            {
                _progressBar.Value = val;
            }
        }

        private void ThreadSafePerformStep(string step, int steps)
        {
            if (_progressBar.InvokeRequired)
            {
                _progressBar.BeginInvoke(new SetStepDelegate(PerformIt), new object[] {step, steps});
            }
            else
            {
                PerformIt(step, steps);
            }
        }

        private void PerformIt(string step, int steps)
        {
            // Handles pending window messages, such as a Cancel click, before this step is drawn.
            Application.DoEvents();
            _lblProgress.Text = step;
            _lblProgress.Refresh();
            UpdateStepscountInfo();

            // Moves the value down by one and back up again, which ends at the same value; the
            // check on > 0 keeps the decrement from going below zero.
            if (_progressBar.Value > 0)
            {
                _progressBar.Value = _progressBar.Value - 1;
                _progressBar.Value = _progressBar.Value + 1;
            }

            // ProgressBar.Increment limits the result to the bar's range, so going past Maximum
            // stops at Maximum.
            _progressBar.Increment(steps);

            _progressBar.Refresh();
            Refresh();

            HandleAutoHide();
        }

        private void UpdateStepscountInfo()
        {
            _lblSteps.Text = _progressBar.Value.ToString() + "/" + _progressBar.Maximum.ToString();
            _lblSteps.Refresh();
            lblPercent.Text = Percentage();
            lblPercent.Refresh();
        }

        /// <summary>
        /// For example, a Value of 1 and a Maximum of 3 give 0.333, which the "0%" format turns
        /// into "33%".
        /// </summary>
        private string Percentage()
        {
            double percent = (double)_progressBar.Value / (double)_progressBar.Maximum;
            return String.Format("{0:0%}", percent);
        }

        private void HandleAutoHide()
        {
            // The check on Value reaching Maximum is made again inside the branch, so the Minimum
            // > Maximum case also finishes only when the bar is full.
            if (_progressBar.Maximum <= _progressBar.Value)
            {
                _completed = true;
            }

            if ((AutoHide && _completed) || (Minimum) > Maximum)
            {
                if (_progressBar.Maximum <= _progressBar.Value)
                {
                    Finish();
                }
            }
        }

        private void Finish()
        {
            if (!_finished)
            {
                // The normal end waits for the timer tick to re-enable the parent and raise
                // ProgressFinished. A cancelled run does the same steps at once, but does not set
                // _finished.
                if (!_cancelled)
                {
                    _finishProgressTimer.Enabled = true;
                    _finishProgressTimer.Start();
                }
                else
                { 
                    Close(); 
                    EnableParent();
                    OnProgressCancelled();
                }
            }
        }

        private void SetText(string step)
        {
            if (_lblProgress.InvokeRequired)
            {
                _lblProgress.BeginInvoke(new SetTextDelegate(SetText), new object[] {step});
            }
            else
            {
                _lblProgress.Text = step;
                _lblProgress.Refresh();
            }
        }

        private void SetCaption(string s)
        {
            if (_lblCaption.InvokeRequired)
            {
                _lblCaption.BeginInvoke(new SetTextDelegate(SetCaption), new object[] { s });
            }
            else
            {
                _lblCaption.Text = s;
                _lblCaption.Refresh();
            }
        }
    }
}
