/*
 * Helpers for WinForms bindings: re-reading a control's value, deciding which binding of a control
 * is its primary one, and following a chain of BindingSource objects down to the actual data
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using com.mivenia.framework.gui.databinding.interfaces;

namespace com.mivenia.framework.gui.databinding
{
	public static class BindingUtils
	{

		/// <summary>
		/// Only the first entry of the control's DataBindings re-reads from the data source; a
		/// control without bindings is left alone.
		/// </summary>
		public static void Rebind (this Control control)
		{
			ControlBindingsCollection bindings = control.DataBindings;
			if (bindings.Count > 0)
			{
				bindings[0].ReadValue ();
			}
		}

		public static bool IsPrimaryBinding(IDataBinding binding)
		{
			return IsPrimaryBinding (binding.Control, binding.ControlProperty);
		}

		public static bool IsPrimaryBinding(Binding binding)
		{
			return IsPrimaryBinding (binding.Control, binding.PropertyName);
		}

		/// <summary>
		/// Unwraps nested BindingSource instances until something else is reached; a Type at the
		/// end, as MiveniaBindingSource sets when unbound, is reported as null.
		/// </summary>
		public static object ResolvedDataSource(Binding binding)
		{
			object dataSource = binding.DataSource;
			while (dataSource != null && dataSource is BindingSource) 
			{
				dataSource = ((BindingSource)dataSource).DataSource;
			}
			if (dataSource is Type)
				dataSource = null;

			return dataSource;
		}

		/// <summary>
		/// A control with exactly one binding treats it as primary. With several, only the binding
		/// to the property named by the control type's DefaultBindingPropertyAttribute is primary,
		/// and none is when the type has no such attribute.
		/// </summary>
		public static bool IsPrimaryBinding (Control control, string controlProperty)
		{
			if (control == null)
				return false;

			if (control.DataBindings.Count == 1)
				return true;

			string defaultProperty = GetDefaultBindingProperty (control.GetType ());
			return defaultProperty != null && (defaultProperty == controlProperty);
		}

		/// <summary>
		/// Caches the attribute lookup per control type, null results included, so reflection runs
		/// once per type.
		/// </summary>
		private static readonly Dictionary <Type, string> DefaultBindingProperties = new Dictionary <Type, string>();

		private static string GetDefaultBindingProperty (Type controlType)
		{
			string defaultProperty;
			if (!DefaultBindingProperties.TryGetValue (controlType, out defaultProperty)) 
			{
				defaultProperty = null;
				object[] attrs = controlType.GetCustomAttributes (typeof (DefaultBindingPropertyAttribute), true);
				if (attrs.Length > 0) 
				{
					var attr = attrs [0] as DefaultBindingPropertyAttribute;
					if (attr != null) 
						defaultProperty = attr.Name;
				}
				DefaultBindingProperties.Add (controlType, defaultProperty);
			}
			return defaultProperty;
		}
	}
}
