/*
 * A group box that shows one radio button per display name of an enum-wrapper type and exposes the
 * checked one as a data-bindable wrapper value. The first non-null value assigned to
 * SelectedEnumWrapperValue fixes the wrapper type from that value's runtime type, builds the
 * buttons and remembers the first data binding. _myValue carries the current choice: an enum name
 * when set from the data source, a display name when the user clicks. The getter turns either into
 * a fresh wrapper. With OnPropertyChanged binding, a click is written to the source and read back
 * at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.dialog.Interfaces;

namespace com.mivenia.framework.gui.databinding
{
    public class EnumRadioGroup : GroupBox, controls.IWatchedControl
    {
        protected static bool IsRunningInDesigner
        {
            get { return DesignerEnvironment.IsRunningInDesigner; }
        }


        /// <summary>
        /// Becomes true once AddItems has learnt the wrapper type; before that, SelectedIndex and
        /// ChangeLanguage do nothing.
        /// </summary>
        private bool _isInitialized;
        private Type _enumType;
        private Type _enumWrapperType;
        private Binding _dataBinding;
        private RadioButton _btnLastAdded;
        private const int VDist = 2;
        private const int HDist = 10;
        private readonly List<RadioButton> _lstRadioButtons = new List<RadioButton>();
        private string _myValue = "";

        public event EventHandler<EventArgs> Activating;

        /// <summary>
        /// Buttons are rebuilt with display names in the current language, and the choice is
        /// restored by position because the button texts change.
        /// </summary>
        public void ChangeLanguage()
        {
            if (_isInitialized && !IsRunningInDesigner)
            {
                var combinedIndex = SelectedIndex;
                ClearItems();
                var enumWrapper = (IEnumWrapper) Activator.CreateInstance(_enumWrapperType);
                enumWrapper.ChangeLanguage();
                
                foreach (var name in enumWrapper.DisplayNames)
                {
                    AddItem(name);
                }
                SelectedIndex = combinedIndex;
            }
        }

        [Browsable(false)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue("")]
        public object SelectedEnumWrapperValue
        {
            // In the designer the group's Text is returned instead of a wrapper; before any value
            // has been assigned the result is null.
            get
            {
                if (IsRunningInDesigner)
                    return Text;
                if (_enumWrapperType == null)
                    return null;
                
                var result = (IEnumWrapper)Activator.CreateInstance(_enumWrapperType);		// instantiate in required the enum-wrapper-type 
                // The wrapper's Text setter accepts either an enum name or a display name; if
                // _myValue is empty it leaves the wrapper's value as its constructor set it.
                result.Text = _myValue;
                // Text already holds the enum name here, so parsing it sets EnumValue explicitly
                // from that name.
                result.EnumValue = Enum.Parse(_enumType, result.Text);
                return result; 
            }

            set
            {
                if (value == null)
                    return;
                if (value is DBNull)
                    return;

                // Only the first real value builds the buttons. It takes DataBindings[0], so a
                // binding must already exist, as it does when the binding itself is the caller.
                if (!_isInitialized)
                {
                    AddItems(value);
                    _dataBinding = DataBindings[0];
                }

                // Uses the type found on the first assignment, not the type of this value.
                var wrapper = (IEnumWrapper)Activator.CreateInstance(_enumWrapperType);
                _myValue = value.ToString();					// save value
                wrapper.Text = _myValue;
                SetChecked(wrapper);
            }
        }

        /// <summary>
        /// Pushes the same ControlInfo to the group and to the buttons present now; buttons created
        /// later, for example by ChangeLanguage, do not get it.
        /// </summary>
        public ControlInfo Tags
        {
            set
            {
                Tag = value;
                foreach (var btn in _lstRadioButtons)
                {
                    btn.Tag = value;
                }
                
            }
        }

        public List<RadioButton> RadioButtons
        {
            get { return _lstRadioButtons; }
        }

        public int SelectedIndex
        {
            // Position of the first checked button. With none checked the loop runs to the end and
            // the result equals the button count, for example 3 for three buttons.
            get
            {
                var result = 0;
                foreach (var btn in RadioButtons)
                {
                    if (btn.Checked) 
                        break;
                    result++;
                }
                return result;
            }
            set
            {
                // Ignored until initialized. Checking the button at that position unchecks the
                // others, as radio buttons in one container do.
                if (_isInitialized)
                {
                    Assert.AssertInsideRange(value, "SelectedIndex", 0, RadioButtons.Count);
                    var i = 0;
                    foreach (var btn in RadioButtons)
		{
                        if (i == value)
		    {
                            btn.Checked = true;
                            break;
		    }
                        i++;
		}
	    }
            }
        }


        /// <summary>
        /// Replaces all buttons and records the enum and wrapper types from the given value's
        /// runtime type, which Activator.CreateInstance needs to have a parameterless constructor.
        /// </summary>
        private void AddItems(object o)
        {
            ClearItems();
            var enumWrapper = (IEnumWrapper) Activator.CreateInstance(o.GetType());
            _enumType = enumWrapper.EnumType;
            _enumWrapperType = enumWrapper.GetType();
            foreach (var name in enumWrapper.DisplayNames)
            {
                Controls.Add(AddItem(name));
            }
            _isInitialized = true;
        }

        /// <summary>
        /// Stacks buttons at x=16, the first at y=20 and each next one VDist below the last; with
        /// 17 pixel high buttons they land at y=20, 39 and 58. The group grows in height when a
        /// button's bottom plus VDist passes it, and widens to at least the button width plus 20.
        /// </summary>
        private RadioButton AddItem(string displayName)
        {
            var optItem = new RadioButton
                              {
                                  AutoSize = true, Checked = false, Text = displayName, Parent = this
                              };
            optItem.CheckedChanged += NewRadioButtonCheckedChanged;
            var pt = new System.Drawing.Point(16, 0);
            if (_btnLastAdded == null)
                pt.Y = 20;
            else
                pt.Y = _btnLastAdded.Location.Y + _btnLastAdded.Height + VDist;
            optItem.Location = pt;
            RadioButtons.Add(optItem);
            _btnLastAdded = optItem;

            if (Height < _btnLastAdded.Top + _btnLastAdded.Height + VDist)
                Height += _btnLastAdded.Height + VDist;
            if (Width < _btnLastAdded.Width + 20)
                Width = _btnLastAdded.Width + 20;
            
            return optItem;
        }

        private void NewRadioButtonCheckedChanged(object sender, EventArgs e)
        {
            var box = (RadioButton) sender;
            // Only the newly checked button counts; the button that loses its check also raises
            // CheckedChanged.
            if (box.Checked)
            {
                _myValue = box.Text;
                //if you dont commit the change upon item selection then the control doesn't work
                if(_dataBinding != null && _dataBinding.ControlUpdateMode == ControlUpdateMode.OnPropertyChanged){
                   // WriteValue calls the getter, which converts the display name. ReadValue then
                   // calls the setter, which turns _myValue back into the enum name and re-checks
                   // the matching button.
                   _dataBinding.WriteValue();
                   _dataBinding.ReadValue();
                }
                
            }
        }

        /// <summary>
        /// Resets _btnLastAdded so the next AddItem starts at the top again.
        /// </summary>
        private void ClearItems()
        {
            foreach (var btn in RadioButtons)
            {
                Controls.Remove(btn);
                btn.Dispose();	// must be called, when working with Designer
            }
            _btnLastAdded = null;
            RadioButtons.Clear();
        }

        /// <summary>
        /// Maps the wrapper's enum name to its current display name and compares that with each
        /// button's text; a name with no match leaves every button unchecked.
        /// </summary>
        private void SetChecked(IEnumWrapper wrapper)
        {
            // sets specified RadioButton to be checked
            var val = wrapper.EnumString2DisplayName(wrapper.Text);
            foreach (var btn in RadioButtons)
                btn.Checked = btn.Text == val;
        }
        #region Implementation of IWatchedControl

        /// <summary>
        /// On first use, creates a ControlInfo in Tag if Tag holds anything else, replacing that
        /// value.
        /// </summary>
        public IControlInfo ControlInfo
        {
            get
            {
                if (!(Tag is ControlInfo))
                    Tag = new ControlInfo(this, "");
                return Tag as ControlInfo;
            }
        }

        #endregion

    }
}
