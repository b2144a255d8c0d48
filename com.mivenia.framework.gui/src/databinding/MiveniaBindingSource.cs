/*
 * A BindingSource that validates every bound control and tracks the combined outcome as
 * BindingState flags. A push from a control raises BindingComplete, which records conversion
 * failures as syntax errors keyed by bound member, marks the source dirty and re-runs validation.
 * Validation asks IValidatingControl controls or ObjectValidation, passes Annotation objects to
 * the optional IMiveniaErrorProvider and ORs their flags into the state. Reading State, HasErrors,
 * HasWarnings or HasInfos re-runs validation, and StateChanged fires whenever the flags differ
 * afterwards. Format and Parse handlers keep rejected input visible in its control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.validation;

namespace com.mivenia.framework.gui.databinding
{
	[DefaultProperty("DataSource")]
	[ComplexBindingProperties("DataSource", "DataMember")]
	public class MiveniaBindingSource : BindingSource, IBindingSource 
	{
		#region Properties

		/// <summary>
		/// Raw value of the most recent Parse on any binding; the BindingComplete that follows a
		/// failed push stores it as that member's rejected input.
		/// </summary>
		private object _lastParsedValue;
		/// <summary>
		/// Last Type assigned as DataSource, restored when DataSource is set to null.
		/// </summary>
		private Type _boundType;
		/// <summary>
		/// Bindings already hooked up, so a Binding added twice is subscribed once.
		/// </summary>
		private readonly Dictionary<Binding, int> _bindings = new Dictionary<Binding, int> ();
		/// <summary>
		/// Error text per bound member for input that could not be written to the data source;
		/// while an entry exists, Update does not re-read that member and the syntax error replaces
		/// any validation result.
		/// </summary>
		private readonly Dictionary<string, string> _syntaxErrors = new Dictionary<string, string>();
		/// <summary>
		/// Rejected raw input per member, substituted by HandleFormat so the control keeps showing
		/// what was typed.
		/// </summary>
		private readonly Dictionary<string, object> _syntaxErrorValues = new Dictionary<string, object>();
		private IMiveniaErrorProvider _errorProvider;
		private bool _ignoreMandatoryErrors;
		/// <summary>
		/// IsDirty survives each validation pass; all other flags are rebuilt by it.
		/// </summary>
		private BindingState _state;

		public event EventHandler DataSourceUpdated;
		protected virtual void OnDataSourceUpdated()
		{
			if (DataSourceUpdated != null)
				DataSourceUpdated (this, EventArgs.Empty);
		}

		#endregion

		#region c'tors

		public MiveniaBindingSource ()
		{
			Initialize ();
		}

		public MiveniaBindingSource(IContainer container)
			: base (container)
		{
			Initialize ();
		}

		public MiveniaBindingSource (object dataSource, string dataMember)
			: base(dataSource, dataMember)
		{
			Initialize ();
		}

		#endregion

		#region public methods

		/// <summary>
		/// Hooks binding additions on the CurrencyManager so bindings created later also get the
		/// Format, Parse, enabled and visible handlers.
		/// </summary>
		private void Initialize()
		{
			CurrencyManager.Bindings.CollectionChanged += HandleBindingsCollectionChanged;
			_state = BindingState.Normal;
		}

		/// <summary>
		/// Through the DataSource setter this falls back to the last bound Type rather than to
		/// null.
		/// </summary>
		public void Unbind()
		{
			DataSource = null;
		}

		/// <summary>
		/// Each read re-runs the deferred validation, which may update error marks and raise
		/// StateChanged.
		/// </summary>
		public BindingState State
		{
			get
			{
				DeferredValidateAll();
				return _state;
			}
		}

		/// <summary>
		/// Liefert true wenn eines der Bindings einen Fehler hatte,
		/// das kann nach Refresh oder Update aufgerufen werden.
		/// </summary>
		public bool HasErrors
		{
			get
			{
				DeferredValidateAll();
				return BindingStateUtils.HasErrors (_state);
			}
		}

		public bool HasWarnings
		{
			get
			{
				DeferredValidateAll();
				return (_state & BindingState.HasWarnings) == BindingState.HasWarnings;
			}
		}

		public bool HasInfos
		{
			get
			{
				DeferredValidateAll();
				return (_state & BindingState.HasInfos) == BindingState.HasInfos;
			}
		}

		public bool IgnoreMandatoryErrors 
		{
			get { return _ignoreMandatoryErrors; }
			set { _ignoreMandatoryErrors = value; }
		}

		/// <summary>
		/// Unlike the other state properties this reads the flag without revalidating.
		/// </summary>
		public bool IsDirty
		{
			get { return (_state & BindingState.IsDirty) == BindingState.IsDirty; }
		}

		/// <summary>
		/// Passes true; since Refresh(bool) clears IsDirty before validating, this leaves all marks
		/// cleared and the state Normal until the next push from a control.
		/// </summary>
		public void Refresh () 
		{
			Refresh (true);
		}

		/// <summary>
		/// perform a deferred validation of all bound controls. The results of the validation are available via
		/// State, HasErrors, HasWarnings, HasInfos
		/// </summary>
		public void Revalidate ()
		{
			DeferredValidateAll ();
		}

		/// <summary>
		/// Enforce evaluation of a deferred binding. This is rarely needed.
		/// You may use it to update all bindings before saving your data.
		/// </summary>
		public void Update ()
		{
			foreach (Binding binding in CurrencyManager.Bindings)
			{
				// update value from control to dataSource
				if (!HasSyntaxError (binding.BindingMemberInfo.BindingMember) && !CollectChanges.CollectingFor(binding.Control))
				{
					binding.ReadValue ();
				}
			}
			DeferredValidateAll ();
		}

		/// <summary>
		/// Each enumeration wraps the current bindings in new BindingInfo objects.
		/// </summary>
		public IEnumerable<IDataBinding> Bindings
		{
			get
			{
				foreach (Binding b in CurrencyManager.Bindings)
				{
					yield return new BindingInfo (b);
				}
			}
		}

		/// <summary>
		/// Returns the first binding whose control is this exact instance, or null.
		/// </summary>
		public Binding BindingOf (Control control) 
		{
			foreach (Binding b in CurrencyManager.Bindings) 
			{
				if (ReferenceEquals (b.Control, control))
					return b;
			}
			return null;
		}

		public event EventHandler StateChanged;
		public event EventHandler<BindingAddedEventArgs> BindingAdded;

		#endregion

		#region Overrides

		/// <summary>
		/// Assigning the current reference again is a no-op; a Type value is remembered so that a
		/// later null can fall back to it.
		/// </summary>
		public new object DataSource
		{
			get { return base.DataSource; }
			set
			{
				if (value == DataSource) 
					return;

				BindingState oldState = _state;
		
				// reset all bound syntax error provider
				// reset all bound Collections inside the controls to null. Fixes Errors in MultiColumn ComboBoxes
				foreach (Binding binding in CurrencyManager.Bindings)
				{
					var se = binding.Control as ISyntaxErrorProvider;
					if (se != null)
					{
						se.ResetSyntaxError();
					}
					if (binding.Control != null) 
					{
						PropertyInfo pi = binding.Control.GetType().GetProperty(binding.PropertyName);
						if (pi != null && typeof(System.Collections.ICollection).IsAssignableFrom (pi.PropertyType)) 
						{
							pi.SetValue(binding.Control, null, null);
						}
					}
				}
				_syntaxErrors.Clear ();
				_syntaxErrorValues.Clear ();
				_state = BindingState.Normal;

				// unbind ?
				if (value == null)
				{
					// fall back to the last bound type
					value = _boundType;
				}
				else 
				{
					var newType = value as Type;
					if (newType != null)
						_boundType = newType;
				}

				// The base setter raises DataSourceChanged, whose override clears IsDirty and
				// revalidates before the final comparison with the state from before the switch.
				base.DataSource = value;
				CheckForStateChange (oldState);
			}
		}

		protected override void OnDataSourceChanged(EventArgs e)
		{
			base.OnDataSourceChanged(e);
			ClearDirtyFlag ();
			DeferredValidateAll ();
		}

		/// <summary>
		/// Base is not called, so other contexts get no handling here; for a failed push Cancel is
		/// still set false, leaving the failure to the syntax error handling.
		/// </summary>
		protected override void OnBindingComplete(BindingCompleteEventArgs e)
		{
			if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate) 
			{
				// Behandle fehlerhaft umgesetzte Werte wie einen Formatierungsfehler
				HandleDataSourceUpdate( e.Binding, e.BindingCompleteState, e.ErrorText);
				DeferredValidateAll ();
			}
			e.Cancel = false;
			// don't let the default implementation deal with input-validation	
		}
		#endregion

		[DefaultValue(null)]
		public IMiveniaErrorProvider ErrorProvider
		{
			get { return _errorProvider; }
			set { _errorProvider = value; }
		}

		/// <summary>
		/// Drops rejected inputs and syntax errors, resets the whole state including IsDirty,
		/// re-reads every binding from the data source and validates; with false every enabled
		/// binding is validated regardless of IsDirty.
		/// </summary>
		public void Refresh (bool rereadDirtyOnly)
		{	
			BindingState oldState = _state;
			_state = BindingState.Normal;
			_syntaxErrorValues.Clear ();
			foreach (Binding binding in CurrencyManager.Bindings)
			{
				ClearSyntaxError (binding);
				var se = binding.Control as ISyntaxErrorProvider;
				if (se != null)
				{
					se.ResetSyntaxError();
				}
				binding.ReadValue ();
			}
			ValidateAll (rereadDirtyOnly);
			CheckForStateChange (oldState);
		}

		/// <summary>
		/// Same as Update() but limited to bindings of the given control, compared by reference;
		/// validation still covers all bindings.
		/// </summary>
		public void Update (Control ctrl)
		{
			foreach (Binding binding in CurrencyManager.Bindings)
			{
				if (ReferenceEquals(binding.Control, ctrl))
				{
					// update value from control to dataSource
					if (!HasSyntaxError(binding.BindingMemberInfo.BindingMember) && !CollectChanges.CollectingFor(binding.Control))
					{
						binding.ReadValue();
					}
				}
			}
			DeferredValidateAll();
		}

		/// <summary>
		/// Only EnumComboBox controls react, by rebuilding their localized item lists.
		/// </summary>
		public void LanguageChange()
		{
			foreach (Binding bind in CurrencyManager.Bindings)
			{
				Control control = bind.Control;
				if (control != null) 
				{
					var ctrl = control as EnumComboBox;
					if (ctrl != null) 
					{
						ctrl.ChangeLanguage ();
					}
				}
			}
		}

		#region private methods

		private void ClearSyntaxError (Binding binding) 
		{
			string boundMember = binding.BindingMemberInfo.BindingMember;
			ClearSyntaxError (boundMember);
		}

		private void ClearSyntaxError (string boundMember) 
		{
			if (_syntaxErrors.ContainsKey (boundMember)) 
			{
				_syntaxErrors.Remove (boundMember);
			}
		}

		private bool HasSyntaxError (string boundMember) 
		{
			return _syntaxErrors.ContainsKey (boundMember);
		}

		private string GetSyntaxError (string boundMember) 
		{
			string syntaxError;
			_syntaxErrors.TryGetValue (boundMember, out syntaxError);
			return syntaxError;
		}

		private void OnStateChanged () 
		{
			if (StateChanged != null)
				StateChanged (this, EventArgs.Empty);
		}

		private void CheckForStateChange (BindingState oldState) 
		{
			if (oldState != _state) 
			{
				OnStateChanged ();
			}
		}

		/// <summary>
		/// An exception during the push stores the error text and the last parsed raw value. A
		/// success or data error still counts as a syntax error when the control itself reports
		/// one. In both error cases the bound property is reset through WriteNullValue. Every
		/// outcome marks the source dirty and raises DataSourceUpdated.
		/// </summary>
		private void HandleDataSourceUpdate (Binding binding, BindingCompleteState state, string errorText) 
		{
			Control control = binding.Control;
			string member = binding.BindingMemberInfo.BindingMember;
			if ( state == BindingCompleteState.Exception )
			{
				WriteNullValue (binding);
				_syntaxErrors [member] = errorText;
				_syntaxErrorValues [member] = _lastParsedValue;
			}
			else if ( state == BindingCompleteState.Success || state == BindingCompleteState.DataError )
			{
				var se = control as ISyntaxErrorProvider;
				if (se != null && se.HasSyntaxError) 
				{
					WriteNullValue (binding);
					_syntaxErrors [member] = se.SyntaxErrorMessage;
					// error will be displayed in display-state
				} 
				else 
				{
					ClearSyntaxError (member);
				}
			}
			SetDirtyFlag ();
			OnDataSourceUpdated ();
		}

		/// <summary>
		/// Führt die Validierung aller Controls und Anzeige der Ergebnisse durch
		/// </summary>
		private void ValidateAll (bool rereadDirtyOnly)
		{
			// first clear all annotations
			foreach (Binding binding in CurrencyManager.Bindings)
			{
				ClearAnnotations(binding.Control);
			}

			// then apply new annotations
			foreach (Binding binding in CurrencyManager.Bindings) 
			{
				Control control = binding.Control;
				string boundMember = binding.BindingMemberInfo.BindingMember;
				// Disabled controls stay without messages, and their results do not count in the
				// state; a dialog the main window has left is disabled as a whole and is still checked.
				if ( control != null && (control.Enabled || control.FindForm()?.Enabled == false) ) 
				{
					// With rereadDirtyOnly, nothing is validated on a clean source, and a member
					// with a syntax error only shows that error.
					if (rereadDirtyOnly) 
					{
						if (!HasSyntaxError (boundMember) && IsDirty)
						{
							ValidateAndDisplayMessages (binding);
						} 
						else 
						{
							DisplayAnnotations (control, boundMember, null);
						}
					}
					else 
					{
						ValidateAndDisplayMessages (binding);
					}
				}
			}
		}

		/// <summary>
		/// An IValidatingControl validates itself, but only through its primary binding; its other
		/// bindings pass a null annotation. Any other control is checked by ObjectValidation on the
		/// current DataSource for the bound member.
		/// </summary>
		private void ValidateAndDisplayMessages (Binding b) 
		{
			Annotation annotation = null;
			Control control = b.Control;
			string boundMember = b.BindingMemberInfo.BindingMember;

			var ctrl = control as IValidatingControl;
			if (ctrl != null)
			{
				if (BindingUtils.IsPrimaryBinding(b))
				{
					annotation = ctrl.DoValidate();
				}
			}
			else 
			{
				annotation = Annotation.Create (ObjectValidation.Validate (DataSource, boundMember));
			}

			DisplayAnnotations (control, boundMember, annotation);
		}


		private void ClearAnnotations (Control control) 
		{
			if (_errorProvider != null)
			{
				_errorProvider.ClearAnnotations (control);
			}
		}

		/// <summary>
		/// A syntax error takes precedence over the passed annotation and always sets
		/// HasOtherErrors, even without an error provider. Otherwise mandatory errors are stripped
		/// when IgnoreMandatoryErrors is on, before the annotation's flags join the state.
		/// </summary>
		private void DisplayAnnotations (Control control, string boundMember, Annotation annotation)
		{
			string syntaxError = GetSyntaxError (boundMember);
			if (syntaxError != null) 
			{
				if (_errorProvider != null)
				{
					annotation = Annotation.Create (BindingState.HasOtherErrors, syntaxError);
				}
				_state |= BindingState.HasOtherErrors;
			} 
			else 
			{
				if (annotation != null && _ignoreMandatoryErrors) 
				{
					annotation = annotation.WithoutMandatoryErrors;
				}
				if (annotation != null) 
				{
					_state |= annotation.State;
				}
			}
						
			if (_errorProvider != null) 
			{
				_errorProvider.UpdateAnnotation (control, annotation);
			}
		}

		/// <summary>
		/// Looks up the property by the binding member name on the data source's runtime type;
		/// reference and Nullable properties receive null.
		/// </summary>
		private void WriteNullValue (Binding binding) 
		{
			object ds = DataSource;
			PropertyInfo prop = ds.GetType().GetProperty(binding.BindingMemberInfo.BindingMember);
			object resetVal = null;
			if (prop.PropertyType.IsValueType && Nullable.GetUnderlyingType (prop.PropertyType) == null) 
			{
				// auf null setzt man nur Nullables.. wir checken bekannte Datentypen und versuchen,
				// Standardwerte zu setzen
				if (prop.PropertyType == typeof (double)) // double.NaN
				{ 
					resetVal = double.NaN;
				}
				else if (prop.PropertyType == typeof (decimal)) // decimal.MinValue
				{
					resetVal = decimal.MinValue;
				}
				else if (prop.PropertyType == typeof (DateTime)) // DateTime.MinValue
				{
					resetVal = DateTime.MinValue;
				}
			}

			prop.SetValue (ds, resetVal, null);
		}


		/// <summary>
		/// Only additions are handled. Each new Binding raises BindingAdded and gets Format and
		/// Parse handlers, and enabled or visible changes of its control trigger revalidation.
		/// </summary>
		private void HandleBindingsCollectionChanged(object sender, CollectionChangeEventArgs e)
		{
			if (e.Action == CollectionChangeAction.Add)
			{
				var newBinding = e.Element as Binding;
				if (newBinding != null && !_bindings.ContainsKey (newBinding)) 
				{
					_bindings.Add (newBinding, 0);
					OnBindingAdded (newBinding);
					newBinding.Format += HandleFormat;
					newBinding.Parse += HandleParse;
					// Mono raises BindingComplete only on the Binding, never on the BindingSource
					if (Type.GetType ("Mono.Runtime") != null)
						newBinding.BindingComplete += (s, args) => OnBindingComplete (args);
					if (newBinding.Control != null)
					{
						newBinding.Control.EnabledChanged += HandleEnabledChanged;
						newBinding.Control.VisibleChanged += HandleVisibleChanged;
					}

					DeferredValidateAll ();
				}
			}
		}

		private void HandleEnabledChanged (object sender, EventArgs e)
		{
			// A dialog the main window has left is disabled: leaving it changes none of its checks, so it keeps its
			// marks and counts for Nächster Fehler / Nächste Warnung.
			if (((Control)sender).FindForm()?.Enabled != false)
				DeferredValidateAll ();
		}

		private void HandleVisibleChanged (object sender, EventArgs e)
		{
			// nor does the main window being shown while the dialog is disabled
			if (((Control)sender).FindForm()?.Enabled != false)
				DeferredValidateAll ();
		}

		private void OnBindingAdded (Binding newBinding)
		{
			if (BindingAdded != null)
			{
				BindingAdded(this, new BindingAddedEventArgs(new BindingInfo(newBinding)));
			}
		}

		/// <summary>
		/// Keeps only IsDirty and rebuilds the other flags through ValidateAll(true), so until a
		/// push sets IsDirty nothing is validated and only syntax errors are shown.
		/// </summary>
		private void DeferredValidateAll()
		{
			BindingState oldState = _state;
			_state &= BindingState.IsDirty;
			ValidateAll (true);
			CheckForStateChange (oldState);
		}

		private void ClearDirtyFlag () 
		{
			BindingState oldState = _state;
			_state &= ~BindingState.IsDirty;
			CheckForStateChange (oldState);
		}

		/// <summary>
		/// StateChanged fires only on the first update after the flag was clear.
		/// </summary>
		private void SetDirtyFlag () 
		{
			BindingState oldState = _state;
			_state |= BindingState.IsDirty;
			CheckForStateChange (oldState);
		}

		/// <summary>
		/// While a member has stored rejected input, that input replaces the data source value
		/// shown in the control, for example the typed text after WriteNullValue set a double
		/// property to NaN.
		/// </summary>
		private void HandleFormat (object sender, ConvertEventArgs args) 
		{
			string member = ((Binding)sender).BindingMemberInfo.BindingMember;
			if (_syntaxErrorValues.ContainsKey (member)) 
			{
				args.Value = _syntaxErrorValues [member];
			}
		}

		/// <summary>
		/// A new Parse for a member means new input, so its stored rejected input is dropped; the
		/// raw value is kept in case OnBindingComplete reports a failure.
		/// </summary>
		private void HandleParse (object sender, ConvertEventArgs args) 
		{
			string member = ((Binding)sender).BindingMemberInfo.BindingMember;
			_lastParsedValue = args.Value;
			if (_syntaxErrorValues.ContainsKey (member)) 
			{
				_syntaxErrorValues.Remove (member);
			}
		}

		#endregion
	}
}
