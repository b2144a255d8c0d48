using System;
using System.Collections.Generic;

namespace com.mivenia.framework.gui.dialog
{
    /// <summary>
    /// Klammer um einen Speichervorgang: wer darin speichert, meldet Engage() und bei Misserfolg
    /// Fail(). Beim Verlassen der innersten Klammer wird, wenn gespeichert und nicht gescheitert,
    /// erst prepare (falls vorhanden) gefragt und dann saveToFile ausgeführt.
    /// </summary>
    public static class SaveContext
    {
        private static readonly Stack<Scope> Scopes = new Stack<Scope>();

        public static IDisposable SavingToFile(Func<bool> prepare, Action saveToFile)
        {
            var scope = new Scope(prepare, saveToFile);
            Scopes.Push(scope);
            return scope;
        }

        public static void Engage()
        {
            if (Scopes.Count > 0)
            {
                Scopes.Peek().Engaged = true;
            }
        }

        public static void Fail()
        {
            if (Scopes.Count > 0)
            {
                Scopes.Peek().Failed = true;
            }
        }

        private class Scope : IDisposable
        {
            private readonly Func<bool> _prepare;
            private readonly Action _saveToFile;
            public bool Engaged;
            public bool Failed;

            public Scope(Func<bool> prepare, Action saveToFile)
            {
                _prepare = prepare;
                _saveToFile = saveToFile;
            }

            public void Dispose()
            {
                if (Scopes.Count == 0 || Scopes.Peek() != this)
                {
                    return;
                }
                Scopes.Pop();
                if (Engaged && !Failed && (_prepare == null || _prepare()) && _saveToFile != null)
                {
                    _saveToFile();
                }
            }
        }
    }
}
