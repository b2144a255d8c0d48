using System.Windows.Forms;

namespace com.mivenia.framework.gui.databinding.interfaces
{
    /// <summary>
    /// This Interface should be implemented by all controls, that can be validated
    /// in DoValidate
    /// </summary>
    public interface IValidatingControl
    {
        /// <summary>
        /// This method has to return the real status of
        /// its very own control and has to set its siblings
        /// (e. g. alerter).          
        /// </summary>
        Annotation DoValidate();
    }
}
