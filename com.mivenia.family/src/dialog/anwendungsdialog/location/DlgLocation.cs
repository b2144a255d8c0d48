/*
 * Binds the selected Location to the address tab through a LocationDto and hands the map tab's
 * controls to a MapView built on Load together with the services. Selection runs one way: list
 * commands and new locations go through locationService.OnLocationSelected, whose LocationSelected
 * event calls ShowLocation, the only place that sets the location field and rebinds the grids.
 * Geocoding and typed coordinates change that Location directly and then make the bindings reread
 * it. On Load the dialog registers itself with the main dialog as ILocationCommand, through which
 * the persons' places are drawn on this dialog's map.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.dialog.anwendungsdialog.common.ribbon;
using com.mivenia.family.dialog.anwendungsdialog.lightbox;
using com.mivenia.family.dto;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.webrequest;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service;
using Microsoft.Web.WebView2.WinForms;

namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    /// <summary>
    /// Location dialog: the selected location's address, geocoding, persons and events on the
    /// address tab, the map on the map tab; the list commands step through all locations. It is the
    /// main window's ILocationCommand, which shows the places of all persons on its map.
    /// </summary>
    public class DlgLocation : SimpleDialog, ILocationCommand
    {
        /// <summary>
        /// Name of the browser control showing the map.
        /// </summary>
        public const string BrowserControl = "webView2Browser";

        private static readonly ILog log = LogManager.GetLogger(typeof(DlgLocation));

        /// <summary>
        /// Two signed decimal numbers with point or comma as decimal mark, split by a semicolon,
        /// comma or space with optional spaces around it. "48,137; 11,575" gives 48,137 and 11,575;
        /// "48.1, 11.5" gives 48.1 and 11.5; "48,11" only matches after backtracking and gives 48
        /// and 11.
        /// </summary>
        private static readonly Regex TypedCoordinate = new Regex(@"^\s*(-?\d+(?:[.,]\d+)?)\s*[;, ]\s*(-?\d+(?:[.,]\d+)?)\s*$");

        private ILocationService locationService;
        private IPersonService personService;
        private IMapService mapService;
        private ListNavigation listNavigation;
        private MapView mapView;
        private GeocodingChangeState geocodingState;
        private Location location;

        private TabControl tabControl;
        private TableLayoutPanel tableAddress;
        private BindingSource bindingSource;
        private TextBox txtGeocoded;
        private TextBox txtCoordinates;
        private DataGridView gridPersons;
        private DataGridView gridEvents;
        private WebView2 webView2Browser;
        private Button btnRefreshMap;
        private Button btnFilterMap;
        private Button btnFilterMapActive;
        private Label lblPersonCount;
        private Label lblMapItemCount;
        private LinkLabel lnkLocationSelected;
        private LinkLabel lnkApplyPositionChange;

        public DlgLocation()
        {
            using (LogManager.GetTracer(log))
            {
                InitializeComponent();
                // Needs only txtGeocoded, so it is built here, while everything that needs
                // services waits for Load.
                geocodingState = new GeocodingChangeState(txtGeocoded);
                Load += DlgLocation_Load;
                DialogShown += DlgLocation_DialogShown;
            }
        }

        private void DlgLocation_Load(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // The service fields and listNavigation and mapView stay null until Load has run,
                // and the handlers below use them unchecked.
                locationService = GetService<ILocationService>();
                personService = GetService<IPersonService>();
                mapService = GetService<IMapService>();
                listNavigation = new ListNavigation(locationService);
                mapView = new MapView(this, tabControl, webView2Browser, btnRefreshMap, btnFilterMap, btnFilterMapActive,
                                      lblPersonCount, lblMapItemCount, lnkLocationSelected, lnkApplyPositionChange);
                mapView.Configure(mapService, locationService, GetService<IBrowserService>(), MessageService);
                tabControl.SelectedIndexChanged += (s, args) => mapView.MapControlsVisibility();
                // Removed again in Dispose, so the service does not keep a reference to this
                // dialog after it is gone.
                locationService.LocationSelected += ShowLocation;
                txtCoordinates.Validated += TxtCoordinates_Validated;
                // With no main dialog nothing is registered.
                DialogManagerBase.Instanz.MainDialog?.RegisterService<ILocationCommand>(this);
            }
        }

        private void DlgLocation_DialogShown()
        {
            using (LogManager.GetTracer(log))
            {
                // Without a selection the first location is shown.
                if (location == null)
                    ShowLocation(listNavigation.MoveFirst());
                mapView.MapControlsVisibility();
            }
        }

        private void ShowLocation(Location selected)
        {
            using (LogManager.GetTracer(log))
            {
                location = selected;
                // Both calls run before the null check, so ListNavigation and geocodingState also
                // learn of an empty selection.
                listNavigation.Sync(selected);
                geocodingState.InitializeLocation(selected);
                if (selected == null)
                {
                    // The DTO type instead of null keeps the binding schema, so the address fields
                    // stay bound while no location is shown.
                    bindingSource.DataSource = typeof(LocationDto);
                    gridPersons.DataSource = gridEvents.DataSource = null;
                    return;
                }
                // A fresh DTO for every selection; the grids take its lists directly, not through
                // bindingSource.
                var dto = new LocationDto(selected, personService);
                bindingSource.DataSource = dto;
                gridPersons.DataSource = dto.PersonsAtAddress;
                gridEvents.DataSource = dto.EventsAtLocation;
            }
        }

        /// <summary>
        /// Does not show the location itself: the service raises LocationSelected, which comes back
        /// to ShowLocation. A null from navigation is ignored.
        /// </summary>
        private void SelectLocation(Location selected)
        {
            if (selected != null)
                locationService.OnLocationSelected(selected);
        }

        protected override void AddCommands()
        {
            using (LogManager.GetTracer(log))
            {
                base.AddCommands();
                AddRibbonCommand(DallaNorCommandNames.GotoLocationListFirst, ApplicationCommands.GotoFirstLocationInList);
                AddRibbonCommand(DallaNorCommandNames.GotoLocationListPrev, ApplicationCommands.GotoPreviousLocationInList);
                AddRibbonCommand(DallaNorCommandNames.GotoLocationListNext, ApplicationCommands.GotoNextLocationInList);
                AddRibbonCommand(DallaNorCommandNames.GotoLocationListLast, ApplicationCommands.GotoLastLocationInList);
                AddRibbonCommand(DallaNorCommandNames.GotoPrevLocationInHistory, ApplicationCommands.GotoPreviousLocation);
                AddRibbonCommand(DallaNorCommandNames.GotoNextLocationInHistory, ApplicationCommands.GotoNextLocation);
                AddRibbonCommand(DallaNorCommandNames.CreateNewLocation, ApplicationCommands.CreateNewLocation);
                AddRibbonCommand(DallaNorCommandNames.ShowLocationList, ApplicationCommands.ShowLocationList);
                AddRibbonCommand(DallaNorCommandNames.ShowLocationOnMap, ApplicationCommands.ShowLocationOnMap);
                AddRibbonCommand(DallaNorCommandNames.GeocodeLocation, ApplicationCommands.GeocodeLocation);
                AddRibbonCommand(DallaNorCommandNames.RadiusSearchLocation, ApplicationCommands.RadiusSearchLocation);
            }
        }

        /// <summary>
        /// The command gets no invoker of its own; the adapter ties the ribbon command to it, and
        /// the CommandHandler method with the same name does the work.
        /// </summary>
        private void AddRibbonCommand(string commandName, Elegant.Ui.Command ribbonCommand)
        {
            AddCommandWithoutInvoker(commandName);
            RibbonCommandAdapter.BindRibbonToMiveniaCommand(this, ribbonCommand, commandName);
        }

        [CommandHandler(DallaNorCommandNames.GotoLocationListFirst)]
        public void GotoFirstLocationHandler(object sender, EventArgs e)
        {
            SelectLocation(listNavigation.MoveFirst());
        }

        [CommandHandler(DallaNorCommandNames.GotoLocationListPrev)]
        public void GotoPrevLocationHandler(object sender, EventArgs e)
        {
            SelectLocation(listNavigation.MovePrev());
        }

        [CommandHandler(DallaNorCommandNames.GotoLocationListNext)]
        public void GotoNextLocationHandler(object sender, EventArgs e)
        {
            SelectLocation(listNavigation.MoveNext());
        }

        [CommandHandler(DallaNorCommandNames.GotoLocationListLast)]
        public void GotoLastLocationHandler(object sender, EventArgs e)
        {
            SelectLocation(listNavigation.MoveLast());
        }

        [CommandHandler(DallaNorCommandNames.GotoPrevLocationInHistory)]
        public void GotoPrevLocationInHistoryHandler(object sender, EventArgs e)
        {
            // an entry of the ribbon's history menu gives its number of steps as the context
            locationService.NavigateBack(GetCommand(DallaNorCommandNames.GotoPrevLocationInHistory).InContextOf() is int steps ? steps : 1);
        }

        [CommandHandler(DallaNorCommandNames.GotoNextLocationInHistory)]
        public void GotoNextLocationInHistoryHandler(object sender, EventArgs e)
        {
            // Same rule as going back: an int context gives the number of steps, anything else one
            // step, e.g. context 3 moves three entries forward.
            locationService.NavigateForward(GetCommand(DallaNorCommandNames.GotoNextLocationInHistory).InContextOf() is int steps ? steps : 1);
        }

        [CommandHandler(DallaNorCommandNames.GeocodeLocation)]
        public void GeocodeLocationHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // GeocodeLocation reports success; on failure the user gets an info box, and with
                // no location shown nothing happens.
                if (location != null && locationService.GeocodeLocation(location))
                {
                    geocodingState.GeocodeLocation(location);
                    // false: only values changed, not the schema, so the bound fields just reread
                    // the DTO.
                    bindingSource.ResetBindings(false);
                }
                else if (location != null)
                {
                    MessageService.ShowInfoBoxPlain(ResourceManager.GetLabel("information"), ResourceManager.GetLabel("noCoordinatesForAModel"));
                }
            }
        }

        /// <summary>
        /// A new, empty location is registered and shown for the user to fill in.
        /// </summary>
        [CommandHandler(DallaNorCommandNames.CreateNewLocation)]
        public void CreateNewLocationHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // The location AddLocation returns is selected, so it reaches ShowLocation through
                // the event like any other selection.
                SelectLocation(locationService.AddLocation(businessobjects.location.Location.FromUser(string.Empty)));
                // The address tab is opened so the empty fields are in view for entry.
                tabControl.SelectedIndex = LocationTab.Address.ToIndex();
            }
        }

        [CommandHandler(DallaNorCommandNames.ShowLocationList)]
        public void ShowLocationListHandler(object sender, EventArgs e)
        {
            Dialogwechsel(DallaNorApplication.DialogConstants.LocationList);
        }

        /// <summary>
        /// Puts the selected location on the map, with the persons living there or its events.
        /// </summary>
        [CommandHandler(DallaNorCommandNames.ShowLocationOnMap)]
        public void ShowLocationOnMapHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (location == null)
                    return;
                mapView.Selected = true;
                new LocationOnMap(mapService, locationService, personService).Add(location);
                mapView.MapControlsVisibility();
            }
        }

        /// <summary>
        /// Coordinates typed as "latitude, longitude" (decimal degrees) become the location's precise
        /// coordinate.
        /// </summary>
        private void TxtCoordinates_Validated(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Text that does not match, e.g. a single number, stays in the box and changes
                // nothing; only a match is applied and then cleared.
                var match = TypedCoordinate.Match(txtCoordinates.Text);
                if (location == null || !match.Success)
                    return;
                // The groups go in typed order, e.g. "52.5, 13.4" passes "52.5" and "13.4".
                location.AddPreciseCoordinate(GeoCoordinate.FromStrings(match.Groups[1].Value, match.Groups[2].Value));
                location.Touch();
                geocodingState.GeocodeLocation(location);
                txtCoordinates.Clear();
                bindingSource.ResetBindings(false);
            }
        }

        #region ILocationCommand

        public void UpdateBindingForLocation(ILocation changed)
        {
            using (LogManager.GetTracer(log))
            {
                // Matched by Id rather than reference, so a different instance with the same Id
                // also refreshes; the dialog then rebinds its own instance, not the one passed.
                // Other ILocation types are ignored.
                if (changed is Location changedLocation && location != null && changedLocation.Id == location.Id)
                    ShowLocation(location);
            }
        }

        public void ShowAllPersonsLocationsOnMap()
        {
            using (LogManager.GetTracer(log))
            {
                // Cleared first so the map holds only the persons' places; ShowMap then writes it.
                mapService.ClearCoordinates();
                foreach (var person in personService.PersonList)
                    mapService.AddPersonLocationsToMap(person);
                ShowMap();
            }
        }

        public void ShowAllPersonsEventLocationsOnMap()
        {
            using (LogManager.GetTracer(log))
            {
                // Same flow as above, but one map item per event of each person instead of per
                // place.
                mapService.ClearCoordinates();
                foreach (var person in personService.PersonList)
                    foreach (var personEvent in person.PersonEvents)
                        mapService.AddPersonEventToMap(personEvent, person);
                ShowMap();
            }
        }

        /// <summary>
        /// Switches to this dialog's map tab and writes the map of the items now in the map service.
        /// </summary>
        private void ShowMap()
        {
            // These calls can come from the main window while another dialog is shown, so the
            // switch to this dialog comes first.
            Dialogwechsel(DallaNorApplication.DialogConstants.Location);
            mapView.Selected = true;
            mapService.GenerateGoogleMap();
            mapView.MapControlsVisibility();
        }

        #endregion

        /// <summary>
        /// Searches the pictures around a geocoded location and shows the hits in the light box.
        /// </summary>
        [CommandHandler(DallaNorCommandNames.RadiusSearchLocation)]
        public void RadiusSearchLocationHandler(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Without a location or its center coordinate there is nothing to search around.
                if (location?.CenterCoordinate == null)
                    return;
                var search = DlgRadiusSearch.Perform(location);
                // Only a confirmed search opens the light box.
                if (search.Result == DialogResult.OK)
                    DlgLightBox.ShowQueryResultInLightBox(search.Query, search.Arguments);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // locationService is still null if Load never ran, and then nothing was subscribed.
            if (disposing && locationService != null)
                locationService.LocationSelected -= ShowLocation;
            base.Dispose(disposing);
        }

        /// <summary>
        /// Appends one row with the caption in column 0 and the field in column 1; RowCount++
        /// yields the old count, so the first field lands in row 0. Grid rows take 50 percent each,
        /// so the two grids share the height left over, while other rows size to their content. A
        /// null property leaves the field unbound; otherwise each change is written to the DTO at
        /// once.
        /// </summary>
        private void AddField(string caption, Control field, string property)
        {
            int row = tableAddress.RowCount++;
            tableAddress.RowStyles.Add(new RowStyle(field is DataGridView ? SizeType.Percent : SizeType.AutoSize, 50F));
            tableAddress.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Top }, 0, row);
            field.Dock = DockStyle.Fill;
            if (property != null)
                field.DataBindings.Add("Text", bindingSource, property, true, DataSourceUpdateMode.OnPropertyChanged);
            tableAddress.Controls.Add(field, 1, row);
        }

        /// <summary>
        /// Read-only grid with exactly one column per given property name, used both as binding
        /// path and as header; AutoGenerateColumns is off so no other DTO properties appear.
        /// </summary>
        private static DataGridView Grid(params string[] properties)
        {
            var grid = new DataGridView { AutoGenerateColumns = false, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                                          AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (var property in properties)
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = property });
            return grid;
        }

        /// <summary>
        /// bindingSource gets the DTO type first so AddField can bind to its property names before
        /// any location exists. On the map tab mapBar is added after browserPanel, so it is docked
        /// first and takes the top strip, leaving the rest to the filled browser panel; in the
        /// other order the browser would cover the bar.
        /// </summary>
        private void InitializeComponent()
        {
            bindingSource = new BindingSource { DataSource = typeof(LocationDto) };
            tabControl = new TabControl { Dock = DockStyle.Fill, Name = "tabControl" };
            var tabPageAddress = new TabPage("Adresse") { Name = "tabPageAddress" };
            var tabPageMap = new TabPage("Karte") { Name = "tabPageMap" };
            tabControl.TabPages.Add(tabPageAddress);
            tabControl.TabPages.Add(tabPageMap);
            SuspendLayout();

            tableAddress = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 0, AutoScroll = true };
            tableAddress.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            tableAddress.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tabPageAddress.Controls.Add(tableAddress);
            AddField("Name", new TextBox { Name = "txtCustomName" }, nameof(LocationDto.CustomName));
            AddField("Straße", new TextBox { Name = "txtStreetHnr" }, nameof(LocationDto.StreetHnr));
            AddField("PLZ", new TextBox { Name = "txtPostCode" }, nameof(LocationDto.PostCode));
            AddField("Ort", new TextBox { Name = "txtCity" }, nameof(LocationDto.City));
            AddField("Bundesland", new TextBox { Name = "txtState" }, nameof(LocationDto.State));
            AddField("Land", new TextBox { Name = "txtCountry" }, nameof(LocationDto.Country));
            txtGeocoded = new TextBox { Name = "txtGeocoded", ReadOnly = true };
            AddField("Geokodiert", txtGeocoded, null);
            AddField("Koordinaten", new Label { Name = "lblCoordinates", AutoSize = true }, nameof(LocationDto.CoordinateDisplay));
            txtCoordinates = new TextBox { Name = "txtCoordinates" };
            AddField("Koordinaten eingeben (Breite, Länge)", txtCoordinates, null);
            AddField("Bemerkung", new TextBox { Name = "txtNote", Multiline = true, Height = 60 }, nameof(LocationDto.Note));
            gridPersons = Grid(nameof(PersonAtAddressDto.PersonAsString), nameof(PersonAtAddressDto.DateMovedIn));
            gridPersons.Name = "gridPersons";
            AddField("Personen", gridPersons, null);
            gridEvents = Grid(nameof(EventAtLocationDto.PersonName), nameof(EventAtLocationDto.EventType), nameof(EventAtLocationDto.EventDate));
            gridEvents.Name = "gridEvents";
            AddField("Ereignisse", gridEvents, null);

            webView2Browser = new WebView2 { Dock = DockStyle.Fill, Name = BrowserControl, MinimumSize = new Size(20, 20) };
            btnRefreshMap = new Button { Text = "Aktualisieren", AutoSize = true, Name = "btnRefreshMap" };
            btnFilterMap = new Button { Text = "Filter", AutoSize = true, Name = "btnFilterMap" };
            btnFilterMapActive = new Button { Text = "Filter aktiv", AutoSize = true, Name = "btnFilterMapActive" };
            lblPersonCount = new Label { AutoSize = true, Name = "lblPersonCount" };
            lblMapItemCount = new Label { AutoSize = true, Name = "lblMapItemCount" };
            lnkLocationSelected = new LinkLabel { AutoSize = true, Name = "lnkLocationSelected", Text = "Nicht zugeordnet." };
            lnkApplyPositionChange = new LinkLabel { AutoSize = true, Name = "lnkApplyPositionChange", Text = "Position übernehmen" };
            var mapBar = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            mapBar.Controls.AddRange(new Control[] { btnRefreshMap, btnFilterMap, btnFilterMapActive, lblPersonCount, lblMapItemCount, lnkLocationSelected, lnkApplyPositionChange });
            var browserPanel = new Panel { Dock = DockStyle.Fill };
            browserPanel.Controls.Add(webView2Browser);
            tabPageMap.Controls.Add(browserPanel);
            tabPageMap.Controls.Add(mapBar);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(646, 480);
            Controls.Add(tabControl);
            FormBorderStyle = FormBorderStyle.None;
            Name = "DlgLocation";
            ResumeLayout(false);
        }
    }
}
