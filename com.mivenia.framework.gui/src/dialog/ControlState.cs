/*
 * Derives a control's Enabled or Visible value from votes cast by named voters. Each vote first
 * records the control's current value as its initial state, then moves the voter into the up or
 * down set for that control and writes back a recomputed value. Any down vote wins, otherwise any
 * up vote, otherwise the recorded initial state. Votes are keyed by the form-qualified name path
 * from NameOf, so controls with the same path share one set of votes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;

namespace com.mivenia.framework.gui.dialog {

	public class ControlState {

		public class Voter {
			public const string Custom = nameof( Custom );
			public const string Logic = nameof( Logic );
			public const string Authorization = nameof( Authorization );
			public const string Network = nameof( Network );
			public const string Filter = nameof( Filter );
		}

		private readonly Func<Control, bool> _getState;
		private readonly Action<Control, bool> _setState;
		private readonly IDictionary<string, bool> _initialStates = new Dictionary<string, bool>();
		private readonly IDictionary<string, HashSet<string>> _upVotes = new Dictionary<string, HashSet<string>>();
		private readonly IDictionary<string, HashSet<string>> _downVotes = new Dictionary<string, HashSet<string>>();

		/// <summary>
		/// These shared instances pool votes from every caller, one instance per property.
		/// </summary>
		private static readonly ControlState TheEnablement = new ControlState(ctrl => ctrl.Enabled, (ctrl, val) => ctrl.Enabled = val);
		private static readonly ControlState TheVisibility = new ControlState(ctrl => ctrl.Visible, (ctrl, val) => ctrl.Visible = val);

		public static ControlState Enablement => TheEnablement;

		public static ControlState Visibility => TheVisibility;

		internal ControlState(Func<Control, bool> getState, Action<Control, bool> setState) {
			_getState = getState;
			_setState = setState;
		}

		/// <summary>
		/// A voter given by its type votes under the type's name.
		/// </summary>
		public void Vote(Type by, Control ctrl, bool upVote) {
			Vote(by.Name, ctrl, upVote);
		}

		public void Vote(string by, Control ctrl, bool upVote) {
			var ctrlName = NameOf(ctrl);
			// The initial state is captured only on a control's first vote, so once all votes are
			// up or gone the control returns to that value.
			if(!_initialStates.ContainsKey(ctrlName)) {
				_initialStates[ctrlName] = _getState(ctrl);
			}
			if(!_downVotes.ContainsKey(ctrlName)) {
				_downVotes[ctrlName] = new HashSet<string>();
			}
			if(!_upVotes.ContainsKey(ctrlName)) {
				_upVotes[ctrlName] = new HashSet<string>();
			}
			// Re-voting moves a voter from one set to the other, so each voter counts at most once
			// per control.
			if(upVote) {
				_upVotes[ctrlName].Add(by);
				_downVotes[ctrlName].Remove(by);
			} else {
				_upVotes[ctrlName].Remove(by);
				_downVotes[ctrlName].Add(by);
			}
			_setState(ctrl, CalculateFor(ctrlName));
		}

		/// <summary>
		/// Example: down {Network} with up {Logic} gives false, and down {} with up {Logic} gives
		/// true.
		/// </summary>
		private bool CalculateFor(string ctrlName) {
			if(_downVotes.TryGetValue(ctrlName, out var downVotes) && downVotes.Any()) {
				return false;
			}
			if(_upVotes.TryGetValue(ctrlName, out var upVotes) && upVotes.Any()) {
				return true;
			}
			return _initialStates[ctrlName];
		}

		/// <summary>
		/// Example: a button "ok" on panel "p" of form "F" gives "F.p.ok". An empty form or control
		/// name becomes "?", and a control with no form gives just "?".
		/// </summary>
		public static string NameOf(Control ctrl) {
			string formName = ctrl.FindForm()?.Name ?? string.Empty;
			if(string.IsNullOrEmpty(formName)) formName = "?";
			var sb = new StringBuilder(formName);
			var form = ctrl.FindForm();
			if(form != null) {
				Append(sb, form, ctrl);
			}
			return sb.ToString();
		}

		private static void Append(StringBuilder sb, Form form, Control ctrl) {
			if(form != null && ctrl != null) {
				// Recursing up to the form first puts ancestor names before the control's own
				// name.
				if(ctrl.Parent != form) {
					Append(sb, form, ctrl.Parent); 
				}
				sb.Append(".");
				sb.Append(string.IsNullOrEmpty(ctrl.Name) ? "?" : ctrl.Name);
			}
		}

	}

}
