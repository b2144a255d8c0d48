using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using com.mivenia.family.businessobjects.address.interfaces;
using com.mivenia.family.businessobjects.address;
using com.mivenia.family.businessobjects.culture.interfaces;
using com.mivenia.family.businessobjects.culture;
using com.mivenia.family.businessobjects.ereignis.rollen;
using com.mivenia.family.businessobjects.ereignis;
using com.mivenia.family.businessobjects.family;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.sort;
using com.mivenia.family.businessobjects.standesamt.hochzeit;
using com.mivenia.family.businessobjects.stringconstants;
using com.mivenia.family.businessobjects.willingness;
using com.mivenia.family.common.exceptions;
using com.mivenia.family.dataproviders;
using com.mivenia.family.dialog.anwendungsdialog;
using com.mivenia.family.dialog.anwendungsdialog.common.findalias;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.commondialog.searchplace;
using com.mivenia.family.dialog.anwendungsdialog.person.cultues;
using com.mivenia.family.dialog.anwendungsdialog.person.events;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dialog.ereignisdialog.hochzeit;
using com.mivenia.family.dialog.ereignisdialog;
using com.mivenia.family.dialog.family.comment;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.dto;
using com.mivenia.family.enumerations;
using com.mivenia.family.interfaces;
using com.mivenia.family.service.eventman;
using com.mivenia.family.service.implementation;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.validation;
using com.mivenia.framework.authorization.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.core.tools;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.command.binding;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.dialog.bausteine.person;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.resultdialogs;
using com.mivenia.framework.gui.dialog.wizard;
using com.mivenia.framework.gui.dialog.ControlState;
using com.mivenia.framework.gui.grid.extentions.strategies;
using com.mivenia.framework.gui.grid.extentions;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.helper;
using com.mivenia.framework.serialization.interfaces;
using com.mivenia.framework.states.winforms;
using com.mivenia.framework.states;
using dallaNor.Properties;
using static System.Net.Mime.MediaTypeNames;
using com.mivenia.family.dialog.anwendungsdialog.person.portrait;

