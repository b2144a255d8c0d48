using System;

namespace com.mivenia.framework.gui.service
{
    /// <summary>
    /// This callback is executed, when the user canceled the progress event.
    /// </summary>   
    public delegate void ProgressCancelled(object sender, EventArgs e);
}
