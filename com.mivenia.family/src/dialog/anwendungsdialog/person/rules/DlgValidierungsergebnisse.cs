/*
 * A borderless dialog that lists person validation results in a grid and shows error, warning and
 * information counts in three bound text boxes. The constructor takes the person status facility
 * from the root services and subscribes to its count events. Load fetches the person service,
 * attaches one ControlInfo to the count boxes and binds the validation DTO. DialogShown then fills
 * the grid from the service's states and pushes the facility's current counts through the same
 * handlers that later events use. Double-clicking a row hands its person to the service, and
 * Dispose drops the facility subscriptions.
 */
using System;

using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.localization;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.grid;
using System.Drawing;
using System.Globalization;
using com.mivenia.framework.gui.validation;

namespace com.mivenia.family.dialog.anwendungsdialog.person.rules
{
   public class DlgValidierungsergebnisse : SimpleDialog
   {
      /// <summary>
      /// Assigned only in the Load handler, so it is null until then; LoadStates and the
      /// double-click handler depend on that order.
      /// </summary>
      private IPersonService personService;
      private readonly IBusinessobjectStatusFacility<IPerson> statusFacility;
      /// <summary>
      /// The single DTO bound in Load; the count boxes write into it through their bindings, and
      /// the error provider checks it from there.
      /// </summary>
      private readonly PersonValidateDto personValidateDto = new PersonValidateDto();
      private IContainer components;
      private DataGridView dataGridViewTasks;
      private MiveniaErrorProvider errorProvider;
      private MiveniaBindingSource validateBindingSource;
      private TextBox txtErrors;
      private TextBox txtWarnings;
      private TextBox txtInformations;
      private BindingSource statusBindingSource;
      private DataGridViewImageColumn columnStateImage;
      private DataGridViewTextBoxColumn columnStatus;
      private DataGridViewTextBoxColumn columnEreignis;
      private DataGridViewTextBoxColumn columnObject;
      private DataGridViewTextBoxColumn columnMessage;

      /// <summary>
      /// Wraps each status in an ObjectStatusPersonDto in the order the enumerable yields them; an
      /// empty input gives an empty list and an empty grid.
      /// </summary>
      private static SortableBindingList<IObjectStatusPersonDto> CreateStatusList(IEnumerable<IObjectStatus<IPerson>> iter)
      {
         using (LogManager.GetTracer(Log))
         {
            var result = new SortableBindingList<IObjectStatusPersonDto>();

            foreach (IObjectStatus<IPerson> objectStatus in iter)
            {
               result.Add(new ObjectStatusPersonDto(objectStatus));
            }

            return result;
         }
      }

      public DlgValidierungsergebnisse()
      {
         using (LogManager.GetTracer(Log))
         {
            InitializeComponent();

            GridFormatter.ApplyDefaultGridStyle(dataGridViewTasks);

            // Obtained once per dialog and kept, because Dispose needs this same instance to
            // remove the handlers.
            statusFacility = com.mivenia.framework.common.Application.Instanz.GetRootService<IBusinessobjectStatusFacility<IPerson>>();

            // These subscriptions are removed in Dispose; until then the facility obtained from the
            // root service keeps a reference to this dialog.
            statusFacility.CountErrorsChangedEvent += OnCountErrorsChanged;
            statusFacility.CountWarningsChangedEvent += OnCountWarningsChanged;
            statusFacility.CountInformationsChangedEvent += OnCountInformationsChanged;

            // Load runs before DialogShown, so the person service and bindings exist when
            // OnDialogShown fills the grid.
            Load += DlgValidierungsergebnisseLoad;
            DialogShown += OnDialogShown;
         }
      }

      /// <summary>
      /// The dialog checks its counts itself, so their marks show at once.
      /// </summary>
      public override IMiveniaErrorProvider Validation
      {
         get { return errorProvider; }
      }

      /// <summary>
      /// The grid scrolls its rows itself, so the page does not scroll: under Mono a scrolling page anchors its
      /// controls to its scroll area, which the grid itself enlarges, so the grid and the count boxes moved further
      /// down at each layout (at each count change of an Öffnen).
      /// </summary>
      public override bool AutoScroll
      {
         get { return false; }
         // Ignores every assignment, so designer or base code that sets AutoScroll cannot switch
         // scrolling back on.
         set { }
      }

