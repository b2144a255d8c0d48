using com.mivenia.framework.common.navigation;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.main;

namespace com.mivenia.family.service
{
    /// <summary>
    /// Zentrale Browser-Dienstschicht für die Verwaltung der Webbrowser-Navigation innerhalb der Anwendung.
    /// 
    /// Diese Klasse dient als Mittelschicht zwischen den Browser-Steuerelementen und den Historieverwaltungsmechanismen:
    /// Alle Navigationsanfragen sollen ausschliesslich über diesen Service laufen, wenn es gilt:
    /// 1) die letzte geloggte URL-Adresse in die Browser-Historie (seit die Anwendung gestartet wurde) einzutragen, und
    /// 2) zum darauf eingetragenen Adresseinhalt im Browser zu navigieren.
    /// Ausserdem wird eine redundante Verwaltung der Historie vermieden.
    /// </summary>
    public class BrowserService : IBrowserService, IDialogService, IApplicationService
    {
        /// <summary>
        /// Initialisiert eine neue Instanz des BrowserService und richtet die Navigationsdienste sowie die Ereignisbehandlung ein.
        /// </summary>
        public BrowserService()
        {
            // The start page is the program's web page, which the web page command opens as well.
            _initialUrl = CommonValues.MIVENIA_WEB_HP;

            // Events der Navigationshistorie abonnieren
            _navigationHistory.Changed += OnNavigationHistoryChanged;
        }

        /// <summary>
        /// Eventhandler: Navigationshistorie wurde geändert.
        /// </summary>
        /// <param name="args">Aenderungsparameter.</param>
        private void OnNavigationHistoryChanged(HistoryChangedArgs<string> args)
        {
            // aeussere Eventhandler aufrufen 
            OnBowserHistoryChanged(args);
        }

        #region Url
        /// <summary>
        /// Fixed once at construction; GoHome always returns to this value, even if the history
        /// later changes.
        /// </summary>
        private readonly string _initialUrl;

        /// <summary>
        /// Aktuelle URL der Navigationshistorie. Ist kein Eintrag vorhanden, wird ein Leerstring geliefert.
        /// Beim Setzen wird die URL in die Historie eingetragen, sofern sie vom aktuellen Eintrag abweicht.
        /// </summary>
        public string Url
        {
            // An empty history yields "" rather than null, so callers can compare or display the
            // value without a null check.
            get => _navigationHistory.CurrentItem ?? "";
            set
            {
                // Setting the same URL again adds nothing and raises no Changed event, which keeps
                // repeated navigations to one page from filling the history with duplicates.
                if (_navigationHistory.CurrentItem != value)
                    _navigationHistory.Add(value);
            }
        }

        /// <summary>
        /// Indiziert, ob vorhergehende HTML-Seiten für die Navigation vorhanden sind.
        /// </summary>
        public bool HasPrevUrlInHistory => _navigationHistory.BackItem != null;

        /// <summary>
        /// Indiziert, ob nachfolgende HTML-Seiten für die Navigation vorhanden sind.
        /// </summary>
        public bool HasNextUrlInHistory => _navigationHistory.ForwardItem != null;
        #endregion

        #region Navigation service functions

        /// <summary>
        /// Registriert eine Navigation.
        /// </summary>
        /// <param name="url">Ziel-URL.</param>
        public void NavigatedToUrl(string url)
        {
            // Nur hinzufuegen, wenn die URL nicht bereits am Ende der Historie ist.
            if (_navigationHistory.CurrentItem != url)
                _navigationHistory.Add(url);
        }

        /// <summary>
        /// Navigiert rückwärts in der Historie.
        /// </summary>
        /// <param name="nrOfSteps">Anzahl der Schritte, die zurück gegangen werden.</param>
        public void NavigateBack(int nrOfSteps)
        {
            // The guard only checks that one step back exists; a step count larger than the back
            // stack is passed on unchanged to GoBackwardSteps.
            if (HasPrevUrlInHistory)
                _navigationHistory.GoBackwardSteps(nrOfSteps);
        }

        /// <summary>
        /// Navigiert vorwärts in der Historie.
        /// </summary>
        /// <param name="nrOfSteps">Anzahl der Schritte, die vorwärts gegangen werden.</param>
        public void NavigateForward(int nrOfSteps)
        {
            // As with NavigateBack, only one available forward step is checked before nrOfSteps is
            // passed on.
            if (HasNextUrlInHistory)
                _navigationHistory.GoForwardSteps(nrOfSteps);
        }

        /// <summary>
        /// Navigiert zur Startseite; fügt den Eintrag in die Historie ein.
        /// </summary>
        public void GoHome()
        {
            // Goes through the Url setter, so returning home adds a new history entry instead of
            // rewinding the existing one.
            if (_navigationHistory.CurrentItem != _initialUrl)
                Url = _initialUrl;
        }

        #endregion

        #region Navigation History
        // Neue Navigationshistorieninstanz erstellen, die dabei erstmal leer ist.
        private readonly NavigationHistory<string> _navigationHistory = new NavigationHistory<string>();

        #endregion

        #region Browser events

        /// <summary>
        /// Wird ausgelöst, wenn sich die Browser-Historie geändert hat.
        /// </summary>
        public event ChangedEventHandler<string> BowserHistoryChanged;

        /// <summary>
        /// Navigation durchgeführt bzw- Historie geändert - Browser muss aktualisiert werden.
        /// </summary>
        /// <param name="args">Aenderungsparameter.</param>
        private void OnBowserHistoryChanged(HistoryChangedArgs<string> args)
        {
            //aeussere eventhandler aufrufen 
            BowserHistoryChanged?.Invoke(args);
        }
        #endregion
    }
}
