using System;
using System.Collections.Generic;
using System.ComponentModel;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.relations;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.framework.common.navigation;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.message;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.family.service.interfaces
{
  /// <summary>
  /// Central contract for the managed persons: selection, navigation history, list filters,
  /// persistence, GEDCOM import and export, and relation candidates. It is both a business and an
  /// application service.
  /// </summary>
  public interface IPersonService : IBusinessService, IApplicationService
  {
    IMessageService MessageService
    {
      get;
      set;
    }

    /// <summary>
    /// Number of persons currently managed. CountChanged reports changes to this number as an int.
    /// </summary>
    int CountPersons
    {
      get;
    }

    /// <summary>
    /// Position of the person within the managed list that the first, previous, next and last
    /// selection methods walk through.
    /// </summary>
    int IndexOfPerson(IPerson person);

    /// <summary>
    /// These three flags describe the navigation history that NavigateBack and NavigateForward move
    /// through.
    /// </summary>
    bool HasCurrentPersonInHistory
    {
      get;
    }

    bool HasNextPersonInHistory
    {
      get;
    }

    bool HasPrevPersonInHistory
    {
      get;
    }

    /// <summary>
    /// Upper bound on the number of entries kept in the navigation history. HistoryCount reports
    /// how many entries are currently held.
    /// </summary>
    int MaxItemsInHistory
    {
      get;
      set;
    }

    /// <summary>
    /// Wird dieser Stammhalter gesetzt, dann wird er in der hierachischen Baumansicht ganzoben angezeigt
    /// </summary>
    IPerson Stammhalter
    {
      get;
      set;
    }

    /// <summary>
    /// Liefert die aktuell gerade angezeigte Person
    /// </summary>
    IPerson CurrentPerson
    {
      get;
    }

    /// <summary>
    /// Liefert eine Liste von Personendaten, die abhängig vom aktuell gesetzten Filterkriterien die angezeigte Peronendatensätze liefert
    /// </summary>
    /// <param name="allIfEmpty">Wird dieser Parameter auf wahr gesetzt, dann werden alle Personendatse übergeben, wenn keine Filterkriterien
    /// gesetzt sind</param>
    IEnumerable<IPersonData> FilteredPersons(bool allIfEmpty);

    /// <summary>
    /// Liefert eine Liste von allen vorhanden Nachnamen
    /// </summary>
    IEnumerable<string> AlleNachnamen
    {
      get;
    }

    string FilterFirstName
    {
      get;
      set;
    }

    string FilterSurName
    {
      get;
      set;
    }

    string FilterNotes
    {
      get;
      set;
    }

    /// <summary>
    /// When true, the list is also filtered by relation to CurrentPerson, using
    /// FilterCriteriumForRelationToCurrentPerson.
    /// </summary>
    bool FilterRelationToCurrentPerson
    {
      get;
      set;
    }

    /// <summary>
    /// Plain int criterion. It is read together with FilterRelationToCurrentPerson.
    /// </summary>
    int FilterCriteriumForRelationToCurrentPerson
    {
      get;
      set;
    }

    /// <summary>
    /// nrOfSteps counts history entries. Check HasPrevPersonInHistory first to see whether a step
    /// back exists.
    /// </summary>
    void NavigateBack(int nrOfSteps);

    /// <summary>
    /// Counterpart of NavigateBack. HasNextPersonInHistory tells whether a step forward exists.
    /// </summary>
    void NavigateForward(int nrOfSteps);

    /// <summary>
    /// Zeigt den ersten Personendatensatz in der Personlieste an
    /// </summary>
    void SelectFirstPersonInList();

    void SelectPreviousPersonInList();

    void SelectNextPersonInList();

    void SelectLastPersonInList();

    /// <summary>
    /// Liefert alle Personen aus einem Dictionary aller Regeln zu allen Zuständen 
    /// gültigen Personen zurück
    /// </summary>
    IEnumerable<IPerson> PersonList
    {
      get;
    }

    /// <summary>
    /// In einer Liste werden alle gültigen Regeln zurückgeliefert
    /// </summary>
    List<IRule<IPerson>> Rules
    {
      get;
    }

    /// <summary>
    /// States of the persons, listed beside Rules. PersonList is built from both.
    /// </summary>
    List<IObjectStatus<IPerson>> States
    {
      get;
    }

    /// <summary>
    /// Liefert abhängig von den vorhandenen Regeln die gültige Person zurück
    /// </summary>
    /// <param name="name">Name der Person</param>
    /// <returns>Die Person</returns>
    IPerson GetPerson(string name);

    /// <summary>
    /// Liefert abhängig von den vorhandenen Regeln die gültige PersonDaten zurück
    /// </summary>
    /// <param name="rufName">Rufname der Person</param>
    /// <param name="nachName">Nachmaner</param>
    /// <returns>Die Person</returns>
    IPerson GetPerson(string rufName, string nachName);

    /// <summary>
    /// Overload with a name suffix, to tell apart persons who share call name and surname.
    /// </summary>
    IPerson GetPerson(string rufName, string nachName, string namensZusatz);

    /// <summary>
    /// Liefert aufgrund der PersonId die entsprechend Person
    /// </summary>
    /// <param name="idPerson">Id einer Person</param>
    /// <returns>Die Person</returns>
    IPerson GetPerson(Guid idPerson);

    /// <summary>
    /// CreatePerson does not put the new person into the managed list, so creating a person and
    /// managing it are separate steps.
    /// </summary>
    void SavePerson(IPerson person);

    /// <summary>
    /// Legt eine neue Person an ohne diese in die verwaltete Liste zu geben
    /// </summary>
    /// <param name="vorname">Vorname der Person</param>
    /// <param name="name">Nachname der Person</param>
    /// <param name="geschlecht">Geschlecht der Person</param>
    /// <returns>Die neuangelegte Person</returns>    
    IPerson CreatePerson(string vorname, string name, Gender geschlecht);

    void DeletePerson(IPerson person);

    /// <summary>
    /// Zeigt die angegebene Person im Explorer und im Baum an
    /// </summary>
    void ShowPersonInTrees(IPerson personSelected);

    /// <summary>
    /// The bool tells whether the person could be shown in that section. PersonTreeSection.None is
    /// the default value.
    /// </summary>
    bool ShowPersonInSection(PersonTreeSection section);

    bool IsPersonShownInSection(PersonTreeSection section);

    /// <summary>
    /// showMessage chooses whether validation problems are also reported to the user, not just
    /// returned as false.
    /// </summary>
    bool ValidatePersons(bool showMessage);

    void ActivateFirstPerson();

    /// <summary>
    /// GEDCOM import entry point. PersonParsed, UpdateImportedPerson and CompleteDatabaseImport are
    /// declared alongside it.
    /// </summary>
    void ParseGedcomDocument(com.mivenia.gedcom.GedcomDocument doc, IProgressControl progress);

    /// <summary>
    /// Löscht alle Daten und bringt diesen Dienst in den Initialzustand
    /// </summary>
    void Clear();

    void ClearHistory();

    int HistoryCount
    {
      get;
    }

    #region Beziehungen

    IPictureService PictureService
    {
      get;
    }

    #endregion

    /// <summary>
    /// Several selection notifications exist: PersonSelected, AfterPersonSelected and the
    /// OnPersonSelected and OnNewPersonSelected methods. Subscribers should pick the one they
    /// actually need.
    /// </summary>
    event PersonSelectedEvent PersonSelected;

    event ChangedEventHandler<IPerson> PersonHistoryChanged;

    event PersonListChangedEvent PersonListChanged;

    event Action<int> CountChanged;

    /// <summary>
    /// Service state serialised to a string. RecoverSnapshot takes that string together with the
    /// person to make current.
    /// </summary>
    string GetSnapshot();

    void RecoverSnapshot(string snapshot, string current);

    void CompleteDatabaseImport();

    void UpdateSettings();

    void Configure(ILocationService locationService);

    /// <summary>
    /// Swaps one address reference of the person: removeGuid is taken out and addGuid is put in.
    /// </summary>
    void ExchangeAddressForPerson(IPerson person, Guid removeGuid, Guid addGuid);

    /// <summary>
    /// Prüft, ob der angegebene Ort Teil irgendeiner Adresse ist
    /// </summary>
    /// <param name="location">Ort, für den das entsprechende Flag gesucht wird</param>
    bool LocationInUse(Location location);

    /// <summary>
    /// Counts how many persons refer to this location. LocationInUse asks the same question as a
    /// flag.
    /// </summary>
    int CountPersonsAssigned(Location location);

    /// <summary>
    /// Removes references to the location so that it can be dropped.
    /// </summary>
    void DereferenceLocation(Location location);

    void UpdateImportedPerson(IPerson person);

    /// <summary>
    /// Switched per BackgroundWorker, so work running in the background can turn off person-changed
    /// events and later turn them back on.
    /// </summary>
    void EnablePersonChangedEventsFor(BackgroundWorker worker, bool enabled);

    /// <summary>
    /// Liefert alle Personen die an einer Adrese wohnen
    /// </summary>
    /// <param name="address">Adresse für die die Personenliste gesucht wird</param>
    /// <returns>Liste mit allen Personen, die an der angegeben Adresse wohnen</returns>
    IEnumerable<IPerson> PersonsAtAddress(Location address);

    /// <summary>
    /// Liefert alle Person und verbundenen Ereignisse für einen Ort
    /// </summary>
    /// <param name="location">Ort, für den die entsprechenden Ereignisse gesucht werden</param>
    /// <returns>Dictionary, der eine Person erhält, für die eine Liste der </returns>
    IDictionary<IPerson, IEnumerable<PersonEvent>> EventsAtLocation(Location location);

    /// <summary>
    /// Takes IPersonData rather than IPerson, so filter results can be checked against the managed
    /// persons.
    /// </summary>
    bool IsKnownPerson(IPersonData personToFind);

    string TooltipForPerson(IPerson person);

    event PersonParsedEvent PersonParsed;

    void SaveToFile();

    bool ReadFromFile(string fileName);

    void OnPersonSelected(IPerson person);

    void OnNewPersonSelected(IPerson person);

    void OnPersonMarked(IPerson personMarked);

    void UpdatePerson(IPerson personMarked);

    /// <summary>
    /// Liefert alle familiären Kanditaten als potentielle Eltern
    /// </summary>
    /// <param name="ofPerson">Die Person, für die eine Liste von Eltern-Kandidaten erzeugt werden soll.</param>
    /// <returns>Liste der Personen, die potentielle Kandidaten als Eltern sind</returns>
    IEnumerable<IPerson> ParentCandidates(IPerson ofPerson);

    /// <summary>
    /// Liefert alle familiären Kandidaten als potentielle Geschwister
    /// </summary>
    /// <param name="ofPerson">Die Person, für die eine Liste von Geschwister-Kandidaten erzeugt werden soll.</param>
    /// <returns>Liste der Personen, die potentielle Kandidaten als Geschwister sind</returns>
    IEnumerable<IPerson> SiblingCandidates(IPerson ofPerson);

    /// <summary>
    /// Liefert alle familiären Kanditaten als potentielle Kindern
    /// </summary>
    /// <param name="ofPerson">Die Person, für die eine Liste von Kind-Kandidaten erzeugt werden soll.</param>
    /// <returns>Liste der Personen, die potentielle Kandidaten als Kinder sind</returns>
    IEnumerable<IPerson> ChildCandidates(IPerson ofPerson);

    /// <summary>
    /// Liefert alle potentiellen Kanditate als Ehe- bzw. Lebenspartner
    /// </summary>
    /// <param name="ofPerson">Die Person, für die eine Liste von Ehe/Lebenspartner-Kandidaten erzeugt werden soll.</param>
    /// <returns>Liste der Personen, die potentielle Kandidaten als Ehe/Lebenspartner sind</returns>
    IEnumerable<IPerson> PartnerCandidates(IPerson ofPerson);

    /// <summary>
    /// Liefert alle potentiellen Kanditate als Freunde
    /// </summary>
    /// <param name="ofPerson">Die Person, für die eine Liste von Freunden-Kandidaten erzeugt werden soll.</param>
    /// <returns>Liste der Personen, die potentielle Kandidaten als Freunde sind</returns>
    IEnumerable<IPerson> FriendCandidates(IPerson ofPerson);

    /// <summary>
    /// Searches only the given event types and returns the last matching event of egoPerson.
    /// </summary>
    PersonEvent LastEventOfTypes(IPerson egoPerson, IEnumerable<EventType> eventTypes);

    /// <summary>
    /// The bool reports whether the event was removed. AddPersonEvent reports whether it was added.
    /// </summary>
    bool RemovePersonEvent(IPerson fromPerson, IPersonEvent personEvent);

    bool AddPersonEvent(IPerson toPerson, IPersonEvent personEvent);

    IPerson GetFirstPerson();
    IPerson GetPreviousPerson();
    IPerson GetNextPerson();
    IPerson GetLastPerson();

    /// <summary>
    /// Creates a VirtualPerson, which is a type separate from the IPerson that CreatePerson
    /// returns.
    /// </summary>
    VirtualPerson CreateVirtualPerson();

    /// <summary>
    /// locatorId uses the same ids as IPictureService. Use ImageInUse to check an image before
    /// calling RemoveImage.
    /// </summary>
    bool ImageInUse(string locatorId);
    void RemoveImage(string locatorId);

    event Action<IPerson> AfterPersonSelected;

    /// <summary>
    /// Exportiert alle momentan bekannten Personen in eine Datei im GEDCOM-Format.
    /// </summary>
    /// <param name="fileName">Der Dateiname, in den die Personen geschrieben werden sollen. Vorhandene Dateien werden überschrieben.</param>
    void ExportToGedcom(string fileName);

    /// <summary>
    /// Exportiert alle momentan bekannten Personen in eine Datei im GEDCOM-Format.
    /// </summary>
    /// <param name="fileName">Der Dateiname, in den die Personen geschrieben werden sollen. Vorhandene Dateien werden überschrieben.</param>
    /// <param name="progress">Control zur Fortschrittsanzeige.</param>
    /// <returns>Eine Liste von Warnungen, die beim Export generiert wurden.</returns>
    IList<string> ExportToGedcom(string fileName, IProgressControl progress);
  }
}
