/*
 * Carries the IDataBinding view of a newly added binding to BindingAdded subscribers; it is fixed
 * at construction.
 */
using System;
using com.mivenia.framework.gui.databinding.interfaces;

namespace com.mivenia.framework.gui.databinding
{
	public class BindingAddedEventArgs : EventArgs
	{
		private readonly IDataBinding _binding;

		public BindingAddedEventArgs(IDataBinding newBinding)
		{
			_binding = newBinding;
		}

		public IDataBinding Binding
		{
			get
			{
				return _binding;
			}
		}
	}
}
