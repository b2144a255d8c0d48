/*
 * Keeps in one static field the control whose changes are being collected; For returns a
 * disposable whose callback sets that field to the control or back to the previous one.
 */
using System;
using System.Windows.Forms;
using com.mivenia.framework.common.context;

namespace com.mivenia.framework.gui.dialog
{
    /// <summary>
    /// Fasst alle Änderungen, die eine Kontrolle auslöst, zu einem Schritt zusammen (für Undo/Redo).
    /// </summary>
    public static class CollectChanges
    {
        private static Control _collectingFor;

        public static IDisposable For(Control control)
        {
            // Captured at call time, so a false callback restores the enclosing control rather
            // than null.
            Control outer = _collectingFor;
            return new Suspension(() => { }, collecting => _collectingFor = collecting ? control : outer);
        }

        public static Control CollectingFor()
        {
            return _collectingFor;
        }

        public static bool CollectingFor(Control control)
        {
            // A null argument yields false even when nothing is collecting.
            return _collectingFor != null && _collectingFor == control;
        }
    }
}
