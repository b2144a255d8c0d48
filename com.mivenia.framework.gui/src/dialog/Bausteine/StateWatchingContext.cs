/*
 * Suspends state watching on a CheckDirtyDialog, optionally for one sub-control, and resumes it
 * for the same sub-control when the returned object is disposed, so a using block brackets the
 * suspension.
 */
using System;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    public class StateWatchingContext : IDisposable
    {
        private readonly CheckDirtyDialog _forDialog;
        private readonly Control _forSubControl;

        private StateWatchingContext(CheckDirtyDialog forDialog, Control forSubControl)
        {
            _forDialog = forDialog;
            _forSubControl = forSubControl;
        }

        public static IDisposable Suspend(CheckDirtyDialog forDialog)
        {
            return Suspend(forDialog, null);
        }

        /// <summary>
        /// With a null dialog nothing is suspended, and disposing the returned context does
        /// nothing.
        /// </summary>
        public static IDisposable Suspend(CheckDirtyDialog forDialog, Control forSubControl)
        {
            if (forDialog != null)
                forDialog.SuspendStateWatching(forSubControl);

            return new StateWatchingContext(forDialog, forSubControl);
        }

        public void Dispose()
        {
            if (_forDialog != null)
                _forDialog.ResumeStateWatching(_forSubControl);
        }
    }
}
