/*
 * Keeps Windows Forms controls that invoke a command in step with that command's status. When the
 * base adapter reports a command change, each invoker in its map is updated: it is enabled only
 * for Enabled and hidden only for Unavailable.
 */
using com.mivenia.framework.common;
using System.Collections.Generic;
using System.Windows.Forms;

namespace com.mivenia.framework.gui.command.adapter
{
    /// <summary>
    /// a derived class to adapt a control with a command
    /// </summary>
    public class ControlCommandAdapter : CommandAdapter
    {
        #region Construction
        public ControlCommandAdapter()
            : base()
        {
        }

        public ControlCommandAdapter(Control control, string eventName)
            : base( control, eventName )
        {
        }
        #endregion //Construction

        #region override for CommandAdapter
        protected override void OnCommandChanged( Command command )
        {
            base.OnCommandChanged( command );

            foreach( KeyValuePair<object, List<string>> pair in InvokerToEventsMap )
            {
                // Every invoker key must be a Control, since any other key type fails this cast.
                Control control = (Control)pair.Key;

                control.Enabled = ( command.Status == CommandStatus.Enabled );
                // So Disabled leaves the control visible but unusable.
                control.Visible = !( command.Status == CommandStatus.Unavailable );
            }
        }
        #endregion //overrides
    }
}
