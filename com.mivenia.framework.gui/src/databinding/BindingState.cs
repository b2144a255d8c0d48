/*
 * Combinable binding status flags; Normal is zero, meaning no other flag is set.
 */
using System;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.databinding
{
    [Flags]
    public enum BindingState
    {
        Normal = 0,
        IsDirty = 1,
        HasMandatoryErrors = 2,
        HasOtherErrors = 4,
        HasWarnings=8,
        HasInfos=16
    }
}
