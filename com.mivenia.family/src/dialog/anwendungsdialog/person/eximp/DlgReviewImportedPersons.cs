/*
 * Shows the persons prepared for an import in a review grid, where the user can search, filter by
 * gender, delete rows and change the male flag, and then runs the database import for the persons
 * that remain. ReviewImportedPersons builds the dialog around the caller's list and hosts it in an
 * InfoPanelPopup. On OK it passes SelectedPersons to DatabasePersonImport.Import, while a
 * throttled callback drives a progress bar. Inside the dialog, _lst is the shared state: deletions
 * through GridFormatter and the Set button change it, and ReinitGrid rebinds the grid to a
 * filtered copy and recounts from SelectedPersons. The handlers on static GridFormatter events are
 * attached in the constructor and are detached by the Closing handler once a close goes ahead.
 */
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.Properties;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.common;
using com.mivenia.framework.common.collections;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using static com.mivenia.framework.gui.dialog.ControlState;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.family.dialog.anwendungsdialog.person.eximp
{
    /// <summary>
    /// The MessageService and ResourceManager used throughout are static members that the static
    /// constructor assigns at run time. Every instance method therefore depends on that constructor
    /// having run outside the designer.
    /// </summary>
    public class DlgReviewImportedPersons : SimpleDialog
    {
        #region fields

        /// <summary>
        /// This holds the caller's list object itself, so every Remove, Clear and Add made here
        /// also changes the list the caller passed in.
        /// </summary>
        private readonly List<PersonReview> _lst;
        /// <summary>
        /// The three show flags mirror the gender checkboxes and are copied from them in the
        /// CheckedChanged handlers. Load sets all three to true before the first fill.
        /// </summary>
        private bool _showMaennlich;
        private bool _showWeiblich;
        private bool _showOhne;
        /// <summary>
        /// When true, the Closing handler neither asks a question nor cancels. OK_Click and Close2
        /// set it, and nothing resets it.
        /// </summary>
        private bool _closing;
        /// <summary>
        /// This tooltip serves only checkBoxNoFamily. The other controls get their help through
        /// ControlHelper and DataGridViewColumnHelper.
        /// </summary>
        private readonly ToolTip _toolTip = new ToolTip();

        /// <summary>
        /// The same string is passed to GridFormatter.ExecuteOperation and compared in the
        /// operation handler, so both must stay identical for deletions to reach _lst.
        /// </summary>
        private const string DELETE = "delete";
        private const string VORNAME = "Vorname";
        private const string NACHNAME = "Nachname";
        private const string ALTER = "Alter";
        /// <summary>
        /// Every method opens a tracer from this logger in a using block, so the tracer's scope
        /// ends when the method returns or throws.
        /// </summary>
        private static readonly ILog LOG = LogManager.GetLogger(typeof(DlgReviewImportedPersons));
        /// <summary>
        /// EvaluatePersonData resets these counters to zero and rebuilds them on every call, so
        /// they never carry values across calls.
        /// </summary>
        private int _countMaennlich;
        private int _countWeiblich;
        private int _countUnbekannt;
        private int _countGesamt;

        /// <summary>
        /// This container owns sortableBindingSource and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private Button button_OK;
        private CheckBox checkBoxNoFamily;
        private Button button_Cancel;
        /// <summary>
        /// This is the grid's DataSource. ReinitGrid swaps the list behind it, so the grid itself
        /// is never rebound directly.
        /// </summary>
        private BindingSource sortableBindingSource;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewCheckBoxColumn selectedColumn;
        private DataGridViewTextBoxColumn vornameColumn;
        private DataGridViewTextBoxColumn nachnameColumn;
        private DataGridViewTextBoxColumn alterColumn;
        private DataGridViewCheckBoxColumn istMaennlichColumn;
        /// <summary>
        /// Panel1 holds the filter group and Panel2 holds the statistics and the grid, so
        /// collapsing Panel1 hides only the search and gender filters.
        /// </summary>
        private SplitContainer splitContainer;
        private GroupBox groupBoxStatistics;
        private Label label_countOut;
        private Label label_countM;
        private Label label_countW;
        private Label label_countSum;
        private Label labelOut;
        private Label labelM;
        private Label labelW;
        private Label labelSum;
        private GroupBox groupBoxPersons;
        private DataGridView dataGridView;
        private GroupBox groupBoxFilter;
        private FramelessImageButton iconButtonFilter;
        private CheckBox checkBoxM;
        private CheckBox checkBoxW;
        private CheckBox checkBoxOut;
        private Button buttonRefresh;
        /// <summary>
        /// The four filter icons share one spot. The two Off icons sit in the filter group and the
        /// other two sit in the statistics group, and FilterButtonImage shows exactly one of them.
        /// </summary>
        private Button iconButtonFilterOff;
        private Button iconButtonFilterOffAktiv;
        private FramelessImageButton iconButtonFilterAktiv;
        private DataGridViewTextBoxColumn columnVorname;
        private DataGridViewTextBoxColumn columnNachname;
        private DataGridViewCheckBoxColumn columnMaennlich;
        private DataGridViewTextBoxColumn columnComment;
        private Button buttonSet;
        private Label labelSearch;
        private TextBox searchText;
        private FramelessImageButton iconButtonClearSearch;
        #endregion

        #region ctor

        /// <summary>
        /// The services are resolved only at run time, so the designer can build the form without
        /// the application instance.
        /// </summary>
        static DlgReviewImportedPersons()
        {
            using (LOG.GetTracer())
            {
                if (!IsRunningInDesigner)
                {
                    // All three lookups run only when IsRunningInDesigner is false. In the
                    // designer the statics stay unset.
                    var resourceManager = Application.Instanz.GetRootService<IResourceManager>();
                    MessageService = DialogManagerBase.Instanz.GetService<IMessageService>();
                    ResourceManager = resourceManager;
                }

                // The sort rules are registered once per type, by column property name. The
                // "Alter" entry names a property, while the age column binds AlterText.
                GridFormatter.RegisterSortMethod(typeof(SortableBindingList<PersonReview>), "Vorname",
                    GridFormatter.CustomSortMethod.SortStrings);
                GridFormatter.RegisterSortMethod(typeof(SortableBindingList<PersonReview>), "Nachname",
                    GridFormatter.CustomSortMethod.SortStrings);
                GridFormatter.RegisterSortMethod(typeof(SortableBindingList<PersonReview>), "Alter",
                    GridFormatter.CustomSortMethod.SortIntegers);
            }
        }
        /// <summary>
        /// Private, so the dialog can only be created through ReviewImportedPersons. The service
        /// argument is accepted but not read in this constructor.
        /// </summary>
        private DlgReviewImportedPersons(List<PersonReview> lst, IPersonService service)
        {
            using (LOG.GetTracer())
            {
                // This must run first, because every line after it uses dataGridView, which
                // InitializeComponent creates.
                InitializeComponent();
                GridFormatter.ApplyDefaultGridStyle(dataGridView);
                // These handlers sit on static GridFormatter events, so they must be removed
                // again. CleanUpEvents does this on every path that closes the dialog; otherwise
                // the closed dialog would stay referenced and keep reacting.
                GridFormatter.CheckBoxChanged += GridFormatter_CheckBoxChanged;

                GridFormatter.BusinessObjectOperationExcuted += GridFormatter_BusinessObjectOperationExcuted;
                dataGridView.KeyDown += DataGridView_KeyDown;
                dataGridView.SelectionChanged += DataGrid_SelectionChanged;
                // The grid must stay editable so the male checkbox column can be toggled. The name
                // columns remain read-only through their own column settings.
                dataGridView.ReadOnly = false;
                // MultiSelect lets one Delete press or button click remove several rows, and it
                // lets the Set button work on a multi-row selection.
                dataGridView.MultiSelect = true;

                // The list is only stored here. The grid is first filled by the Load handler,
                // which reads _lst through SelectedPersons.
                _lst = lst;
                this.Load += DlgReviewImportedPersons_Load;
                Closing += DlgReviewImportedPersons_Closing;
            }
        }


        #endregion
        #region properties

        /// <summary>
        /// These four properties simply wrap the counter fields. EvaluatePersonData writes them,
        /// and MergeConfirmPopup reads CountGesamt.
        /// </summary>
        private int CountMaennlich
        {
            get => _countMaennlich;
            set => _countMaennlich = value;
        }

        private int CountWeiblich
        {
            get => _countWeiblich;
            set => _countWeiblich = value;
        }

        private int CountUnbekannt
        {
            get => _countUnbekannt;
            set => _countUnbekannt = value;
        }

        private int CountGesamt
        {
            get => _countGesamt;
            set => _countGesamt = value;
        }
        #endregion

        #region events

        /// <summary>
        /// OK counts as a refresh only when some, but not all, rows are selected. Set needs at
        /// least one selected row. Both votes use the same enablement key.
        /// </summary>
        private void DataGrid_SelectionChanged(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                Assert.AssertNotNull(sender as DataGridView, "DataGridView erwartet");
                // If the sender is not a grid, the handler returns without voting, so both buttons
                // keep their last state.
                if (!(sender is DataGridView dataGrid))
                {
                    return;
                }
                // totalCount covers all of _lst, including rows hidden by search or filters. With
                // 10 persons, 4 visible and all 4 selected, selectedCount is 4, so buttonRefresh
                // is still voted enabled.
                var totalCount = _lst.Count;
                var selectedCount = dataGrid.SelectedItems().CountAll();
                Enablement.Vote("Person.MergeButton", buttonRefresh, selectedCount > 0 && selectedCount < totalCount);
                Enablement.Vote("Person.MergeButton", buttonSet, selectedCount > 0);
            }
        }

        /// <summary>
        /// Deletions made by GridFormatter are applied to _lst only for this dialog's own grid.
        /// GridFormatter raises the event statically, so other grids also raise it. After the
        /// removal the grid and counts are rebuilt.
        /// </summary>
        private void GridFormatter_BusinessObjectOperationExcuted(object[] businessObjects, string operation,
            object sender)
        {
            using (LOG.GetTracer())
            {
                // Operations other than delete are ignored, so only deletions change _lst.
                if (operation != DELETE)
                {
                    return;
                }

                if (sender != dataGridView)
                {
                    return;
                }


                // Objects that are not PersonReview are skipped. List.Remove drops only the first
                // matching entry and does nothing if the person is already gone.
                foreach (var o in businessObjects)
                {
                    if (o is PersonReview r)
                    {
                        _lst.Remove(r);
                    }
                }

                // The rebuild refreshes the grid contents, the statistics labels and the filter
                // icon in one pass.
                ReinitGrid();
            }
        }

        /// <summary>
        /// This is wired to buttonRefresh, whose label is the delete text. It does the same thing
        /// as pressing Delete in the grid.
        /// </summary>
        private void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                DeleteSelected();
            }
        }

        private void toolStripButtonRefresh_Click(object sender, EventArgs e)
        {
            // Wired to buttonSet. If not every row is in the grid, the user is asked first, and on
            // Yes _lst is rebuilt with selected rows first and unselected rows after.
            // DeleteSearched then runs in every case.
            using (LOG.GetTracer())
            {
                var totalCount = _lst.Count;
                // Despite the name, this counts every row in the grid, not only the selected ones.
                // For example, with 10 persons in _lst and a search showing 4, the result is 4 <
                // 10, so the question is asked.
                var selectedCount = dataGridView.AllItems().CountAll();
                if (selectedCount < totalCount)
                {
                    if (MessageService.ShowQuestionBox("Dialog.PersonImport.Button.Refresh.Confirm",
                            "Dialog.PersonImport.Button.Refresh.Message") == MessageResult.Yes)
                    {
                        // After Yes, _lst holds only what the two grid enumerations return, in
                        // that order. Any person they do not return is no longer in the list.
                        _lst.Clear();
                        foreach (PersonReview o in dataGridView.SelectedItems())
                        {
                            _lst.Add(o);
                        }

                        foreach (PersonReview o in dataGridView.UnSelectedItems())
                        {
                            _lst.Add(o);
                        }

                    }

                }
                // The delete is run with the extra flag set. Its result comes back through
                // GridFormatter_BusinessObjectOperationExcuted, which trims _lst and rebuilds the
                // grid.
                DeleteSearched();
            }
        }

        /// <summary>
        /// This detaches both handlers attached in the constructor. It is called only from the
        /// Closing handler, on the paths where the close is not cancelled.
        /// </summary>
        private void CleanUpEvents()
        {
            GridFormatter.BusinessObjectOperationExcuted -= GridFormatter_BusinessObjectOperationExcuted;
            GridFormatter.CheckBoxChanged -= GridFormatter_CheckBoxChanged;
        }

        /// <summary>
        /// Because the event is static, this handler sees checkbox changes from any grid. Rows
        /// whose bound item is not a PersonReview are ignored.
        /// </summary>
        private void GridFormatter_CheckBoxChanged(DataGridView view, DataGridViewRow row, DataGridViewCell cell,
            bool newValue)
        {
            using (LOG.GetTracer())
            {
                if (!(row.DataBoundItem is PersonReview personReview))
                {
                    return;
                }


                // Column index 2 is columnMaennlich, given the AddRange order in
                // InitializeComponent. Reordering the columns changes which checkbox this reacts
                // to. InitHelpTexts also relies on the same index order.
                if (cell.ColumnIndex == 2)
                {
                    // The new value goes straight onto the bound object, so the grid and
                    // SelectedPersons see the same flag.
                    personReview.IstMaennlich = newValue;

                    //Den Kommentar-Hinweis löschen, falls genderChangedComment drin steht
                    string newComment = ResourceManager.GetLabel("Dialog.ImportMergePersonen.GenderChanged");
                    // Replace with an empty string removes every occurrence of the label from the
                    // comment. Once the label is gone, the row also passes the Ohne filter in
                    // GetVisiblePersons, which looks for this label.
                    personReview.ChangeComment(personReview.Comment.Replace(newComment, ""));

                    // Zähler anpassen
                    EvaluatePersonData();
                }

            }

        }



        /// <summary>
        /// If the merge question is answered with anything but Yes, the dialog stays open and
        /// nothing changes.
        /// </summary>
        private void OK_Click(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                if (MergeConfirmPopup())
                {
                    // _closing must be set before Close, or the Closing handler would ask for
                    // cancel confirmation again.
                    _closing = true;
                    // The result is set before Close, so it is already in place when the Closing
                    // handler runs.
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }
        #endregion
        #region methods

        /// <summary>
        /// A close started by OK or by Close2 sets _closing and skips the question. Any other close
        /// asks for confirmation, and the handlers are only detached once the close goes ahead.
        /// </summary>
        private void DlgReviewImportedPersons_Closing(object sender, CancelEventArgs e)
        {
            using (LOG.GetTracer())
            {
                if (_closing)
                {
                    CleanUpEvents();
                    return;
                }
                // Yes lets the close proceed. Any other answer sets Cancel, so the dialog stays
                // open with its GridFormatter handlers still attached.
                e.Cancel = !PopUpAbbruch();
                if (!e.Cancel)
                {
                    CleanUpEvents();
                }
            }
        }

        /// <summary>
        /// The Delete key goes through the same GridFormatter operation as the delete button, so
        /// the removal reaches _lst through the operation handler.
        /// </summary>
        private void DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            using (LOG.GetTracer())
            {
                if (e.KeyCode == Keys.Delete)
                {
                    DeleteSelected();
                }
            }
        }

        /// <summary>
        /// The label keys for message and caption are used crosswise: the title key fills the
        /// message and the message key fills the caption.
        /// </summary>
        private static bool PopUpAbbruch()
        {
            using (LOG.GetTracer())
            {
                var message = DialogBase.ResourceManager.GetLabel("Dialog.Abbruch.Title");
                var caption = DialogBase.ResourceManager.GetLabel("Dialog.Abbruch.Message");
                // Only an explicit Yes counts as agreement. Every other result keeps the dialog
                // open.
                return MessageService.ShowQuestionBoxPlain(message, caption) == MessageResult.Yes;
            }
        }

        /// <summary>
        /// The question is asked here, and Close2 then sets _closing so the Closing handler does
        /// not ask a second time.
        /// </summary>
        private void Cancel_Click(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                if (PopUpAbbruch())
                {
                    DialogResult = DialogResult.Cancel;
                    Close2();
                }
            }
        }

        /// <summary>
        /// This runs from Load, so the localized texts replace the designer defaults before the
        /// first fill. Columns are addressed by index 0 to 3, which must match the AddRange order
        /// in InitializeComponent.
        /// </summary>
        private void InitHelpTexts()
        {
            using (LOG.GetTracer())
            {
                // ShowAlways lets the tooltip appear even while the form is not the active window.
                _toolTip.ShowAlways = true;
                ControlHelper.HelpText(button_Cancel, ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Cancel.Help"));
                ControlHelper.HelpText(buttonRefresh, ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Delete.Help"));
                ControlHelper.HelpText(buttonSet, ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Set.Help"));
                ControlHelper.HelpText(button_OK, ResourceManager.GetLabel("Dialog.ReviewImportedPersons.OK.Help"));
                ControlHelper.HelpText(iconButtonFilter, ResourceManager.GetLabel("Filter.Show.Help"));
                ControlHelper.HelpText(iconButtonFilterAktiv, ResourceManager.GetLabel("Filter.ShowActive.Help"));
                ControlHelper.HelpText(iconButtonFilterOff, ResourceManager.GetLabel("Filter.Hide.Help"));
                ControlHelper.HelpText(iconButtonFilterOffAktiv, ResourceManager.GetLabel("Filter.HideActive.Help"));
                DataGridViewColumnHelper.HelpText(dataGridView.Columns[0], ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Column.Vorname.Help"));
                DataGridViewColumnHelper.HelpText(dataGridView.Columns[1], ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Column.Nachname.Help"));
                DataGridViewColumnHelper.HelpText(dataGridView.Columns[2], ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Column.Maennlich.Help"));
                DataGridViewColumnHelper.HelpText(dataGridView.Columns[3], ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Column.Comment.Help"));
                Text = ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Title");
                checkBoxNoFamily.Text = ResourceManager.GetLabel("Dialog.ReviewImportedPersons.NoFamily");
                _toolTip.SetToolTip(checkBoxNoFamily, ResourceManager.GetLabel("Dialog.ReviewImportedPersons.NoFamily.Tooltip"));
                groupBoxFilter.Text = ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Filter");
                checkBoxW.Text = ResourceManager.GetLabel("Weiblich");
                checkBoxM.Text = ResourceManager.GetLabel("Maennlich");
                checkBoxOut.Text = ResourceManager.GetLabel("Unbekannt");
                groupBoxStatistics.Text = ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Statistics");
                labelSum.Text = ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Total");
                labelW.Text = ResourceManager.GetLabel("Weiblich");
                labelM.Text = ResourceManager.GetLabel("Maennlich");
                labelOut.Text = ResourceManager.GetLabel("Unbekannt");
                groupBoxPersons.Text = ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Persons");
                columnVorname.HeaderText = ResourceManager.GetLabel("Label.Vorname");
                columnNachname.HeaderText = ResourceManager.GetLabel("Label.Nachname");
                columnMaennlich.HeaderText = ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Column.Maennlich");
                buttonRefresh.Text = ResourceManager.GetLabel("Button.Delete");
                buttonSet.Text = ResourceManager.GetLabel("Dialog.ReviewImportedPersons.Set");
                // The cancel button reuses the label key that PopUpAbbruch uses for its message
                // text.
                button_Cancel.Text = ResourceManager.GetLabel("Dialog.Abbruch.Title");
                button_OK.Text = ResourceManager.GetLabel("Dialog.ReviewImportedPersons.OK");
            }
        }

        private bool MergeConfirmPopup()
        {
            using (LOG.GetTracer())
            {
                var message = ResourceManager.GetLabel("Dialog.IMPORT.ReviewPersons.MergeConfirm.Message");
                // The caption is formatted with CountGesamt, so the question shows how many
                // persons will be imported.
                var caption = ResourceManager.GetMessage("Dialog.IMPORT.ReviewPersons.MergeConfirm.Caption",
                    new object[] { CountGesamt });
                // Only Yes returns true, and OK_Click closes the dialog only in that case.
                return MessageService.ShowQuestionBoxPlain(message, caption) == MessageResult.Yes;
            }
        }

        /// <summary>
        /// Close2 sets _closing before Close, so the Closing handler detaches the events without
        /// showing the cancel question.
        /// </summary>
        private void Close2()
        {
            using (LOG.GetTracer())
            {
                _closing = true;
                Close();
            }
        }

        private void DlgReviewImportedPersons_Load(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                // The filter panel starts collapsed, and all three gender filters start on, to
                // match the checkboxes' designer defaults.
                splitContainer.Panel1Collapsed = true;


                _showMaennlich = true;
                _showWeiblich = true;
                _showOhne = true;
                // The labels are set before the grid is filled. ReinitGrid ends in
                // FilterButtonImage, which relies on the collapsed state set above.
                InitHelpTexts();
                ReinitGrid();
            }
        }

        private void ReinitGrid()
        {
            using (LOG.GetTracer())
            {
                // The source is set to null first so the binding source rebinds to the freshly
                // filtered list. The German note says the data source must change after filtering.
                sortableBindingSource.DataSource = null;
                //Datasource muss nach Filter verändert werden!
               sortableBindingSource.DataSource = GetVisiblePersons(SelectedPersons);
                // The counts are taken over SelectedPersons, not over the filtered grid list.
                // Search and gender filters therefore never change the statistics; only the
                // family-data checkbox and deletions do.
                EvaluatePersonData();
                // This runs after every rebuild, so any checkbox or search change that calls
                // ReinitGrid also updates the filter icon.
                FilterButtonImage();
            }
        }

        private void EvaluatePersonData()
        {
            using (LOG.GetTracer())
            {
                CountGesamt = 0;
                CountMaennlich = 0;
                CountWeiblich = 0;
                CountUnbekannt = 0;
                // Each call enumerates SelectedPersons again, so the current state of
                // checkBoxNoFamily is used. For example, with 5 persons (2 Male, 3 Female) the
                // labels read 5, 2, 3 and 0, and checkBoxOut is disabled.
                foreach (var personReview in SelectedPersons)
                {
                    CountGesamt = CountGesamt + 1;
                    switch (personReview.Person.Geschlecht)
                    {
                        case Gender.Male:
                            CountMaennlich = CountMaennlich + 1;
                            break;
                        case Gender.Female:
                            CountWeiblich = CountWeiblich + 1;
                            break;
                        case Gender.Unknown:
                            CountUnbekannt = CountUnbekannt + 1;
                            break;
                        default:
                            // Only Male, Female and Unknown are expected. Any other Gender value
                            // throws here and stops the count.
                            throw new ArgumentOutOfRangeException();
                    }
                }

                label_countSum.Text = CountGesamt.ToString(CultureInfo.InvariantCulture);
                label_countM.Text = CountMaennlich.ToString(CultureInfo.InvariantCulture);
                label_countW.Text = CountWeiblich.ToString(CultureInfo.InvariantCulture);
                label_countOut.Text = CountUnbekannt.ToString(CultureInfo.InvariantCulture);
                // A gender checkbox is disabled when its count is zero. It keeps its checked
                // state, so FilterButtonImage still sees a filter if the box was unchecked
                // earlier.
                checkBoxM.Enabled = CountMaennlich > 0;
                checkBoxW.Enabled = CountWeiblich > 0;
                checkBoxOut.Enabled = CountUnbekannt > 0;
                // OK is disabled when no person is left, so an empty import can't be confirmed.
                button_OK.Enabled = CountGesamt > 0; //Wenn alle gelöscht wurden

                // Refresh repaints the form at once, so the new counts appear without waiting for
                // the next paint cycle.
                Refresh();
            }
        }

        /// <summary>
        /// The grid operation does not touch _lst directly. The list only changes when
        /// GridFormatter raises its operation event back to this dialog.
        /// </summary>
        private void DeleteSelected()
        {
            using (LOG.GetTracer())
            {
                GridFormatter.ExecuteOperation(dataGridView, DELETE);
            }
        }
        /// <summary>
        /// Same as DeleteSelected, but it passes true as the third argument of ExecuteOperation.
        /// </summary>
        private void DeleteSearched()
        {
            using (LOG.GetTracer())
            {
                GridFormatter.ExecuteOperation(dataGridView, DELETE, true);
            }
        }

        /// <summary>
        /// Each call returns a new list containing only the persons that pass the search and all
        /// three gender filters, in the order of the input. An empty input gives an empty list.
        /// </summary>
        private SortableBindingList<PersonReview> GetVisiblePersons(IEnumerable<PersonReview> iter)
        {
            using (LOG.GetTracer())
            {
                // The label is fetched once per call rather than once per person. The Ohne filter
                // below looks for it in each comment.
                var changeLabel =
                    ResourceManager.GetLabel("Dialog.ImportMergePersonen.GenderChanged");


                var list = new SortableBindingList<PersonReview>();
                foreach (var personReview in iter)
                {
                    #region Filter

                    //Wenn Suchtext da ist...
                    if (!string.IsNullOrEmpty(searchText.Text))
                    {
                        string searchForText = searchText.Text;
                        //...und Vorname nicht beinhaltet  und Nachnahme auch nicht und auch nicht im Kommentar steht, skip
                        if ((personReview.Vorname.IndexOf(searchForText, StringComparison.OrdinalIgnoreCase) == -1) &&
                            (personReview.Nachname.IndexOf(searchForText, StringComparison.OrdinalIgnoreCase) == -1) &&
                            (personReview.Comment.IndexOf(searchForText, StringComparison.OrdinalIgnoreCase) == -1))
                        {
                            continue;
                        }

                    }
                    // The gender filters read the IstMaennlich and IstWeiblich flags. The "Ohne"
                    // filter does not test gender at all: it hides rows whose comment contains the
                    // gender-changed label. Search matches are case-insensitive across first name,
                    // last name and comment.
                    if (!_showMaennlich && personReview.IstMaennlich) continue;
                    if (!_showWeiblich && personReview.IstWeiblich) continue;
                    if (!_showOhne && personReview.Comment.IndexOf(changeLabel, StringComparison.OrdinalIgnoreCase) != -1)
                        continue;

                    #endregion filter 

                    list.Add(personReview);
                }
                return list;

            }
        }


        /// <summary>
        /// This is wired to checkBoxNoFamily. Rebuilding makes SelectedPersons run again with the
        /// new checkbox state, so both the grid and the statistics change.
        /// </summary>
        private void DummyCheckedChangedHandler(object sender, EventArgs e)
        {
            ReinitGrid();
        }

        #endregion

        #region imageFilter

        /// <summary>
        /// All four icon handlers do the same thing: whichever icon is visible toggles the filter
        /// panel and then picks the icon for the new state.
        /// </summary>
        private void iconButtonFilter_Click(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                splitContainer.Panel1Collapsed = !splitContainer.Panel1Collapsed;
                FilterButtonImage();
            }
        }

        private void iconButtonFilterAktiv_Click(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                splitContainer.Panel1Collapsed = !splitContainer.Panel1Collapsed;
                FilterButtonImage();
            }


        }

        private void iconButtonFilterOff_Click(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                splitContainer.Panel1Collapsed = !splitContainer.Panel1Collapsed;
                FilterButtonImage();
            }
        }

        private void iconButtonFilterOffAktiv_Click(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                splitContainer.Panel1Collapsed = !splitContainer.Panel1Collapsed;
                FilterButtonImage();
            }
        }

        /// <summary>
        /// Each gender handler copies the checkbox state into its show flag before rebuilding,
        /// because GetVisiblePersons reads the flags, not the checkboxes.
        /// </summary>
        private void checkBoxW_CheckedChanged(object sender, EventArgs e)
        {
            _showWeiblich = checkBoxW.Checked;
            ReinitGrid();
        }
        private void checkBoxM_CheckedChanged(object sender, EventArgs e)
        {
            _showMaennlich = checkBoxM.Checked;
            ReinitGrid();
        }

        private void checkBoxOut_CheckedChanged(object sender, EventArgs e)
        {
            _showOhne = checkBoxOut.Checked;
            ReinitGrid();
        }

        private void iconButtonClearSearch_Click(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                // Setting a different text raises TextChanged, which hides this button and
                // rebuilds the grid. If the box is already empty, no event follows.
                searchText.Text = "";
            }
        }

        private void searchText_TextChanged(object sender, EventArgs e)
        {
            using (LOG.GetTracer())
            {
                var hasSearchText = !string.IsNullOrEmpty(searchText.Text);
                // The clear button is visible only while there is search text.
                Visibility.Vote("Person.MergeButton", iconButtonClearSearch, hasSearchText);
                ReinitGrid();
            }
        }

        private void FilterButtonImage()
        {
            using (LOG.GetTracer())
            {
                // The filter counts as active when any gender box is unchecked. The search text is
                // not considered. The four icons share one spot, and exactly one of them is made
                // visible, chosen by panel state and filter state.
                var hasFilter = !checkBoxM.Checked || !checkBoxW.Checked || !checkBoxOut.Checked;
                // When the panel is collapsed, the icon comes from the statistics group. When it
                // is expanded, it comes from the filter group, so the visible icon always sits in
                // a visible panel.
                if (splitContainer.Panel1Collapsed)
                {
                    Visibility.Vote("Person.MergeButton", iconButtonFilterOffAktiv, false);
                    Visibility.Vote("Person.MergeButton", iconButtonFilterOff, false);
                    if (hasFilter)
                    {
                        Visibility.Vote("Person.MergeButton", iconButtonFilterAktiv, true);
                        Visibility.Vote("Person.MergeButton", iconButtonFilter, false);
                    }
                    else
                    {
                        Visibility.Vote("Person.MergeButton", iconButtonFilter, true);
                        Visibility.Vote("Person.MergeButton", iconButtonFilterAktiv, false);
                    }
                }
                else
                {
                    Visibility.Vote("Person.MergeButton", iconButtonFilterAktiv, false);
                    Visibility.Vote("Person.MergeButton", iconButtonFilter, false);
                   
                    if (hasFilter)
                    {
                        Visibility.Vote("Person.MergeButton", iconButtonFilterOffAktiv, true);
                        Visibility.Vote("Person.MergeButton", iconButtonFilterOff, false);
                    }
                    else
                    {
                        Visibility.Vote("Person.MergeButton", iconButtonFilterOff, true);
                        Visibility.Vote("Person.MergeButton", iconButtonFilterOffAktiv, false);
                    }
                }

            }
        }

        #endregion
        #region public

        /// <summary>
        /// In simulation mode the method only reports that help is available. Otherwise it opens
        /// the online help topic, and in both cases it returns true.
        /// </summary>
        public override bool RequestHelp(bool simulation)
        {
            if (!simulation)
            {
                DialogBase.ShowOnlineHelp("PersonImportVorschau");
            }

            return true;
        }

        #endregion

        #region static

        /// <summary>
        /// This is the public entry point. Any result other than OK is returned as it is, without
        /// importing. On OK the import runs, and Abort is returned if it throws.
        /// </summary>
        public static DialogResult ReviewImportedPersons(List<PersonReview> lst, IPersonService service,
            IPersonCommand personCommand, DatabaseImportReport importReport = null)
        {
            using (LOG.GetTracer())
            {
                // The dialog is only built through this method, because the constructor is
                // private. InfoPanelPopup hosts it, and its result decides whether the import
                // runs.
                var popup = new DlgReviewImportedPersons(lst, service);
                InfoPanelPopup imp = new InfoPanelPopup(popup,
                    "iPersonMerge",
                    "iImportInfo",
                    "Dialog.ImportMergePersonen.Title");
                var result = imp.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // A missing report is created here, so the code below can always write to
                    // importReport.
                    importReport = importReport ?? new DatabaseImportReport();
                    List<IPerson> persons;
                    try
                    {
                        // The progress window is parented to the main dialog, because the review
                        // dialog is already closed at this point.
                        var progress = MessageService.StartProgress(((DallaNorApplication)Application.Instanz).MainDialog);
                        try
                        {
                            progress.Caption = "Prozess.PersonImport.Title";
                            // The 0 to 100 range matches the percent values that the Progress
                            // callback turns into steps.
                            progress.Maximum = 100;
                            progress.Minimum = 0;
                            progress.AutoHide = false;

                            // These three locals are captured by the lambda below and hold the
                            // last shown percent, whether anything was shown yet, and the time
                            // since the last shown update.
                            int previousPercent = 0;
                            bool progressShown = false;
                            Stopwatch progressWatch = Stopwatch.StartNew();

                            // Throttles progress updates: after the first shown update, calls
                            // below 100 percent that arrive within 100 ms of the last shown one
                            // are dropped. PerformStep takes a step, not an absolute value, so the
                            // delta to the last shown percent is passed. With updates at 10, 12
                            // and 30 percent, where 12 comes within 100 ms, the steps are 10 and
                            // then 20. The bar still reaches the reported value.
                            importReport.Progress = (text, percent) =>
                            {
                                // A call at 100 percent is never dropped, so the bar always ends
                                // full. The first call is also always shown, because progressShown
                                // starts false.
                                if (progressShown && percent < 100 && progressWatch.ElapsedMilliseconds < 100)
                                {
                                    return;
                                }
                                progress.PerformStep(text, percent - previousPercent);
                                progressShown = true;
                                progressWatch.Restart();
                                previousPercent = percent;
                            };

                            try
                            {
                                // The import itself gets no progress and reports its progress
                                // only through importReport.Progress. The throttled lambda above
                                // is therefore the only path that updates the bar.
                                persons = DatabasePersonImport.Import(
                                    service,
                                    DialogManagerBase.Instanz.GetService<ILocationService>(),
                                    popup.SelectedPersons,
                                    report: importReport,
                                    useImportedChristening: (conflictPerson, existing, incoming, existingInApplication) =>
                                        DatabaseChristeningConflictDialog.Use(
                                            Form.ActiveForm ?? ((DallaNorApplication)Application.Instanz).MainDialog,
                                            conflictPerson.Name, existing, incoming, existingInApplication));
                            }
                            finally
                            {
                                // The report can outlive this method, because the caller may pass
                                // it in. The callback is detached in a finally block, so later
                                // reports never step a disposed progress object.
                                importReport.Progress = null;
                            }
                        }
                        finally
                        {
                            // Disposing in finally closes the progress window even when the import
                            // throws.
                            if (progress != null) progress.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        // The catch covers starting the progress window and the import itself. The
                        // report is marked aborted, gets an entry holding the exception, and is
                        // shown before Abort is returned.
                        LOG.Error("Fehler waehrend PersonImport.Import (Prozess1-Pfad)", ex);
                        importReport.Aborted = true;
                        importReport.Add("Import.ImportImagesAtOnce.Title", "Proc.ImportImagesAtOnce.Message",
                            Array.Empty<string>(), Array.Empty<string>(), ex);
                        DatabaseImportReportDialog.Show(importReport,
                            ((DallaNorApplication)Application.Instanz).MainDialog);
                        return DialogResult.Abort;
                    }

                    // An import that creates nobody gives an empty list. In that case nothing is
                    // selected, but the report is still shown.
                    var person = persons.Count == 0 ? null : persons[0];
                    // Only the first created person is selected in the service, followed by
                    // SelectFirstPersonInList.
                    if (person != null)
                    {
                        service.OnPersonSelected(person);
                        service.SelectFirstPersonInList();
                    }
                    // The full report text is logged as a warning only when issues were recorded.
                    if (importReport.Issues.Count > 0)
                    {
                        LOG.Warn(importReport.ToText());
                    }

                    // Report-Dialog immer zeigen: pure Importe (auch alles angelegt) sollen dem
                    // Anwender Anzahl + Dauer zum Ausprobieren zurueckmelden
                    DatabaseImportReportDialog.Show(importReport,
                        ((DallaNorApplication)Application.Instanz).MainDialog);
                }
                // On success this is the popup's OK, so callers can tell a confirmed import from a
                // cancelled review.
                return result;
            }
        }


        #endregion
        /// <summary>
        /// This lazily yields entries from _lst, and it is evaluated again on every enumeration.
        /// With "only persons with family data" checked, entries without family data are skipped.
        /// The import uses this same sequence, so the checkbox state at confirmation decides what
        /// gets imported.
        /// </summary>
        public IEnumerable<PersonReview> SelectedPersons
        {
            get
            {
                foreach (var personReview in _lst)
                {
                    // With the box checked, a person without family data is skipped both in the
                    // grid and in the import.
                    if (checkBoxNoFamily.Checked && !personReview.HasFamilyData)
                    {
                        continue;
                    }
                    yield return personReview;
                }
            }
        }

        #region designer

        /// <summary>
        /// The components container owns the binding source. The base call disposes the form and
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the AddRange call fixes the column indexes that InitHelpTexts and
        /// GridFormatter_CheckBoxChanged rely on. The gender checkboxes start checked, which
        /// matches the show flags that Load sets.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(DlgReviewImportedPersons));
            button_OK = new Button();
            checkBoxNoFamily = new CheckBox();
            button_Cancel = new Button();
            nameColumn = new DataGridViewTextBoxColumn();
            selectedColumn = new DataGridViewCheckBoxColumn();
            vornameColumn = new DataGridViewTextBoxColumn();
            nachnameColumn = new DataGridViewTextBoxColumn();
            alterColumn = new DataGridViewTextBoxColumn();
            istMaennlichColumn = new DataGridViewCheckBoxColumn();
            splitContainer = new SplitContainer();
            groupBoxFilter = new GroupBox();
            iconButtonClearSearch = new FramelessImageButton();
            labelSearch = new Label();
            searchText = new TextBox();
            checkBoxM = new CheckBox();
            checkBoxW = new CheckBox();
            checkBoxOut = new CheckBox();
            iconButtonFilterOff = new Button();
            iconButtonFilterOffAktiv = new Button();
            groupBoxStatistics = new GroupBox();
            label_countOut = new Label();
            label_countM = new Label();
            label_countW = new Label();
            label_countSum = new Label();
            labelOut = new Label();
            labelM = new Label();
            labelW = new Label();
            labelSum = new Label();
            iconButtonFilter = new FramelessImageButton();
            iconButtonFilterAktiv = new FramelessImageButton();
            groupBoxPersons = new GroupBox();
            dataGridView = new DataGridView();
            columnVorname = new DataGridViewTextBoxColumn();
            columnNachname = new DataGridViewTextBoxColumn();
            columnMaennlich = new DataGridViewCheckBoxColumn();
            columnComment = new DataGridViewTextBoxColumn();
            sortableBindingSource = new BindingSource(components);
            buttonRefresh = new Button();
            buttonSet = new Button();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            groupBoxFilter.SuspendLayout();
            groupBoxStatistics.SuspendLayout();
            groupBoxPersons.SuspendLayout();
            ((ISupportInitialize)dataGridView).BeginInit();
            ((ISupportInitialize)sortableBindingSource).BeginInit();
            SuspendLayout();

            // button_OK
            button_OK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button_OK.Location = new Point(487, 305);
            button_OK.Name = "button_OK";
            button_OK.Size = new Size(142, 23);
            button_OK.TabIndex = 5;
            button_OK.Text = "OK";
            button_OK.UseVisualStyleBackColor = true;
            button_OK.Click += OK_Click;

            // button_Cancel
            button_Cancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            button_Cancel.Location = new Point(8, 305);
            button_Cancel.Name = "button_Cancel";
            button_Cancel.Size = new Size(97, 23);
            button_Cancel.TabIndex = 6;
            button_Cancel.Text = "Abbrechen";
            button_Cancel.UseVisualStyleBackColor = true;
            button_Cancel.Click += Cancel_Click;

            // nameColumn
            nameColumn.DataPropertyName = "Name";
            nameColumn.HeaderText = "Name";
            nameColumn.Name = "nameColumn";
            nameColumn.ReadOnly = true;

            // selectedColumn
            selectedColumn.DataPropertyName = "Selected";
            selectedColumn.HeaderText = "Selected";
            selectedColumn.Name = "selectedColumn";

            // vornameColumn
            vornameColumn.DataPropertyName = "Vorname";
            vornameColumn.HeaderText = "Vorname";
            vornameColumn.Name = "vornameColumn";
            vornameColumn.ReadOnly = true;

            // nachnameColumn
            nachnameColumn.DataPropertyName = "Nachname";
            nachnameColumn.HeaderText = "Nachname";
            nachnameColumn.Name = "nachnameColumn";
            nachnameColumn.ReadOnly = true;

            // alterColumn
            alterColumn.DataPropertyName = "AlterText";
            alterColumn.HeaderText = "Alter";
            alterColumn.Name = "alterColumn";

            // istMaennlichColumn
            istMaennlichColumn.DataPropertyName = "IstMaennlich";
            istMaennlichColumn.HeaderText = "IstMaennlich";
            istMaennlichColumn.Name = "istMaennlichColumn";

            // splitContainer
            splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            splitContainer.IsSplitterFixed = true;
            splitContainer.Location = new Point(8, 40);
            splitContainer.Name = "splitContainer";
            splitContainer.Orientation = Orientation.Horizontal;
            splitContainer.Panel1.Controls.Add(groupBoxFilter);
            splitContainer.Panel2.Controls.Add(groupBoxStatistics);
            splitContainer.Panel2.Controls.Add(groupBoxPersons);
            splitContainer.Size = new Size(621, 256);
            splitContainer.SplitterDistance = 35;
            splitContainer.TabIndex = 8;

            // groupBoxFilter
            groupBoxFilter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxFilter.Controls.Add(iconButtonClearSearch);
            groupBoxFilter.Controls.Add(labelSearch);
            groupBoxFilter.Controls.Add(searchText);
            groupBoxFilter.Controls.Add(checkBoxM);
            groupBoxFilter.Controls.Add(checkBoxW);
            groupBoxFilter.Controls.Add(checkBoxOut);
            groupBoxFilter.Controls.Add(iconButtonFilterOff);
            groupBoxFilter.Controls.Add(iconButtonFilterOffAktiv);
            groupBoxFilter.Location = new Point(3, 0);
            groupBoxFilter.Name = "groupBoxFilter";
            groupBoxFilter.Size = new Size(615, 32);
            groupBoxFilter.TabIndex = 4;
            groupBoxFilter.TabStop = false;
            groupBoxFilter.Text = "Filter";

            // iconButtonClearSearch
            iconButtonClearSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            iconButtonClearSearch.AutoSize = true;
            iconButtonClearSearch.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            iconButtonClearSearch.FlatAppearance.BorderSize = 0;
            iconButtonClearSearch.FlatStyle = FlatStyle.Flat;
            iconButtonClearSearch.Image = Resources.Delete;
            iconButtonClearSearch.Location = new Point(269, 15);
            iconButtonClearSearch.Name = "iconButtonClearSearch";
            iconButtonClearSearch.Size = new Size(22, 22);
            iconButtonClearSearch.TabIndex = 125;
            iconButtonClearSearch.UseVisualStyleBackColor = true;
            iconButtonClearSearch.Click += iconButtonClearSearch_Click;

            // labelSearch
            labelSearch.AutoSize = true;
            labelSearch.Location = new Point(6, 20);
            labelSearch.Name = "labelSearch";
            labelSearch.Size = new Size(29, 13);
            labelSearch.TabIndex = 121;
            labelSearch.Text = "Suche";

            // searchText
            searchText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            searchText.BorderStyle = BorderStyle.None;
            searchText.Location = new Point(41, 20);
            searchText.Name = "searchText";
            searchText.Size = new Size(222, 13);
            searchText.TabIndex = 120;
            searchText.TextChanged += searchText_TextChanged;

            // checkBoxM
            checkBoxM.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            checkBoxM.AutoSize = true;
            checkBoxM.Checked = true;
            checkBoxM.CheckState = CheckState.Checked;
            checkBoxM.Location = new Point(379, 18);
            checkBoxM.Name = "checkBoxM";
            checkBoxM.RightToLeft = RightToLeft.Yes;
            checkBoxM.Size = new Size(68, 17);
            checkBoxM.TabIndex = 87;
            checkBoxM.Text = "Männlich";
            checkBoxM.UseVisualStyleBackColor = true;
            checkBoxM.CheckedChanged += checkBoxM_CheckedChanged;

            // checkBoxW
            checkBoxW.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            checkBoxW.AutoSize = true;
            checkBoxW.Checked = true;
            checkBoxW.CheckState = CheckState.Checked;
            checkBoxW.Location = new Point(307, 18);
            checkBoxW.Name = "checkBoxW";
            checkBoxW.RightToLeft = RightToLeft.Yes;
            checkBoxW.Size = new Size(64, 17);
            checkBoxW.TabIndex = 88;
            checkBoxW.Text = "Weiblich";
            checkBoxW.UseVisualStyleBackColor = true;
            checkBoxW.CheckedChanged += checkBoxW_CheckedChanged;

            // checkBoxOut
            checkBoxOut.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            checkBoxOut.AutoSize = true;
            checkBoxOut.Checked = true;
            checkBoxOut.CheckState = CheckState.Checked;
            checkBoxOut.Location = new Point(455, 18);
            checkBoxOut.Name = "checkBoxOut";
            checkBoxOut.RightToLeft = RightToLeft.Yes;
            checkBoxOut.Size = new Size(77, 17);
            checkBoxOut.TabIndex = 89;
            checkBoxOut.Text = "Unbekannt";
            checkBoxOut.UseVisualStyleBackColor = true;
            checkBoxOut.CheckedChanged += checkBoxOut_CheckedChanged;

            // iconButtonFilterOff
            iconButtonFilterOff.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            iconButtonFilterOff.AutoSize = true;
            iconButtonFilterOff.FlatAppearance.BorderColor = SystemColors.ControlLight;
            iconButtonFilterOff.FlatAppearance.BorderSize = 0;
            iconButtonFilterOff.FlatStyle = FlatStyle.Flat;
            iconButtonFilterOff.Image = Resources.Filter_16;
            iconButtonFilterOff.Location = new Point(575, 15);
            iconButtonFilterOff.Name = "iconButtonFilterOff";
            iconButtonFilterOff.Size = new Size(22, 22);
            iconButtonFilterOff.TabIndex = 118;
            iconButtonFilterOff.UseVisualStyleBackColor = true;
            iconButtonFilterOff.Click += iconButtonFilterOff_Click;

            // iconButtonFilterOffAktiv
            iconButtonFilterOffAktiv.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            iconButtonFilterOffAktiv.AutoSize = true;
            iconButtonFilterOffAktiv.FlatAppearance.BorderColor = SystemColors.ControlLight;
            iconButtonFilterOffAktiv.FlatAppearance.BorderSize = 0;
            iconButtonFilterOffAktiv.FlatStyle = FlatStyle.Flat;
            iconButtonFilterOffAktiv.Image = Resources.FilterAktiv_16;
            iconButtonFilterOffAktiv.Location = new Point(575, 15);
            iconButtonFilterOffAktiv.Name = "iconButtonFilterOffAktiv";
            iconButtonFilterOffAktiv.Size = new Size(22, 22);
            iconButtonFilterOffAktiv.TabIndex = 119;
            iconButtonFilterOffAktiv.UseVisualStyleBackColor = true;
            iconButtonFilterOffAktiv.Click += iconButtonFilterOffAktiv_Click;

            // groupBoxStatistics
            groupBoxStatistics.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxStatistics.Controls.Add(label_countOut);
            groupBoxStatistics.Controls.Add(label_countM);
            groupBoxStatistics.Controls.Add(label_countW);
            groupBoxStatistics.Controls.Add(label_countSum);
            groupBoxStatistics.Controls.Add(labelOut);
            groupBoxStatistics.Controls.Add(labelM);
            groupBoxStatistics.Controls.Add(labelW);
            groupBoxStatistics.Controls.Add(labelSum);
            groupBoxStatistics.Controls.Add(iconButtonFilter);
            groupBoxStatistics.Controls.Add(iconButtonFilterAktiv);
            groupBoxStatistics.Location = new Point(3, 3);
            groupBoxStatistics.Name = "groupBoxStatistics";
            groupBoxStatistics.Size = new Size(615, 55);
            groupBoxStatistics.TabIndex = 3;
            groupBoxStatistics.TabStop = false;
            groupBoxStatistics.Text = "Statistik";

            // label_countOut
            label_countOut.AutoSize = true;
            label_countOut.Location = new Point(525, 24);
            label_countOut.Name = "label_countOut";
            label_countOut.Size = new Size(13, 13);
            label_countOut.TabIndex = 8;
            label_countOut.Text = "0";

            // label_countM
            label_countM.AutoSize = true;
            label_countM.Location = new Point(434, 24);
            label_countM.Name = "label_countM";
            label_countM.Size = new Size(13, 13);
            label_countM.TabIndex = 7;
            label_countM.Text = "0";

            // label_countW
            label_countW.AutoSize = true;
            label_countW.Location = new Point(354, 24);
            label_countW.Name = "label_countW";
            label_countW.Size = new Size(13, 13);
            label_countW.TabIndex = 6;
            label_countW.Text = "0";

            // label_countSum
            label_countSum.AutoSize = true;
            label_countSum.Location = new Point(100, 24);
            label_countSum.Name = "label_countSum";
            label_countSum.Size = new Size(13, 13);
            label_countSum.TabIndex = 5;
            label_countSum.Text = "0";

            // labelOut
            labelOut.AutoSize = true;
            labelOut.Location = new Point(459, 24);
            labelOut.Name = "labelOut";
            labelOut.Size = new Size(58, 13);
            labelOut.TabIndex = 3;
            labelOut.Text = "Unbekannt";

            // labelM
            labelM.AutoSize = true;
            labelM.Location = new Point(380, 24);
            labelM.Name = "labelM";
            labelM.Size = new Size(49, 13);
            labelM.TabIndex = 2;
            labelM.Text = "Männlich";

            // labelW
            labelW.AutoSize = true;
            labelW.Location = new Point(306, 24);
            labelW.Name = "labelW";
            labelW.Size = new Size(45, 13);
            labelW.TabIndex = 1;
            labelW.Text = "Weiblich";

            // labelSum
            labelSum.AutoSize = true;
            labelSum.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelSum.Location = new Point(6, 24);
            labelSum.Name = "labelSum";
            labelSum.Size = new Size(88, 13);
            labelSum.TabIndex = 0;
            labelSum.Text = "Personen gesamt";

            // iconButtonFilter
            iconButtonFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            iconButtonFilter.AutoSize = true;
            iconButtonFilter.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            iconButtonFilter.FlatAppearance.BorderSize = 0;
            iconButtonFilter.FlatStyle = FlatStyle.Flat;
            iconButtonFilter.Image = Resources.Filter_16;
            iconButtonFilter.Location = new Point(575, 19);
            iconButtonFilter.Name = "iconButtonFilter";
            iconButtonFilter.Size = new Size(22, 22);
            iconButtonFilter.TabIndex = 117;
            iconButtonFilter.UseVisualStyleBackColor = true;
            iconButtonFilter.Click += iconButtonFilter_Click;

            // iconButtonFilterAktiv
            iconButtonFilterAktiv.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            iconButtonFilterAktiv.AutoSize = true;
            iconButtonFilterAktiv.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            iconButtonFilterAktiv.FlatAppearance.BorderSize = 0;
            iconButtonFilterAktiv.FlatStyle = FlatStyle.Flat;
            iconButtonFilterAktiv.Image = Resources.FilterAktiv_16;
            iconButtonFilterAktiv.Location = new Point(575, 19);
            iconButtonFilterAktiv.Name = "iconButtonFilterAktiv";
            iconButtonFilterAktiv.Size = new Size(22, 22);
            iconButtonFilterAktiv.TabIndex = 118;
            iconButtonFilterAktiv.UseVisualStyleBackColor = true;
            iconButtonFilterAktiv.Click += iconButtonFilterAktiv_Click;

            // groupBoxPersons
            groupBoxPersons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            groupBoxPersons.Controls.Add(dataGridView);
            groupBoxPersons.Location = new Point(3, 64);
            groupBoxPersons.Name = "groupBoxPersons";
            groupBoxPersons.Size = new Size(615, 150);
            groupBoxPersons.TabIndex = 2;
            groupBoxPersons.TabStop = false;
            groupBoxPersons.Text = "Personen";

            // dataGridView
            dataGridView.AllowUserToAddRows = false;
            dataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dataGridView.AutoGenerateColumns = false;
            dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView.Columns.AddRange(new DataGridViewColumn[] { columnVorname, columnNachname, columnMaennlich, columnComment });
            dataGridView.DataSource = sortableBindingSource;
            dataGridView.Location = new Point(9, 19);
            dataGridView.Name = "dataGridView";
            dataGridView.Size = new Size(600, 125);
            dataGridView.TabIndex = 1;

            // columnVorname
            columnVorname.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            columnVorname.DataPropertyName = "Vorname";
            columnVorname.HeaderText = "Vorname";
            columnVorname.Name = "columnVorname";
            columnVorname.ReadOnly = true;
            columnVorname.Width = 74;

            // columnNachname
            columnNachname.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            columnNachname.DataPropertyName = "Nachname";
            columnNachname.HeaderText = "Nachname";
            columnNachname.Name = "columnNachname";
            columnNachname.ReadOnly = true;
            columnNachname.Width = 84;

            // columnMaennlich
            columnMaennlich.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            columnMaennlich.DataPropertyName = "IstMaennlich";
            columnMaennlich.HeaderText = "Männlich";
            columnMaennlich.Name = "columnMaennlich";
            columnMaennlich.SortMode = DataGridViewColumnSortMode.Automatic;
            columnMaennlich.Width = 83;

            // columnComment
            columnComment.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            columnComment.DataPropertyName = "Comment";
            columnComment.HeaderText = "Kommentar";
            columnComment.Name = "Comment";

            // sortableBindingSource
            sortableBindingSource.DataSource = typeof(PersonReview);

            // buttonRefresh
            buttonRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonRefresh.Location = new Point(339, 305);
            buttonRefresh.Name = "buttonRefresh";
            buttonRefresh.Size = new Size(142, 23);
            buttonRefresh.TabIndex = 118;
            buttonRefresh.Text = "Löschen";
            buttonRefresh.UseVisualStyleBackColor = true;
            buttonRefresh.Click += toolStripButtonDelete_Click;

            // buttonSet
            buttonSet.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonSet.Location = new Point(191, 305);
            buttonSet.Name = "buttonSet";
            buttonSet.Size = new Size(142, 23);
            buttonSet.TabIndex = 119;
            buttonSet.Text = "Übernehmen";
            buttonSet.UseVisualStyleBackColor = true;
            buttonSet.Click += toolStripButtonRefresh_Click;

            // checkBoxNoFamily
            checkBoxNoFamily.AutoSize = true;
            checkBoxNoFamily.Location = new Point(11, 12);
            checkBoxNoFamily.Name = "checkBoxNoFamily";
            checkBoxNoFamily.TabIndex = 0;
            checkBoxNoFamily.Text = "Nur Personen mit Familiendaten";
            checkBoxNoFamily.UseVisualStyleBackColor = true;
            checkBoxNoFamily.CheckedChanged += DummyCheckedChangedHandler;

            // DlgReviewImportedPersons
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(641, 340);
            Controls.Add(checkBoxNoFamily);
            Controls.Add(buttonSet);
            Controls.Add(buttonRefresh);
            Controls.Add(splitContainer);
            Controls.Add(button_Cancel);
            Controls.Add(button_OK);
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DlgReviewImportedPersons";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Personen-Import";
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            splitContainer.ResumeLayout(false);
            groupBoxFilter.ResumeLayout(false);
            groupBoxFilter.PerformLayout();
            groupBoxStatistics.ResumeLayout(false);
            groupBoxStatistics.PerformLayout();
            groupBoxPersons.ResumeLayout(false);
            ((ISupportInitialize)dataGridView).EndInit();
            ((ISupportInitialize)sortableBindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