using dh = dallaNorRessource.Dialog.Anwendungsdialog.DlgPerson.dh;
using kg = dallaNorRessource.Dialog.Anwendungsdialog.DlgPerson.DocumentDisplay.kg;
using hg = dallaNorRessource.Dialog.Anwendungsdialog.DlgPerson.CultureDisplay.hg;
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
    using ILogger tracer = LogManager.GetTracer(_traceContext);

    // Every label is read again from the resource manager on each language change, so a new label
    // must be added here as well as in the designer, or it keeps the old language.
    lblPictureLock.Text = ResourceManager.GetLabel(cthum.AbdF0F1G8);
    lblCaptionLock.Text = ResourceManager.GetLabel(cthum.AcdH0H1G8);
    lblCredentialsLock.Text = ResourceManager.GetLabel(cthum.AedG0F1G8);
    _groupBoxNamen.Text = ResourceManager.GetLabel(cthum.ymCb2DQ7);
    lbCauseFromPictureLock.Text = ResourceManager.GetLabel(cthum.AedE4C1G8);
    lbCaptionFromPictureLock.Text = ResourceManager.GetLabel(cthum.AadE4F1G8);
    lbCredentialsFromPictureLock.Text = ResourceManager.GetLabel(cthum.AedJ8D1G8);
    lbReferenceFromPictureLock.Text = ResourceManager.GetLabel(cthum.AhdE9G0G8);
    lblEventDescr.Text = ResourceManager.GetLabel(cthum.AbdE2G0G8);
    lblEventOwner.Text = ResourceManager.GetLabel(cthum.AfdE4B1G8);
    lblEventType.Text = ResourceManager.GetLabel(cthum.AadE3I1G8);
    lblEventGeocoded.Text = ResourceManager.GetLabel(cthum.AadG0E1G8);
    lblDescrGeocodedEvent.Text = ResourceManager.GetLabel(cthum.AaaE5C1G8);
    _lblNachname.Text = ResourceManager.GetLabel(cthum.ZnBcZyDr);
    _lblGeburtsname.Text = ResourceManager.GetLabel(cthum.ZkDd2yDr);
    _lblSpitzname.Text = ResourceManager.GetLabel(cthum.ZnDxZwDr);
    _lblVorsatz.Text = ResourceManager.GetLabel(cthum.Zj7Zl97r);
    _lblZusatz.Text = ResourceManager.GetLabel(cthum.APf92gwg);
    _lblGeschlecht.Text = ResourceManager.GetLabel(cthum.eyC0C3H1peD4trVkyfI);
    _lblGeburtstag.Text = ResourceManager.GetLabel(cthum.eCeH7BEsO0trVkyfI);
    _lblTodestag.Text = ResourceManager.GetLabel(cthum.AFeA8BEsO0eDB5fAG0bT8);
    _lblAnerkennungstag.Text = ResourceManager.GetLabel(cthum.AHb84D2sL5pnFVTuT0EQItEnmmQ);
    _lblRufname.Text = ResourceManager.GetLabel(cthum.ZrC96C2yFr);
    _lblWeiterVornamen.Text = ResourceManager.GetLabel(cthum.AazA3H1G8);
    lblMore.Text = ResourceManager.GetLabel(cthum.azrMAK2yCK6huntaLMJB9DV);
    _lblEmail.Text = ResourceManager.GetLabel(cthum.xSciFI5);
    _lblWebAdr.Text = ResourceManager.GetLabel(cthum.jnxNF35);
    lblAccessControlHelp.Text = ResourceManager.GetLabel(cthum.Acd1K2B0H1G8);
    StackedPortrait.Text = ResourceManager.GetLabel(cthum.AadI5K1G8);
    _lblLebensdaten.Text = ResourceManager.GetLabel(cthum.eyC6E2G8bwinHrBai0BWQq73tDvnD2trVkyfI);
    _tabPersonData.Text = ResourceManager.GetLabel(cthum.ADaJ7D2yFs);
    _tabEvents.Text = ResourceManager.GetLabel(cthum.WEfH1Cbat0);
    _tabFamily.Text = ResourceManager.GetLabel(cthum.Zp8I0QWr);
    _grpAcknowledgement.Text = ResourceManager.GetLabel(cthum.AHb84D2sL5pnFVTuT0EQItEnmmQ);
    _tabAddresses.Text = ResourceManager.GetLabel(cthum.Zk9K6IoI0);
    _tabProfession.Text = ResourceManager.GetLabel(cthum.PV4pPRool0);
    _tabNotes.Text = ResourceManager.GetLabel(cthum.JfxQf3Wd5);
    _tabMedia.Text = ResourceManager.GetLabel(cthum.Zd5VhGyMm);
    _grpAddress.Text = ResourceManager.GetLabel(cthum.EP4dumU7z);
    _colAddressStreet.HeaderText = ResourceManager.GetLabel(cthum.jMMlVrsM0);
    _colAddressZip.HeaderText = ResourceManager.GetLabel(cthum.ehxDv4);
    _colAddressCity.HeaderText = ResourceManager.GetLabel(cthum.qPCzX10);
    _colAddressCountry.HeaderText = ResourceManager.GetLabel(cthum.jmMbeDv98);
    _colAddressMovedIn.HeaderText = ResourceManager.GetLabel(cthum.AGdE0I1G8);
    _colAddressGeocoded.HeaderText = ResourceManager.GetLabel(cthum.AadG0E1G8);
    _colEventDate.HeaderText = ResourceManager.GetLabel(cthum.jvOJGlQ);
    _colEventName.HeaderText = ResourceManager.GetLabel(cthum.NQv7sdeyLWo);
    _colEventRole.HeaderText = ResourceManager.GetLabel(cthum.tpRf4gU16);
    TypeDisplay.HeaderText = ResourceManager.GetLabel(cthum.AbdVcgI1G8);
    _colEventOwner.HeaderText = ResourceManager.GetLabel(cthum.AfdE4B1G8);
    locationNameDataGridViewTextBoxColumn.HeaderText =
      ResourceManager.GetLabel(cthum.jMdEv);
    _colEventDetail.HeaderText = ResourceManager.GetLabel(cthum.jdv18dC0vj03);
    _colPartner1Name.HeaderText = ResourceManager.GetLabel(cthum.LaE1S2qr);
    _colPartner1Born.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _colPartner1Relation.HeaderText = ResourceManager.GetLabel(cthum.cMc0A1A3H01p2AvJ0QL50vj03);
    _colPartner2Relation.HeaderText = ResourceManager.GetLabel(cthum.cMc0A1A3H01p2AvJ0QL50vj03);
    _colPartner2Born.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _colPartner2Name.HeaderText = ResourceManager.GetLabel(cthum.LaE1S2qr);
    _colPartner3Relation.HeaderText = ResourceManager.GetLabel(cthum.cMc0A1A3H01p2AvJ0QL50vj03);
    _colPartner3Born.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _colPartner3Name.HeaderText = ResourceManager.GetLabel(cthum.LaE1S2qr);
    _colPartner4Relation.HeaderText = ResourceManager.GetLabel(cthum.cMc0A1A3H01p2AvJ0QL50vj03);
    _colPartner4Born.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _colPartner4Name.HeaderText = ResourceManager.GetLabel(cthum.LaE1S2qr);
    _grpWebAddresses.Text = ResourceManager.GetLabel(cthum.jnxNF35);
    _colWebAddress.HeaderText = ResourceManager.GetLabel(cthum.jnxNF35);
    _colSiblingName.HeaderText = ResourceManager.GetLabel(cthum.BJHkgvKm);
    _colSiblingBorn.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _colChildBorn.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _lblChildren.Text = ResourceManager.GetLabel(cthum.jAORf6DRH);
    _colChildName.HeaderText = ResourceManager.GetLabel(cthum.hUc8G5eJB6QOA);
    _colParentBorn.HeaderText = ResourceManager.GetLabel(cthum.cw63ypAm);
    _btnAddParent.Text = ResourceManager.GetLabel(cthum.Wz57T8Tz);
    _btnAddPartner.Text = ResourceManager.GetLabel(cthum.jhoIvrsM0);
    _btnAddChild.Text = ResourceManager.GetLabel(cthum.JBtZk12yr);
    _lblAnschrift.Text = ResourceManager.GetLabel(cthum.jMMlVrsM0);
    _lblPLZ.Text = ResourceManager.GetLabel(cthum.ehxDv4);
    _lblStadt.Text = ResourceManager.GetLabel(cthum.qPCzX10);
    _lblLand.Text = ResourceManager.GetLabel(cthum.jmMbeDv98);
    _lblDateMovedIn.Text = ResourceManager.GetLabel(cthum.AGdE0I1G8);
    _grpProfession.Text = ResourceManager.GetLabel(cthum.RAUK10dL2LFQQm);
    _lblProfessionFrom.Text = ResourceManager.GetLabel(hg.hqn(60439));
    _lblProfessionTo.Text = ResourceManager.GetLabel(hg.hqn(60540));
    _lblEmployer.Text = ResourceManager.GetLabel(cthum.QgH74FWMEh);
    _grpOccupation.Text = ResourceManager.GetLabel(cthum.SIO4Bh61);
    _lblBeruf.Text = ResourceManager.GetLabel(cthum.SIO4Bh61);
    _lblPosition.Text = ResourceManager.GetLabel(hg.hqn(60490));
    _groupBoxAusbildung.Text = ResourceManager.GetLabel(cthum.jAk2OfHRH2ebu0D0E1mf);
    _lblAusbildung.Text = ResourceManager.GetLabel(cthum.jAk2OfHRH2ebu0D0E1mf);
    _lblOwnerAusbildung.Text = ResourceManager.GetLabel(cthum.AfdE4B1G8);
    _lblOrtAusbildung.Text = ResourceManager.GetLabel(cthum.jMdEv);
    _grpDeath.Text = ResourceManager.GetLabel(cthum.U1Ex60aoVgldVA);
    _chkVerstorben.Text = ResourceManager.GetLabel(hg.hqn(60847));
    // The portrait control is refreshed and told about the change before the base reaction runs.
    _portraitControl.Update();
    _portraitControl.LanguageChange();
    base.LanguageChangedEventReaction();
  }

  public override bool SaveDialog() {
    using ILogger tracer = LogManager.GetTracer(_traceContext);
    // Both grid positions are captured here and restored when the using block ends, so a save that
    // rebinds the events and addresses lists leaves the selected rows where they were.
    using (KeepIndexHelper.KeepIndex(_eventViews))
    using (KeepIndexHelper.KeepIndex(_addressViews)) {
      // The base save must succeed first (it runs the dialog's own save steps). When it fails, or
      // no person is loaded, the result is false and nothing is written.
      if (base.SaveDialog() && _person != null) {
        // CanBeSaved is the person's own veto. Its reason text is shown to the user, and the
        // dialog stays dirty so the edits are not lost.
        if (!_person.CanBeSaved(out string reason)) {
          MessageService.ShowWarningBox(hg.hqn(60826), reason);
          return false;
        }
        _personService.SavePerson(_person);
        // Raises the selection again for the person just saved, so other views showing this person
        // pick up the stored state.
        _personService.OnPersonSelected(_person);
        // Clear the dirty flag only after SavePerson has returned. If it throws, the dialog still
        // counts as changed.
        OnDirtyChanged(false);
        GetCommand(hg.hqn(7033)).Status = CommandStatus.Normal;
        return true;
      }
      return false;
    }
  }

  public override bool DoLeave(out bool saved) {
    // Writing to file happens only when the base leave reports that a save took place. Leaving
    // without saving, or discarding, touches no file.
    bool left = base.DoLeave(out saved);
    if (saved) {
      _personService.SaveToFile();
    }
    return left;
  }

  /// <summary>
  /// Commits an address that is still being edited in the address view. Its result is returned as
  /// is, so the save can go ahead only when that commit reports success.
  /// </summary>
  protected override bool PrepareSave() {
    return AddressViews.CommitPendingAddress();
  }

  protected override bool DuplicateRecord(out string duplicateMessage) {
    // DuplicatePerson.Validate returns true when no duplicate was found, so the result is negated.
    // True here means a duplicate exists, and duplicateMessage carries its text.
    return !new DuplicatePerson(_person, _personService).Validate(out duplicateMessage);
  }

  public override bool RequestHelp(bool simulation) {
    // In simulation mode nothing is opened. Returning true only answers whether help is available
    // for this dialog.
    if (!simulation) {
      ShowOnlineHelp(hg.hqn(60927));
    }
    return true;
  }

  /// <summary>
  /// Moves exactly one entry through the person history. False means there is no entry in the
  /// requested direction, so the caller can leave its own state unchanged.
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

  public override Severity ValidateDialog() {
    // The event and address sub-views check their date fields first, so their results are in place
    // before the base validation computes the overall severity.
    EventViews.Validate(_eventDate);
    AddressViews.Validate(_dateMovedIn);
    return base.ValidateDialog();
  }

  private EventViews EventViews {
    get {
      // Created lazily on first access and reused afterwards. Because creation happens only once,
      // the AfterEventDisplayed handler is attached only once.
      if (_eventViews == null) {
        _eventViews = new EventViews(
          ResourceManager,
          MessageService,
          _personService,
          _configuredForm,
          _tree,
          this,
          _eventsBindingSource,
          _eventRolesBindingSource,
          dgvPersonEvent,
          _eVClipboard,
          _eTClipboard,
          _personEventBindingSource
        );
        _eventViews.AfterEventDisplayed += OnAfterEventDisplayed;
      }
      return _eventViews;
    }
  }

  private AddressViews AddressViews {
    get {
      // Same lazy pattern as EventViews. The AfterAddressDisplayed handler is attached only when
      // the view is first created.
      if (_addressViews == null) {
        _addressViews = new AddressViews(
          MessageService,
          _personService,
          _configuredForm,
          _tree,
          this,
          _addressBindingSource,
          _addressesBindingSource,
          dgvPersonAddress,
          _pClipboard,
          _addressEditBindingSource
        );
        _addressViews.AfterAddressDisplayed +=
          OnAfterAddressDisplayed;
      }
      return _addressViews;
    }
  }

  /// <summary>
  /// A new list is built on every access. AddToolstrips and RemoveToolstrips therefore get separate
  /// list objects that hold the same three tool strips.
  /// </summary>
  private List<ToolStrip> ToolStrips => new List<ToolStrip> { _personEventToolStrip, _personFamilyToolStrip, _personAddressToolStrip };

  private void OnClose() {
    using ILogger tracer = LogManager.GetTracer(_traceContext);
    // Clears the pending-refresh flag so a closed dialog does not start a refresh when it is
    // loaded again.
    _isDataRefreshRequired = false;
    // Detaches the handlers attached in OnLoad, so the grid formatter no longer calls into this
    // dialog after it closes.
    GridFormatter.BusinessObjectOperationExcuted -= GridFormatter_BusinessObjectOperationExcuted;
    GridFormatter.CheckBoxChanged -= OnCheckBoxChanged;
    // Mirrors AddToolstrips and AddMenuStrip in OnLoad. Both sides must list the same strips.
    _uiControlCommander.RemoveToolstrips(ToolStrips);
    _menuCommander.RemoveMenuStrip(_globalPersonMenuStrip);
  }

  private void OnLoad() {
    using ILogger tracer = LogManager.GetTracer(_traceContext);
    // Stays true while the controls are set up, and is reset only after InitializeEventDisplay and
    // OnCultureFormInitialized have run.
    _isLoading = true;
    Themes.Raise(Theme.Person);

    #region object events

    // Detaching before attaching keeps exactly one subscription even if OnLoad runs more than
    // once, so one grid operation never triggers the handler twice.
    GridFormatter.BusinessObjectOperationExcuted -= GridFormatter_BusinessObjectOperationExcuted;
    GridFormatter.BusinessObjectOperationExcuted += GridFormatter_BusinessObjectOperationExcuted;

    GridFormatter.CheckBoxChanged -= OnCheckBoxChanged;
    GridFormatter.CheckBoxChanged += OnCheckBoxChanged;

    // The same detach-then-attach rule applies to the person list event. A duplicate handler would
    // queue extra refreshes.
    _personService.PersonListChanged -= OnPersonListChanged;
    _personService.PersonListChanged += OnPersonListChanged;

    #endregion

    #region tooltips auf dem grid (hack)    

    // Column indexes are fixed positions in the designer layout, so reordering the grid columns
    // shifts these tooltips. The partner tooltips read _person.Name, so _person must be set at
    // this point, which is before the null check further down.
    DataGridViewColumnHelper.HelpText(dgvPersonPartner.Columns[0], ResourceManager.GetLabel(cthum.AbdE2C2wIJnbH1));
    DataGridViewColumnHelper.HelpText(dgvPersonPartner.Columns[1], ResourceManager.GetLabel(cthum.LIG1));
    DataGridViewColumnHelper.HelpText(dgvPersonPartner.Columns[2], ResourceManager.GetMessage(cthum.AVmMeyMfhJzt0t1amgC0D85bIMkOeIp9ielot2OT4, _person.Name));

    DataGridViewColumnHelper.HelpText(dgvPersonPartner1.Columns[0], ResourceManager.GetLabel(cthum.AbdE2C2wIJnbH1));
    DataGridViewColumnHelper.HelpText(dgvPersonPartner1.Columns[1], ResourceManager.GetLabel(cthum.LIG1));
    DataGridViewColumnHelper.HelpText(dgvPersonPartner1.Columns[2], ResourceManager.GetMessage(cthum.AVmMeyMfhJzt0t1amgC0D85bIMkOeIp9ielot2OT4, _person.Name));

    DataGridViewColumnHelper.HelpText(dgvPersonPartner2.Columns[0], ResourceManager.GetLabel(cthum.AbdE2C2wIJnbH1));
    DataGridViewColumnHelper.HelpText(dgvPersonPartner2.Columns[1], ResourceManager.GetLabel(cthum.LIG1));
    DataGridViewColumnHelper.HelpText(dgvPersonPartner2.Columns[2], ResourceManager.GetMessage(cthum.AVmMeyMfhJzt0t1amgC0D85bIMkOeIp9ielot2OT4, _person.Name));

    DataGridViewColumnHelper.HelpText(dgvPersonPartner3.Columns[0], ResourceManager.GetLabel(cthum.AbdE2C2wIJnbH1));
    DataGridViewColumnHelper.HelpText(dgvPersonPartner3.Columns[1], ResourceManager.GetLabel(cthum.LIG1));
    DataGridViewColumnHelper.HelpText(dgvPersonPartner3.Columns[2], ResourceManager.GetMessage(cthum.AVmMeyMfhJzt0t1amgC0D85bIMkOeIp9ielot2OT4, _person.Name));

    DataGridViewColumnHelper.HelpText(dgvPersonParent.Columns[0], ResourceManager.GetLabel(cthum.AbdE6vu2LCD0aI0nW0P0wk1V5pWD5gE3Myc));
    DataGridViewColumnHelper.HelpText(dgvPersonParent.Columns[1], ResourceManager.GetLabel(cthum.qq22OPCTSIKEB2oftQHwvfnxxYvtcAjPQF));

    DataGridViewColumnHelper.HelpText(dgvPersonSiblings.Columns[0], ResourceManager.GetLabel(hg.hqn(58031)));
    DataGridViewColumnHelper.HelpText(dgvPersonSiblings.Columns[1], ResourceManager.GetLabel(hg.hqn(57999)));

    DataGridViewColumnHelper.HelpText(dgvPersonEvent.Columns[0], ResourceManager.GetLabel(cthum.AfdE4F1wL8pT1kd));
    DataGridViewColumnHelper.HelpText(dgvPersonEvent.Columns[1], ResourceManager.GetLabel(cthum.AfdE4F1wbdM1tDrAA0ARGo0mtdpytuqVenm));
    DataGridViewColumnHelper.HelpText(dgvPersonEvent.Columns[2], ResourceManager.GetLabel(cthum.ZdF3E3yrmLx));
    DataGridViewColumnHelper.HelpText(dgvPersonEvent.Columns[3], ResourceManager.GetLabel(cthum.AfdE3LA1nE2vMs1HwdN4ceypnvDxZ66G9ZgK52MLOvPTeBdDB3h));

    DataGridViewColumnHelper.HelpText(dgvPersonChildren.Columns[0], ResourceManager.GetLabel(hg.hqn(57945)));
    DataGridViewColumnHelper.HelpText(dgvPersonChildren.Columns[1], ResourceManager.GetLabel(hg.hqn(58274)));
    DataGridViewColumnHelper.HelpText(dgvPersonChildren.Columns[2], ResourceManager.GetLabel(hg.hqn(58305)));

    DataGridViewColumnHelper.HelpText(dgvPersonAddress.Columns[0], ResourceManager.GetLabel(cthum.ZcD6ZzDrAA0ARGo0QTyugC1dI0rBrw));
    DataGridViewColumnHelper.HelpText(dgvPersonAddress.Columns[1], ResourceManager.GetLabel(cthum.ZcE4C2yyfG9Rcmysix9czeU2q1_Omukynp));
    DataGridViewColumnHelper.HelpText(dgvPersonAddress.Columns[2], ResourceManager.GetLabel(cthum.AZfE6IdwbdM1tDrAA0ARGo0mtdpytuqVenm));
    DataGridViewColumnHelper.HelpText(dgvPersonAddress.Columns[3], ResourceManager.GetLabel(cthum.uY2wYk));
    DataGridViewColumnHelper.HelpText(dgvPersonAddress.Columns[4], ResourceManager.GetLabel(cthum.rXsAA02wO1gW02Qoc3tW2PXb5));
    DataGridViewColumnHelper.HelpText(dgvPersonAddress.Columns[5], ResourceManager.GetLabel(cthum.uOAE4C2yyfG9Rcmysix9ABysKh1vgh3f4smE));

    // Tool strips and the menu are registered with the shared commanders only after the grids are
    // set up. OnClose removes the same set.
    _uiControlCommander.AddToolstrips(ToolStrips);
    _menuCommander.AddMenuStrip(_globalPersonMenuStrip);

    // The event display is initialised before the culture form, and both run before the data
    // refresh below, so the refresh fills controls that are already set up.
    InitializeEventDisplay();
    OnCultureFormInitialized();

    _isLoading = false;

    #endregion

    // Runs only when a refresh was requested before loading and a person is present. The portrait
    // is then drawn from the refreshed data.
    if (_isDataRefreshRequired && _person != null) {
      RefreshData(_person, true, true);
    }
    DisplayPortrait();
  }

  private void OnPersonListChanged() {
    // Notifications are dropped while a refresh is already queued, and while the form is disposing
    // or not yet shown. BeginInvoke needs a created window handle.
    if (_isDataRefreshing || IsDisposed || Disposing || !IsHandleCreated || !IsShown) { return; }

    // Set before queuing, so any further list-change events are ignored until this flag is cleared
    // again.
    _isDataRefreshing = true;
    // BeginInvoke runs RefreshData later on the UI thread, after the current message has finished,
    // instead of inside the event raiser's call.
    BeginInvoke((MethodInvoker)RefreshData);
  }

  private void OnAfterEventDisplayed() {
    using ILogger tracer = LogManager.GetTracer(_traceContext);
    // With no event bound, an empty DTO stands in, so every vote below gets a plain false and
    // nothing dereferences null.
    IPersonEventDto eventDto = _personEventBindingSource.DataSource as IPersonEventDto ?? new EmptyPersonEventDto();
    // Votes are cast against _showState rather than setting Visible or Enabled directly, so other
    // voters on the same control are combined with these.
    Visibility.Vote(_showState, _txtEventCaption, eventDto.IsNotNull);
    Visibility.Vote(_showState, _cbFromCulture, eventDto.WithClassName);
    Visibility.Vote(_showState, _txtEventCredentials, eventDto.IsNotNull);
    Visibility.Vote(_showState, _eventDate, eventDto.IsNotNull);
    Visibility.Vote(_showState, _txtEventCause, eventDto.IsNotNull);
    Visibility.Vote(_showState, _cbFromRepository, eventDto.IsNotNull);
    Enablement.Vote(_showState, lbCaptionFromPictureLock, eventDto.IsNotNull);
    Enablement.Vote(_showState, lbCauseFromPictureLock, eventDto.IsNotNull);
    Enablement.Vote(_showState, lbCredentialsFromPictureLock, eventDto.IsNotNull && eventDto.WithLocation);
    Enablement.Vote(_showState, lbCaptionFromPictureLock, eventDto.IsNotNull && eventDto.WithLocation);
    int eventPosition = EventViews.CurrentIndex;
    // Previous is enabled only past the first event. Next is enabled while the index is below
    // Count - 1; for example, with 3 events, index 2 disables Next.
    Enablement.Vote(_showState, _btnPreviousEvent, eventPosition > 0);
    Enablement.Vote(_showState, _btnNextEvent, eventPosition < _person.PersonEvents.Count() - 1);
    Portrait(_labelEventOwner).ConfigureContextMenu(FeastDialog(), ResourceManager);
    // The command is usable only when an event is shown and the dialog is visible. Otherwise it is
    // made inaccessible, not just disabled.
    GetCommand(tw5.gMJxBRst).Status = eventDto.IsNotNull && IsShown ? CommandStatus.Normal : CommandStatus.Inaccessible;
    // One flag drives all photo commands: any stored photo path makes them Normal, none makes them
    // Inaccessible.
    bool withPhoto = eventDto.PersonEvent.PhotoPathes.Any();
    foreach (string id in EventPhotoCommands()) {
      GetCommand(id).Status = withPhoto ? CommandStatus.Normal : CommandStatus.Inaccessible;
    }
  }
}
