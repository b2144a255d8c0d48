/*
 * Keeps the in-memory set of persons for the family tree and connects it to the navigation trees,
 * the selection history, pictures, locations and files. Persons enter personList through
 * AddPersonData, whether they are read from the XML store, parsed from GEDCOM or saved from a
 * dialog. The order of that list drives first, previous, next and last stepping. Static Person
 * events feed changes back into the navigation trees, except while the database import context is
 * active; CompleteDatabaseImport then rebuilds the trees in one pass. List-change notifications
 * can be held back per background worker and are raised once when the last worker re-enables them,
 * and Configure must supply the location service before loading, saving or parsing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.family;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.relations;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.management;
using com.mivenia.family.files;
using com.mivenia.family.interfaces;
using com.mivenia.family.service.gedcom.export;
using com.mivenia.family.service.gedcom;
using com.mivenia.family.service.gedcom.parsing;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using com.mivenia.family.Properties;
using com.mivenia.family.service.pictures;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.navigation;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.dialog.Bausteine;
using com.mivenia.framework.gui.message;
using com.mivenia.framework.gui.service;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.gedcom;

namespace com.mivenia.family.service
{
    public class PersonService : IPersonService, IBusinessService, IApplicationService
    {
        public IMessageService MessageService { get; set; }
        private static readonly ILog Log = LogManager.GetLogger(typeof (PersonService));
        /// <summary>
        /// Filled on first use by the ResourceManager property; being static, it is shared by every
        /// instance.
        /// </summary>
        private static IResourceManager resourceManager;
        /// <summary>
        /// Holds picture changes: SaveToFile copies and commits them, and Clear undoes them.
        /// </summary>
        private readonly IPictureService pictureService = new PictureService();
        /// <summary>
        /// Selection history; its CurrentItem is the selected saved person and the anchor for
        /// previous/next stepping in personList.
        /// </summary>
        private readonly NavigationHistory<IPerson> personHistory = new NavigationHistory<IPerson>();
        private readonly IPersonNavigation personNavigation;

        /// <summary>
        /// Index by GedcomId, handed to the GEDCOM parser. AddPersonData overwrites an entry with
        /// the same id, so a duplicate id leaves both persons in personList but only the later one
        /// here.
        /// </summary>
        private readonly Dictionary<string, IPerson> dictionaryPersons = new Dictionary<string, IPerson>();
        /// <summary>
        /// Master list of saved persons. Insertion order is the order used by GetFirstPerson,
        /// GetPreviousPerson, GetNextPerson and GetLastPerson, and every lookup walks it linearly.
        /// </summary>
        private readonly List<IPerson> personList = new List<IPerson>();
        /// <summary>
        /// Written and read together with the persons in the XML store; CreateVirtualPerson appends
        /// here.
        /// </summary>
        private readonly List<VirtualPerson> virtualPersonList = new List<VirtualPerson>();
        /// <summary>
        /// Workers that have suspended PersonListChanged; while any is present, a raise is only
        /// recorded in enablePersonEvents.
        /// </summary>
        private readonly HashSet<BackgroundWorker> disableEventWorkers = new HashSet<BackgroundWorker>();
        /// <summary>
        /// A person shown for editing but not yet in personList. CurrentPerson prefers it and
        /// GetPerson(Guid) also finds it, and it is cleared whenever a saved person is selected.
        /// </summary>
        private IPerson unsavedPerson;
        private ILocationService locationService;
        /// <summary>
        /// Last count sent through CountChanged, so an unchanged count is not reported twice.
        /// </summary>
        private int lastCount;

        public const string TestImport = "TestImportContext";
        /// <summary>
        /// Context name checked through SimpleContext; while it is active the Person event handlers
        /// return early and list-change events are deferred.
        /// </summary>
        public const string DatabaseImportContext = "DatabaseImport.DeferGuiUpdates";
        /// <summary>
        /// True when a PersonListChanged raise was suppressed and is still owed.
        /// </summary>
        private bool enablePersonEvents;

        /// <summary>
        /// The Person events are static, so this instance is notified for every Person, including
        /// ones not yet added here. The constructor also publishes the service through the static
        /// Instanz and passes the test context name to Person.
        /// </summary>
        public PersonService(IPersonNavigation personNavigation)
        {
            FilterNotes = string.Empty;
            FilterSurName = string.Empty;
            FilterFirstName = string.Empty;
            this.personNavigation = personNavigation;
            Person.PersonCreated += OnPersonCreated;
            Person.PersonGeburtstagGespeichert += OnPersonGeburtstagGespeichert;
            Person.PersonGeburtstagGeloescht += OnPersonGeburtstagGeloescht;
            Person.PersonNameGeaendert += OnPersonNameChanged;
            personHistory.Changed += OnPersonHistoryChanged;
            ResourceManager.LanguageChangedEvent += OnLanguageChanged;
            // UpdateSettings reads ISettings through Application.Instanz, so the root services
            // must exist before this service is built.
            UpdateSettings();
            Instanz = this;
            Person.TestImportContext = TestImport;
        }

        protected static IResourceManager ResourceManager
        {
            get
            {
                // Looked up on first access rather than in the constructor, then cached in the
                // static field.
                return resourceManager ??
                       (resourceManager = Application.Instanz.GetRootService<IResourceManager>());
            }
        }

        public void UpdateSettings()
        {
            // Person.BirthNameMode is static, so the setting applies to every person at once; call
            // this again after the setting changes.
            Person.BirthNameMode = Application.Instanz.GetRootService<ISettings>().BirthName;
        }

        private void OnLanguageChanged()
        {
            // Layout stays suspended while all tree texts switch language and resumes when the
            // using block disposes.
            using (personNavigation.SuspendLayout())
            {
                personNavigation.ResourceLanguageChange();
            }
        }

        private void OnPersonHistoryChanged(HistoryChangedArgs<IPerson> args)
        {
            if (PersonHistoryChanged != null) PersonHistoryChanged(args);
        }

        public void SaveToFile()
        {
            using (LogManager.GetTracer(Log))
            {
                // The data is serialized into memory first, so a serializer failure leaves the
                // file on disk untouched.
                var fileName = FileNames.SaveToFileName;

                var context = new PersonServiceDataStore(locationService, personList, virtualPersonList);

                var serializer = new XmlSerializer();
                byte[] saveData;

                using (var stream = new MemoryStream())
                {
                    serializer.Write(stream, context);
                    saveData = stream.ToArray();
                }

                // The three checks together detect a save-as to a file other than the current one,
                // compared ignoring case. Only then are the pictures copied before SaveChanges
                // commits them for the target name; a plain save skips the copy.
                if (!string.IsNullOrEmpty(FileNames.SaveAsFileName))
                    if (!string.IsNullOrEmpty(FileNames.CurrentFileName))
                        if (!string.Equals(fileName, FileNames.CurrentFileName, StringComparison.OrdinalIgnoreCase))
                            // wenn Datei speichern unter (Speichern nicht)
                            pictureService.Copy();

                pictureService.SaveChanges(fileName);

                // The unique suffix keeps the temporary name from colliding with an existing file;
                // for example, "a.xml" becomes "a.xml.sav~" followed by 32 hex digits.
                var newFileName = fileName + ".sav~" + Guid.NewGuid().ToString("N"); //Generate a non existent filename

                try
                {
                    File.WriteAllBytes(newFileName, saveData); //Save data in the non existent file

                    // File.Replace swaps the new content in over an existing target, and with no
                    // target yet a plain move is used. Either way the target changes only after
                    // the data has been fully written.
                    if (File.Exists(fileName))
                        File.Replace(newFileName, fileName, null);
                    else
                        File.Move(newFileName, fileName);
                }
                finally
                {
                    // After a successful replace or move the temporary file no longer exists, so
                    // this removes it only when writing or swapping threw.
                    if (File.Exists(newFileName))
                        File.Delete(newFileName);
                }

                // Reached only on success: the saved name becomes the current one and the pending
                // save-as name is reset.
                FileNames.CurrentFileName = fileName;
                FileNames.SaveAsFileName = null;
            }
        }

        public bool ReadFromFile(string fileName)
        {
            // Loads the XML store and replaces the current data. It returns false, with an error
            // logged, when the file holds no person data or its version is incompatible. Both
            // checks run before anything is cleared, so the loaded data stays intact in those
            // cases, while exceptions from opening or reading propagate.
            var modalesFenster = ((DallaNorApplication)Application.Instanz).MainDialog;
            using (LogManager.GetTracer(Log))
            {
                using (Suspender.ShowSandTimer(modalesFenster))
                using (personNavigation.SuspendLayout())
                {
                    Stream stream = null;
                    try
                    {
                        // FileShare.ReadWrite allows opening even while another handle has the
                        // file open for writing.
                        stream = File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                        var xmlSerializer = new XmlSerializer();
                        var context = new PersonServiceDataStore();

                        if (!xmlSerializer.Read(stream, context))
                        {
                            Log.Error(string.Format(Resources.keine_persons_definition_enthalten, fileName));
                            return false;
                        }
                        // Checked after Read, against the file version held in GeneralSettings.
                        if (!new ProgramVersion().IsCompatible(GeneralSettings.Instance.FileProgramVersion))
                        {
                            Log.Error(string.Format(Resources.IncompatibleVersion_NotImported, fileName,
                                GeneralSettings.Instance.FileProgramVersion.Value,
                                new ProgramVersion().Value));
                            return false;
                        }

                        // Everything is emptied before the refill. CountChanged reports the drop
                        // to zero here and then each new count from AddPersonData; loading 3
                        // persons over 5 reports 0, 1, 2 and 3.
                        locationService.Clear();
                        dictionaryPersons.Clear();
                        personList.Clear();
                        RaiseAndSetCountChanged();
                        virtualPersonList.Clear();
                        personNavigation.Clear();

                        // AddPersonData does not go through the Person event handlers, so the
                        // birthday index is filled explicitly for each person.
                        foreach (var person in context.Personen)
                        {
                            AddPersonData(person);
                            personNavigation.AddBirthday(person.Birth.YearMonthDay(), person);
                        }
                        locationService.SetFromPersistency(context.Locations);

                        foreach (var person in context.VirtualPersons)
                        {
                            virtualPersonList.Add(person);
                        }
                        // Families are grouped once the full list is loaded, from each person's
                        // biological mother and father.
                        BuildFamilies();
                        FileNames.CurrentFileName = fileName;

                        Author.Instance.OnLoad();

                        // The status message is optional; without a MessageService the load is
                        // silent.
                        if (MessageService != null)
                        {
                            MessageService.StatusbarMessagePlain(ResourceManager.GetMessage(Resources.personsImported,
                                personList.Count));
                        }
                        return true;
                    }
                    finally
                    {
                        if (stream != null) stream.Close();
                    }
                }
            }
        }

        public string GetSnapshot()
        {
            using (LogManager.GetTracer(Log))
            {
                // The unsaved person is included when there is one, and Union drops it if it is
                // already in the list.
                var self = unsavedPerson != null ? new[] { unsavedPerson } : new IPerson[0];
                return new Snapshot(personList.Union(self)).Create();
            }
        }

        public void RecoverSnapshot(string snapshot, string current)
        {
            using (LogManager.GetTracer(Log))
            {
                // GetPerson is passed as the lookup that Recover uses.
                new Snapshot(snapshot, current, GetPerson).Recover();
            }
        }

        public void Configure(ILocationService locationService)
        {
            using (LogManager.GetTracer(Log))
            {
                // Must run before ReadFromFile, SaveToFile and ParseGedcomDocument, which use
                // locationService.
                this.locationService = locationService;
                Person.PersonEventAdded += OnPersonEventAdded;
            }
        }

        public event PersonListChangedEvent PersonListChanged;
        public event Action<int> CountChanged;

        private void RaiseAndSetCountChanged()
        {
            // Raises only on a real change: clearing a list of 5 reports 0, while clearing an
            // already empty list reports nothing.
            var count = CountPersons;
            if (count == lastCount) return;
            lastCount = count;
            if (CountChanged != null) CountChanged(count);
        }

        private void RaiseAndSetPersonListChanged()
        {
            // An active database import or any suspended worker defers the event, and the flag
            // records that one is owed. Several suppressed changes collapse into one later raise.
            if (SimpleContext.InContextOf(DatabaseImportContext) || disableEventWorkers.Any())
            {
                enablePersonEvents = true;
                return;
            }

            enablePersonEvents = false;

            if (PersonListChanged != null) PersonListChanged();
        }

        public event PersonSelectedEvent PersonSelected;
        public event PersonParsedEvent PersonParsed;

        private void RaisePersonParsed(IPerson person, int totalCount)
        {
            if (PersonParsed != null) PersonParsed(person, totalCount);
        }

        public event ChangedEventHandler<IPerson> PersonHistoryChanged;

        private static bool LeaveCurrentPerson(out bool saved)
        {
            // Asks the active dialog whether the current person may be left. Only an
            // InfoPanelDialog that embeds a CheckDirtyDialog can refuse, via DoLeave, which also
            // sets saved; with any other dialog the answer is true and saved stays false.
            using (LogManager.GetTracer(Log))
            {
                saved = false;

                var dlg = DialogManager.Instance.ActiveDialog;
                CheckDirtyDialog checkDirtyDialog = null;

                if (dlg  is InfoPanelDialog)
                {
                    dlg = dlg.EmbeddedDialog;
                    if (dlg is CheckDirtyDialog)
                        checkDirtyDialog = dlg as CheckDirtyDialog;
                }

                return checkDirtyDialog == null || checkDirtyDialog.DoLeave(out saved);
            }
        }

        public bool ImageInUse(string locatorId)
        {
            // A locator counts as in use when it appears among a person's own photos or among the
            // photos of any of that person's events.
            if (personList.Any(p => p.PhotoPathes.Contains(locatorId)))
                return true;
            if (personList.SelectMany(p => p.PersonEvents).Any(e => e.PhotoPathes.Contains(locatorId)))
                return true;
            return false;
        }

        public void RemoveImage(string locatorId)
        {
            // Drops the locator from every person and every event that references it, the same two
            // places that ImageInUse checks.
            foreach (var p in personList.Where(p => p.PhotoPathes.Contains(locatorId)))
                PhotoAvailability.RemoveReference(p, locatorId);
            foreach (var e in personList.SelectMany(p => p.PersonEvents).Where(e => e.PhotoPathes.Contains(locatorId)))
                PhotoAvailability.RemoveReference(e, locatorId);
        }

        public event Action<IPerson> AfterPersonSelected;

        public void OnPersonSelected(IPerson person)
        {
            // Selects a person already in personList. Nothing happens without PersonSelected
            // subscribers, for an unknown or unsaved person, or when the current dialog refuses to
            // be left. The history is updated before PersonSelected fires, so handlers reading the
            // history see the new person.
            using (LogManager.GetTracer(Log))
            {
                bool saved;
                if (PersonSelected != null  &&  GetPerson(person) != null  &&  LeaveCurrentPerson(out saved))
                {
                    AddPersonToHistory(person);
                    PersonSelected(person);
                    unsavedPerson = null;
                    personNavigation.ActivateObject(person);
                    AfterPersonSelected(person);
                }
            }
        }

        public void OnNewPersonSelected(IPerson person)
        {
            // For a person not yet saved, there is no list or history check. The person becomes
            // unsavedPerson, so CurrentPerson and GetPerson(Guid) return it until another
            // selection or deletion.
            using (LogManager.GetTracer(Log))
            {
                bool saved;
                if (PersonSelected != null  &&  LeaveCurrentPerson(out saved))
                {
                    unsavedPerson = person;
                    PersonSelected(person);
                    AfterPersonSelected(person);
                }
            }
        }

        public void OnPersonMarked(IPerson personMarked)
        {
            // Records the person in the history and shows it in the Names section, without asking
            // the current dialog and without raising PersonSelected.
            using (LogManager.GetTracer(Log))
            {
                if (PersonSelected != null  &&  GetPerson(personMarked) != null)
                {
                    AddPersonToHistory(personMarked);
                    personNavigation.ShowObjectInSection(personMarked, PersonTreeSection.Names);
                }
            }
        }

        public void UpdatePerson(IPerson person)
        {
            using (LogManager.GetTracer(Log))
            {
                person.Update();
            }
        }

        public IPerson GetPerson(string name)
        {
            using (LogManager.GetTracer(Log))
            {
                // Expects exactly one comma: "X,Y" looks up Rufname X and Nachname Y. No trimming
                // is done, so "X, Y" searches for a Nachname with a leading space; no comma or
                // more than one gives null.
                var parts = name.Split(',');
                return parts.Length != 2 ? null : GetPerson(parts[0], parts[1]);
            }
        }

        public IPerson GetPerson(string rufName, string nachName)
        {
            using (LogManager.GetTracer(Log))
            {
                return GetPerson(rufName, nachName, null);
            }
        }

        public IPerson GetPerson(string rufName, string nachName, string zusatz)
        {
            // Returns the first match in list order. Rufname and Nachname compare exactly, and a
            // non-empty zusatz must also match NamensZusatz ignoring case. A null or empty zusatz
            // ignores NamensZusatz, and a miss is logged as info except in the test import
            // context.
            using (LogManager.GetTracer(Log))
            {
                foreach (var person in personList)
                {
                    if (!string.IsNullOrEmpty(zusatz))
                    {
                        if (person.Rufname == rufName && person.Nachname == nachName &&
                            person.NamensZusatz.Equals(zusatz, StringComparison.OrdinalIgnoreCase))
                            return person;
                    }
                    else
                    {
                        if (person.Rufname == rufName && person.Nachname == nachName)
                            return person;
                    }
                }
                if (!SimpleContext.InContextOf(TestImport))
                    Log.Info(string.Format(Resources.person_nicht_gefunden, nachName, rufName));
                return null;
            }
        }

        public IPerson GetPerson(Guid idPerson)
        {
            // Searches the saved list first, then the unsaved person; a miss is logged as a
            // warning.
            using (LogManager.GetTracer(Log))
            {
                foreach (var person in personList)
                {
                    if (person.Id == idPerson)
                        return person;
                }
                if (unsavedPerson != null  &&  unsavedPerson.Id == idPerson)
                    return unsavedPerson;
                Log.Warn(string.Format(Resources.person_nicht_gefunden, idPerson));
                return null;
            }
        }

        public void Clear()
        {
            // Runs only when the current dialog allows leaving. Persons, history, index, name
            // filters and trees are reset and unsaved picture changes are undone;
            // virtualPersonList and the locations are left as they are.
            using (LogManager.GetTracer(Log))
            {
                bool saved;
                if (LeaveCurrentPerson(out saved))
                {
                    personList.Clear();
                    RaiseAndSetCountChanged();
                    Stammhalter = null;
                    personHistory.Clear();
                    dictionaryPersons.Clear();
                    FilterFirstName = "";
                    FilterSurName = "";
                    personNavigation.Clear();
                    pictureService.UndoChanges();
                    FileNames.CurrentFileName = string.Empty;
                }
            }
        }

        private void OnPersonCreated(IPerson person)
        {
            // During a database import the trees are filled later in bulk by
            // CompleteDatabaseImport, so single-person updates are skipped here and in the other
            // Person handlers.
            if (SimpleContext.InContextOf(DatabaseImportContext)) return;

            using (LogManager.GetTracer(Log))
            {
                personNavigation.AddLastName(person);
                personNavigation.AddObject(person);
                RaiseAndSetPersonListChanged();
            }
        }

        private void OnPersonGeburtstagGespeichert(DateTime geburtstag, IPerson person)
        {
            if (SimpleContext.InContextOf(DatabaseImportContext)) return;

            using (LogManager.GetTracer(Log))
            {
                personNavigation.AddBirthday(geburtstag, person);
                RaiseAndSetPersonListChanged();
            }
        }

        private void OnPersonGeburtstagGeloescht(DateTime geburtstag, IPerson person)
        {
            if (SimpleContext.InContextOf(DatabaseImportContext)) return;

            using (LogManager.GetTracer(Log))
            {
                // A deleted birthday is passed on as null for the same person.
                personNavigation.AddBirthday(null, person);
                RaiseAndSetPersonListChanged();
            }
        }

        public bool IsPersonShownInSection(PersonTreeSection section)
        {
            // Compares by reference what the section has selected with the current history item;
            // the result is false when there is no current item.
            IPerson current = personHistory.CurrentItem;
            if (current != null)
                return personNavigation.ObjectSelectedInSection(section) == current;
            return false;
        }

        public bool ShowPersonInSection(PersonTreeSection section)
        {
            IPerson current = personHistory.CurrentItem;
            if (current != null)
                return personNavigation.ShowObjectInSection(current, section);
            return false;
        }

        public void ShowPersonInTrees(IPerson personSelected)
        {
            // Null or unknown persons are ignored. If activation in the navigation fails, the
            // person is at least shown in the Names section.
            if (personSelected == null || !IsKnownPerson(personSelected))
                return;
            if (!personNavigation.ActivateObject(personSelected))
                personNavigation.ShowObjectInSection(personSelected, PersonTreeSection.Names);
        }

        private void OnPersonEventAdded(IPerson p, IPersonEvent e)
        {
            // Only events with a location name register a location; the as-cast yields null when
            // the location is not a Location instance.
            if (!string.IsNullOrEmpty(e.LocationName))
                locationService.AddLocation(e.Location as Location);
        }

        private void ActivatePerson(IPerson person)
        {
            // Same sequence as OnPersonSelected, but without asking the current dialog or checking
            // the list; null does nothing.
            if (person == null)
                return;
            AddPersonToHistory(person);
            PersonSelected(person);
            unsavedPerson = null;
            personNavigation.ActivateObject(person);
            AfterPersonSelected(person);
        }

        public IPerson GetFirstPerson()
        {
            if (personList.Count == 0)
                return null;
            return personList[0];
        }

        public void SelectFirstPersonInList()
        {
            ActivatePerson(GetFirstPerson());
        }

        public IPerson GetPreviousPerson()
        {
            // Steps back through personList from the position of the current history item. With 3
            // persons, a current person at index 0 gives null and one at index 2 gives index 1; a
            // current item not in the list gives index -1 and also null.
            var current = personHistory.CurrentItem;
            if (current != null)
            {
                var ndx = personList.IndexOf(current);

                if (ndx > 0)
                    return personList[ndx - 1];
            }
            return null;
        }

        public void SelectPreviousPersonInList()
        {
            ActivatePerson(GetPreviousPerson());
        }

        public IPerson GetNextPerson()
        {
            // The mirror of GetPreviousPerson: with 3 persons, index 2 gives null and index 0
            // gives index 1, while -1 fails the ndx >= 0 test.
            var current = personHistory.CurrentItem;
            if (current != null)
            {
                var ndx = personList.IndexOf(current);

                if (ndx >= 0  &&  ndx < personList.Count - 1)
                    return personList[ndx + 1];
            }
            return null;
        }

        public void SelectNextPersonInList()
        {
            ActivatePerson(GetNextPerson());
        }

        public IPerson GetLastPerson()
        {
            if (personList.Count == 0)
                return null;
            return personList[personList.Count - 1];
        }

        public void SelectLastPersonInList()
        {
            ActivatePerson(GetLastPerson());
        }

        public void ClearHistory()
        {
            personHistory.Clear();
        }

        public int HistoryCount
        {
            get { return personHistory.Count; }
        }

        public bool HasCurrentPersonInHistory
        {
            get { return personHistory.CurrentItem != null; }
        }

        public bool HasNextPersonInHistory
        {
            get { return personHistory.ForwardItem != null; }
        }

        public bool HasPrevPersonInHistory
        {
            get { return personHistory.BackItem != null; }
        }

        public IPerson Stammhalter
        {
            get
            {
                // Stored in GeneralSettings rather than in this service; Clear resets it to null.
                return GeneralSettings.Instance.RootPerson;
            }
            set
            {
                GeneralSettings.Instance.RootPerson = value;
            }
        }

        public IPerson CurrentPerson
        {
            // The unsaved person takes precedence over the history, so an edit in progress counts
            // as current.
            get { return unsavedPerson ?? personHistory.CurrentItem; }
        }

        public void NavigateBack(int nrOfSteps)
        {
            // Moving in the history drops any unsaved person and reports the reached item through
            // PersonSelected. Nothing happens when no earlier item exists.
            if (HasPrevPersonInHistory)
            {
                unsavedPerson = null;
                PersonSelected(personHistory.GoBackwardSteps(nrOfSteps));
            }
        }

        public void NavigateForward(int nrOfSteps)
        {
            if (HasNextPersonInHistory)
            {
                unsavedPerson = null;
                PersonSelected(personHistory.GoForwardSteps(nrOfSteps));
            }
        }

        public int MaxItemsInHistory
        {
            get
            {
                return personHistory.MaxCount;
            }
            set
            {
                personHistory.MaxCount = value;
            }
        }

        public IEnumerable<IPerson> PersonList
        {
            get
            {
                // Returns a fresh copy, so callers may enumerate it while persons are added or
                // removed here; BuildFamilies iterates over this copy.
                var array = new IPerson[personList.Count];
                personList.CopyTo(array);
                return array.ToList();
            }
        }

        public List<IRule<IPerson>> Rules
        {
            get
            {
                // Copies the rules of the static Person.PersonRulesEngine into a new list, which
                // stays empty when no engine is set.
                var rules = new List<IRule<IPerson>>();

                if (Person.PersonRulesEngine != null)
                {
                    foreach (var rule in Person.PersonRulesEngine.Rules)
                    {
                        rules.Add(rule);
                    }
                }

                return rules;
            }
        }

        public List<IObjectStatus<IPerson>> States
        {
            get
            {
                // A copy of the current states in the status facility, which ValidatePersons
                // refills.
                var data = new List<IObjectStatus<IPerson>>();
                var states = Application.Instanz.GetRootService<IBusinessobjectStatusFacility<IPerson>>();
                var personstates = states.States;

                foreach (var objectstatus in personstates)
                {
                    data.Add(objectstatus);
                }

                return data;
            }
        }

        public IEnumerable<IPersonData> FilteredPersons(bool allIfEmpty)
        {
            // A lazy filter over personList. With FilterRelationToCurrentPerson set and a current
            // person, that person is always skipped and the others must pass the relation test
            // chosen by FilterCriteriumForRelationToCurrentPerson; any value other than the four
            // constants applies no relation test. A remaining person is yielded if its Rufname,
            // Nachname or note matches the matching filter, and each person is yielded at most
            // once.
            foreach (var person in personList)
            {
                if (FilterRelationToCurrentPerson  &&  CurrentPerson != null)
                {
                    if (person == CurrentPerson)
                        continue;
                    switch (FilterCriteriumForRelationToCurrentPerson)
                    {
                        case FilterVerwandt:
                            if (!CurrentPerson.IsIndirectRelationshipDefined(person))
                                continue;
                            break;
                        case FilterBlutsverwandt:
                            if (!CurrentPerson.IsConsanguineRelationshipDefined(person))
                                continue;
                            break;
                        case FilterBefreundet:
                            if (!CurrentPerson.IsFriendOf(person))
                                continue;
                            break;
                        // A person qualifies only with neither a defined relationship nor a
                        // friendship.
                        case FilterKeineBeziehung:
                            if (CurrentPerson.IsRelationshipDefined(person)  ||  CurrentPerson.IsFriendOf(person))
                                continue;
                            break;
                    }
                }
                if (person.Rufname.Matches(FilterFirstName))
                {
                    yield return person;
                    continue;
                }
                if (person.Nachname.Matches(FilterSurName))
                {
                    yield return person;
                    continue;
                }
                if (person.Note != null  &&  person.Note.Matches(FilterNotes))
                {
                    yield return person;
                    continue;
                }
                // && binds tighter than ||, so this reads: allIfEmpty, or the relation filter is
                // on and all three text filters are empty. With allIfEmpty false and the relation
                // filter off, a person that matched no text filter is dropped.
                if (allIfEmpty  ||  FilterRelationToCurrentPerson  &&
                    string.IsNullOrEmpty(FilterFirstName) && string.IsNullOrEmpty(FilterSurName) &&
                    string.IsNullOrEmpty(FilterNotes))
                {
                    yield return person;
                    continue;
                }
            }
        }

        public string FilterFirstName { get; set; }
        public string FilterSurName { get; set; }
        public string FilterNotes { get; set; }

        /// <summary>
        /// Menschen filtern, die mit dem aktuellen verwandt/befreundet sind
        /// ... oder eben nicht
        /// </summary>
        public bool FilterRelationToCurrentPerson { get; set; }
        /// <summary>
        /// Holds one of the four constants below; FilteredPersons reads it only while
        /// FilterRelationToCurrentPerson is true.
        /// </summary>
        public int FilterCriteriumForRelationToCurrentPerson { get; set; }
        public const int FilterVerwandt = 1;
        public const int FilterBlutsverwandt = 2;
        public const int FilterBefreundet = 3;
        public const int FilterKeineBeziehung = 4;

        public int CountPersons
        {
            get { return personList.Count; }
        }

        public int IndexOfPerson(IPerson person)
        {
            // Returns -1 for a person not in personList.
            return personList.IndexOf(person);
        }

        public IPictureService PictureService
        {
            get { return pictureService; }
        }

        public bool IsKnownPerson(IPersonData personToFind)
        {
            // Compares by Id against saved persons only, so the unsaved person is not known.
            return GetPerson(personToFind) != null;
        }

        public void ActivateFirstPerson()
        {
            // Selects the first person if there is one, then refills the navigation from the whole
            // list and runs the checks without a message.
            if (CountPersons > 0)
                OnPersonSelected(personList[0]);
            CompletePersons();
            ValidatePersons(false);
        }

        /// <summary>
        /// kompletter Plausibilitäts-Check
        /// </summary>
        public bool ValidatePersons(bool showMessage)
        {
            using (LogManager.GetTracer(Log))
            {
                // Rebuilds all person states: the facility is emptied, then each person adds its
                // own findings. The result is false only when showMessage is set and nothing was
                // found, after the info box; otherwise it is true whether or not problems exist.
                var statesService = Application.Instanz.GetRootService<IBusinessobjectStatusFacility<IPerson>>();
                statesService.RemoveAll();

                if (personList == null)
                    return false;

                foreach (var person in personList)
                    person.PlausibilityChecks(statesService);

                if (showMessage  &&  statesService.Count == 0)
                {
                    MessageService.ShowInfoBox(Resources.KeinProblemStatusfacility,
                        Resources.personenprüfung);
                    return false;
                }
                return true;
            }
        }

        public void ParseGedcomDocument(GedcomDocument doc, IProgressControl progress)
        {
            using (LogManager.GetTracer(Log))
            {
                // The rules engine is switched off for the whole parse and switched back on in
                // finally, even if parsing throws. Parsed persons reach personList through
                // AddPersonData, and once the document is parsed, relationships and then events
                // are completed with progress.
                var rulesEngine = Application.Instanz.GetRootService<IRulesEngine<IPerson>>();
                try
                {
                    rulesEngine.EngineEnabled = false;
                    var parser = new GedcomDocumentParser(this, locationService, pictureService, dictionaryPersons, doc);
                    parser.PersonAdded += AddPersonData;
                    parser.PersonParsed += RaisePersonParsed;
                    parser.DocumentParsed += delegate { CompletePersons(progress); };
                    parser.ProgressGroup += delegate(int maximum, string caption) { SetProgressControlGroup(progress, maximum, caption); };
                    parser.ProgressStep += delegate(string stepText) { PerformProgressControlStep(progress, stepText); };

                    using (GedcomTransaction.Create(this, locationService))
                    {
                        // Rollback is called on the open transaction when Parse reports failure.
                        if (!parser.Parse())
                            GedcomTransaction.Rollback();
                    }
                }
                finally
                {
                    rulesEngine.EngineEnabled = true;
                }
            }
        }

        private static void PerformProgressControlStep(IProgressControl progress, string stepText)
        {
            // Progress is optional in this and SetProgressControlGroup; a null control is ignored.
            if (progress != null)
                progress.PerformStep(stepText);
        }

        private static void SetProgressControlGroup(IProgressControl progress, int nrSteps, string caption)
        {
            if (progress != null)
            {
                progress.Maximum = nrSteps;
                progress.Caption = caption;
            }
        }

        private void CompletePersons(IProgressControl progress)
        {
            CompleteRelationShips(progress);
            CompleteEvents(progress);
        }

        private void AddPersonData(IPerson person)
        {
            // The only route into personList. It wires the date-change handler for every person,
            // but the PersonChanged handler only for concrete Person instances. It does not touch
            // the navigation trees; CompletePersons, SavePerson and CompleteDatabaseImport add
            // persons there.
            person.EventDateChange += PersonEventDateChange;
            dictionaryPersons[person.GedcomId] = person;
            personList.Add(person);
            RaiseAndSetCountChanged();
            var p = person as Person;
            if (p != null)
                p.PersonChanged += OnPersonChanged;
        }

        private static void PersonEventDateChange(IPerson person, IPersonEvent personEvent, IEventTime fromDate,
            IEventTime toDate)
        {
            IPerson otherPerson;
            IPersonEvent birthDayEvent;
            // Keeps a paired event in step. When the event has an opposite on another person, that
            // person's event is updated first, and this person's event only if that update
            // succeeded; the break makes the loop run at most once.
            if (personEvent.LookupOppositeEvent(person, fromDate, out otherPerson, out birthDayEvent))
                while (otherPerson.UpdatePersonEvent(birthDayEvent, fromDate, toDate))
                {
                    person.UpdatePersonEvent(personEvent, fromDate, toDate);
                    break;
                }
        }

        private void OnPersonChanged(IPerson person)
        {
            if (SimpleContext.InContextOf(DatabaseImportContext)) return;

            personNavigation.RenameObject(person);
            RaiseAndSetPersonListChanged();
        }

        private void OnPersonNameChanged(Person person, string nameAlt)
        {
            // An empty previous name skips the tree update, but the list-change event is still
            // raised.
            if (SimpleContext.InContextOf(DatabaseImportContext)) return;

            RenamePerson(nameAlt, person);
            RaiseAndSetPersonListChanged();
        }

        private void RenamePerson(string nameOld, IPerson person)
        {
            if (string.IsNullOrEmpty(nameOld)) return;
            using (personNavigation.SuspendLayout())
            {
                personNavigation.RenameObject(person);
                personNavigation.ActivateObject(person);
            }
        }

        private void CompletePersons()
        {
            using (LogManager.GetTracer(Log))
            {
                // Adds every person to the name and object trees in one suspended-layout pass, and
                // shows addresses when a location service is configured.
                using (personNavigation.SuspendLayout())
                {
                    if (personList == null) return;

                    foreach (var person in personList)
                    {
                        personNavigation.AddLastName(person);
                        personNavigation.AddObject(person);
                        locationService?.DisplayPersonAddresses(person);
                    }
                }
            }
        }

        private void AddPersonToHistory(IPerson personSelected)
        {
            // Consecutive selections of the same person produce one history entry.
            if (personSelected != personHistory.CurrentItem)
                personHistory.Add(personSelected);
        }

        public void CompleteDatabaseImport()
        {
            // Call this once the import context has ended, because while it is still active this
            // returns without doing anything. It does the tree, birthday and family work that the
            // handlers skipped during the import, then raises one list change.
            if (SimpleContext.InContextOf(DatabaseImportContext)) return;

            using (personNavigation.SuspendLayout())
            {
                CompletePersons();

                foreach (var person in personList)
                {
                    personNavigation.AddBirthday(person.Birth.YearMonthDay(), person);
                }

                BuildFamilies();
                RaiseAndSetPersonListChanged();
            }
        }

        private void BuildFamilies()
        {
            // FamilyBuilder reports each family through AddPersonToFamily, which places the person
            // under that family in the navigation.
            var builder = new FamilyBuilder(AddPersonToFamily);
            foreach (var person in PersonList)
                builder.Add(person, person.BiologicalMother, person.BiologicalFather);
        }

        private void AddPersonToFamily(string family, IPerson person)
        {
            personNavigation.AddPersonToFamily(family, person);
        }

        private void CompleteRelationShips(IProgressControl progress)
        {
            // Progress covers one step per person, labelled with the person's name; CompleteEvents
            // uses the same scheme.
            if (progress != null)
            {
                progress.Maximum = personList.Count;
                progress.Caption = ResourceManager.GetLabel(Resources.tb_pers_relation);
            }

            foreach (IPerson person in personList)
            {
                person.CompleteRelationships();
                if (progress != null)
                    progress.PerformStep(person.Name);
            }
        }

        private void CompleteEvents(IProgressControl progress)
        {
            if (progress != null)
            {
                progress.Maximum = personList.Count;
                progress.Caption = ResourceManager.GetLabel(Resources.tb_completeEvents);
            }

            foreach (var person in personList)
            {
                PersonEventManagement.CompleteEvents(person);

                if (progress != null)
                {
                    progress.PerformStep(person.Name);
                }
            }
        }

        private IPerson GetPerson(IPersonData personToFind)
        {
            // Private lookup by Id among saved persons only, with no log on a miss; a null
            // argument fails the assertion.
            Assert.AssertNotNull(personToFind, Resources.internerFehler);

            IPerson foundPerson = null;

            foreach (IPerson person in personList)
            {
                if (person.Id == personToFind.Id)
                {
                    foundPerson = person;
                    break;
                }
            }
            return foundPerson;
        }

        private void ActivateLastPersonOrDummy()
        {
            // Reactivates the current history item, else the first person; with an empty list,
            // PersonSelected receives a new empty Person that is not added to the list.
            IPerson last = personHistory.CurrentItem;
            if (last != null)
            {
                ActivatePerson(personHistory.CurrentItem);
                return;
            }
            IPerson first = GetFirstPerson();
            if (first != null)
            {
                ActivatePerson(GetFirstPerson());
                return;
            }
            PersonSelected(new Person()); // Platzhalter anzeigen
        }

        public string TooltipForPerson(IPerson person)
        {
          // Chooses a label by gender and life state. Lebt null gives the plain gender label,
          // alive and under 18 also gives it, and a dead person gets the dead label. A living man
          // of 30 gets gender_men and a boy of 10 gets gender_male; any other gender yields an
          // empty string.
          var tooltip = "";
            if (person.Geschlecht == Gender.Male)
            {
                if (person.Lebt == null)
                     tooltip = ResourceManager.GetLabel(Resources.gender_male);
                else if ((bool) person.Lebt)
                    tooltip = person.Age < 18
                         ? ResourceManager.GetLabel(Resources.gender_male)
                            : ResourceManager.GetLabel(Resources.gender_men);
                else
                     tooltip = ResourceManager.GetLabel(Resources.gender_male_dead);
            }
            else if (person.Geschlecht == Gender.Female)
            {
                if (person.Lebt == null)
                     tooltip = ResourceManager.GetLabel(Resources.gender_female);
                else if ((bool) person.Lebt)
                    tooltip = person.Age < 18
                        ? ResourceManager.GetLabel(Resources.gender_female)
                        : ResourceManager.GetLabel(Resources.gender_women);
                else
                     tooltip = ResourceManager.GetLabel(Resources.gender_female_dead);
            }
            return tooltip;
        }

        public PersonEvent LastEventOfTypes(IPerson egoPerson, IEnumerable<EventType> eventTypes)
        {
            // Picks the latest event of any given type by ordering on EventTime ascending and
            // taking the last, or null when none match. OrderBy is stable, so among equal times
            // the event later in the type sequence wins.
            return eventTypes
                .SelectMany(et => egoPerson.PersonEvents.Where(pe => pe.EventType == et))
                .OrderBy(ev => ev.EventTime)
                .LastOrDefault();
        }

        public void SavePerson(IPerson person)
        {
            // A person not yet in the list is added, then passed through the creation and birthday
            // handlers so it appears in the trees and birthday index; during a database import
            // those handlers do nothing. A known person is only renamed in the tree and stamped
            // with LastChange.
            Assert.AssertNotNull(person, Resources.internerFehler);
            Assert.AssertTrue(person.CanBeSaved(), Resources.internerFehler);

            bool isPersonFound = GetPerson(person) != null;
            if (!isPersonFound)
            {
                AddPersonData(person);
                OnPersonCreated(person);

                // The birthday index is updated only when the birth yields a year-month-day date.
                DateTime? geburtstag = (person.Birth).YearMonthDay();
                if (geburtstag != null)
                    OnPersonGeburtstagGespeichert((DateTime)geburtstag, person);
            }
            else
            {
                personNavigation.RenameObject(person);
                person.LastChange = DateTime.Now;
            }
        }

        public void UpdateImportedPerson(IPerson person)
        {
            Assert.AssertNotNull(person, Resources.internerFehler);
            // Only for persons already in the list; it replays the creation handling so the trees
            // pick them up.
            if (GetPerson(person) != null)
            {
                OnPersonCreated(person);
            }
        }

        public static IPersonService Instanz { get; private set; }

        public IPerson CreatePerson(string vorname, string name, Gender geschlecht)
        {
            // Both names are required, otherwise the result is null with an error. A person with
            // the same Rufname and Nachname already present also gives null, with a warning. In
            // the test import context the new person is returned without being added to the list.
            if (string.IsNullOrEmpty(vorname))
            {
                Log.Error(Resources.need_Vorname_to_create_person);
                return null;
            }
            if (string.IsNullOrEmpty(name))
            {
                Log.Error(Resources.need_Nachname_to_create_person);
                return null;
            }

            Person person = null;
            if (GetPerson(vorname, name) == null)
            {
                person = new Person(vorname, name, geschlecht);

                if (!SimpleContext.InContextOf(TestImport))
                    AddPersonData(person);
            }
            else
                Log.Warn(Resources.fehler_person_exists + vorname + Resources.mit + name);
            return person;
        }

        public void DeletePerson(IPerson person)
        {
            using (LogManager.GetTracer(Log))
            {
                // Deleting the unsaved person only discards it and reactivates a fallback.
                // Otherwise the person must be in the list: relations are removed first, then it
                // leaves the tree, index, list and history. The fallback is chosen only after the
                // history no longer holds the person, so it cannot be reselected.
                if (person == unsavedPerson)
                {
                    unsavedPerson = null;
                    ActivateLastPersonOrDummy();
                    return;
                }

                Assert.AssertNotNull(person, Resources.fehler_personToDelete_nullPointer);
                Assert.AssertTrue(GetPerson(person) != null,
                    Resources.fehler_person_to_delete_is_not_in_list);

                person.RemoveAllRelations();

                personNavigation.RemoveObject(person);
                dictionaryPersons.Remove(person.GedcomId);
                personList.Remove(person);
                RaiseAndSetCountChanged();
                personHistory.Remove(person);
                RaiseAndSetPersonListChanged();
                ActivateLastPersonOrDummy();
            }
        }

        public IEnumerable<string> AlleNachnamen
        {
            get
            {
                using (LogManager.GetTracer(Log))
                {
                    // Collects distinct surnames and sorts them with the default string
                    // comparison, returning a new list on each call.
                    var result = new List<string>();
                    foreach (var person in personList)
                    {
                        if (result.Contains(person.Nachname))
                            continue;
                        result.Add(person.Nachname);
                    }
                    result.Sort();
                    return result;
                }
            }
        }

        public void EnablePersonChangedEventsFor(BackgroundWorker worker, bool enabled)
        {
            using (LogManager.GetTracer(Log))
            {
                // Enabling removes the worker and, when no worker remains and a change was
                // suppressed meanwhile, raises it once. With two workers disabled and one change
                // made, enabling the first raises nothing and enabling the second raises one
                // PersonListChanged. An active database import still defers it.
                if (enabled)
                {
                    disableEventWorkers.Remove(worker);
                    if (!disableEventWorkers.Any() && enablePersonEvents)
                        RaiseAndSetPersonListChanged();
                }
                else
                    disableEventWorkers.Add(worker);
            }
        }

        public void ExchangeAddressForPerson(IPerson person, Guid removeGuid, Guid addGuid)
        {
            using (LogManager.GetTracer(Log))
            {
                // The new address keeps the move-in date of the replaced one; an empty string is
                // used when the person has no address with removeGuid.
                var oldAddress = person.AddressLocations.FirstOrDefault(pa => pa.LocationId == removeGuid);
                person.ExchangeAddressId(removeGuid, addGuid, oldAddress != null ? oldAddress.DateMovedIn : string.Empty);
            }
        }

        public bool LocationInUse(Location location)
        {
            using (LogManager.GetTracer(Log))
            {
                // A location is in use when any person lives there or has an event there.
                return personList.Any(p => p.AddressLocations.Any(pa => pa.LocationId == location.Id) || p.PersonEvents.Any(e => e.LocationId == location.Id));
            }
        }

        public int CountPersonsAssigned(Location location)
        {
            using (LogManager.GetTracer(Log))
            {
                // Each person counts at most once: a person with two addresses at the location and
                // an event there adds 1.
                var count = 0;
                foreach (var person in personList)
                {
                    var counted = false;
                    foreach (var paddress in person.AddressLocations)
                    {
                        if (paddress.LocationId == location.Id)
                        {
                            count++;
                            counted = true;
                            break;
                        }
                    }
                    if (!counted  &&  person.PersonEvents.Any(e => e.LocationId == location.Id))
                        count++;
                }
                return count;
            }
        }

        public void DereferenceLocation(Location location)
        {
            // Removes every reference to the location. It deassigns the person in the navigation,
            // removes matching address entries, and sets the location id of matching events to
            // Guid.Empty. Address entries are removed only when AddressLocations is a
            // List<PersonAddress>.
            foreach (var person in personList)
            {
                if (person.AddressLocations.Where(al => al.LocationId == location.Id).ToArray().Any())
                    personNavigation.DeassignPersonFromAddress(location, person);

                if (person.AddressLocations is List<PersonAddress>)
                    ((List<PersonAddress>)person.AddressLocations).RemoveAll(al => al.LocationId == location.Id);

                foreach (var event_ in person.PersonEvents.Where(pe => pe.LocationId == location.Id))
                    event_.LocationId = Guid.Empty;
            }
        }

        public IEnumerable<IPerson> PersonsAtAddress(Location address)
        {
            // Lazy: the address test runs when the result is enumerated.
            return personList.Where(p => p.AddressLocations.Any(l => l.LocationId == address.Id));
        }

        public IDictionary<IPerson, IEnumerable<PersonEvent>> EventsAtLocation(Location location)
        {
            // Only persons with at least one event at the location appear, and each value is an
            // array built at call time.
            var dict = new Dictionary<IPerson, IEnumerable<PersonEvent>>();
            foreach (var person in personList)
            {
                var events = person.PersonEvents.Where(pe => pe.LocationId == location.Id).ToArray();
                if (!events.Any())
                    continue;
                dict.Add(person, events);
            }
            return dict;
        }

        public bool AddPersonEvent(IPerson toPerson, IPersonEvent personEvent)
        {
            string otherName;
            // For an event that involves another person, the opposite event is added to that
            // person first. If that fails, nothing is added here and false is returned. With no
            // other person or no opposite event, only this person gets the event; the loop runs at
            // most once.
            var otherPerson = personEvent.OtherPerson(toPerson, out otherName);

            while (otherPerson != null)
            {
                var oppositeEvent = personEvent.CreateOppositeEvent();
                if (oppositeEvent == null)
                    break;

                if (!otherPerson.AddPersonEvent(oppositeEvent as PersonEvent))
                    return false;
                break;
            }

            return toPerson.AddPersonEvent(personEvent as PersonEvent);
        }

        public bool RemovePersonEvent(IPerson fromPerson, IPersonEvent personEvent)
        {
            IPerson otherPerson;
            IPersonEvent oppositeEvent;

            // Mirrors AddPersonEvent: an opposite event on another person is removed first, and a
            // failure there returns false before this person's event is touched. The loop runs at
            // most once.
            for (var lookupOppose = personEvent.LookupOppositeEvent(fromPerson, null, out otherPerson, out oppositeEvent); lookupOppose;)
            {
                if (otherPerson.RemovePersonEvent(oppositeEvent))
                    break;
                return false;
            }

            var ok = fromPerson.RemovePersonEvent(personEvent);
            // After a successful removal, the location's binding is refreshed when an
            // ILocationCommand service is registered.
            if (ok)
            {
                ILocationCommand locationCommands = null;
                if (DialogManagerBase.Instanz.HasService<ILocationCommand>())
                    locationCommands = DialogManagerBase.Instanz.GetService<ILocationCommand>();
                if (locationCommands != null)
                    locationCommands.UpdateBindingForLocation(personEvent.Location);
            }

            return ok;
        }

        public VirtualPerson CreateVirtualPerson()
        {
            // Virtual persons get a fresh Guid and live only in virtualPersonList, which
            // SaveToFile writes; they never enter personList.
            var virtualPerson = new VirtualPerson { Id = Guid.NewGuid() };
            virtualPersonList.Add(virtualPerson);
            return virtualPerson;
        }

        public void ExportToGedcom(string fileName)
        {
            ExportToGedcom(fileName, null);
        }

        public IList<string> ExportToGedcom(string fileName, IProgressControl progress)
        {
            // Writes header, individuals, families and trailer in that order, and the writer
            // closes when the using block ends. Photo warnings are logged and returned; the
            // one-argument overload discards them.
            using (var writer = new StreamWriter(fileName))
            {
                var builder = new GedcomExporter(writer, pictureService, fileName)
                {
                    Progress = progress
                };

                builder.ExportHeader(fileName, Author.Instance);
                builder.ExportIndividuals(personList);
                builder.ExportFamilies(personList);
                builder.ExportTrailer();

                foreach (var warning in builder.PhotoWarnings)
                    Log.Warn(warning);

                return builder.PhotoWarnings;
            }
        }

        public IEnumerable<IPerson> ParentCandidates(IPerson ofPerson)
        {
            // Like the other candidate queries, a lazy filter over personList in which each
            // person's own CanBe method decides the relation.
            foreach (var person in personList)
            {
                if (person.CanBeParentOf(ofPerson, RelationRoleContext.Normal))
                    yield return person;
            }
        }

        public IEnumerable<IPerson> SiblingCandidates(IPerson ofPerson)
        {
            foreach (var person in personList)
            {
                if (person.CanBeSiblingOf(ofPerson))
                    yield return person;
            }
        }

        public IEnumerable<IPerson> ChildCandidates(IPerson ofPerson)
        {
            foreach (var person in personList)
            {
                if (person.CanBeChildOf(ofPerson,  RelationRoleContext.Normal))
                    yield return person;
            }
        }

        public IEnumerable<IPerson> PartnerCandidates(IPerson ofPerson)
        {
            foreach (var person in personList)
            {
                if (person.CanBePartnerOf(ofPerson))
                    yield return person;
            }
        }

        public IEnumerable<IPerson> FriendCandidates(IPerson ofPerson)
        {
            foreach (var person in personList)
            {
                if (person.CanBeFriendOf(ofPerson))
                    yield return person;
            }
        }
    }
}
