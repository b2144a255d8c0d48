/*
 * Sets a uniform look on a DataGridView and hooks static handlers that keep each grid's sort
 * column, sort direction and current cell in a GridStatusInformation stored in grid.Tag, then
 * replay them when the data source changes. Check-box clicks and value changes go to the static
 * CheckBoxChanged event, and ExecuteOperation hands the items of selected or unselected rows to
 * BusinessObjectOperationExcuted. RegisterSortMethod uses reflection to attach SortDispatcher to a
 * list type's static SortEvent, so PropertyComparer comparisons on registered property names are
 * answered by a registered Comparison or by the nullable integer, string or date comparers here.
 * All state is static and shared by every grid and list type in the process.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.collections;
using com.mivenia.framework.common.dates;
using com.mivenia.framework.common.logging;

// ReSharper disable ExceptionNotDocumented
namespace com.mivenia.framework.gui.grid
{
    public class GridFormatter
    {
        #region Inner Types

        /// <summary>
        /// Per-grid state kept in DataGridView.Tag: the last sorted column and direction, filled by
        /// UpdateSortedTag, and the last current cell position, filled by UpdateCurrentCell.
        /// GridDataSourceChanged reads both back.
        /// </summary>
        private class GridStatusInformation
        {
            /// <summary>
            /// Leaves both cell indices at 0, so a later data source change moves the current cell
            /// to the top-left cell when the new rows allow it.
            /// </summary>
            public GridStatusInformation(DataGridViewColumn column, ListSortDirection direction)
            {
                Column = column;
                Direction = direction;
            }

            /// <summary>
            /// Leaves Column null, so GridDataSourceChanged does not re-sort until a sort has been
            /// recorded.
            /// </summary>
            public GridStatusInformation(DataGridViewCell currentCell)
            {
                CurrentRowIndex = currentCell.RowIndex;
                CurrentColumnIndex = currentCell.ColumnIndex;
            }

            public ListSortDirection Direction { get; set; }

            public DataGridViewColumn Column { get; set; }

            public int CurrentRowIndex { get; set; }

            public int CurrentColumnIndex { get; set; }
        }

        /// <summary>
        /// Chooses which comparer SortDispatcher runs for a property that has no registered
        /// Comparison.
        /// </summary>
        public enum CustomSortMethod
        {
            SortIntegers,
            SortStrings,
            SortDates
        }

        #endregion
        #region Fields

        private static readonly ILog Logger = LogManager.GetLogger(typeof(GridFormatter));

        /// <summary>
        /// DoubleBuffered is a protected property of Control, so it is fetched by reflection in
        /// order to set it on grid instances from outside.
        /// </summary>
        private static readonly PropertyInfo DoubleBufferedProperty = typeof(Control).GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
        public delegate void ObjectCheckedEventHandler(DataGridView view, DataGridViewRow row, DataGridViewCell cell, bool newValue);
        /// <summary>
        /// Static: listeners receive check-box changes from every grid styled with handleEvents
        /// set, and must tell grids apart by the view argument.
        /// </summary>
        public static event ObjectCheckedEventHandler CheckBoxChanged;
        public delegate void ObjectOperationEventHandler(object[] businessObjects, string operation, object sender);
        /// <summary>
        /// Also static; ExecuteOperation passes the grid as sender so listeners can tell where the
        /// items came from.
        /// </summary>
        public static event ObjectOperationEventHandler BusinessObjectOperationExcuted;
        /// <summary>
        /// Keyed by property name alone, so one registration applies to that property name on every
        /// list type that dispatches here; a later registration for the same name replaces the
        /// earlier one.
        /// </summary>
        private static readonly Dictionary<string, CustomSortMethod> PropertyName2SortType = new Dictionary<string, CustomSortMethod>();
        /// <summary>
        /// Comparisons of whole items registered for a property name; they sort ascending.
        /// </summary>
        private static readonly Dictionary<string, Comparison<object>> PropertyName2Comparison = new Dictionary<string, Comparison<object>>();
        /// <summary>
        /// Remembers the list types whose SortEvent already has SortDispatcher attached, so
        /// repeated registrations do not attach it again and run each comparison more than once.
        /// </summary>
        private static readonly List<Type> BindinglistTypeDispatchers = new List<Type>();

        #endregion

        #region Private methods

        // Raise the event if there are registered OnCheckBoxChangedEvent listeners 
        private static void OnCheckBoxChanged(DataGridView view, DataGridViewRow row, DataGridViewCell cell, bool newValue)
        {
            if (CheckBoxChanged != null)
            {
                CheckBoxChanged(view, row, cell, newValue);
            }
        }

        // Raise the event if there are registered OnBusinessObjectOperationExcutedEvent listeners 
        private static void OnBusinessObjectOperationExcuted(object[] businessObjects, string operation, object sender)
        {
            if (BusinessObjectOperationExcuted != null)
            {
                BusinessObjectOperationExcuted(businessObjects, operation, sender);
            }
        }

        #endregion Private methods

        #region Public methods

        // Applies the look and feel to the given grid 
        public static void ApplyDefaultGridStyle(DataGridView grid)
        {
            using (LogManager.GetTracer(Logger))
            {
                ApplyDefaultGridStyle(grid, true);
            }
        }

        // Applies the look and feel to the given grid 
        public static void ApplyDefaultGridStyle(DataGridView grid, bool handleEvents)
        {
            using (LogManager.GetTracer(Logger))
            {
                // Double buffering reduces flicker while the grid scrolls and repaints.
                DoubleBufferedProperty.SetValue(grid, true, null);

                DataGridViewCellStyle alternatingRowsDefaultCellStyle = new DataGridViewCellStyle
                {
                    BackColor = Color.WhiteSmoke,
                    ForeColor = SystemColors.ControlText
                };

                DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle
                {
                    Alignment = DataGridViewContentAlignment.MiddleLeft,
                    BackColor = SystemColors.Window,
                    Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0),
                    ForeColor = SystemColors.ControlText,
                    SelectionBackColor = Color.LightSteelBlue,
                    SelectionForeColor = SystemColors.ControlText,
                    WrapMode = DataGridViewTriState.True,
                };

                // Only columns present at this moment are changed; check-box columns added later
                // keep their own sort mode and selection colour.
                foreach (DataGridViewColumn mColumn in grid.Columns)
                {
                    if (mColumn is DataGridViewCheckBoxColumn)
                    {
                        mColumn.SortMode = DataGridViewColumnSortMode.Automatic;
                        mColumn.DefaultCellStyle.SelectionBackColor = Color.SteelBlue;
                    }
                }

                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.AllowUserToResizeRows = false;
                grid.AlternatingRowsDefaultCellStyle = alternatingRowsDefaultCellStyle;
                // With auto-generation off, columns must be added explicitly; binding a data
                // source creates none.
                grid.AutoGenerateColumns = false;
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                grid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
                grid.BackgroundColor = SystemColors.Control;
                grid.BorderStyle = BorderStyle.None;
                grid.CellBorderStyle = DataGridViewCellBorderStyle.Single;
                grid.CausesValidation = false;
                grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;

                grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
                grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                grid.DefaultCellStyle = defaultCellStyle;
                // Single selection means the SelectedRows loop in UpdateDataSourceOnCheckBoxChange
                // only runs for grids whose MultiSelect is turned back on later.
                grid.MultiSelect = false;

                grid.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
                grid.RowHeadersVisible = false;
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                grid.ShowCellErrors = false;
                grid.ShowCellToolTips = false;
                grid.ShowEditingIcon = false;
                grid.ShowRowErrors = false;

                if (handleEvents)
                {
                    // Each handler is removed before it is added, so calling this method again on
                    // the same grid leaves one subscription instead of stacking duplicates.
                    grid.CellFormatting -= GridView1CellFormatting;
                    grid.CellFormatting += GridView1CellFormatting;
                    grid.CellClick -= GridCellClick;
                    grid.CellClick += GridCellClick;
                    grid.CellValueChanged -= GridCellValueChanged;
                    grid.CellValueChanged += GridCellValueChanged;
                    grid.Disposed -= GridDisposed;
                    grid.Disposed += GridDisposed;
                    grid.Sorted -= GridSorted;
                    grid.Sorted += GridSorted;
                    // A second CellClick handler: besides the check-box handling, each click
                    // records the current cell position in the grid's Tag.
                    grid.CellClick -= GridCurrentCellClick;
                    grid.CellClick += GridCurrentCellClick;
                    grid.DataSourceChanged -= GridDataSourceChanged;
                    grid.DataSourceChanged += GridDataSourceChanged;
                    grid.KeyUp -= GridKeyUp;
                    grid.KeyUp += GridKeyUp;
                }
            }
        }

        private static void GridKeyUp(object sender, KeyEventArgs e)
        {
            // Ctrl+A without Shift; Alt is not checked, so Ctrl+Alt+A also selects all.
            if (e.KeyCode == Keys.A && (e.Modifiers & Keys.Control) != 0 && (e.Modifiers & Keys.Shift) == 0)
            {
                // Control-A hit
                DataGridView grid = sender as DataGridView;
                Assert.AssertNotNull(grid, "grid must not be null");
                if (grid == null)
                {
                    return;
                }

                grid.SelectAll();
            }
        }

        private static void GridDataSourceChanged(object sender, EventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            Assert.AssertNotNull(grid, "grid must not be null");
            if (grid == null)
            {
                return;
            }

            // When the Tag is missing or is not a GridStatusInformation, nothing was recorded and
            // the new data is left as bound.
            GridStatusInformation info = grid.Tag as GridStatusInformation;
            if (info != null)
            {
                if (info.Column != null)
                {
                    // GridSorted is detached while the stored sort is replayed, so the replay does
                    // not write back into the state being read.
                    grid.Sorted -= GridSorted;
                    grid.Sort(info.Column, info.Direction);
                    grid.Sorted += GridSorted;
                }

                // Guards against a smaller new source: a stored position of row 7 with only 5 rows
                // now present is skipped, and the current cell stays where binding put it.
                if (info.CurrentRowIndex >= 0 && info.CurrentColumnIndex >= 0 &&
                    grid.Rows.Count > info.CurrentRowIndex &&
                    grid.Rows[info.CurrentRowIndex].Cells.Count > info.CurrentColumnIndex)
                {
                    grid.CurrentCell = grid.Rows[info.CurrentRowIndex].Cells[info.CurrentColumnIndex];
                }
            }
        }

        /// <summary>
        /// Any other object in Tag is replaced by a new GridStatusInformation. An existing one is
        /// updated in place, so its stored cell position survives.
        /// </summary>
        private static void UpdateSortedTag(Control grid, DataGridViewColumn sortedColumn, ListSortDirection sortDirection)
        {
            GridStatusInformation info = grid.Tag as GridStatusInformation;
            if (info != null)
            {
                info.Column = sortedColumn;
                info.Direction = sortDirection;
                return;
            }

            grid.Tag = new GridStatusInformation(sortedColumn, sortDirection);
        }

        /// <summary>
        /// Does nothing when there is no current cell. Otherwise it updates the stored indices or,
        /// when the Tag holds no GridStatusInformation, replaces the Tag.
        /// </summary>
        private static void UpdateCurrentCell(DataGridView grid)
        {
            GridStatusInformation info = grid.Tag as GridStatusInformation;
            if (info != null)
            {
                if (grid.CurrentCell != null)
                {
                    info.CurrentRowIndex = grid.CurrentCell.RowIndex;
                    info.CurrentColumnIndex = grid.CurrentCell.ColumnIndex;
                }
            }
            else
            {
                if (grid.CurrentCell != null)
                {
                    grid.Tag = new GridStatusInformation(grid.CurrentCell);
                }
            }
        }

        private static void GridSorted(object sender, EventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            Assert.AssertNotNull(grid, "grid must not be null");
            if (grid == null)
            {
                return;
            }

            // Any SortOrder other than Ascending, including None, is stored as Descending.
            UpdateSortedTag(grid, grid.SortedColumn, grid.SortOrder == SortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
        }

        private static void GridCurrentCellClick(object sender, EventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid != null)
            {
                UpdateCurrentCell(grid);
            }
        }

        /// <summary>
        /// bindingListTemplate must expose a public static AddCustomSortedColumn(string) method and
        /// a public static SortEvent event taking a CustomSort handler, as a closed
        /// SortableBindingList&lt;T&gt; does; otherwise the reflection lookups below return null
        /// and the calls throw. Calling this again for the same property replaces its sort method
        /// and drops any Comparison registered for it.
        /// </summary>
        public static void RegisterSortMethod(Type bindingListTemplate, string propertyName, CustomSortMethod sortMethod)
        {
            using (LogManager.GetTracer(Logger))
            {
                MethodInfo m = bindingListTemplate.GetMethod("AddCustomSortedColumn");
                // Invoked with a null target because the method is static; this adds the property
                // name to the names PropertyComparer hands to SortEvent.
                m.Invoke(null, new object[] { propertyName });
                PropertyName2SortType[propertyName] = sortMethod;
                PropertyName2Comparison.Remove(propertyName);

                if (BindinglistTypeDispatchers.Contains(bindingListTemplate))
                {
                    return;
                }

                BindinglistTypeDispatchers.Add(bindingListTemplate);

                EventInfo sortEvent = bindingListTemplate.GetEvent("SortEvent");
                sortEvent.AddEventHandler(null, new CustomSort(SortDispatcher));
            }
        }
        /// <summary>
        /// Registers a comparison of two whole items for a property; descending sorts reverse it.
        /// </summary>
        public static void RegisterSortMethod(Type bindingListTemplate, string propertyName, Comparison<object> comparison)
        {
            // The Comparison is stored after the call because that overload removes any Comparison
            // for the property. The sort method passed here only fills PropertyName2SortType,
            // which SortDispatcher does not read while a Comparison exists.
            RegisterSortMethod(bindingListTemplate, propertyName, CustomSortMethod.SortIntegers);
            PropertyName2Comparison[propertyName] = comparison;
        }

        /// <summary>
        /// Runs inside PropertyComparer.Compare for each pair of items; Value1 and Value2 are the
        /// whole items, not property values.
        /// </summary>
        private static void SortDispatcher(SortableBindingListSortCompareEventArgs args)
        {
            Comparison<object> comparison;
            // A registered Comparison takes precedence over the registered sort type.
            if (PropertyName2Comparison.TryGetValue(args.ColumnName, out comparison))
            {
                int result = comparison(args.Value1, args.Value2);
                args.SortResult = args.Direction == ListSortDirection.Descending ? -result : result;
                args.Handled = true;
                return;
            }
            // A column name known to PropertyComparer but missing here throws KeyNotFoundException
            // out of the comparison, and List.Sort wraps it in InvalidOperationException.
            switch (PropertyName2SortType[args.ColumnName])
            {
                case CustomSortMethod.SortIntegers:
                    SortNullableIntegers(args, args.ColumnName);
                    break;
                case CustomSortMethod.SortStrings:
                    SortNullableStrings(args, args.ColumnName);
                    break;
                case CustomSortMethod.SortDates:
                    SortNullableDates(args, args.ColumnName);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Detaches the formatting, click and value-changed handlers when the grid is disposed.
        /// </summary>
        private static void GridDisposed(object sender, EventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            Assert.AssertNotNull(grid, "grid must not be null");
            if (grid == null)
            {
                return;
            }

            grid.CellFormatting -= GridView1CellFormatting;
            grid.CellClick -= GridCellClick;
            grid.CellValueChanged -= GridCellValueChanged;
        }

        // Applies the alternating selection selection back colors to the grid 
        private static void GridView1CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid == null || grid.CurrentCell == null)
            {
                return;
            }

            // The current cell gets SteelBlue with white text when read-only and PaleGreen with
            // blue text when editable, which shows whether it accepts input.
            if (e.RowIndex == grid.CurrentCell.RowIndex && e.ColumnIndex == grid.CurrentCell.ColumnIndex)
            {
                if (grid.CurrentCell.ReadOnly)
                {
                    e.CellStyle.SelectionBackColor = Color.SteelBlue;
                    e.CellStyle.SelectionForeColor = Color.White;
                }
                else
                {
                    e.CellStyle.SelectionBackColor = Color.PaleGreen;
                    e.CellStyle.SelectionForeColor = Color.Blue;
                }
            }
            else
            {
                // Every other cell, including other cells of the selected row, falls back to the
                // grid's default selection colours (LightSteelBlue). While a current cell exists,
                // this also overrides the SteelBlue set on check-box columns.
                e.CellStyle.SelectionBackColor = grid.DefaultCellStyle.SelectionBackColor;
                e.CellStyle.SelectionForeColor = grid.DefaultCellStyle.SelectionForeColor;
            }
        }

        // Handles the GridCellChanged event of the grid and updates the data source (booleans only) 
        private static void GridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            UpdateDataSourceOnCheckBoxChange(sender, e, true);
        }

        // Handles the GridCellChanged event of the grid and updates the data source (booleans only) 
        private static void GridCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            UpdateDataSourceOnCheckBoxChange(sender, e, false);
        }

        private static void UpdateDataSourceOnCheckBoxChange(object sender, DataGridViewCellEventArgs e, bool toggle)
        {
            // Negative indices come from header clicks and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }

            DataGridView grid = sender as DataGridView;
            Assert.AssertNotNull(grid, "grid must not be null");
            if (grid == null)
            {
                return;
            }

            DataGridViewCell cell = grid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            if (cell == null)
            {
                return;
            }

            if (cell is DataGridViewCheckBoxCell)
            {
                DataGridViewRow row = grid.Rows[cell.RowIndex];

                // For a click, listeners receive the opposite of EditedFormattedValue, so a box
                // reading false is reported as true. For a value change, the value is passed
                // unchanged. The cast expects the cell to hold a bool.
                bool currentState = (bool)cell.EditedFormattedValue;
                bool newState = toggle ? !currentState : currentState;

                // Get the CheckBoxCell value in the currently clicked row 
                OnCheckBoxChanged(grid, row, cell, newState);

                // With MultiSelect on, the event is raised again for each selected row, each time
                // with the clicked cell, so listeners must apply the state to the row they are
                // given.
                if (grid.MultiSelect)
                {
                    foreach (DataGridViewRow gridViewRow in grid.SelectedRows)
                    {
                        OnCheckBoxChanged(grid, gridViewRow, cell, newState);
                    }
                }

                // Ending the edit after a click commits the check-box value to the cell.
                if (toggle)
                {
                    grid.EndEdit();
                }
            }
        }

        public static void ExecuteOperation(DataGridView grid, string operation)
        {
            // Listeners receive the items of the selected rows after WhereNotNull, the operation
            // name, and the grid as sender.
            OnBusinessObjectOperationExcuted(grid.SelectedItems().WhereNotNull().ToArray(), operation, grid);
        }

        /// <summary>
        /// With unselected true, the items come from UnSelectedItems instead of SelectedItems.
        /// </summary>
        public static void ExecuteOperation(DataGridView grid, string operation, bool unselected)
        {
            if (!unselected)
            {
                ExecuteOperation(grid, operation);
            }
            else
            {
                OnBusinessObjectOperationExcuted(grid.UnSelectedItems().WhereNotNull().ToArray(), operation, grid);
            }
        }

        /// <summary>
        /// Substituted for null or empty strings: AlphaMaxValue when sorting Descending and
        /// AlphaMinValue when sorting Ascending.
        /// </summary>
        private const string AlphaMaxValue = "ZZZZZZZZZZ";
        private const string AlphaMinValue = "";
        /// <summary>
        /// Reads the named property from each whole item through TypeDescriptor. A null item, a
        /// null property value or a value ConvertToInteger cannot turn into an int is replaced by
        /// Int32.MinValue for Ascending and Int32.MaxValue for Descending.
        /// </summary>
        private static void SortNullableIntegers(SortableBindingListSortCompareEventArgs args, string propertyName)
        {
            try
            {
                object value1 = args.Value1;
                object value2 = args.Value2;

                int i0 = args.Direction == ListSortDirection.Descending ? Int32.MaxValue : Int32.MinValue;
                int i1 = args.Direction == ListSortDirection.Descending ? Int32.MaxValue : Int32.MinValue;

                if (value1 != null)
                {
                    object o = TypeDescriptor.GetProperties(value1).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name)[propertyName].GetValue(value1);

                    if (o != null)
                    {
                        i0 = ConvertToInteger(o, args.Direction == ListSortDirection.Descending ? Int32.MaxValue : Int32.MinValue);
                    }
                }
                if (value2 != null)
                {
                    object o = TypeDescriptor.GetProperties(value2).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name)[propertyName].GetValue(value2);

                    if (o != null)
                    {
                        i1 = ConvertToInteger(o, args.Direction == ListSortDirection.Descending ? Int32.MaxValue : Int32.MinValue);
                    }
                }

                // Example: Ascending, 5 against a missing value compares 5 with Int32.MinValue and
                // gives 1, so the missing value sorts first. Descending compares 5 with
                // Int32.MaxValue and gives -1, negated to 1, so the missing value again sorts
                // first. A real value equal to the sentinel ties with a missing one.
                int result = i0 > i1 ? 1 : i0 < i1 ? -1 : 0;
                // The result is negated for Descending and left as is for Ascending;
                // PropertyComparer returns it unchanged.
                if (args.Direction == ListSortDirection.Descending)
                {
                    result *= -1;
                }

                args.SortResult = result;
                args.Handled = true;
            }
            catch (Exception e)
            {
                // Any failure, such as a property name the item does not have, leaves Handled
                // false, so PropertyComparer falls back to its own comparison of the property
                // values.
                GridFormatter.Logger.Error("Probem in SortNullableIntegers: " + e.Message);
            }
        }
        /// <summary>
        /// Null items, null values and values whose ToString is empty all become the sentinel for
        /// the direction; whitespace-only values are kept as they are.
        /// </summary>
        private static void SortNullableStrings(SortableBindingListSortCompareEventArgs args, string propertyName)
        {
            try
            {
                object value1 = args.Value1;
                object value2 = args.Value2;

                string v0 = args.Direction == ListSortDirection.Descending ? AlphaMaxValue : AlphaMinValue;
                string v1 = args.Direction == ListSortDirection.Descending ? AlphaMaxValue : AlphaMinValue;

                if (value1 != null)
                {
                    object o = TypeDescriptor.GetProperties(value1).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name)[propertyName].GetValue(value1);
                    v0 = o != null ? o.ToString() : string.Empty;
                }
                if (value2 != null)
                {
                    object o = TypeDescriptor.GetProperties(value2).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name)[propertyName].GetValue(value2);
                    v1 = o != null ? o.ToString() : string.Empty;
                }
                if (string.IsNullOrEmpty(v0))
                {
                    v0 = args.Direction == ListSortDirection.Descending ? AlphaMaxValue : AlphaMinValue;
                }
                if (string.IsNullOrEmpty(v1))
                {
                    v1 = args.Direction == ListSortDirection.Descending ? AlphaMaxValue : AlphaMinValue;
                }

                // String.Compare here uses the current culture. Example: Ascending, empty against
                // "b" compares "" with "b" and gives a negative result, so the empty value sorts
                // first. Descending compares "ZZZZZZZZZZ" with "b" and gives a positive result,
                // negated to negative, so it again sorts first.
                int result = String.Compare(v0, v1);
                if (args.Direction == ListSortDirection.Descending)
                {
                    result *= -1;
                }

                args.SortResult = result;
                args.Handled = true;
            }
            catch (Exception e)
            {
                GridFormatter.Logger.Error("Probem in SortNullableStrings: " + e.Message);
            }
        }
        /// <summary>
        /// Same scheme as the integer comparer, with DateTime.MinValue and DateTime.MaxValue as the
        /// sentinels for null items, null values and values ConvertToDate cannot read, so those
        /// entries come first in both directions.
        /// </summary>
        private static void SortNullableDates(SortableBindingListSortCompareEventArgs args, string propertyName)
        {
            try
            {
                DateTime maxToken = DateTime.MaxValue;
                DateTime minToken = DateTime.MinValue;

                object value1 = args.Value1;
                object value2 = args.Value2;

                DateTime dt0 = args.Direction == ListSortDirection.Descending ? maxToken : minToken;
                DateTime dt1 = args.Direction == ListSortDirection.Descending ? maxToken : minToken;

                if (value1 != null)
                {
                    object o = TypeDescriptor.GetProperties(value1).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name)[propertyName].GetValue(value1);

                    if (o != null)
                    {
                        dt0 = ConvertToDate(o, args.Direction == ListSortDirection.Descending ? maxToken : minToken);
                    }
                }

                if (value2 != null)
                {
                    object o = TypeDescriptor.GetProperties(value2).Cast<PropertyDescriptor>().ToDictionary(pr => pr.Name)[propertyName].GetValue(value2);

                    if (o != null)
                    {
                        dt1 = ConvertToDate(o, args.Direction == ListSortDirection.Descending ? maxToken : minToken);
                    }
                }

                int result = DateTime.Compare(dt0, dt1);

                if (args.Direction == ListSortDirection.Descending)
                {
                    result *= -1;
                }

                args.SortResult = result;

                args.Handled = true;
            }
            catch (Exception e)
            {
                Logger.Error("Probem in SortNullableDates: " + e.Message);
            }
        }

        /// <summary>
        /// Order of attempts: a boxed DateTime (a nullable DateTime with a value boxes the same
        /// way) is returned as is; then DateInformation.TryParse on the ToString text, preferring
        /// PreciseDate over ApproximatedDate; then DateTime.TryParse; otherwise defaultValue.
        /// </summary>
        private static DateTime ConvertToDate(object value, DateTime defaultValue)
        {
            if (value is DateTime)
            {
                return (DateTime)value;
            }

            DateInformation information;
            // A successful parse with neither date set falls through to DateTime.TryParse rather
            // than returning the default.
            if (DateInformation.TryParse(value.ToString(), out information))
            {
                if (information.PreciseDate.HasValue)
                {
                    return information.PreciseDate.Value;
                }
                if (information.ApproximatedDate.HasValue)
                {
                    return information.ApproximatedDate.Value;
                }
            }

            DateTime datum;
            // DateTime.TryParse reads the text with the current culture's date formats.
            bool ok = DateTime.TryParse(value.ToString(), out datum);
            if (ok)
            {
                return datum;
            }

            return defaultValue;
        }
        /// <summary>
        /// A boxed int returns at once, a null or empty string returns defaultValue, and a string
        /// that int.TryParse accepts returns its number. Everything else, including strings that
        /// fail to parse and other numeric types, goes to Converter.ConvertFrom&lt;int&gt;; if that
        /// throws, the error is logged and defaultValue is returned.
        /// </summary>
        private static int ConvertToInteger(object value, int defaultValue)
        {
            if (value is int)
            {
                return (int)value;
            }

            if (value is string)
            {
                string s = (value as string);
                if (string.IsNullOrEmpty(s))
                {
                    return defaultValue;
                }

                int i;
                if (int.TryParse(s, out i))
                {
                    return i;
                }
            }

            try
            {
                return Converter.ConvertFrom<int>(value);
            }
            catch (Exception e)
            {
                Logger.Error("ConvertToInteger mit " + value + " liefert: " + e.Message);
            }

            return defaultValue;
        }

        #endregion
    }
}
