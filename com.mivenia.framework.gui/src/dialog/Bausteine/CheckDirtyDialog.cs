using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.dialog.Interfaces;
using com.mivenia.framework.gui.message;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.states;
using com.mivenia.framework.states.winforms;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    /// <summary>
    /// basisklasse eines dialoges, der geänderte werte erkennt.
    /// Mit Hilfe eines internen Change Trackers (<see cref="ChangeRecorder"/>) werden
    /// einfache operationen wie undo und redo ermöglicht.
    /// Jedes mal, wenn ein Wert geändert wird, liefert der Dialog ein true beim Aufruf von <see cref="IsDirty"/>.
    /// <see cref="CheckDirtyDialog"/> kooperiert stark mit <see cref="ChangeRecorder"/> und den derivaten von <see cref="IWinFormsChangeState"/>.
    /// </summary>
    public class CheckDirtyDialog : SimpleDialog, IDirty, ICancel, ISave, IStateChangeSink
    {
        // für erzeugung eines loggers
        private static readonly ILog Logger = LogManager.GetLogger(typeof(CheckDirtyDialog));

        /// <summary>
        /// Collected once by StartStateWatching and never cleared, so each further call adds and
        /// subscribes the same states again.
        /// </summary>
        private readonly List<IWinFormsChangeState> _lstStates = new List<IWinFormsChangeState>();
        private readonly ChangeRecorder _changeLog = new ChangeRecorder();
        private readonly DialogTools _tools = new DialogTools();
        private readonly IList<BindingSource> _detailBindingSources = new List<BindingSource>();
        private bool _isDirty;
        /// <summary>
        /// Null means no restriction, so reload and save work on every watched state; set and
        /// cleared only through a Restriction.
        /// </summary>
        private CheckDirtyDetails _restricted;

        /// <summary>
        /// gibt an, ob der dialog verändert wurde. Bei jeder Meldung einer Veränderung wird das Ereigniss ausgelöst
        /// </summary>
        public event DirtyChangedEvent DirtyChanged;

        /// <summary>
        /// defaultkonstruktor. Baut die control struktur gemäß dem designer auf.
        /// </summary>
        public CheckDirtyDialog()
        {
            using (LogManager.GetTracer(Logger))
            {
                InitializeComponent();
            }
        }

        /// <inheritdoc/>
        protected override void OnClosing(CancelEventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                base.OnClosing(e);
                // The save-or-discard decision is handed to MyParent; when it is not an ICancel,
                // the close goes ahead after an error is logged.
                if (_isDirty)
                {
                    if (MyParent is ICancel)
                    {
                        bool save;
                        // A false return, such as the user choosing cancel, keeps the dialog open
                        // by cancelling the close.
                        if (!((ICancel) MyParent).CancelDialog(false, out save))
                        {
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        // MyParent.Name is read here, so a null MyParent would throw inside
                        // OnClosing.
                        Logger.Error("der Dialog " +
                                MyParent.Name +
                                " verfügt über keine Implementierung von ICancel."
                            );
                    }
                }
                // Recorded after the dirty check, so it reflects both the base handling and the
                // user's answer.
                CancelledClosing = e.Cancel;
            }
        }

        /// <summary>
        /// startet nach dem Laden die Beobachtung aller Veränderungen.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            using (LogManager.GetTracer(Logger))
            {
                base.OnLoad(e);

                // Runs after base.OnLoad, so controls filled during loading start out as the clean
                // baseline.
                StartStateWatching();
            }
        }

        /// <summary>
        /// schränkt den Dialog auf spezielle Details ein. Somit wird der Dialog zu einem Teildialog.
        /// </summary>
        /// <param name="details">welches subset von ChangeStates des Dialoges soll in das Dialog-Dirty-Handling mit einbezogen werden</param>
        public IDisposable RestrictTo(CheckDirtyDetails details)
        {
            // Use in a using block: disposing clears the restriction. Restrictions do not nest; an
            // inner dispose resets to no restriction even while an outer one is still active.
            return new Restriction(this, details);
        }

        #region internal subcontrol handling

        /// <summary>
        /// Sets the dialog's restriction on construction and clears it on Dispose, so the scope
        /// decides which states reload and SaveState touch.
        /// </summary>
        private class Restriction : IDisposable
        {
            private readonly CheckDirtyDialog _dialog;

            public Restriction(CheckDirtyDialog dialog, CheckDirtyDetails details)
            {
                _dialog = dialog;
                _dialog._restricted = details;
            }

            public void Dispose()
            {
                _dialog._restricted = null;
            }
        }

        #endregion

        /// <summary>
        /// auf eine Language Änderung muss neu aktualisiert werden
        /// </summary>
        protected override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Severities and bindings are refreshed only when annotations exist; the base
                // reaction always runs afterwards.
                if (HasAnnotations)
                {
                    UpdateSeverities();
                    UpdateBinding();
                }

                base.LanguageChangedEventReaction();
            }
        }

        /// <summary>
        /// macht den letzten schritt rückgängig.
        /// </summary>
        public void UndoStep()
        {
            _changeLog.UndoStep();
            // Dirtiness follows whether any undo step remains: undoing the only change leaves the
            // dialog clean again.
            NotifyChange(_changeLog.AnyUndo());
        }

        /// <summary>
        /// erneuert den letzten schritt wieder.
        /// </summary>
        public void RedoStep()
        {
            _changeLog.RedoStep();
            // Uses AnyUndo, not AnyRedo: after a redo there is again a step to undo, so the dialog
            // is dirty.
            NotifyChange(_changeLog.AnyUndo());
        }

        #region ICheckDirtyUseCase implementation

        /// <summary>
        /// der Dialog enthählt nicht gespeicherten Daten.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                using (LogManager.GetTracer(Logger))
                {
                    return _isDirty;
                }
            }
        }

        /// <summary>
        /// sobald der Dialog sich im geänderten Zustand befindet, bzw aus diesem Zustand zurückwechselt
        /// wird diese Methode aufgerufen.
        /// </summary>
        protected void OnDirtyChanged(bool bDirty)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (DirtyChanged != null)
                {
                    // The second argument tells listeners whether a redo is possible, for example
                    // to enable a redo button.
                    DirtyChanged(bDirty, _changeLog.AnyRedo());
                }
            }
        }

        #endregion

        #region ICancel implementation

        /// <summary>
        /// lädt den Dialog erneut, indem alle veränderungen rückgängig gemacht werden.
        /// </summary>
        /// <param name="silent">im hintergrund wird der dialog neu geladen</param>
        /// <param name="saved">tatsächlich wurde gespeichert</param>
        public virtual bool CancelDialog(bool silent, out bool saved)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Discarding means a reload to the last saved state; saved is always false and the
                // method always reports success.
                ReloadDialog();

                saved = false;
                return true;
            }
        }

        /// <summary>
        /// gibt an, ob der Dialog gerade auf den letzten gespeicherten Zustand zurück gesetzt wird.
        /// </summary>
        public bool IsReloading { get; private set; }


        /// <summary>
        /// der Dialog wird zurück gesetzt auf den letzten gespeicherten Zustand.
        /// </summary>
        public void ReloadDialog()
        {
            using (LogManager.GetTracer(Logger))
            {
                // The suspension keeps the Undo and Begin calls from being reported as fresh user
                // changes during the reset.
                using (Suspender.Suspend(this))
                {
                    IsReloading = true;
                    // Materialised once so that the Undo pass and the Begin pass see the same
                    // states.
                    var states = _lstStates.InContextOf(_restricted).ToList();
                    foreach (var changeState in states)
                    {
                        // All states are undone before any new baseline is taken, so no state
                        // takes a partly reverted value as its baseline.
                        changeState.Undo();
                    }
                    foreach (var changeState in states)
                    {
                        changeState.Begin();
                    }
                    // _isDirty is cleared directly without raising DirtyChanged, so listeners are
                    // not told the dialog is clean.
                    RefreshBinding();

                    _isDirty = false;

                    IsReloading = false;
                }
            }
        }


        #endregion

        #region internal state handling

        private void OnStateChange(object sender, EventArgs eventArgs)
        {
            var changeState = sender as IWinFormsChangeState;
            if (changeState != null)
            {
                // Only a change the recorder accepts updates the dirty flag; an ignored event
                // leaves it unchanged.
                if (_changeLog.Register(changeState))
                {
                    NotifyChange(_changeLog.AnyUndo());
                }
            }
        }

        /// <summary>
        /// aktiviert das beobachten aller veränderungen auf dem dialog.
        /// Um Werte Änderungen festzustellen wird die Veränderung notiert am <see cref="IWinFormsChangeState"/>. 
        /// Dort ist auch eine Veränderung als <see cref="WinFormsChangeState.IsEnabled"/> gekennzeichnet.
        /// </summary>
        public void StartStateWatching()
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (Control control in LstWatchedControls)
                {
                    foreach (IWinFormsChangeState changeState in StateControl.ChangeStates(control))
                    {
                        // Each watched control can add several states; custom states follow, and
                        // null entries are skipped.
                        _lstStates.Add(changeState);
                    }
                }
                foreach (var state in CustomChangeStates())
                {
                    if (state != null)
                    {
                        _lstStates.Add(state);
                    }
                }

                foreach (IWinFormsChangeState changeState in _lstStates)
                {
                    changeState.StateChanged += OnStateChange;
                }

                if (_lstStates.Any())
                {
                    // Links all states into one expression through OrNot, starting with the first;
                    // with no states nothing is linked at all.
                    var expression = new SimpleStateExpression(_lstStates[0], true, Name);
                    for (int i = 1; i < _lstStates.Count; i++)
                    {
                        expression.OrNot(_lstStates[i]);
                    }
                    // The adapter feeds the combined state back to this dialog through the
                    // IStateChangeSink implementation, NotifyState.
                    new DelegateStateAdapter(expression).Add(this);
                }
            }
        }

        /// <summary>
        /// unterdrückt das beobachten aller veränderungen auf dem gesammten dialog oder einem subcontrol.
        /// </summary>
        /// <param name="forSubControl">wenn im super dialog ein subdialog eingebettet ist, kann dieser mit dem parameter angesteuert werden.</param>
        public void SuspendStateWatching(Control forSubControl)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (IWinFormsChangeState myState in _lstStates.InContextOf(forSubControl))
                {
                    // Silent states stop reporting changes until QuitSilence; the dirty flag
                    // itself is left as it is.
                    myState.Silent = true;
                }
            }
        }

        /// <summary>
        /// aktiviert das beobachten aller veränderungen auf dem dialog.
        /// </summary>
        /// <param name="forSubControl">wenn im super dialog ein subdialog eingebettet ist, kann dieser mit dem parameter angesteuert werden.</param>
        public void ResumeStateWatching(Control forSubControl)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (IWinFormsChangeState myState in _lstStates.InContextOf(forSubControl))
                {
                    myState.QuitSilence();
                    // Clears the recorded history for the control and takes its current value as
                    // the new baseline, so edits made while silenced count as clean.
                    _changeLog.Reset(myState.WatchedControl);
                    myState.Begin();
                }
            }
        }

        /// <summary>
        /// wurde im dialog die angegebene control verändert
        /// </summary>
        public bool IsControlDirty(Control control)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (IWinFormsChangeState myState in _lstStates.InContextOf(control))
                {
                    // A disabled state marks a changed value, so any disabled state in the context
                    // makes the control dirty.
                    if (!myState.IsEnabled)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Änderungen am zustand der übergebenen Steuerlemente werden als bereits bereinigt zurück gesetzt.
        /// </summary>
        public void CleanControlDirty(Control control)
        {
            using (LogManager.GetTracer(Logger))
            {
            foreach (IWinFormsChangeState myState in _lstStates.InContextOf(control))
            {
                if (!myState.IsEnabled)
                {
                    // Takes a new baseline only for changed states; the dialog-level _isDirty flag
                    // is not recalculated here.
                    myState.Begin();
                }
            }
            }
        }

        #endregion

        #region internal dirty-handling

        private void NotifyChange(bool isDirty)
        {
            using (LogManager.GetTracer(Logger))
            {
                _isDirty = isDirty;
                OnDirtyChanged(_isDirty);

                foreach (Control control in LstWatchedControls)
                {
                    // A focused control with a syntax error loses focus for a moment, presumably
                    // so its invalid input is dealt with.
                    if (control is ISyntaxErrorProvider &&
                        control.Focused &&
                        ((ISyntaxErrorProvider)control).HasSyntaxError)
                    {
                        FocussedControlRemoveFocusTemporarily();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// eine liste, von gesonderten Steuerelementen, welche veränderungen beobachtet werden sollen liegen außerhalb der 
        /// bekannten LstWatchedControl. Alle außen liegenden steuerlemente können gesondert in dieser methode
        /// in die watch-liste übernommen werden.
        /// </summary>
        protected virtual IEnumerable<IWinFormsChangeState> CustomChangeStates() { return new List<IWinFormsChangeState>(); }

        #region override-points

        /// <summary>
        /// speichert den dialog. 
        /// Vorher werden diverse einzelschritte durchgeführt: z.b die Validierung des Dialoges, das Verhalten bei dublikaten.
        /// Desweiteren können durch <see cref="PrepareSave"/> Details vor dem Speichern überarbeitet werden.
        /// Zuletzt wird der unsaved-status zurück gesetzt.
        /// </summary>
        public virtual bool SaveDialog()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Saving needs the designer-set BindingSource; the assertion stops the save before
                // any binding push or validation.
                Assert.AssertNotNull(BindingSource, "BindingSource is null and must be set on Dialog with Visual Studio Designer!");

                // force datasource update with current control data
                LateBindingHelper.ForceBinding(LateBindingHelper.FocussedControl(this), BindingSource, _detailBindingSources);

                // Error always blocks the save; Warning and Info ask the user, and only a No
                // answer stops it.
                switch (ValidateDialog())
                {
                    case Severity.Error:
                        DialogBase.MessageService.ShowWarningBox("speichern_nicht_moeglich", "es_gibt_noch_eingabefehler_auf_dem_dialog_darum_kann_nicht_gespeichert_werden_");
                        return false;
                    case Severity.Warning:
                        if (DialogBase.MessageService.ShowQuestionBox("warnungen", "es_gibt_noch_warnungen_auf_dem_dialog_moechten_sie_dennoch_speichern_") == MessageResult.No)
                        {
                            return false;
                        }
                        break;
                    case Severity.Info:
                        if (DialogBase.MessageService.ShowQuestionBox("hinweise", "es_gibt_noch_hinweise_auf_dem_dialog_moechten_sie_dennoch_speichern_") == MessageResult.No)
                        {
                            return false;
                        }
                        break;
                    default:
                        break;
                }

                string duplicateMessage;
                // A save with a duplicate goes ahead only on an explicit Yes; any other answer
                // cancels it.
                if (DuplicateRecord(out duplicateMessage) && DialogBase.MessageService.ShowQuestionBoxPlain("Duplikat gefunden", duplicateMessage) != MessageResult.Yes)
                {
                    return false;
                }

                // Short-circuits: a later step runs only if every earlier one succeeded, so
                // SaveState validates a second time after PrepareSave.
                return PrepareSave() && SaveState() && _tools.SaveDialog();
            }
        }

        /// <summary>
        /// bei zusammengesetzten Dialogen kann es doppelte Datensätze geben. Dies gilt es in der Prüfung der zusammengesetzten Dialoge
        /// zu beachten. Dann liefert <see cref="DuplicateRecord"/> ein true wenn dem so ist.
        /// </summary>
        /// <returns>Wird ein Duplke gefunden kloinnen der ein Aussnahme-Flag und ein Aussnahem-Meldung zurück geliefert werden. Der Flag ist typischer Weise false, die Nachricht ist typischer Weise leer</returns>
        protected virtual bool DuplicateRecord(out string duplicateMessage) 
        {
            // The default finds no duplicate; overrides should set the message whenever they
            // return true.
            duplicateMessage = "";
            return false;               
        }

        /// <summary>
        /// hinzufügen eines BindingSource Fensters. Diese Liste wird verwendet um gezwungen einen BindingSource-Update durchzuführen.
        /// </summary>
        protected void AddDetailBindingSource(BindingSource bindingSource)
        {
            // Detail sources are pushed together with the main BindingSource when binding is
            // forced before validation.
            _detailBindingSources.Add(bindingSource);
        }

        /// <summary>
        /// wird vor dem eigentlichen speichern aufgerufen um die Daten einmal zu bearbeiten.
        /// </summary>
        protected virtual bool PrepareSave()
        {
            return true;
        }

        /// <summary>
        /// Default-Implements for interface <see cref="ISave.ValidateDialog"/>
        /// </summary>
        public virtual Severity ValidateDialog()
        {
            using (LogManager.GetTracer(Logger))
            {
                var severity = Severity.Ok;
                if (CountErrorControls > 0)
                {
                    Logger.Error("Der aktuelle Dialog ist nicht konsistent gefülltin " + CountErrorControls.ToString(CultureInfo.InvariantCulture) + " Feldern befinden sich fehlerhafte Daten.");
                    severity = Severity.Error;
                }
                // Each check only raises the severity, never lowers it, so one error field
                // outweighs any number of warnings.
                if (CountWarningControls > 0 && severity < Severity.Warning)
                {
                    severity = Severity.Warning;
                }
                if (CountInfoControls > 0 && severity < Severity.Info)
                {
                    severity = Severity.Info;
                }
                var controlSeverity = _tools.ValidateDialog();
                // The worse of the field counts and the tools' own validation; this relies on the
                // Severity order Ok < Info < Warning < Error.
                return controlSeverity > severity ? controlSeverity : severity;
            }
        }

        /// <summary>
        /// speichert die veränderungen, die im Dialog vorgenommen wurden in den internen speicher des Dialoges, so dass der 
        /// Dialog wieder als nicht verändert angesehen wird.
        /// </summary>
        public bool SaveState()
        {
            using (LogManager.GetTracer(Logger))
            {
                // Info and Warning still count as savable here; only Error keeps the dialog dirty
                // and returns false.
                if (ValidateDialog() <= Severity.Warning)
                {
                    // Only the states inside the current restriction get a new baseline, so a
                    // partial save leaves the rest dirty.
                    foreach (IWinFormsChangeState myState in _lstStates.InContextOf(_restricted))
                    {
                        myState.Begin();
                    }
                    _isDirty = false;
                    return true;
                }
                return false;
            }
        }

        #endregion

        /// <summary>
        /// bestimmt das Verhalten des Dialogs und trifft die nöötigen rückgängigmachen von veränderungen wenn gespeichert, bzw nicht gespeichert werden soll.
        /// </summary>
        /// <param name="saved">gibt an, ob tatsächlich gespeichert wurde</param>
        public virtual bool DoLeave(out bool saved)
        {
            saved = false;
            // A clean dialog is left without asking and saved stays false.
            if (!IsDirty)
            {
                return true;
            }

            switch (DialogBase.MessageService.ShowCancelQuestionBox("ungespeicherte_daten", "der_dialog_enthaelt_geaenderte_daten_sollen_die_gespeichert_werden"))
            {
                case MessageResult.Cancel:
                    return false;
                case MessageResult.Yes:
                    // Leaving is allowed only when the save succeeds; a failed save keeps the dialog, as
                    // Cancel does, with its error fields still to be mended.
                    saved = SaveDialog();
                    return saved;
                case MessageResult.No:
                    CancelDialog(false, out saved);
                    break;
            }
            return true;
        }

        #region internal Data Handling

        private void UpdateSeverities()
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (Control control in LstWatchedControls)
                {
                    // The guard tests for IControlInfo, but the cast is to the concrete
                    // ControlInfo, so any other IControlInfo would throw here.
                    if (control.Tag is IControlInfo && ControlMapAnnotationState.ContainsKey(control.Name))
                    {
                        var info = (ControlInfo) control.Tag;
                        // Copies the annotation severity value by value; values outside these four
                        // leave info.Severity unchanged.
                        switch (ControlMapAnnotationState[control.Name])
                        {
                            case Severity.Ok:
                                info.Severity = Severity.Ok;
                                break;
                            case Severity.Info:
                                info.Severity = Severity.Info;
                                break;
                            case Severity.Warning:
                                info.Severity = Severity.Warning;
                                break;
                            case Severity.Error:
                                info.Severity = Severity.Error;
                                break;
                        }
                    }
                }
            }
        }

        private void UpdateBinding()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (BindingSource != null)
                {
                    // false refreshes values only, without reporting metadata changes, so the new
                    // texts are shown.
                    BindingSource.Refresh(false);
                }
            }
        }

        #endregion

        #region IStateChangeSink

        /// <summary>
        /// Method to allow for non automatic dirty detection. 
        /// </summary>
        public void NotifyState(bool isDirty)
        {
            // Changes reported while the recorder is applying an undo or redo are ignored, since
            // UndoStep and RedoStep set the dirty flag themselves.
            if (!_changeLog.IsActing)
            {
                NotifyChange(isDirty);
            }
        }

        #endregion

        /// <summary>
        /// wir umschlossen vom designer, dh bitte den code im designer bearbeiten.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CheckDirtyDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.ControlBox = false;
            this.Name = "CheckDirtyDialog";
            this.ResumeLayout(false);
        }
        #endregion

    }
}
