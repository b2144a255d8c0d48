/*
 * Drives the Enabled status of controls and menu items from a state, inverted per target where
 * requested. A tab control is never disabled: an enabled state shows it in bold and lets its pages
 * be left, a disabled state shows it in regular style and cancels Validating on the selected page,
 * which in Windows Forms keeps focus from moving away. Any other component type raises
 * ArgumentException.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace com.mivenia.framework.states.winforms
{
    /// <summary>
    /// An a StateAdapter that can control the Enabled status of GUI components.
    /// </summary>
    public class WinFormsEnabledAdapter : AbstractStateAdapter<Component>
    {
        ///
        public WinFormsEnabledAdapter()
        {
        }

        ///
        public WinFormsEnabledAdapter(IState state) : base(state)
        {
        }

        ///
        protected override void AdjustInitialState(Component target, bool enabled)
        {
            ProcessStateChange(target, enabled);
        }

        ///
        protected override void ProcessStateChange(Component target, bool enabled)
        {
            Control control = target as Control;
            if (control != null)
            {
                TabControl tabControl = control as TabControl;
                if (tabControl != null)
                {
                    if (enabled)
                    {
                        Font font = tabControl.Font;
                        // Font instances are immutable, so a new one with the same family and size
                        // is built to change the style.
                        tabControl.Font = new Font(font.FontFamily, font.SizeInPoints, FontStyle.Bold);
                        // A new delegate over the same static method compares equal, so this
                        // removes the one added in the disabled branch, whichever page got it.
                        foreach (TabPage tabPage in tabControl.TabPages)
                        {
                            TypeDescriptor.GetEvents(tabPage)["Validating"].RemoveEventHandler(tabPage, new CancelEventHandler(CancelEvent));
                        }
                    }
                    else
                    {
                        Font font = tabControl.Font;
                        tabControl.Font = new Font(font.FontFamily, font.SizeInPoints, FontStyle.Regular);
                        TabPage selectedTabPage = tabControl.SelectedTab;
                        // Only the page selected at this moment gets the handler; switching pages
                        // later does not move it.
                        TypeDescriptor.GetEvents(selectedTabPage)["Validating"].AddEventHandler(selectedTabPage, new CancelEventHandler(CancelEvent));
                    }
                }
                else
                {
                    control.Enabled = enabled;
                }
            }
            else
            {
                MenuItem menu = target as MenuItem;
                if (menu != null)
                {
                    menu.Enabled = enabled;
                }
                else
                {
                    // When reached from Add with a state set, this throws before the target is
                    // stored, so the target is not kept.
                    throw new ArgumentException("we can't handle that object: " + target, "target");
                }
            }
        }

        private static void CancelEvent(object sender, CancelEventArgs e)
        {
            // Cancelling Validating keeps focus on the page being validated.
            e.Cancel = true;
        }
    }
}
