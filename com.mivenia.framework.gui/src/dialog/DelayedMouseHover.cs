using System;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.dialog {
    /// <summary>
    /// Internes Control.MouseHover wiederholt Trigger 0.5s nach herauswanern aus dem control.
    /// Workaround zur Optimierung des MouseHover mit verzögerung und stoppt bei verlassen des Controls.
    /// </summary>
    public class DelayedMouseHover
    {
        private readonly Timer _timer;
        private int _timerTicks;
        private readonly Control _control;
        private readonly int _columnIndex;
        public delegate void ControlMouseHoverEvent(object sender);
        private ControlMouseHoverEvent _mouseHover;

        /// <summary>
        /// Verzögerung für den MouseHover
        /// </summary>
        public static int Delay { get; set; } = 300;

        /// <summary>
        /// Erzeugt einen DelayedMouseHover für einen ganz gewöhnlichen Control
        /// </summary>
        public DelayedMouseHover(Control control)
        {
            _control = control;
            _columnIndex = -1;

            // The 10 ms interval sets the granularity of Delay; the hover fires on the first tick
            // at or after Delay.
            _timer = new Timer { Interval = 10, Enabled = false };
            _timer.Tick += TimerTick;

            // Both MouseHover and MouseMove restart the countdown, so the event waits for the
            // pointer to rest.
            _control.MouseHover += ControlMouseHover;
            _control.MouseLeave += ControlMouseLeave;
            _control.MouseMove += ControlMouseMove;
        }

        /// <summary>
        /// Erzeugt einen DelayedMouseHover für ein Control eingebettet in DataGridView(nur Columns)
        /// <code>
        /// DelayedMouseHover hoverState = new DelayedMouseHover(myControl, columnIndex);
        /// hoverState.MouseHover += state => myControl.Select();
        /// </code>
        /// </summary>
        /// <param name="control">eingebettetes Control in DataGridview</param>
        /// <param name="desiredColumn">Columnindex vom Control</param>
        public DelayedMouseHover(Control control,int desiredColumn)
        {
            _control = control;
            _columnIndex = desiredColumn;

            _timer = new Timer { Interval = 10, Enabled = false };
            _timer.Tick += TimerTick;

            _control.MouseHover += ControlMouseHover;
            _control.MouseLeave += ControlMouseLeave;
            _control.MouseMove += ControlMouseMove;

        }

        /// <summary>
        /// Deligate for the MouseHover after a few milli seconds
        /// </summary>
        public event ControlMouseHoverEvent MouseHover
        {
            add
            {
                // Removing the handler before adding it means subscribing the same handler twice
                // still calls it only once.
                if(_mouseHover != null)
                    _mouseHover -= value;
                _mouseHover += value;
            }
            remove
            {
                if(_mouseHover != null)
                    _mouseHover -= value;
            }
        }

        private void OnControlMouseHover()
        {
            if(_mouseHover != null)
                _mouseHover(_control);
        }

        private void ControlMouseMove(object sender, MouseEventArgs e)
        {
            StartTrigger();
        }

        private void ControlMouseLeave(object sender, EventArgs e)
        {
            StopTrigger();
        }

        private void ControlMouseHover(object sender, EventArgs e)
        {
            StartTrigger();
        }

        private void TimerTick(object sender, EventArgs e)
        {
            _timerTicks++;
            // Integer division gives the tick count. With Delay 300 and Interval 10, the event
            // fires on tick 30. If Delay is below Interval, it fires on the first tick.
            if(Delay / _timer.Interval > _timerTicks)
                return;

            // The event is raised only while the cursor is still inside the client area.
            if(_control.ClientRectangle.Contains(_control.PointToClient(Cursor.Position)))
            {
                // With a column index set, the event is raised only if the control is or lies
                // within a DataGridView.
                if(_columnIndex > -1)
                {
                    if(FindGrid() is DataGridView dgv)
                    {
                        var point = dgv.PointToClient(Cursor.Position);

                        // Over another column, the timer keeps running, so the check repeats each
                        // tick until the pointer reaches the column or leaves.
                        if(dgv.HitTest(point.X, point.Y).ColumnIndex != _columnIndex)
                            return;

                        OnControlMouseHover();
                        // Stopping after raising the event gives one event per rest. The next move
                        // starts a new countdown.
                        StopTrigger();
                    }
                }
                else
                {
                    OnControlMouseHover();
                    StopTrigger();
                }
            }
        }

        private void StartTrigger()
        {
            _timer.Enabled = true;
            // Resetting the ticks makes the delay count from the latest move or hover.
            _timerTicks = 0;
            _timer.Start();
        }

        private void StopTrigger()
        {
            _timer.Stop();
            _timerTicks = 0;
            _timer.Enabled = false;
        }

        private DataGridView FindGrid()
        {
            for(Control c = _control; c != null; c = c.Parent)
            {
                if(c is DataGridView dgv)
                    return dgv;
            }
            return null;
        }
    }
}
