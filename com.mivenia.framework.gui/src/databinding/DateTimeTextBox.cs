/*
 * Shows a date as plain text and, on focus, swaps itself for a hidden DateTimePicker with a check
 * box, so that an unchecked picker stands for no date. Focus hides the textbox and puts the picker
 * into the same parent. Leaving the picker removes it, writes its date or an empty string back
 * through the Text setter and shows the textbox again. Each assignment to Text, from code or from
 * the picker, raises DateChangedEvent with the date or null. Move and Resize keep the picker over
 * the textbox.
 */
using System;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.databinding
{
    /// <summary>
    /// Textbox mit DateTimePicker zum Anhaken insbesondere in Tabular-Display
    /// Damit kann Nichtdefiniert auch in der DB als NULL geschrieben werden.
    /// </summary>
    public class DateTimeTextBox : TextBox
    {

        /// <summary>
        /// Owned by this textbox; it only sits in the parent's controls between gaining focus and
        /// leaving the picker.
        /// </summary>
        private readonly DateTimePicker _dateTimePicker;

        public DateTimeTextBox()
        {
            // Instanz vom DateTimePicker erzeugen
            _dateTimePicker = new DateTimePicker
                                           {
                                               Visible = false,
                                               ShowCheckBox = true,
                                               Checked = false,
                                               Format = DateTimePickerFormat.Short,
                                               Location = Location,
                                               Name = Name + "_Picker",
                                               Value = DateTime.Now
                                           };
            // Eventhandler zum Picker
            _dateTimePicker.Leave += DateTimePickerLeave;
            // Wenn der TextBoxgrösser, kleiner, oder verschoben wird, auch reagieren resp. DateTimePicker Grösse anpassen.
            Resize += DateTimeTextBoxResize;
            Move += DateTimeTextBoxMove;
            // Wenn die TextBox Fokus erhält, schauen wir ob der DateTimePicker ein gültiges Datum hat und zeigen den Picker
            GotFocus += DateTimeTextBoxGotFocus;
        }

        public event DateChanged DateChangedEvent;

        private void OnDateChanged(DateTime? theDate)
        {
            if (DateChangedEvent != null)
            {
                DateChangedEvent(theDate);
            }
        }

        public DateTime MaxDate
        {
            set { _dateTimePicker.MaxDate = value; }
            get { return _dateTimePicker.MaxDate; }
        }

        /// <summary>
        /// A parsable string checks the picker and keeps the text as given; anything else,
        /// including null or empty, unchecks it and clears the text. Assigning a date outside the
        /// picker's MinDate or MaxDate makes DateTimePicker throw ArgumentOutOfRangeException.
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                DateTime result;
                if (DateTime.TryParse(value, out result))
                {
                    _dateTimePicker.Checked = true;
                    _dateTimePicker.Value = result;
                    base.Text = value;
                }
                else
                {
                    _dateTimePicker.Checked = false;
                    base.Text = "";
                }
                // Fires after every assignment, even when nothing changed; for example, setting ""
                // twice raises the event with null twice.
                if (_dateTimePicker.Checked)
                {
                    OnDateChanged(_dateTimePicker.Value);
                }
                else
                {
                    OnDateChanged(null);
                }
            }
        }

        public DateTimePickerFormat Format
        {
            get { return _dateTimePicker.Format; }
            set { _dateTimePicker.Format = value; }
        }


        private void DateTimeTextBoxGotFocus(Object sender, EventArgs e)
        {
            EnterControl();
        }

        /// <summary>
        /// Needs a non-null Parent, because the picker is added to it on each focus and removed
        /// again on leave.
        /// </summary>
        private void EnterControl()
        {
            Hide();
            Parent.Controls.Add(_dateTimePicker);
            _dateTimePicker.Show();
            _dateTimePicker.Focus();
        }

        /// <summary>
        /// Assigning Text here goes through the override above, so leaving the picker re-parses the
        /// short date string and raises DateChangedEvent.
        /// </summary>
        private void DateTimePickerLeave(Object sender, EventArgs e)
        {
            Parent.Controls.Remove(_dateTimePicker);
            _dateTimePicker.Hide();
            if (_dateTimePicker.Checked)
            {
                Text = _dateTimePicker.Value.ToShortDateString();
            }
            else Text = "";
            Show();
        }

        private void DateTimeTextBoxMove(Object sender, EventArgs e)
        {
            SynchronizeSizeAndPosition();
        }

        private void DateTimeTextBoxResize(Object sender, EventArgs e)
        {
            SynchronizeSizeAndPosition();
        }

        /// <summary>
        /// Copies the textbox bounds so the picker appears exactly where the textbox was. The
        /// initializer reads Location and Name at construction, before the designer sets them, so
        /// these handlers are what keep the position right.
        /// </summary>
        private void SynchronizeSizeAndPosition()
        {
            _dateTimePicker.Width = Width;
            _dateTimePicker.Height = Height;
            _dateTimePicker.Left = Left;
            _dateTimePicker.Top = Top;
        }
    }
}
