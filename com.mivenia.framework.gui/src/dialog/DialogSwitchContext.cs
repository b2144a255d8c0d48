/*
 * Keeps a process-wide stack of nested dialog-switch contexts. Enter pushes one and Dispose pops
 * one, so it suits using blocks. SubPanel and SubItem read the innermost context and fall back to
 * an empty string and null when none is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.framework.gui.dialog {

	public class DialogSwitchContext : IDisposable {

		private readonly string _subPanel;
		private readonly object _subItem;

		private DialogSwitchContext(string subPanel, object subItem) {
			_subPanel = subPanel;
			_subItem = subItem;
			Stack.Push(this);
		}

		public static DialogSwitchContext Enter(string subPanel, object subItem) {
			return new DialogSwitchContext(subPanel, subItem);
		}

		public static DialogSwitchContext Enter(string subPanel) {
			return new DialogSwitchContext(subPanel, null);
		}

		public static string SubPanel => Stack.Any() ? Stack.Peek()._subPanel : string.Empty;

		public static object SubItem => Stack.Any() ? Stack.Peek()._subItem : null;

		private static readonly Stack<DialogSwitchContext> Stack = new Stack<DialogSwitchContext>();

		public void Dispose() {
			// Pop removes the top entry, not necessarily this one, so contexts must be disposed in
			// reverse order of Enter.
			Stack.Pop();
		}

	}

}
