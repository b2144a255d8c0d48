using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.service;

namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    /// <summary>
    /// List of all locations; a double click selects the location, which opens it in the location
    /// dialog. Registered as the main window's ListDialog, so an import refreshes it.
    /// </summary>
    public class DlgLocationList : ListDialog
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(DlgLocationList));

        private ILocationService locationService;
        private DataGridView gridLocations;

        public DlgLocationList()
        {
            using (LogManager.GetTracer(log))
            {
                InitializeComponent();
                Load += DlgLocationList_Load;
                DialogShown += Rebind;
            }
        }

        private void DlgLocationList_Load(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                locationService = GetService<ILocationService>();
                DialogManagerBase.Instanz.MainDialog?.RegisterService<ListDialog>(this);
                GridFormatter.ApplyDefaultGridStyle(gridLocations);
                gridLocations.CellDoubleClick += GridLocations_CellDoubleClick;
            }
        }

        public override void Rebind()
        {
            using (LogManager.GetTracer(log))
            {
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

        private void GridLocations_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (e.RowIndex >= 0 && gridLocations.Rows[e.RowIndex].DataBoundItem is Location location)
                    locationService.OnLocationSelected(location);
            }
        }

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
