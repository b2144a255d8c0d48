/*
 * Lets the user pick stored locations for a person's addresses (several) or for one event (one),
 * and optionally add a typed or map-link address as a new location. The constructor fills the grid
 * from the location service, with the initially linked locations first and checked. Each check
 * lives on an AddressReview in _selectedLocationReviews, and the text filter rebuilds the grid
 * from that list. The address fields and the clipboard search feed _editedLocation. IsChanged
 * combines manual edits with changes to the checked set and enables OK through ControlState votes.
 * On OK, SaveManualLocationInfo registers any manual location and fills the list behind
 * LocationIds; callers must build the dialog with a factory and then call ShowModal.
 */
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common.logging;
using System.Collections.Generic;
using System;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.grid;

using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.common.serializing;
using com.mivenia.family.Properties;

using System.Threading.Tasks;

namespace com.mivenia.family.dialog.anwendungsdialog.person.addresses
{
    /// <summary>
    /// Dialog for picking stored locations for a person's addresses (multi-select) or for one event
    /// (single select). A hand-entered or map-link address can be added as a new location. After
    /// OK, LocationIds holds the result.
    /// </summary>
    public class DlgSelectLocations : SimpleDialog
    {
        #region log
        /// <summary>
        /// Every method wraps its body in a tracer from this shared static logger.
        /// </summary>
        private readonly static ILog _log = LogManager.GetLogger(typeof(DlgSelectLocations));
        #endregion
        #region service

        /// <summary>
        /// Used to read all stored locations, to resolve ids, to geocode map links and to register
        /// a new manual location.
        /// </summary>
        private readonly ILocationService _locationService;
        #endregion
        #region member
        /// <summary>
        /// Ids linked when the dialog opens. They pre-check grid rows and are the baseline for
        /// HasCheckedItemsChanged.
        /// </summary>
        private readonly IList<Guid> _initialLocationIds;
        /// <summary>
        /// Snapshot of the five address fields under the keys "Street", "Hnr", "Postcode",
        /// "Locality" and "Country". SaveLocationInfo fills it in Load, and RestoreLocationInfo
        /// writes it back.
        /// </summary>
        private readonly IDictionary<string, string> _initialValues = new Dictionary<string, string>();
        /// <summary>
        /// The result behind LocationIds. Only SaveManualLocationInfo fills it, so it stays empty
        /// after Cancel.
        /// </summary>
        private readonly List<Guid> _selectedLocationIds = new List<Guid>();
        /// <summary>
        /// All reviews in grid order, unaffected by the filter. The filtered grid lists hold these
        /// same objects, so a check set in any view is seen here.
        /// </summary>
        private readonly List<AddressReview> _selectedLocationReviews = new List<AddressReview>();
        /// <summary>
        /// False until the end of Load; it gates change detection and the single-select clearing.
        /// </summary>
        private bool _isIntialized;
        /// <summary>
        /// Map-search result merged with the chosen geocoded data. Any non-null value counts as a
        /// manual change and becomes the location registered on OK; text edits and
        /// RestoreLocationInfo reset it to null.
        /// </summary>
        private Location _editedLocation;
        /// <summary>
        /// Shows name, state and coordinate of the map result; the constructor places it in the
        /// address group.
        /// </summary>
        private readonly Label _pixLabelInfo = new Label();
        /// <summary>
        /// Created in code, not in InitializeComponent; the constructor positions it and wires its
        /// click.
        /// </summary>
        private readonly Button _btnSearch = new Button();
        /// <summary>
        /// Popup that wraps this dialog. ShowModal shows it instead of the form, so a factory must
        /// set it first.
        /// </summary>
        private InfoPanelPopup _infoPanel;
        /// <summary>
        /// True for the event case, where at most one location may end up selected.
        /// </summary>
        private bool _singleSelect;
        #endregion

        #region controls
        private IContainer components;
        private DataGridView _dgvResult;
        private Button _btnCancel;
        private Button _btnOk;
        /// <summary>
        /// Initial grid data source from the designer; the constructor replaces it with the review
        /// list.
        /// </summary>
        private BindingSource _bindingSourceReviews;
        private MiveniaErrorProvider _errorProvider;
        /// <summary>
        /// Assigned to the base dialog's BindingSource in InitializeComponent, with _errorProvider
        /// for error display.
        /// </summary>
        private MiveniaBindingSource _bindingSource;
        private Label _labelCount;
        private Label _label2;
        private Button _btnSelectAll;
        private Button _btnSelectNone;
        private GroupBox grpSearcheLocation;
        private GroupBox _grpLocations;
        private TextBox _txtCity;
        private TextBox _txtHnr;
        private TextBox _txtCountry;
        private Label _lblCountry;
        private Label _lblStreetHnr;
        private TextBox _txtStreet;
        private Label _lblPostcode;
        private TextBox _txtPostcode;
        private LinkLabel _linkAdvancedSearch;
        private SplitContainer _splitSearchAndMap;
        /// <summary>
        /// Bound to AddressReview.Selected; as column 0 it is the cell that ToggleCheckCell,
        /// OnCheckedChanged and the select methods read and write.
        /// </summary>
        private DataGridViewCheckBoxColumn _colSelected;
        private DataGridViewTextBoxColumn CustomName;
        private DataGridViewTextBoxColumn _colStreetHnr;
        private DataGridViewTextBoxColumn _colPostCode;
        private DataGridViewTextBoxColumn _colCity;
        private DataGridViewTextBoxColumn _colState;
        private DataGridViewTextBoxColumn _colCountry;
        private SplitContainer _splitSearchAndResult;
        private GroupBox _grpFilter;
        private TextBox _txtSearch;
        private FramelessImageButton _btnFilterOff;
        private FramelessImageButton _btnFilterOn;
        private FramelessImageButton _btnFilterDelete;
        #endregion

        #region ctor

        /// <summary>
        /// Sort methods are registered once per list type, so every instance of this dialog shares
        /// them.
        /// </summary>
        static DlgSelectLocations()
        {
            using (LogManager.GetTracer(_log))
            {
                // Sort methods are keyed by property name, so each string must match the
                // DataPropertyName of a grid column and a property of AddressReview.
                GridFormatter.RegisterSortMethod(typeof(SortableBindingList<AddressReview>), "StreetHnr", GridFormatter.CustomSortMethod.SortStrings);
                GridFormatter.RegisterSortMethod(typeof(SortableBindingList<AddressReview>), "PostCode", GridFormatter.CustomSortMethod.SortStrings);
                GridFormatter.RegisterSortMethod(typeof(SortableBindingList<AddressReview>), "City", GridFormatter.CustomSortMethod.SortStrings);
                GridFormatter.RegisterSortMethod(typeof(SortableBindingList<AddressReview>), "State", GridFormatter.CustomSortMethod.SortStrings);
                GridFormatter.RegisterSortMethod(typeof(SortableBindingList<AddressReview>), "Country", GridFormatter.CustomSortMethod.SortStrings);
            }
        }

