/*
 * Event handlers and helpers of the person dialog react to clicks, key presses, drag and drop and
 * grid edits, and update the controls and commands that depend on the shown person. Most handlers
 * act on _selectedPerson and talk to _personService, _locationService and the AddressViews and
 * EventViews helpers. Control state is never set directly; it is voted through
 * ControlState.Enablement and ControlState.Visibility under this dialog's type. Initialize must
 * run first, because it creates the services and change-state helpers the other handlers use.
 * Every handler that moves to another person first calls DoLeave and calls OnPersonSelected only
 * when DoLeave returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.application;
using com.mivenia.framework.common.logging;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dialog.anwendungsdialog.person.contactdata;
using com.mivenia.family.dialog.anwendungsdialog.person.events;
using com.mivenia.family.dialog.anwendungsdialog.person.relative;
using com.mivenia.family.dialog.anwendungsdialog.tools;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.enumerations;
using com.mivenia.family.resources;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.family.businessobjects.location;
using com.mivenia.framework.gui.dialog.bausteine;

namespace com.mivenia.family.dialog.anwendungsdialog.person {
   public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand {

      #region Methods

      #region Private

      /// <summary>
      /// Recomputes the address controls and the address picture commands from the address that
      /// AddressViews currently shows. The add button needs three things: the shown address is the
      /// very object held as the person's primary address (a reference test, not an equality test),
      /// and the person has at least one active partner or at least one relative returned by
      /// FindRelativesWithRole for Kind.Objekt and Gender.Female.
      /// </summary>
      private void UpdateAddressState() {
         using (LogManager.GetTracer(log)) {
            // The as-cast yields null when the shown address is not a PersonAddressDto, and every
            // test that needs the PersonAddress checks for that null. personDto is the same value
            // typed as the interface, and its IsNotNull property is read directly, so
            // DetailsAddress must return an object here and never null.
            var personAddressDto = AddressViews.DetailsAddress as PersonAddressDto;
            IPersonAddressDto personDto = AddressViews.DetailsAddress;
            bool b1 = personAddressDto != null && ReferenceEquals(_selectedPerson.PrimaryAddress, personAddressDto.PersonAddress) && (_selectedPerson.NumberOfActivePartners > 0 || _selectedPerson.FindRelativesWithRole(Kind.Objekt, Gender.Female).Any());
            ControlState.Enablement.Vote(GetType(), _btnAddPersonAddress, b1);
            ControlState.Enablement.Vote(GetType(), _btnMediaGoToPrev, personAddressDto != null && _selectedPerson.HasPrevAddress(personAddressDto.PersonAddress));
            ControlState.Enablement.Vote(GetType(), _btnMediaGoToNext, personAddressDto != null && _selectedPerson.HasNextAddress(personAddressDto.PersonAddress));
            ControlState.Enablement.Vote(GetType(), _btnRemoveSelectedMedia, personDto.IsNotNull);
            ControlState.Enablement.Vote(GetType(), _btnRemovePersonAddress, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), _txtAddressee, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), _txtLineTwo, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), _txtLineOne, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), _txtState, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), _txtCountry, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), _txtGeocoded, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), _dtMovedInDate, personDto.IsNotNull);
            // Index-based navigation votes. With three address locations, index 0 disables the
            // previous button, and index 2 disables the next button because 2 < 3 - 1 is false.
            int i = AddressViews.CurrentIndex;
            ControlState.Enablement.Vote(GetType(), _btnMediaGoToPrev, i > 0);
            ControlState.Enablement.Vote(GetType(), _btnMediaGoToNext, i < _selectedPerson.AddressLocations.Count - 1);
            // The picture context menu is rebuilt from the menu items on every state update.
            GetPictureEditor(_pbPersonMedia).ConfigureContextMenu(CreatePictureContextMenu(), ResourceManager);
            // The add-image command is enabled only while an address is shown and the dialog
            // itself is shown.
            GetCommand(DallaNorCommandNames.AddAdressImage).Status = personDto.IsNotNull && IsShown ? CommandStatus.Enabled : CommandStatus.Disabled;
            // The hard cast requires the address object to implement IImageProvider. The picture
            // commands are enabled only when at least one photo path exists and the dialog is
            // shown.
            bool b2 = ((IImageProvider) personDto.Address).PhotoPathes.Any() && IsShown;
            foreach (string key in PictureCommandKeys()) {
               GetCommand(key).Status = b2 ? CommandStatus.Enabled : CommandStatus.Disabled;
            }
         }
      }

      /// <summary>
      /// Only a right click opens a menu. HitTest gives a negative row index over headers or empty
      /// grid space, so no menu appears there, and none appears when the view offers no item for
      /// the row.
      /// </summary>
      private void lvBookmarks_MouseClick(object sender, MouseEventArgs e) {
         using (LogManager.GetTracer(log)) {
            if (e.Button != MouseButtons.Right) {
               return;
            }
            int rowIndex = _dataGridViewEvent.HitTest(e.X, e.Y).RowIndex;
            if (rowIndex >= 0) {
               MenuItem menuItem = _viewEvents.ContextMenuItem(rowIndex);
               if (menuItem != null) {
                  // The menu holds the single item built for the clicked row and opens at the
                  // mouse position.
                  new ContextMenu {MenuItems = {menuItem}}.Show(_dataGridViewEvent, new System.Drawing.Point(e.X, e.Y));
               }
            }
         }
      }

      /// <summary>
      /// Builds the services first, because the change-state helpers below take _personService,
      /// _locationService and the picture service. Next it subscribes the image-change handlers,
      /// and only after all helpers exist does it register the control events and the dialog as
      /// IPersonCommand service. The votes at the end tie the event place, remove-location and
      /// remove-media controls to the online state.
      /// </summary>
      private void Initialize(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            InitializeServices();
            _relationChangeState = new RelationChangeState();
            _pictureChangeState = new PictureChangeState(_pictureBoxPerson, _personService.PictureService, true);
            _pictureChangeState.ImageChange += SetImageControls;
            _eventLocationChangeState = new EventLocationChangeState(_locationService, _txtPlace, _txtEventPlace);
            _eventPictureChangeState = new PictureChangeState(_pbEventImage, _personService.PictureService, true);
            _eventPictureChangeState.ImageChange += SetEventControls;
            _addressBaseTypeAddressesChangeState = new AddressesChangeState();
            _addressPictureChangeState = new PictureChangeState(_pbPersonMedia, _personService.PictureService, true);
            _addressPictureChangeState.ImageChange += SetAdressControls;
            _personBaseTypeDetailChangeState = new ContactDataChangeState(_dataGridContactdata);
            _personBaseTypeGrandChildrenChangeState = new PartnerChangeState(_personService, _dataGridPartner);
            // The lexicon service is passed as a method group, so it is looked up when the spell
            // checker asks for it and not at this point.
            _spellChecker = new SpellChecker(GetService<IDlgLexikonService>, _tbNote);
            _spellChecker.SpellCheckComplete += ShowSpellingResult;
            // The error provider is passed as a lambda, so the text box fetches it each time it is
            // needed.
            _tbNote.SetErrorProvider(() => GetErrorProvider());
            RegisterControlEvents();
            ParentDialog.RegisterService((IPersonCommand) this);
            ControlState.Enablement.Vote(GetType(), _txtEventPlace, IsOnline);
            ControlState.Enablement.Vote(GetType(), _btnRemoveLocation, IsOnline);
            ControlState.Enablement.Vote(GetType(), _btnRemoveSelectedMedia, IsOnline);
            LanguageChangedEventReaction();
         }
      }

      /// <summary>
      /// Only the Delete key acts. It deletes the selected rows of whichever control raised the
      /// event.
      /// </summary>
      private void Control_KeyDown(object sender, KeyEventArgs e) {
         using (LogManager.GetTracer(log)) {
            if (e.KeyCode != Keys.Delete) {
               return;
            }
            DeleteSelectedRows(sender);
         }
      }

      /// <summary>
      /// Deletes the selected rows of _dgvLocations1, whatever the sender.
      /// </summary>
      private void OnDeleteNonPartnerRelative(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            DeleteSelectedRows(_dgvLocations1);
         }
      }

      private void dataGridViewPartnerRelatives_DeletePressed(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            DeleteSelectedRows(_dataGridPartner);
         }
      }

      /// <summary>
      /// Deletes the selected rows of _dataGridKinder, whatever the sender.
      /// </summary>
      private void dgvPartnerBlock_DeletePressed(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            DeleteSelectedRows(_dataGridKinder);
         }
      }

      private void contactControl_RowEnter(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            // The delete button shows only while tab 0 has a selected sibling row or tab 1 has a
            // selected parent row; any other tab index hides it.
            ControlState.Visibility.Vote(GetType(), _btnDeleteMiscRelationship, (_tabControlPartnerKindEltern.SelectedIndex == 0 && _dataGridSiblings.SelectedRows.Count > 0) || (_tabControlPartnerKindEltern.SelectedIndex == 1 && _dataGridParents.SelectedRows.Count > 0));
         }
      }

      private void Control_Changed(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            // CollectChanges groups all changes raised by this control into one unit; _inAuswahlView
            // suppresses saving while values are being loaded into the controls, so loading does
            // not write back.
            using (CollectChanges.For(sender as Control)) {
               if (!_inAuswahlView) {
                  DetermineGenderFromFirstName();
               }
            }
         }
      }

      private void onStammhalter_CheckedChanged(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            // A checked box makes the current person the Stammhalter, and an unchecked box clears
            // it to null, before the dialog state is notified.
            _personService.Stammhalter = _chkWriteDataToGedcom.Checked ? _selectedPerson : null;
            NotifyState(false);
         }
      }

      private void OnDeleteRelative(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            // The question names the relative held in _relationship; _relationship must not be null when this runs.
            string message = ResourceManager.GetMessage(ResourceKeys.Anwendungsdialog.DATA_REMOVE_FOR_PERSON, _relationship.Relative.Name);
            // The relative is removed only on a Yes answer; any other answer leaves the person
            // unchanged.
            if (MessageService.ShowQuestionBox(ResourceKeys.Anwendungsdialog.DATA_REMOVE, message) == MessageResult.Yes) {
               _selectedPerson.RemoveRelative(_relationship.Relative);
               NotifyState(false);
            }
         }
      }

      private void dataGridViewRelatives_RowEnter(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            var view = sender as DataGridView;
            // Uses the first selected row of the sending grid. A sender that is not a
            // DataGridView, or a grid with no selected row, passes null, and the method navigates
            // only when a relationship is found.
            Relationship relationship = RelationshipHelper.Relationship(view != null && view.SelectedRows.Count > 0 ? view.SelectedRows[0] : null);
            bool canLeave;
            if (relationship != null && DoLeave(out canLeave)) {
               _personService.OnPersonSelected(relationship.Relative);
            }
         }
      }

      private void onBtnEvents_Click(object sender, EventArgs e) {
         // Opens the event sub-dialog on a new entry.
         new SubDialog(EventViews).NavigateNew();
      }

      private void onBtnMap_Click(object sender, EventArgs e) {
         // Opens the address sub-dialog on a new entry.
         new SubDialog(AddressViews).NavigateNew();
      }

      private void onMother_Clicked(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            bool CanLeave;
            // Navigates to the biological mother only when a person is shown, the mother is set
            // and DoLeave allows leaving.
            if (_selectedPerson != null && _selectedPerson.BiologicalMother != null && DoLeave(out CanLeave)) {
               _personService.OnPersonSelected(_selectedPerson.BiologicalMother as Person);
            }
         }
      }

      private void onFather_Clicked(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            bool CanLeave;
            if (_selectedPerson != null && _selectedPerson.BiologicalFather != null && DoLeave(out CanLeave)) {
               _personService.OnPersonSelected(_selectedPerson.BiologicalFather as Person);
            }
         }
      }

      private void onPartner_Clicked(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            bool CanLeave;
            // Navigates to the relative held in _relationship, the partnership currently shown by
            // the dialog.
            if (_relationship != null && DoLeave(out CanLeave)) {
               _personService.OnPersonSelected(_relationship.Relative);
            }
         }
      }

      private void partner_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(log)) {
            // Finds the partner whose name matches the link text of the clicked label.
            IPerson partner = GetSelectedPartner((LinkLabel) sender);
            bool canLeave;
            if (partner != null && DoLeave(out canLeave)) {
               _personService.OnPersonSelected(partner as Person);
            }
         }
      }

      private void sex_CheckedChanged(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            // Ignored while no person is loaded.
            if (_selectedPerson == null) {
               return;
            }
            // The combo holds a GeschlechtType wrapper, and its Text is converted to the Gender
            // enum stored on the person.
            var geschlecht = (GeschlechtType) _comboBoxSex.SelectedEnumWrapperValue;
            _selectedPerson.Geschlecht = Converter.ConvertFrom<Gender>(geschlecht.Text);
         }
      }

      private void onSibling_Clicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(log)) {
            bool b;
            // Navigates directly only when the person has exactly one sibling. With zero or two or
            // more siblings, or when DoLeave refuses, the online help page is shown instead.
            if (_selectedPerson != null && _selectedPerson.AllSiblings.Count == 1 && DoLeave(out b)) {
               Person p = _selectedPerson.AllSiblings[0].Relative;
               _personService.OnPersonSelected(p);
            } else {
               ShowOnlineHelp(ResourceKeys.Onlinehilfe.HTML.PERSON_SIBLING);
            }
         }
      }

      private void onChild_Clicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(log)) {
            bool b;
            // Same rule for children: exactly one child navigates to it; any other count, or a
            // refused DoLeave, shows the online help.
            if (_selectedPerson != null && _selectedPerson.Kinder.Count == 1 && DoLeave(out b)) {
               Person p = _selectedPerson.Kinder[0].Relative;
               _personService.OnPersonSelected(p);
            } else {
               ShowOnlineHelp(ResourceKeys.Onlinehilfe.HTML.PERSON_SIBLING);
            }
         }
      }

      private void partnerblock_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(log)) {
            ShowOnlineHelp(ResourceKeys.Onlinehilfe.HTML.PERSON_PARTNER_BLOCK);
         }
      }

      private void btnAssignAddress_Click(object sender, EventArgs e) {
         using (LogManager.GetTracer(log)) {
            if (_selectedPerson != null) {
               List<IPerson> personDtos = new List<IPerson>(); 
               bool b = false;
               // Only an adult is asked whether the address should also go to the children, and
               // only when at least one living child is under age; otherwise b stays
               // false.
               if (!_selectedPerson.IsUnderAge)
               {
                  // Only a child under age whose Lebt value is true counts; a child whose Lebt is
                  // null or false does not trigger the question.
                  if (_selectedPerson.Kinder.Any(r => r.Relative.IsUnderAge && r.Relative.Lebt == true))
                  {
                     MessageResult UserQuestion = MessageService.ShowQuestionBoxPlain(ResourceManager.GetLabel("action.request"), ResourceKeys.Questions.ASSIGN_ADDRESS);
                     b = UserQuestion == MessageResult.Yes;
                  }
                  
               }
               // AssignAddressToFamily fills personDtos with the persons that received the
               // address, and b tells it whether the children are to be included.
               _selectedPerson.AssignAddressToFamily(personDtos, b);

               // Each changed person is saved and its addresses redisplayed, and the file is saved
               // only once, after the loop.
               foreach (IPerson p in personDtos) {
                    _personService.SavePerson(p);
                    _locationService.DisplayPersonAddresses(p);
               }
               if (personDtos.Count> 0)
               {
                _personService.SaveToFile();
                string PersonName = string.Empty;
                // Joins the names with XString.Separator. For "Anna" and "Ben" the result is
                // "Anna", then the separator, then "Ben"; the first name gets no leading
                // separator.
                foreach (IPerson p in personDtos) {
                    if (string.IsNullOrEmpty(PersonName)) {
                        PersonName = p.Name;
                    } else {
                        PersonName += XString.Separator + p.Name;
                    }
               }
                  MessageService.ShowInfoBoxPlain(ResourceManager.GetLabel("action.request"), ResourceManager.GetMessage(ResourceKeys.Anwendungsdialog.ASSIGN_ADDRESS_COMPLETE, PersonName ));

               }
               else
               {
                  // Reached when no person received the address.
                  MessageService.ShowInfoBox("action.request", ResourceKeys.Anwendungsdialog.ASSIGN_ADDRESS_NOT_POSSIBLE);
               }
                   
            }
         }
      }

      private void detailsLocation_DragEnter(object sender, DragEventArgs e) {
         using (LogManager.GetTracer(log)) {
            // The drag data is turned into a location id. An empty Guid skips the lookup and
            // passes a null location to IsInUse.
            Guid guid = LocationDrag.DragDataToGuid(e);
            var location = guid != Guid.Empty ? _locationService.GetLocation(guid) as Location : null;
            // The Move effect is offered only when AddressViews accepts the location; otherwise
            // the drop is refused.
            e.Effect = AddressViews.IsInUse(location) ? DragDropEffects.Move : DragDropEffects.None;
         }
      }

      private void detailsLocation_DragDrop(object sender, DragEventArgs e) {
         using (LogManager.GetTracer(log)) {
            Guid guid = LocationDrag.DragDataToGuid(e);
            var location = guid != Guid.Empty ? _locationService.GetLocation(guid) as Location : null;
            if (AddressViews.IsInUse(location)) {
               AddressViews.AddAddress(location);
               NotifyState(false);
               // Opens the address sub-dialog on the last address location. With four locations,
               // Count - 1 gives index 3.
               new SubDialog(AddressViews).Navigate(_selectedPerson.AddressLocations.Count - 1);
            }
         }
      }

      /// <summary>
      /// In the contact grid, column 1 is the Valid check box and any other column is ignored. In
      /// the partner grid, the partner data is refreshed only when ActivatePartnership reports a
      /// change.
      /// </summary>
      private void dataGridView_CellContentClick(DataGridView view, DataGridViewRow row, DataGridViewCell cell, bool newValue) {
         using (LogManager.GetTracer(log)) {
            if (view == _dataGridContactdata) {
               var contact = row.DataBoundItem as IContact;
               if (contact != null) {
                  switch (cell.ColumnIndex) {
                     case 1: contact.Valid = newValue; break;
                  }
               }
            } else if (view == _dataGridPartner && RelationshipHelper.ActivatePartnership(row, _selectedPerson, newValue, view)) {
               _personBaseTypeGrandChildrenChangeState.SetPartnerData(false, _selectedPerson);
            }
         }
      }



      /// <summary>
      /// Returns the first partner relative whose Name equals the trimmed link text. It returns
      /// null when no person is loaded or no name matches, and with duplicate names the first match
      /// wins.
      /// </summary>
      private IPerson GetSelectedPartner(LinkLabel linkLabel) {
         if (_selectedPerson != null) {
            string linkText = linkLabel.Text.Trim();
            return _selectedPerson.Partner.Where(r => r.Relative != null).Select(r => r.Relative).FirstOrDefault(p => p.Name == linkText);
         }
         return null;
      }

      /// <summary>
      /// The address picture commands that need a picture to act on.
      /// </summary>
      private static IEnumerable<string> PictureCommandKeys() {
         // Five command keys that need an address picture to act on.
         return new[] { DallaNorCommandNames.RemoveAdressImage, DallaNorCommandNames.CutAdressImage, DallaNorCommandNames.CutResetImageOfAdress,
            DallaNorCommandNames.RotateImageOfAdressLeft, DallaNorCommandNames.RotateImageOfAdressRight };
      }

      private PictureContextMenu CreatePictureContextMenu() {
         // Groups the tool strip items into the picture context menu used by the address picture
         // editor.
         return new PictureContextMenu(_rotateLeftToolStripMenuItem, _rotateRightToolStripMenuItem, _selectPortraitToolStripMenuItem, _resetPortraitToolStripMenuItem, _removePortraitToolStripMenuItem, _insertPortraitToolStripMenuItem, _bringForwardToolStripMenuItem, _sendBackwardToolStripMenuItem, _zoomPortraitToolStripMenuItem, _portraitForwardToolStripMenuItem, _portraitBackwardToolStripMenuItem, _lightBoxToolStripMenuItem, _lightBoxWithoutPortraitToolStripMenuItem);
      }

      /// <summary>
      /// The flag blocks re-entry while the list is being filled, and the finally block clears it
      /// even if filling throws. Nothing happens while the dialog is not shown.
      /// </summary>
      private void FillFirstNameAutoComplete() {
         using (LogManager.GetTracer(log)) {
            if (_suspendRequestRefreshPersonView || !IsShown) {
               return;
            }
            _suspendRequestRefreshPersonView = true;
            try {
               var names = new AutoCompleteStringCollection();
               // The suggestions come from the filtered names of NameMachine.Instance.
               foreach (string name in NameMachine.Instance.NamesFiltered) {
                  names.Add(name);
               }
               _txtFirstName.AutoCompleteMode = AutoCompleteMode.Suggest;
               _txtFirstName.AutoCompleteSource = AutoCompleteSource.CustomSource;
               _txtFirstName.AutoCompleteCustomSource = names;
            } finally {
               _suspendRequestRefreshPersonView = false;
            }
         }
      }

      /// <summary>
      /// Same pattern as the first-name fill, guarded by its own flag. The last-name and
      /// maiden-name boxes get one shared collection built from all last names of the person
      /// service.
      /// </summary>
      private void FillLastNameAutoComplete() {
         using (LogManager.GetTracer(log)) {
            if (_suspendRequestRefreshPictureView || !IsShown) {
               return;
            }
            _suspendRequestRefreshPictureView = true;
            try {
               var names = new AutoCompleteStringCollection();
               foreach (string name in _personService.AlleNachnamen) {
                  names.Add(name);
               }
               _txtLastName.AutoCompleteMode = AutoCompleteMode.Suggest;
               _txtLastName.AutoCompleteSource = AutoCompleteSource.CustomSource;
               _txtLastName.AutoCompleteCustomSource = names;
               _txtMaidenName.AutoCompleteMode = AutoCompleteMode.Suggest;
               _txtMaidenName.AutoCompleteSource = AutoCompleteSource.CustomSource;
               _txtMaidenName.AutoCompleteCustomSource = names;
            } finally {
               _suspendRequestRefreshPictureView = false;
            }
         }
      }

      #endregion

      #endregion
   }
}
