using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.states.custom;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    /// <summary>
    /// Basisklasse der Personenwechselzustände.
    /// </summary>
    public abstract class PersonChangeState : CustomChangeState<string>
    {
        #region Felder
        /// <summary>
        /// The baseline content that Undo returns to and that Save advances.
        /// </summary>
        private string initialContent;
        private string currentContent;
        /// <summary>
        /// Filled only by UndoContent, so RedoContent relies on a preceding undo to have a value to
        /// restore.
        /// </summary>
        private string newContent;

        private IPerson person;
        #endregion

        #region Öffentliche Eigenschaften
        /// <summary>
        /// Die Bezeichnung des Personenzustandsdatentyps.
        /// </summary>
        public abstract string TypeName { get; }
        #endregion

        #region Geschützte Eigenschaften
        /// <summary>
        /// Die Person in diesem Zustand.
        /// </summary>
        protected IPerson Person => person;
        #endregion

        #region Öffentliche Methoden
        /// <summary>
        /// Gibt eine Beschreibungszeichenfolge des Fußabdrucks dieses Zustands aus.
        /// </summary>
        /// <param name="person">Die Person des Wechselzustands.</param>
        public abstract string BuildFootprint(IPerson person);

        /// <summary>
        /// Stellt den Fußabdruck dieses Zustands in dem angegebenen Objekt wieder her.
        /// </summary>
        /// <param name="person">Die Person des Wechselzustands.</param>
        /// <param name="footprint">Der Fußabdruck dieses Wechselzustands.</param>
        public abstract void RestoreFootprint(IPerson person, string footprint);
        #endregion

        #region Geschützte Methoden
        /// <summary>
        /// Legt diesen Wechselzustand fest.
        /// </summary>
        /// <param name="initial">true wenn dieser Personenwechselzustand den Anfangszustand festlegt, andererfalls false.</param>
        /// <param name="person">Die Person des Wechselzustands.</param>
        protected void SetState(bool initial, IPerson person)
        {
            // A null person leaves the state unchanged.
            if (person == null)
            {
                return;
            }

            // The initial call fixes the person and the display name. A later call must come after
            // it, because it reads this.person.Id.
            if (initial)
            {
                Name = TypeName + " von " + person.Name;
                this.person = person;
            }
            else if (this.person.Id != person.Id) return;

            // The content is the footprint text, so undo and redo compare and restore strings, not
            // object graphs.
            SetContent(initial, BuildFootprint(person));
        }

        /// <summary>
        /// Bei Überschreibung in einer Basisklasse legt dies den Anfangsinhalt eines Wechselzustands fest.
        /// </summary>
        /// <param name="content">Der Anfangsinhalt.</param>
        protected override void InitializeContent(string content)
        {
            initialContent = content;
        }

        /// <summary>
        /// Bei Überschreibung in einer Basisklasse prüft dies ob der Inhalt dem Anfangsinhalt entspricht.
        /// </summary>
        /// <param name="content">Der Inhalt.</param>
        protected override bool CompareToInitial(string content)
        {
            // Ordinal string equality: a footprint that rebuilds to identical text counts as
            // unchanged.
            return content == initialContent;
        }

        /// <summary>
        /// Bei Überschreibung in einer Basisklasse legt dies den aktuelle Inhalt fest.
        /// </summary>
        /// <param name="content">Der Inhalt.</param>
        protected override void SetCurrentContent(string content)
        {
            currentContent = content;
        }

        /// <summary>
        /// 'Speichert' den aktuellen Inhalt (Änderungen werden unwiderruflich gültig).
        /// </summary>
        protected override void SaveContent()
        {
            // After saving, the saved content becomes the new baseline, so a later undo returns
            // here rather than to the state at start.
            initialContent = currentContent;
        }

        /// <summary>
        /// Bei Überschreibung in einer Basisklasse wird dies implementiert, um das Zurücknehmen von Änderungen des Vorzustands durchzuführen.
        /// </summary>
        protected override void UndoContent()
        {
            // The footprint is written back before the fields move. currentContent is kept in
            // newContent before it is overwritten so that redo can restore it.
            RestoreFootprint(person, initialContent);
            newContent = currentContent;
            currentContent = initialContent;
            // Update is called after the restore so that observers of the person see the restored
            // values.
            person.Update();
        }

        /// <summary>
        /// Bei Überschreibung in einer Basisklasse wird dies implementiert, um das Zurücknehmen von Änderungen des Vorzustands rückgängig zu machen.
        /// </summary>
        protected override void RedoContent()
        {
            // Reapplies the content that was current before the last undo, and makes it current
            // again.
            RestoreFootprint(person, newContent);
            currentContent = newContent;
            person.Update();
        }
        #endregion
    }
}
