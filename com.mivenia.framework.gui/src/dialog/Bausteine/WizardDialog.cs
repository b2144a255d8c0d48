/*
 * Hosts a sequence of step dialogs in one form: the shown step is embedded in _panelWizard, a row
 * of link labels with separator labels forms the step bar, and an InfoPanel embedded in _panelInfo
 * shows the step description, help texts and message counts. Init registers the steps, wires their
 * dirty and count events, builds the bar, embeds the info panel and shows step 0. All navigation,
 * whether from buttons, links, resource ids or the focus-next methods, ends in
 * NavigateToWizardStep(int), which updates _idxWizardStep, embeds the step, sets the button
 * states, marks the bar and clears the info messages. Position, link text and description are tied
 * together by parallel lists and maps that Init and BuildWizradStepBar fill. Dirty, cancel, save
 * and validation state is combined over all steps, with save and validation delegated to
 * DialogTools.
 */
using System.ComponentModel;
using System.Windows.Forms;
using com.mivenia.framework.gui.dialog.interfaces;
using System;
using System.Drawing;
using System.Collections.Generic;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.framework.gui.dialog.bausteine
{
    public partial class WizardDialog : DialogBase, IDirty, ICancel, ISave, IInfoPanelDialog, IWizardDialog
    {
        public event DirtyChangedEvent DirtyChanged;
        private void OnDirtyChanged(bool canUndo, bool canRedo)
        {
            if (DirtyChanged != null)
            {
                DirtyChanged(canUndo, canRedo);
            }
        }
        /// <summary>
        /// Every step gets the notification, not only the visible one, with OnDialogShown and then
        /// OnAfterDialogShown called per step in list order.
        /// </summary>
        public override void OnDialogShown()
        {
            foreach(DialogBase c in _lstWizardStepDialogs)
            {
                c.OnDialogShown();
                c.OnAfterDialogShown();
            }
        }
        /// <summary>
        /// Forwarded to every step in list order.
        /// </summary>
        public override void OnDialogHiddenOrClosed()
        {
            foreach(DialogBase c in _lstWizardStepDialogs)
            {
                c.OnDialogHiddenOrClosed();
            }
        }

        /// <summary>
        /// Raised when the embedded info panel collapses or expands;
        /// WizardDialogInfoPanelSizeChanged relays the panel's own event here.
        /// </summary>
        public event InfoPanelSizeChangeEvent InfoPanelSizeChange;
        public void OnInfoPanelSizeChanged(bool isMinimized)
        {
            if(InfoPanelSizeChange != null)
            {
                InfoPanelSizeChange(isMinimized);
            }
        }
        
        #region DialogBase-Members
        protected override void LanguageChangedEventReaction()
        {
            // TranslateStepNames also adds the new translated link texts to the display-name map,
            // so link clicks and NavigateToWizardStep(string) keep resolving after the switch.
            _btnWizardBack.Text = ResourceManager.GetLabel("zurueck");
            _btnWizardNext.Text = ResourceManager.GetLabel("weiter");
            TranslateStepNames();
            base.LanguageChangedEventReaction();
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Every step is closed before the base closing handler runs.
            foreach(DialogBase c in _lstWizardStepDialogs)
            {
                c.Close();
            }
            base.OnClosing(e);
        }
        #endregion

        #region Init
        /// <summary>
        /// Step dialogs in display order; the list index is the step position.
        /// </summary>
        private readonly List<DialogBase> _lstWizardStepDialogs = new List<DialogBase>();
        /// <summary>
        /// Untranslated resource ids of the step names, kept so TranslateStepNames can relabel the
        /// links.
        /// </summary>
        private readonly List<string> _lstWizardStepResourceIdForNames = new List<string>();
        /// <summary>
        /// One link per step name, in bar order, so the index equals the position; a link's Enabled
        /// flag is what HasEnabledWizardStepsAfter checks.
        /// </summary>
        private readonly List<LinkLabel> _lstWizardStepBarLinks = new List<LinkLabel>();
        /// <summary>
        /// Keyed by step dialog, valued by the description passed at the same index in
        /// wizardDescriptions.
        /// </summary>
        private readonly Dictionary<DialogBase,string> _mapDescription2WizardStep = new Dictionary<DialogBase,string>();
        /// <summary>
        /// Keyed by the translated link text and valued by the position; two steps with the same
        /// translated name share one entry and the later position wins.
        /// </summary>
        private readonly Dictionary<string,int> _mapWizardStepPosition2DisplayName = new Dictionary<string,int>();
        /// <summary>
        /// Keyed by position and valued by the step dialog, in the same order as
        /// _lstWizardStepDialogs.
        /// </summary>
        private readonly Dictionary<int,DialogBase> _mapWizardStep2Position = new Dictionary<int,DialogBase>();
        /// <summary>
        /// Receives all steps in Init; SaveDialog, ValidateDialog and the Yes branch of
        /// CancelDialog delegate to it.
        /// </summary>
        private readonly DialogTools _tools = new DialogTools();
        /// <summary>
        /// Read only while BuildWizradStepBar creates the separator labels.
        /// </summary>
        private string _wizardBarSeparator = "-->";
        
        private DialogBase _infoPanel;
        /// <summary>
        /// Position of the shown step, used as the key into _mapWizardStep2Position.
        /// </summary>
        private int _idxWizardStep;
        
        /// <summary>
        /// When set, the description shown for a step gets a prefix such as "[2/5] - ".
        /// </summary>
        private bool _showStepNumber;
        
        /// <summary>
        /// InitializeComponent must run first because Init uses the designer controls, and the
        /// separator must be set before Init because BuildWizradStepBar reads it.
        /// </summary>
        public WizardDialog(IEnumerable<DialogBase> wizards, string[] steps, string[] wizardDescriptions, string wizardbarseparator, string resIdCaption, string resIdDescription, System.Drawing.Image icon)
        {
            InitializeComponent();
            _wizardBarSeparator = wizardbarseparator;
            Init(wizards, steps, wizardDescriptions, resIdCaption, resIdDescription, icon);
        }
        public WizardDialog(IEnumerable<DialogBase> wizards, string[] steps, string[] wizardDescriptions, string wizardbarseparator, string resIdCaption, string resIdDescription)
        {
            InitializeComponent();
            _wizardBarSeparator = wizardbarseparator;
            Init(wizards, steps, wizardDescriptions, resIdCaption, resIdDescription);
        }
        private void Init(IEnumerable<DialogBase> wizards, string[] steps, string[] wizardDescriptions, string resIdCaption, string resIdDescription)
        {
            Init(wizards, steps, wizardDescriptions, resIdCaption, resIdDescription, null);
        }
        /// <summary>
        /// wizardDescriptions is indexed in step with the wizards, so it needs at least as many
        /// entries as there are wizards; steps may have more names than wizards, and those extra
        /// links are built disabled. At least one wizard is required, since StepClick(null, null)
        /// reads entry 0.
        /// </summary>
        private void Init(IEnumerable<DialogBase> wizards, string[] steps, string[] wizardDescriptions, string resIdCaption, string resIdDescription, System.Drawing.Image icon)
        {
            int k = 0;
            foreach(DialogBase wizard in wizards)
            {
                _lstWizardStepDialogs.Add(wizard);
                AddChild(wizard);
                wizard.ComplexParent = this;
                IDirty idirty = wizard as IDirty;
                if(idirty != null)
                {
                    idirty.DirtyChanged += OnWizardDirtyChanged;
                }
                wizard.CountErrorsChanged += WizardDialogCountErrorsChanged;
                wizard.CountWarningsChanged += WizardDialogCountWarningsChanged;
                wizard.CountInfosChanged += WizardDialogCountInfosChanged;
                // Example: wizards A and B with descriptions d0 and d1 give A→d0, B→d1, 0→A and
                // 1→B.
                _mapDescription2WizardStep[wizard] = wizardDescriptions[k];
                _mapWizardStep2Position[k] = wizard;
                k++;
            }
            Load += WizardDialogLoad;
            BuildWizradStepBar(steps);
            // The info panel must exist before StepClick, because MarkCurrentWizardStep writes the
            // description through _panelInfo.Controls[0].
            SetInfoPanel(resIdCaption, resIdDescription, icon);
            _tools.Add(_lstWizardStepDialogs);
            _btnWizardBack.Text = ResourceManager.GetLabel("zurueck");
            _btnWizardNext.Text = ResourceManager.GetLabel("weiter");
            // Shows step 0 through the initial path of StepClick.
            StepClick(null, null);
        }

        private void WizardDialogLoad(object sender, System.EventArgs e)
        {
            // Applies a collapse state left by an earlier call to MinimizeInfoPanel before the
            // steps are visited.
            PrepareMinimizeStatus();
            CollectDtoErrors();
        }

        /// <summary>
        /// Passes every step through NavigateToWizardStep in list order, so each is embedded, shown
        /// and focused once, and ends on position 0.
        /// </summary>
        private void CollectDtoErrors()
        {
            foreach(DialogBase wizard in _lstWizardStepDialogs)
            {
                NavigateToWizardStep(wizard);
             }
            NavigateToFirstWizardStep();
        }

        /// <summary>
        /// The total is the count reported by the sender plus the CountInfoControls of every step
        /// that implements IAdviceDialog, which includes the sender if it implements that
        /// interface. Example: sender reports 2 and two advice steps hold 1 and 3, so the total is
        /// 6. The total goes to the status service, the info panel and this dialog's own event.
        /// </summary>
        private void WizardDialogCountInfosChanged(DialogBase d, int nInfos)
        {
            int nCount = nInfos;
            foreach(DialogBase wizard in _lstWizardStepDialogs)
            {
                IAdviceDialog wizarddialog = wizard as IAdviceDialog;
                if(wizarddialog != null)
                {
                    nCount += wizarddialog.CountInfoControls;
                }
            }

            GetService<IApplicationStatusFacilityService>().NoticeAdviceStatus(d, Severity.INFO, nCount);

            InfoPanel infopanel = _infoPanel as InfoPanel;
            if(infopanel != null)
            {
                infopanel.CountInfoControls = nCount;
            }
            OnCountInfosChanged(d, nCount);
        }

        /// <summary>
        /// Same summation as the info handler, applied to warning counts.
        /// </summary>
        private void WizardDialogCountWarningsChanged(DialogBase d, int nWarnings)
        {
            int nCount = nWarnings;
            foreach(DialogBase wizard in _lstWizardStepDialogs)
            {
                IAdviceDialog wizarddialog = wizard as IAdviceDialog;
                if(wizarddialog != null)
                {
                    nCount += wizarddialog.CountWarningControls;
                }
            }

            GetService<IApplicationStatusFacilityService>().NoticeAdviceStatus(d, Severity.WARNING, nCount);

            InfoPanel infopanel = _infoPanel as InfoPanel;
            if(infopanel != null)
            {
                infopanel.CountWarningControls = nCount;
            }
            OnCountWarningsChanged(d, nCount);
        }

        /// <summary>
        /// Same summation as the info handler, applied to error counts.
        /// </summary>
        private void WizardDialogCountErrorsChanged(DialogBase d, int nErrors)
        {
            int nCount = nErrors;
            foreach(DialogBase wizard in _lstWizardStepDialogs)
            {
                IAdviceDialog wizarddialog = wizard as IAdviceDialog;
                if(wizarddialog != null)
                {
                    nCount += wizarddialog.CountErrorControls;
                }
            }

            GetService<IApplicationStatusFacilityService>().NoticeAdviceStatus(d, Severity.ERROR, nCount);

            InfoPanel infopanel = _infoPanel as InfoPanel;
            if(infopanel != null)
            {
                infopanel.CountErrorControls = nCount;
            }
            OnCountErrorsChanged(d, nCount);
        }

        /// <summary>
        /// Embeds the InfoPanel as a borderless, non-top-level form inside _panelInfo, taking that
        /// panel's dock, anchor and size. The caption argument is written to Text as passed.
        /// </summary>
        private void SetInfoPanel(string resIdCaption, string resIdDescription, System.Drawing.Image icon)
        {
            if(icon != null)
            {
                _infoPanel = new InfoPanel((IInfoPanelDialog)this, resIdCaption, resIdDescription, icon);
            }
            else
            {
                _infoPanel = new InfoPanel((IInfoPanelDialog)this, resIdCaption, resIdDescription);
            }
           ((InfoPanel)_infoPanel).InfoPanelSizeChanged += WizardDialogInfoPanelSizeChanged;

            AddChild(_infoPanel);

            _infoPanel.AutoScroll = true;
            _infoPanel.Dock = _panelInfo.Dock;
            _infoPanel.Anchor = _panelInfo.Anchor;
            _infoPanel.AutoScaleMode = AutoScaleMode.Inherit;
            _infoPanel.FormBorderStyle = FormBorderStyle.None;
            _infoPanel.Size = _panelInfo.Size;
            _infoPanel.TopLevel = false;
            // Makes the info panel _panelInfo.Controls[0], which the Feld* setters and
            // NavigateToWizardStep cast back to InfoPanel.
            _infoPanel.Parent = _panelInfo;
            _infoPanel.BringToFront();
            _infoPanel.Show();
            Text = resIdCaption;
        }

        private void WizardDialogInfoPanelSizeChanged(bool isMinimized)
        {
            OnInfoPanelSizeChanged(isMinimized);
        }
        #endregion Init

        #region Dirty
        /// <summary>
        /// The incoming flags are ignored; listeners get the combined IsDirty of all steps and
        /// always false for redo.
        /// </summary>
        private void OnWizardDirtyChanged(bool canUndo, bool canRedo)
        {
            OnDirtyChanged(IsDirty, false);
        }
        #endregion Dirty

        /// <summary>
        /// Returns the live list rather than a copy; entries added or removed through it are not
        /// reflected in the position and description maps filled by Init.
        /// </summary>
        public List<DialogBase> Wizards
        {
            get
            {
                return _lstWizardStepDialogs;
            }
        }

        #region private DialogBase Properties
        /// <summary>
        /// Embeds a step borderless and non-top-level inside _panelWizard with that panel's size,
        /// dock and anchor, then brings it to front, shows and focuses it. Steps shown earlier stay
        /// in _panelWizard underneath.
        /// </summary>
        private DialogBase WizardStep
        {
            set
            {
                // The step takes the wizard's background colour.
                value.BackColor = BackColor;
                value.AutoScroll = true;
                value.Dock = _panelWizard.Dock;

                value.Anchor = _panelWizard.Anchor;

                value.AutoScaleMode = AutoScaleMode.Inherit;
                value.FormBorderStyle = FormBorderStyle.None;
                value.Size = _panelWizard.Size;
                value.TopLevel = false;
                value.Parent = _panelWizard;
                var dialog = value;
                dialog.BringToFront();
                dialog.Show();
                dialog.Focus();
            }
        }
        #endregion private DialogBase Properties

        #region Info Properties
        /// <summary>
        /// The Feld* setters write straight into the info panel and can only be used after
        /// SetInfoPanel has put it into _panelInfo.
        /// </summary>
        public int FeldTipp
        {
            set
            {
                ((InfoPanel)_panelInfo.Controls[0]).ApplicationTipp = value;
            }
        }

        public string FeldHilfe
        {
            set
            {
                ((InfoPanel)_panelInfo.Controls[0]).ControlHelpMessage = value;
            }
        }

        public string FeldError
        {
            set
            {
                ((InfoPanel)_panelInfo.Controls[0]).ControlErrorMessage = value;
            }
        }

        public string FeldWarnung
        {
            set
            {
                ((InfoPanel)_panelInfo.Controls[0]).ControlWarningMessage = value;
            }
        }

        public string FeldInfo
        {
            set
            {
                ((InfoPanel)_panelInfo.Controls[0]).ControlInfoMessage = value;
            }
        }
        /// <summary>
        /// The description text of the current step; NavigateToWizardStep and MarkCurrentWizardStep
        /// set it from _mapDescription2WizardStep.
        /// </summary>
        public string WizardStepDescription
        {
            set
            {
                ((InfoPanel)_panelInfo.Controls[0]).WizardStepDescription = value;
            }
        }
        /// <summary>
        /// Text placed before the step description, set to "[n/total] - " when ShowStepNumber is
        /// on.
        /// </summary>
        public string WizardStepDescriptionStep
        {
            set
            {
                ((InfoPanel)_panelInfo.Controls[0]).WizardStepDescriptionStep = value;
            }
        }
        /// <summary>
        /// Labels already built by the constructor keep their text; a new value only affects labels
        /// created later.
        /// </summary>
        public string WizardBarSeparator
        {
            get
            {
                return _wizardBarSeparator;
            }
            set
            {
                _wizardBarSeparator = value;
            }
        }
        public bool ShowStepNumber
        {
            get
            {
                return _showStepNumber;
            }
            set
            {
                // StepClick(null, null) resets the wizard to step 0 so the bar and description
                // reflect the new setting.
                _showStepNumber = value;
                StepClick(null, null);
            }
        }
        #endregion Info Properties

        #region ICancel-Members
        /// <summary>
        /// When silent is true, no question is shown and the answer is treated as No. Cancel
        /// returns false and leaves the data as it is. No hands the cancel to every step and stops
        /// at the first step that refuses. Yes saves through _tools, saved reports the save result,
        /// and a failed save makes the method return false.
        /// </summary>
        public bool CancelDialog(bool silent, out bool saved)
        {
            bool bRet = true;
            saved = false;
            // A dialog without changes returns true with saved false and asks nothing.
            if(IsDirty)
            {
                var msgsResult = MessageResult.No;
                if(!silent)
                {
                    msgsResult = MessageService.ShowQuestionBox("ungespeicherte_daten", "der_dialog_enthaelt_geaenderte_daten_sollen_die_gespeichert_werden");
                }

            
                switch(msgsResult)
                {
                case MessageResult.Cancel:
                    bRet = false;
                    break;
                // saved ends up as the out value of the last step asked; steps that do not
                // implement ICancel are skipped.
                case MessageResult.No:
                    foreach(DialogBase c in _lstWizardStepDialogs)
                    {
                        ICancel iCancel = c as ICancel;
                        if(iCancel != null && !iCancel.CancelDialog(silent, out saved))
                        {
                            bRet = false;
                            break;
                        }
                    }
                    break;
                case MessageResult.Yes:
                    // bRet follows the save result, so a failed save keeps the dialog open.
                    saved = _tools.SaveDialog();
                    bRet = saved;
                    break;
                }
            }
            return bRet;
        }
        /// <summary>
        /// Forwarded to every step that implements ICancel.
        /// </summary>
        public void ReloadDialog()
        {
            foreach(DialogBase c in _lstWizardStepDialogs)
            {
                ICancel iCancel = c as ICancel;
                if(iCancel != null)
                {
                    iCancel.ReloadDialog();
                }
            }
        }
        #endregion ICancel-Members

        #region IDirty Members
        /// <summary>
        /// True as soon as one IDirty step is dirty; steps without IDirty count as unchanged, and
        /// with no steps the result is false.
        /// </summary>
        public override bool IsDirty
        {
            get
            {
                bool bRet = false;
                foreach(DialogBase c in _lstWizardStepDialogs)
                {
                    IDirty iDirty = c as IDirty;
                    if(iDirty != null)
                    {
                        bRet = iDirty.IsDirty;
                        if(bRet)
                            break;
                    }
                }
                return bRet;
            }
        }

        /// <summary>
        /// Undo and redo act on the step that is shown.
        /// </summary>
        public void UndoStep()
        {
            // Steps that do not implement IDirty ignore the call.
            IDirty dirty = _mapWizardStep2Position[_idxWizardStep] as IDirty;
            if(dirty != null) dirty.UndoStep();
        }

        public void RedoStep()
        {
            IDirty dirty = _mapWizardStep2Position[_idxWizardStep] as IDirty;
            if(dirty != null) dirty.RedoStep();
        }
        #endregion IDirty Members

        #region Click
        /// <summary>
        /// A null sender is the initial or reset path: step 0 is embedded directly, so the next
        /// button text and the info messages are not updated as NavigateToWizardStep would do.
        /// Otherwise sender must be a LinkLabel whose text is a key of the display-name map.
        /// </summary>
        private void StepClick(object sender, System.EventArgs e)
        {
            if(sender == null) // initial
            {
                WizardStep = _lstWizardStepDialogs[0];
                _idxWizardStep = 0;
                _btnWizardBack.Enabled = false;
                MarkCurrentWizardStep(_idxWizardStep);
            }
            else
            {
                LinkLabel link = (LinkLabel)sender;
                NavigateToWizardStep(_mapWizardStepPosition2DisplayName[link.Text]);
            }
        }

        /// <summary>
        /// Does nothing on position 0. A step implementing IWizardStepDialog can refuse the move by
        /// returning false from PrevDialog.
        /// </summary>
        private void BtnWizardBackClick(object sender, System.EventArgs e)
        {
            var wizardActual = _mapWizardStep2Position[_idxWizardStep];
            if(_idxWizardStep > 0)
            {
                if(wizardActual is IWizardStepDialog)
                {
                    if(((IWizardStepDialog)wizardActual).PrevDialog()) // zum vorigen Dialog speichern und navigieren
                    {
                        NavigateToWizardStep(_idxWizardStep - 1);
                    }
                }
                else
                {
                    NavigateToWizardStep(_idxWizardStep - 1);
                }
            }
        }

        /// <summary>
        /// While an enabled link follows the current position the wizard moves to the next
        /// position, subject to NextDialog for IWizardStepDialog steps. On the last enabled step
        /// FinishWizard runs instead.
        /// </summary>
        private void BtnWizardNextClick(object sender, System.EventArgs e)
        {
            var wizardActual = _mapWizardStep2Position[_idxWizardStep];
            if(HasEnabledWizardStepsAfter(_idxWizardStep))
            {
                if(wizardActual is IWizardStepDialog)
                {
                    if(((IWizardStepDialog)wizardActual).NextDialog())
                    {
                        NavigateToWizardStep(_idxWizardStep + 1);
                    }
                }
                else
                {
                    NavigateToWizardStep(_idxWizardStep + 1);
                }

            }
            else
            {
                IWizardStepDialog wsd = wizardActual as IWizardStepDialog;
                // The second HasEnabledWizardStepsAfter check is true only if FinishWizard enabled
                // a later step, for example through EnableWizardStep, which lets the wizard
                // continue; a step without IWizardStepDialog does nothing here.
                if(wsd != null && wsd.FinishWizard() && HasEnabledWizardStepsAfter(_idxWizardStep))
                {
                    if(wsd.NextDialog())
                    {
                        NavigateToWizardStep(_idxWizardStep + 1);
                    }
                }
            }
        }
        #endregion Click

        #region Navigate Functions
        /// <summary>
        /// Steps that are CheckDirtyDialog save in list order; the first failure returns false and
        /// later steps are not saved.
        /// </summary>
        public bool SaveState()
        {
            foreach(DialogBase c in _lstWizardStepDialogs)
            {
                CheckDirtyDialog wv = c as CheckDirtyDialog;
                if(wv != null)
                {
                    if(!wv.SaveState())
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        public void NavigateToFirstWizardStep()
        {
            NavigateToWizardStep(0);
        }

        /// <summary>
        /// Translates the resource id first because the map is keyed by displayed text; an id whose
        /// translation matches no link throws KeyNotFoundException.
        /// </summary>
        public void NavigateToWizardStep(string resIdWizard)
        {
            string resIdTranslated = ResourceManager.GetLabel(resIdWizard);
            int nPos = _mapWizardStepPosition2DisplayName[resIdTranslated];
            NavigateToWizardStep(nPos);
        }

        /// <summary>
        /// Central navigation: every other path ends here. Example: three steps with the third link
        /// disabled; at position 1 no enabled link follows, so the next button reads "fertig" while
        /// back stays enabled.
        /// </summary>
        private void NavigateToWizardStep(int idxPosition)
        {
            _idxWizardStep = idxPosition;
            var dialogWizard = _mapWizardStep2Position[_idxWizardStep];
            WizardStep = dialogWizard;
            _btnWizardNext.Text = ResourceManager.GetLabel(HasEnabledWizardStepsAfter(_idxWizardStep) ? "weiter" : "fertig");
            _btnWizardBack.Enabled = (_idxWizardStep > 0);
            MarkCurrentWizardStep(_idxWizardStep);
            if(_showStepNumber)
            {
                WizardStepDescriptionStep = "[" + (_idxWizardStep + 1) + "/" + _lstWizardStepDialogs.Count + "] - ";
            }
            WizardStepDescription = _mapDescription2WizardStep[dialogWizard];
            // The four message fields are cleared on each step change.
            InfoPanel p = (InfoPanel)_panelInfo.Controls[0];
            p.ControlHelpMessage = "";
            p.ControlInfoMessage = "";
            p.ControlWarningMessage = "";
            p.ControlErrorMessage = "";
        }

        /// <summary>
        /// Finds the position by reference; a dialog not in the list gives nPos equal to the step
        /// count, and the map lookup then throws KeyNotFoundException.
        /// </summary>
        private void NavigateToWizardStep(DialogBase wizard)
        {
            int nPos = 0;
            foreach(DialogBase c in _lstWizardStepDialogs)
            {
                if(c == wizard)
                {
                    break;
                }
                nPos++;
            }
            NavigateToWizardStep(nPos);
        }

        /// <summary>
        /// Colours the link at pos blue and all others black. The description is looked up through
        /// _idxWizardStep, so callers set that index before calling.
        /// </summary>
        private void MarkCurrentWizardStep(int pos)
        {
            int i = 0;
            foreach(LinkLabel l in _lstWizardStepBarLinks)
            {
                if(i == pos)
                {
                    l.LinkColor = Color.Blue;
                    l.VisitedLinkColor = Color.Blue;
                }
                else
                {
                    l.LinkColor = Color.Black;
                    l.VisitedLinkColor = Color.Black;
                }
                i++;
            }

            if(_showStepNumber)
            {
                WizardStepDescriptionStep = "[" + (pos + 1) + "/" + _lstWizardStepDialogs.Count + "] - ";
            }
            WizardStepDescription = _mapDescription2WizardStep[_mapWizardStep2Position[_idxWizardStep]];
        }

        /// <summary>
        /// Looks at the links, not the dialogs. Example: four links, position 1, link 2 disabled
        /// and link 3 enabled gives true; position 3 gives false without looping.
        /// </summary>
        private bool HasEnabledWizardStepsAfter(int pos)
        {
            if(pos < _lstWizardStepBarLinks.Count - 1)
            {
                for(int i = pos + 1; i < _lstWizardStepBarLinks.Count; i++)
                {
                    if(_lstWizardStepBarLinks[i].Enabled)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion Navigate Functions

        #region Change Functions
        /// <summary>
        /// Relies on the resource-id list and the link list sharing indexes; keys of the previous
        /// language stay in the map next to the new ones.
        /// </summary>
        private void TranslateStepNames()
        {
            int i = 0;
            foreach(string s in _lstWizardStepResourceIdForNames)
            {
                string r = ResourceManager.GetLabel(s);
                _lstWizardStepBarLinks[i].Text = r;
                _mapWizardStepPosition2DisplayName[r] = i;
                i++;
            }
        }
        #endregion Change Functions

        /// <summary>
        /// Steps and separators alternate, so n steps need 2n−1 columns. Example: three steps give
        /// five columns, link, separator, link, separator, link, with links at the even columns.
        /// </summary>
        private void BuildWizradStepBar(ICollection<string> steps)
        {
            _layoutMgrSteps.ColumnStyles.Clear();
            _layoutMgrSteps.ColumnCount = 2 * steps.Count - 1;
            for(int n = 0; n < steps.Count; n++)
            {
                _layoutMgrSteps.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
                _layoutMgrSteps.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25));
            }

            int col = 0;
            int pos = 0;
            foreach(string step in steps)
            {
                _lstWizardStepResourceIdForNames.Add(step);
                Label l = new Label()
                {
                    Text = _wizardBarSeparator
                };

                LinkLabel ll = new LinkLabel();
                _lstWizardStepBarLinks.Add(ll);
                ll.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
                ll.AutoSize = true;
                ll.Font = new Font("Verdana", 7F);
                ll.LinkColor = Color.Black;
                ll.VisitedLinkColor = Color.Black;
                ll.LinkBehavior = LinkBehavior.NeverUnderline;
                ll.Size = new System.Drawing.Size(64, 13);
                string translated = ResourceManager.GetLabel(step);
                ll.Text = translated;
                _mapWizardStepPosition2DisplayName[translated] = pos;

                ll.Click += StepClick;
                // A name without a dialog at its position gets a disabled link; four names with
                // three dialogs disable the fourth.
                if(_lstWizardStepDialogs.Count <= pos)
                {
                    ll.Enabled = false;
                }
                pos++;

                _layoutMgrSteps.Controls.Add(ll, col, 0);
                col++;

                // The separator created for the last step is not added, so no separator trails the
                // bar.
                if((col < (2 * steps.Count - 1)))
                {
                    _layoutMgrSteps.Controls.Add(l, col, 0);
                    col++;
                }
            }
        }

        /// <summary>
        /// Matches links by translated text, so every link with that text changes. An unknown name
        /// returns without touching the button; otherwise the next caption is refreshed because the
        /// set of enabled later steps may have changed.
        /// </summary>
        public void EnableWizardStep(string resIdWizard, bool bEnable)
        {
            bool bFound = false;
            string resTranslated = ResourceManager.GetLabel(resIdWizard);

            foreach(Control c in _layoutMgrSteps.Controls)
            {
                LinkLabel ll = c as LinkLabel;
                if(ll != null && ll.Text.Equals(resTranslated))
                {
                    ll.Enabled = bEnable;
                    bFound = true;
                }
            }

            if(!bFound)
                return;

            _btnWizardNext.Text = ResourceManager.GetLabel(HasEnabledWizardStepsAfter(_idxWizardStep) ? "weiter" : "fertig");
        }

        #region virtual DialogBase Members
        /// <summary>
        /// Delegates to DialogTools, which holds all steps since Init.
        /// </summary>
        public virtual bool SaveDialog()
        {
            return _tools.SaveDialog();
        }

        public virtual Severity ValidateDialog()
        {
            return _tools.ValidateDialog();
        }

        /// <summary>
        /// Focus goes to the info panel, not the current step.
        /// </summary>
        public void Focus()
        {
            _infoPanel.Focus();
        }

        /// <summary>
        /// Returns true at the first step that accepts the control name; the wizard does not
        /// navigate to that step.
        /// </summary>
        public override bool FocusControl(string controlName)
        {
            foreach(DialogBase c in _lstWizardStepDialogs)
            {
                if(c.FocusControl(controlName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The search always starts at step 0, not at the current step; the first step that focuses
        /// an error control is then shown.
        /// </summary>
        public override bool FocusNextErrorControl()
        {
            foreach(DialogBase wizarddialog in _lstWizardStepDialogs)
            {
                if(wizarddialog.FocusNextErrorControl())
                {
                    NavigateToWizardStep(wizarddialog);
                    return true;
                }
            }
            return false;
        }
        public override bool FocusNextWarningControl()
        {
            foreach(DialogBase wizarddialog in _lstWizardStepDialogs)
            {
                if(wizarddialog.FocusNextWarningControl())
                {
                    NavigateToWizardStep(wizarddialog);
                    return true;
                }
            }
            return false;
        }
        public override bool FocusNextInfoControl()
        {
            foreach(DialogBase wizarddialog in _lstWizardStepDialogs)
            {
                if(wizarddialog.FocusNextInfoControl())
                {
                    NavigateToWizardStep(wizarddialog);
                    return true;
                }
            }
            return false;
        }

        public override string AuthorizedName
        {
            get
            {
                return string.Empty;
            }
        }


        public override void SetControlStates()
        {

        }
        #endregion virtual DialogBase Members


        /// <summary>
        /// Static, so the state is shared by all WizardDialog instances: a wizard loaded after
        /// another was collapsed starts collapsed through PrepareMinimizeStatus.
        /// </summary>
        private static bool _isMinimized;
        /// <summary>
        /// Pixels taken from the info panel and given to the step area when collapsed.
        /// </summary>
        private const int MinimizePixelShift = 90;
        private void PrepareMinimizeStatus()
        {
            if(_isMinimized)
            {
                _infoPanel.Height -= MinimizePixelShift;
                _panelWizardbuttons.Top -= MinimizePixelShift;
                _panelWizard.Height += (MinimizePixelShift);
                _panelWizard.Top -= MinimizePixelShift;
            }
        }

        /// <summary>
        /// Example with the designer values: the info panel goes from 120 to 30 high, the step
        /// buttons from top 129 to 39, and the step area from top 158 to 68 and height 156 to 246;
        /// expanding reverses the shift. The manager then applies the same state to other dialogs,
        /// passing this dialog along.
        /// </summary>
        public void MinimizeInfoPanel(bool bMinimize)
        {
            if(bMinimize)
            {
                _infoPanel.Height -= MinimizePixelShift;
                _panelWizardbuttons.Top -= MinimizePixelShift;
                _panelWizard.Height += (MinimizePixelShift);
                _panelWizard.Top -= MinimizePixelShift;
                _isMinimized = true;
            }
            else
            {
                _infoPanel.Height += MinimizePixelShift;
                _panelWizardbuttons.Top += MinimizePixelShift;
                _panelWizard.Height -= MinimizePixelShift;
                _panelWizard.Top += MinimizePixelShift;
                _isMinimized = false;
            }
            ((InfoPanel)_infoPanel).ToggleCollapseButtons();

            DialogManagerBase.Instanz.MinimizeInfoPanelInAllDialogs(bMinimize, this);
        }
    }
}