        /// <summary>
        /// Private so that dialogs are only built through ForAdresses or ForEvent, which also set
        /// Envelope and SingleSelect.
        /// </summary>
        private DlgSelectLocations(ILocationService locationService, IEnumerable<Guid> initialLocationIds)
        {
            // The initial ids are copied into a list once, so HasCheckedItemsChanged always
            // compares against the state at opening.
            _initialLocationIds = initialLocationIds.ToList();

            // Must be set before CreateSelectedLocationReviews below, which queries the service.
            _locationService = locationService;

            using (LogManager.GetTracer(_log))
            {
                // Creates the designer controls that the following size and placement steps
                // change.
                InitializeComponent();

                // The designer layout is enlarged by 58 pixels to make room for the search button
                // and the info label placed below the address fields.
                grpSearcheLocation.Height += 58;
                _splitSearchAndMap.SplitterDistance += 58;
                _btnSearch.Text = "Suchen";
                // X 158 lines the button up with the left edge of the street, postcode and country
                // fields; y 82 puts it below the country field at y 62.
                _btnSearch.SetBounds(158, 82, 220, 26);
                _btnSearch.Click += new EventHandler(_btnSearch_Click);
                // Y 111 is the button's top 82 plus its height 26 plus a 3-pixel gap.
                _pixLabelInfo.SetBounds(158, 111, 490, 22);
                _pixLabelInfo.AutoEllipsis = true;
                _pixLabelInfo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                grpSearcheLocation.Controls.Add(_btnSearch);
                grpSearcheLocation.Controls.Add(_pixLabelInfo);
                // Load finishes setup that needs SingleSelect, which the factories set only after
                // this constructor returns.
                Load += new EventHandler(DlgSelectLocations_Load);


                // Applied before the data source is set, so the style is in place when the rows
                // are created.
                GridFormatter.ApplyDefaultGridStyle(_dgvResult, false);

                // The grid is filled here, before Load. This also fills _selectedLocationReviews,
                // the full list that the text filter later draws from.
                _dgvResult.DataSource = CreateSelectedLocationReviews(_initialLocationIds);
                _dgvResult.CellClick += new DataGridViewCellEventHandler(_dgvResult_CellClick);
            }
        }
        #endregion

        #region factory
        /// <summary>
        /// Multi-select variant: every location referenced by the person's addresses starts
        /// checked.
        /// </summary>
        public static DlgSelectLocations ForAdresses(ILocationService locationService, IPerson person)
        {
            using (LogManager.GetTracer(_log))
            {
                // Distinct keeps a location used by several addresses from appearing as several
                // initial ids, which would skew the add/remove comparison.
                DlgSelectLocations _this = new DlgSelectLocations(locationService, person.AddressLocations.Select(al => al.LocationId).Distinct());
                // The title message is formatted with the person's name.
                _this.Envelope = new InfoPanelPopup(_this, DialogBase.ResourceManager.GetMessage("dlgSelectLocations.Title.Person", person.Name), DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Description.Person"), false);
                _this.SingleSelect = false;
                
                return _this;
            }
        }

        /// <summary>
        /// Single-select variant: only the event's location starts checked.
        /// </summary>
        public static DlgSelectLocations ForEvent(ILocationService locationService, IPersonEvent pEvent)
        {
            using (LogManager.GetTracer(_log))
            {
                DlgSelectLocations _this = new DlgSelectLocations(locationService, new[] { pEvent.LocationId });
                _this.Envelope = new InfoPanelPopup(_this, DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Label2"), DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Description2"), false);
                _this.SingleSelect = true;
                
                return _this;
            }
        }
        #endregion

        #region prop
        /// <summary>
        /// Set once by a factory and read by ShowModal.
        /// </summary>
        InfoPanelPopup Envelope
        {
            get { return _infoPanel; }
            set { _infoPanel = value; }
        }

        /// <summary>
        /// Read from Load onward to hide the multi-select controls and to limit the selection to
        /// one location.
        /// </summary>
        bool SingleSelect
        {
            get { return _singleSelect; }
            set { _singleSelect = value; }
        }

        /// <summary>
        /// Exposes the live result list: empty until OK, then any registered manual location
        /// followed by the checked grid ids.
        /// </summary>
        public IEnumerable<Guid> LocationIds
        {
            get { return _selectedLocationIds; }
        }

        #endregion

        #region implementation
        /// <summary>
        /// Returns true only when the popup closes with OK, which happens after _btn_Click has
        /// filled LocationIds.
        /// </summary>
        public bool ShowModal()
        {
            using (LogManager.GetTracer(_log))
            {
                return Envelope.ShowDialog() == DialogResult.OK;
            }
        }

        /// <summary>
        /// Treats the clipboard text as a map link, geocodes it and lets the user pick one result
        /// to fill the address fields. The handler is async void, so every failure, including the
        /// empty-result exception, must be caught here and shown in a message box.
        /// </summary>
        private async void _btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                _btnSearch.Enabled = false;
                _btnOk.Enabled = false;
                UseWaitCursor = true;

                // The clipboard is read here on the UI thread, because the Windows Forms clipboard
                // requires an STA thread and cannot be used inside Task.Run.
                string text = System.Windows.Forms.Clipboard.ContainsText()
                    ? System.Windows.Forms.Clipboard.GetText()
                    : String.Empty;

                // URL parsing and geocoding run off the UI thread. The buttons are disabled
                // meanwhile, so no second search or OK can start during the lookup.
                var locationData = await Task.Run(() =>
                {
                    // Parses the copied link into a Location that may carry a center coordinate.
                    Location address = GoogleMapsClipboard.GetLocationFromUrl(text);

                    GeoCoordinate retrieved = address.CenterCoordinate;

                    // If the link carries a coordinate, locations are looked up for that
                    // coordinate. Otherwise the parsed address is geocoded.
                    IList<Location> result = retrieved != null
                        ? _locationService.GetLocationsForGeoCoordinate(address.CenterCoordinate)
                        : _locationService.GetGeoCoordinatesForLocation(address);

                    // An empty result aborts with an exception. The catch block then shows its
                    // message text in a message box.
                    if (result.Count == 0) { throw new InvalidOperationException(DialogBase.ResourceManager.GetMessage("dlgSelectLocations.exception.InvalidUrl")); }

                    return new {Source = address, Results = result};
                });

                // A null return means the user picked nothing, and the text fields are left
                // unchanged.
                Location selectedLocation = DlgSelectLocation.SelectLocation(locationData.Results, true);

