namespace com.mivenia.family.service.navigation.context {

  /// <summary>
  /// Kontextklasse zum Suspendieren der Updates einer übergebenen Treeview.
  /// Kann mit using-Anweisung verwendet werden.
  /// </summary>
  /// <typeparam name="TObj">Typ des Objektwrappers des TreeNodes in der übergebenen Treeview</typeparam>
  internal class TreeSuspension<TObj> : System.IDisposable {

    #region PrivateClassVariables

      /// <summary>
      /// Layout is suspended in the constructor and resumed in Dispose, so each instance must be
      /// disposed exactly once.
      /// </summary>
      private readonly ITreeView<TObj> treeView;

		#endregion

    #region Constructors

			/// <summary>Initialisiert eine neue Instanz der <see cref="TreeSuspension{TObj}"/>-Klasse</summary>
			/// <param name="treeView">Zu überwachende Treeview</param>
			public TreeSuspension(ITreeView<TObj> treeView) {
        this.treeView = treeView;
        // Suspends redrawing while nodes are added or removed, avoiding repaints per change.
        this.treeView.SuspendLayout();
      }

    #endregion

    #region IDisposable

      /// <summary>
      /// Reaktiviert die Updates der Treeview.
      /// </summary>
      public void Dispose() {
        treeView.ResumeLayout();
      }

		#endregion
	}
}
