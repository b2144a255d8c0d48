/*
 * Runs the events tab of a person dialog. It keeps the selected person, tracks which grid row's
 * event the detail tab shows, and handles adding, deleting, choosing locations for and mapping
 * those events. Each row's data is the grid row's bound item, or an empty placeholder when the
 * index is out of range. BindToSubEntity puts that row into the binding source, resets the
 * location and picture change-states and raises AfterEventDisplayed. CurrentBo reads the event
 * back from the binding source, so it always reflects the row bound last. Actions that change data
 * run inside a SaveContext whose callback saves through the person service; they engage it, call
 * SaveDialog and fail the context when that returns false.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.ereignis.validation;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.location;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.dto;

#endregion

namespace com.mivenia.family.dialog.anwendungsdialog.person.events
{
    /// <summary>
    /// Implements ISubDialog so a SubDialog built from this instance can move through the person's
    /// events by row index.
    /// </summary>
    internal class EventViews : ISubDialog
    {
        #region Static Fields and Constants

        private static readonly ILog log = LogManager.GetLogger(typeof(EventViews));
        private readonly IPersonService _personService;
        private readonly ILocationService _locationService;
        private readonly IMapService _mapService;
        private readonly CheckDirtyDialog _dialog;
        private readonly CheckDirtyDetails _views;
        private readonly TabPage _detailView;
        private readonly DataGridView _gridView;
        private readonly EventLocationChangeState _changeState;
        private readonly PictureChangeState _pictureChangeState;
        private readonly MiveniaBindingSource _bindingSource;
        private readonly IResourceManager _resourceManager;

        #endregion


        #region Constructors and Destructors

        public EventViews(IResourceManager resourcemanager, IMessageService messageService
          , IPersonService personService, ILocationService locationService
          , IMapService mapService, CheckDirtyDialog dialog, CheckDirtyDetails views, TabPage detailView
          , DataGridView gridView, EventLocationChangeState changeState, PictureChangeState pictureChangeState, MiveniaBindingSource bindingSource)
        {
            _resourceManager = resourcemanager;
            _personService = personService;
            _locationService = locationService;
            _mapService = mapService;
            _dialog = dialog;
            _views = views;
            _detailView = detailView;
            _gridView = gridView;
            _changeState = changeState;
            _pictureChangeState = pictureChangeState;
            _bindingSource = bindingSource;

            // Points the shared CheckDirtyDetails at this tab, binding source and message service,
            // so its leave and save checks work on the event details and save through the person
            // service.
            _views.DetailView = detailView;
            _views.BindingSource = bindingSource;
            _views.MessageService = messageService;
            _views.SaveToFile = () => _personService.SaveToFile();
        }

        #endregion


        #region Public Properties

        /// <summary>
        /// Raised last in BindToSubEntity, after the binding source and both change-states are
        /// updated; it is skipped when nothing is subscribed.
        /// </summary>
        public event Action AfterEventDisplayed;

        private IPerson PersonSelected { get; set; }

        #endregion


        #region Implemented Interfaces

        #region ISubDialog

        /// <summary>
        /// -1 means no row. SelectPerson sets the starting value through navigation: a person with
        /// three events opens at 0, and one with none at -1.
        /// </summary>
        private int _currentIndex = -1;

        /// <summary>
        /// Null only when the binding source holds something that is not an IPersonEventDto;
        /// otherwise it can be the EmptyPersonEventDto placeholder, which is why callers test
        /// IsNotNull.
        /// </summary>
        public IPersonEventDto DetailsEvent
        {
            get { return _bindingSource.DataSource as IPersonEventDto; }
        }

        public int EventIndex { get { return _currentIndex; } }

        /// <summary>
        /// A null location stores Guid.Empty as the event's location id, and the change-state still
        /// receives the null.
        /// </summary>
        public void SetEventLocation(Location location)
        {
            CurrentBo.LocationId = location == null
                ? Guid.Empty
                : location.Id;
            _changeState.ChangeLocation(location);
        }

        public void SelectPerson(IPerson person)
        {
            PersonSelected = person;
            new SubDialog(this).Navigate(PersonSelected.PersonEvents.Any()
                ? 0
                : -1);
        }

        /// <summary>
        /// Returns null for a row outside the grid or an event with no other person; otherwise
        /// returns an item labelled with the role name and the other person's name that opens that
        /// person.
        /// </summary>
        public MenuItem ContextMenuItem(int rowIndex)
        {
            using (LogManager.GetTracer(log)) {
                if (rowIndex < 0 || rowIndex >= _gridView.RowCount) {
                    return null;
                }
                IPersonEventDto row = _GetRowData(rowIndex) as IPersonEventDto;
                IPerson other = row.PersonEvent.OtherPerson(PersonSelected, out string roleName);
                if (other == null) {
                    return null;
                }
                return new MenuItem(_resourceManager.GetMessage("OPEN_PERSONS_VIEW", roleName, other.Name),
                  (sender, args) => _OpenPersonsView(other));
            }
        }

        /// <summary>
        /// Only the change-state is cleared here; unlike SetEventLocation(null), the event's
        /// LocationId is left as it is.
        /// </summary>
        public void DeleteEventGeocoding()
        {
            using (LogManager.GetTracer(log)) {
                if (DetailsEvent.IsNotNull) {
                    _changeState.ChangeLocation(null);
                }
            }
        }


        public void DisplayEventOnMap()
        {
            using (LogManager.GetTracer(log))
            using (Suspender.ShowSandTimer(_dialog))
            using (SaveContext.SavingToFile(null, () => _personService.SaveToFile()))
            {
                // The order matters because of short-circuiting: geocoding, which may open a
                // selection dialog, runs only when the location has no center coordinate, and
                // LeaveDetails runs only once a coordinate is available. For example, if the user
                // cancels the selection, the details are not left.
                if (DetailsEvent.IsNotNull && (CurrentBo.Location.CenterCoordinate != null || _HandleCoordinates(CurrentBo)) && _views.LeaveDetails())
                {
                    // Switches the dialog to the browser view before the map is built.
                    _dialog.Dialogwechsel(application.DallaNorApplication.DialogConstants.Browser, DlgLocation.BrowserControl);

                    _mapService.ClearCoordinates();
                    _mapService.AddPersonEventToMap(CurrentBo, PersonSelected);
                    _mapService.GenerateGoogleMap();
                    Location location = CurrentBo.Location as Location;
                    // OnLocationSelected runs inside the "VIEWEVENTS" context.
                    using (SimpleContext.Define("VIEWEVENTS"))
                    {
                        _locationService.OnLocationSelected(location);
                    }
                }
            }
        }

        public void SelectEventLocation()
        {
            if (DetailsEvent.IsNotNull) {
                DlgSelectLocations dlg = DlgSelectLocations.ForEvent(_locationService, DetailsEvent.PersonEvent);
                if (dlg.ShowModal()) {
                    // Only the first selected id is used, and an empty selection gives Guid.Empty.
                    // The lookup result is cast with as, so any non-Location becomes null and
                    // SetEventLocation then stores Guid.Empty.
                    Guid locationId = dlg.LocationIds.Any()
                        ? dlg.LocationIds.First()
                        : Guid.Empty;
                    SetEventLocation(_locationService.GetLocation(locationId) as Location);
                }
            }
        }

        public void EditEventLocation()
        {
            using (LogManager.GetTracer(log)) {
                Location location = CurrentBo.Location as Location;
                if (location != null) {
                    _locationService.OnLocationSelected(location);
                }
            }
        }

        /// <summary>
        /// True when any event has a center coordinate or, failing that, when an event without one
        /// has a non-empty custom name. For example, one event with only a typed place name gives
        /// true, while events with neither coordinates nor names give false.
        /// </summary>
        public bool EventsOnMapAvailable
        {
            get
            {
                List<PersonEvent> personEvents = PersonSelected.PersonEvents.ToList();
                List<PersonEvent> mappers = (from ev in personEvents
                                             where ev.Location.CenterCoordinate != null
                                             select ev).ToList();
                List<IPersonEvent> unmappers = (from ev in personEvents.Except(mappers)
                                                where !string.IsNullOrEmpty(ev.Location.CustomName)
                                                select ev).OfType<IPersonEvent>().ToList();
                if (!mappers.Any())
                {
                    return unmappers.Any();
                }
                return true;
            }
        }

        public void DisplayEventsOnMap()
        {
            using (LogManager.GetTracer(log))
            using (SaveContext.SavingToFile(null, () => _personService.SaveToFile()))
            {
                List<PersonEvent> personEvents = PersonSelected.PersonEvents.ToList();
                List<PersonEvent> mappers = (from ev in personEvents
                                             where ev.Location.CenterCoordinate != null
                                             select ev).ToList();
                List<IPersonEvent> unmappers = (from ev in personEvents.Except(mappers)
                                                where !string.IsNullOrEmpty(ev.Location.CustomName)
                                                select ev).OfType<IPersonEvent>().ToList();
                if (!mappers.Any() && !unmappers.Any())
                {
                    _views.MessageService.ShowInfoBox("EVENTS_TO_MAP", "NO_EVENTS_TO_DISPLAY");
                    return;
                }
                // Unmapped named events are geocoded only if the user agrees. An empty list passes
                // without asking.
                if (!_CorrectLocations(unmappers))
                {
                    _views.MessageService.ShowInfoBox("EVENTS_TO_MAP", "ERROR_PERSON_EVENTS");
                    return;
                }
                // Recomputed after geocoding so newly resolved events are included. For example,
                // one mapped event plus two named ones, of which one geocodes, gives two markers.
                List<PersonEvent> valids = (from ev in personEvents
                                            where ev.Location.CenterCoordinate != null
                                            select ev).ToList();
                // If nothing has coordinates even after geocoding, or the details cannot be left,
                // the method ends without a message.
                if (valids.Any() && _views.LeaveDetails())
                {
                    _dialog.Dialogwechsel(application.DallaNorApplication.DialogConstants.Browser, DlgLocation.BrowserControl);
                    _mapService.ClearCoordinates();
                    foreach (PersonEvent personEvent in valids)
                    {
                        _mapService.AddPersonEventToMap(personEvent, PersonSelected);
                    }
                    _mapService.GenerateGoogleMap();
                }
            }
        }

        public void DeleteEvent()
        {
            using (LogManager.GetTracer(log))
            using (SaveContext.SavingToFile(null, () => _personService.SaveToFile()))
            {
                if (PersonSelected != null && DetailsEvent.IsNotNull && _views.MessageService.ShowQuestionBoxPlain(_resourceManager.GetLabel("EVENTS"), _resourceManager.GetLabel("DELETE_EVENT")) == MessageResult.Yes)
                {
                    // The static RelationEngine gets a CommonChildren for this person before
                    // removal. When RemovePersonEvent returns false, that object's Display is
                    // called instead of saving.
                    Person.RelationEngine.CommonChildren = new CommonChildren(_views.MessageService, _resourceManager, PersonSelected);
                    if (_personService.RemovePersonEvent(PersonSelected, CurrentBo))
                    {
                        // On a failed save the context is failed and the view stays on the current
                        // row.
                        SaveContext.Engage();
                        if (!_dialog.SaveDialog())
                        {
                            SaveContext.Fail();
                            return;
                        }
                        // Deleting an event always navigates back to row 0, including when no
                        // events remain.
                        new SubDialog(this).Navigate(0);
                        return;
                    }
                    Person.RelationEngine.CommonChildren.Display();
                }
            }
        }

        public void AddEvent()
        {
            using (LogManager.GetTracer(log))
            using (SaveContext.SavingToFile(null, () => _personService.SaveToFile()))
            {
                PersonEvent newEvent = DlgAddPersonEvent.ShowModal(_personService, PersonSelected);
                // Null means the add dialog produced no event, so nothing is saved.
                if (newEvent == null)
                {
                    return;
                }
                bool saved;
                try
                {
                    saved = _personService.AddPersonEvent(PersonSelected, newEvent);
                }
                catch (ArgumentException e) when (newEvent.EventType == EventType.MoveToPlace && PersonSelected.PersonEvents.Any((PersonEvent ev) => ev.EventType == newEvent.EventType))
                {
                    _views.MessageService.ShowInfoBoxPlain(_resourceManager.GetLabel("ERROR"), e.Message);
                    return;
                }
                if (saved)
                {
                    SaveContext.Engage();
                    if (!_dialog.SaveDialog())
                    {
                        SaveContext.Fail();
                        return;
                    }
                    // Finds the grid row whose bound event equals the new event. FindIndex gives
                    // -1 when no row matches, and navigation then goes to -1.
                    int row = _gridView.Rows.Cast<DataGridViewRow>().ToList().FindIndex((DataGridViewRow gridRow) => ((IPersonEventDto)gridRow.DataBoundItem).PersonEvent == newEvent);
                    new SubDialog(this).Navigate(row);
                }
            }
        }

        public int CurrentIndex
        {
            get { return _currentIndex; }
            set { _currentIndex = value; }
        }

        public CheckDirtyDetails Views
        {
            get { return _views; }
        }

        public TabPage Details
        {
            get { return _detailView; }
        }

        public DataGridView GridView
        {
            get { return _gridView; }
        }

        public CheckDirtyDialog Dialog
        {
            get { return _dialog; }
        }

        public int ItemCount
        {
            // Counts the person's events rather than the grid rows.
            get { return PersonSelected.PersonEvents.Count(); }
        }

        public string MainTypeName { get { return "EVENTS"; } }

        public string SubTypeName { get { return "EVENT"; } }

        /// <summary>
        /// Binds the row at _currentIndex; an out-of-range index such as -1 binds the empty
        /// placeholder, so the change-states and picture provider receive an empty event.
        /// </summary>
        public void BindToSubEntity()
        {
            var row = _GetRowData(_currentIndex);
            _bindingSource.DataSource = row;
            Location location = row.PersonEvent.Location as Location;
            _changeState.InitializeLocation(location);
            _pictureChangeState.SetProvider(row.PersonEvent);
            if (AfterEventDisplayed != null) {
                AfterEventDisplayed();
            }
        }

        public void Validate(DateControl dtEventDate)
        {
            // Checks the date control against the person's birth date and reports through the
            // binding source's error provider.
            new MustNotBeEarlierThanBirth(PersonSelected).Validate(_bindingSource.ErrorProvider, dtEventDate);
        }

        #endregion

        #endregion


        #region Methods

        /// <summary>
        /// Never returns null: an index outside the grid, or a bound item that is not an
        /// IPersonEventDto, yields a new EmptyPersonEventDto.
        /// </summary>
        IPersonEventDto _GetRowData(int index)
        {
            var ret = index >= 0 && index < _gridView.Rows.Count
                ? _gridView.Rows[index].DataBoundItem as IPersonEventDto
                : null;

            return ret ?? new EmptyPersonEventDto();
        }

        /// <summary>
        /// Gives an EmptyPersonEvent when the binding source holds no IPersonEventDto, so member
        /// access on CurrentBo does not fail on a null event.
        /// </summary>
        private IPersonEvent CurrentBo
        {
            get
            {
                if (DetailsEvent == null)
                {
                    IPersonEvent ret = new EmptyPersonEvent();
                    return ret;
                }
                return DetailsEvent.PersonEvent;
            }
        }

        void _OpenPersonsView(IPerson otherPerson)
        {
            bool leave;
            // Only DoLeave's return value gates the switch to the other person; the out value is
            // not read.
            if (otherPerson != null && _dialog.DoLeave(out leave))
            {
                _personService.OnPersonSelected(otherPerson);
            }
        }

        /// <summary>
        /// Returns true at once for an empty list. It returns false if the user declines or the
        /// save fails; events whose lookup finds nothing keep their location and are still saved
        /// with the rest.
        /// </summary>
        bool _CorrectLocations(ICollection<IPersonEvent> personEvents)
        {
            if (!personEvents.Any())
            {
                return true;
            }
            if (_views.MessageService.ShowQuestionBoxPlain(_resourceManager.GetLabel("EVENTS_TO_MAP"), _resourceManager.GetMessage("SHOW_LOCATIONS", personEvents.Count)) != MessageResult.Yes)
            {
                return false;
            }
            using (Suspender.ShowSandTimer(_dialog))
            {
                foreach (IPersonEvent personEvent in personEvents)
                {
                    // Builds a location from the event's custom name and takes the first geocoding
                    // result, or null when there is none.
                    Location location = _locationService.GetGeoCoordinatesForLocation(Location.FromUser(personEvent.Location.CustomName)).FirstOrDefault();
                    if (location != null)
                    {
                        personEvent.Location.CopyGeocoded(location);
                    }
                }
                SaveContext.Engage();
                if (!_dialog.SaveDialog())
                {
                    SaveContext.Fail();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The geocoding lookup runs under the wait cursor, then the user picks one result. No pick
        /// shows an info box and returns false; otherwise the chosen geodata is copied into the
        /// event's location.
        /// </summary>
        bool _HandleCoordinates(IPersonEvent personEvent)
        {
            IList<Location> locationList;
            using (Suspender.ShowSandTimer(_dialog))
            {
                locationList = _locationService.GetGeoCoordinatesForLocation(personEvent.Location);
            }
            var selected = DlgSelectLocation.SelectLocation(locationList, true);
            if (selected == null)
            {
                _views.MessageService.ShowInfoBox("RESULT", "NO_VALID_RESULTS");
                return false;
            }
            personEvent.Location.CopyGeocoded(selected);
            return true;
        }

        #endregion
    }
}