                if (selectedLocation != null)
                {
                    // Each assignment raises TextChanged, whose handler sets _editedLocation to
                    // null and empties the info label. That is why both are set only after all
                    // five fields have been written.
                    _txtStreet.Text = LocationHelper.StreetHnr(selectedLocation);
                    // The house number field is cleared because StreetHnr already fills the street
                    // field with street and number together.
                    _txtHnr.Clear();
                    _txtPostcode.Text = LocationHelper.PostalCode(selectedLocation);
                    _txtCity.Text = LocationHelper.Locality(selectedLocation);
                    _txtCountry.Text = LocationHelper.Country(selectedLocation);
                    //Also wichtig: Geocoding-Ergebnis zur Location dazu mergen
                    _editedLocation = locationData.Source;
                    // The precise coordinate from the link is saved before the merge and added
                    // back afterwards, so it survives CopyGeocoded.
                    GeoCoordinate previesCoord = _editedLocation.PreciseCoordinate;
                    _editedLocation.CopyGeocoded(selectedLocation);
                    if (previesCoord != null)
                        _editedLocation.AddPreciseCoordinate(previesCoord);

                    // The state is taken from the chosen result's first administrative zone.
                    _editedLocation.State = LocationHelper.AdminZone1(selectedLocation);

                    // In single select mode a map address replaces any grid choice, so only one
                    // location can end up selected.
                    if (SingleSelect) { ClearSelectionInGrid(); }

                    // Only non-empty parts are joined by single spaces. For example, name "Home",
                    // state "Bayern" and coordinate 48.1/11.5 give "Home Bayern 48.1/11.5".
                    _pixLabelInfo.Text = String.Join(" ",
                            new[]
                            {
                                _editedLocation.CustomName,
                                LocationHelper.AdminZone1(selectedLocation),
                                _editedLocation.CenterCoordinate == null ? null : $"{_editedLocation.CenterCoordinate.LatitudeAsString}/{_editedLocation.CenterCoordinate.LongitudeAsString}"
                            }.Where((value) => !String.IsNullOrEmpty(value)));
                }
            }
            catch (Exception ex)
            {
                // Shown with an Information icon. The dialog stays open and the fields keep their
                // previous values.
                MessageBox.Show(this, ex.Message, "Fehler bei der Adress-Bestimmung", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // Runs after success, cancel and exceptions alike, so the search button always
                // becomes usable again.
                UseWaitCursor = false;
                _btnSearch.Enabled = true;
                // OK is re-evaluated here rather than simply re-enabled, because the result
                // depends on the current manual and grid state.
                ControlState.Enablement.Vote("IsChanged", _btnOk, IsChanged());
            }
        }

