#region Usings

  using System;

#endregion

namespace com.mivenia.family.service.navigation.context {

  /// <summary>
  /// Kontextklasse zur Deaktivierung von Auswahlevents in der übergebenen Treeview und Aktivierung des gewünschten Eintrags.
  /// Kann mit using-Anweisung verwendet werden.
  /// </summary>
  /// <typeparam name="TObj">Typ des Objektwrappers des TreeNodes in der übergebenen Treeview</typeparam>
  internal class ActiveItemContext<TObj> : IDisposable where TObj : class {

    #region PrivateClassVariables

      /// <summary>
      /// Captured at construction; stays null when nothing was selected, so disposal then does
      /// nothing.
      /// </summary>
      private readonly TObj activeItem;

      private readonly Action<TObj> activation;

    #endregion

    #region Constructor

      /// <summary>
      /// Initialisiert eine neue Instanz der <see cref="ActiveItemContext{TObj}"/>-Klasse.
      /// </summary>
      /// <param name="treeView">Anzupassende TreeView</param>
      /// <param name="activation">Action zur Auswahl des TreeNodes nach Ende des Kontextes.</param>
      /// <param name="getItem">Function zur Abfrage des Objektwrappers aus dem TreeNode.</param>
      public ActiveItemContext(ITreeView<TObj> treeView, Action<TObj> activation, Func<ITreeNode, TObj> getItem) {


        this.activation = activation;

        // Read before the tree is changed, so the item from the old selection can be reactivated
        // afterwards.
        ITreeNode selectedTreeNode = treeView.SelectedNode;
        activeItem = selectedTreeNode == null ? null : getItem.Invoke(selectedTreeNode);

      }

    #endregion

    #region IDisposable

      /// <summary>
      /// Aktivierung der gewünschten Wrapperinstanz
      /// </summary>
      public void Dispose() {
 
        // The activation is skipped when there was no selection; a null activation is also
        // tolerated.
        if (activeItem != null) {
          activation?.Invoke(activeItem);
        }
      }


    #endregion

  }
}
