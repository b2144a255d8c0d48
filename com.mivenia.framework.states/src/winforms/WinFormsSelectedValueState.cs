using System;
using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms{
    /// <summary>
    /// This watches the SelectedValue of a ComboBox or ListBox.
    /// The state is enabled when the "CleanValue" equals the selected value(<see cref="System.Object.Equals(object)"/>)
    /// and disabled when the value doesn't equal(<see cref="System.Object.Equals(object)"/>) the watched value.
    /// </summary>
    public class WinFormsSelectedValueState : AbstractWinFormsChangeState<object>{
        private readonly ListControl _listControl;

        /// <summary>
        /// A null clean value means the state is enabled only while SelectedValue is null.
        /// </summary>
        public WinFormsSelectedValueState(ListControl control) :this(control,null){}

        public WinFormsSelectedValueState(ListControl control, object selectedValue) : base(control){
            _listControl = control;
            CleanContent = selectedValue;
            // Taken from the control's current SelectedValue at construction time.
            IsEnabledInternal = InternalState;
            SubscribeToEvent(_listControl,"SelectedValueChanged",HandleSelectedValueChange);
        }

        public override Control WatchedControl {
            get { return _listControl; }
        }

        #region -- state stuff --

        protected override object DisplayedContent {
            // SelectedValue depends on ValueMember, so the clean value must be of the same kind as
            // the ValueMember values.
            get { return _listControl.SelectedValue; }
            set { _listControl.SelectedValue = value; }
        }

        protected override bool InternalState {
            get {
                // Static Equals treats two nulls as equal and never throws on a null clean value.
                return Equals(CleanContent, _listControl.SelectedValue);
            }
        }

        protected override void SetReason(){
            ChangeReasonInternal = _listControl;
        }

        #endregion

        #region -- events --

        /// <summary>
        /// Virtual so a subclass can filter events before the state is re-evaluated.
        /// </summary>
        protected virtual void HandleSelectedValueChange(object sender, EventArgs args){
            CheckStateChange();
        }
        #endregion
    }
}
