/*
 * Shows the person validation rules in a grid where each rule can be switched on or off, given a
 * severity and, if it has a limit, given a whole-number limit; each change is written to disk at
 * once. Load resolves the person service and the settings, and applies the stored settings to the
 * rules engine. DialogShown then fills the grid from the service's rules, filtered by the hide
 * checkbox, sorted by RuleComparer and wrapped in rule DTOs. The parsing, dirty-state and
 * value-changed handlers call ApplyRulesFromGridToEngine, which copies each rule's switch, limit
 * and severity from the rules engine into the settings DTO and saves it. The data-error handler
 * writes the cell, and the value-changed handler then picks that write up. The accept command,
 * which the ribbon also reaches, saves through SaveDialog, and its status follows both the dirty
 * state and whether any rule is enabled.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;


using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.rules;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.common.ribbon;

using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.grid;

using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.validation;

using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.family.dialog.anwendungsdialog.person.rules {

    public class DlgValidierungsRegelnList : CheckDirtyDialog {
        private static readonly ILog Log = LogManager.GetLogger(typeof(DlgValidierungsRegelnList));
        /// <summary>
        /// Both root services are resolved when the dialog is constructed. The person service and
        /// the settings are resolved later, in Load.
        /// </summary>
        private readonly ISettingsDtoService _dtoService = Application.Instanz.GetRootService<ISettingsDtoService>();
        private readonly IRulesEngine<IPerson> _rulesEngine = Application.Instanz.GetRootService<IRulesEngine<IPerson>>();

        public DlgValidierungsRegelnList() {
            using (LogManager.GetTracer(Log)) {
                // InitializeComponent must run first, because the statements below use CbcSeverity
                // and _dgv, which it creates.
                InitializeComponent();
                // Prepare Combobox for Grid
                CbcSeverity.DisplayMember = "Key";
                CbcSeverity.ValueMember = "Value";
                // The Severity enum values are bound through Value, and the German captions are
                // shown. ValueType must match the DTO's Severity property, or the grid raises
                // DataError when it parses the value.
                CbcSeverity.ValueType = typeof(Severity);
                // The four entries give the order of the dropdown list. A Severity value that is
                // not in this list has no caption to show.
                CbcSeverity.DataSource = new[] {
                    new KeyValuePair<string, Severity>("Fehler", Severity.Error),
                    new KeyValuePair<string, Severity>("Warnung", Severity.Warning),
                    new KeyValuePair<string, Severity>("Hinweis", Severity.Information),
                    new KeyValuePair<string, Severity>("inaktiv", Severity.None),
                };
                // Bind Events for the Grid
                _dgv.CurrentCellDirtyStateChanged += DgvCurrentCellDirtyStateChanged;
                // Mono's grid raises neither CellParsing nor CurrentCellDirtyStateChanged (its NotifyCurrentCellDirty only
                // repaints): what it writes into a rule is stored and marked for taking over here
                _dgv.CellValueChanged += DgvCellValueChanged;
                // Mono's combo cell reads the shown caption ("Warnung") as the name of a Severity, fails and reports
                // a DataError: the severity chosen in the list is written here and the edit is ended
                _dgv.DataError += DgvDataError;

                GridFormatter.ApplyDefaultGridStyle(_dgv, false);

                // Filling the grid waits for DialogShown, while Load only resolves services, so
                // the two handlers must keep that order.
                this.Load += DlgValidierungsRegelnList_Load;
                this.DialogShown += DlgValidierungsRegelnList_DialogShown;
                this.DirtyChanged += DlgValidierungsRegelnList_DirtyChanged;
            }
        }
        /// <summary>
        /// With EditOnEnter, a click on a severity cell opens its dropdown straight away, so one
        /// click is enough to choose a value.
        /// </summary>
        private void DataGridView1CellClick(object sender, DataGridViewCellEventArgs e) {
            using (LogManager.GetTracer(Log)) {
                DataGridViewCell dgv1CurrentCell = _dgv.CurrentCell;
                // A row index of -1 is a click on the column header, which has no cell to edit.
                if (e.RowIndex >= 0) {
                    if (dgv1CurrentCell is DataGridViewComboBoxCell) {
                        // BeginEdit creates or reuses the editing control, so EditingControl can
                        // only be read after this call.
                        _dgv.BeginEdit(true);
                        // make cell dropdown visible
                        if (_dgv.EditingControl is ComboBox cb) {
                            // Mono's combo marks no cell dirty: the severity picked in the list is committed at once
                            // (the editing control is used again for each edit, so the handler is added once)
                            cb.SelectionChangeCommitted -= ComboSelectionChangeCommitted;
                            cb.SelectionChangeCommitted += ComboSelectionChangeCommitted;
                            // Mono's reused list keeps the last pick: it is set to the row's severity, which a leave
                            // without a pick writes back
                            cb.SelectedValue = dgv1CurrentCell.Value;
                            cb.DroppedDown = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// EndEdit commits the choice from the list into the cell, and that commit raises
        /// CellValueChanged, which stores the rule.
        /// </summary>
        private void ComboSelectionChangeCommitted(object sender, System.EventArgs e) {
            _dgv.EndEdit();
        }

        private void DataGridView1CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
            using (LogManager.GetTracer(Log)) {
                // With FullRowSelect and MultiSelect off, at most one row is selected, and
                // DGV_CellParsing__RuleParams reads that row.
                if (_dgv.SelectedRows.Count > 0) {
                    DataGridViewCell cell = _dgv.CurrentCell;
                    if (cell.EditedFormattedValue != null) {
                        // Only the limit column, index 3, is checked here. The limit is taken
                        // from the text the user typed, and the typed text is only used when it
                        // parses as an int.
                        if (cell.ColumnIndex == 3) {
                            DGV_CellParsing__RuleParams(cell, e);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Save grid rule settings when grid has changed
        /// </summary>
        private void DgvCurrentCellDirtyStateChanged(object sender, System.EventArgs e) {
            // Only the checkbox and combo cells are committed at once. A text cell stays dirty
            // until the user leaves it, and it then goes through CellParsing.
            if (_dgv.IsCurrentCellDirty) {
                // check if cell is checkbox cell or combobox
                if ((_dgv.CurrentCell is DataGridViewComboBoxCell ||
                     _dgv.CurrentCell is DataGridViewCheckBoxCell) &&
                    _dgv.CommitEdit(DataGridViewDataErrorContexts.Commit)) {
                    ApplyRulesFromGridToEngine();
                    SetLinkLabelText();
                    // The command is enabled while at least one rule is enabled. With none enabled
                    // it is disabled, even when settings were changed.
                    GetCommand("Uebernehmen").Status = _ruleService.Rules.Any(r => r.Enabled) ? CommandStatus.Enabled : CommandStatus.Disabled;
                    // InvalidateRow repaints the row, so its other cells show the committed value
                    // straight away.
                    _dgv.InvalidateRow(_dgv.CurrentCell.RowIndex);
                }
            }
        }
        /// <summary>
        /// A limit, switch or severity the grid has written into the rule is stored and offered for taking over, like
        /// the dirty-state and cell-parsing handlers do.
        /// </summary>
        private void DgvCellValueChanged(object sender, DataGridViewCellEventArgs e) {
            using (LogManager.GetTracer(Log)) {
                // Header rows (index -1) carry no rule, so changes there are ignored.
                if (e.RowIndex >= 0) {
                    // Each committed cell change saves all rule settings to disk through
                    // ApplyRulesFromGridToEngine. There is no separate pending state.
                    ApplyRulesFromGridToEngine();
                    SetLinkLabelText();
                    GetCommand("Uebernehmen").Status = _ruleService.Rules.Any(r => r.Enabled) ? CommandStatus.Enabled : CommandStatus.Disabled;
                }
            }
        }
        private void DgvDataError(object sender, DataGridViewDataErrorEventArgs e) {
            using (LogManager.GetTracer(Log)) {
                // The error is only handled when the severity combo holds a real Severity. All
                // other data errors get no action here, and because a handler is attached the grid
                // shows no error dialog of its own.
                if (_dgv.Columns[e.ColumnIndex] == CbcSeverity && _dgv.EditingControl is ComboBox cb && cb.SelectedValue is Severity severity) {
                    // Setting the cell value writes the Severity to the bound DTO and raises
                    // CellValueChanged. CancelEdit then drops the caption text that failed to
                    // parse.
                    _dgv[e.ColumnIndex, e.RowIndex].Value = severity;
                    _dgv.CancelEdit();
                }
            }
        }
        /// <summary>
        /// Track changes made to rule params
        /// </summary>
        private void DGV_CellParsing__RuleParams(DataGridViewCell currentCell, DataGridViewCellParsingEventArgs e) {
            using (LogManager.GetTracer(Log)) {
                // EditedFormattedValue is the text as typed. Any value that is not a string is
                // skipped.
                if (currentCell.EditedFormattedValue is string valString) {
                    if (_dgv.RowCount == 0) {
                        return;
                    }
                    // The rule comes from the selected row, not from e's row. This holds because
                    // selection is full-row and single.
                    if (_dgv.SelectedRows[0].DataBoundItem is IRuleDto<IPerson> activeDto) {
                        IRule<IPerson> activeRule = activeDto.EncapsulatedRule;
                        if (activeRule != null && activeRule.HasIntLimit) {
                            // For example, "18" parses, so the limit becomes 18 and the cell gets
                            // the int 18. "abc" or "18.5" fails to parse, so the rule keeps its
                            // limit and the grid does its own parsing.
                            if (int.TryParse(valString, out int number)) {
                                activeRule.SetIntLimit(number);
                                e.Value = number;
                                // ParsingApplied tells the grid to take e.Value as it is and skip
                                // its own conversion.
                                e.ParsingApplied = true;
                            }
                        }
                        // Settings are saved here even when parsing failed or the rule has no int
                        // limit.
                        ApplyRulesFromGridToEngine();
                        SetLinkLabelText();
                        GetCommand("Uebernehmen").Status = _ruleService.Rules.Any(r => r.Enabled) ? CommandStatus.Enabled : CommandStatus.Disabled;
                    }
                }
            }
        }
        /// <summary>
        /// Activate/Deactivate all rules
        /// </summary>
        private void LinkLabel1LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            using (LogManager.GetTracer(Log)) {
                // EndEdit commits any open cell edit first, so the check below sees the latest
                // switch value.
                _dgv.EndEdit();
                // The link toggles as a group. If at least one rule is enabled, every rule is
                // disabled; otherwise every rule is enabled. For example, with 3 of 15 rules on,
                // the click turns all 15 off.
                bool haveAnyRuleActive = _ruleService.Rules.Any(r => r.Enabled);

                foreach (IRule<IPerson> rule in _ruleService.Rules) {
                    rule.Enabled = !haveAnyRuleActive;
                }
                ApplyRulesFromGridToEngine();
                SetLinkLabelText();
                // The grid is bound again, so the checkboxes show the new switch values. The
                // previous DTO list is replaced, not updated.
                ApplyRulesFromEngineToGrid();
                // After the toggle, rules are enabled exactly when none were active before, so the
                // command is enabled only in that case.
                GetCommand("Uebernehmen").Status = haveAnyRuleActive ? CommandStatus.Disabled : CommandStatus.Enabled;
            }
        }

        /// <summary>
        /// Hide inactive rules in grid
        /// </summary>
        private bool _hideInactiveRules = false;
        private void CbxShowAllRulesCheckedChanged(object sender, System.EventArgs e) {
            using (LogManager.GetTracer(Log)) {
                // A checked box hides disabled rules. A rule that is switched off while hidden
                // stays in the list until the next rebind.
                _hideInactiveRules = _cbxShowAllRules.Checked;
                ApplyRulesFromEngineToGrid();                
            }
        }
		

        protected override void AddCommands() {
            using (LogManager.GetTracer(Log)) {
                // Base commands are added first, so "Uebernehmen" is added on top of them. The
                // string must match the CommandHandler attribute and the GetCommand calls.
                base.AddCommands();
                _cmdUebernehmen = AddCommandWithoutInvoker("Uebernehmen");
                // Binds the ribbon's accept button to the same "Uebernehmen" command, so the
                // ribbon and the dialog share one status.
                RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ApplicationCommands.AcceptValidationRules, "Uebernehmen");
            }
        }

        /// <summary>
        /// Takes over the changed rules, as the ribbon's button asks.
        /// </summary>
        [CommandHandler("Uebernehmen")]
        public void UebernehmenHandler(object sender, System.EventArgs e) {
            using (LogManager.GetTracer(Log)) {
                // The return value of SaveDialog is dropped. If base validation fails, nothing is
                // written.
                SaveDialog();
            }
        }

        protected sealed override void LanguageChangedEventReaction() {
            using (LogManager.GetTracer(Log)) {
                // The dialog's texts are set before the base reaction runs.
                ApplyLanguageTexts();
                base.LanguageChangedEventReaction();
            }
        }

        private void ApplyLanguageTexts() {
            using (LogManager.GetTracer(Log)) {
                SetLinkLabelText();
                _cbxShowAllRules.Text = ResourceManager.GetLabel("settings.rule.showInactive.check");
                ControlHelper.HelpText(_cbxShowAllRules, ResourceManager.GetLabel("settings.rule.showInactive.info"));

                // The icon column has no caption.
                ImageColumn.HeaderText = "";
                CheckBoxColumn.HeaderText = ResourceManager.GetLabel("settings.rule.column.active");
                CbcSeverity.HeaderText = ResourceManager.GetLabel("column.severity");
                DikColumn.HeaderText = ResourceManager.GetLabel("altersdifferenz");
                NameColumn.HeaderText = ResourceManager.GetLabel("settings.rule.column.name");
                DescriptionColumn.HeaderText = ResourceManager.GetLabel("settings.rule.column.description");

                DataGridViewColumnHelper.HelpText(_dgv.Columns[0], ResourceManager.GetLabel("settings.rule.column.active.info"));
                DataGridViewColumnHelper.HelpText(_dgv.Columns[1], ResourceManager.GetLabel("column.severity.info"));
                DataGridViewColumnHelper.HelpText(_dgv.Columns[2], "Anz. Tage");
                DataGridViewColumnHelper.HelpText(_dgv.Columns[3], ResourceManager.GetLabel("settings.rule.column.name.info"));
                DataGridViewColumnHelper.HelpText(_dgv.Columns[4], ResourceManager.GetLabel("settings.rule.column.description.info"));
                DataGridViewColumnHelper.HelpText(_dgv.Columns[5], ResourceManager.GetLabel("settings.rule.column.counter.info"));

                // Binding again builds new DTOs, so the rows are read again from the rules after
                // the texts change.
                ApplyRulesFromEngineToGrid();
            }
        }

        /// <summary>
        /// Set LinkText
        /// </summary>
        private void SetLinkLabelText() {
            using (LogManager.GetTracer(Log)) {
                // The text and the help text both follow the same test as LinkLabel1LinkClicked.
                // The link therefore names the action the next click will take.
                bool haveAnyRuleActive = _ruleService.Rules.Any(r => r.Enabled);
                _linkLabel.Text = haveAnyRuleActive ?
                    ResourceManager.GetLabel("settings.rule.deactivate.all"):
                    ResourceManager.GetLabel("settings.rule.activate.all");

                if (haveAnyRuleActive) {
                    ControlHelper.HelpText(_linkLabel, ResourceManager.GetLabel("settings.rule.deactivate.info"));
                }
                else {
                    ControlHelper.HelpText(_linkLabel, ResourceManager.GetLabel("settings.rule.activate.info"));
                }
            }


        }

        /// <summary>
        /// Maps the rules to a binding list of rule DTOs sorted by severity.
        /// </summary>
        private SortableBindingList<IRuleDto<IPerson>> MapRuleDtosToSortableBindingList(IEnumerable<IRule<IPerson>> iter) {
            using (LogManager.GetTracer(Log)) {

                List<IRule<IPerson>> sortedList = new List<IRule<IPerson>>();
                // When _hideInactiveRules is false, every rule passes. When it is true, only
                // enabled rules pass.
                foreach (IRule<IPerson> rule in iter.Where(r => !_hideInactiveRules || r.Enabled)) {
                    sortedList.Add(rule);
                }
                // List.Sort is not stable, so rules with the same severity may come out in any
                // order.
                sortedList.Sort(new RuleComparer());
                SortableBindingList<IRuleDto<IPerson>> bindingList = new SortableBindingList<IRuleDto<IPerson>>();
                foreach (IRule<IPerson> rule in sortedList) {
                    // Each rule is wrapped in a new DTO. The parsing handler later reaches the
                    // rule again through EncapsulatedRule.
                    bindingList.Add(new RuleDto<IPerson>(rule));
                }

                return bindingList;
            }
        }

        /// <summary>
        /// Fires if rules are stored. Saves the (hopefully) changed rules.
        /// </summary>
        public override bool SaveDialog() {
            using (LogManager.GetTracer(Log)) {
                // If base.SaveDialog returns false, the method returns false before anything is
                // transferred or written.
                if (!base.SaveDialog()) {
                    return false;
                }

                // _settings is passed by ref, so TransferFromDto may replace the instance this
                // dialog holds.
                _dtoService.ToSettings.TransferFromDto(ref _settings);
                int savedItems = _dtoService.SaveToDisk();
                // The status bar shows the count that SaveToDisk returns, followed by the
                // localized label.
                DialogBase.MessageService.StatusbarMessagePlain(savedItems + " " +
                                                          DialogBase.ResourceManager.GetLabel("validation.rules.saved"));
                OnDirtyChanged(false);

                return true;
            }
        }

        private void DlgValidierungsRegelnList_DirtyChanged(bool canUndo, bool canRedo) {
            using (LogManager.GetTracer(Log)) {
                // Only canUndo decides the command status; canRedo is not used.
                _cmdUebernehmen.Status = canUndo ? CommandStatus.Enabled : CommandStatus.Disabled;
            }
        }
        /// <summary>
        /// In Load-event needs Database to be already initialized. -> Do it in DialogShown
        /// </summary>
        private void DlgValidierungsRegelnList_DialogShown() {
            using (LogManager.GetTracer(Log)) {
                // The grid fill and the link text run again inside ApplyLanguageTexts. So the
                // dialog ends up with localized texts and a grid that was bound twice.
                ApplyRulesFromEngineToGrid();
                SetLinkLabelText();
                ApplyLanguageTexts();
                com.mivenia.family.dialog.anwendungsdialog.common.Themes.Raise(com.mivenia.family.dialog.anwendungsdialog.common.Theme.Administration);
            }
        }

        private void ApplyRulesFromEngineToGrid() {
            using (LogManager.GetTracer(Log)) {
                // Each call replaces the grid's DataSource. After the first call, the designer's
                // _ruleBindingSource is no longer the grid's source.
                _dgv.DataSource = MapRuleDtosToSortableBindingList(_ruleService.Rules);
            }
        }

        private void DlgValidierungsRegelnList_Load(object sender, System.EventArgs e) {
            using (LogManager.GetTracer(Log)) {
                // _ruleService and _settings are only assigned here. Every method that reads them
                // needs Load to have run first.
                _ruleService = GetService<IPersonService>();
                _settings = Application.Instanz.GetRootService<ISettings>();

                // The command starts disabled until a dirty change or a rule edit enables it.
                _cmdUebernehmen.Status = CommandStatus.Disabled;

                // Applies the stored settings to the rules engine. ApplyRulesFromGridToEngine
                // later reads its values back from this engine.
                _dtoService.ToSettings.ApplyToRulesEngine(_rulesEngine);
            }
        }

        private void ApplyRulesFromGridToEngine() {
            using (LogManager.GetTracer(Log)) {
            // Reads from the rules engine, not from the grid, and covers 15 rules by name. Nine of
            // them also store a limit; the other six store only their switch and severity.
            _dtoService.ToSettings.RuleNameAltersDifferenzZwischenGeschwisternEnabled = _rulesEngine.Rule(Rules.MaximumAgeDeltaSiblings).Enabled;
            // When a rule has no int limit, the stored value falls back to 99. The minimum-age
            // rules fall back to 16, and PersonWithoutRelations falls back to 0.
            _dtoService.ToSettings.RuleNameAltersDifferenzZwischenGeschwisternValue = _rulesEngine.Rule(Rules.MaximumAgeDeltaSiblings).GetIntLimit().GetValueOrDefault(99);
            _dtoService.ToSettings.RuleNameAltersDifferenzZwischenGeschwisternSeverity = _rulesEngine.Rule(Rules.MaximumAgeDeltaSiblings).Severity;

            _dtoService.ToSettings.RuleNameHoechstAlterLebendePersonEnabled = _rulesEngine.Rule(Rules.MaximumAgePersonAlive).Enabled;
            _dtoService.ToSettings.RuleNameHoechstAlterLebendePersonValue = _rulesEngine.Rule(Rules.MaximumAgePersonAlive).GetIntLimit().GetValueOrDefault(99);
            _dtoService.ToSettings.RuleNameHoechstAlterLebendePersonSeverity = _rulesEngine.Rule(Rules.MaximumAgePersonAlive).Severity;

            _dtoService.ToSettings.RuleNameHoechstAlterMutterEnabled = _rulesEngine.Rule(Rules.MaximumAgeMother).Enabled;
            _dtoService.ToSettings.RuleNameHoechstAlterMutterValue = _rulesEngine.Rule(Rules.MaximumAgeMother).GetIntLimit().GetValueOrDefault(99);
            _dtoService.ToSettings.RuleNameHoechstAlterMutterSeverity = _rulesEngine.Rule(Rules.MaximumAgeMother).Severity;

            _dtoService.ToSettings.RuleNameHoechstAlterVaterEnabled = _rulesEngine.Rule(Rules.MaximumAgeFather).Enabled;
            _dtoService.ToSettings.RuleNameHoechstAlterVaterValue = _rulesEngine.Rule(Rules.MaximumAgeFather).GetIntLimit().GetValueOrDefault(99);
            _dtoService.ToSettings.RuleNameHoechstAlterVaterSeverity = _rulesEngine.Rule(Rules.MaximumAgeFather).Severity;

            _dtoService.ToSettings.RuleNameMindestalterEheEnabled = _rulesEngine.Rule(Rules.MinimumAgeMarriage).Enabled;
            _dtoService.ToSettings.RuleNameMindestalterEheValue = _rulesEngine.Rule(Rules.MinimumAgeMarriage).GetIntLimit().GetValueOrDefault(16);
            _dtoService.ToSettings.RuleNameMindestalterEheSeverity = _rulesEngine.Rule(Rules.MinimumAgeMarriage).Severity;

            _dtoService.ToSettings.RuleNameMindestalterPartnerschaftEnabled = _rulesEngine.Rule(Rules.MinimumAgePartnership).Enabled;
            _dtoService.ToSettings.RuleNameMindestalterPartnerschaftValue = _rulesEngine.Rule(Rules.MinimumAgePartnership).GetIntLimit().GetValueOrDefault(16);
            _dtoService.ToSettings.RuleNameMindestalterPartnerschaftSeverity = _rulesEngine.Rule(Rules.MinimumAgePartnership).Severity;

            _dtoService.ToSettings.RuleNameMindestalterElternEnabled = _rulesEngine.Rule(Rules.MinimumAgeParentship).Enabled;
            _dtoService.ToSettings.RuleNameMindestalterElternValue = _rulesEngine.Rule(Rules.MinimumAgeParentship).GetIntLimit().GetValueOrDefault(16);
            _dtoService.ToSettings.RuleNameMindestalterElternSeverity = _rulesEngine.Rule(Rules.MinimumAgeParentship).Severity;

            _dtoService.ToSettings.RuleNamePersonDatumInZukunftEnabled = _rulesEngine.Rule(Rules.EventDateInFuture).Enabled;
            _dtoService.ToSettings.RuleNamePersonDatumInZukunftSeverity = _rulesEngine.Rule(Rules.EventDateInFuture).Severity;

            _dtoService.ToSettings.RuleNamePersonEreignisOhneDatumEnabled = _rulesEngine.Rule(Rules.EventWithoutDate).Enabled;
            _dtoService.ToSettings.RuleNamePersonEreignisOhneDatumSeverity = _rulesEngine.Rule(Rules.EventWithoutDate).Severity;

            _dtoService.ToSettings.RuleNamePersonGeschlechtAngegebenEnabled = _rulesEngine.Rule(Rules.PersonWithoutGender).Enabled;
            _dtoService.ToSettings.RuleNamePersonGeschlechtAngegebenSeverity = _rulesEngine.Rule(Rules.PersonWithoutGender).Severity;

            _dtoService.ToSettings.RuleNamePersonMaximaleAnzahlKinderEnabled = _rulesEngine.Rule(Rules.MaximumNumberOfChildren).Enabled;
            _dtoService.ToSettings.RuleNamePersonMaximaleAnzahlKinderValue = _rulesEngine.Rule(Rules.MaximumNumberOfChildren).GetIntLimit().GetValueOrDefault(99);
            _dtoService.ToSettings.RuleNamePersonMaximaleAnzahlKinderSeverity = _rulesEngine.Rule(Rules.MaximumNumberOfChildren).Severity;

            _dtoService.ToSettings.RuleNamePersonMitBildEnabled = _rulesEngine.Rule(Rules.PersonWithoutImage).Enabled;
            _dtoService.ToSettings.RuleNamePersonMitBildSeverity = _rulesEngine.Rule(Rules.PersonWithoutImage).Severity;

            _dtoService.ToSettings.RuleNamePersonMitGeburtsdatumEnabled = _rulesEngine.Rule(Rules.PersonWithoutBirthday).Enabled;
            _dtoService.ToSettings.RuleNamePersonMitGeburtsdatumSeverity = _rulesEngine.Rule(Rules.PersonWithoutBirthday).Severity;

            _dtoService.ToSettings.RuleNamePersonOhneBeziehungenEnabled = _rulesEngine.Rule(Rules.PersonWithoutRelations).Enabled;
            _dtoService.ToSettings.RuleNamePersonOhneBeziehungenValue = _rulesEngine.Rule(Rules.PersonWithoutRelations).GetIntLimit().GetValueOrDefault();
            _dtoService.ToSettings.RuleNamePersonOhneBeziehungenSeverity = _rulesEngine.Rule(Rules.PersonWithoutRelations).Severity;

            _dtoService.ToSettings.RuleNameTotePersonMitSterbedatumEnabled = _rulesEngine.Rule(Rules.PersonDeadWithoutDate).Enabled;
            _dtoService.ToSettings.RuleNameTotePersonMitSterbedatumSeverity = _rulesEngine.Rule(Rules.PersonDeadWithoutDate).Severity;

            // The DTO is transferred into _settings and written to disk on every call. That is why
            // each grid edit is saved at once.
            _dtoService.ToSettings.TransferFromDto(ref _settings);
            _dtoService.SaveToDisk();

            // The settings are already on disk, so the dialog is marked clean.
            OnDirtyChanged(false);
        }
        }


        protected override void Dispose(bool disposing) {
            // Components owns both binding sources, which were created with it, so disposing it
            // disposes them too.
            if (disposing && (Components != null)) {
                Components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.Components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this._dgv = new System.Windows.Forms.DataGridView();
            this.ImageColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this.CheckBoxColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.CbcSeverity = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.DikColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ruleBindingSource = new System.Windows.Forms.BindingSource(this.Components);
            this.DataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._cbxShowAllRules = new System.Windows.Forms.CheckBox();
            this.MiveniaBindingSource1 = new com.mivenia.framework.gui.databinding.MiveniaBindingSource(this.Components);
            this._errorProvider = new com.mivenia.framework.gui.databinding.MiveniaErrorProvider();
            this._linkLabel = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ruleBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MiveniaBindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // _dgv
            // 
            this._dgv.AllowUserToAddRows = false;
            this._dgv.AllowUserToDeleteRows = false;
            this._dgv.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this._dgv.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this._dgv.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._dgv.AutoGenerateColumns = false;
            this._dgv.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dgv.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._dgv.BackgroundColor = System.Drawing.SystemColors.Window;
            this._dgv.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._dgv.CausesValidation = false;
            this._dgv.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this._dgv.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this._dgv.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dgv.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ImageColumn,
            this.CheckBoxColumn,
            this.CbcSeverity,
            this.DikColumn,
            this.NameColumn,
            this.DescriptionColumn});
            this._dgv.DataSource = this._ruleBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._dgv.DefaultCellStyle = dataGridViewCellStyle2;
            this._dgv.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this._dgv.Location = new System.Drawing.Point(12, 12);
            this._dgv.MultiSelect = false;
            this._dgv.Name = "_dgv";
            this._dgv.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this._dgv.RowHeadersVisible = false;
            this._dgv.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._dgv.ShowCellErrors = false;
            this._dgv.ShowCellToolTips = false;
            this._dgv.ShowEditingIcon = false;
            this._dgv.ShowRowErrors = false;
            this._dgv.Size = new System.Drawing.Size(634, 306);
            this._dgv.TabIndex = 75;
            this._dgv.VirtualMode = true;
            this._dgv.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.DataGridView1CellParsing);
            this._dgv.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DataGridView1CellClick);
            // 
            // ImageColumn
            // 
            this.ImageColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ImageColumn.DataPropertyName = "Icon";
            this.ImageColumn.FillWeight = 60.9137F;
            this.ImageColumn.HeaderText = "";
            this.ImageColumn.MinimumWidth = 20;
            this.ImageColumn.Name = "ImageColumn";
            this.ImageColumn.ReadOnly = true;
            this.ImageColumn.Width = 20;
            // 
            // CheckBoxColumn
            // 
            this.CheckBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CheckBoxColumn.DataPropertyName = "Enabled";
            this.CheckBoxColumn.FillWeight = 107.8173F;
            this.CheckBoxColumn.HeaderText = "Aktiv";
            this.CheckBoxColumn.Name = "CheckBoxColumn";
            this.CheckBoxColumn.Width = 42;
            // 
            // CbcSeverity
            // 
            this.CbcSeverity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CbcSeverity.DataPropertyName = "Severity";
            this.CbcSeverity.FillWeight = 107.8173F;
            this.CbcSeverity.HeaderText = "Schwere";
            this.CbcSeverity.MinimumWidth = 100;
            this.CbcSeverity.Name = "CbcSeverity";
            // 
            // DikColumn
            // 
            this.DikColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.DikColumn.DataPropertyName = "Referenzvalue";
            this.DikColumn.FillWeight = 107.8173F;
            this.DikColumn.HeaderText = "Altersdifferenz";
            this.DikColumn.Name = "DikColumn";
            this.DikColumn.ReadOnly = false;
            this.DikColumn.Width = 60;
            // 
            // NameColumn
            // 
            this.NameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NameColumn.DataPropertyName = "Name";
            this.NameColumn.FillWeight = 107.8173F;
            this.NameColumn.HeaderText = "Name";
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.Width = 95;
            // 
            // DescriptionColumn
            // 
            this.DescriptionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.DescriptionColumn.DataPropertyName = "Description";
            this.DescriptionColumn.FillWeight = 107.8173F;
            this.DescriptionColumn.HeaderText = "Description";
            this.DescriptionColumn.Name = "DescriptionColumn";
            this.DescriptionColumn.ReadOnly = true;
            // 
            // _ruleBindingSource
            // 
            this._ruleBindingSource.DataSource = typeof(com.mivenia.family.dto.RuleDtoPerson);
            // 
            // DataGridViewTextBoxColumn3
            // 
            this.DataGridViewTextBoxColumn3.DataPropertyName = "Name";
            this.DataGridViewTextBoxColumn3.HeaderText = "Name";
            this.DataGridViewTextBoxColumn3.Name = "DataGridViewTextBoxColumn3";
            this.DataGridViewTextBoxColumn3.Width = 633;
            // 
            // SateColumn
            // 
            this.SateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.SateColumn.DataPropertyName = "Name";
            this.SateColumn.HeaderText = "Name";
            this.SateColumn.Name = "SateColumn";
            // 
            // _cbxShowAllRules
            // 
            this._cbxShowAllRules.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this._cbxShowAllRules.AutoSize = true;
            this._cbxShowAllRules.Location = new System.Drawing.Point(12, 335);
            this._cbxShowAllRules.Name = "_cbxShowAllRules";
            this._cbxShowAllRules.Size = new System.Drawing.Size(156, 17);
            this._cbxShowAllRules.TabIndex = 78;
            this._cbxShowAllRules.Text = "zu deaktivierende ausblenden";
            this._cbxShowAllRules.UseVisualStyleBackColor = true;
            this._cbxShowAllRules.CheckedChanged += new System.EventHandler(this.CbxShowAllRulesCheckedChanged);
            // 
            // MiveniaBindingSource1
            // 
            this.MiveniaBindingSource1.DataSource = this._ruleBindingSource;
            this.MiveniaBindingSource1.ErrorProvider = this._errorProvider;
            this.MiveniaBindingSource1.IgnoreMandatoryErrors = false;
            // 
            // _errorProvider
            // 
            this._errorProvider.MarkControlDelegate = null;
            // 
            // _linkLabel
            // 
            this._linkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._linkLabel.AutoSize = true;
            this._linkLabel.Location = new System.Drawing.Point(512, 335);
            this._linkLabel.Name = "_linkLabel";
            this._linkLabel.Size = new System.Drawing.Size(121, 13);
            this._linkLabel.TabIndex = 79;
            this._linkLabel.TabStop = true;
            this._linkLabel.Text = "Alle Regeln deaktivieren";
            this._linkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LinkLabel1LinkClicked);
            // 
            // DlgValidierungsRegelnList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BindingSource = this.MiveniaBindingSource1;
            this.ClientSize = new System.Drawing.Size(658, 366);
            this.Controls.Add(this._linkLabel);
            this.Controls.Add(this._cbxShowAllRules);
            this.Controls.Add(this._dgv);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "DlgValidierungsRegelnList";
            this.Opacity = 0.95D;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this._dgv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ruleBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MiveniaBindingSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region -------------------- Attribute --------------------
        /// <summary>
        /// Holds the components built with this container in InitializeComponent.
        /// </summary>
        private IContainer Components;
        private DataGridView _dgv;

        private DataGridViewImageColumn ImageColumn;
        private DataGridViewCheckBoxColumn CheckBoxColumn;
        private DataGridViewComboBoxColumn CbcSeverity;
        private DataGridViewTextBoxColumn DikColumn;
        private DataGridViewTextBoxColumn NameColumn;
        private DataGridViewTextBoxColumn DescriptionColumn;

        private BindingSource _ruleBindingSource;
        private DataGridViewTextBoxColumn DataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn SateColumn;
        private CheckBox _cbxShowAllRules;
        private MiveniaBindingSource MiveniaBindingSource1;
        private MiveniaErrorProvider _errorProvider;
        private LinkLabel _linkLabel;

        /// <summary>
        /// Created in AddCommands. Its status is set in Load and in the dirty-change handler.
        /// </summary>
        private Command _cmdUebernehmen;
        /// <summary>
        /// Assigned in Load and handed by ref to TransferFromDto on every save.
        /// </summary>
        private ISettings _settings;
        #endregion
        #endregion
        /// <summary>
        /// Set in Load. Its Rules fill the grid and drive each check of whether any rule is
        /// enabled.
        /// </summary>
        private IPersonService _ruleService;

        /// <summary>
        /// Compares two rules by severity.
        /// </summary>
        private class RuleComparer : IComparer<IRule<IPerson>> {
            public int Compare(IRule<IPerson> x, IRule<IPerson> y) {
                // The comparer uses x.Severity and y.Severity directly, so both rules must be
                // non-null.
                string severityStringOfRule1 = x.Severity.ToString();
                string severityStringOfRule2 = y.Severity.ToString();
                // Orders by the enum member's name with an ordinal string compare, not by its
                // numeric value. With the names Error, Information, None and Warning the grid
                // shows them in that alphabetical order. Renaming a Severity member changes the
                // row order.
                return string.Compare(severityStringOfRule1, severityStringOfRule2, System.StringComparison.Ordinal);
            }
        }
    }
}