        /// <summary>
        /// Runs once the dialog is shown. It sets the control votes and labels, then snapshots the
        /// address fields and turns on change tracking.
        /// </summary>
        private void DlgSelectLocations_Load(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                // OK starts disabled and is only enabled by a later vote once IsChanged reports a
                // change.
                ControlState.Enablement.Vote("IsChanged", _btnOk, false);

                // In single select mode, the select-all and select-none buttons and the count
                // display are hidden, since only one check is allowed.
                ControlState.Visibility.Vote("HasMultipleSelections", _btnSelectAll, !SingleSelect);
                ControlState.Visibility.Vote("HasMultipleSelections", _btnSelectNone, !SingleSelect);
                ControlState.Visibility.Vote("HasMultipleSelections", _label2, !SingleSelect);
                ControlState.Visibility.Vote("HasMultipleSelections", _labelCount, !SingleSelect);

                // Starting state with no search text: only the filter-on button is visible.
                ControlState.Visibility.Vote("hasSearchText", _btnFilterOff, false);
                ControlState.Visibility.Vote("hasSearchText", _btnFilterOn, true);
                ControlState.Visibility.Vote("hasSearchText", _btnFilterDelete, false);

                // The filter panel starts hidden; ToggleFilter opens it.
                _splitSearchAndResult.Panel1Collapsed = true;

                _label2.Text = DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Label5");
                DataGridViewColumnHelper.HelpText(_colSelected, DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Label5.Description"));
                _btnSelectAll.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Button2.Description"));
                _btnSelectNone.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Button3.Description"));
                _btnCancel.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Button1.Description"));
                _btnOk.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.OK.Description"));
                _btnSearch.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Search.Description"));

                _txtHnr.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.hnr"));
                _txtStreet.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Street"));
                _txtPostcode.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Postcode"));
                _txtCity.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Locality"));
                _txtCountry.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Country"));
                _linkAdvancedSearch.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.AdvancedSearch.HelpText"));

                _lblStreetHnr.Text = DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Label.StrasseHnr");
                _lblPostcode.Text = DialogBase.ResourceManager.GetLabel("Search.PLZ");
                _lblCountry.Text = DialogBase.ResourceManager.GetLabel("common.Country");
                _btnCancel.Text = DialogBase.ResourceManager.GetLabel("common.Edit");
                _btnOk.Text = DialogBase.ResourceManager.GetLabel("common.OK");
                _linkAdvancedSearch.Text = DialogBase.ResourceManager.GetLabel("dlgSelectLocations.AdvancedSearch");

                _btnFilterDelete.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Filter.Delete"));
                _btnFilterOff.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Filter.Off"));
                _btnFilterOn.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Filter.On"));
                _txtSearch.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Filter.Description"));

                // Indexes 0 to 6 follow the column order given to Columns.AddRange in
                // InitializeComponent.
                DataGridViewColumnHelper.HelpText(_dgvResult.Columns[0], DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Column.Selected"));
                DataGridViewColumnHelper.HelpText(_dgvResult.Columns[1], DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Column.CustomName"));
                DataGridViewColumnHelper.HelpText(_dgvResult.Columns[2], DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Column.StreetHnr"));
                DataGridViewColumnHelper.HelpText(_dgvResult.Columns[3], DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Column.PostCode"));
                DataGridViewColumnHelper.HelpText(_dgvResult.Columns[4], DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Column.City"));
                DataGridViewColumnHelper.HelpText(_dgvResult.Columns[5], DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Column.State"));
                DataGridViewColumnHelper.HelpText(_dgvResult.Columns[6], DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Column.Country"));

                // The text-field snapshot is taken before _isIntialized is set. Until then
                // HasManualChanges and HasCheckedItemsChanged report false, and text changes do
                // not clear the grid.
                OnCheckedChanged();
                SaveLocationInfo();

                // From here on, text edits and grid clicks count as changes and can enable OK.
                _isIntialized = true;
            }
        }

        /// <summary>
        /// Toggles the clicked row's check through column 0 and updates the count and the OK state.
        /// </summary>
        private void _dgvResult_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                // The sender is cast rather than using _dgvResult, and the null check below guards
                // the toggle as well as the assertion.
                DataGridView data = sender as DataGridView;

                Assert.AssertNotNull(data, "sender");

                // In single select mode a grid click first clears all checks and restores the
                // address fields. The toggle that follows then leaves at most the clicked row
                // checked.
                if (_isIntialized && SingleSelect)
                {
                    ClearSelectionInGrid();
                    RestoreLocationInfo();
                }

                if (data != null && data.ToggleCheckCell(e, 0))
                {
                    // EndEdit commits the toggled check box so OnCheckedChanged and IsChanged read
                    // the new value.
                    data.EndEdit();
                    OnCheckedChanged();
                }

                // The vote runs after every click, even one that toggled nothing, so OK always
                // matches the current state.
                ControlState.Enablement.Vote("IsChanged", _btnOk, IsChanged());
            }
        }

        /// <summary>
        /// OK handler. The button also has DialogResult set to OK in InitializeComponent.
        /// </summary>
        private void _btn_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                // A manual or map address is registered before closing. Its id comes first in
                // LocationIds, followed by the checked grid rows.
                SaveManualLocationInfo();

                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Closing with Cancel leaves _selectedLocationIds empty, so LocationIds returns nothing.
        /// </summary>
        private void _buttonCancel_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        /// <summary>
        /// Only rows now in the grid are set, so while a filter is active the hidden reviews keep
        /// their previous check state.
        /// </summary>
        private void _btnSelectAll_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                SelectAllInGrid();
                ControlState.Enablement.Vote("IsChanged", _btnOk, IsChanged());
            }
        }

        /// <summary>
        /// Unlike select all, this clears every review, including rows hidden by the filter.
        /// </summary>
        private void _selectnothing_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                ClearSelectionInGrid();
                ControlState.Enablement.Vote("IsChanged", _btnOk, IsChanged());
            }
        }

        /// <summary>
        /// Wired to all five address fields. It also fires when the search fills the fields and
        /// when RestoreLocationInfo writes them back.
        /// </summary>
        private void _txtManualLocation_TextChanged(object sender, EventArgs eventArgs)
        {
            // Any typing in an address field discards the map result, so a later save uses only
            // the typed text.
            _editedLocation = null;
            _pixLabelInfo.Text = string.Empty;

            using (LogManager.GetTracer(_log))
            {
                // In single select mode, typing an address removes any grid check, so the typed
                // address becomes the only choice.
                if (_isIntialized && SingleSelect) { ClearSelectionInGrid(); }

                ControlState.Enablement.Vote("IsChanged", _btnOk, IsChanged());
            }
        }

        /// <summary>
        /// Builds the result on OK: at most one registered manual location, then every checked grid
        /// id.
        /// </summary>
        private void SaveManualLocationInfo()
        {
            using (LogManager.GetTracer(_log))
            {
                // True when a map result exists or any field differs from the snapshot taken in
                // Load.
                if (HasManualChanges())
                {
                    // Without a map result, a new location is created from the user input.
                    Location locNew = _editedLocation ?? businessobjects.location.Location.FromUser(string.Empty);
                    // Street and number are stored as one field. For example, "Main St" and ""
                    // give "Main St", with no trailing space.
                    locNew.StreetHnr = (_txtStreet.Text + " " + _txtHnr.Text).Trim();
                    locNew.PostCode = _txtPostcode.Text;
                    locNew.City = _txtCity.Text;
                    locNew.Country = _txtCountry.Text;
                    // If registering yields null, only the checked grid locations are returned.
                    locNew = _locationService.Register(locNew);
                    // The id of the registered location, not the one built here, goes into the
                    // result.
                    if (locNew != null) { _selectedLocationIds.Add(locNew.Id); }
                }

                // Appended after the manual id, keeping the manual location first in LocationIds.
                _selectedLocationIds.AddRange(GetSelectedLocationIds());
            }
        }

        /// <summary>
        /// Lazy iterator over all reviews, including filtered-out rows. Each enumeration reads the
        /// current checks, and HasCheckedItemsChanged and CountNewLocation each enumerate it again.
        /// </summary>
        private IEnumerable<Guid> GetSelectedLocationIds()
        {
            using (LogManager.GetTracer(_log))
            {
                foreach (AddressReview review in _selectedLocationReviews)
                {
                    if (review != null && review.Selected)
                    {
                        yield return review.Location.Id;
                    }
                }
            }
        }

        /// <summary>
        /// Decides whether OK is enabled. For example, in multi-select a typed street gives true.
        /// In single select with no typing and one newly checked row, the count is 0 + 1 = 1, so it
        /// is true as well.
        /// </summary>
        private bool IsChanged()
        {
            using (LogManager.GetTracer(_log))
            {
                bool b = HasManualChanges();
                if (!b && !HasCheckedItemsChanged()) { return false; }

                // In single select mode OK is allowed only when the manual entry plus checked rows
                // total at most one. For example, a typed address and one checked row give 2,
                // which disables OK.
                return !SingleSelect || (CountNewLocation(b ? 1 : 0) <= 1);
            }
        }
        /// <summary>
        /// Adds the checked row count to n; for example, n = 1 with no checked rows gives 1.
        /// </summary>
        private int CountNewLocation(int n)
        {
            return n + GetSelectedLocationIds().Count();
        }

        /// <summary>
        /// Example: initial {A} and checked {A, B} give added = {B} and return true; checked {A}
        /// gives two empty sets and returns false.
        /// </summary>
        private bool HasCheckedItemsChanged()
        {
            using (LogManager.GetTracer(_log))
            {
                if (!_isIntialized) { return false; }

                // The comparison is set-based in both directions, so the order of checks does not
                // matter, only which ids are included.
                IEnumerable<Guid> removed = _initialLocationIds.Except(GetSelectedLocationIds());
                IEnumerable<Guid> added = GetSelectedLocationIds().Except(_initialLocationIds);

                return removed.Any() || added.Any();
            }
        }

        /// <summary>
        /// Compares the fields with the Load snapshot. Typing "Main" into an empty street gives
        /// true, and deleting it again gives false unless a map result is held.
        /// </summary>
        private bool HasManualChanges()
        {
            using (LogManager.GetTracer(_log))
            {
                // _isIntialized is tested first so the dictionary is never read before
                // SaveLocationInfo has filled its keys.
                return _isIntialized
                    && (_editedLocation != null
                        || _initialValues["Street"] != _txtStreet.Text
                        || _initialValues["Hnr"] != _txtHnr.Text
                        || _initialValues["Postcode"] != _txtPostcode.Text
                        || _initialValues["Locality"] != _txtCity.Text
                        || _initialValues["Country"] != _txtCountry.Text);
            }
        }

        /// <summary>
        /// Called once in Load, before _isIntialized is set; the result is the baseline for
        /// HasManualChanges and RestoreLocationInfo.
        /// </summary>
        private void SaveLocationInfo()
        {
            using (LogManager.GetTracer(_log))
            {
                _initialValues["Street"] = _txtStreet.Text;
                _initialValues["Hnr"] = _txtHnr.Text;
                _initialValues["Postcode"] = _txtPostcode.Text;
                _initialValues["Locality"] = _txtCity.Text;
                _initialValues["Country"] = _txtCountry.Text;
            }
        }

        /// <summary>
        /// Undoes manual input. Each field write raises TextChanged, which votes on OK again.
        /// </summary>
        private void RestoreLocationInfo()
        {
            using (LogManager.GetTracer(_log))
            {
                _editedLocation = null;
                _pixLabelInfo.Text = string.Empty;

                _txtStreet.Text = _initialValues["Street"];
                _txtHnr.Text = _initialValues["Hnr"];
                _txtPostcode.Text = _initialValues["Postcode"];
                _txtCity.Text = _initialValues["Locality"];
                _txtCountry.Text = _initialValues["Country"];
            }
        }

        /// <summary>
        /// Builds the grid rows. The initial locations come first and are checked; the rest follow
        /// unchecked, sorted by how complete their address is. The same review objects also fill
        /// _selectedLocationReviews.
        /// </summary>
        private SortableBindingList<AddressReview> CreateSelectedLocationReviews(
            ICollection<Guid> selectedLocationIds)
        {
            using (LogManager.GetTracer(_log))
            {
                // select location info containers for mapped locations
                List<Location> selected = selectedLocationIds.Select(id => _locationService.GetLocation(id)).OfType<Location>().ToList();

                // collect all other available location info containers
                List<Location> available =
                    _locationService.AllLocations.Except(selected).ToList();

                // sort other locations
                available =
                    available
                        .OrderBy(l => string.IsNullOrEmpty(l.StreetHnr))
                        .ThenBy(l => string.IsNullOrEmpty(l.PostCode))
                        .ThenBy(l => string.IsNullOrEmpty(l.City))
                        .ThenBy(l => string.IsNullOrEmpty(l.State))
                        .ThenBy(l => string.IsNullOrEmpty(l.Country))
                        .ThenBy(l => string.IsNullOrEmpty(l.CustomName)).ToList();

                // This list is the unfiltered source for FilterAddressReviews and is rebuilt along
                // with the grid.
                _selectedLocationReviews.Clear();

                SortableBindingList<AddressReview> locationReviews = new SortableBindingList<AddressReview>();
                // Linked locations are listed first, pre-checked, ahead of the sorted remainder.
                foreach (Location l in selected.Union(available))
                {
                    AddressReview locationReview = new AddressReview(l, selectedLocationIds.Contains(l.Id));
                    locationReviews.Add(locationReview);
                    _selectedLocationReviews.Add(locationReview);
                }

                return locationReviews;
            }
        }

        /// <summary>
        /// Counts only checked rows currently in the grid, so rows hidden by the filter are not
        /// counted. A null cell value counts as unchecked.
        /// </summary>
        private void OnCheckedChanged()
        {
            using (LogManager.GetTracer(_log))
            {
                int count = 0;

                foreach (DataGridViewRow row in _dgvResult.Rows)
                {
                    // Reads the cell through the row index.
                    DataGridViewCell cell = _dgvResult.Rows[row.Index].Cells[0];
                    if (cell.Value != null && (bool)cell.Value) { count++; }
                }

                // Invariant culture keeps the count free of culture-specific formatting.
                _labelCount.Text = count.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Sets column 0 to true on every current grid row, then updates the count.
        /// </summary>
        private void SelectAllInGrid()
        {
            using (LogManager.GetTracer(_log))
            {
                foreach (DataGridViewRow row in _dgvResult.Rows) { _dgvResult.Rows[row.Index].Cells[0].Value = true; }
                OnCheckedChanged();
            }
        }

        private void ClearSelectionInGrid()
        {
            using (LogManager.GetTracer(_log))
            {
                foreach (DataGridViewRow row in _dgvResult.Rows) { _dgvResult.Rows[row.Index].Cells[0].Value = false; }
                // Rows hidden by the filter are cleared too, as LocationIds reads every review.
                foreach (AddressReview review in _selectedLocationReviews) { review.Selected = false; }
                OnCheckedChanged();
            }
        }
        #region locationEdit

        /// <summary>
        /// Shows or hides the address panel. The link text and help text are switched to match the
        /// new state.
        /// </summary>
        private void _linkAdvancedSearch_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                // The link text and help text swap with each toggle to match the new collapsed
                // state of the address panel.
                _splitSearchAndMap.Panel1Collapsed = !_splitSearchAndMap.Panel1Collapsed;

                if (_splitSearchAndMap.Panel1Collapsed)
                {
                    _linkAdvancedSearch.Text = DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Button.Edit.Close");
                    _linkAdvancedSearch.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.Button.Edit.Close.Description"));
                }
                else
                {
                    _linkAdvancedSearch.Text = DialogBase.ResourceManager.GetLabel("dlgSelectLocations.AdvancedSearch");
                    _linkAdvancedSearch.HelpText(DialogBase.ResourceManager.GetLabel("dlgSelectLocations.AdvancedSearch.HelpText"));
                }
            }
        }
        #endregion

        #region filter
        /// <summary>
        /// Both the filter-on and filter-off buttons are wired to this handler.
        /// </summary>
        private void _btnFilterOn_Click(object sender, EventArgs e)
        {
            ToggleFilter();
        }

        /// <summary>
        /// Only shows or hides the filter panel; the search text and the filtered grid stay as they
        /// are.
        /// </summary>
        private void ToggleFilter()
        {
            using (LogManager.GetTracer(_log))
            {
                _splitSearchAndResult.Panel1Collapsed = !_splitSearchAndResult.Panel1Collapsed;
            }
        }

        private void _txtSearch_TextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                // Each keystroke rebuilds the grid list from the full list. The check column is
                // bound to AddressReview.Selected, so check marks stay with the review objects
                // across filters.
                _dgvResult.DataSource = FilterAddressReviews(_selectedLocationReviews);
                // The visible filter buttons switch with the search text: filter-on when empty,
                // filter-off and delete otherwise.
                if (String.IsNullOrEmpty(_txtSearch.Text))
                {
                    ControlState.Visibility.Vote("hasSearchText", _btnFilterOn, true);
                    ControlState.Visibility.Vote("hasSearchText", _btnFilterOff, false);
                    ControlState.Visibility.Vote("hasSearchText", _btnFilterDelete, false);
                }
                else
                {
                    ControlState.Visibility.Vote("hasSearchText", _btnFilterOff, true);
                    ControlState.Visibility.Vote("hasSearchText", _btnFilterDelete, true);
                    ControlState.Visibility.Vote("hasSearchText", _btnFilterOn, false);
                }
            }
        }
        /// <summary>
        /// Setting the text raises _txtSearch_TextChanged, which restores the full list and resets
        /// the filter buttons before the panel is toggled.
        /// </summary>
        private void _btnFilterDelete_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_log))
            {
                _txtSearch.Text = "";
                // Clearing the text restores the full list, and the toggle then collapses the
                // filter panel.
                ToggleFilter();
            }
        }

        /// <summary>
        /// With empty text, every review is returned in its existing order. Otherwise a review is
        /// kept when StringManipulation.Matches accepts its six text fields for the search text.
        /// </summary>
        private SortableBindingList<AddressReview> FilterAddressReviews(IEnumerable<AddressReview> selectedLocationIds)
        {
            using (LogManager.GetTracer(_log))
            {
                String text = _txtSearch.Text;
                SortableBindingList<AddressReview> locationReviews = new SortableBindingList<AddressReview>();

                foreach (AddressReview review in selectedLocationIds)
                {
                    if (String.IsNullOrEmpty(text))
                        locationReviews.Add(review);
                    else
                    {
                        bool reviewIsMatching = false;
                        // The name, country, postcode, city, street and state fields are tested
                        // together in one call.
                        String[] SearchStrings = { review.CustomName, review.Country, review.PostCode, review.City, review.StreetHnr, review.State };
                        reviewIsMatching = StringManipulation.Matches(SearchStrings, text);

                        if (reviewIsMatching)
                            locationReviews.Add(review);
                    }
                }

                return locationReviews;
            }
        }
        #endregion
        #endregion

        #region designer
        /// <summary>
        /// The components container owns the binding sources created with it and disposes them
        /// here.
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
        /// Builds and lays out the designer controls, with OK starting disabled. The constructor
        /// then enlarges the address group and adds the search button and the info label.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            _dgvResult = new DataGridView();
            _colSelected = new DataGridViewCheckBoxColumn();
            CustomName = new DataGridViewTextBoxColumn();
            _colStreetHnr = new DataGridViewTextBoxColumn();
            _colPostCode = new DataGridViewTextBoxColumn();
            _colCity = new DataGridViewTextBoxColumn();
            _colState = new DataGridViewTextBoxColumn();
            _colCountry = new DataGridViewTextBoxColumn();
            _bindingSourceReviews = new BindingSource(components);
            _btnCancel = new Button();
            _btnOk = new Button();
            _errorProvider = new MiveniaErrorProvider();
            _bindingSource = new MiveniaBindingSource(components);
            _labelCount = new Label();
            _label2 = new Label();
            _btnSelectAll = new Button();
            _btnSelectNone = new Button();
            grpSearcheLocation = new GroupBox();
            _txtCity = new TextBox();
            _txtHnr = new TextBox();
            _txtCountry = new TextBox();
            _lblCountry = new Label();
            _lblStreetHnr = new Label();
            _txtStreet = new TextBox();
            _lblPostcode = new Label();
            _txtPostcode = new TextBox();
            _grpLocations = new GroupBox();
            _splitSearchAndResult = new SplitContainer();
            _grpFilter = new GroupBox();
            _btnFilterDelete = new FramelessImageButton();
            _txtSearch = new TextBox();
            _btnFilterOn = new FramelessImageButton();
            _btnFilterOff = new FramelessImageButton();
            _linkAdvancedSearch = new LinkLabel();
            _splitSearchAndMap = new SplitContainer();
            ((ISupportInitialize)_dgvResult).BeginInit();
            ((ISupportInitialize)_bindingSourceReviews).BeginInit();
            ((ISupportInitialize)_bindingSource).BeginInit();
            grpSearcheLocation.SuspendLayout();
            _grpLocations.SuspendLayout();
            _splitSearchAndResult.Panel1.SuspendLayout();
            _splitSearchAndResult.Panel2.SuspendLayout();
            _splitSearchAndResult.SuspendLayout();
            _grpFilter.SuspendLayout();
            _splitSearchAndMap.Panel1.SuspendLayout();
            _splitSearchAndMap.Panel2.SuspendLayout();
            _splitSearchAndMap.SuspendLayout();
            SuspendLayout();
            // 
            // _dgvResult
            // 
            _dgvResult.AllowUserToAddRows = false;
            _dgvResult.AllowUserToDeleteRows = false;
            _dgvResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _dgvResult.AutoGenerateColumns = false;
            _dgvResult.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _dgvResult.Columns.AddRange(new DataGridViewColumn[] { _colSelected, CustomName, _colStreetHnr, _colPostCode, _colCity, _colState, _colCountry });
            _dgvResult.DataSource = _bindingSourceReviews;
            _dgvResult.Location = new Point(3, 3);
            _dgvResult.Name = "_dgvResult";
            _dgvResult.Size = new Size(664, 139);
            _dgvResult.TabIndex = 0;
            // 
            // _colSelected
            // 
            _colSelected.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            _colSelected.DataPropertyName = "Selected";
            _colSelected.HeaderText = "";
            _colSelected.Name = "_colSelected";
            // The click handler toggles the check itself (ToggleCheckCell); an editable cell would
            // toggle it a second time.
            _colSelected.ReadOnly = true;
            _colSelected.SortMode = DataGridViewColumnSortMode.Automatic;
            _colSelected.Width = 19;
            // 
            // CustomName
            // 
            CustomName.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            CustomName.DataPropertyName = "CustomName";
            CustomName.HeaderText = "Name";
            CustomName.Name = "CustomName";
            CustomName.ReadOnly = true;
            CustomName.Width = 60;
            // 
            // _colStreetHnr
            // 
            _colStreetHnr.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            _colStreetHnr.DataPropertyName = "StreetHnr";
            _colStreetHnr.HeaderText = "Straße";
            _colStreetHnr.Name = "_colStreetHnr";
            _colStreetHnr.ReadOnly = true;
            // 
            // _colPostCode
            // 
            _colPostCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            _colPostCode.DataPropertyName = "PostCode";
            _colPostCode.HeaderText = "PLZ";
            _colPostCode.Name = "_colPostCode";
            _colPostCode.ReadOnly = true;
            _colPostCode.Width = 85;
            // 
            // _colCity
            // 
            _colCity.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            _colCity.DataPropertyName = "City";
            _colCity.HeaderText = "Ort";
            _colCity.Name = "_colCity";
            _colCity.ReadOnly = true;
            _colCity.Width = 57;
            // 
            // _colState
            // 
            _colState.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            _colState.DataPropertyName = "State";
            _colState.HeaderText = "Bundesland";
            _colState.Name = "_colState";
            _colState.ReadOnly = true;
            _colState.Width = 92;
            // 
            // _colCountry
            // 
            _colCountry.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            _colCountry.DataPropertyName = "Country";
            _colCountry.HeaderText = "Land";
            _colCountry.Name = "_colCountry";
            _colCountry.ReadOnly = true;
            _colCountry.Width = 56;
            // 
            // _bindingSourceReviews
            // 
            _bindingSourceReviews.DataSource = typeof(AddressReview);
            // 
            // _btnCancel
            // 
            _btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnCancel.DialogResult = DialogResult.Cancel;
            _btnCancel.Location = new Point(471, 356);
            _btnCancel.Name = "_btnCancel";
            _btnCancel.Size = new Size(102, 23);
            _btnCancel.TabIndex = 1;
            _btnCancel.Text = "Abbrechen";
            _btnCancel.UseVisualStyleBackColor = true;
            _btnCancel.Click += new EventHandler(_buttonCancel_Click);
            // 
            // _btnOk
            // 
            _btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            _btnOk.DialogResult = DialogResult.OK;
            _btnOk.Enabled = false;
            _btnOk.Location = new Point(579, 356);
            _btnOk.Name = "_btnOk";
            _btnOk.Size = new Size(102, 23);
            _btnOk.TabIndex = 6;
            _btnOk.Text = "OK";
            _btnOk.UseVisualStyleBackColor = true;
            _btnOk.Click += new EventHandler(_btn_Click);
            // 
            // _errorProvider
            // 
            _errorProvider.MarkControlDelegate = null;
            // 
            // _bindingSource
            // 
            _bindingSource.ErrorProvider = _errorProvider;
            _bindingSource.IgnoreMandatoryErrors = false;
            // 
            // _labelCount
            // 
            _labelCount.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _labelCount.AutoSize = true;
            _labelCount.Location = new Point(102, 361);
            _labelCount.Name = "_labelCount";
            _labelCount.Size = new Size(13, 13);
            _labelCount.TabIndex = 98;
            _labelCount.Text = "0";
            // 
            // _label2
            // 
            _label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _label2.AutoSize = true;
            _label2.Location = new Point(14, 361);
            _label2.Name = "_label2";
            _label2.Size = new Size(82, 13);
            _label2.TabIndex = 97;
            _label2.Text = "Ausgewählt:";
            // 
            // _btnSelectAll
            // 
            _btnSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnSelectAll.AutoSize = true;
            _btnSelectAll.FlatAppearance.BorderColor = SystemColors.ControlLight;
            _btnSelectAll.FlatAppearance.BorderSize = 0;
            _btnSelectAll.FlatStyle = FlatStyle.Flat;
            _btnSelectAll.Image = Resources.CheckboxSet_16;
            _btnSelectAll.Location = new Point(127, 356);
            _btnSelectAll.Name = "_btnSelectAll";
            _btnSelectAll.Size = new Size(22, 22);
            _btnSelectAll.TabIndex = 120;
            _btnSelectAll.UseVisualStyleBackColor = true;
            _btnSelectAll.Click += new EventHandler(_btnSelectAll_Click);
            // 
            // _btnSelectNone
            // 
            _btnSelectNone.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _btnSelectNone.AutoSize = true;
            _btnSelectNone.FlatAppearance.BorderColor = SystemColors.ControlLight;
            _btnSelectNone.FlatAppearance.BorderSize = 0;
            _btnSelectNone.FlatStyle = FlatStyle.Flat;
            _btnSelectNone.Image = Resources.CheckboxUnSet_16;
            _btnSelectNone.Location = new Point(155, 356);
            _btnSelectNone.Name = "_btnSelectNone";
            _btnSelectNone.Size = new Size(22, 22);
            _btnSelectNone.TabIndex = 121;
            _btnSelectNone.UseVisualStyleBackColor = true;
            _btnSelectNone.Click += new EventHandler(_selectnothing_Click);
            // 
            // grpSearcheLocation
            // 
            grpSearcheLocation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpSearcheLocation.Controls.Add(_txtCity);
            grpSearcheLocation.Controls.Add(_txtHnr);
            grpSearcheLocation.Controls.Add(_txtCountry);
            grpSearcheLocation.Controls.Add(_lblCountry);
            grpSearcheLocation.Controls.Add(_lblStreetHnr);
            grpSearcheLocation.Controls.Add(_txtStreet);
            grpSearcheLocation.Controls.Add(_lblPostcode);
            grpSearcheLocation.Controls.Add(_txtPostcode);
            grpSearcheLocation.Location = new Point(9, 8);
            grpSearcheLocation.Name = "grpSearcheLocation";
            grpSearcheLocation.Size = new Size(662, 90);
            grpSearcheLocation.TabIndex = 122;
            grpSearcheLocation.TabStop = false;
            grpSearcheLocation.Text = "Adresse";
            // 
            // _txtCity
            // 
            _txtCity.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _txtCity.BorderStyle = BorderStyle.None;
            _txtCity.Location = new Point(280, 42);
            _txtCity.Name = "_txtCity";
            _txtCity.Size = new Size(374, 13);
            _txtCity.TabIndex = 4;
            _txtCity.TextChanged += new EventHandler(_txtManualLocation_TextChanged);
            // 
            // _txtHnr
            // 
            _txtHnr.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _txtHnr.BorderStyle = BorderStyle.None;
            _txtHnr.Location = new Point(579, 22);
            _txtHnr.Name = "_txtHnr";
            _txtHnr.Size = new Size(75, 13);
            _txtHnr.TabIndex = 2;
            _txtHnr.TextChanged += new EventHandler(_txtManualLocation_TextChanged);
            // 
            // _txtCountry
            // 
            _txtCountry.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _txtCountry.BorderStyle = BorderStyle.None;
            _txtCountry.Location = new Point(158, 62);
            _txtCountry.Name = "_txtCountry";
            _txtCountry.Size = new Size(496, 13);
            _txtCountry.TabIndex = 5;
            _txtCountry.TextChanged += new EventHandler(_txtManualLocation_TextChanged);
            // 
            // _lblCountry
            // 
            _lblCountry.Location = new Point(8, 62);
            _lblCountry.Name = "_lblCountry";
            _lblCountry.Size = new Size(133, 13);
            _lblCountry.TabIndex = 23;
            _lblCountry.Text = "Land";
            _lblCountry.TextAlign = ContentAlignment.TopRight;
            // 
            // _lblStreetHnr
            // 
            _lblStreetHnr.Location = new Point(8, 22);
            _lblStreetHnr.Name = "_lblStreetHnr";
            _lblStreetHnr.Size = new Size(133, 13);
            _lblStreetHnr.TabIndex = 14;
            _lblStreetHnr.Text = "Straße / Nr.";
            _lblStreetHnr.TextAlign = ContentAlignment.TopRight;
            // 
            // _txtStreet
            // 
            _txtStreet.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _txtStreet.BorderStyle = BorderStyle.None;
            _txtStreet.Location = new Point(158, 22);
            _txtStreet.Name = "_txtStreet";
            _txtStreet.Size = new Size(415, 13);
            _txtStreet.TabIndex = 1;
            _txtStreet.TextChanged += new EventHandler(_txtManualLocation_TextChanged);
            // 
            // _lblPostcode
            // 
            _lblPostcode.Location = new Point(8, 42);
            _lblPostcode.Name = "_lblPostcode";
            _lblPostcode.Size = new Size(133, 13);
            _lblPostcode.TabIndex = 20;
            _lblPostcode.Text = "PLZ / Ort";
            _lblPostcode.TextAlign = ContentAlignment.TopRight;
            // 
            // _txtPostcode
            // 
            _txtPostcode.BorderStyle = BorderStyle.None;
            _txtPostcode.Location = new Point(158, 42);
            _txtPostcode.Name = "_txtPostcode";
            _txtPostcode.Size = new Size(116, 13);
            _txtPostcode.TabIndex = 3;
            _txtPostcode.TextChanged += new EventHandler(_txtManualLocation_TextChanged);
            // 
            // _grpLocations
            // 
            _grpLocations.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _grpLocations.Controls.Add(_splitSearchAndResult);
            _grpLocations.Controls.Add(_btnFilterOn);
            _grpLocations.Controls.Add(_btnFilterOff);
            _grpLocations.Location = new Point(4, 3);
            _grpLocations.Name = "_grpLocations";
            _grpLocations.Size = new Size(672, 232);
            _grpLocations.TabIndex = 123;
            _grpLocations.TabStop = false;
            _grpLocations.Text = "Orte";
            // 
            // _splitSearchAndResult
            // 
            _splitSearchAndResult.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _splitSearchAndResult.Location = new Point(5, 35);
            _splitSearchAndResult.Name = "_splitSearchAndResult";
            _splitSearchAndResult.Orientation = Orientation.Horizontal;
            _splitSearchAndResult.Panel1.Controls.Add(_grpFilter);
            _splitSearchAndResult.Panel2.Controls.Add(_dgvResult);
            _splitSearchAndResult.Size = new Size(675, 191);
            _splitSearchAndResult.SplitterDistance = 42;
            _splitSearchAndResult.TabIndex = 1;
            // 
            // _grpFilter
            // 
            _grpFilter.Controls.Add(_btnFilterDelete);
            _grpFilter.Controls.Add(_txtSearch);
            _grpFilter.Dock = DockStyle.Fill;
            _grpFilter.Location = new Point(0, 0);
            _grpFilter.Name = "_grpFilter";
            _grpFilter.Size = new Size(675, 42);
            _grpFilter.TabIndex = 92;
            _grpFilter.TabStop = false;
            _grpFilter.Text = "Filter";
            // 
            // _btnFilterDelete
            // 
            _btnFilterDelete.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnFilterDelete.AutoSize = true;
            _btnFilterDelete.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            _btnFilterDelete.FlatAppearance.BorderSize = 0;
            _btnFilterDelete.FlatStyle = FlatStyle.Flat;
            _btnFilterDelete.Image = Resources.Delete;
            _btnFilterDelete.Location = new Point(641, 16);
            _btnFilterDelete.Name = "_btnFilterDelete";
            _btnFilterDelete.Size = new Size(22, 22);
            _btnFilterDelete.TabIndex = 122;
            _btnFilterDelete.UseVisualStyleBackColor = true;
            _btnFilterDelete.Click += new EventHandler(_btnFilterDelete_Click);
            // 
            // _txtSearch
            // 
            _txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _txtSearch.BorderStyle = BorderStyle.None;
            _txtSearch.Location = new Point(11, 21);
            _txtSearch.Name = "_txtSearch";
            _txtSearch.Size = new Size(624, 13);
            _txtSearch.TabIndex = 2;
            _txtSearch.TextChanged += new EventHandler(_txtSearch_TextChanged);
            // 
            // _btnFilterOn
            // 
            _btnFilterOn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnFilterOn.AutoSize = true;
            _btnFilterOn.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            _btnFilterOn.FlatAppearance.BorderSize = 0;
            _btnFilterOn.FlatStyle = FlatStyle.Flat;
            _btnFilterOn.Image = Resources.Filter_16;
            _btnFilterOn.Location = new Point(646, 9);
            _btnFilterOn.Name = "_btnFilterOn";
            _btnFilterOn.Size = new Size(22, 22);
            _btnFilterOn.TabIndex = 122;
            _btnFilterOn.UseVisualStyleBackColor = true;
            _btnFilterOn.Click += new EventHandler(_btnFilterOn_Click);
            // 
            // _btnFilterOff
            // 
            _btnFilterOff.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _btnFilterOff.AutoSize = true;
            _btnFilterOff.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            _btnFilterOff.FlatAppearance.BorderSize = 0;
            _btnFilterOff.FlatStyle = FlatStyle.Flat;
            _btnFilterOff.Image = Resources.FilterAktiv_16;
            _btnFilterOff.Location = new Point(646, 9);
            _btnFilterOff.Name = "_btnFilterOff";
            _btnFilterOff.Size = new Size(22, 22);
            _btnFilterOff.TabIndex = 121;
            _btnFilterOff.UseVisualStyleBackColor = true;
            _btnFilterOff.Click += new EventHandler(_btnFilterOn_Click);
            // 
            // _linkAdvancedSearch
            // 
            _linkAdvancedSearch.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            _linkAdvancedSearch.AutoSize = true;
            _linkAdvancedSearch.Location = new Point(202, 361);
            _linkAdvancedSearch.Name = "_linkAdvancedSearch";
            _linkAdvancedSearch.Size = new Size(181, 13);
            _linkAdvancedSearch.TabIndex = 124;
            _linkAdvancedSearch.TabStop = true;
            _linkAdvancedSearch.Text = "Adresse eingeben";
            _linkAdvancedSearch.LinkClicked += new LinkLabelLinkClickedEventHandler(_linkAdvancedSearch_LinkClicked);
            // 
            // _splitSearchAndMap
            // 
            _splitSearchAndMap.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _splitSearchAndMap.FixedPanel = FixedPanel.Panel1;
            _splitSearchAndMap.IsSplitterFixed = true;
            _splitSearchAndMap.Location = new Point(5, 4);
            _splitSearchAndMap.Name = "_splitSearchAndMap";
            _splitSearchAndMap.Orientation = Orientation.Horizontal;
            _splitSearchAndMap.Panel1.Controls.Add(grpSearcheLocation);
            _splitSearchAndMap.Panel2.Controls.Add(_grpLocations);
            _splitSearchAndMap.Size = new Size(690, 346);
            _splitSearchAndMap.SplitterDistance = 104;
            _splitSearchAndMap.TabIndex = 125;
            // 
            // DlgSelectLocations
            // 
            AcceptButton = _btnOk;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BindingSource = _bindingSource;
            CancelButton = _btnCancel;
            ClientSize = new Size(701, 391);
            Controls.Add(_splitSearchAndMap);
            Controls.Add(_linkAdvancedSearch);
            Controls.Add(_btnSelectNone);
            Controls.Add(_btnSelectAll);
            Controls.Add(_labelCount);
            Controls.Add(_label2);
            Controls.Add(_btnOk);
            Controls.Add(_btnCancel);
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new Size(473, 305);
            Name = "DlgSelectLocations";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Orte auswählen";
            ((ISupportInitialize)_dgvResult).EndInit();
            ((ISupportInitialize)_bindingSourceReviews).EndInit();
            ((ISupportInitialize)_bindingSource).EndInit();
            grpSearcheLocation.ResumeLayout(false);
            grpSearcheLocation.PerformLayout();
            _grpLocations.ResumeLayout(false);
            _grpLocations.PerformLayout();
            _splitSearchAndResult.Panel1.ResumeLayout(false);
            _splitSearchAndResult.Panel2.ResumeLayout(false);
            _splitSearchAndResult.ResumeLayout(false);
            _grpFilter.ResumeLayout(false);
            _grpFilter.PerformLayout();
            _splitSearchAndMap.Panel1.ResumeLayout(false);
            _splitSearchAndMap.Panel2.ResumeLayout(false);
            _splitSearchAndMap.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