      private void OnCountInformationsChanged(int newCount)
      {
         using (LogManager.GetTracer(Log))
         {
            // Invariant culture keeps the digits independent of the user's culture, e.g. 12
            // becomes "12".
            txtInformations.Text = newCount.ToString(CultureInfo.InvariantCulture);
            // The count text boxes are bound with DataSourceUpdateMode.OnValidation, so writing
            // Text alone does not reach the bound DTO; WriteValue hands it on and Refresh checks
            // it (Mono's EndEdit does neither).
            txtInformations.DataBindings[0].WriteValue();
            validateBindingSource.Refresh(false);
         }
      }

      private void OnCountWarningsChanged(int newCount)
      {
         using (LogManager.GetTracer(Log))
         {
            txtWarnings.Text = newCount.ToString(CultureInfo.InvariantCulture);
            // WriteValue must come before Refresh, or the check would still see the old count in
            // the DTO.
            txtWarnings.DataBindings[0].WriteValue();
            validateBindingSource.Refresh(false);
         }
      }

      private void OnCountErrorsChanged(int newCount)
      {
         using (LogManager.GetTracer(Log))
         {
            txtErrors.Text = newCount.ToString(CultureInfo.InvariantCulture);
            // Same sequence as for warnings; the error box is the one OnValidationMessageCreated
            // reads for its error text.
            txtErrors.DataBindings[0].WriteValue();
            validateBindingSource.Refresh(false);
         }
      }

      private void OnDialogShown()
      {
         using (LogManager.GetTracer(Log))
         {
            // Uses personService, which the Load handler sets, so this relies on Load having run
            // first.
            LoadStates();
            // the counts of the results checked before the dialog was there
            OnCountErrorsChanged(statusFacility.CountErrors);
            OnCountWarningsChanged(statusFacility.CountWarnings);
            OnCountInformationsChanged(statusFacility.CountInformations);
            // Headers are set only after the dialog is shown and again on each language change;
            // until then the designer's header texts stay.
            SetColumnTexts();

            Themes.Raise(Theme.Administration);
         }
      }

      private void SetColumnTexts()
      {
         using (LogManager.GetTracer(Log))
         {
            // The image column keeps an empty header; its meaning is given only through its help
            // text below.
            columnStateImage.HeaderText = string.Empty;
            columnStatus.HeaderText = ResourceManager.GetLabel(RL.IndexlistSortSortdialogAddButton.Text);
            columnEreignis.HeaderText = ResourceManager.GetLabel(RL.TabelleEreignis.Name);
            columnObject.HeaderText = ResourceManager.GetLabel(RL.CommonMessageboxinputtextNameCaptionText);
            columnMessage.HeaderText = ResourceManager.GetLabel(RL.KommentarKategorieBezeichner.Ueberschrift);

            // The column indices follow the order of Columns.AddRange in InitializeComponent:
            // image, status, event, object, message.
            DataGridViewColumnHelper.HelpText(dataGridViewTasks.Columns[0], ResourceManager.GetLabel(RL.ControlIconsText));
            DataGridViewColumnHelper.HelpText(dataGridViewTasks.Columns[1], ResourceManager.GetLabel(RL.IndexlistSortHelptextImage));
            DataGridViewColumnHelper.HelpText(dataGridViewTasks.Columns[2], ResourceManager.GetLabel(RL.IndexlistSortRemovebuttonText));
            DataGridViewColumnHelper.HelpText(dataGridViewTasks.Columns[3], ResourceManager.GetLabel(RL.FactsplitviewRelevanttodate));
            DataGridViewColumnHelper.HelpText(dataGridViewTasks.Columns[4], ResourceManager.GetLabel(RL.FieldQualifierSortCaptaint));
         }
      }

      private void LoadStates()
      {
         using (LogManager.GetTracer(Log))
         {
            // Replaces the designer's statusBindingSource with a new list, so the rows show States
            // as it is at this call.
            dataGridViewTasks.DataSource = CreateStatusList(personService.States);
         }
      }

