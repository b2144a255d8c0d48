/*
 * Shows a list of LocationReview entries in a grid so the user can review, filter and drop places
 * before they are processed, in one of two modes chosen by removeFromDatabase. The static
 * ReviewExportedLocations entry point wraps a new instance in an InfoPanelPopup, shows it modally,
 * and leaves the outcome in the static Blacklist and counter properties. The caller's list is the
 * single source of data. Delete requests go to GridFormatter with CMD_DELETE, and the resulting
 * delete event is handled here by removing each entry from that list, recounting and rebuilding
 * the filtered grid. Texts and the first binding wait for the Load event, and Closing detaches the
 * handler from the static event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using com.mivenia.core;
using com.mivenia.family.businessobjects.location;
using com.mivenia.framework.common;
using com.mivenia.framework.common.collections;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using ControlState = com.mivenia.framework.gui.dialog.ControlState;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.message.xmessagebox;

#pragma warning disable 1591

namespace com.mivenia.family.dialog.anwendungsdialog.location.eximp
{
	/// <summary>
	/// Review dialog for places before synchronisation. Callers use the static entry points and
	/// then read the static Blacklist and counters, which keep the state of the last dialog shown.
	/// </summary>
	public class DlgReviewExportedLocations : SimpleDialog
	{
		#region private Att.
		/// <summary>
		/// Operation name sent to GridFormatter.ExecuteOperation and compared in
		/// OnBusinessObjectOperationExecuted; both sides must use the same string or deletions are
		/// ignored.
		/// </summary>
		private const String CMD_DELETE = "delete";
		public const String OperationNeuanlage = "Neuanlage";
		public const String OperationAenderung = "Ändeurng";
		/// <summary>
		/// Sort keys registered in the static constructor; each one also serves as the Name and
		/// DataPropertyName of a grid column in InitializeComponent.
		/// </summary>
		private const String cSortCustomName = "CustomName";
		private const String cSortAdrStr = "CustomPath";
		private const String cSortPlace = "Place";
		private const String cSortPostalCode = "PostalCode";
		private const String cSortAdminZone1 = "AdminZone1";
		private const String cSortCountry = "Country";
		private const String cSortCenterCoordinate = "CenterCoordinate";
		/// <summary>
		/// First argument to every ControlState visibility and enablement vote in this dialog.
		/// </summary>
		private const String cceReadOnly = "DlgReviewExportedLocations";
		/// <summary>
		/// Resource keys passed to InfoPanelPopup as title, header and footer.
		/// </summary>
		private const String cTitle = "ReviewExportedLocationsTitle";
		private const String cRemoveInfoHeader = "ReviewExportedLocationsRemoveInfoHeader";
		private const String cActualizeInfoContent = "ReviewExportedLocationsActualizeInfoContent";
		private const String cOkDesc = "ReviewExportedLocationsOkDesc";
		private const String cActualizeInfoFooter = "ReviewExportedLocationsActualizeInfoFooter";
		/// <summary>
		/// Assertion message used when an event sender cannot be cast to DataGridView.
		/// </summary>
		private const String _ERROR_INVALIDCAST = "sender is not a DataGridView";

		private static readonly ILog log = LogManager.GetLogger(typeof(DlgReviewExportedLocations));

		/// <summary>
		/// Holds the caller's list by reference, so removals and the reorder in OnApplyClick change
		/// the caller's list as well.
		/// </summary>
		private readonly List<LocationReview> _sourceList; // the sorce list


		/// <summary>
		/// Mirrors _chkNew.Checked; CreateBindingList and FilterLocations both read it.
		/// </summary>
		private bool _showNewEntries; // true, if the form's filter displays the entries that do not exist in the current mivenia instance
		/// <summary>
		/// Mirrors _chkImported.Checked and is read by the same two methods.
		/// </summary>
		private bool _showImportedEntries; // true, if the form's filter displays the entries that were imported from mivenia
		/// <summary>
		/// Fixed for the dialog's lifetime; it also switches the texts, the title, the Apply button
		/// and the path taken in OnExecuteClick.
		/// </summary>
		private readonly bool _removeFromDatabase; // true, if removed locations are deleted from the database as well
		/// <summary>
		/// Changed only by the two prefix buttons, whose visibility is kept opposite to each other.
		/// </summary>
		private bool _usePrefix; // true, if the search prefix is put in front of the search text
		/// <summary>
		/// InitializeTexts sets ShowAlways on it.
		/// </summary>
		private readonly ToolTip _toolTip = new ToolTip();
		#endregion

		#region Ctor
		/// <summary>
		/// Sort modes are keyed by column name, so each constant here has to match the Name and
		/// DataPropertyName given to the grid columns in InitializeComponent.
		/// </summary>
		static DlgReviewExportedLocations()
		{
			// Each method opens a tracer in a using block, so its scope is disposed on exit,
			// including when an exception leaves the method.
			using (var tracer = LogManager.GetTracer(log))
			{
				// All seven keys use string sorting, the coordinate column included.
				GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Location>), cSortCustomName, GridFormatter.CustomSortMethod.SortStrings);
				GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Location>), cSortCenterCoordinate, GridFormatter.CustomSortMethod.SortStrings);
				GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Location>), cSortAdrStr, GridFormatter.CustomSortMethod.SortStrings);
				GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Location>), cSortPlace, GridFormatter.CustomSortMethod.SortStrings);
				GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Location>), cSortPostalCode, GridFormatter.CustomSortMethod.SortStrings);
				GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Location>), cSortCountry, GridFormatter.CustomSortMethod.SortStrings);
				GridFormatter.RegisterSortMethod(typeof(SortableBindingList<Location>), cSortAdminZone1, GridFormatter.CustomSortMethod.SortStrings);
			}
		}

		/// <summary>
		/// Runs before Load. The controls exist after InitializeComponent, but texts and data are
		/// only set later in OnDialogLoad.
		/// </summary>
		private DlgReviewExportedLocations(List<LocationReview> lst, Boolean removeFromDatabase)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Blacklist is static and recreated for every dialog, so its entries from an
				// earlier run are lost once a new dialog is built.
				Blacklist = new List<Location>();
				// Must run before any control is touched below, because it creates _grid and the
				// buttons.
				InitializeComponent();
				_removeFromDatabase = removeFromDatabase;
				_showNewEntries = true;
				_showImportedEntries = true;
				GridFormatter.ApplyDefaultGridStyle(_grid);
				// This is a static event that every grid handled by GridFormatter raises. The
				// handler therefore checks that the sender is this dialog's own grid.
				GridFormatter.BusinessObjectOperationExcuted += OnBusinessObjectOperationExecuted;
				// The Delete key takes the same removal path as the Remove button.
				_grid.KeyDown += OnGridKeyDown;
				// Keeps _btnRemove enabled only while at least one row is selected.
				_grid.SelectionChanged += OnGridSelectionChanged;
				_usePrefix = true; // by default,  applied on the user-filter
				// Prefix mode starts on, so only the disable button is shown. The two prefix
				// buttons sit at the same position and must stay mutually exclusive.
				ControlState.Visibility.Vote(cceReadOnly, _btnDisablePrefix, true);
				ControlState.Visibility.Vote(cceReadOnly, _btnEnablePrefix, false);
				// Lets several rows be removed at once. OnApplyClick also relies on the selection
				// when it reorders the list.
				_grid.MultiSelect = true;
				_sourceList = lst;
				// Texts and binding wait for Load. Closing detaches the static event handler.
				Load += OnDialogLoad;
				Closing += OnDialogClosing;
			}
		}
		#endregion

		#region public static methods
		/// <summary>
		/// Review mode, without deletion from the database.
		/// </summary>
		public static DialogResult ReviewExportedLocations(List<LocationReview> lst)
		{
			return ReviewExportedLocations(lst, false);
		}

		/// <summary>
		/// Blocks until the popup closes. Afterwards Blacklist and the counters describe this run
		/// only, because the constructor resets Blacklist.
		/// </summary>
		public static DialogResult ReviewExportedLocations(List<LocationReview> lst, Boolean removeFromDatabase)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// The removeFromDatabase flag chooses both the header text and the footer text of
				// the surrounding popup.
				var frm = new InfoPanelPopup(new DlgReviewExportedLocations(lst, removeFromDatabase),
					cTitle,
					removeFromDatabase ? cRemoveInfoHeader : cActualizeInfoContent, removeFromDatabase ? cOkDesc : cActualizeInfoFooter);
				// The popup's ShowDialog result is returned unchanged to the caller.
				return frm.ShowDialog();
			}
		}
		#endregion properties

		#region public properties

		/// <summary>
		/// Holds the Location of every entry dropped in this dialog, whether or not it was also
		/// deleted from the database.
		/// </summary>
		public static List<Location> Blacklist { get; private set; }
		/// <summary>
		/// Counters are recomputed over the whole source list, not the filtered view. They are read
		/// by ConfirmExecution and by callers after the dialog closes.
		/// </summary>
		public static Int32 CountCreatedLocations { get; private set; }
		public static Int32 CountUpdatedLocations { get; private set; }
		public static Int32 CountTouchedLocations { get; private set; }
		#endregion properties

		#region event handler Methods
		/// <summary>
		/// Enables Remove only while at least one row is selected.
		/// </summary>
		private void OnGridSelectionChanged(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				var grid = sender as DataGridView;
				// If the sender is not a grid, the null check below still returns early.
				Assert.AssertNotNull(grid, _ERROR_INVALIDCAST);
				if (grid == null)
				{
					return;
				}
				_btnRemove.Enabled = grid.SelectedRows.Count > 0;
			}
		}

		/// <summary>
		/// Ignores any operation other than CMD_DELETE and any grid other than _grid, because the
		/// event is shared by all grids.
		/// </summary>
		private void OnBusinessObjectOperationExecuted(Object[] businessObjects, string operation, Object sender)
		{
			using (var logger = LogManager.GetTracer(log))
			{
				var grid = sender as DataGridView;
				Assert.AssertNotNull(grid, _ERROR_INVALIDCAST);
				if (grid == null)
				{
					return;
				}
				if (grid != _grid)
				{
					return;
				}
				if (operation != CMD_DELETE)
				{
					return;
				}
				foreach (var obj in businessObjects)
				{
					
					// Objects of any other type in the batch are skipped.
					if (obj is LocationReview review)
					{
						// Removal works on the backing list, so the entry stays gone after the
						// filter is reapplied. A duplicate entry loses only one occurrence.
						_sourceList.Remove(review);
						// The Location is blacklisted even when the database is left untouched.
						Blacklist.Add(review.Location);
						if (_removeFromDatabase)
						{
							// The database delete is keyed by CustomName, not by the Location
							// object.
							Core.DeleteLocation(review.CustomName);
						}
					}
				}
				// Recalculates the counters and rebinds the grid from the reduced source list.
				UpdateCounters();
				// Rebuilds the grid from _sourceList so the removed entries disappear from view.
				ApplyFilter();
				// The selection may now be empty, so Remove is checked again.
				UpdateRemoveButton();
			}
		}


		/// <summary>
		/// Removes the selected rows through the shared delete path.
		/// </summary>
		private void OnRemoveClick(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				DeleteSelected();
			}
		}


		/// <summary>
		/// Sends CMD_DELETE for the grid's selection. The event handler does the actual removal and
		/// blacklisting.
		/// </summary>
		private void DeleteSelected()
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				GridFormatter.ExecuteOperation(_grid, CMD_DELETE);
			}
		}

		/// <summary>
		/// The static event is unsubscribed on every close, whether by a button or some other way.
		/// </summary>
		private void OnDialogClosing(Object sender, CancelEventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Without this, the static event would keep a reference to this closed dialog, and
				// its handler would still be called.
				GridFormatter.BusinessObjectOperationExcuted -= OnBusinessObjectOperationExecuted;
			}
		}

		
		/// <summary>
		/// The Delete key runs the same removal as the Remove button.
		/// </summary>
		private void OnGridKeyDown(object sender, KeyEventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				if (e.KeyCode == Keys.Delete)
				{
					DeleteSelected();
					// Checks Remove again after the delete.
					UpdateRemoveButton();
				}
			}
		}

		/// <summary>
		/// Applies the same rule as OnGridSelectionChanged but reads _grid directly, for use after
		/// changes made in code.
		/// </summary>
		private void UpdateRemoveButton()
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				_btnRemove.Enabled = _grid.SelectedRows.Count > 0;
			}
		}


		/// <summary>
		/// Closes without setting DialogResult.
		/// </summary>
		private void OnCloseClick(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				Close();
			}
		}


		/// <summary>
		/// Review mode asks a three-way question and sets DialogResult itself. Removal mode asks
		/// for confirmation through ConfirmExecution.
		/// </summary>
		private void OnExecuteClick(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				if (_removeFromDatabase == false)
				{
					// Three-way question. Cancel keeps the dialog open, Yes maps to
					// DialogResult.Yes, and No maps to DialogResult.Cancel.
					var res = DialogBase.MessageService.ShowCancelQuestionBoxPlain(DialogBase.ResourceManager.GetLabel(@"Frage"),
							DialogBase.ResourceManager.GetLabel(@"Sind Sie sicher, dass Sie den Dialog ohne eine Ausf√ºhrung der Aktualisierungsaufgabe beenden?"));
					if (res == MessageResult.Cancel)
					{
						return;
					}
					DialogResult = res == MessageResult.Yes ? DialogResult.Yes : DialogResult.Cancel;
				
					Close();

					return;
				}

				// Removal mode goes through ConfirmExecution, which skips the question when
				// nothing is counted.
				if (ConfirmExecution() == false)
				{
					return;
				}
				// In removal mode DialogResult is not set here before closing.
				Close();
			}
		}

		/// <summary>
		/// Enabled only in review mode, as set in OnDialogLoad. It removes every listed entry,
		/// optionally after reordering the source list.
		/// </summary>
		private void OnApplyClick(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Visible rows below the source count means a filter is active. Only then is the
				// user asked whether to keep the restricted order.
				var size = _sourceList.Count;
				// For example, 10 source entries with 4 rows shown gives 4 < 10, so the question
				// appears. With no filter, 10 equals 10 and the question is skipped.
				var value = _grid.AllItems().CountAll();
				if ((value < size) && DialogBase.MessageService.ShowQuestionBox(@"Frage", @"M√∂chten Sie die eingeschr√§nkte Reihernfolge der ausgew√§hlten Eintr√§ge beibehalten?") == MessageResult.Yes)
				{
					// Rebuilds the source list with selected rows first and unselected rows after.
					// Rows hidden by the filter are not re-added.
					_sourceList.Clear();
					// The typed foreach casts each item to LocationReview and throws if an item
					// has another type.
					foreach (LocationReview review in _grid.SelectedItems())
					{
						_sourceList.Add(review);
					}
					foreach (LocationReview review in _grid.UnSelectedItems())
					{
						_sourceList.Add(review);
					}
				}


				// The delete-all operation raises the delete event, and
				// OnBusinessObjectOperationExecuted then removes and blacklists each entry.
				ExecuteDeleteAll();
			}
		}

		private void ExecuteDeleteAll()
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// The third argument, true, is what makes this the delete-all variant of the
				// operation used by DeleteSelected.
				GridFormatter.ExecuteOperation(_grid, CMD_DELETE, true);
			}
		}

		/// <summary>
		/// Called from OnDialogLoad. Several labels depend on _removeFromDatabase, so the mode must
		/// already be set.
		/// </summary>
		private void InitializeTexts()
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Tooltips show even while the form is not the active window.
				_toolTip.ShowAlways = true;
				_btnEnablePrefix.HelpText(DialogBase.ResourceManager.GetLabel(@"Auswahl &Filter 1 m√∂glich machen."));
				_btnDisablePrefix.HelpText(DialogBase.ResourceManager.GetLabel(@"Auswahl Filter 1 aufheben."));
				_btnShowFilter.HelpText(DialogBase.ResourceManager.GetLabel("Filteroptionen aussichtbar machen."));
				_btnShowActiveFilter.HelpText(DialogBase.ResourceManager.GetLabel("Filteroptionen aussichtbar machen."));
				_btnHideFilter.HelpText(DialogBase.ResourceManager.GetLabel("Filteroptionen verbergen."));
				_btnHideActiveFilter.HelpText(DialogBase.ResourceManager.GetLabel("Filteroptionen verbergen."));

				// The mode decides the help texts of Close and Remove. Apply gets a help text only
				// in review mode.
				if (_removeFromDatabase)
				{
					_btnClose.HelpText(DialogBase.ResourceManager.GetLabel("die aus dem bisherigen Mivenia Dienst importiert worden sind, aus diesem l√∂schen"));
					_btnRemove.HelpText(DialogBase.ResourceManager.GetLabel("In die Liste aufnehmen die Orte, die nicht als Kandidaten geeignet sind"));
				}
				else
				{
					_btnApply.HelpText(DialogBase.ResourceManager.GetLabel("F√ºhrt eine Datenangleichung mit dem Mivenia Dienst f√ºr alle aufgelisteten Orte aus."));
					
					_btnClose.HelpText(DialogBase.ResourceManager.GetLabel("Editiert den Eintrag im View"));
					_btnRemove.HelpText(DialogBase.ResourceManager.GetLabel("Aus der Liste entfernen"));
				}
				_btnExecute.HelpText(DialogBase.ResourceManager.GetLabel("alle aufgelisteten Orte in der Datenbank anlegen/editieren, f√ºr die es Mivenia Daten gibt"));

				// Column indexes follow the order of Columns.AddRange in InitializeComponent.
				// Reordering the columns there shifts these help texts.
				_grid.Columns[0].HelpText(DialogBase.ResourceManager.GetLabel("markiert, wenn Namensanpassung sinnvoll ist"));
				_grid.Columns[1].HelpText(DialogBase.ResourceManager.GetLabel("markiert, wenn Adressvergleich eine Abweichung meldet"));
				_grid.Columns[2].HelpText(DialogBase.ResourceManager.GetLabel("Name Lokation"));
				_grid.Columns[3].HelpText(DialogBase.ResourceManager.GetLabel("Verarbeitung markiert"));
				_grid.Columns[4].HelpText(DialogBase.ResourceManager.GetLabel("Strasse und Hausnummer"));
				_grid.Columns[5].HelpText(DialogBase.ResourceManager.GetLabel("Ort"));
				_grid.Columns[6].HelpText(DialogBase.ResourceManager.GetLabel("Landschaft"));

				Text = DialogBase.ResourceManager.GetLabel("Aktualisierung der Orte verwalten");

				_grpFilter.Text = DialogBase.ResourceManager.GetLabel("Filter 1");
				_lblSearch.Text = DialogBase.ResourceManager.GetLabel("Suchtext");
				
				_grpResult.Text = DialogBase.ResourceManager.GetLabel("Aufstellung der Arbeitsvorg√§nge");
				_lblTotalCaption.Text = DialogBase.ResourceManager.GetLabel("OK zu import");
				_lblCreatedCaption.Text = DialogBase.ResourceManager.GetLabel(@"Mivenia");
				_lblUpdatedCaption.Text = DialogBase.ResourceManager.GetLabel(@"eigene");
				_chkNew.Text = DialogBase.ResourceManager.GetLabel(@"Mivenia");
				_chkImported.Text = DialogBase.ResourceManager.GetLabel(@"eigene");
				_grpLocations.Text = DialogBase.ResourceManager.GetLabel(@"Tabelle der OK zu import Orte");
				// Remove and Apply use the same label key. The Close label depends on the mode.
				_btnRemove.Text = DialogBase.ResourceManager.GetLabel("Entfernen");
				_btnExecute.Text = DialogBase.ResourceManager.GetLabel("Entfernen test");
				_btnApply.Text = DialogBase.ResourceManager.GetLabel("Entfernen");
				_btnClose.Text =DialogBase.ResourceManager.GetLabel(_removeFromDatabase ? "L√∂schen" : "Editieren");
			}
		}

		
		/// <summary>
		/// Called after binding and after each collapse toggle. ApplyFilter also votes on the show
		/// buttons, based on the search text, so whichever runs last decides their visibility.
		/// </summary>
		private void UpdateFilterButtons()
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// True when either type checkbox is cleared, meaning a type filter is active. The
				// active-filter icon variant is then shown.
				var flag = !_chkNew.Checked || !_chkImported.Checked;
				
				// Exactly one of the four filter buttons ends up visible. The collapsed state
				// picks show or hide, and the flag picks plain or active.
				if (_splitContainer.Panel1Collapsed)
				{
					ControlState.Visibility.Vote(cceReadOnly, _btnHideActiveFilter, false);
					ControlState.Visibility.Vote(cceReadOnly, _btnHideFilter, false);

					if (flag)
					{
						ControlState.Visibility.Vote(cceReadOnly, _btnShowActiveFilter, true);
						ControlState.Visibility.Vote(cceReadOnly, _btnShowFilter, false);
						return;
					}
					ControlState.Visibility.Vote(cceReadOnly, _btnShowFilter, true);
					ControlState.Visibility.Vote(cceReadOnly, _btnShowActiveFilter, false);
					return;
				}
				ControlState.Visibility.Vote(cceReadOnly, _btnShowActiveFilter, false);
				ControlState.Visibility.Vote(cceReadOnly, _btnShowFilter, false);
				if (flag)
				{
					ControlState.Visibility.Vote(cceReadOnly, _btnHideActiveFilter, true);
					ControlState.Visibility.Vote(cceReadOnly, _btnHideFilter, false);
					return;
				}
				ControlState.Visibility.Vote(cceReadOnly, _btnHideFilter, true);
				ControlState.Visibility.Vote(cceReadOnly, _btnHideActiveFilter, false);
			}
		}

		/// <summary>
		/// Static, because it reads only the static counter and the shared message service.
		/// </summary>
		private static Boolean ConfirmExecution()
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// With zero counted places there is nothing to confirm, so execution proceeds
				// without asking.
				if (CountTouchedLocations == 0)
				{
					return true;
				}
				// The count is formatted invariantly, so the number never carries culture-specific
				// grouping.
				var text = string.Format(DialogBase.ResourceManager.GetLabel("Sie beenden den Dialog inkl. der Import-Durchf√ºhrung. Es werden {0} Ort(e) im System angelegt oder bearb")
					, CountTouchedLocations.ToString(CultureInfo.InvariantCulture));
				// The message is joined from several label lookups separated by line breaks, with
				// the formatted count in the middle.
				var res = DialogBase.MessageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel("Frage"), 
				          DialogBase.ResourceManager.GetLabel("Sind Sie sicher, dass Sie den Dialog schließen?") + 
				          Environment.NewLine + 
				          text + 
				          Environment.NewLine +
				          Environment.NewLine +
				          DialogBase.ResourceManager.GetLabel("Orte, die nicht direkt von Mivenia importiert wurden, erhalten daraufhin keine Referenz auf Mivenia Daten.") + Environment.NewLine +
				          DialogBase.ResourceManager.GetLabel("Diese können später mit dem Dialog") + Environment.NewLine + 
				          Environment.NewLine +
				          DialogBase.ResourceManager.GetLabel("Bestätigen Sie die Aktion mit ‚ÄúJa‚Äù, oder kehren Sie mit ‚ÄúNein‚Äù zurück."));
				// Any answer other than Yes, including closing the box, keeps the dialog open.
				if (res != MessageResult.Yes)
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Runs once when the form loads: panel collapse, texts, Apply enablement, title, then
		/// data.
		/// </summary>
		private void OnDialogLoad(object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Collapse the filter panel before BindData, because UpdateFilterButtons reads the
				// collapsed state.
				_splitContainer.Panel1Collapsed = true;
				InitializeTexts();
				// Apply is disabled in removal mode.
				ControlState.Enablement.Vote(cceReadOnly, _btnApply, !_removeFromDatabase);
				// Replaces the title set in InitializeTexts, so the title depends on the mode.
				Text = _removeFromDatabase == false ? DialogBase.ResourceManager.GetLabel("Aktualisierung der Orte ausf√ºhren") : DialogBase.ResourceManager.GetLabel("Importierte Orte aus Mivenia l√∂schen");
				BindData();
			}
		}

		/// <summary>
		/// Binds the type-filtered source list to _bindingSource, recounts and sets the filter
		/// icons. Only OnDialogLoad calls it.
		/// </summary>
		private void BindData()
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Clearing the DataSource first forces a full rebind, even if the same list
				// instance were assigned again.
				_bindingSource.DataSource = null;
				_bindingSource.DataSource = CreateBindingList(_sourceList);
				UpdateCounters();
				UpdateFilterButtons();
			}
		}

		/// <summary>
		/// Touched always equals created plus updated. For example, 5 entries with 2 imported gives
		/// touched 5, updated 2 and created 3.
		/// </summary>
		private void UpdateCounters()
		{
			// Resetting all three first keeps repeated calls from adding to earlier totals.
			using (var tracer = LogManager.GetTracer(log))
			{
				CountTouchedLocations = 0;
				CountUpdatedLocations = 0;
				CountCreatedLocations = 0;
				foreach (var current in _sourceList)
				{
					CountTouchedLocations++;
					// Imported entries count as updates, and every other entry counts as a
					// creation.
					if (current.Location.WasImportedFromMivenia)
					{
						CountUpdatedLocations++;
					}
					else
					{
						CountCreatedLocations++;
					}
				}
				// These labels show the whole source list. FilterLocations later overwrites the
				// total with the filtered count.
				_lblTotalCount.Text = CountTouchedLocations.ToString(CultureInfo.InvariantCulture);
				_lblCreatedCount.Text = CountCreatedLocations.ToString(CultureInfo.InvariantCulture);
				_lblUpdatedCount.Text = CountUpdatedLocations.ToString(CultureInfo.InvariantCulture);
				// Repaints the form so the new numbers show at once.
				Refresh();
			}
		}

		
		/// <summary>
		/// Applies only the two type checkboxes. The search text is ignored here.
		/// </summary>
		private SortableBindingList<LocationReview> CreateBindingList(IEnumerable<LocationReview> iter)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				var sortableBindingList = new SortableBindingList<LocationReview>();
				foreach (var current in iter)
				{
					// With both checkboxes cleared, the returned list is empty.
					if (!current.Location.WasImportedFromMivenia && _showNewEntries == false)
					{
						continue;
					}
					if (current.Location.WasImportedFromMivenia && !_showImportedEntries)
					{
						continue;
					}
					sortableBindingList.Add(current);
				}
				return sortableBindingList;
			}
		}

		
		/// <summary>
		/// Toggles the filter panel and puts focus in the search box when the panel opens.
		/// </summary>
		private void OnShowFilterClick(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				_splitContainer.Panel1Collapsed = !_splitContainer.Panel1Collapsed;
				UpdateFilterButtons();
				if (_splitContainer.Panel1Collapsed == false)
				{
					_txtSearch.Focus();
				}
			}
		}

		
		/// <summary>
		/// Same behaviour as OnShowFilterClick, for the active-filter icon.
		/// </summary>
		private void OnShowActiveFilterClick(object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				_splitContainer.Panel1Collapsed = !_splitContainer.Panel1Collapsed;
				UpdateFilterButtons();
				if (_splitContainer.Panel1Collapsed == false)
				{
					_txtSearch.Focus();
				}
			}
		}

		/// <summary>
		/// Toggles rather than collapses. The hide buttons sit inside the filter panel, so the
		/// click closes it.
		/// </summary>
		private void OnHideFilterClick(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				_splitContainer.Panel1Collapsed = !_splitContainer.Panel1Collapsed;
				UpdateFilterButtons();
			}
		}

		/// <summary>
		/// Same toggle as OnHideFilterClick, for the active-filter icon.
		/// </summary>
		private void OnHideActiveFilterClick(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				_splitContainer.Panel1Collapsed = !_splitContainer.Panel1Collapsed;
				UpdateFilterButtons();
			}
		}

		/// <summary>
		/// Updates the flag before refiltering, because ApplyFilter reads it.
		/// </summary>
		private void OnNewCheckedChanged(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				_showNewEntries = _chkNew.Checked;
				ApplyFilter();
			}
		}

		/// <summary>
		/// Same as OnNewCheckedChanged, for imported entries.
		/// </summary>
		private void OnImportedCheckedChanged(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				_showImportedEntries = _chkImported.Checked;
				ApplyFilter();
			}
		}

		#endregion
		#region public override methods

		/// <summary>
		/// Always returns true. When simulation is true it only reports that help is available and
		/// opens nothing.
		/// </summary>
		public override Boolean RequestHelp(Boolean simulation)
		{
			if (simulation == false)
			{
				DialogBase.ShowOnlineHelp("Aktualisierung_durchf√ºhren");
				return true;
			}
			return true;
		}

		/// <summary>
		/// Applies the type checkboxes and then the search text to each entry. The result becomes
		/// the grid's data source.
		/// </summary>
		private SortableBindingList<LocationReview> FilterLocations(IEnumerable<LocationReview> selectedLocations)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				var list = new SortableBindingList<LocationReview>();
				// With prefix mode on, "abc" becomes "*abc" and matches anywhere in a field. Text that
				// already starts with the prefix is left as is, and empty text stays empty so every row passes.
				var text = _usePrefix == false
					? _txtSearch.Text
					: _txtSearch.Text.StartsWith("*") == false && string.IsNullOrEmpty(_txtSearch.Text) == false
						? "*" + _txtSearch.Text
						: _txtSearch.Text;
				foreach (var current in selectedLocations)
				{
					if (current.Location.WasImportedFromMivenia == false && _showNewEntries == false)
					{
						continue;
					}
					if (current.Location.WasImportedFromMivenia && _showImportedEntries == false)
					{
						continue;
					}
					// Text is empty only when the search box is empty, because the prefix is added
					// only to non-empty text.
					if (string.IsNullOrEmpty(text))
					{
						list.Add(current);
					}
					else
					{
						// A null coordinate becomes an empty string, so the array handed to
						// Matches never contains a null for that field.
						var source = new[]
						{
							current.CustomName,
							current.Country,
							current.StreetAndHouseNr,
							current.PostalCode,
							current.AdminZone1,
							current.CenterCoordinate == null
								? string.Empty
								: current.CenterCoordinate.ToString()
						};
						// An entry passes when Matches accepts the six field values for the text.
						if (StringManipulation.Matches(source, text))
						{
							list.Add(current);
						}
					}
				}
				// Overwrites the total label with the filtered row count. UpdateCounters writes
				// the unfiltered total to the same label.
				_lblTotalCount.Text = list.Count.ToString(CultureInfo.InvariantCulture);
				return list;
			}
		}

		/// <summary>
		/// Called after every checkbox, search, prefix and delete change. Each time it rebuilds the
		/// shown list from _sourceList.
		/// </summary>
		private void ApplyFilter()
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Binds the grid straight to the new list, not to _bindingSource.
				_grid.DataSource = FilterLocations(_sourceList);
				// Empty search text shows the plain filter button and hides the clear button. Any
				// text swaps them for the active variant.
				if (string.IsNullOrEmpty(_txtSearch.Text))
				{
					ControlState.Visibility.Vote(cceReadOnly, _btnShowFilter, true);
					ControlState.Visibility.Vote(cceReadOnly, _btnClearSearch, false);
					ControlState.Visibility.Vote(cceReadOnly, _btnShowActiveFilter, false);
					return;
				}
				ControlState.Visibility.Vote(cceReadOnly, _btnClearSearch, true);
				ControlState.Visibility.Vote(cceReadOnly, _btnShowActiveFilter, true);
				ControlState.Visibility.Vote(cceReadOnly, _btnShowFilter, false);
			}
		}

		/// <summary>
		/// Each keystroke refilters the whole source list.
		/// </summary>
		private void OnSearchTextChanged(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				ApplyFilter();
			}
		}

		/// <summary>
		/// With prefix mode off, the search text goes to Matches exactly as typed.
		/// </summary>
		private void OnDisablePrefixClick(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				_usePrefix = false;
				ControlState.Visibility.Vote(cceReadOnly, _btnDisablePrefix, false);
				ControlState.Visibility.Vote(cceReadOnly, _btnEnablePrefix, true);
				ApplyFilter();
			}
		}

		/// <summary>
		/// Turns prefix mode back on. The two votes keep exactly one prefix button visible.
		/// </summary>
		private void OnEnablePrefixClick(Object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				_usePrefix = true;
				ControlState.Visibility.Vote(cceReadOnly, _btnDisablePrefix, true);
				ControlState.Visibility.Vote(cceReadOnly, _btnEnablePrefix, false);
				ApplyFilter();
			}
		}

		private void OnClearSearchClick(object sender, EventArgs e)
		{
			using (var tracer = LogManager.GetTracer(log))
			{
				// Setting Text raises TextChanged, which calls ApplyFilter, so no explicit
				// refilter is needed here.
				_txtSearch.Text = "";
			}
		}
		#endregion

		/// <summary>
		/// The components container owns _bindingSource, which was created with it, so disposing
		/// the container disposes the binding source.
		/// </summary>
		protected override void Dispose(Boolean disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer
		/// <summary>
		/// Control fields created in InitializeComponent.
		/// </summary>
		private IContainer components;
		private Button _btnExecute;
		private BindingSource _bindingSource;
		private DataGridViewTextBoxColumn _colFilepath;
		private DataGridViewCheckBoxColumn _colDuplicate;
		private DataGridViewTextBoxColumn _colChangedPost;
		private DataGridViewTextBoxColumn _colChangedAddress;
		private DataGridViewTextBoxColumn _colOrt;
		private DataGridViewCheckBoxColumn _colRedo;
		private SplitContainer _splitContainer;
		private GroupBox _grpResult;
		private Label _lblTotalCount;
		private Label _lblTotalCaption;
		private GroupBox _grpLocations;
		private DataGridView _grid;
		private FramelessImageButton _btnShowFilter;
		private Button _btnRemove;
		private Button _btnClose;
		private Label _lblUpdatedCount;
		private Label _lblUpdatedCaption;
		private Label _lblCreatedCount;
		private Label _lblCreatedCaption;
		private Button _btnApply;
		private GroupBox _grpFilter;
		private CheckBox _chkImported;
		private CheckBox _chkNew;
		private Button _btnHideFilter;
		private FramelessImageButton _btnShowActiveFilter;
		private Button _btnHideActiveFilter;
		private Label _lblSearch;
		private TextBox _txtSearch;
		private FramelessImageButton _btnClearSearch;
		private FramelessImageButton _btnDisablePrefix;
		private FramelessImageButton _btnEnablePrefix;
		private DataGridViewTextBoxColumn CustomName;
		private DataGridViewTextBoxColumn _colCenterCoordinate;
		private DataGridViewTextBoxColumn _colStreet;
		private DataGridViewTextBoxColumn _colPlace;
		private DataGridViewTextBoxColumn _colPostalCode;
		private DataGridViewTextBoxColumn Country;
		private DataGridViewTextBoxColumn _colAdminZone1;

		/// <summary>
		/// Builds the control tree. The grid gets its columns from Columns.AddRange in the order
		/// name, coordinate, street, place, postal code, country and admin zone, and
		/// InitializeTexts relies on that order by index. AutoGenerateColumns is off, so only these
		/// columns show.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			var resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(DlgReviewExportedLocations));
			_btnExecute = new System.Windows.Forms.Button();
			_colFilepath = new System.Windows.Forms.DataGridViewTextBoxColumn();
			_colDuplicate = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			_colChangedPost = new System.Windows.Forms.DataGridViewTextBoxColumn();
			_colChangedAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
			_colOrt = new System.Windows.Forms.DataGridViewTextBoxColumn();
			_colRedo = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			_splitContainer = new System.Windows.Forms.SplitContainer();
			_grpFilter = new System.Windows.Forms.GroupBox();
			_btnClearSearch = new FramelessImageButton();
			_lblSearch = new System.Windows.Forms.Label();
			_txtSearch = new System.Windows.Forms.TextBox();
			_btnHideActiveFilter = new System.Windows.Forms.Button();
			_btnHideFilter =  new System.Windows.Forms.Button();
			_chkImported = new System.Windows.Forms.CheckBox();
			_chkNew = new System.Windows.Forms.CheckBox();
			_btnEnablePrefix = new FramelessImageButton();
			_btnDisablePrefix = new FramelessImageButton();
			_grpResult = new System.Windows.Forms.GroupBox();
			_btnShowActiveFilter = new FramelessImageButton();
			_lblUpdatedCount = new System.Windows.Forms.Label();
			_lblUpdatedCaption = new System.Windows.Forms.Label();
			_lblCreatedCount = new System.Windows.Forms.Label();
			_btnShowFilter = new FramelessImageButton();
			_lblCreatedCaption = new System.Windows.Forms.Label();
			_lblTotalCount = new System.Windows.Forms.Label();
			_lblTotalCaption = new System.Windows.Forms.Label();
			_grpLocations = new System.Windows.Forms.GroupBox();
			_grid = new DataGridView();
			_bindingSource = new System.Windows.Forms.BindingSource(components);
			_btnRemove = new System.Windows.Forms.Button();
			_btnClose = new System.Windows.Forms.Button();
			_btnApply = new System.Windows.Forms.Button();
			CustomName = new DataGridViewTextBoxColumn();
			_colCenterCoordinate = new DataGridViewTextBoxColumn();
			_colStreet = new DataGridViewTextBoxColumn();
			_colPlace = new DataGridViewTextBoxColumn();
			_colPostalCode = new DataGridViewTextBoxColumn();
			Country = new DataGridViewTextBoxColumn();
			_colAdminZone1 = new DataGridViewTextBoxColumn();
			_splitContainer.Panel1.SuspendLayout();
			_splitContainer.Panel2.SuspendLayout();
			_splitContainer.SuspendLayout();
			_grpFilter.SuspendLayout();
			_grpResult.SuspendLayout();
			_grpLocations.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(_grid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(_bindingSource)).BeginInit();
			SuspendLayout();
			_btnExecute.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;

			_btnExecute.Location = new System.Drawing.Point(815, 411);
			_btnExecute.Name = "_btnExecute";
			_btnExecute.Size = new System.Drawing.Size(109, 23);
			_btnExecute.TabIndex = 5;
			_btnExecute.Text = "Entfernen test";
			_btnExecute.UseVisualStyleBackColor = true;
			_btnExecute.Click += OnExecuteClick;

			_colFilepath.DataPropertyName = "cSortCustomName";
			_colFilepath.HeaderText = "cSortCustomName";
			_colFilepath.Name = "Filepath";
			_colFilepath.ReadOnly = true;

			_colDuplicate.DataPropertyName = "cSortDuplicates";
			_colDuplicate.HeaderText = "cSortDuplicates";
			_colDuplicate.Name = "Duplicate";

			_colChangedPost.DataPropertyName = "cSortPost1";
			_colChangedPost.HeaderText = "cSortPost1";
			_colChangedPost.Name = "Chg. Post";
			_colChangedPost.ReadOnly = true;

			_colChangedAddress.DataPropertyName = "cSortPath1";
			_colChangedAddress.HeaderText = "cSortPath1";
			_colChangedAddress.Name = "Chg. Adr.";
			_colChangedAddress.ReadOnly = true;

			_colOrt.DataPropertyName = "cSortPlace";
			_colOrt.HeaderText = "Ort";
			_colOrt.Name = "Ort";

			_colRedo.DataPropertyName = "cSortRedo";
			_colRedo.HeaderText = "cSortRedo";
			_colRedo.Name = "Redo";

			_splitContainer.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom |
						 System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_splitContainer.IsSplitterFixed = true;
			_splitContainer.Location = new System.Drawing.Point(12, 12);
			_splitContainer.Name = "_splitContainer";
			_splitContainer.Orientation = Orientation.Horizontal;
			_splitContainer.Panel1.Controls.Add(_grpFilter);
			_splitContainer.Panel2.Controls.Add(_grpResult);
			_splitContainer.Panel2.Controls.Add(_grpLocations);
			_splitContainer.Size = new System.Drawing.Size(915, 389);
			_splitContainer.SplitterDistance = 54;
			_splitContainer.TabIndex = 8;
			_grpFilter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_grpFilter.Controls.Add(_btnClearSearch);
			_grpFilter.Controls.Add(_lblSearch);
			_grpFilter.Controls.Add(_txtSearch);
			_grpFilter.Controls.Add(_btnHideActiveFilter);
			_grpFilter.Controls.Add(_btnHideFilter);
			_grpFilter.Controls.Add(_chkImported);
			_grpFilter.Controls.Add(_chkNew);
			_grpFilter.Controls.Add(_btnEnablePrefix);
			_grpFilter.Controls.Add(_btnDisablePrefix);
			_grpFilter.Location = new Point(3, 0);
			_grpFilter.Name = "_grpFilter";
			_grpFilter.Size = new Size(909, 51);
			_grpFilter.TabIndex = 4;
			_grpFilter.TabStop = false;
			_grpFilter.Text = "The Filter";
			_btnClearSearch.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnClearSearch.AutoSize = true;
			_btnClearSearch.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			_btnClearSearch.FlatAppearance.BorderSize = 0;
			_btnClearSearch.FlatStyle = FlatStyle.Flat;
			_btnClearSearch.Image = Properties.Resources.Delete ;
			_btnClearSearch.Location = new Point(607, 19);
			_btnClearSearch.Name = "_btnClearSearch";
			_btnClearSearch.Size = new Size(22, 22);
			_btnClearSearch.TabIndex = 130;
			_btnClearSearch.UseVisualStyleBackColor = true;
			_btnClearSearch.Click += OnClearSearchClick;

			_lblSearch.AutoSize = true;
			_lblSearch.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			_lblSearch.Location = new Point(6, 24);
			_lblSearch.Name = "_lblSearch";
			_lblSearch.Size = new Size(35, 13);
			_lblSearch.TabIndex = 121;
			_lblSearch.Text = "label1";
			_txtSearch.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_txtSearch.BorderStyle = BorderStyle.None;
		    _txtSearch.Location = new Point(91, 24);
			_txtSearch.Name = "_txtSearch";
		    _txtSearch.Size = new Size(482, 13);
			_txtSearch.TabIndex = 120;
			_txtSearch.TextChanged += OnSearchTextChanged;
			_btnHideActiveFilter.Anchor =  AnchorStyles.Top | AnchorStyles.Right;
			_btnHideActiveFilter.AutoSize = true;
			_btnHideActiveFilter.FlatAppearance.BorderColor = SystemColors.ControlLight;
			_btnHideActiveFilter.FlatAppearance.BorderSize = 0;
			_btnHideActiveFilter.FlatStyle = FlatStyle.Flat;
			_btnHideActiveFilter.Image = Properties.Resources.FilterAktiv_16 ;
			_btnHideActiveFilter.Location = new Point(873, 19);
			_btnHideActiveFilter.Name = "_btnHideActiveFilter";
			_btnHideActiveFilter.Size = new Size(22, 22);
			_btnHideActiveFilter.TabIndex = 119;
			_btnHideActiveFilter.UseVisualStyleBackColor = true;
			_btnHideActiveFilter.Click += OnHideActiveFilterClick;
			_btnHideFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnHideFilter.AutoSize = true;
			_btnHideFilter.FlatAppearance.BorderColor = SystemColors.ControlLight;
			_btnHideFilter.FlatAppearance.BorderSize = 0;
			_btnHideFilter.FlatStyle = FlatStyle.Flat;
			_btnHideFilter.Image = Properties.Resources.Filter_16 ;
			_btnHideFilter.Location = new Point(873, 18);
			_btnHideFilter.Name = "_btnHideFilter";
			_btnHideFilter.Size = new Size(22, 22);
			_btnHideFilter.TabIndex = 118;
			_btnHideFilter.UseVisualStyleBackColor = true;
			_btnHideFilter.Click += OnHideFilterClick;
			_chkImported.Anchor =  AnchorStyles.Top | AnchorStyles.Right;
			_chkImported.AutoSize = true;
			_chkImported.Checked = true;
			_chkImported.CheckState = CheckState.Checked;
			_chkImported.Location = new Point(751, 22);
			_chkImported.Name = "_chkImported";
			_chkImported.RightToLeft = RightToLeft.Yes;
		    _chkImported.Size = new Size(72, 17);
			_chkImported.TabIndex = 91;
			_chkImported.Text = "eigene";
			_chkImported.UseVisualStyleBackColor = true;
			_chkImported.CheckedChanged += OnImportedCheckedChanged;
			_chkNew.Anchor =  AnchorStyles.Top | AnchorStyles.Right;
			_chkNew.AutoSize = true;
			_chkNew.Checked = true;
			_chkNew.CheckState = CheckState.Checked;
			_chkNew.Location = new Point(660, 22);
			_chkNew.Name = "_chkNew";
			_chkNew.RightToLeft = RightToLeft.Yes;
		    _chkNew.Size = new Size(78, 17);
			_chkNew.TabIndex = 90;
			_chkNew.Text = "Mivenia";
			_chkNew.UseVisualStyleBackColor = true;
			_chkNew.CheckedChanged += OnNewCheckedChanged;
			_btnEnablePrefix.Anchor =  AnchorStyles.Top | AnchorStyles.Right;
			_btnEnablePrefix.AutoSize = true;
			_btnEnablePrefix.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			_btnEnablePrefix.FlatAppearance.BorderSize = 0;
			_btnEnablePrefix.FlatStyle = FlatStyle.Flat;
			_btnEnablePrefix.Image = Properties.Resources.FirstPos_16 ;
			_btnEnablePrefix.Location = new Point(579, 19);
			_btnEnablePrefix.Name = "_btnEnablePrefix";
			_btnEnablePrefix.Size = new Size(22, 22);
			_btnEnablePrefix.TabIndex = 132;
			_btnEnablePrefix.UseVisualStyleBackColor = true;
			_btnEnablePrefix.Click += OnEnablePrefixClick;
			_btnDisablePrefix.Anchor =  AnchorStyles.Top | AnchorStyles.Right;
			_btnDisablePrefix.AutoSize = true;
			_btnDisablePrefix.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			_btnDisablePrefix.FlatAppearance.BorderSize = 0;
			_btnDisablePrefix.FlatStyle = FlatStyle.Flat;
			_btnDisablePrefix.Image = Properties.Resources.Joker_16 ;
			_btnDisablePrefix.Location = new Point(579, 19);
			_btnDisablePrefix.Name = "_btnDisablePrefix";
			_btnDisablePrefix.Size = new Size(22, 22);
			_btnDisablePrefix.TabIndex = 131;
			_btnDisablePrefix.UseVisualStyleBackColor = true;
			_btnDisablePrefix.Click += OnDisablePrefixClick;
			_grpResult.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_grpResult.Controls.Add(_btnShowActiveFilter);
			_grpResult.Controls.Add(_lblUpdatedCount);
			_grpResult.Controls.Add(_lblUpdatedCaption);
			_grpResult.Controls.Add(_lblCreatedCount);
			_grpResult.Controls.Add(_btnShowFilter);
			_grpResult.Controls.Add(_lblCreatedCaption);
			_grpResult.Controls.Add(_lblTotalCount);
			_grpResult.Controls.Add(_lblTotalCaption);
			_grpResult.Location = new Point(3, 3);
			_grpResult.Name = "_grpResult";
			_grpResult.Size = new Size(909, 54);
			_grpResult.TabIndex = 3;
			_grpResult.TabStop = false;
			_grpResult.Text = "docResultBox";
			_btnShowActiveFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnShowActiveFilter.AutoSize = true;
			_btnShowActiveFilter.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			_btnShowActiveFilter.FlatAppearance.BorderSize = 0;
			_btnShowActiveFilter.FlatStyle = FlatStyle.Flat;
			_btnShowActiveFilter.Image = Properties.Resources.FilterAktiv_16 ;
			_btnShowActiveFilter.Location = new Point(873, 17);
			_btnShowActiveFilter.Name = "_btnShowActiveFilter";
			_btnShowActiveFilter.Size = new Size(22, 22);
			_btnShowActiveFilter.TabIndex = 118;
			_btnShowActiveFilter.UseVisualStyleBackColor = true;
			_btnShowActiveFilter.Click += OnShowActiveFilterClick;
			_lblUpdatedCount.AutoSize = true;
			_lblUpdatedCount.Location = new Point(491, 22);
			_lblUpdatedCount.Name = "_lblUpdatedCount";
			_lblUpdatedCount.Size = new Size(13, 13);
			_lblUpdatedCount.TabIndex = 12;
			_lblUpdatedCount.Text = "0";
			_lblUpdatedCaption.AutoSize = true;
			_lblUpdatedCaption.Location = new Point(429, 22);
			_lblUpdatedCaption.Name = "_lblUpdatedCaption";
			_lblUpdatedCaption.Size = new Size(53, 13);
			_lblUpdatedCaption.TabIndex = 11;
			_lblUpdatedCaption.Text = "eigene";
			_lblCreatedCount.AutoSize = true;
			_lblCreatedCount.Location = new Point(372, 22);
			_lblCreatedCount.Name = "_lblCreatedCount";
			_lblCreatedCount.Size = new Size(13, 13);
			_lblCreatedCount.TabIndex = 10;
			_lblCreatedCount.Text = "0";
			_btnShowFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnShowFilter.AutoSize = true;
			_btnShowFilter.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			_btnShowFilter.FlatAppearance.BorderSize = 0;
			_btnShowFilter.FlatStyle = FlatStyle.Flat;
			_btnShowFilter.Image = Properties.Resources.Filter_16 ;
			_btnShowFilter.Location = new Point(873, 17);
			_btnShowFilter.Name = "_btnShowFilter";
			_btnShowFilter.Size = new Size(22, 22);
			_btnShowFilter.TabIndex = 117;
			_btnShowFilter.UseVisualStyleBackColor = true;
			_btnShowFilter.Click += OnShowFilterClick;
			_lblCreatedCaption.AutoSize = true;
			_lblCreatedCaption.Location = new Point(304, 22);
			_lblCreatedCaption.Name = "_lblCreatedCaption";
		    _lblCreatedCaption.Size = new Size(59, 13);
			_lblCreatedCaption.TabIndex = 9;
			_lblCreatedCaption.Text = "Mivenia";
			_lblTotalCount.AutoSize = true;
			_lblTotalCount.Location = new Point(88, 22);
			_lblTotalCount.Name = "_lblTotalCount";
			_lblTotalCount.Size = new Size(13, 13);
			_lblTotalCount.TabIndex = 5;
			_lblTotalCount.Text = "0";
			_lblTotalCaption.AutoSize = true;
			_lblTotalCaption.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			_lblTotalCaption.Location = new Point(6, 22);
			_lblTotalCaption.Name = "_lblTotalCaption";
			_lblTotalCaption.Size = new Size(73, 13);
			_lblTotalCaption.TabIndex = 0;
			_lblTotalCaption.Text = "OK zu import";
			_grpLocations.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_grpLocations.Controls.Add(_grid);
			_grpLocations.Location = new Point(3, 63);
			_grpLocations.Name = "_grpLocations";
			_grpLocations.Size = new Size(909, 265);
			_grpLocations.TabIndex = 2;
			_grpLocations.TabStop = false;
			_grpLocations.Text = "_grpLocations";
			_grid.AllowUserToAddRows = false;
			_grid.AllowUserToDeleteRows = false;
			_grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_grid.AutoGenerateColumns = false;
			_grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			_grid.Columns.AddRange(new DataGridViewColumn[] { CustomName, _colCenterCoordinate, _colStreet, _colPlace, _colPostalCode, Country, _colAdminZone1 });
			_grid.DataSource = _bindingSource;
			_grid.Location = new Point(9, 19);
			_grid.Name = "_grid";
			_grid.Size = new Size(894, 240);
			_grid.TabIndex = 1;
			_bindingSource.DataSource = typeof(LocationReview);
			_btnRemove.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnRemove.Location = new Point(667, 411);
			_btnRemove.Name = "_btnRemove";
			_btnRemove.Size = new Size(142, 23);
			_btnRemove.TabIndex = 118;
			_btnRemove.Text = "Editieren";
			_btnRemove.UseVisualStyleBackColor = true;
			_btnRemove.Click += OnRemoveClick;
			_btnClose.Anchor =  AnchorStyles.Bottom | AnchorStyles.Left;
			_btnClose.Location = new Point(15, 411);
			_btnClose.Name = "_btnClose";
			_btnClose.Size = new Size(109, 23);
			_btnClose.TabIndex = 119;
			_btnClose.Text = "_btnClose";
			_btnClose.UseVisualStyleBackColor = true;
			_btnClose.Click += OnCloseClick;
			_btnApply.Anchor =  AnchorStyles.Bottom | AnchorStyles.Right;
			_btnApply.Location = new Point(519, 411);
			_btnApply.Name = "_btnApply";
			_btnApply.Size = new Size(142, 23);
			_btnApply.TabIndex = 120;
			_btnApply.Text = "Editieren";
			_btnApply.UseVisualStyleBackColor = true;
			_btnApply.Click += OnApplyClick;
			CustomName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			CustomName.DataPropertyName = cSortCustomName;
			CustomName.HeaderText = "Name";
			CustomName.Name = cSortCustomName;
			CustomName.ReadOnly = true;
			_colCenterCoordinate.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			_colCenterCoordinate.DataPropertyName = cSortCenterCoordinate;
			_colCenterCoordinate.HeaderText = "Mittelpunkt";
			_colCenterCoordinate.Name = cSortCenterCoordinate;
			_colCenterCoordinate.ReadOnly = true;
			_colStreet.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			_colStreet.DataPropertyName = cSortAdrStr;
			_colStreet.HeaderText = "Strasse und Hausnummer";
			_colStreet.Name = "CustomPath";
			_colStreet.ReadOnly = true;
			_colPlace.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			_colPlace.DataPropertyName = cSortPlace;
			_colPlace.HeaderText = "Ort";
			_colPlace.Name = cSortPlace;
			_colPlace.ReadOnly = true;
			_colPlace.Width = 85;
			_colPostalCode.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			_colPostalCode.DataPropertyName = cSortPostalCode;
			_colPostalCode.HeaderText = "Postleitzahl";
			_colPostalCode.Name = cSortPostalCode;
			_colPostalCode.ReadOnly = true;
			_colPostalCode.Width = 88;
			Country.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			Country.DataPropertyName = cSortCountry;
			Country.HeaderText = "Land";
			Country.Name = cSortCountry;
			Country.ReadOnly = true;
			Country.Width = 56;
			_colAdminZone1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			_colAdminZone1.DataPropertyName = cSortAdminZone1;
			_colAdminZone1.HeaderText = "Landschaft";
			_colAdminZone1.Name = cSortAdminZone1;
			_colAdminZone1.ReadOnly = true;
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(939, 442);
			Controls.Add(_btnApply);
			Controls.Add(_btnClose);
			Controls.Add(_btnRemove);
			Controls.Add(_splitContainer);
			Controls.Add(_btnExecute);
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(610, 400);
			Name = "DlgReviewExportedLocations";
			StartPosition = FormStartPosition.CenterParent;
			Text = "AktParams";
			_splitContainer.Panel1.ResumeLayout(false);
			_splitContainer.Panel2.ResumeLayout(false);
			_splitContainer.ResumeLayout(false);
			_grpFilter.ResumeLayout(false);
			_grpFilter.PerformLayout();
			_grpResult.ResumeLayout(false);
			_grpResult.PerformLayout();
			_grpLocations.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(_grid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(_bindingSource)).EndInit();
			ResumeLayout(false);
		}
		#endregion
	}
}
