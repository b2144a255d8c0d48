/*
 * Describes one binding: which property of which control is tied to which property of which data
 * source object.
 */
using System.Windows.Forms;

namespace com.mivenia.framework.gui.databinding.interfaces
{
    public interface IDataBinding
    {
        Control Control
        {
            get;
        }

        string ControlProperty
        {
            get;
        }

        object DataSource
        {
            get;
        }

        string DataSourceProperty
        {
            get;
        }
    }
}
