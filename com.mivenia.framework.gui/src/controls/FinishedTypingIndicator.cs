/*
 * Raises FinishedTyping once the watched control's text has stopped changing for
 * FinieshedTypingTimeout milliseconds. Each TextChanged marks a change as pending and restarts a
 * WinForms Timer, so a burst of keystrokes keeps postponing the tick. When the tick fires, the
 * timer stops and the event is raised only if Active is set and a change is still pending. Raising
 * the event clears the pending flag, so each pause in typing is reported once.
 */
using System;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.controls
{
  public class FinishedTypingIndicator : IDisposable
  {
    /// <summary>
    /// Read on every text change; a new value takes effect at the next keystroke, when a timer with
    /// a different Interval is replaced.
    /// </summary>
    public int FinieshedTypingTimeout { get; set; }
    private Timer _delayedTextChangedTimer;
    private bool _enabled;

    public bool Active { get; set; }

    public event EventHandler FinishedTyping;

    public FinishedTypingIndicator(Control textbox, int timeOut)
    {
      FinieshedTypingTimeout = timeOut;
      textbox.TextChanged += TextboxTextChanged;
      _enabled = false;
      Active = false;
    }

    /// <summary>
    /// Uses a 1000 ms timeout and sets Active from the argument.
    /// </summary>
    public FinishedTypingIndicator(Control textbox, bool activate)
      : this(textbox, 1000)
    {
      Active = activate;
    }

    public FinishedTypingIndicator(Control textbox)
      : this(textbox, 1000)
    {
      Active = false;
    }

    public void Dispose()
    {
      if (_delayedTextChangedTimer != null)
      {
        _enabled = false;
        _delayedTextChangedTimer.Stop();
        _delayedTextChangedTimer.Dispose();
      }
    }

    private void TextboxTextChanged(object sender, EventArgs e)
    {
      _enabled = true;
      InitializeDelayedTextChangedEvent();
    }

    private void HandleFinishedTyping(object sender, EventArgs e)
    {
      var timer = sender as Timer;
      if (timer == null)
        return;

      timer.Stop();
      OnFinishedTyping();
    }

    /// <summary>
    /// Stopping before Start restarts the countdown, so with a 1000 ms timeout and keys at 0, 400
    /// and 900 ms the tick comes at 1900 ms.
    /// </summary>
    private void InitializeDelayedTextChangedEvent()
    {
      if (_delayedTextChangedTimer != null)
      {
        _delayedTextChangedTimer.Stop();
      }

      if ((_delayedTextChangedTimer == null) || (_delayedTextChangedTimer.Interval != FinieshedTypingTimeout))
      {
        _delayedTextChangedTimer = new Timer();
        _delayedTextChangedTimer.Tick += HandleFinishedTyping;
        _delayedTextChangedTimer.Interval = FinieshedTypingTimeout;
      }

      _delayedTextChangedTimer.Start();
    }

    private void OnFinishedTyping()
    {
      if (FinishedTyping != null && _enabled && Active)
      {
        // Cleared first, so another notification needs a new text change.
        _enabled = false;
        FinishedTyping(this, EventArgs.Empty);
      }
    }
  }
}
