/*
 * Button that, once its control is created, switches to flat style with no visible border; SetTipp
 * hands a tip text to ControlHelper.HelpText.
 */
using com.mivenia.framework.gui.controls.helper;

namespace com.mivenia.framework.gui.controls
{
  public class FramelessImageButton: System.Windows.Forms.Button
  {
    public void SetTipp(string tipp)
    {
      ControlHelper.HelpText(this, tipp);
    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
     
      //https://stackoverflow.com/a/599253
      this.FlatAppearance.BorderSize = 0;
      // Alpha 0 makes the border colour fully transparent.
      this.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0,255,255,255);

    }
  }
}
