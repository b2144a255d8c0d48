using System;
using System.Windows.Forms;
using com.mivenia.framework.gui.dialog.bausteine;
namespace com.mivenia.framework.gui.dialog.bausteine
{
  public class ListDialog : SimpleDialog
  {
    /// <summary>
    /// Object of current context menu (list)
    /// </summary>
    protected object ContextItem { get; set;}

    //******************************************************************************
    //** selected Items handling
    //** mit Autospeichern nach Änderungen
    //******************************************************************************

    //Einzelnes Datenobjekt des Grids löschen.
    protected void DeleteSelectedItems(object[] selectedItems)
    {
      Boolean bNeedsSave = false;
      foreach (Object o in selectedItems)
      {
        if (DeleteSelectedItem(o)) 
          bNeedsSave = true;
      }

      this.Rebind(); // nach Grid
      if (bNeedsSave) AutoSave();
    }

    /// <summary>
    /// Saves only when the action reports a change.
    /// </summary>
    protected void ActForSingleItem(object item, Func<object, bool> act)
    {
      if (act(item)) AutoSave();
    }

    /// <summary>
    /// Runs the action on each selected row's bound item. The cancelling check runs before each
    /// row, and items already handled stay handled. The rebind always happens, even if the loop is
    /// cancelled.
    /// </summary>
    protected void ActForSelectedItems(DataGridView grid, Func<object, bool> act, Func<bool> cancelling)
    {
      Boolean bNeedsSave = false;
      foreach (DataGridViewRow dgr in grid.SelectedRows)
      {
        if (cancelling != null && cancelling()) break;
        if (act(dgr.DataBoundItem)) bNeedsSave = true; ;
      }
      this.Rebind(); // nach Grid
      if (bNeedsSave) AutoSave();
    }

    /// <summary>
    /// Löscht ein einzelnes Datenobjekttabelle (die die Selektierte Zeile repräsentiert).
    /// Das Grid wird direkt neuangebunden nach der Ausführung (und ist wieder aktuell).
    /// </summary>
    protected virtual Boolean DeleteSelectedItem(Object selectedItem)
    {
      return false; // keine Änderung ausgeführt
    }

    public virtual void Rebind()
    {
    }

    protected virtual void AutoSave()
    {
    }

  }
}
