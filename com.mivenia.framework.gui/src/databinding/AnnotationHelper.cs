/*
 * Extension that maps an annotation to a severity: null gives Severity.None, otherwise its State
 * is converted with ToSeverity.
 */
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.databinding.interfaces;

namespace com.mivenia.framework.gui.databinding
{
    public static class AnnotationHelper
    {
        public static Severity GetMaxSeverity(this Annotation a)
        {
            return a == null ? Severity.None : a.State.ToSeverity();
        }
    }
}
