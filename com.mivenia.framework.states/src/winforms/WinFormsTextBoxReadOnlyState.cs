/*
 * Reports a TextBoxBase's ReadOnly flag as its enabled value. The constructor reads the flag once
 * and hooks ReadOnlyChanged so every change calls CheckStateChange, with the text box set as the
 * change reason.
 */
using System;
using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms{
    /// <summary>
    /// Watches the ReadOnly flag of a textbox
    /// </summary>
    public class WinFormsTextBoxReadOnlyState : AbstractWinFormsState{
        private readonly TextBoxBase _textBox;
        
        public WinFormsTextBoxReadOnlyState(TextBoxBase textBox) : base(textBox){
            _textBox = textBox;
            IsEnabledInternal = InternalState;
            SubscribeToEvent(_textBox,"ReadOnlyChanged",HandleReadOnlyChange);
        }

        #region -- state stuff --

        protected override bool InternalState {
            get {
                // Enabled means read-only, so a box that accepts typing reports false.
                return _textBox.ReadOnly;
            }
        }

        protected override void SetReason(){
            ChangeReasonInternal = _textBox;
        }
        #endregion
        #region -- events --

        protected virtual void HandleReadOnlyChange(object sender, EventArgs args){
            CheckStateChange();
        }

        #endregion
    }
}
