/*
 * Tracks whether the selected item of a ComboBox or ListBox equals a stored clean item, using
 * object.Equals. The constructor records which kind of control it wraps and stores the clean item.
 * It then takes the starting enabled flag from that comparison and hooks SelectedIndexChanged, so
 * each selection change calls CheckStateChange. The ControlType chosen by the public constructors
 * drives the casts in both the displayed-content property and the comparison.
 */
using System;
using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms{
    /// <summary>
    /// This watches the SelectedItem of a ComboBox or ListBox.
    /// The state is enabled when the "CleanItem" equals the selected item(<see cref="System.Object.Equals(object)"/>)
    /// and disabled when the item doesn't equal(<see cref="System.Object.Equals(object)"/>) the watched item.
    /// </summary>
    public class WinFormsSelectedItemState : AbstractWinFormsChangeState<object>{
        private readonly ListControl _listControl;
        private readonly ControlType _controlType;

        public WinFormsSelectedItemState(ComboBox control,object selectedItem) : this(control,selectedItem,ControlType.Combobox){}

        public WinFormsSelectedItemState(ListBox control, object selectedItem) : this (control,selectedItem,ControlType.Listbox){}

        /// <summary>
        /// Only the two public constructors or subclasses choose the ControlType, and it must match
        /// the control's runtime type or the casts below throw InvalidCastException.
        /// </summary>
        protected WinFormsSelectedItemState(ListControl control, object selectedItem, ControlType t) : base(control) {
            _controlType = t;
            _listControl = control;
            CleanContent = selectedItem;
            // CleanContent must be set before this line because InternalState compares against it,
            // so a clean item "A" with "A" already selected starts enabled.
            IsEnabledInternal = InternalState;
            SubscribeToEvent(control,"SelectedIndexChanged",HandleSelectedIndexChange);
        }

        public override Control WatchedControl {
            get { return _listControl; }
        }

        #region -- state stuff --
        protected override object DisplayedContent {
            get {
                object retVal = null;
                // Casts per ControlType because SelectedItem belongs to ComboBox and ListBox
                // rather than ListControl, and an unmatched type leaves null.
                switch (_controlType) {
                    case ControlType.Combobox: {
                        retVal = ((ComboBox) _listControl).SelectedItem;
                        break;
                    }
                    case ControlType.Listbox: {
                        retVal = ((ListBox) _listControl).SelectedItem;
                        break;
                    }
                }
                return retVal;
            }
            set {
                switch (_controlType) {
                    case ControlType.Combobox: {
                        ((ComboBox) _listControl).SelectedItem = value;
                        break;
                    }
                    case ControlType.Listbox: {
                        ((ListBox) _listControl).SelectedItem = value;
                        break;
                    }
                }
            }
        }

        protected sealed override bool InternalState {
            get {
                switch (_controlType) {
                    case ControlType.Combobox: {
                        // Static Equals treats two nulls as equal, so a null clean item with
                        // nothing selected counts as enabled.
                        return Equals(CleanContent, ((ComboBox) _listControl).SelectedItem);
                    }
                    case ControlType.Listbox: {
                        return Equals(CleanContent, ((ListBox) _listControl).SelectedItem);
                    }
                    default: {
                        throw new InvalidOperationException("Shouldn't be here!");
                    }
                }
            }
        }

        protected override void SetReason(){
            ChangeReasonInternal = _listControl;
        }

        #endregion

        #region -- events --

        private void HandleSelectedIndexChange(object sender, EventArgs args){
            CheckStateChange();
        }

        #endregion

        #region -- helper stuff --

        protected enum ControlType{Combobox, Listbox}

        #endregion
    }
}
