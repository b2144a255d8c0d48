/*
 * Hosts a child SimpleDialog and an InfoPanel as borderless, non-top-level forms inside the two
 * designer panels of one popup window. The info panel at the top shows the caption, the
 * description, message counts and field messages, and the child fills the area below it. The
 * child's error, warning and info counts are forwarded to the InfoPanel, and when the child
 * closes, the popup closes with the child's DialogResult. Closing the popup first closes the
 * child, and the popup stays open if the child cancels. Whether the info panel is minimized is
 * kept in a static flag, so it carries over from one popup to the next and is applied on Load.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog.interfaces;
using com.mivenia.framework.gui.service;
using DialogResult = System.Windows.Forms.DialogResult;

namespace com.mivenia.framework.gui.dialog.bausteine
{
  //******************************************************************************
  //**
  //** InfoPanelDialog
  //**
  //******************************************************************************

  /// <summary>
  /// Dialog, containing Infopanel & Content 
  /// </summary>
  public partial class InfoPanelPopup : DialogBase, IInfoPanelDialog
  {
    /// <summary>
    /// Resolved once for all instances by the static constructor from the application's root
    /// services; used to turn header and caption into labels when resource ids are on.
    /// </summary>
    private static IResourceManager ResMgr { get; set; }
    /// <summary>
    /// Static, so a minimized info panel stays minimized for every popup opened later;
    /// PrepareMinimizeStatus applies it on Load and MinimizeInfoPanel updates it.
    /// </summary>
    private static bool _isInfoPanelMinimized = false;

    /// <summary>
    /// The InfoPanel form built by SetInfoPanel; it is typed as DialogBase, so InfoPanel members
    /// need a cast.
    /// </summary>
    private DialogBase _infoPanel;

    private readonly DialogTools _tools = new DialogTools();
    /// <summary>
    /// Set once the child has closed itself, so the popup's Closing handler does not close the
    /// child a second time.
    /// </summary>
    private bool _isChildClosed;
    private bool _useResourceId;

    /// <summary>
    /// Height in pixels that the info panel loses and the dialog area gains when minimized; e.g. an
    /// info panel 120 high shrinks to 30, while the dialog area moves up by 90 and grows by 90.
    /// </summary>
    private const int MinimizePixelShift = 90;

    static InfoPanelPopup()
    {
      ResMgr = com.mivenia.framework.common.Application.Instanz.GetRootService<IResourceManager>();
    }

    /// <summary>
    /// Shared body of all constructors; InitializeComponent must run first because the Dialog
    /// setter and SetInfoPanel read the designer panels, and the child is embedded before the info
    /// panel is built.
    /// </summary>
    private void Initialize(SimpleDialog dlgChild, string header, string caption, string description,
      System.Drawing.Image icon, bool useRessourceId)
    {
      InitializeComponent();

      _useResourceId = useRessourceId;

      this.Load += InfoPanelPopupLoad;
      this.KeyDown += InfoPanelPopupKeyDown;
        this.Closing += InfoPanelPopupClosing;
      
      // A non-empty header becomes the window title, otherwise the caption does; with resource ids
      // the chosen string is a key passed to ResMgr.GetLabel.
      if(_useResourceId)
        Text = ResMgr.GetLabel(string.IsNullOrEmpty(header) ? caption : header);
      else
        Text = string.IsNullOrEmpty(header) ? caption : header;

      _tools.Add(dlgChild);

      // Going through the Dialog setter sizes the popup to the child and embeds it; assigning
      // EmbeddedDialog directly would skip all of that.
      this.Dialog = dlgChild;

      SetInfoPanel(caption, description, icon, _useResourceId);
    }

    public InfoPanelPopup(SimpleDialog dlgChild, string header, string caption, string description, System.Drawing.Image icon, bool useResourceId)
    {
      Initialize(dlgChild, header, caption, description, icon, useResourceId);
    }

    /// <summary>
    /// Overloads without useResourceId treat the strings as resource ids, and those without a
    /// header pass null so that the caption also becomes the title.
    /// </summary>
    public InfoPanelPopup(SimpleDialog dlgChild, string header, string caption, string description, System.Drawing.Image icon)
    {
      Initialize(dlgChild, header, caption, description, icon, true);
    }

    /// <summary>
    /// When the popup is closed from outside, e.g. by Escape, the child is closed first and can
    /// veto: its CancelledClosing becomes the popup's Cancel.
    /// </summary>
    private void InfoPanelPopupClosing(object sender, CancelEventArgs e)
    {
      if (!_isChildClosed)
      {
        this.EmbeddedDialog.Close();
        e.Cancel = this.EmbeddedDialog.CancelledClosing;
      }
    }

    /// <summary>
    /// Escape cancels and closes the popup, but the child's DialogResult, copied in
    /// ChildFormClosing, can replace the Cancel when the child closes; F1 requests help just like
    /// the info panel's help request.
    /// </summary>
    private void InfoPanelPopupKeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Escape)
      {
        DialogResult = DialogResult.Cancel;
        Close();
      }

      if (e.KeyCode == Keys.F1)
      {
        InfoPanelDialogInfoPanelHelpRequested();
      }
    }

    public InfoPanelPopup(SimpleDialog dlgChild, string header, string caption, string description, bool useResourceId)
      : this(dlgChild, header, caption, description, null, useResourceId)
    {
    }

    public InfoPanelPopup(SimpleDialog dlgChild, string header, string caption, string description)
      : this(dlgChild, header, caption, description, null, true)
    {
    }

    public InfoPanelPopup(SimpleDialog dlgChild, string caption, string description, System.Drawing.Image icon, bool useResourceId)
      : this(dlgChild, null, caption, description, icon, useResourceId)
    {
    }

    public InfoPanelPopup(SimpleDialog dlgChild, string caption, string description, System.Drawing.Image icon)
      : this(dlgChild, null, caption, description, icon, true)
    {
    }

    public InfoPanelPopup(SimpleDialog dlgChild, string caption, string description, bool useResourceId)
      : this(dlgChild, null, caption, description, null, useResourceId)
    {
    }

    public InfoPanelPopup(SimpleDialog dlgChild, string caption, string description)
      : this(dlgChild, null, caption, description, null, true)
    {
    }

    //******************************************************************************
    //**
    //** HEADER
    //**
    //******************************************************************************

  public Color DialogBackColor
  {
          // Write-only; it colours the embedded child's background, which the Dialog setter
          // otherwise sets to the popup's own BackColor.
          set { this.Dialog.BackColor = value; }
  }
       

    //******************************************************************************
    //**
    //** DIALOG
    //**
    //******************************************************************************

    public sealed override String Text
    {
      get { return base.Text; }
      set { base.Text = value; }
    }

    /// <summary>
    /// The embedded dialog.
    /// </summary>
    public SimpleDialog EmbeddedDialog { get; set; }

    /// <summary>
    /// The getter and EmbeddedDialog give the same child; only the setter does the embedding.
    /// </summary>
    private SimpleDialog Dialog
    {
      get { return this.EmbeddedDialog; }
      set
      {
        var dlg = value;

        // The popup's size is the child's size plus the info panel's height and fixed margins, and
        // it also becomes the minimum size; e.g. a 600 by 300 child with the designer's 120-pixel
        // info panel gives a 620 by 480 popup.
        this.Width = dlg.Width + 20;
        this.Height = dlg.Height + _panelInfo.Height + 60;
        this.MinimumSize = new Size(this.Width, this.Height);

        // set default values
        dlg.BackColor = this.BackColor;

        dlg.AutoScroll = true;
        dlg.Dock = _panelDialog.Dock;
        dlg.Anchor = _panelDialog.Anchor;
        dlg.AutoScaleMode = AutoScaleMode.Inherit;
        dlg.FormBorderStyle = FormBorderStyle.None;
        // The panel's size is read after the popup was resized above, so the child fills the
        // dialog panel, which is anchored on all sides.
        dlg.Size = _panelDialog.Size;
        // Mono moves a form with a centred start position to the screen's centre even inside a panel
        dlg.StartPosition = FormStartPosition.Manual;
        // A form must stop being top level before it can be parented into a panel, and it still
        // has to be shown after parenting to become visible.
        dlg.TopLevel = false;
        dlg.Parent = _panelDialog;
        dlg.BringToFront();
        dlg.Show();

        // The count events feed the info panel; Closing and Closed tie the popup's lifetime and
        // DialogResult to the child's.
        dlg.CountErrorsChanged += ChildFormCountErrorsChanged;
        dlg.CountWarningsChanged += ChildFormCountWarningsChanged;
        dlg.CountInfosChanged += ChildFormCountInfosChanged;
        dlg.Closing += ChildFormClosing;
        dlg.Closed += ChildFormClosed;

        this.EmbeddedDialog = dlg;
      }
    }

    //******************************************************************************
    //**
    //** EVENT
    //**
    //******************************************************************************

    private void ChildFormClosed(object sender, EventArgs e)
    {
      // Clears the marker set on Load and closes the popup with the child's result; _isChildClosed
      // keeps the popup's Closing handler from closing the child again.
      DialogManagerBase.Instanz.ActivePopUp = null;
      this.DialogResult = this.EmbeddedDialog.DialogResult;
      _isChildClosed = true;
      this.Close();
    }

    private void ChildFormClosing(object sender, CancelEventArgs e)
    {
      // Only a close that the child did not cancel is carried over to the popup.
      if (!e.Cancel)
      {
        this.DialogResult = this.EmbeddedDialog.DialogResult;
        _isChildClosed = true;
        this.Close();
      }
    }

    public event InfoPanelSizeChangeEvent InfoPanelSizeChange;

    /// <summary>
    /// Raised when the InfoPanel reports that it was minimized or restored; it does nothing when
    /// there are no subscribers.
    /// </summary>
    public void OnInfoPanelSizeChanged(Boolean isMinimized)
    {
      if (InfoPanelSizeChange != null)
        InfoPanelSizeChange(isMinimized);
    }

    private void InfoPanelDialogInfoPanelSizeChanged(Boolean isMinimized)
    {
      OnInfoPanelSizeChanged(isMinimized);
    }

    private void InfoPanelPopupLoad(object sender, EventArgs e)
    {
      // Marks this popup as the active one until ChildFormClosed clears it.
      DialogManagerBase.Instanz.ActivePopUp = this;
      // Mono disables every other form while a modal one runs, the forms inside this popup as well
      this.EmbeddedDialog.Enabled = true;
      _infoPanel.Enabled = true;
      // Applies the static minimized flag to the newly built info panel, which starts at full
      // height.
      PrepareMinimizeStatus();
      // Mono disables every other form while a modal one is shown, the embedded child form too;
      // switching it off and on enables its window again.
      EmbeddedDialog.Enabled = false;
      EmbeddedDialog.Enabled = true;
    }

    private void ChildFormCountInfosChanged(DialogBase d, int nInfos)
    {
      // Each count handler forwards the new count to the InfoPanel, and the as-check skips it when
      // _infoPanel is some other form.
      var ip = _infoPanel as InfoPanel;
      if (ip != null)
        ip.CountInfoControls = nInfos;
    }

    private void ChildFormCountWarningsChanged(DialogBase d, int nWarnings)
    {
      var ip = _infoPanel as InfoPanel;
      if (ip != null)
        ip.CountWarningControls = nWarnings;
    }

    private void ChildFormCountErrorsChanged(DialogBase d, int nErrors)
    {
      var ip = _infoPanel as InfoPanel;
      if (ip != null)
        ip.CountErrorControls = nErrors;
    }

    /// <summary>
    /// The Feld setters reach the InfoPanel as the first control of the designer info panel, which
    /// SetInfoPanel made its parent.
    /// </summary>
    public int FeldTipp
    {
      set { ((InfoPanel) _panelInfo.Controls[0]).ApplicationTipp = value; }
    }

    public string FeldHilfe
    {
      set
      {
        ((InfoPanel) _panelInfo.Controls[0]).ControlHelpMessage = value;
        // While the info panel is minimized its message area is shrunk, so the help text is also
        // passed to ApplyHelptip for the control the user entered, if there is one.
        if (_isInfoPanelMinimized)
        {
          var control = this.Dialog.EnteredControlInfoControl;
          if (control != null)
            this.ApplyHelptip(control, value);
        }
      }
    }

    public string FeldError
    {
      set
      {
        ((InfoPanel) _panelInfo.Controls[0]).ControlErrorMessage = value;
        // As with the help text, a minimized panel also hands the error to ApplyErrortip on the
        // entered control.
        if (_isInfoPanelMinimized)
        {
          var control = this.Dialog.EnteredControlInfoControl;
          if (control != null)
            this.ApplyErrortip(control, value);
        }
      }
    }

    public string FeldWarnung
    {
      set
      {
        ((InfoPanel) _panelInfo.Controls[0]).ControlWarningMessage = value;
        // When minimized, the warning also goes to ApplyWarningtip on the entered control.
        if (_isInfoPanelMinimized)
        {
          var control = this.Dialog.EnteredControlInfoControl;
          if (control != null)
            this.ApplyWarningtip(control, value);
        }
      }
    }

    public string FeldInfo
    {
      set
      {
        ((InfoPanel) _panelInfo.Controls[0]).ControlInfoMessage = value;
        // When minimized, the info text also goes to ApplyInfotip on the entered control.
        if (_isInfoPanelMinimized)
        {
          var control = this.Dialog.EnteredControlInfoControl;
          if (control != null)
            this.ApplyInfotip(control, value);
        }
      }
    }

    public string WizardStepDescription
    {
      set { ((InfoPanel) _panelInfo.Controls[0]).WizardStepDescription = value; }
    }

    /// <summary>
    /// Unlike MinimizeInfoPanel, it changes nothing when the flag is false, and it sets the
    /// collapse buttons to match the flag instead of toggling them.
    /// </summary>
    private void PrepareMinimizeStatus()
    {
      if (_isInfoPanelMinimized)
      {
        // hide InfoPanel
        _infoPanel.Height = _infoPanel.Height - MinimizePixelShift;
        _panelDialog.Height = _panelDialog.Height + MinimizePixelShift;
        _panelDialog.Top = _panelDialog.Top - MinimizePixelShift;
      }

      ((InfoPanel) _infoPanel).SetCollapseButtons(_isInfoPanelMinimized);
    }

    /// <summary>
    /// Moves the border between the info panel and the dialog area by MinimizePixelShift in the
    /// requested direction, stores that direction in the static flag and toggles the collapse
    /// buttons.
    /// </summary>
    public void MinimizeInfoPanel(Boolean bMinimize)
    {
      if (bMinimize)
      {
        // hide InfoPanel
        _infoPanel.Height = _infoPanel.Height - MinimizePixelShift;
        _panelDialog.Height = _panelDialog.Height + MinimizePixelShift;
        _panelDialog.Top = _panelDialog.Top - MinimizePixelShift;
        _isInfoPanelMinimized = true;
      }
      else
      {
        // show InfoPanel
        _infoPanel.Height = _infoPanel.Height + MinimizePixelShift;
        _panelDialog.Height = _panelDialog.Height - MinimizePixelShift;
        _panelDialog.Top = _panelDialog.Top + MinimizePixelShift;
        _isInfoPanelMinimized = false;
      }

      ((InfoPanel) _infoPanel).ToggleCollapseButtons();
    }

    /// <summary>
    /// Builds the InfoPanel with or without an icon, wires its size, help and tip events to this
    /// popup, and embeds it in the designer info panel the same way the Dialog setter embeds the
    /// child.
    /// </summary>
    private void SetInfoPanel(string caption, string description, System.Drawing.Image icon, bool useResourceId)
    {
      _infoPanel = (icon != null)
        ? new InfoPanel(this, caption, description, icon, useResourceId)
        : new InfoPanel(this, caption, description, useResourceId);
      ((InfoPanel) _infoPanel).InfoPanelSizeChanged += InfoPanelDialogInfoPanelSizeChanged;
      ((InfoPanel) _infoPanel).InfoPanelHelpRequested += InfoPanelDialogInfoPanelHelpRequested;
      ((InfoPanel) _infoPanel).InfoPanelTippRequested += InfoPanelDialogInfoPanelTippRequested;
      ((InfoPanel) _infoPanel).HelpIconVisible = _tools.RequestHelp(true);
      _infoPanel.AutoScroll = true;
      _infoPanel.Dock = _panelInfo.Dock;
      _infoPanel.Anchor = _panelInfo.Anchor;
      _infoPanel.AutoScaleMode = AutoScaleMode.Inherit;
      _infoPanel.FormBorderStyle = FormBorderStyle.None;
      _infoPanel.Size = _panelInfo.Size;
      _infoPanel.TopLevel = false;
      _infoPanel.Parent = _panelInfo;
      _infoPanel.BringToFront();
      _infoPanel.Show();
    }

    /// <summary>
    /// Runs the current dialog's command named Tipps with the tip number as its context; nothing
    /// happens when there is no such command.
    /// </summary>
    private static void InfoPanelDialogInfoPanelTippRequested(int tipp)
    {
      Command com = DialogManagerBase.Instanz.CommandManager.GetCommandOfCurrentDialog("Tipps");

      if (com != null)
      {
        com.SetContext(tipp);
        com.Execute();
      }
    }

    private void InfoPanelDialogInfoPanelHelpRequested()
    {
      _tools.RequestHelp();
    }

    /// <summary>
    /// Hides Control.Focus rather than overriding it, so only calls made through an InfoPanelPopup
    /// reference move focus to the child.
    /// </summary>
    public new void Focus()
    {
      this.EmbeddedDialog.Focus();
    }

    /// <summary>
    /// The FocusNext methods hand over to DialogTools, which holds the child added in Initialize.
    /// </summary>
    public bool FocusNextErrorControl()
    {
      return _tools.FocusNextErrorControl();
    }

    public bool FocusNextWarningControl()
    {
      return _tools.FocusNextWarningControl();
    }

    public bool FocusNextInfoControl()
    {
      return _tools.FocusNextInfoControl();
    }
  }
}
