/*
 * Converts between validation Severity values and BindingState flag sets and answers flag queries
 * on those sets. Going from severity to state yields at most one severity flag, plus
 * HasMandatoryErrors when requested. Going from state to severity picks the most serious flag
 * present.
 */
using System.Windows.Forms;
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.databinding
{
	public static class BindingStateUtils
	{
		/// <summary>
		/// Any severity other than Error, Warn and Info, such as Ok, maps to Normal.
		/// </summary>
		public static BindingState ToBindingState (Severity s)
		{
			BindingState state = BindingState.Normal;
			switch (s)
			{
				case Severity.Error:
					state = BindingState.HasOtherErrors;
					break;
				case Severity.Warn:
					state = BindingState.HasWarnings;
					break;
				case Severity.Info:
					state = BindingState.HasInfos;
					break;
			}
			return state;
		}

		/// <summary>
		/// Flags are checked from most to least serious, so HasWarnings | HasInfos gives Warn; with
		/// ignoreMandatoryErrors set, a state holding only HasMandatoryErrors gives Ok.
		/// </summary>
		public static Severity ToSeverity (BindingState state, bool ignoreMandatoryErrors)
		{
			if (!ignoreMandatoryErrors && (state & BindingState.HasMandatoryErrors) != 0)
			{
				return Severity.Error;
			}
			if ((state & BindingState.HasOtherErrors) != 0)
			{
				return Severity.Error;
			}
			if ((state & BindingState.HasWarnings) != 0)
			{
				return Severity.Warn;
			}
			if ((state & BindingState.HasInfos) != 0)
			{
				return Severity.Info;
			}
			return Severity.Ok;
		}

		public static BindingState ToBindingState (Severity s, bool mandatoryError)
		{
			BindingState state = ToBindingState (s);
			if (mandatoryError)
			{
				state |= BindingState.HasMandatoryErrors;
			}
			return state;
		}
		public static Severity ToSeverity (this BindingState state)
		{
			return ToSeverity (state, false);
		}

		/// <summary>
		/// With ignoreMandatoryErrors set only HasOtherErrors counts, so a state holding just
		/// HasMandatoryErrors returns false.
		/// </summary>
		public static bool HasErrors (BindingState state, bool ignoreMandatoryErrors)
		{
			if (!ignoreMandatoryErrors)
			{
				return HasErrors (state);
			}
			return HasOtherErrors (state);
		}

		public static bool HasErrors (BindingState state)
		{
			return (state & (BindingState.HasMandatoryErrors | BindingState.HasOtherErrors)) != 0;
		}

		public static bool HasMandatoryErrors (BindingState state)
		{
			return (state & BindingState.HasMandatoryErrors) != 0;
		}

		public static bool HasOtherErrors (BindingState state)
		{
			return (state & BindingState.HasOtherErrors) != 0;
		}
	}
}
