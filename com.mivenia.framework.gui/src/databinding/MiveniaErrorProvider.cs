/*
 * Component that shows validation results on WinForms controls through three shared ErrorProvider
 * icons for errors, warnings and infos, and bolds an associated label for mandatory fields. Each
 * control's current Annotation lives in _annotations; UpdateAnnotation merges new ones in with
 * Annotation.Combine, and Update redraws the icon, the label font and the ControlInfo texts kept
 * in the control's Tag. ShowValidation calls build one cached annotation per control from a
 * resource id, and ClearValidatonsForControl or ClearAllValidations drop that cache together with
 * the annotation. An optional MarkControlDelegate is told the severity when a control is marked or
 * cleared.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.gui.service.Interfaces;
using Application = com.mivenia.framework.common.Application;

namespace com.mivenia.framework.gui.databinding
{
   
  /// <summary>
  /// Together with IExtenderProvider this offers a designer Label property on every non-Label
  /// control, backed by GetLabel and SetLabel.
  /// </summary>
  [ProvideProperty("Label", typeof(Control))]
  public class MiveniaErrorProvider : Component, IMiveniaErrorProvider, IExtenderProvider
  {
    private MarkControlDelegate _markControlDelegate;

    protected static bool IsRunningInDesigner { get { return DesignerEnvironment.IsRunningInDesigner; } }

    /// <summary>
    /// Static, so every instance shares the same three providers and their settings.
    /// </summary>
    private static readonly ErrorProvider ErrorProvider = new ErrorProvider();
    private static readonly ErrorProvider WarningProvider = new ErrorProvider();
    private static readonly ErrorProvider InfoProvider = new ErrorProvider();
    protected static IResourceManager ResourceManager;
    protected static IImageService ImgService;

    static MiveniaErrorProvider()
    {
      // In the designer the services are not fetched and both fields stay null.
      if (!IsRunningInDesigner)
      {
        ResourceManager = Application.Instanz.GetRootService<IResourceManager>();
        ImgService = Application.Instanz.GetRootService<IImageService>();
      }
    }


    public MiveniaErrorProvider()
    {
      // Each new instance re-applies the same blink style and icons to the shared providers.
      if (!IsRunningInDesigner)
      {
        ErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink; ErrorProvider.Icon = ImgService.ErrorIcon;
        WarningProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink; WarningProvider.Icon = ImgService.WarningIcon;
        InfoProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink; InfoProvider.Icon = ImgService.InfoIcon;
      }
    }

    /// <summary>
    /// Annotations built from resource ids, cached per control until cleared; separate from the
    /// merged annotations in _annotations.
    /// </summary>
    private readonly Dictionary<Control, Annotation> _mapValidationAnnotations = new Dictionary<Control, Annotation>();
    private readonly Dictionary<Control, Label> _labels = new Dictionary<Control, Label>();
    /// <summary>
    /// Reverse lookup for GetControl2Label; SetLabel with a null label removes only the forward
    /// entry.
    /// </summary>
    private readonly Dictionary<Label, Control> _label2Control = new Dictionary<Label, Control>();
    private readonly Dictionary<Control, Annotation> _annotations = new Dictionary<Control, Annotation>();
    public void SetLabel(Control control, Label label)
    {
      if (label == null)
      {
        _labels.Remove(control);
        return;
      }

      _labels[control] = label;
      _label2Control[label] = control;
    }

    public MarkControlDelegate MarkControlDelegate
    {
      get { return _markControlDelegate; }
      set { _markControlDelegate = value; }
    }

    /// <summary>
    /// Also passes NONE to the mark delegate, which Update does not do when no annotation is left.
    /// </summary>
    public void ClearAnnotations(Control control)
    {
      _annotations.Remove(control);
      Update(control);
      OnMarkControl(control, Severity.NONE);
    }

    public void UpdateAnnotation(Control control, Annotation newAnnotation)
    {
      Annotation annotation;
      _annotations.TryGetValue(control, out annotation);
      var merged = Annotation.Combine(annotation, newAnnotation);
      // Update runs only when Combine returns a different object from the stored one, so an
      // unchanged merge causes no redraw.
      if (!ReferenceEquals(merged, annotation))
      {
        _annotations[control] = merged;
        Update(control);
      }
    }

    public Annotation GetControlAnnotation(Control control)
    {
      if (_annotations.TryGetValue(control, out var value))
      {
        return value;
      }
      return null;
    }

    /// <summary>
    /// Compares with &gt;, so the result follows the declared order of Severity values; with no
    /// annotations it is NONE.
    /// </summary>
    public Severity MaxSeverity()
    {
      var res = Severity.NONE;
      foreach (Annotation an in _annotations.Values)
      {
        var severity = BindingStateUtils.ToSeverity(an.State);
        if (severity > res)
        {
          res = severity;
        }
      }
      return res;
    }

    public string GetControlLabel(Control control)
    {
      var label = GetLabel(control);
      return label == null ? string.Empty : label.Text;
    }

    public Control GetControl2Label(Label label)
    {
      _label2Control.TryGetValue(label, out var control);
      return control;
    }

    public void ShowValidationError(Control control, string resourceIdMessage)
    {
      UpdateAnnotation(control, ValidationAnnotationFor(control, resourceIdMessage, BindingState.HasOtherErrors));
    }

    public void ShowValidationWarning(Control control, string resourceIdMessage)
    {
      UpdateAnnotation(control, ValidationAnnotationFor(control, resourceIdMessage, BindingState.HasWarnings));
    }

    public void ShowValidationInfo(Control control, string resourceIdMessage)
    {
      UpdateAnnotation(control, ValidationAnnotationFor(control, resourceIdMessage, BindingState.HasInfos));
    }

    public void ClearValidatonsForControl(Control control)
    {
      // The cache is dropped first so the next ShowValidation call builds a new annotation instead
      // of reusing the old message and kind.
      _mapValidationAnnotations.Remove(control);
      ClearAnnotations(control);
    }

    /// <summary>
    /// Clears only controls that have a cached validation annotation, then removes those cache
    /// entries.
    /// </summary>
    public void ClearAllValidations()
    {
      foreach (Control c in _mapValidationAnnotations.Keys)
      {
        ClearAnnotations(c);
      }
      _mapValidationAnnotations.Clear();
    }

    public bool CanExtend(object extendee)
    {
      return extendee is Control && !(extendee is Label);
    }


    /// <summary>
    /// Only the first call per control creates an annotation; later calls return the cached one
    /// even if message or kind differ. Example: ShowValidationWarning then ShowValidationError on
    /// the same control both yield the warning annotation.
    /// </summary>
    private Annotation ValidationAnnotationFor(Control control, string resourceIdMessage, BindingState kindOfAnnotation)
    {
      if (!_mapValidationAnnotations.TryGetValue(control, out var value))
      {
        return _mapValidationAnnotations[control] = Annotation.Create(kindOfAnnotation, ResourceManager.GetLabel(resourceIdMessage));
      }

      return value;
    }

    private void AnnotateMandatory(Control control, bool mandatoryError)
    {
      if (_labels.TryGetValue(control, out var label))
      {
        // Builds a new Font from the label's current one on each call, bold while a mandatory
        // error is present.
        var font = mandatoryError
          ? new System.Drawing.Font(label.Font, System.Drawing.FontStyle.Bold)
          : new System.Drawing.Font(label.Font, System.Drawing.FontStyle.Regular);

        label.Font = font;
      }
    }

    private static ErrorIconAlignment AlignmentOf(Control control)
    {
      // Example: a 23-pixel single-line box gets MiddleRight, a 100-pixel multiline box TopRight.
      return control.Height <= 32 ? ErrorIconAlignment.MiddleRight : ErrorIconAlignment.TopRight;
    }

    private void AnnotateMessage(Control control, Severity severity, string message)
    {
      ControlInfo controlInfo;
      // Any Tag that is not a ControlInfo is replaced by a new one.
      if (control.Tag is ControlInfo info)
      {
        controlInfo = info;
      }
      else
      {
        controlInfo = new ControlInfo(control);
        control.Tag = controlInfo;
      }

      // Clears the icons of the other severities so at most one icon shows; NONE is skipped
      // because Provider throws for it.
      foreach (Severity sev in Enum.GetValues(typeof(Severity)))
      {
        if (sev != severity && sev != Severity.NONE)
        {
          Provider(sev).SetError(control, null);
        }
      }

      // With NONE every icon is now cleared and no ControlInfo text changes.
      if (severity != Severity.NONE)
      {
        Provider(severity).SetError(control, message);
        Provider(severity).SetIconPadding(control, 2);
        Provider(severity).SetIconAlignment(control, AlignmentOf(control));
      }

      switch (severity)
      {
        case Severity.INFO:
          controlInfo.InfoText = message;
          break;
        case Severity.WARNING:
          controlInfo.WarningText = message;
          break;
        case Severity.ERROR:
          controlInfo.ErrorText = message;
          break;
      }

      OnMarkControl(control, severity);
    }

    private ErrorProvider Provider(Severity severity)
    {
      switch (severity)
      {
        case Severity.INFO: return InfoProvider;
        case Severity.WARNING: return WarningProvider;
        case Severity.ERROR: return ErrorProvider;
        default:
          throw new ArgumentOutOfRangeException("severity");
      }
    }


    private void Update(Control control)
    {
      if (!IsRunningInDesigner)
        if (_annotations.TryGetValue(control, out var annotation))
        {
          // A mandatory-only error on a control without a registered label cannot be shown by
          // bolding, so it gets an ERROR icon with the mandatory-field text instead.
          if (annotation.HasMandatoryError && !annotation.HasOtherErrors && !_labels.ContainsKey(control))
          {
            AnnotateMessage(control, Severity.ERROR, ResourceManager.GetLabel("feld_ist_pflichtfeld"));
          }
          else
          {
            AnnotateMandatory(control, annotation.HasMandatoryError);
            // Otherwise the label font shows the mandatory part and the icon the severity derived
            // from the state.
            AnnotateMessage(control, BindingStateUtils.ToSeverity(annotation.State), annotation.Text);
          }
        }
        else
        {
          // No annotation left: unbold the label and remove all three icons directly, without
          // touching ControlInfo or the mark delegate.
          AnnotateMandatory(control, false);
          ErrorProvider.SetError(control, null);
          WarningProvider.SetError(control, null);
          InfoProvider.SetError(control, null);
        }
    }

    private void OnMarkControl(Control c, Severity severity)
    {
      if (_markControlDelegate != null)
      {
        _markControlDelegate(c, severity);
      }
    }

    /// <summary>
    /// DefaultValue(null) tells the designer that no label is the default for the Label property.
    /// </summary>
    [DefaultValue(null)]
    public Label GetLabel(Control control)
    {
      _labels.TryGetValue(control, out var label);
      return label;
    }
  }
}
