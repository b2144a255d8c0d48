using System;
using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// State for SelectedIndexState.
    /// </summary>
    public class WinFormsSelectedIndexState : AbstractWinFormsChangeState<int>
    {
        /// <summary>
        /// Constant for no selection. Equals
        /// <code>-1</code>.
        /// </summary>
        public const int NoSelection = -1;

        private readonly ListControl _listControl;
        private readonly DataGrid _gridControl;

        private readonly ControlType _controlType;
        private BindingManagerBase _bindingManager;

        /// <summary>
        /// State for SelectedIndexState.
        /// @param pControl The control to manage.
        /// </summary>
        public WinFormsSelectedIndexState(ComboBox control) : this(control, NoSelection)
        {
            // empty
        }

        /// <summary>
        /// State for SelectedIndexState.
        /// @param pControl The control to manage.
        /// @param pIndex The initial index of listbox.
        /// </summary>
        public WinFormsSelectedIndexState(ComboBox control, int index) : this((ListControl) control, index)
        {
            // Runs after the shared constructor, which reads InternalState with _controlType still
            // at its default (Combobox). For a ListBox the first value is therefore computed the
            // combobox way.
            _controlType = ControlType.Combobox;
        }

        /// <summary>
        /// State for SelectedIndexState.
        /// @param pControl The control to manage.
        /// </summary>
        public WinFormsSelectedIndexState(ListBox control) : this(control, NoSelection)
        {
            // empty
        }

        /// <summary>
        /// State for SelectedIndexState.
        /// @param pControl The control to manage.
        /// @param pIndex The initial index of listbox.
        /// </summary>
        public WinFormsSelectedIndexState(ListBox control, int index) : this((ListControl) control, index)
        {
            _controlType = ControlType.Listbox;
        }

        /// <summary>
        /// State for SelectedIndexState.
        /// @param pControl The control to manage.
        /// </summary>
        public WinFormsSelectedIndexState(DataGrid control) : this(control, NoSelection)
        {
            // empty
        }

        /// <summary>
        /// State for SelectedIndexState.
        /// @param pControl The control to manage.
        /// @param pIndex The initial index of listbox.
        /// </summary>
        public WinFormsSelectedIndexState(DataGrid control, int index) : base(control)
        {
            // Validated first, so an index below -1 throws before anything is subscribed.
            CheckIndex(index);
            CleanContent = index;
            this._gridControl = control;
            _controlType = ControlType.Datagrid;

            // Must follow the _controlType assignment, because InternalState switches on it.
            IsEnabledInternal = InternalState;
            // DataGrid selection is tracked through the binding manager's position; on a data
            // source change the manager is replaced.
            SubscribeToEvent(control, "DataSourceChanged", this.HandleDataSourceChangedDg);
            UpdateBindingManager();
        }

        ///
        protected WinFormsSelectedIndexState(ListControl control, int index)
            : base(control)
        {
            CheckIndex(index);
            this._listControl = control;
            CleanContent = index;

            IsEnabledInternal = InternalState;
            SubscribeToEvent(control, "SelectedIndexChanged", this.HandleSelectedIndexChange);
        }

        ///
        public override Control WatchedControl
        {
            // Exactly one of the two fields is set, depending on the constructor used.
            get { return ((Control)_listControl) ?? _gridControl; }
        }

        ///
        protected override int DisplayedContent
        {
            get
            {
                switch (_controlType)
                {
                    case ControlType.Combobox:
                    case ControlType.Listbox:
                        return _listControl.SelectedIndex;

                    case ControlType.Datagrid:
                        return _gridControl.CurrentRowIndex;
                }
                // Unreachable while the type is one of the listed three; -1 means no selection.
                return -1;
            }
            set
            {
                switch (_controlType)
                {
                    case ControlType.Combobox:
                    case ControlType.Listbox:
                        _listControl.SelectedIndex = value;
                        break;

                    case ControlType.Datagrid:
                        _gridControl.CurrentRowIndex = value;
                        break;
                }
            }
        }

        ///
        protected override bool InternalState
        {
            get
            {
                switch (_controlType)
                {
                    case ControlType.Combobox:
                        return CleanContent == _listControl.SelectedIndex;

                    case ControlType.Listbox:
                        // A multi-select list box counts as enabled if the clean index is anywhere
                        // in its selection, or if nothing is selected and the clean index is NoSelection.
                        return CleanContent == NoSelection
                            ? ((ListBox)_listControl).SelectedIndices.Count == 0
                            : ((ListBox)_listControl).SelectedIndices.Contains(CleanContent);

                    case ControlType.Datagrid:
                        return CleanContent == _gridControl.CurrentRowIndex;
                }
                throw new InvalidOperationException();
            }
        }

        ///
        protected override void SetReason()
        {
            if (_controlType == ControlType.Datagrid)
            {
                ChangeReasonInternal = _gridControl;
            }
            else
            {
                ChangeReasonInternal = _listControl;
            }
        }

        /// <summary>
        /// Selection index of control has changed.
        /// @param pSender The source of event.
        /// @param pArgs The missing argument (of type EventArgs).
        /// </summary>
        protected virtual void HandleSelectedIndexChange(object sender, EventArgs args)
        {
            CheckStateChange();
        }

        /// <summary>
        /// Retrieves the binding manager and registers as listener.
        /// </summary>
        protected virtual void UpdateBindingManager()
        {
            BindingContext context = _gridControl.BindingContext;
            BindingManagerBase newManager = null;
            // A DataGrid with no source has no manager, so any earlier subscription is dropped.
            if (context != null && _gridControl.DataSource != null)
            {
                newManager = context[_gridControl.DataSource, _gridControl.DataMember];
            }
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
        /// DataSource of DataGrid is changed.
        /// @param pSender The source of event.
        /// @param pArgs The missing argument (of type EventArgs).
        /// </summary>
        protected virtual void HandleDataSourceChangedDg(object sender, EventArgs args)
        {
            CheckStateChange();
            // The value is checked before the binding manager is swapped, so that check reads the
            // current row with the old subscription still in place.
            UpdateBindingManager();
        }

        /// <summary>
        /// Position of the data source has changed.
        /// @param pSource The event source.
        /// @param pArgs The event.
        /// </summary>
        protected virtual void HandlePostionChanged(object sender, EventArgs args)
        {
            CheckStateChange();
        }

        /// <summary>
        /// Checks if an index is legal.
        /// @param pIndex The index to check.
        /// @throws ArgumentException If pIndex is below -1.
        /// </summary>
        protected void CheckIndex(int index)
        {
            // -1 is allowed and means no selection; for example -2 throws.
            if (index < NoSelection)
            {
                throw new ArgumentException("index must be >= " + NoSelection);
            }
        }

        /// <summary>
        /// Internal enumeration.
        /// </summary>
        protected enum ControlType
        {
            /// <summary>
            /// Internal
            /// </summary>
            Combobox,
            /// <summary>
            /// Internal
            /// </summary>
            Listbox,
            /// <summary>
            /// Internal
            /// </summary>
            Datagrid,
        }
    }
}
