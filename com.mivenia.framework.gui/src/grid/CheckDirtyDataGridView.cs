using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.grid
{
    /// <summary>
    /// A grid over a list of entities that reports every edit, added or removed row through
    /// DirtyChanged and rebuilds the entities from its current cells.
    /// </summary>
    public abstract class CheckDirtyDataGridView<T> : DataGridView
    {
        public event EventHandler DirtyChanged;

        protected CheckDirtyDataGridView()
        {
            // A check box cell changes its value only on commit, so edits are committed at once.
            CurrentCellDirtyStateChanged += (sender, e) => { if (IsCurrentCellDirty) CommitEdit(DataGridViewDataErrorContexts.Commit); };
            CellValueChanged += (sender, e) => RaiseDirtyChanged();
        }

        protected abstract IEnumerable<CellConverter> CellConverters();

        protected abstract T BuildEntity(IDictionary<string, object> properties);

        /// <summary>
        /// One entity per row (the new-row placeholder excluded), in row order.
        /// </summary>
        public IEnumerable<T> BuildContent()
        {
            List<CellConverter> converters = CellConverters().ToList();
            List<T> result = new List<T>();
            foreach (DataGridViewRow row in Rows)
            {
                if (row.IsNewRow) continue;
                Dictionary<string, object> properties = new Dictionary<string, object>();
                foreach (CellConverter converter in converters)
                {
                    DataGridViewColumn column = Columns.Cast<DataGridViewColumn>().FirstOrDefault(c =>
                        string.Equals(c.DataPropertyName, converter.Name, StringComparison.OrdinalIgnoreCase));
                    properties[converter.Name] = converter.Convert(column == null ? null : row.Cells[column.Index].Value);
                }
                result.Add(BuildEntity(properties));
            }
            return result;
        }

        /// <summary>
        /// Called after rows were added to or removed from the bound list behind the grid's back.
        /// </summary>
        public void OnRowsAddedOrRemoved()
        {
            if (DataSource != null && BindingContext?[DataSource] is CurrencyManager manager)
                manager.Refresh();
            RaiseDirtyChanged();
        }

        private void RaiseDirtyChanged()
        {
            DirtyChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
