/*
 * Progress display contract. It has a caption and a Minimum to Maximum range that PerformStep
 * advances, optionally with step text and a number of steps. It also takes a cancel callback, has
 * an auto-hide switch, and raises finished and cancelled events.
 */
using System;
using com.mivenia.framework.gui.message;

namespace com.mivenia.framework.gui.message
{
    public delegate void ProgressCancelled();
    public delegate void ProgressFinished();

    public interface IProgressControl : IDisposable
    {
        event ProgressFinished ProgressFinished;
        event ProgressCancelled ProgressCancelled;

        DlgProgress.AbbruchDelegate CancelMethod { set; }
        string Caption { get; set; }
        int Maximum { get; set; }
        int Minimum { get; set; }
        void PerformStep();
        void PerformStep( string stepText );
        void PerformStep( string stepText, int steps );
        bool AutoHide { get; set; }
    }
}
