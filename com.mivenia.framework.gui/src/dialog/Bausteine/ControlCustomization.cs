using System.Windows.Forms;
using com.mivenia.framework.common.logging;

namespace com.mivenia.framework.gui.dialog.bausteine
{
  //******************************************************************************
  //**
  //** Control
  //**
  //******************************************************************************

  /// <summary>
  /// Customization for the Controls added to a dialog
  /// Enable Return Key for Textbox and Combobox
  /// </summary>
  internal class ControlCustomization
  {
    private static readonly ILog Logger = LogManager.GetLogger(typeof(ControlCustomization));

    /// <summary>
    /// Walks the whole control tree and hooks Enter-to-Tab on single-line text boxes and combo
    /// boxes. Safe to call again on the same tree, because each handler is removed before it is
    /// added.
    /// </summary>
    public static void Customize(Control.ControlCollection controls)
    {
      using (LogManager.GetTracer(Logger))
      {
        foreach (Control c in controls)
        {
          // if Textbox single line exists add ReturnKeyEvent
          if (c is TextBoxBase && !((TextBoxBase) c).Multiline)
          {
            ((TextBoxBase) c).KeyDown -= ControlKeyDown;
            ((TextBoxBase) c).KeyDown += ControlKeyDown;
          }

          // if Combobox exists add ReturnKeyEvent
          if (c is ComboBox)
          {
            ((ComboBox) c).KeyDown -= ControlKeyDown;
            ((ComboBox) c).KeyDown += ControlKeyDown;
          }

          // recursive customizing
          Customize(c.Controls);

          // if Tabcontrol exists we need additional recursive customizing
          var control = c as TabControl;
          // TabControl and SplitContainer children are walked explicitly as well, so their pages
          // and panels are reached even when they do not appear in Controls.
          if (control != null)
          {
            foreach (TabPage page in control.TabPages)
            {
              Customize(page.Controls);
            }
          }

          // if SplitContainer exists we need additional recursive customizing
          var container = c as SplitContainer;
          if (container != null)
          {
            Customize(container.Panel1.Controls);
            Customize(container.Panel2.Controls);
          }
        }
      }
    }

    /// <summary>
    /// Simulate Keypress
    /// </summary>
    private static void ControlKeyDown(object sender, KeyEventArgs e)
    {
      // Enter is turned into a Tab keystroke so that focus moves to the next field. Handled and
      // SuppressKeyPress stop the Enter from reaching the control, so it produces no beep and no
      // default button click.
      if (e.KeyCode == Keys.Return)
      {
        SendKeys.Send("{TAB}");
        e.Handled = true;
        e.SuppressKeyPress = true;
      }
    }
  }
}
