/*
 * Callback carrying a changed date, or null when there is no date.
 */
using System;

namespace com.mivenia.framework.gui.databinding
{
    public delegate void DateChanged(DateTime? theDate);
}
