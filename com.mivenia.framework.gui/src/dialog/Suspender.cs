/*
 * Returns disposable scopes built on Suspension that put a control into a temporary state and
 * back. Each passes Suspension a callback that handles both the suspended (true) and the resumed
 * (false) state. Suspend also passes the control's Refresh as the final action, while the wait
 * cursor passes none.
 */
using System;
using System.Windows.Forms;
using com.mivenia.framework.common.context;

namespace com.mivenia.framework.gui.dialog
{
    /// <summary>
    /// Klammern für Kontrollen: Suspend setzt das Layout aus und zeichnet danach neu, ShowSandTimer
    /// zeigt solange die Sanduhr.
    /// </summary>
    public static class Suspender
    {
        public static IDisposable Suspend(Control control)
        {
            return new Suspension(control.Refresh, suspended =>
            {
                if (suspended)
                {
                    control.SuspendLayout();
                }
                else
                {
                    // ResumeLayout(true) performs the layout that was held back while suspended.
                    control.ResumeLayout(true);
                }
            });
        }

        public static IDisposable ShowSandTimer(Control control)
        {
            // The cursor to restore is captured when the scope is created. Without a control, the
            // global Cursor.Current is saved and later set instead.
            Cursor previous = control != null ? control.Cursor : Cursor.Current;
            return new Suspension(() => { }, suspended =>
            {
                Cursor cursor = suspended ? Cursors.WaitCursor : previous;
                if (control != null)
                {
                    control.Cursor = cursor;
                }
                else
                {
                    Cursor.Current = cursor;
                }
            });
        }
    }
}
