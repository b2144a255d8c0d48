/*
 * Scopes changes to the flow canvas in using blocks. CombineOperations groups the changes into one
 * canvas action, numbered from the last executed command. SkipOperations switches off undo
 * recording on the canvas. Static flags stop these scopes from nesting. A combine scope opened
 * inside any active scope, or a skip scope opened inside another skip scope, gets Operation.None,
 * and its Dispose does nothing. Only the outer scope ends the action or turns recording back on.
 */
using System;

using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog.bausteine;

using Lassalle.Flow;

namespace com.mivenia.family.dialog.anwendungsdialog.person.grafic
{

  public partial class DlgGrafik : SimpleDialog, IDiagramService
  {
    private enum Beziehung
    {
      Undefiniert = 0,
      Kind = 1,
      Partner = 2,
      Eltern = 3,
      Geschwister = 4,
      Freund = 5
    }

    private enum UndoRedoInitialization
    {
      Automatic,
      Enabled,
      Disabled
    }

    private class UndoManager : IDisposable
    {
      private enum Operation
      {
        Combine,
        Skip,
        None
      }

      public static UndoManager CombineOperations(AddFlow canvas)
      {
        Operation operation = (isSkipping || isCombining) ? (Operation.None) : (Operation.Combine);
        if (operation == Operation.Combine && Command.LastRecentExecuted != null)
        {
          // Adding 1000 to the command number gives the action number, so command 42 yields action
          // 1042.
          int num = Command.LastRecentExecuted.Number + 1000;
          canvas.BeginAction(num);
          isCombining = true;
          DlgGrafik.logger.Info(hg.hqn(95492) + Command.LastRecentExecuted.Name + hg.hqn(95606) + num.ToString());
        }
        return new UndoManager(canvas, operation);
      }

      public static UndoManager SkipOperations(AddFlow canvas)
      {
        Operation operation = (isSkipping == false) ? (Operation.Skip) : (Operation.None);
        if (operation == Operation.Skip)
        {
          canvas.SkipUndo = true;
          isSkipping = true;
        }
        return new UndoManager(canvas, operation);
      }

      private UndoManager(AddFlow canvas, Operation operation)
      {
        flowCanvas = canvas;
        currentOperation = operation;
      }

      public void Dispose()
      {
        switch (currentOperation)
        {
          case Operation.Combine:
            flowCanvas.EndAction();
            isCombining = false;
            break;
          case Operation.Skip:
            flowCanvas.SkipUndo = false;
            isSkipping = false;
            break;
          default:
            throw new ArgumentOutOfRangeException();
          case Operation.None:
            break;
        }
      }

      /// <summary>
      /// These flags are shared by every instance. Each is set when a scope starts and cleared by
      /// that scope's Dispose.
      /// </summary>
      private static bool isCombining;

      private static bool isSkipping;

      private readonly Operation currentOperation;

      private readonly AddFlow flowCanvas;
    }

    public enum Orientierung
    {
      Nord,
      Ost,
      Sued,
      West
    }
  }
}
