using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// State to reflect that a ListControl has a non-empty data source. With
    /// the constructor you may also specify a threshold value for the minimum
    /// number of entries.
    /// </summary>
    public sealed class WinFormsDataSourceListFillState : AbstractWinFormsState
    {
        private readonly ListControl _listControl;
        private readonly DataGrid _gridControl;
        private BindingManagerBase _bindingManager;
        private readonly int _threshold;

        /// <summary>
        /// State to reflect that a ListControl has a non-empty data source.
        /// @param pControl to observe
        /// </summary>
        public WinFormsDataSourceListFillState(ListControl pControl) : this(pControl, 1)
        {
            // delegated
        }

        /// <summary>
        /// State to reflect that a ListControl has a specified minimum
        /// number of items in its data source.
        /// @param pControl to observe
        /// @param pThreshold minimum for the number of entries to reflected in the state
        /// </summary>
        public WinFormsDataSourceListFillState(ListControl pControl, int pThreshold)
            : base(pControl)
        {
            this._listControl = pControl;
            // A threshold of 0 or less makes the state always enabled.
            this._threshold = pThreshold;

            // the next two statemens are defined in this way because the
            // AbstractWinFormsState doesn't provide special handling for design
            // time. The nextity to use states in the gui designer must be implemented by
            // classes themselves.
            IsEnabledInternal = InternalState;
        }

        /// <summary>
        /// State to reflect that a DataGrid has a non-empty data source. With
        /// the constructor you may also specify a threshold value for the minimum
        /// number of entries.
        /// </summary>
        public WinFormsDataSourceListFillState(DataGrid pControl) : this(pControl, 1)
        {
            // delegated
        }


        /// <summary>
        /// State to reflect that a DataGrid has a specified minimum
        /// number of items in its data source.
        /// @param pControl to observe
        /// @param pThreshold minimum for the number of entries to reflected in the state
        /// @throws ArgumentException if the thresholds > 1
        /// as the DataGrid doesn't provide access to the fields 'datamember' and
        /// will probably be deprecated.
        /// @throws ArgumentNullException for <code>pControl == null</code>.
        /// </summary>
        public WinFormsDataSourceListFillState(DataGrid pControl, int pThreshold)
            : base(pControl)
        {
            // Only thresholds up to 1 are accepted for a DataGrid.
            if (pThreshold > 1)
            {
                throw new ArgumentException("FIXME: only threashold=1 supported");
            }

            this._gridControl = pControl;
            this._threshold = pThreshold;

            // the next two statemens are defined in this way because the
            // AbstractWinFormsState doesn't provide special handling for design
            // time. The nextity to use states in the gui designer must be implemented by
            // classes themselves.
            IsEnabledInternal = InternalState;

            // Called here and again whenever the DataSource or BindingContext changes.
            this.UpdateBindingManager();
            _gridControl.DataSourceChanged += HandleBindingChanged;
            _gridControl.BindingContextChanged += HandleBindingChanged;
        }


        /// <summary>
        /// Getter for the state's threshold value.
        /// @return the state's threshold value indicating ...= 0
        /// </summary>
        public int Threshold
        {
            get { return _threshold; }
        }

        ///
        protected override bool InternalState
        {
            get
            {
                int count = 0;
                if (_listControl != null)
                {
                    // A list source is resolved to its list; other sources that are not an
                    // ICollection count as empty.
                    object source = _listControl.DataSource;
                    IListSource listSource = source as IListSource;
                    if (listSource != null)
                    {
                        source = listSource.GetList();
                    }
                    ICollection dataSource = source as ICollection;
                    count = (dataSource == null) ? 0 : dataSource.Count;
                }
                else
                {
                    IBindingList bindingListDataSource = _gridControl.DataSource as IBindingList;
                    IList listDataSource = _gridControl.DataSource as IList;
                    DataSet dataSetDataSource = _gridControl.DataSource as DataSet;
                    DataTable dataTableDataSource = _gridControl.DataSource as DataTable;
                    IListSource listSourceDataSource = _gridControl.DataSource as IListSource;

                    // For a DataSet the DataMember selects the table; a member that matches no
                    // table falls through to the IListSource branch.
                    if (dataSetDataSource != null)
                    {
                        DataTable table = dataSetDataSource.Tables[_gridControl.DataMember];
                        if (table != null)
                        {
                            dataTableDataSource = table;
                        }
                    }

                    // Checked in this order because a DataTable is also an IListSource and a
                    // DataSet also matches several branches.
                    if (dataTableDataSource != null)
                    {
                        count = dataTableDataSource.Rows.Count;
                    }
                    else if (listSourceDataSource != null)
                    {
                        // When the source holds a list collection, only the first inner list is
                        // counted.
                        if (listSourceDataSource.ContainsListCollection)
                        {
                            IList list = listSourceDataSource.GetList();
                            if (list != null && list.Count > 0)
                            {
                                // probably not exception safe...
                                IList innerList = list[0] as IList;
                                if (innerList != null)
                                {
                                    count = innerList.Count;
                                }
                            }
                        }
                        else
                        {
                            IList list = listSourceDataSource.GetList();
                            if (list != null)
                            {
                                count = list.Count;
                            }
                        }
                    }
                    else if (bindingListDataSource != null)
                    {
                        count = bindingListDataSource.Count;
                    }
                    else if (listDataSource != null)
                    {
                        count = listDataSource.Count;
                    }
                    else
                    {
                        // With no recognised source, a current row counts as one entry.
                        count = (_gridControl.CurrentRowIndex != -1) ? 1 : 0;
                    }
                }
                // For example, a threshold of 2 with one row gives false.
                return (count >= _threshold);
            }
        }

        ///
        protected override void SetReason()
        {
            if (_listControl == null)
            {
                ChangeReasonInternal = _gridControl;
            }
            else
            {
                ChangeReasonInternal = _listControl;
            }
        }

        /// <summary>
        /// Retrieves the binding manager and registers as listener.
        /// </summary>
        private void UpdateBindingManager()
        {
            BindingContext context = _gridControl.BindingContext;
            BindingManagerBase newManager = null;
            if (context != null)
            {
                // The manager is keyed by the source and member pair, so a different pair yields a
                // different manager.
                newManager = context[_gridControl.DataSource, _gridControl.DataMember];
            }
            // Handlers move only when the manager changes, so the same manager is never subscribed
            // twice.
            if (!ReferenceEquals(_bindingManager, newManager))
            {
                if (_bindingManager != null)
                {
                    _bindingManager.PositionChanged -= HandlePostionChanged;
                }
                if (newManager != null)
                {
                    newManager.PositionChanged += HandlePostionChanged;
                }
                _bindingManager = newManager;
            }
        }

        /// <summary>
        /// Position of the data source has changed.
        /// @param pSource The event source.
        /// @param pArgs The event.
        /// </summary>
        private void HandlePostionChanged(object sender, EventArgs args)
        {
            CheckStateChange();
        }

        /// <summary>
        /// Data source or binding context of the grid has changed.
        /// </summary>
        private void HandleBindingChanged(object sender, EventArgs args)
        {
            UpdateBindingManager();
            CheckStateChange();
        }
    }
}
