/*
 * A fixed-size pair of image buttons forwards its clicks as PlusClick and MinusClick and tracks
 * help info for the hovered or focused button. The constructor wires the button events. Outside
 * the designer it also subscribes UpdateResources to the shared resource manager's language-change
 * event. UpdateResources writes each button's help text and caches the ControlInfo objects found
 * in the buttons' Tag. SetControlInfo then publishes those objects through ControlInfo and
 * Activating, and Dispose removes the language subscription.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.dialog.Interfaces;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.framework.gui.controls
{
  /// <summary>
  /// Two 16×16 buttons fixed at 32×16 that raise PlusClick and MinusClick and report help info for
  /// whichever enabled button is hovered or focused.
  /// </summary>
  public class PlusMinusControl : UserControl, IWatchedControl
  {
    /// <summary>
    /// Raised with the hovered or focused button as sender, after ControlInfo has been updated, so
    /// a handler can read the new help info.
    /// </summary>
    public event EventHandler<EventArgs> Activating;
    public event EventHandler PlusClick;
    public event EventHandler MinusClick;
    /// <summary>
    /// Stays null until an enabled button with a cached ControlInfo is hovered or focused, and
    /// keeps its last value when a disabled button is hovered.
    /// </summary>
    public IControlInfo ControlInfo { get; private set; }

    /// <summary>
    /// The resource id is turned into text through the resource manager's GetLabel and passed with
    /// the Tipp value to ControlHelper.HelpText in UpdateResources.
    /// </summary>
    public string PlusHelpTextResourceId { get; set; }
    public int PlusHelpTextTipp { get; set; }

    public string MinusHelpTextResourceId { get; set; }
    public int MinusHelpTextTipp { get; set; }

    public Control PlusButton { get { return _btnPlus; } }
    public Control MinusButton { get { return _btnMinus; } }

    public bool PlusEnabled
    {
      get { return _btnPlus.Enabled; }
      set { _btnPlus.Enabled = value; }
    }

    public bool MinusEnabled
    {
      get { return _btnMinus.Enabled; }
      set { _btnMinus.Enabled = value; }
    }
    /// <summary>
    /// Filled by UpdateResources through an as-cast of each button's Tag, so each field is null
    /// while that Tag holds no ControlInfo.
    /// </summary>
    private IControlInfo _controlInfoPlus;
    private IControlInfo _controlInfoMinus;
    /// <summary>
    /// The static field is overwritten by each new instance; every instance subscribes to language
    /// changes through it.
    /// </summary>
    private static IResourceManager _resourceManager;
    protected static bool IsRunningInDesigner{get {return DesignerEnvironment.IsRunningInDesigner;}}

    public PlusMinusControl()
    {
      InitializeComponent();

      // The ids start as empty strings rather than null.
      PlusHelpTextResourceId = "";
      MinusHelpTextResourceId = "";
      // BorderSize is set again after InitializeComponent so both buttons stay borderless.
      _btnPlus.FlatAppearance.BorderSize = 0;
      _btnMinus.FlatAppearance.BorderSize = 0;
      _btnPlus.MouseHover += SetControlInfo;
      _btnPlus.Enter += SetControlInfo;
      _btnPlus.Click += OnPlusClick;
      _btnMinus.MouseHover += SetControlInfo;
      _btnMinus.Enter += SetControlInfo;
      _btnMinus.Click += OnMinusClick;
      // In the designer no service lookup happens, so no language subscription is made and the
      // static field keeps any value stored by an earlier instance.
      if (!IsRunningInDesigner)
      {
        _resourceManager = Application.Instanz.GetRootService<IResourceManager>();
        if (_resourceManager != null)
        {
          _resourceManager.LanguageChangeFinishedEvent += UpdateResources;
        }
      }
    }

    /// <summary>
    /// Runs on language change and reads help-info objects from the buttons' Tag, so it must run
    /// before SetControlInfo can report anything other than null.
    /// </summary>
    public void UpdateResources()
    {
      ControlHelper.HelpText(_btnPlus, _resourceManager.GetLabel(PlusHelpTextResourceId), PlusHelpTextTipp);
      ControlHelper.HelpText(_btnMinus, _resourceManager.GetLabel(MinusHelpTextResourceId), MinusHelpTextTipp);
      _controlInfoPlus = _btnPlus.Tag as ControlInfo;
      _controlInfoMinus = _btnMinus.Tag as ControlInfo;
    }

    /// <summary>
    /// Disabled buttons neither change ControlInfo nor raise Activating.
    /// </summary>
    private void SetControlInfo(object sender, EventArgs e)
    {
      // btn stays null when the sender is a disabled button, which makes the check below skip
      // Activating.
      Button btn = null;
      if (sender == _btnPlus && _btnPlus.Enabled)
      {
        ControlInfo = _controlInfoPlus;
        btn =_btnPlus;
      }
      else if (sender == _btnMinus && _btnMinus.Enabled)
      {
        ControlInfo = _controlInfoMinus;
        btn = _btnMinus;
      }

      if (Activating != null && btn != null && btn.Enabled)
        Activating(sender, e);
    }

    private void OnPlusClick(object sender, EventArgs e)
    {
      if (PlusClick != null)
      {
        PlusClick(sender, e);
      }
    }

    private void OnMinusClick(object sender, EventArgs e)
    {
      if (MinusClick != null)
      {
        MinusClick(sender, e);
      }
    }

    /// <summary>
    /// In the designer these always report true and ignore assignment, so the control stays visible
    /// while editing.
    /// </summary>
    public bool Visible { get { return IsRunningInDesigner || (_btnPlus.Visible || _btnMinus.Visible); } set { if (!IsRunningInDesigner) { _btnPlus.Visible = value; _btnMinus.Visible = value; } } }

    /// <summary>
    /// Works like Visible but for a single button, while Visible reports true as long as either
    /// button is visible.
    /// </summary>
    public bool PlusVisible { get { return IsRunningInDesigner || _btnPlus.Visible; } set { if (!IsRunningInDesigner) { _btnPlus.Visible = value; } } }

    public bool MinusVisible { get {return IsRunningInDesigner || _btnMinus.Visible;} set { if (!IsRunningInDesigner) { _btnMinus.Visible = value; } }}
    protected override void Dispose(bool disposing)
    {
      // Removing the handler stops later language changes from calling UpdateResources on this
      // disposed control.
      if (disposing && _resourceManager != null)
      {
        _resourceManager.LanguageChangeFinishedEvent -= UpdateResources;
      }
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Vom Komponenten-Designer generierter Code

    /// <summary> 
    /// Erforderliche Methode für die Designerunterstützung. 
    /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
    /// </summary>
    private void InitializeComponent()
    {
      _btnMinus = new FramelessImageButton();
      _btnPlus = new FramelessImageButton();
      this.SuspendLayout();
      // 
      // _btnMinus
      // 
      _btnMinus.FlatAppearance.BorderSize = 0;
      _btnMinus.FlatStyle = FlatStyle.Flat;
      _btnMinus.Image = global::com.mivenia.framework.gui.Properties.Resources.minus_icon_16;
      _btnMinus.Location = new System.Drawing.Point(16, 0);
      _btnMinus.Name = "_btnMinus";
      _btnMinus.Size = new System.Drawing.Size(16, 16);
      _btnMinus.TabIndex = 3;
      _btnMinus.TabStop = false;
      _btnMinus.TextImageRelation = TextImageRelation.ImageBeforeText;
      _btnMinus.UseVisualStyleBackColor = true;
      // 
      // _btnPlus
      // 
      _btnPlus.FlatAppearance.BorderSize = 0;
      _btnPlus.FlatStyle = FlatStyle.Flat;
      _btnPlus.Image = global::com.mivenia.framework.gui.Properties.Resources.plus_icon_16;
      _btnPlus.Location = new System.Drawing.Point(0, 0);
      _btnPlus.Name = "_btnPlus";
      _btnPlus.Size = new System.Drawing.Size(16, 16);
      _btnPlus.TabIndex = 2;
      _btnPlus.TabStop = false;
      _btnPlus.TextImageRelation = TextImageRelation.ImageBeforeText;
      _btnPlus.UseVisualStyleBackColor = true;
      // 
      // PlusMinusControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(_btnMinus);
      this.Controls.Add(_btnPlus);
      this.MaximumSize = new System.Drawing.Size(32, 16);
      this.MinimumSize = new System.Drawing.Size(32, 16);
      this.Name = "PlusMinusControl";
      this.RightToLeft = System.Windows.Forms.RightToLeft.No;
      this.Size = new System.Drawing.Size(32, 16);
      this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer components;
    private FramelessImageButton _btnMinus;
    private FramelessImageButton _btnPlus;
    #endregion
  }
}
