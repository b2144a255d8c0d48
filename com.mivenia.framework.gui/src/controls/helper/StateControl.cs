/*
 * Extension methods for change tracking. IsWatchedControl decides by type whether a control takes
 * part, and ChangeStates produces IWinFormsChangeState objects that pair a control with its
 * current value.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.states.winforms;

namespace com.mivenia.framework.gui.controls.helper
{
    public static class StateControl
    {
        /// <summary>
        /// Matching is by type, so subclasses of these types count too; ChangeStates has no
        /// dedicated case for some of them, such as Label, Button or DataGridView.
        /// </summary>
        public static bool IsWatchedControl(this Control control)
        {
            if (control is TextBoxBase ||
                control is CheckBox ||
                control is PictureBox ||
                control is Button ||
                control is RadioButton ||
                control is ComboBox ||
                control is ListBox ||
                control is DateTimePicker ||
                control is TreeView ||
                control is GroupBox ||
                control is Label ||
                control is DataGridView)
                return true;

            return false;
        }

        /// <summary>
        /// This is an iterator, so values are read when the sequence is enumerated, not when
        /// ChangeStates is called. The checks are independent rather than exclusive, so a control
        /// that matches several casts yields one state for each match.
        /// </summary>
        public static IEnumerable<IWinFormsChangeState> ChangeStates(this Control control)
        {
            var textBox = control as TextBoxBase;
            if (textBox != null)
                yield return new WinFormsTextState(textBox, textBox.Text);

            var checkBox = control as CheckBox;
            if (checkBox != null)
                yield return new WinFormsCheckBoxCheckedState(checkBox, checkBox.Checked);

            var enumComboBox = control as EnumComboBox;
            if (enumComboBox != null)
                yield return new WinFormsSelectedItemState(enumComboBox, enumComboBox.SelectedItem);

            var comboBox = control as ComboBox;
            if (comboBox != null)
                yield return new WinFormsSelectedItemState(comboBox, comboBox.SelectedItem);

            var dateTimePicker = control as DateTimePicker;
            if (dateTimePicker != null)
                yield return new WinFormsDateTimePickerState(dateTimePicker, dateTimePicker.Value);

            var listBox = control as ListBox;
            if (listBox != null)
                yield return new WinFormsSelectedItemState(listBox, listBox.SelectedItem);

            var radioButton = control as RadioButton;
            if (radioButton != null)
                yield return new WinFormsRadioButtonCheckedState(radioButton, radioButton.Checked);

            var enumRadioGroup = control as EnumRadioGroup;
            // An EnumRadioGroup yields one state for each of its radio buttons, each holding that
            // button's own Checked value.
            if (enumRadioGroup != null)
                foreach (RadioButton rb in enumRadioGroup.RadioButtons)
                    yield return new WinFormsRadioButtonCheckedState(rb, rb.Checked);

            var date = control as DateControl;
            if (date != null)
                yield return new WinFormsDateState(date);
        }
    }
}
