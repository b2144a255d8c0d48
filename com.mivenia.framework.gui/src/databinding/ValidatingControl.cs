/*
 * A control whose validation always returns an annotation with informational state and a fixed
 * message.
 */
using System.Windows.Forms;
using com.mivenia.framework.gui.databinding.interfaces;

namespace com.mivenia.framework.gui.databinding
{
    public class ValidatingControl : Control, IValidatingControl
    {
        public Annotation DoValidate()
        {
            return Annotation.Create(BindingState.HasInfos,"Here is my Annotation for you!");
        }
    }
}
