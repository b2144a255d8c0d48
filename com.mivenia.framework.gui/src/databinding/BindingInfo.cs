/*
 * Exposes a WinForms Binding through IDataBinding by forwarding each property to the wrapped
 * instance on every read, so the values follow later changes to that Binding.
 */
using System.Windows.Forms;
using com.mivenia.framework.gui.databinding.interfaces;

namespace com.mivenia.framework.gui.databinding
{
	internal class BindingInfo : IDataBinding
	{
		private readonly Binding _orig;

		public BindingInfo(Binding orig)
		{
			_orig = orig;
		}

		public Control Control {
			get { return _orig.Control; }
		}

		public string ControlProperty {
			get { return _orig.PropertyName; }
		}

		public object DataSource {
			get { return _orig.DataSource; }
		}

		public string DataSourceProperty {
			get { return _orig.BindingMemberInfo.BindingMember; }
		}

	}
}
