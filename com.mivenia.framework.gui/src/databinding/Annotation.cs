/*
 * Holds the validation outcome for one bound value as a BindingState flag set plus message text.
 * It is built from one ValidationResult, a list of them, or explicit flags, and Combine merges two
 * outcomes. The Create factories return null whenever the resulting state is Normal, while None is
 * a shared instance whose state is Normal, so callers can meet either for "no message". The fields
 * are readonly; WithoutMandatoryErrors and Combine return new instances instead of changing one.
 */
using System;
using System.Collections.Generic;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation;

namespace com.mivenia.framework.gui.databinding
{
	public class Annotation
	{
		public static Annotation None = new Annotation (BindingState.Normal, null);

		private readonly BindingState _state;
		private readonly string _text;

		private Annotation (BindingState state, string text)
		{
			_state = state;
			_text = text;
		}

		/// <summary>
		/// The severity maps to at most one flag, and a mandatory-field result adds
		/// HasMandatoryErrors on top, so null comes back only for a non-mandatory result whose
		/// severity maps to Normal.
		/// </summary>
		public static Annotation Create (ValidationResult rc)
		{
			BindingState state = BindingStateUtils.ToBindingState (rc.Severity);
			if (rc.MandatoryValidation)
			{
				state |= BindingState.HasMandatoryErrors;
			}
			return Annotation.Create (state, rc.Message);
		}

		/// <summary>
		/// Flags of every result are ORed together. A mandatory result sets the text directly.
		/// Among the others, a higher Severity replaces the text and an equal one appends its
		/// message on a new line, so a later non-mandatory result can still replace a mandatory
		/// message. An empty list yields null.
		/// </summary>
		public static Annotation Create (IList<ValidationResult> results)
		{
			Severity severity = Severity.Ok;
			BindingState state = BindingState.Normal;
			string text = "";
			foreach (ValidationResult rc in results)
			{
				if (rc.MandatoryValidation)
				{
					state |= BindingState.HasMandatoryErrors;
					text = rc.Message;
				}
				else 
				{
					state |= BindingStateUtils.ToBindingState (rc.Severity);
					if (rc.Severity > severity) 
					{
						severity = rc.Severity;
						text = rc.Message;
					}				
					else if (rc.Severity == severity) 
					{
						text += Environment.NewLine + rc.Message;
					}
				}
			}
			return Create (state, text);
		}

		public static Annotation Create (BindingState state, string text)
		{
			if (state != BindingState.Normal)
				return new Annotation (state, text);
			
			return null;
		}

		public static Annotation Create (BindingState state, string text, params object [] args)
		{
			if (state != BindingState.Normal)
				return new Annotation (state, string.Format (text, args));

			return null;
		}

		public static Annotation Combine (Annotation a, Annotation b)
		{
			if (a == null && b == null)
				return None;

			if (a == null || a._state == BindingState.Normal) 
			{
				return b ?? None;
			}

			if (b == null || b._state == BindingState.Normal)
				return a;

			// ToSeverity ranks a mandatory error as Error; with equal severities both texts are
			// kept, a before b, joined by a newline.
			Severity sev_a = BindingStateUtils.ToSeverity (a.State);
			Severity sev_b = BindingStateUtils.ToSeverity (b.State);

			string text;
			if (sev_a > sev_b) {
				text = a.Text;
			} else if (sev_a < sev_b) {
				text = b.Text;
			} else {
				text = a.Text + Environment.NewLine + b.Text;
			}
			return new Annotation (a.State | b.State, text);
		}

		public bool HasMandatoryError {
			get { return (_state & BindingState.HasMandatoryErrors) != 0; }
		}

		public bool HasOtherErrors {
			get { return (_state & BindingState.HasOtherErrors) != 0; }
		}

		public BindingState State {
			get { return _state; }
		}

		public string Text {
			get { return _text; }
		}

		public Annotation WithoutMandatoryErrors {
			get { 
				if ((_state & BindingState.HasMandatoryErrors) != 0) {
					return new Annotation (_state & ~BindingState.HasMandatoryErrors, _text);
				}
				return this;
			}
		}

	}
}
