/*
 * Tool strip counterpart of the control adapter. When the base adapter reports a command change,
 * each tool strip item in its invoker map is enabled only while the status is Enabled, and stays
 * shown unless the status is Unavailable. ToolStripItem does not derive from Control, so these
 * items need their own cast and class.
 */
using com.mivenia.framework.common;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.command.adapter
{
    public class ToolStripItemCommandAdapter : CommandAdapter
    {
        #region // Construction

        public ToolStripItemCommandAdapter()
            : base()
        {
        }

        public ToolStripItemCommandAdapter( ToolStripItem item, string eventName )
            : base( item, eventName )
        {
        }
        #endregion // construction

        #region override for CommandAdapter
        protected override void OnCommandChanged( Command command )
        {
            base.OnCommandChanged( command );

            foreach( KeyValuePair<object, List<string>> pair in InvokerToEventsMap )
            {
                ToolStripItem control = (ToolStripItem)pair.Key;

                control.Enabled = ( command.Status == CommandStatus.Enabled );
                control.Visible = !( command.Status == CommandStatus.Unavailable );
            }
        }
        #endregion //overrides
    }
}
