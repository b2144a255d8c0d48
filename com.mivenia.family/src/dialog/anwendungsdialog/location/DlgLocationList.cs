/*
 * Shows every location in a read-only grid and, while shown, takes over the location dialog's
 * geocode command so that it geocodes the rows marked here. Load fetches the location service and
 * registers the list with the main window. Each DialogShown rebinds the grid and then claims the
 * command, and each hide or close hands it back. A double click passes the row's location to the
 * service.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service;

namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    /// <summary>
    /// List of all locations; a double click selects the location, which opens it in the location
    /// dialog. Registered as the main window's ListDialog, so an import refreshes it. While shown,
    /// the location dialog's "Ort geokodieren" geocodes the marked locations.
    /// </summary>
    public class DlgLocationList : ListDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgLocationList));

        /// <summary>
        /// The list that last overloaded the geocode command. It is shared by all instances so that
        /// only the current holder restores it.
        /// </summary>
        private static DlgLocationList geocodingList;

        private ILocationService locationService;
        private DataGridView gridLocations;

        public DlgLocationList()
        {
            using (LogManager.GetTracer(log))
            {
                InitializeComponent();
                // The DialogShown handlers run in this order: the grid is rebound first, then the
                // command is claimed. Rebind reads locationService, which only Load sets.
                Load += DlgLocationList_Load;
                DialogShown += Rebind;
                DialogShown += TakeGeocoding;
                DialogHiddenOrClosed += ReturnGeocoding;
            }
        }

        private void DlgLocationList_Load(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                locationService = GetService<ILocationService>();
                // If there is no main dialog, this step is skipped.
                DialogManagerBase.Instanz.MainDialog?.RegisterService<ListDialog>(this);
                GridFormatter.ApplyDefaultGridStyle(gridLocations);
                gridLocations.CellDoubleClick += GridLocations_CellDoubleClick;
            }
        }

        public override void Rebind()
        {
            using (LogManager.GetTracer(log))
            {
                // The data source is replaced on every call, so subclasses change the rows only by
                // overriding ListedLocations.
                gridLocations.DataSource = SortableBindingList<Location>.GetList(ListedLocations);
            }
        }

        /// <summary>
        /// The locations the list shows: all of them.
        /// </summary>
        protected virtual IEnumerable<Location> ListedLocations
        {
            get { return locationService.AllLocations; }
        }

        private Command GeocodeCommand => GetCommandOfDialog(DallaNorCommandNames.GeocodeLocation,
            DialogManagerBase.Instanz.GetIdForDialogName(DallaNorApplication.DialogConstants.Location));

        /// <summary>
        /// The list shown after another list takes the command before the other returns it.
        /// </summary>
        private void TakeGeocoding()
        {
            geocodingList = this;
            // From here on, the command runs GeocodeMarkedLocations for this list.
            GeocodeCommand.OverloadCommandAdapter(GeocodeMarkedLocations);
        }

        private void ReturnGeocoding()
        {
            // A list hidden after another list took the command leaves the command alone, so it
            // never restores the base adapter under the newer list.
            if (geocodingList != this)
                return;
            geocodingList = null;
            GeocodeCommand.RestoreBaseCommandAdapter();
        }

        private void GeocodeMarkedLocations(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Each selected row is geocoded and its binding refreshed when an ILocationCommand
                // service exists. The returned bool reports whether that location was geocoded.
                ActForSelectedItems(gridLocations, item =>
                {
                    bool geocoded = locationService.GeocodeLocation((Location)item);
                    GetService<ILocationCommand>()?.UpdateBindingForLocation((Location)item);
                    return geocoded;
                }, null);
            }
        }

        private void GridLocations_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Row index -1 is the header row and is ignored, as are rows not bound to a
                // Location.
                if (e.RowIndex >= 0 && gridLocations.Rows[e.RowIndex].DataBoundItem is Location location)
                    locationService.OnLocationSelected(location);
            }
        }

        /// <summary>
        /// AutoGenerateColumns is off, so only the six named properties appear as columns, each
        /// headed by its property name.
        /// </summary>
        private void InitializeComponent()
        {
            gridLocations = new DataGridView { Dock = DockStyle.Fill, Name = "gridLocations", AutoGenerateColumns = false, ReadOnly = true,
                                               AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect,
                                               AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            foreach (var property in new[] { "CustomName", "StreetHnr", "PostCode", "City", "Country", "GeocodedName" })
                gridLocations.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = property, HeaderText = property, Name = property });
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(646, 480);
            Controls.Add(gridLocations);
            FormBorderStyle = FormBorderStyle.None;
            Name = "DlgLocationList";
            ResumeLayout(false);
        }
    }
}
