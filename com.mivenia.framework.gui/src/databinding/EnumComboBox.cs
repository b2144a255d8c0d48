/*
 * A drop-down list combo box that shows localized display names of an enum and binds through
 * SelectedEnumWrapperValue to IEnumWrapper objects. It stays empty until the first non-null value
 * is bound. That value's runtime type, which needs a public parameterless constructor, fixes the
 * wrapper and enum types and fills the list. After that, each read or write creates a fresh
 * wrapper to convert between enum strings and display names. In the designer the built-in
 * DefaultEnumType is shown instead.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.common;
using System.Drawing;

namespace com.mivenia.framework.gui.databinding
{
	public class EnumComboBox : ComboBox
	{
		private bool _isInitialized;
		private Type _enumType;
		private Type _enumWrapperType;

		protected static bool IsRunningInDesigner {
			get { return DesignerEnvironment.IsRunningInDesigner; }
		}

		public EnumComboBox ()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			DrawMode = DrawMode.OwnerDrawFixed;
			DrawItem += new DrawItemEventHandler (EnumComboBoxDrawItem);
			FlatStyle = FlatStyle.Flat;
		}

		/// <summary>
		/// Owner draw centers each item's text; the selected item uses the system highlight text
		/// color, the others the combo box's ForeColor.
		/// </summary>
		private static void EnumComboBoxDrawItem (object sender, DrawItemEventArgs e)
		{
			var comboBox = sender as ComboBox;
			if (comboBox != null)
			{
				e.DrawBackground ();
				if (e.Index >= 0)
				{
					var strFormat = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center };
					Brush brush = new SolidBrush (comboBox.ForeColor);
					if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
					{
						brush = SystemBrushes.HighlightText;
					}
					e.Graphics.DrawString (
						comboBox.Items [e.Index].ToString(),
						comboBox.Font,
						brush,
						e.Bounds,
						strFormat
						);
				}
			}
		}

		/// <summary>
		/// Does nothing before initialization. Otherwise it rebuilds the list from a wrapper after
		/// its ChangeLanguage call and restores the selection by position, so the same enum stays
		/// selected only if the display names keep their order.
		/// </summary>
		public void ChangeLanguage ()
		{
			if (_isInitialized && !IsRunningInDesigner) 
			{
				int oldSelectedIndex = this.SelectedIndex;

				this.Items.Clear ();
				IEnumWrapper wrapper = (IEnumWrapper)Activator.CreateInstance (_enumWrapperType);
				wrapper.ChangeLanguage ();
				foreach (string dispName in wrapper.DisplayNames) 
				{
					Items.Add (dispName);
				}

				this.SelectedIndex = oldSelectedIndex;
			}
		}

		[Browsable (false)]
		[Bindable (true)]
		[DesignerSerializationVisibility (DesignerSerializationVisibility.Hidden)]
		[DefaultValue ("")]
		public object SelectedEnumWrapperValue 
		{
			get {
				if (IsRunningInDesigner)
				{
					InternalAddItems (new DefaultEnumType ());
					return DefaultEnumType.DefaultEnum.EnumA;
				}
				if (!_isInitialized)
					return null;
				IEnumWrapper wrapper = (IEnumWrapper)Activator.CreateInstance (_enumWrapperType);
				wrapper.Text = base.Text;
				wrapper.EnumValue = Enum.Parse (_enumType, wrapper.Text);
				return wrapper;
			}
			set 
			{
				// Null and DBNull leave list and selection unchanged; the first other value builds
				// the items from its type.
				if (value == null || value is DBNull)
					return;
				
				if (!_isInitialized) 
				{
					InternalAddItems (value);
				}
				IEnumWrapper wrapper = (IEnumWrapper)Activator.CreateInstance (_enumWrapperType);
				wrapper.Text = value.ToString();
				base.Text = wrapper.EnumString2DisplayName (wrapper.Text);
			}
		}

		public override string Text {
			get {
				if (IsRunningInDesigner)
				{
					return DefaultEnumType.DefaultEnum.EnumA.ToString ();
				}
				if (!_isInitialized)
				{
					return base.Text;
				}
				// Before initialization the base text is returned as is, and setting Text is
				// ignored until then.
				IEnumWrapper wrapper = (IEnumWrapper)Activator.CreateInstance (_enumWrapperType);
				wrapper.Text = base.Text;
				return wrapper.EnumString2DisplayName (wrapper.Text);
			}
			set {
				if (!IsRunningInDesigner)
				{
					if (_isInitialized)
					{
						IEnumWrapper wrapper = (IEnumWrapper)Activator.CreateInstance (_enumWrapperType);
						wrapper.Text = value;
						base.Text = wrapper.EnumString2DisplayName (wrapper.Text);
					}
				}
			}
		}

		private void InternalAddItems (object o) 
		{
			this.Items.Clear ();
			IEnumWrapper wrapper = (IEnumWrapper)Activator.CreateInstance (o.GetType ());
			_enumType = wrapper.EnumType;
			_enumWrapperType = wrapper.GetType ();
			foreach (string dispName in wrapper.DisplayNames) 
			{
				Items.Add(dispName);
			}
			_isInitialized = true;
		}

	}
}
