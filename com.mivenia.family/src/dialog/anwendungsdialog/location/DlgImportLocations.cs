/*
 * Lets the user pick places from a location tree into a grid list and then import them into the
 * location database. ImportLocations shows an info text and runs the dialog inside a popup. On
 * Load the tree is read, and one ImportLocationReview is built per node into allReviews.
 * selectedReviews is the list the grid shows, and RebindGrid rebinds the grid after every change
 * from Refresh, the context menu or a delete. Tree and grid selections follow each other, guarded
 * by synchronizeGridSelection and by detaching handlers for a moment. Accept starts a worker that
 * hands the import back to the UI thread, which creates missing path parts, links parents and
 * records new places so that a cancel can remove them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing;

using com.mivenia.family.businessobjects.location;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.message;
using static com.mivenia.framework.gui.dialog.ControlState;

using com.mivenia.core;
using com.mivenia.family.service.picdb;

namespace com.mivenia.family.dialog.anwendungsdialog.location
{
    public class DlgImportLocations : SimpleDialog
    {
        /// <summary>
        /// Static, so it is shared by every instance of the dialog. ImportLocationsIntoDatabase
        /// assigns it for each run, and OnImportCancelled reads it to detach itself.
        /// </summary>
        private static IProgressControl progressControl;

        private static readonly ILog Log = LogManager.GetLogger(typeof(DlgImportLocations));
        /// <summary>
        /// Used to look up places by name, to add places during the import and to remove them again
        /// in OnImportCancelled.
        /// </summary>
        private readonly ILocationService locationService;
        /// <summary>
        /// Only used to call Rebind once the import has finished, so that the caller's list shows
        /// the new places.
        /// </summary>
        private readonly ListDialog locationListDialog;
        /// <summary>
        /// Accept starts this worker. Its DoWork hands the work straight back to the UI thread, and
        /// its completion re-enables Accept.
        /// </summary>
        private readonly BackgroundWorker importWorker = new BackgroundWorker();
        /// <summary>
        /// Is false only for the moment GridLocationsSelectionChanged sets the tree's selected
        /// node. While it is false, SelectGridRow returns without touching the grid.
        /// </summary>
        private bool synchronizeGridSelection = true;
        private readonly ToolTip toolTip = new ToolTip();

        /// <summary>
        /// These must match the DataPropertyName of the two grid columns, because the sort
        /// registration is keyed by property name.
        /// </summary>
        private const string LocationNameProperty = "LocationNameDB";
        private const string LocationPathProperty = "LocationPathDB";

        /// <summary>
        /// This operation name is passed to GridFormatter.ExecuteOperation.
        /// BusinessObjectOperationExecuted compares incoming events against it, so both sides have
        /// to use this same constant.
        /// </summary>
        private const string DeleteOperation = "delete";

        /// <summary>
        /// Voter name of this dialog's button states and its grid delete operation.
        /// </summary>
        private static class Authorization
        {
            /// <summary>
            /// Voter name passed to every Enablement.Vote call in this dialog.
            /// </summary>
            public const string StateEnabled = "DlgImportLocations";
            /// <summary>
            /// Aliases the delete operation, so the grid operation and the event filter use one
            /// value.
            /// </summary>
            public const string RightsDelete = DeleteOperation;
        }

        #region Vom WinForms Designer erstellt
        private System.ComponentModel.IContainer components;
        private Button buttonAccept;
        private Button buttonCancel;
        private SplitContainer splitContainer;
        private DataGridView gridLocations;
        private BindingSource bindingSourceLocations;
        private Button buttonRefresh;
        private GroupBox groupBoxLog;
        private Button buttonLoadToList;
        private PictureBox pictureBoxHideTree;
        private PictureBox pictureBoxShowTree;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem deleteItemMenu;
        private ToolStripMenuItem importItemMenu;
        private Button buttonRemove;
        private GroupBox groupBoxLocationTree;
        private TreeView treeLocations;
        private PictureBox pictureBoxHideLog;
        private PictureBox pictureBoxShowLog;
        private Label labelTotalCount;
        private Label labelTotal;
        private DataGridViewTextBoxColumn columnLocation;
        private DataGridViewTextBoxColumn columnPath;
        #endregion

        /// <summary>
        /// Built once on Load from the tree, and keyed by node text, so it holds at most one review
        /// per distinct name. Refresh and the context menu take review objects from here, so
        /// selectedReviews holds the same instances.
        /// </summary>
        private readonly Dictionary<String, ImportLocationReview> allReviews = new Dictionary<string, ImportLocationReview>();
        /// <summary>
        /// The grid's source. Every change to it is followed by RebindGrid, because the grid is
        /// bound to a wrapper built from this list, not to the list itself.
        /// </summary>
        private readonly List<ImportLocationReview> selectedReviews = new List<ImportLocationReview>();
        /// <summary>
        /// Holds only the places the current import run created. It is cleared at the start of each
        /// run and after a cancel has removed them.
        /// </summary>
        private readonly List<Location> addedLocations = new List<Location>();

        #region Construction

        /// <summary>
        /// Private, so instances come only from ImportLocations, which also disposes them.
        /// </summary>
        private DlgImportLocations(ILocationService service, ListDialog dlgLocationListService)
        {
            using(LogManager.GetTracer(Log))
            {
                InitializeComponent();

                locationService = service;
                locationListDialog = dlgLocationListService;
                // The default style is applied before MultiSelect is set below, so that setting is
                // the one that stays in effect.
                GridFormatter.ApplyDefaultGridStyle(gridLocations);
                // GridFormatter raises this event for every grid; the handler filters for this
                // grid and the delete operation, and Closing unsubscribes it so the closed dialog
                // is not kept alive or called.
                GridFormatter.BusinessObjectOperationExcuted += BusinessObjectOperationExecuted;

                // Both columns share the path sort method so rows sort the same way by name and by
                // path.
                GridFormatter.RegisterSortMethod(
                    typeof (SortableBindingList<ImportLocationReview>),
                    LocationNameProperty,
                    GridFormatter.CustomSortMethod.SortStrings);
                // This registration is for the path column; the one above covers the name column.
                GridFormatter.RegisterSortMethod(
                    typeof (SortableBindingList<ImportLocationReview>),
                    LocationPathProperty,
                    GridFormatter.CustomSortMethod.SortStrings);

                // Lets the remove button and the Delete key act on several rows at once.
                gridLocations.MultiSelect = true;

                // All data work waits for Load, so nothing reads the tree before the dialog is
                // about to show.
                Load += DlgImportLocationsLoad;
                Closing += DlgImportLocationsClosing;
            }
        }

        /// <summary>
        /// Shows the info text first, then runs the dialog inside an info panel popup and returns
        /// that popup's result.
        /// </summary>
        public static DialogResult ImportLocations(ILocationService service, ListDialog dlgLocationListService)
        {
            using(LogManager.GetTracer(Log))
            {
                // Disposing the dialog here also disposes its designer components once the popup
                // has returned.
                using(DlgImportLocations dialog = new DlgImportLocations(service, dlgLocationListService))
                {
                    // The array order fixes the roles: element 0 is the message box title and the
                    // remaining five make up the body.
                    string[] infoLines = new string[]
                                             {
                                                 ResourceManager.GetLabel("ImportLocationsInfoTitle"),
                                                 ResourceManager.GetLabel("ImportLocationsInfoText"),
                                                 ResourceManager.GetLabel("ImportLocationsInfoStep1"),
                                                 ResourceManager.GetLabel("ImportLocationsInfoStep2"),
                                                 ResourceManager.GetLabel("ImportLocationsInfoStep3"),
                                                 ResourceManager.GetLabel("ImportLocationsInfoNote")
                                             };
                    // Step 1 and step 2 are joined by a single line break, while every other pair
                    // is separated by a blank line.
                    MessageService.ShowInfoBoxPlain(infoLines[0],
                        infoLines[1] + Environment.NewLine + Environment.NewLine +
                        infoLines[2] + Environment.NewLine +
                        infoLines[3] + Environment.NewLine + Environment.NewLine +
                        infoLines[4] + Environment.NewLine + Environment.NewLine +
                        infoLines[5]);

                    // The popup wraps the dialog, and the method returns the popup's result rather
                    // than reading the dialog's own DialogResult.
                    InfoPanelPopup popup = new InfoPanelPopup(dialog, "ImportLocationsInfoPanel", "ImportLocationsInfoTitle", "ImportLocationsInfoText");
                    return popup.ShowDialog();
                }
            }
        }

        #endregion

        #region event handler
        private void DlgImportLocationsLoad(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                InitializeTexts();
                // The tree is filled before FillReviews because the reviews are built from its
                // nodes; FillReviews and the handlers below index Nodes[0], so they rely on the
                // tree having a root.
                Core.ReadLocationTree(ref this.treeLocations);
                
                FillReviews();

                // Only the Expand call is guarded here; FillReviews above already indexes
                // Nodes[0].
                if (this.treeLocations.Nodes.Count > 0)
                    this.treeLocations.Nodes[0].Expand();

                // Handlers are attached only after FillReviews, so building the reviews raises no
                // tree or grid selection events.
                this.gridLocations.KeyDown += GridLocationsKeyDown;
                this.treeLocations.AfterSelect += TreeLocationsAfterSelect;
                this.treeLocations.MouseUp += TreeLocationsMouseUp;
                this.gridLocations.SelectionChanged += GridLocationsSelectionChanged;

                // Removing each handler before adding it keeps a single subscription if Load runs
                // more than once.
                this.importWorker.DoWork -= ImportWorkerDoWork;
                this.importWorker.DoWork += ImportWorkerDoWork;
                // BackgroundWorker.CancelAsync throws InvalidOperationException unless this flag
                // is set, and CancelImport relies on it.
                this.importWorker.WorkerSupportsCancellation = true;
                this.importWorker.WorkerReportsProgress = true;
                this.importWorker.RunWorkerCompleted -= ImportWorkerCompleted;
                this.importWorker.RunWorkerCompleted += ImportWorkerCompleted;

                // Both buttons are voted on the selection count, so with no row selected at load
                // time they start disabled.
                Enablement.Vote(Authorization.StateEnabled, buttonRemove, 
                    gridLocations.SelectedRows.Count > 0);
                Enablement.Vote(Authorization.StateEnabled, buttonLoadToList, 
                    gridLocations.SelectedRows.Count > 0);
            }
        }
        private void DlgImportLocationsClosing(object sender, CancelEventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // GridFormatter's event is static, so without this the closed dialog would stay
                // referenced and keep receiving delete events.
                GridFormatter.BusinessObjectOperationExcuted -= BusinessObjectOperationExecuted;
            }
        }
        private void ImportWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // RunWorkerCompleted is raised when DoWork ends, whether it ran through, returned
                // early on cancel, or threw. This re-enables the Accept button that was disabled
                // when the import started.
                Enablement.Vote(Authorization.StateEnabled, buttonAccept, true);
            }
        }
        private void ImportWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // Runs on a thread-pool thread, which is why ThreadImportLocations first checks
                // InvokeRequired.
                ThreadImportLocations();
            }
        }
        #endregion

        #region Threads
        /// <summary>
        /// The worker thread re-enters this method on the UI thread through BeginInvoke and blocks
        /// on EndInvoke, so the whole import runs on the UI thread while the worker waits for it to
        /// end.
        /// </summary>
        private delegate void ThreadImportLocationsDelegate();
        private void ThreadImportLocations()
        {
            using(LogManager.GetTracer(Log))
            {
                // labelTotal only serves as a control created on the UI thread; any such control
                // would give the same answer.
                if (this.labelTotal.InvokeRequired)
                {
                    // On the second entry InvokeRequired is false, so the else branch runs the
                    // import on the UI thread.
                    IAsyncResult result2 = this.labelTotal.BeginInvoke(
                        new ThreadImportLocationsDelegate(ThreadImportLocations));
                    this.labelTotal.EndInvoke(result2);
                }
                else
                {
                    // Accept stays disabled until ImportWorkerCompleted votes it back on.
                    Enablement.Vote(Authorization.StateEnabled, buttonAccept, false);
                    ImportLocationsIntoDatabase();
                }
            }
        }
        #endregion

        #region DlgProgress
        private void CancelImport()
        {
            using(LogManager.GetTracer(Log))
            {
                // CancelAsync only sets CancellationPending, which the row loop in
                // ImportLocationsIntoDatabase checks before each row.
                if(this.importWorker.IsBusy == true)
                    this.importWorker.CancelAsync();
            }
        }


        /// <summary>
        /// Undoes the import by removing every place this run created, then empties the list so a
        /// later cancel removes nothing twice; the handler unsubscribes itself first so it runs
        /// once per progress control.
        /// </summary>
        private void OnImportCancelled()
        {
            using(LogManager.GetTracer(Log))
            {
                // The progress control is static and replaced on each import, so this handler
                // applies to the control of the latest run.
                progressControl.ProgressCancelled -= OnImportCancelled;
                // The second argument is passed as true for every removal. The list holds only new
                // places, so places that already existed before the import stay.
                foreach(Location toRemove in this.addedLocations)
                {
                    locationService.RemoveLocation(toRemove, true);
                }
                this.addedLocations.Clear();
            }
        }
        /// <summary>
        /// Rebinds the list dialog so the new places show up there before this dialog closes with
        /// OK.
        /// </summary>
        private void OnImportFinished()
        {
            using(LogManager.GetTracer(Log))
            {
                // The list dialog is rebound before the close, so the caller sees the new places
                // while this dialog closes with OK.
                locationListDialog.Rebind();
                this.DialogResult = DialogResult.OK;
                Close();
            }
        }

        #endregion

        #region private
        private void ImportLocationsIntoDatabase()
        {
            using(LogManager.GetTracer(Log))
            {
                // The step count is the number of grid rows, one PerformStep for each row bound to
                // a review.
                using(progressControl = MessageService.StartProgress(this, 40, this.gridLocations.Rows.Count))
                {
                    progressControl.Caption = ResourceManager.GetLabel("ProgressStartsImporting");
                    // The progress control calls back into CancelImport, which only signals the
                    // worker; the actual undo happens in OnImportCancelled.
                    progressControl.CancelMethod = CancelImport;
                    progressControl.ProgressFinished += OnImportFinished;
                    // Removing before adding keeps a single subscription if the import is started
                    // again on the same dialog.
                    progressControl.ProgressCancelled -= OnImportCancelled;
                    progressControl.ProgressCancelled += OnImportCancelled;
                    // Lets the progress display hide itself once it is done.
                    progressControl.AutoHide = true;
                    // Clears the previous run's list so a cancel can only undo places this run
                    // created.
                    this.addedLocations.Clear();

                    // Rows are visited in their current display order, so a sort in the grid
                    // changes the order of import and of the progress steps.
                    foreach(DataGridViewRow rowLocation in this.gridLocations.Rows)
                    {
                        // CancellationPending is set only by CancelImport through the progress
                        // control; leaving here keeps the places already added, and
                        // OnImportCancelled removes them.
                        if(this.importWorker.CancellationPending) return;

                        // Rows without a bound ReviewLocation object are skipped and do not
                        // advance the progress.
                        object dmodel = rowLocation.DataBoundItem;
                        if(dmodel != null)
                        {
                            ImportLocationReview positionView = dmodel as ImportLocationReview;
                            if(positionView != null)
                            {
                                // The joined path is only written to the log; the import itself
                                // uses the node chain built below.
                                string locationPathZDB = positionView.LocationPathDB;
                                
                                // The path runs from the place's node up to the top level, one
                                // part per node, so a name holding commas stays one part.
                                List<string> locations = new List<string>();
                                // Example: root > "Bayern" > "München" gives ["München",
                                // "Bayern"]; the loop stops at the root, so the root's text is
                                // never imported. FindNode returns the first depth-first match for
                                // the name.
                                for(TreeNode pathNode = FindNode(this.treeLocations.Nodes[0], positionView.LocationNameDB); pathNode != this.treeLocations.Nodes[0]; pathNode = pathNode.Parent)
                                    locations.Add(pathNode.Text);
                                // The step is taken before the row is imported, with the place
                                // name as the status text.
                                progressControl.PerformStep(positionView.LocationNameDB);

                                #region import locationPath

                                Log.Info("Import people from location: " + locationPathZDB);
                            
                                // Every part of the path is looked up by name, so one row also
                                // creates the ancestors that do not exist yet; a part that already
                                // exists gets its coordinates and images imported again rather
                                // than being added.
                                for(int i = 0; i < locations.Count; i++)
                                {
                                    // Matching is by trimmed name alone, so any existing place
                                    // with that name is treated as this path part, whatever its
                                    // parent.
                                    Location existLocation = locationService.LocationByCustomName(locations[i].Trim());
                                    if(existLocation != null)
                                    {
                                        Core.ImportLocationCoordinates(existLocation);
                                    }
                                    if(existLocation != null)
                                    {
                                        //kopieren der Location-Bilder auf die Datenbank
                                        Core.ImportLocationImages(existLocation, path => DatabaseImageTransfer.Register(GetService<IPersonService>().PictureService, path));
                                    }
                                    if(existLocation == null)
                                    {
                                        // Only places created here go into addedLocations, so a
                                        // cancelled import removes just those and leaves places
                                        // that existed before untouched.
                                        Location newLocation = com.mivenia.family.businessobjects.location.Location.FromUser(locations[i].Trim());
                                        // The flag is set before AddLocation, so the stored place
                                        // carries it from the start.
                                        newLocation.WasImportedFromMivenia = true;
                                        // Coordinates are set before the place is added, and
                                        // images are imported after, once the place is in the
                                        // service.
                                        Core.ImportLocationCoordinates(newLocation);
                                        locationService.AddLocation(newLocation);
                                        // The new place is recorded right after it is added, so a
                                        // cancel that comes after this row also removes it.
                                        this.addedLocations.Add(newLocation);
                                        Log.Info("Location " + locations[i] + " was added to list");

                                        #region movie/picture
                                        //kopieren der Location-Bilder auf die Datenbank
                                        Core.ImportLocationImages(newLocation, path => DatabaseImageTransfer.Register(GetService<IPersonService>().PictureService, path));
                                        #endregion
                                    }
                                }

                                #endregion

                                #region DB Parent

                                //iterate from first to penultimate to select the parents
                                for(int i = 0; i < locations.Count - 1; i++)
                                {
                                    //get the node name
                                    string node = locations[i].Trim();
                                    //get the parents node name
                                    string parent = locations[i + 1].Trim();

                                    // Both lookups depend on the first loop having created every
                                    // part of the path, so it has to run before this one.
                                    Location nodeLocation = locationService.LocationByCustomName(node);
                                    // With ["München", "Bayern"] a single pass runs: "München"
                                    // gets "Bayern" as parent. The last entry, just below the
                                    // root, is given no parent by this loop.
                                    Location parentLocation = locationService.LocationByCustomName(parent);

                                    //set the new parent
                                    nodeLocation.ParentLocation = parentLocation;
                                }

                                #endregion
                            }
                        }
                    }
                }
            }
        }
        private void TreeLocationsAfterSelect(object sender, TreeViewEventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // This handler runs both for a user click and for GridLocationsSelectionChanged
                // setting the node; in the second case the flag makes SelectGridRow return.
                this.SelectNodeInGrid(e.Node);
            }
        }
        /// <summary>
        /// Right click selects the node under the pointer before the menu opens, because the menu
        /// items act on the selected node.
        /// </summary>
        private void TreeLocationsMouseUp(object sender, MouseEventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // Left clicks fall through to the TreeView's own selection handling.
                if(e.Button != MouseButtons.Right) return;

                Point pos = new Point(e.X, e.Y);
                TreeNode node = this.treeLocations.GetNodeAt(pos);
                // A right click on empty space shows no menu.
                if(node == null) return;

                // Setting SelectedNode raises AfterSelect, so the grid follows the right-clicked
                // node as well.
                this.treeLocations.SelectedNode = node;
                this.contextMenu.Show(this.treeLocations, pos);
            }
        }
        private void GridLocationsSelectionChanged(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                DataGridView gridView = sender as DataGridView;
                // The assertion reports the failed cast, and the return below keeps the handler
                // from going on with a null grid.
                Assert.AssertNotNull(gridView, Resource.dallaNorStringResources.CommunicationError);

                if(gridView == null) return;

                // Remove follows the selection count, while Accept and LoadToList follow the row
                // count in RebindGrid.
                Enablement.Vote(Authorization.StateEnabled, this.buttonRemove,
                    gridLocations.SelectedRows.Count > 0);

                // Only the first selected row drives the tree, so with several rows selected the
                // tree shows one of them.
                if(this.gridLocations.SelectedRows.Count == 0) return;
                ImportLocationReview positionView = gridView.SelectedRows[0].DataBoundItem as ImportLocationReview;
                if(positionView == null) return;
                // Grid names come from tree nodes, but a null result still leaves the tree
                // selection unchanged.
                TreeNode node = FindNode(this.treeLocations.Nodes[0], positionView.LocationNameDB);
                if(node != null)
                {
                    // Selecting a tree node raises AfterSelect, which would select the grid row
                    // again; the flag makes SelectGridRow skip that round trip.
                    this.synchronizeGridSelection = false;
                    this.treeLocations.SelectedNode = node;
                    this.synchronizeGridSelection = true;
                }
            }
        }
        /// <summary>
        /// Puts every review from the tree back into the list, replacing whatever the user had
        /// chosen.
        /// </summary>
        private void ButtonRefreshClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // The list is refilled in the dictionary's enumeration order, which the grid shows
                // until the user sorts.
                this.selectedReviews.Clear();
                foreach(ImportLocationReview q in this.allReviews.Values)
                {
                    this.selectedReviews.Add(q);
                }
                this.RebindGrid();
            }
        }
        private void ButtonLoadToListClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // Empties the list and rebinds. With no rows left, RebindGrid disables Accept and
                // this button.
                this.selectedReviews.Clear();
                this.RebindGrid();
            }
        }
        private void ButtonAcceptClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                #region runWorker
                // Returns at once; the import itself runs through ImportWorkerDoWork and
                // ThreadImportLocations.
                this.importWorker.RunWorkerAsync();
                #endregion
            }
        }
        private void ButtonCancelClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // The designer also sets DialogResult.Cancel on this button, so the result is
                // Cancel either way before the close.
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }
        private void ButtonRemoveClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // GridFormatter performs the delete; the matching removal from selectedReviews
                // happens in BusinessObjectOperationExecuted, which it raises.
                GridFormatter.ExecuteOperation(this.gridLocations , Authorization.RightsDelete);
            }
        }
        private static void GridLocationsKeyDown(object sender, KeyEventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // Only the Delete key is handled; other keys keep their default grid behaviour.
                if(e.KeyCode == Keys.Delete) DeleteSelectedRows(sender);
            }
        }
        /// <summary>
        /// Adds the selected node and all its descendants, skipping the root and names already in
        /// the list, so importing a subtree twice adds no duplicates.
        /// </summary>
        private void ImportItemMenuClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // SelectedNode is the node set by the right click in TreeLocationsMouseUp just
                // before the menu opened.
                foreach(TreeNode node in GetNodes(this.treeLocations.SelectedNode))
                {
                    if(node != this.treeLocations.Nodes[0])
                    {
                        // Only nodes with a review are added, which matters when names repeat in
                        // the tree.
                        if(this.allReviews.ContainsKey(node.Text))
                        {
                            ImportLocationReview review = this.allReviews[node.Text];
                            if(!this.selectedReviews.Contains(review))
                                this.selectedReviews.Add(review);
                        }
                    }
                }

                this.RebindGrid();
            }
        }
        /// <summary>
        /// Removes the selected node and all its descendants from the list; names not in the list
        /// are ignored.
        /// </summary>
        private void DeleteItemMenuClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                foreach(TreeNode node in GetNodes(this.treeLocations.SelectedNode))
                {
                    if(node != this.treeLocations.Nodes[0])
                    {
                        if(this.allReviews.ContainsKey(node.Text))
                        {
                            ImportLocationReview review = this.allReviews[node.Text];
                            // The existing comment's "names not in the list are ignored" covers
                            // both missing reviews and reviews not in selectedReviews.
                            if(this.selectedReviews.Contains(review))
                                this.selectedReviews.Remove(review);
                        }
                    }
                }

                this.RebindGrid();
            }
        }
        private void HideTreeClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // The show-tree icon sits in Panel2, so it stays visible while Panel1 is
                // collapsed.
                this.splitContainer.Panel1Collapsed = true;
                this.pictureBoxHideTree.Visible = false;
                this.pictureBoxShowTree.Visible = true;
            }
        }
        private void ShowTreeClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // The panel is expanded last, after the icons have been swapped back.
                this.pictureBoxHideTree.Visible = true;
                this.pictureBoxShowTree.Visible = false;
                this.splitContainer.Panel1Collapsed = false;
            }
        }
        private void HideLogClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                // The show-log icon sits in Panel1, so it stays reachable while Panel2 is
                // collapsed.
                this.splitContainer.Panel2Collapsed = true;
                this.pictureBoxHideLog.Visible = false;
                this.pictureBoxShowLog.Visible = true;
            }
        }
        private void ShowLogClick(object sender, EventArgs e)
        {
            using(LogManager.GetTracer(Log))
            {
                this.pictureBoxHideLog.Visible = true;
                this.pictureBoxShowLog.Visible = false;
                this.splitContainer.Panel2Collapsed = false;
            }
        }
        #endregion

        #region Helper
        private void SelectNodeInGrid(TreeNode selectedNode)
        {
            using(LogManager.GetTracer(Log))
            {
                // The root has no review unless another node shares its text, so selecting the
                // root changes nothing in the grid.
                if(this.allReviews.ContainsKey(selectedNode.Text))
                {
                    SelectGridRow(selectedNode.Text);
                }
            }
        }
        /// <summary>
        /// Selects every row whose name matches and clears the others, with SelectionChanged
        /// detached so the tree is not re-synchronized from this change.
        /// </summary>
        private void SelectGridRow(string s)
        {
            using(LogManager.GetTracer(Log))
            {
                if(!this.synchronizeGridSelection) return;
                // Detached so the row changes below do not send the selection back to the tree.
                this.gridLocations.SelectionChanged -= GridLocationsSelectionChanged;

                foreach(DataGridViewRow row in this.gridLocations.Rows)
                {
                    ImportLocationReview review = row.DataBoundItem as ImportLocationReview;
                    if(review != null && review.LocationNameDB == s)
                    {
                        // If several rows match, each one scrolls into view in turn, and the last
                        // match stays at the top.
                        this.gridLocations.FirstDisplayedScrollingRowIndex = row.Index;
                        this.gridLocations.Rows[row.Index].Selected = true;
                    }
                    else
                    {
                        // Every non-matching row is deselected, so a multi-selection collapses to
                        // the matching rows.
                        this.gridLocations.Rows[row.Index].Selected = false;
                    }
                }

                // Reattached after every row is set, so later user selections drive the tree
                // again.
                this.gridLocations.SelectionChanged += GridLocationsSelectionChanged;
            }
        }
#pragma warning disable CA1822 // Mark members as static
        /// <summary>
        /// Detaches SelectionChanged while the data source is swapped so the rebind does not move
        /// the tree selection.
        /// </summary>
        private void RebindGrid()
#pragma warning restore CA1822 // Mark members as static
        {
            using(LogManager.GetTracer(Log))
            {
                this.gridLocations.SelectionChanged -= GridLocationsSelectionChanged;
                // Setting null first makes the grid take a fresh list even when selectedReviews is
                // the same instance.
                this.gridLocations.DataSource = null;
                // The grid receives a sortable wrapper built from selectedReviews.
                this.gridLocations.DataSource = SortableBindingList<ImportLocationReview>.GetList(selectedReviews);
                this.gridLocations.SelectionChanged += GridLocationsSelectionChanged;
                // The invariant culture keeps the count free of culture-specific formatting.
                this.labelTotalCount.Text = selectedReviews.Count.ToString(CultureInfo.InvariantCulture);
                // Accept and load-to-list are only enabled while the grid has rows, so an empty
                // list cannot start an import.
                Enablement.Vote(Authorization.StateEnabled, buttonLoadToList, 
                    gridLocations.Rows.Count > 0);
                Enablement.Vote(Authorization.StateEnabled, buttonAccept, 
                    gridLocations.Rows.Count > 0);
            }
        }
        /// <summary>
        /// Builds one review per node below the root, keyed by node text; nodes with the same text
        /// overwrite each other, so the last one in depth-first order wins.
        /// </summary>
        private void FillReviews()
        {
            using(LogManager.GetTracer(Log))
            {
                // GetNodes includes the root, and the check below skips it.
                foreach(TreeNode node in GetNodes(this.treeLocations.Nodes[0]))
                {
                    if(node != this.treeLocations.Nodes[0])
                    {
                        ImportLocationReview review = new ImportLocationReview
                                                          {
                                                              LocationNameDB = node.Text, 
                                                              LocationPathDB = BuildLocationPath(node,this.treeLocations.Nodes[0])
                                                          };
                        // The indexer is used instead of Add, so a repeated name overwrites the
                        // earlier entry rather than throwing.
                        this.allReviews[node.Text] = review;
                    }
                }
            }
        }
        /// <summary>
        /// Walks up to just below the root and joins names with ", " from the node to the top, e.g.
        /// node "Town" under "County" under root gives "Town, County"; the root itself is never
        /// part of the path.
        /// </summary>
        private static string BuildLocationPath(TreeNode node, TreeNode root)
        {
            // The recursion goes as deep as the node's level below the root, and a node directly
            // under the root returns just its own text.
            if(node.Parent != null && node.Parent != root)
                return node.Text + ", " + BuildLocationPath(node.Parent, root);
            return node.Text;
        }
        /// <summary>
        /// Returns the node and all its descendants depth-first, the node first; FindNodes already
        /// adds the start node, so the Contains check never adds it again.
        /// </summary>
        public static List<TreeNode> GetNodes(TreeNode node)
        {
            // The result includes the start node, followed by its subtree in pre-order.
            List<TreeNode> nodes = new List<TreeNode>();

            FindNodes(node, nodes);
            if (!nodes.Contains(node))
                nodes.Add(node);
            return nodes;
        }

        public static void FindNodes(TreeNode node, List<TreeNode> nodes)
        {
            // The parent is added before its children, which gives pre-order.
            nodes.Add(node);
            foreach (TreeNode child in node.Nodes)
                FindNodes(child, nodes);
        }

        /// <summary>
        /// Depth-first search that returns the first node whose text matches exactly, or null.
        /// </summary>
        private static TreeNode FindNode(TreeNode nStart, string text)
        {
            using(LogManager.GetTracer(Log))
            {
                // The comparison is exact and case-sensitive, and the start node itself is checked
                // first.
                if(nStart.Text == text) return nStart;
                foreach(TreeNode n in nStart.Nodes)
                {
                    TreeNode nRef = FindNode(n, text);
                    if(nRef != null) return nRef;
                }
                return null;
            }
        }
#pragma warning disable CA1822 // Mark members as static
        private void InitializeTexts()
#pragma warning restore CA1822 // Mark members as static
        {
            using(LogManager.GetTracer(Log))
            {
                // Lets tooltips show even when the dialog is not the active window.
                this.toolTip.ShowAlways = true;
                this.treeLocations.HelpText(ResourceManager.GetLabel("HelpTextLocationTree"));
                this.pictureBoxShowTree.HelpText(ResourceManager.GetLabel("HelpTextShowLog"));
                this.pictureBoxHideLog.HelpText(ResourceManager.GetLabel("HelpTextShowTree"));
                this.pictureBoxHideTree.HelpText(ResourceManager.GetLabel("HelpTextHideLog"));
                this.pictureBoxShowLog.HelpText(ResourceManager.GetLabel("HelpTextShowLog"));
                this.buttonCancel.HelpText(ResourceManager.GetLabel("HelpTextCancel"));
                this.buttonRefresh.HelpText(ResourceManager.GetLabel("HelpTextRefresh"));
                this.buttonLoadToList.HelpText(ResourceManager.GetLabel("HelpTextLoadToList"));
                this.buttonRemove.HelpText(ResourceManager.GetLabel("HelpTextDelete"));
                this.buttonAccept.HelpText(ResourceManager.GetLabel("HelpTextAccept"));
                // Columns are addressed by index; 0 is the name column and 1 is the path column,
                // following the designer's AddRange order.
                this.gridLocations.Columns[0].HelpText(ResourceManager.GetLabel("HelpTextLocation"));
                this.gridLocations.Columns[1].HelpText(ResourceManager.GetLabel("HelpTextPlace"));
                this.groupBoxLocationTree.Text = ResourceManager.GetLabel("GroupLocationTree");
                this.groupBoxLocationTree.Text = ResourceManager.GetLabel("GroupPathLocation");
                this.columnLocation.HeaderText = ResourceManager.GetLabel("HelpTextLocation");
                this.columnPath.HeaderText = ResourceManager.GetLabel("Place");
                this.buttonCancel.Text = ResourceManager.GetLabel("Cancel");
                this.buttonRefresh.Text = ResourceManager.GetLabel("Refresh");
                this.buttonLoadToList.Text = ResourceManager.GetLabel("LoadToList");
                this.buttonRemove.Text = ResourceManager.GetLabel("MenuDelete");
                this.buttonAccept.Text = ResourceManager.GetLabel("Accept");
            }
        }
		#endregion

        /// <summary>
        /// Remembers the current row index so the cursor stays at the same position after the
        /// delete, or stays unset if fewer rows remain.
        /// </summary>
        private static void DeleteSelectedRows(object sender)
        {
            using(LogManager.GetTracer(Log))
            {
                DataGridView grid = sender as DataGridView;

                Assert.AssertNotNull(grid, Resource.dallaNorStringResources.CommunicationError);

                if(grid == null) return;

                #region currentRow
                // Defaults to 0 when there is no current row.
                int currentRowIndex = 0;

                if(grid.CurrentRow != null)
                    currentRowIndex = grid.CurrentRow.Index;
                #endregion

                GridFormatter.ExecuteOperation(grid, Authorization.RightsDelete);

                // Example: with 5 rows and current index 3, one delete leaves 4 rows, and index 3
                // (the row after the deleted one) becomes current. If index 4 was current, no cell
                // is set.
                if(grid.Rows.Count > currentRowIndex)
                    grid.CurrentCell = grid.Rows[currentRowIndex].Cells[0];
            }
        }

        /// <summary>
        /// Keeps selectedReviews in step with rows deleted through GridFormatter, since the grid is
        /// rebound from that list and would otherwise bring them back.
        /// </summary>
        private void BusinessObjectOperationExecuted(object[] businessObjects, string operation, object sender)
        {
            using(LogManager.GetTracer(Log))
            {
                DataGridView grid = sender as DataGridView;

                Assert.AssertNotNull(grid, Resource.dallaNorStringResources.CommunicationError);

                if(grid == null) return;

                // The event is static and shared by all grids, so events from other grids are
                // ignored here.
                if(!ReferenceEquals(grid, this.gridLocations)) return;
                // Only the delete operation changes the list; other operations on this grid pass
                // through.
                if(operation != Authorization.RightsDelete) return;

                foreach(object o in businessObjects)
                {
                    ImportLocationReview positionView = o as ImportLocationReview;
                    if(positionView != null)
                    {
                        this.selectedReviews.Remove(positionView);
                    }
                    else
                    {
                        // An object of another type is logged and skipped, and the remaining
                        // objects are still processed.
                        Log.Error(Resource.dallaNorStringResources.DlgKategorieversion_GKO_Execute_WrongObjectType);
                    }
                }

                // Rebinds once after all removals, so the count label and button states reflect
                // the new list.
                this.RebindGrid();
            }
        }

        /// <summary>
        /// In simulation mode it only reports that help is available, and shows nothing.
        /// </summary>
        public override bool RequestHelp(bool simulation)
        {
            #region Help
            // The help page is opened only when this is not a simulation.
            if(!simulation)
            {
                DialogBase.ShowOnlineHelp("13.4.3.5_Haeufigkeit_der_Lokationen_in_der_Datenbank_anzeigen.htm");
            }
            #endregion
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                // The designer components include the binding source and the context menu, which
                // are created with this container.
                if(this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Designer layout: the tree and its hide-log and show-log icons sit in the upper split
        /// panel, and the grid, totals and tree icons in the lower one. Accept and Remove start
        /// disabled, and the grid is read-only with no user-added rows and columns bound to
        /// LocationNameDB and LocationPathDB.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(DlgImportLocations));
            this.buttonAccept = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.groupBoxLocationTree = new System.Windows.Forms.GroupBox();
            this.treeLocations = new System.Windows.Forms.TreeView();
            this.pictureBoxHideLog = new System.Windows.Forms.PictureBox();
            this.pictureBoxShowLog = new System.Windows.Forms.PictureBox();
            this.pictureBoxShowTree = new System.Windows.Forms.PictureBox();
            this.pictureBoxHideTree = new System.Windows.Forms.PictureBox();
            this.groupBoxLog = new System.Windows.Forms.GroupBox();
            this.labelTotalCount = new System.Windows.Forms.Label();
            this.labelTotal = new System.Windows.Forms.Label();
            this.gridLocations = new System.Windows.Forms.DataGridView();
            this.columnLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSourceLocations = new System.Windows.Forms.BindingSource(this.components);
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.buttonLoadToList = new System.Windows.Forms.Button();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.importItemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteItemMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.groupBoxLocationTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHideLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowTree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHideTree)).BeginInit();
            this.groupBoxLog.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLocations)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceLocations)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonAccept
            // 
            this.buttonAccept.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAccept.Enabled = false;
            this.buttonAccept.Location = new System.Drawing.Point(596, 482);
            this.buttonAccept.Name = "buttonAccept";
            this.buttonAccept.Size = new System.Drawing.Size(127, 23);
            this.buttonAccept.TabIndex = 1;
            this.buttonAccept.Text = "Accept";
            this.buttonAccept.UseVisualStyleBackColor = true;
            this.buttonAccept.Click += new System.EventHandler(this.ButtonAcceptClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(12, 482);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(127, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer.ForeColor = System.Drawing.SystemColors.Control;
            this.splitContainer.Location = new System.Drawing.Point(12, 4);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.groupBoxLocationTree);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxHideLog);
            this.splitContainer.Panel1.Controls.Add(this.pictureBoxShowLog);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer.Panel2.Controls.Add(this.pictureBoxShowTree);
            this.splitContainer.Panel2.Controls.Add(this.pictureBoxHideTree);
            this.splitContainer.Panel2.Controls.Add(this.groupBoxLog);
            this.splitContainer.Size = new System.Drawing.Size(713, 472);
            this.splitContainer.SplitterDistance = 255;
            this.splitContainer.SplitterWidth = 6;
            this.splitContainer.TabIndex = 3;
            // 
            // groupBoxLocationTree
            // 
            this.groupBoxLocationTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxLocationTree.Controls.Add(this.treeLocations);
            this.groupBoxLocationTree.Location = new System.Drawing.Point(5, 3);
            this.groupBoxLocationTree.Name = "groupBoxLocationTree";
            this.groupBoxLocationTree.Size = new System.Drawing.Size(705, 238);
            this.groupBoxLocationTree.TabIndex = 2;
            this.groupBoxLocationTree.TabStop = false;
            this.groupBoxLocationTree.Text = "Path location";
            // 
            // treeLocations
            // 
            this.treeLocations.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeLocations.HideSelection = false;
            this.treeLocations.Location = new System.Drawing.Point(3, 16);
            this.treeLocations.Name = "treeLocations";
            this.treeLocations.Size = new System.Drawing.Size(699, 219);
            this.treeLocations.TabIndex = 0;
            // 
            // pictureBoxHideLog
            // 
            this.pictureBoxHideLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxHideLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxHideLog.Image = global::com.mivenia.family.Properties.Resources.SplitterT2B;
            this.pictureBoxHideLog.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxHideLog.InitialImage")));
            this.pictureBoxHideLog.Location = new System.Drawing.Point(3, 243);
            this.pictureBoxHideLog.Name = "pictureBoxHideLog";
            this.pictureBoxHideLog.Size = new System.Drawing.Size(348, 10);
            this.pictureBoxHideLog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxHideLog.TabIndex = 13;
            this.pictureBoxHideLog.TabStop = false;
            this.pictureBoxHideLog.Click += new System.EventHandler(this.HideLogClick);
            // 
            // pictureBoxShowLog
            // 
            this.pictureBoxShowLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxShowLog.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxShowLog.Image = global::com.mivenia.family.Properties.Resources.SplitterB2T;
            this.pictureBoxShowLog.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxShowLog.InitialImage")));
            this.pictureBoxShowLog.Location = new System.Drawing.Point(3, 242);
            this.pictureBoxShowLog.Name = "pictureBoxShowLog";
            this.pictureBoxShowLog.Size = new System.Drawing.Size(348, 10);
            this.pictureBoxShowLog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxShowLog.TabIndex = 12;
            this.pictureBoxShowLog.TabStop = false;
            this.pictureBoxShowLog.Visible = false;
            this.pictureBoxShowLog.Click += new System.EventHandler(this.ShowLogClick);
            // 
            // pictureBoxShowTree
            // 
            this.pictureBoxShowTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxShowTree.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxShowTree.Image = global::com.mivenia.family.Properties.Resources.SplitterT2B;
            this.pictureBoxShowTree.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxShowTree.InitialImage")));
            this.pictureBoxShowTree.Location = new System.Drawing.Point(359, 2);
            this.pictureBoxShowTree.Name = "pictureBoxShowTree";
            this.pictureBoxShowTree.Size = new System.Drawing.Size(348, 10);
            this.pictureBoxShowTree.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxShowTree.TabIndex = 12;
            this.pictureBoxShowTree.TabStop = false;
            this.pictureBoxShowTree.Visible = false;
            this.pictureBoxShowTree.Click += new System.EventHandler(this.ShowTreeClick);
            // 
            // pictureBoxHideTree
            // 
            this.pictureBoxHideTree.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxHideTree.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxHideTree.Image = global::com.mivenia.family.Properties.Resources.SplitterB2T;
            this.pictureBoxHideTree.InitialImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxHideTree.InitialImage")));
            this.pictureBoxHideTree.Location = new System.Drawing.Point(359, 2);
            this.pictureBoxHideTree.Name = "pictureBoxHideTree";
            this.pictureBoxHideTree.Size = new System.Drawing.Size(348, 10);
            this.pictureBoxHideTree.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxHideTree.TabIndex = 11;
            this.pictureBoxHideTree.TabStop = false;
            this.pictureBoxHideTree.Click += new System.EventHandler(this.HideTreeClick);
            // 
            // groupBoxLog
            // 
            this.groupBoxLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxLog.Controls.Add(this.labelTotalCount);
            this.groupBoxLog.Controls.Add(this.labelTotal);
            this.groupBoxLog.Controls.Add(this.gridLocations);
            this.groupBoxLog.Location = new System.Drawing.Point(0, 18);
            this.groupBoxLog.Name = "groupBoxLog";
            this.groupBoxLog.Size = new System.Drawing.Size(710, 190);
            this.groupBoxLog.TabIndex = 1;
            this.groupBoxLog.TabStop = false;
            this.groupBoxLog.Text = "Log";
            // 
            // labelTotalCount
            // 
            this.labelTotalCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTotalCount.AutoSize = true;
            this.labelTotalCount.ForeColor = System.Drawing.SystemColors.MenuText;
            this.labelTotalCount.Location = new System.Drawing.Point(123, 174);
            this.labelTotalCount.Name = "labelTotalCount";
            this.labelTotalCount.Size = new System.Drawing.Size(16, 13);
            this.labelTotalCount.TabIndex = 2;
            this.labelTotalCount.Text = "0";
            // 
            // labelTotal
            // 
            this.labelTotal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelTotal.AutoSize = true;
            this.labelTotal.ForeColor = System.Drawing.SystemColors.MenuText;
            this.labelTotal.Location = new System.Drawing.Point(6, 174);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Size = new System.Drawing.Size(111, 13);
            this.labelTotal.TabIndex = 1;
            this.labelTotal.Text = "Import lokations total:";
            // 
            // gridLocations
            // 
            this.gridLocations.AllowUserToAddRows = false;
            this.gridLocations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridLocations.AutoGenerateColumns = false;
            this.gridLocations.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLocations.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnLocation,
            this.columnPath});
            this.gridLocations.DataSource = this.bindingSourceLocations;
            this.gridLocations.Location = new System.Drawing.Point(3, 19);
            this.gridLocations.Name = "gridLocations";
            this.gridLocations.ReadOnly = true;
            this.gridLocations.Size = new System.Drawing.Size(704, 143);
            this.gridLocations.TabIndex = 0;
            // 
            // columnLocation
            // 
            this.columnLocation.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.columnLocation.DataPropertyName = "LocationNameDB";
            this.columnLocation.HeaderText = "Location:";
            this.columnLocation.Name = "columnLocation";
            this.columnLocation.ReadOnly = true;
            this.columnLocation.Width = 72;
            // 
            // columnPath
            // 
            this.columnPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.columnPath.DataPropertyName = "LocationPathDB";
            this.columnPath.HeaderText = "path of place of lokation.";
            this.columnPath.Name = "columnPath";
            this.columnPath.ReadOnly = true;
            // 
            // bindingSourceLocations
            // 
            this.bindingSourceLocations.DataSource = typeof(com.mivenia.family.dialog.anwendungsdialog.location.ImportLocationReview);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.Location = new System.Drawing.Point(197, 482);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(127, 23);
            this.buttonRefresh.TabIndex = 5;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.ButtonRefreshClick);
            // 
            // buttonLoadToList
            // 
            this.buttonLoadToList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonLoadToList.Location = new System.Drawing.Point(330, 482);
            this.buttonLoadToList.Name = "buttonLoadToList";
            this.buttonLoadToList.Size = new System.Drawing.Size(127, 23);
            this.buttonLoadToList.TabIndex = 6;
            this.buttonLoadToList.Text = "Load to list";
            this.buttonLoadToList.UseVisualStyleBackColor = true;
            this.buttonLoadToList.Click += new System.EventHandler(this.ButtonLoadToListClick);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importItemMenu,
            this.deleteItemMenu});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(169, 48);
            // 
            // importItemMenu
            // 
            this.importItemMenu.Image = global::com.mivenia.family.Properties.Resources.Import_16;
            this.importItemMenu.Name = "importItemMenu";
            this.importItemMenu.Size = new System.Drawing.Size(168, 22);
            this.importItemMenu.Text = "Import";
            this.importItemMenu.Click += new System.EventHandler(this.ImportItemMenuClick);
            // 
            // deleteItemMenu
            // 
            this.deleteItemMenu.Image = global::com.mivenia.family.Properties.Resources.Delete;
            this.deleteItemMenu.Name = "deleteItemMenu";
            this.deleteItemMenu.Size = new System.Drawing.Size(168, 22);
            this.deleteItemMenu.Text = "Delete";
            this.deleteItemMenu.Click += new System.EventHandler(this.DeleteItemMenuClick);
            // 
            // buttonRemove
            // 
            this.buttonRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRemove.Enabled = false;
            this.buttonRemove.Location = new System.Drawing.Point(463, 482);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(127, 23);
            this.buttonRemove.TabIndex = 7;
            this.buttonRemove.Text = "Remove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.ButtonRemoveClick);
            // 
            // DlgImportLocations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(737, 514);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonLoadToList);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.buttonAccept);
            this.Controls.Add(this.buttonCancel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "DlgImportLocations";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Location list";
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.groupBoxLocationTree.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHideLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShowTree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxHideTree)).EndInit();
            this.groupBoxLog.ResumeLayout(false);
            this.groupBoxLog.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLocations)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceLocations)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
