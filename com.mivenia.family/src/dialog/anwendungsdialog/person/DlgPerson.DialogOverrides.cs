/*
 * Runs the person dialog's side of the common dialog flow: relabelling on a language change,
 * saving, leaving, cancelling, help, history navigation, validation, and setting up and tearing
 * down its toolbars and grid hooks. OnLoad subscribes grid and person-list handlers, sets column
 * tooltips and adds the toolstrips and menu; OnClose undoes the handlers and bars. Saving runs the
 * base save first, then the person's own check, then the person service; leaving writes to file
 * only after a save. The event and address sub-views are built lazily on first use.
 * OnAfterEventDisplayed turns the current event into visibility, enablement and command-status
 * votes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.dialog.anwendungsdialog;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.person.events;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.dto;
using com.mivenia.family.application;
using com.mivenia.family.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.validation;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.dialog.bausteine;
using static com.mivenia.framework.gui.dialog.ControlState;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.states;

using hg = dallaNorRessource.hg;
using cthum = dallaNorRessource.CultureThumanities.cthumanities;

namespace com.mivenia.family.dialog.anwendungsdialog.person;

/// <summary>
/// dialog for a person
/// </summary>
public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand {
  /// <summary>
  /// called when the dialog laguage has changed
  /// </summary>
  protected override void LanguageChangedEventReaction() {
    using LogManager.Tracer tracer = LogManager.GetTracer(log);

    // Reassigns the captions of labels, group boxes, tab pages and grid column headers from the
    // resource manager, so a language switch takes effect on the already built controls.
    _groupBoxNamen.Text = ResourceManager.GetLabel(cthum.ymCb2DQ7);
    lblEventDescr.Text = ResourceManager.GetLabel(cthum.AbdE2G0G8);
    _lblEventTypeCaption.Text = ResourceManager.GetLabel(cthum.AadE3I1G8);
    lblEventGeocoded.Text = ResourceManager.GetLabel(cthum.AadG0E1G8);
    _lblNachname.Text = ResourceManager.GetLabel(cthum.ZnBcZyDr);
    _lblGeburtsname.Text = ResourceManager.GetLabel(cthum.ZkDd2yDr);
    _lblSpitzname.Text = ResourceManager.GetLabel(cthum.ZnDxZwDr);
    _lblVorsatz.Text = ResourceManager.GetLabel(cthum.Zj7Zl97r);
    _lblZusatz.Text = ResourceManager.GetLabel(cthum.APf92gwg);
    _lblGeschlecht.Text = ResourceManager.GetLabel(cthum.eyC0C3H1peD4trVkyfI);
    _lblGeburtstag.Text = ResourceManager.GetLabel(cthum.eCeH7BEsO0trVkyfI);
    _lblTodestag.Text = ResourceManager.GetLabel(cthum.AFeA8BEsO0eDB5fAG0bT8);
    _lblRufname.Text = ResourceManager.GetLabel(cthum.ZrC96C2yFr);
    _lblWeiterVornamen.Text = ResourceManager.GetLabel(cthum.AazA3H1G8);
    _lblLebensdaten.Text = ResourceManager.GetLabel(cthum.eyC6E2G8bwinHrBai0BWQq73tDvnD2trVkyfI);
    _tabPgPerson.Text = ResourceManager.GetLabel(cthum.ADaJ7D2yFs);
    _tabPgEreignisse.Text = ResourceManager.GetLabel(cthum.WEfH1Cbat0);
    _tabPgPartnerKindEltern.Text = ResourceManager.GetLabel(cthum.Zp8I0QWr);
    _tabPgMedia.Text = ResourceManager.GetLabel(cthum.Zk9K6IoI0);
    _tabPgAusbildungBeruf.Text = ResourceManager.GetLabel(cthum.PV4pPRool0);
    _groupBoxNote.Text = ResourceManager.GetLabel(cthum.JfxQf3Wd5);
    _groupBoxPersonAddress.Text = ResourceManager.GetLabel(cthum.EP4dumU7z);
    _colLineOne.HeaderText = ResourceManager.GetLabel(cthum.jMMlVrsM0);
    _colLineTwo.HeaderText = ResourceManager.GetLabel(cthum.qPCzX10);
    _colCountry.HeaderText = ResourceManager.GetLabel(cthum.jmMbeDv98);
    _colDateMovedIn.HeaderText = ResourceManager.GetLabel(cthum.AGdE0I1G8);
    _colGeocoded.HeaderText = ResourceManager.GetLabel(cthum.AadG0E1G8);
    _colEventDate.HeaderText = ResourceManager.GetLabel(cthum.jvOJGlQ);
    TypeDisplay.HeaderText = ResourceManager.GetLabel(cthum.AbdVcgI1G8);
    locationNameDataGridViewTextBoxColumn.HeaderText =
      ResourceManager.GetLabel(cthum.jMdEv);
    _colEventTypeDetail.HeaderText = ResourceManager.GetLabel(cthum.jdv18dC0vj03);
    _colPartnerPerson.HeaderText = ResourceManager.GetLabel(cthum.LaE1S2qr);
    _colPartnerDate.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _colPartnerRelationType.HeaderText = ResourceManager.GetLabel(cthum.cMc0A1A3H01p2AvJ0QL50vj03);
    _colRelationsType.HeaderText = ResourceManager.GetLabel(cthum.cMc0A1A3H01p2AvJ0QL50vj03);
    _colRelationsPerson.HeaderText = ResourceManager.GetLabel(cthum.LaE1S2qr);
    _colPartnerRelationsType.HeaderText = ResourceManager.GetLabel(cthum.cMc0A1A3H01p2AvJ0QL50vj03);
    _colPartnerRelationsLifespan.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _tabPgKontakt.Text = ResourceManager.GetLabel(cthum.jnxNF35);
    _colContactData.HeaderText = ResourceManager.GetLabel(cthum.jnxNF35);
    _colSiblingsPerson.HeaderText = ResourceManager.GetLabel(cthum.BJHkgvKm);
    _colSiblingsDate.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _colChildrenDate.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _groupBoxChildren.Text = ResourceManager.GetLabel(cthum.jAORf6DRH);
    _colChildrenPerson.HeaderText = ResourceManager.GetLabel(cthum.hUc8G5eJB6QOA);
    _colParentsDate.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _lblAnschrift.Text = ResourceManager.GetLabel(cthum.jMMlVrsM0);
    _lblPLZ.Text = ResourceManager.GetLabel(cthum.ehxDv4);
    _lblStadt.Text = ResourceManager.GetLabel(cthum.qPCzX10);
    _lblLand.Text = ResourceManager.GetLabel(cthum.jmMbeDv98);
    _lblDateMovedIn.Text = ResourceManager.GetLabel(cthum.AGdE0I1G8);
    _groupBoxCareer.Text = ResourceManager.GetLabel(cthum.RAUK10dL2LFQQm);
    _lblBeruf.Text = ResourceManager.GetLabel(cthum.SIO4Bh61);
    _groupBoxAusbildung.Text = ResourceManager.GetLabel(cthum.jAk2OfHRH2ebu0D0E1mf);
    _lblAusbildung.Text = ResourceManager.GetLabel(cthum.jAk2OfHRH2ebu0D0E1mf);
    _lblOrtAusbildung.Text = ResourceManager.GetLabel(cthum.jMdEv);
    _chkVerstorben.Text = ResourceManager.GetLabel(hg.hqn(60847));
    // The base reaction runs after the dialog's own texts are set.
    base.LanguageChangedEventReaction();
  }

  /// <summary>
  /// Succeeds only when the base save succeeds, a person is selected and that person passes its own
  /// CanBeSaved check.
  /// </summary>
  public override bool SaveDialog() {
    using LogManager.Tracer tracer = LogManager.GetTracer(log);
    // Both using scopes enclose the base save and the person save, so what KeepIndex holds for the
    // event and address views is released only after the whole save has finished.
    using (KeepIndexHelper.KeepIndex(_viewEvents))
    using (KeepIndexHelper.KeepIndex(_viewAddresses)) {
      // With no selected person this returns false even when the base save succeeded, and nothing
      // reaches the person service.
      if (base.SaveDialog() && _selectedPerson != null) {
        // On refusal the reason is shown in a warning and false is returned before saving, so the
        // dirty state and command status stay as they were.
        if (!_selectedPerson.CanBeSaved(out string reason)) {
          MessageService.ShowWarningBox(hg.hqn(60826), reason);
          return false;
        }
        // After saving, the person is announced as selected again, the dialog is marked clean and
        // the command keyed by hg.hqn(7033) is enabled; none of this runs on a failed save.
        _personService.SavePerson(_selectedPerson);
        _personService.OnPersonSelected(_selectedPerson);
        OnDirtyChanged(false);
        GetCommand(hg.hqn(7033)).Status = CommandStatus.Enabled;
        return true;
      }
      return false;
    }
  }

  /// <summary>
  /// The return value comes from the base leave; the person data is written to file only when that
  /// leave reports a save.
  /// </summary>
  public override bool DoLeave(out bool saved) {
    bool left = base.DoLeave(out saved);
    if (saved) {
      _personService.SaveToFile();
    }
    return left;
  }

  public override bool CancelDialog(bool silent, out bool saved) {
    // A new person that was never saved is discarded with the relations its drops gave it, so no
    // relative keeps it as a person without a name.
    if (_selectedPerson != null && !_personService.IsKnownPerson(_selectedPerson)) {
      _selectedPerson.RemoveAllRelations();
    }
    // Relations are removed before the base cancel runs, so they are gone whether or not the base
    // cancel goes on to save.
    return base.CancelDialog(silent, out saved);
  }

  /// <summary>
  /// Reads the AddressViews property, so the address view is created here if it did not exist yet.
  /// </summary>
  protected override bool PrepareSave() {
    return AddressViews.SaveAddress();
  }

  /// <summary>
  /// Validate reports true when no duplicate is found, so the result is negated: true means a
  /// duplicate exists and duplicateMessage carries the validator's text.
  /// </summary>
  protected override bool DuplicateRecord(out string duplicateMessage) {
    return !new DuplicatePerson(_selectedPerson, _personService).Validate(out duplicateMessage);
  }

  /// <summary>
  /// A simulated request only reports that help is available without opening it; both paths return
  /// true.
  /// </summary>
  public override bool RequestHelp(bool simulation) {
    if (!simulation) {
      ShowOnlineHelp(hg.hqn(60927));
    }
    return true;
  }

  /// <summary>
  /// Moves one step through the person history. It returns false when no step is possible in the
  /// requested direction, for example going backward at the oldest entry.
  /// </summary>
  public override bool Navigate(bool backward) {
    if (backward && _personService.HasPrevPersonInHistory) {
      _personService.NavigateBack(1);
      return true;
    }
    if (!backward && _personService.HasNextPersonInHistory) {
      _personService.NavigateForward(1);
      return true;
    }
    return false;
  }

  /// <summary>
  /// The event date and moved-in date controls are validated through their views before the base
  /// validation computes the severity; the views are created here if needed.
  /// </summary>
  public override Severity ValidateDialog() {
    EventViews.Validate(_dtEventDate);
    AddressViews.Validate(_dtMovedInDate);
    return base.ValidateDialog();
  }

  /// <summary>
  /// Built once on first access while the field is null, so AfterEventDisplayed is subscribed only
  /// once per dialog instance.
  /// </summary>
  private EventViews EventViews {
    get {
      if (_viewEvents == null) {
        _viewEvents = new EventViews(
          ResourceManager,
          MessageService,
          _personService,
          _locationService,
          _mapService,
          this,
          _subTabControlEreignisse,
          _tabPgEreignisseBearbeiten,
          _dataGridViewEvent,
          _eventLocationChangeState,
          _eventPictureChangeState,
          _bsPersonEvent
        );
        _viewEvents.AfterEventDisplayed += OnAfterEventDisplayed;
      }
      return _viewEvents;
    }
  }

  /// <summary>
  /// Built lazily like EventViews; after each address is displayed UpdateAddressState runs.
  /// </summary>
  private AddressViews AddressViews {
    get {
      if (_viewAddresses == null) {
        _viewAddresses = new AddressViews(
          MessageService,
          _personService,
          _locationService,
          _mapService,
          this,
          _subTabControlMedia,
          _tabPgMediaEdit,
          _dataGridMedien,
          _addressPictureChangeState,
          _bsPersonAddress
        );
        _viewAddresses.AfterAddressDisplayed +=
          UpdateAddressState;
      }
      return _viewAddresses;
    }
  }

  /// <summary>
  /// A new list on each access, holding the same three toolstrips, so OnLoad adds and OnClose
  /// removes the same set.
  /// </summary>
  private List<ToolStrip> ToolStrips => new List<ToolStrip> { _toolStrip1, _toolStripFocus, _toolStripPortraitbild };

  /// <summary>
  /// The voter under which the event display casts its visibility and enablement votes.
  /// </summary>
  private const string _showState = "ShowState";

  /// <summary>
  /// The event picture commands that need a picture to act on.
  /// </summary>
  private static IEnumerable<string> EventPhotoCommands() {
    // Five commands whose status OnAfterEventDisplayed sets from whether the current event has any
    // photo path.
    return new[] { DallaNorCommandNames.RemoveEventImage, DallaNorCommandNames.CutEventImage, DallaNorCommandNames.ResetEventImage,
      DallaNorCommandNames.RotateEventImageLeft, DallaNorCommandNames.RotateEventImageRight };
  }

  /// <summary>
  /// Undoes OnLoad's grid formatter subscriptions, toolstrips and menu strip, and clears the
  /// pending refresh flag that OnLoad checks.
  /// </summary>
  private void OnClose() {
    using LogManager.Tracer tracer = LogManager.GetTracer(log);
    _suspendRequestRefreshEventView = false;
    GridFormatter.BusinessObjectOperationExcuted -= OnGridBusinessOperation;
    GridFormatter.CheckBoxChanged -= dataGridView_CellContentClick;
    _toolstripService.RemoveToolstrips(ToolStrips);
    _menuService.RemoveMenuStrip(_personToolStripMenuItem);
  }

  private void OnLoad() {
    using LogManager.Tracer tracer = LogManager.GetTracer(log);
    // Stays true while the controls are set up, and is reset only after OnAfterEventDisplayed and
    // FillFirstNameAutoComplete have run.
    _inAuswahlView = true;
    Themes.Raise(Theme.Person);

    #region object events

    // Removing before adding keeps exactly one subscription of this dialog when OnLoad runs again.
    GridFormatter.BusinessObjectOperationExcuted -= OnGridBusinessOperation;
    GridFormatter.BusinessObjectOperationExcuted += OnGridBusinessOperation;

    GridFormatter.CheckBoxChanged -= dataGridView_CellContentClick;
    GridFormatter.CheckBoxChanged += dataGridView_CellContentClick;

    // Same remove-then-add pattern, so repeated loads do not multiply list change reactions.
    _personService.PersonListChanged -= OnPersonListChanged;
    _personService.PersonListChanged += OnPersonListChanged;

    #endregion

    #region tooltips auf dem grid (hack)    

    // Column indexes are fixed positions in the designer layout, so reordering the grid columns
    // shifts these tooltips. The partner tooltips read _selectedPerson.Name, so _selectedPerson must be set at
    // this point, which is before the null check further down.
    DataGridViewColumnHelper.HelpText(_dataGridPartner.Columns[0], ResourceManager.GetLabel(cthum.AbdE2C2wIJnbH1));
    DataGridViewColumnHelper.HelpText(_dataGridPartner.Columns[1], ResourceManager.GetLabel(cthum.LIG1));
    DataGridViewColumnHelper.HelpText(_dataGridPartner.Columns[2], ResourceManager.GetMessage(cthum.AVmMeyMfhJzt0t1amgC0D85bIMkOeIp9ielot2OT4, _selectedPerson.Name));

    DataGridViewColumnHelper.HelpText(_dataGridRelationen.Columns[0], ResourceManager.GetLabel(cthum.AbdE2C2wIJnbH1));
    DataGridViewColumnHelper.HelpText(_dataGridRelationen.Columns[1], ResourceManager.GetLabel(cthum.LIG1));
    DataGridViewColumnHelper.HelpText(_dataGridRelationen.Columns[2], ResourceManager.GetMessage(cthum.AVmMeyMfhJzt0t1amgC0D85bIMkOeIp9ielot2OT4, _selectedPerson.Name));



    // The parents and siblings grids have two tooltip columns each, indexes 0 and 1.
    DataGridViewColumnHelper.HelpText(_dataGridParents.Columns[0], ResourceManager.GetLabel(cthum.AbdE6vu2LCD0aI0nW0P0wk1V5pWD5gE3Myc));
    DataGridViewColumnHelper.HelpText(_dataGridParents.Columns[1], ResourceManager.GetLabel(cthum.qq22OPCTSIKEB2oftQHwvfnxxYvtcAjPQF));

    DataGridViewColumnHelper.HelpText(_dataGridSiblings.Columns[0], ResourceManager.GetLabel(hg.hqn(58031)));
    DataGridViewColumnHelper.HelpText(_dataGridSiblings.Columns[1], ResourceManager.GetLabel(hg.hqn(57999)));

    // The event grid uses four tooltip columns, indexes 0 to 3.
    DataGridViewColumnHelper.HelpText(_dataGridViewEvent.Columns[0], ResourceManager.GetLabel(cthum.AfdE4F1wL8pT1kd));
    DataGridViewColumnHelper.HelpText(_dataGridViewEvent.Columns[1], ResourceManager.GetLabel(cthum.AfdE4F1wbdM1tDrAA0ARGo0mtdpytuqVenm));
    DataGridViewColumnHelper.HelpText(_dataGridViewEvent.Columns[2], ResourceManager.GetLabel(cthum.ZdF3E3yrmLx));
    DataGridViewColumnHelper.HelpText(_dataGridViewEvent.Columns[3], ResourceManager.GetLabel(cthum.AfdE3LA1nE2vMs1HwdN4ceypnvDxZ66G9ZgK52MLOvPTeBdDB3h));

    DataGridViewColumnHelper.HelpText(_dataGridKinder.Columns[0], ResourceManager.GetLabel(hg.hqn(57945)));
    DataGridViewColumnHelper.HelpText(_dataGridKinder.Columns[1], ResourceManager.GetLabel(hg.hqn(58274)));
    DataGridViewColumnHelper.HelpText(_dataGridKinder.Columns[2], ResourceManager.GetLabel(hg.hqn(58305)));

    // The media grid uses six tooltip columns, indexes 0 to 5.
    DataGridViewColumnHelper.HelpText(_dataGridMedien.Columns[0], ResourceManager.GetLabel(cthum.ZcD6ZzDrAA0ARGo0QTyugC1dI0rBrw));
    DataGridViewColumnHelper.HelpText(_dataGridMedien.Columns[1], ResourceManager.GetLabel(cthum.ZcE4C2yyfG9Rcmysix9czeU2q1_Omukynp));
    DataGridViewColumnHelper.HelpText(_dataGridMedien.Columns[2], ResourceManager.GetLabel(cthum.AZfE6IdwbdM1tDrAA0ARGo0mtdpytuqVenm));
    DataGridViewColumnHelper.HelpText(_dataGridMedien.Columns[3], ResourceManager.GetLabel(cthum.uY2wYk));
    DataGridViewColumnHelper.HelpText(_dataGridMedien.Columns[4], ResourceManager.GetLabel(cthum.rXsAA02wO1gW02Qoc3tW2PXb5));
    DataGridViewColumnHelper.HelpText(_dataGridMedien.Columns[5], ResourceManager.GetLabel(cthum.uOAE4C2yyfG9Rcmysix9ABysKh1vgh3f4smE));

    // These bars are added on each load and removed in OnClose through the same ToolStrips list.
    _toolstripService.AddToolstrips(ToolStrips);
    _menuService.AddMenuStrip(_personToolStripMenuItem);

    // OnAfterEventDisplayed reads _selectedPerson.PersonEvents, so a person must be selected here
    // as well.
    OnAfterEventDisplayed();
    FillFirstNameAutoComplete();

    _inAuswahlView = false;

    #endregion

    // A person refresh that was suspended earlier is carried out now that the controls are ready;
    // OnClose clears the flag.
    if (_suspendRequestRefreshEventView && _selectedPerson != null) {
      SetPerson(_selectedPerson, true, true);
    }
    _pictureChangeState.RefreshImage();
  }

  /// <summary>
  /// Runs only for a shown, live dialog with a handle. _hintEvent makes further list changes
  /// ignored until it is cleared again, so several changes before the message loop runs lead to one
  /// posted ResetFlags call.
  /// </summary>
  private void OnPersonListChanged() {
    if (_hintEvent || IsDisposed || Disposing || !IsHandleCreated || !IsShown) { return; }

    _hintEvent = true;
    BeginInvoke((MethodInvoker)ResetFlags);
  }

  private void OnAfterEventDisplayed() {
    using LogManager.Tracer tracer = LogManager.GetTracer(log);
    // When the binding source holds no event DTO an EmptyPersonEventDto stands in, so IsNotNull is
    // false and the event controls are voted hidden.
    IPersonEventDto eventDto = _bsPersonEvent.DataSource as IPersonEventDto ?? new EmptyPersonEventDto();
    // All votes use the single voter name _showState, so each new display replaces this dialog's
    // earlier vote for the same control.
    Visibility.Vote(_showState, _tbTypeText, eventDto.IsNotNull);
    Visibility.Vote(_showState, _tbLocationName, eventDto.IsNotNull);
    Visibility.Vote(_showState, _dtEventDate, eventDto.IsNotNull);
    int eventPosition = EventViews.CurrentIndex;
    // Example with three events: at index 0 previous is disabled and next enabled; at index 2 next
    // is disabled because 2 < 3 - 1 is false.
    Enablement.Vote(_showState, _btnEventGotoPrev, eventPosition > 0);
    Enablement.Vote(_showState, _btnEventGotoNext, eventPosition < _selectedPerson.PersonEvents.Count() - 1);
    // The picture context menu is rebuilt on each event display.
    GetPictureEditor(_pbEventImage).ConfigureContextMenu(CreatePictureContextMenu(), ResourceManager);
    // Adding an image needs both an event and a shown dialog; otherwise the command is unavailable
    // rather than merely disabled.
    GetCommand(DallaNorCommandNames.AddEventImage).Status = eventDto.IsNotNull && IsShown ? CommandStatus.Enabled : CommandStatus.Unavailable;
    // One photo path is enough to enable all five picture commands; with none they are set
    // unavailable.
    bool withPhoto = eventDto.PersonEvent.PhotoPathes.Any();
    foreach (string id in EventPhotoCommands()) {
      GetCommand(id).Status = withPhoto ? CommandStatus.Enabled : CommandStatus.Unavailable;
    }
  }
}