      private void DlgValidierungsergebnisseLoad(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Log))
         {
            personService = GetService<IPersonService>();

            // Load is raised by this dialog, so the ControlInfo wraps the dialog; if the sender
            // were not a Control, null is passed.
            var controlInfo = new ControlInfo(sender as Control);
            txtErrors.Tag = controlInfo;
            txtInformations.Tag = controlInfo;
            txtWarnings.Tag = controlInfo;

            // A single ControlInfo shared by the three boxes, so one subscription serves the
            // messages of all of them.
            controlInfo.ValidationMessageCreatedEvent += OnValidationMessageCreated;

            BindData(personValidateDto);
         }
      }

      private string CreateHelpText()
      {
         using (LogManager.GetTracer(Log))
         {
            // Counts come from the facility here, not from the text boxes, so the help text
            // reflects the facility's totals.
            bool errors = statusFacility.CountErrors > 0;
            bool informations = statusFacility.CountInformations > 0;
            bool warnings = statusFacility.CountWarnings > 0;

            string result;
            // Example: 2 errors, 0 warnings, 1 information give the intro label, then the error
            // line and the information line, each ending with a newline; all zero gives only the
            // error-free label.
            if (errors || informations || warnings)
            {
               result = ResourceManager.GetLabel(RL.TabelleRegelKontrolllistenartId.Id.Id.IdentifiedInsertValidationRule);

               if (errors)
               {
                  result += ResourceManager.GetLabel(RL.KontrolliertePersonKomponente.Aux.ProcessingErroractType) + Environment.NewLine;
               }

               if (warnings)
               {
                  result += ResourceManager.GetLabel(RL.TabellePflegestufePflegestufenart.Bemerkung.Text) + Environment.NewLine;
               }

               if (informations)
               {
                  result += ResourceManager.GetLabel(RL.InformationenlistedialogInfoactType) + Environment.NewLine;
               }
            }
            else
            {
               result = ResourceManager.GetLabel(RL.ValidationMessageErrorFree);
            }

            return result;
         }
      }

      private void OnValidationMessageCreated(ValidateionMessageCreatedEventArgs args)
      {
         using (LogManager.GetTracer(Log))
         {
            // Each text is set with its Provided flag set to true; the texts embed the boxes'
            // current text, e.g. "3" from txtErrors.
            args.ErrorTextProvided = true;
            args.ErrorText = ResourceManager.GetMessage(RL.ListeImportierterObjekte.DetailDescription, txtErrors.Text);

            args.HelpTextProvided = true;
            args.HelpText = CreateHelpText();

            args.InfoText = ResourceManager.GetMessage(RL.EntityFactRelevantfordisplay.ResourceSettingValue, txtInformations.Text);
            args.InfoTextProvided = true;

            args.WarningTextProvided = true;
            args.WarningText = ResourceManager.GetMessage(RL.StatusInformationDialog.Validatetitle, txtWarnings.Text);
         }
      }

      /// <summary>
      /// Sealed so derived dialogs cannot skip updating the headers; the headers are updated before
      /// the base reaction runs.
      /// </summary>
      protected sealed override void LanguageChangedEventReaction()
      {
         using (LogManager.GetTracer(Log))
         {
            SetColumnTexts();
            base.LanguageChangedEventReaction();
         }
      }

      private void DataGridViewTasksDoubleClick(object sender, EventArgs e)
      {
         using (LogManager.GetTracer(Log))
         {
            var dataGridView = sender as DataGridView;
            if (dataGridView == null)
            {
               return;
            }

            // Checked against SelectedRows before reading SelectedRows[0]; MultiSelect is off and
            // FullRowSelect is on, so at most one row is selected, and rows may exist with none
            // selected.
            if (dataGridView.SelectedRows.Count == 0)
            {
               return;
            }

            // A row whose bound item is not an IObjectStatusPersonDto is ignored.
            var val = dataGridView.SelectedRows[0].DataBoundItem as IObjectStatusPersonDto;
            if (val != null)
            {
               IObjectStatus<IPerson> encapsulatedStatus = val.EncapsulatedStatus;
               // Passes the person the status refers to, not the DTO.
               personService.OnPersonSelected(encapsulatedStatus.Object);
            }
         }
      }

      protected override void Dispose(bool disposing)
      {
         // Only the disposing path removes the handlers and disposes the designer components; the
         // base class is disposed in both paths.
         if (disposing)
         {
            statusFacility.CountErrorsChangedEvent -= OnCountErrorsChanged;
            statusFacility.CountWarningsChangedEvent -= OnCountWarningsChanged;
            statusFacility.CountInformationsChangedEvent -= OnCountInformationsChanged;
            components?.Dispose();
         }

         base.Dispose(disposing);
      }

      /// <summary>
      /// Designer layout: the grid runs in VirtualMode with read-only columns in a fixed order,
      /// starts on a BindingSource typed for IObjectStatusPersonDto, and the count boxes bind to
      /// the DTO with OnValidation updates, which is why the count handlers call WriteValue.
      /// </summary>
      private void InitializeComponent()
      {
         components = new Container();
         DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
         DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
         dataGridViewTasks = new DataGridView();
         statusBindingSource = new BindingSource(components);
         errorProvider = new MiveniaErrorProvider();
         txtErrors = new TextBox();
         validateBindingSource = new MiveniaBindingSource(components);
         txtWarnings = new TextBox();
         txtInformations = new TextBox();
         columnStateImage = new DataGridViewImageColumn();
         columnStatus = new DataGridViewTextBoxColumn();
         columnEreignis = new DataGridViewTextBoxColumn();
         columnObject = new DataGridViewTextBoxColumn();
         columnMessage = new DataGridViewTextBoxColumn();
         ((ISupportInitialize)dataGridViewTasks).BeginInit();
         ((ISupportInitialize)statusBindingSource).BeginInit();
         ((ISupportInitialize)validateBindingSource).BeginInit();
         SuspendLayout();
         dataGridViewTasks.AllowUserToAddRows = false;
         dataGridViewTasks.AllowUserToDeleteRows = false;
         dataGridViewTasks.AllowUserToResizeRows = false;
         dataGridViewCellStyle.BackColor = Color.WhiteSmoke;
         dataGridViewTasks.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle;
         dataGridViewTasks.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
         dataGridViewTasks.AutoGenerateColumns = false;
         dataGridViewTasks.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
         dataGridViewTasks.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
         dataGridViewTasks.BackgroundColor = SystemColors.Window;
         dataGridViewTasks.BorderStyle = BorderStyle.None;
         dataGridViewTasks.CausesValidation = false;
         dataGridViewTasks.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
         dataGridViewTasks.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
         dataGridViewTasks.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         dataGridViewTasks.Columns.AddRange(new DataGridViewColumn[]
         {
            columnStateImage,
            columnStatus,
            columnEreignis,
            columnObject,
            columnMessage
         });
         dataGridViewTasks.DataSource = statusBindingSource;
         dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
         dataGridViewCellStyle2.BackColor = SystemColors.Window;
         dataGridViewCellStyle2.Font = new Font(LTxt._7264, 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
         dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
         dataGridViewCellStyle2.SelectionBackColor = Color.LightSteelBlue;
         dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
         dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
         dataGridViewTasks.DefaultCellStyle = dataGridViewCellStyle2;
         dataGridViewTasks.EditMode = DataGridViewEditMode.EditOnKeystroke;
         dataGridViewTasks.Location = new Point(12, 12);
         dataGridViewTasks.MultiSelect = false;
         dataGridViewTasks.Name = RN.DlgValidierungsergebnisse.DataGridViewTasks;
         dataGridViewTasks.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
         dataGridViewTasks.RowHeadersVisible = false;
         dataGridViewTasks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
         dataGridViewTasks.ShowCellErrors = false;
         dataGridViewTasks.ShowCellToolTips = false;
         dataGridViewTasks.ShowEditingIcon = false;
         dataGridViewTasks.ShowRowErrors = false;
         dataGridViewTasks.Size = new Size(634, 369);
         dataGridViewTasks.TabIndex = 75;
         dataGridViewTasks.VirtualMode = true;
         dataGridViewTasks.DoubleClick += DataGridViewTasksDoubleClick;
         statusBindingSource.DataSource = typeof(IObjectStatusPersonDto);
         errorProvider.MarkControlDelegate = null;
         txtErrors.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
         txtErrors.BackColor = Color.FromArgb(255, 128, 128);
         txtErrors.DataBindings.Add(new Binding("Text", validateBindingSource, RN.DlgValidierungsergebnisse.ErrorCount, true, DataSourceUpdateMode.OnValidation, null, RN.DlgValidierungsergebnisse.CountFormat));
         txtErrors.Location = new Point(98, 461);
         txtErrors.Name = RN.DlgValidierungsergebnisse.CountErrors;
         txtErrors.Size = new Size(24, 20);
         txtErrors.TabIndex = 76;
         validateBindingSource.DataSource = typeof(PersonValidateDto);
         validateBindingSource.ErrorProvider = errorProvider;
         validateBindingSource.IgnoreMandatoryErrors = false;
         txtWarnings.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
         txtWarnings.BackColor = Color.FromArgb(255, 255, 128);
         txtWarnings.DataBindings.Add(new Binding("Text", validateBindingSource, RN.DlgValidierungsergebnisse.WarningCount, true, DataSourceUpdateMode.OnValidation, null, RN.DlgValidierungsergebnisse.CountFormat));
         txtWarnings.Location = new Point(12, 461);
         txtWarnings.Name = RN.DlgValidierungsergebnisse.CountWarnings;
         txtWarnings.Size = new Size(24, 20);
         txtWarnings.TabIndex = 77;
         txtInformations.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
         txtInformations.BackColor = Color.FromArgb(128, 128, 255);
         txtInformations.DataBindings.Add(new Binding("Text", validateBindingSource, RN.DlgValidierungsergebnisse.InformationCount, true, DataSourceUpdateMode.OnValidation, null, RN.DlgValidierungsergebnisse.CountFormat));
         txtInformations.Location = new Point(184, 461);
         txtInformations.Name = RN.DlgValidierungsergebnisse.CountInformation;
         txtInformations.Size = new Size(24, 20);
         txtInformations.TabIndex = 78;
         columnStateImage.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
         columnStateImage.DataPropertyName = RN.DlgValidierungsergebnisse.StateImage;
         columnStateImage.FillWeight = 60.9137f;
         columnStateImage.HeaderText = string.Empty;
         columnStateImage.MinimumWidth = 20;
         columnStateImage.Name = RN.DlgValidierungsergebnisse.DataGridViewImageColumnStateImage;
         columnStateImage.ReadOnly = true;
         columnStateImage.Width = 20;
         columnStatus.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
         columnStatus.DataPropertyName = RN.DlgValidierungsergebnisse.Error;
         columnStatus.FillWeight = 107.8173f;
         columnStatus.HeaderText = RN.DlgValidierungsergebnisse.Error;
         columnStatus.Name = RN.DlgValidierungsergebnisse.DataGridViewTextBoxColumnStatus;
         columnStatus.ReadOnly = true;
         columnStatus.Width = 77;
         columnEreignis.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
         columnEreignis.DataPropertyName = RN.DlgValidierungsergebnisse.EventType;
         columnEreignis.FillWeight = 107.8173f;
         columnEreignis.HeaderText = RN.DlgValidierungsergebnisse.Ereignis;
         columnEreignis.MinimumWidth = 150;
         columnEreignis.Name = RN.DlgValidierungsergebnisse.DataGridViewTextBoxColumnEreignis;
         columnEreignis.ReadOnly = true;
         columnEreignis.Width = 150;
         columnObject.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
         columnObject.DataPropertyName = RN.DlgValidierungsergebnisse.Object;
         columnObject.FillWeight = 107.8173f;
         columnObject.HeaderText = RN.DlgValidierungsergebnisse.Objekt;
         columnObject.Name = RN.DlgValidierungsergebnisse.DataGridViewTextBoxColumnObject;
         columnObject.ReadOnly = true;
         columnMessage.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
         columnMessage.DataPropertyName = RN.DlgValidierungsergebnisse.Message;
         columnMessage.FillWeight = 107.8173f;
         columnMessage.HeaderText = RN.DlgValidierungsergebnisse.Nachricht;
         columnMessage.MinimumWidth = 150;
         columnMessage.Name = RN.DlgValidierungsergebnisse.DataGridViewTextBoxColumnMessage;
         columnMessage.ReadOnly = true;
         AutoScaleDimensions = new SizeF(6f, 13f);
         AutoScaleMode = AutoScaleMode.Font;
         BackColor = SystemColors.ControlLight;
         BindingSource = validateBindingSource;
         ClientSize = new Size(658, 493);
         Controls.Add(txtInformations);
         Controls.Add(txtWarnings);
         Controls.Add(txtErrors);
         Controls.Add(dataGridViewTasks);
         Cursor = Cursors.Default;
         FormBorderStyle = FormBorderStyle.None;
         Name = RN.DlgValidierungsergebnisse.Name;
         Opacity = 0.95;
         ShowIcon = false;
         ShowInTaskbar = false;
         StartPosition = FormStartPosition.CenterScreen;
         ((ISupportInitialize)dataGridViewTasks).EndInit();
         ((ISupportInitialize)statusBindingSource).EndInit();
         ((ISupportInitialize)validateBindingSource).EndInit();
         ResumeLayout(false);
         PerformLayout();
      }

      /// <summary>
      /// Shared logger for the tracers opened in this class's methods.
      /// </summary>
      private static readonly ILog Log = LogManager.GetLogger(typeof(DlgValidierungsergebnisse));
   }
}
