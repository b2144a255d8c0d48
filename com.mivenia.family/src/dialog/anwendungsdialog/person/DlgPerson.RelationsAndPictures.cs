/*
 * Keeps the relationship, address, contact and picture areas of the person dialog in step with the
 * selected person. ShowPersonData binds every grid and state holder to _selectedPerson and then
 * calls UpdateControlStates, which selects a first row in each grid and shows delete buttons by
 * that selection. UpdateRelationButtons enables the plus and minus buttons by the person's
 * relatives. Changes to the person come back through OnPersonChanged, which redraws while person
 * events are switched off; AddRelatives suppresses that path with the "Filtering" context during a
 * batch. The picture handlers find the picture box from the clicked context menu item, pick a
 * PictureEditor for it and pass the command on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.lightbox;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dialog.anwendungsdialog.person.contactdata;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dialog.anwendungsdialog.person.relative;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dto;
using com.mivenia.family.application;
using com.mivenia.family.resources;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog;
using static com.mivenia.framework.gui.dialog.ControlState;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.gedcom;
using com.mivenia.vCards;
using com.mivenia.vCards.types;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        /// <summary>
        /// Enables the plus and minus buttons of each relation tab from the selected person's
        /// relatives. With no person, every button is voted off. Otherwise each plus button except
        /// the relations one needs at least one person in the service's list, and each minus button
        /// needs something to remove. Example: a person with a mother but no father, and a
        /// non-empty list, gets both parent buttons on; with both parents set, only the minus
        /// button stays on.
        /// </summary>
        private void UpdateRelationButtons()
        {

            using (LogManager.GetTracer(log))
            {
                // Relationship
                if (_selectedPerson == null)
                {
                    Enablement.Vote("DlgPerson", _plusMinusParents.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusParents.MinusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusPartner.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusPartner.MinusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusPartnerRelations.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusPartnerRelations.MinusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusSiblings.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusSiblings.MinusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusChildren.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusChildren.MinusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusRelations.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusRelations.MinusButton, false);
                }
                else
                {
                    // Any() runs over the service's whole person list: when it is empty there is
                    // nobody to pick, so every plus button except the relations one is off.
                    var hasAnyPerson = (_personService.PersonList.Any());

                    var parentEnable = hasAnyPerson && (_selectedPerson.BiologicalMother == null || _selectedPerson.BiologicalFather == null);
                    var parentDisable = (_selectedPerson.BiologicalMother != null || _selectedPerson.BiologicalFather != null);

                    // The partner plus and minus buttons exclude each other: with a current
                    // partner only removing is possible, without one only adding, provided the
                    // list is not empty.
                    var partnerEnable = hasAnyPerson && (_selectedPerson.CurrentPartner == null);
                    var partnerDisable = (_selectedPerson.CurrentPartner != null);

                    var sibilingsEnable = hasAnyPerson;
                    var sibilingsDisable = _selectedPerson.AllSiblings.Count > 0;

                    var childrenEnable = hasAnyPerson;
                    var childrenDisable = (_selectedPerson.Kinder.Count > 0);

                    var friendDisable = (_selectedPerson.Freunde.Any());

                    // Relationship
                    Enablement.Vote("DlgPerson", _plusMinusParents.PlusButton, parentEnable);
                    Enablement.Vote("DlgPerson", _plusMinusParents.MinusButton, parentDisable);
                    Enablement.Vote("DlgPerson", _plusMinusPartner.PlusButton, partnerEnable);
                    Enablement.Vote("DlgPerson", _plusMinusPartner.MinusButton, partnerDisable);
                    // The partner relations buttons follow the same partner flags as the partner
                    // tab.
                    Enablement.Vote("DlgPerson", _plusMinusPartnerRelations.PlusButton, partnerEnable);
                    Enablement.Vote("DlgPerson", _plusMinusPartnerRelations.MinusButton, partnerDisable);
                    Enablement.Vote("DlgPerson", _plusMinusSiblings.PlusButton, sibilingsEnable);
                    Enablement.Vote("DlgPerson", _plusMinusSiblings.MinusButton, sibilingsDisable);
                    Enablement.Vote("DlgPerson", _plusMinusChildren.PlusButton, childrenEnable);
                    Enablement.Vote("DlgPerson", _plusMinusChildren.MinusButton, childrenDisable);
                    // Adding to the relations tab is always allowed; removing needs at least one
                    // entry in Freunde.
                    Enablement.Vote("DlgPerson", _plusMinusRelations.PlusButton, true);
                    Enablement.Vote("DlgPerson", _plusMinusRelations.MinusButton, friendDisable);
                }
            }
        }

        // IPersonCommand members
        public void Rebind()
        {
            using (LogManager.GetTracer(log))
            {
                // Only raises the flag; this call refreshes nothing by itself.
                _suspendRequestRefreshEventView = true;
            }
        }


        /// <summary>
        /// Handler for PersonChanged of the shown person; it redisplays the person that raised the
        /// event.
        /// </summary>
        private void OnPersonChanged(IPerson person)
        {
            // AddRelatives defines the "Filtering" context around its batch of additions, so
            // changes made there are not redisplayed one by one here.
            if (SimpleContext.InContextOf("Filtering")) return;
            using (LogManager.GetTracer(log))
            {
                // Person events are switched off for the duration of the refresh, and the handler
                // is detached from this person, so that changes made while refreshing cannot call
                // back into this method recursively. The previous value of EventsEnabled is
                // restored when the scope ends. The user's edits stay recorded, so leaving still asks to save them.
                using (Scope.KeepProperty(typeof(Person), "Settings.EventsEnabled"))
                {
                    Person.Settings.EventsEnabled = false;
                    // Only a Person instance is re-subscribed and redisplayed; any other IPerson
                    // is ignored.
                    Person p = person as Person;
                    if (p != null)
                    {
                        p.PersonChanged -= OnPersonChanged;
                        SetPerson(p, false, false);
                        p.PersonChanged += OnPersonChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Binds all views of the dialog to _selectedPerson and does nothing when no person is
        /// selected. When initial is true, the state holders are set up for the person; when it is
        /// false the views are refreshed, as AddAddress and DeleteAddress do after an edit.
        /// </summary>
        private void ShowPersonData(bool initial)
        {
            using (LogManager.GetTracer(log))
            {
                if (_selectedPerson == null)
                    return;

                // A first display attaches the picture state to the person as its provider; a
                // refresh only reloads the current image.
                if (initial)
                {
                    _pictureChangeState.SetProvider(_selectedPerson);
                }
                else
                {
                    _pictureChangeState.RefreshImage();
                }
                // The context menu and the picture commands are set on every refresh, as on every change of the portrait.
                SetImageControls(_selectedPerson);
                _relationChangeState.SetRelationship(initial, _selectedPerson, _personService);
                _addressBaseTypeAddressesChangeState.SetAddresses(initial, _selectedPerson);
                _personBaseTypeDetailChangeState.SetContactData(initial, _selectedPerson);
                // the contacts grid edits the person's own list (Mono's BindingSource finds no list through a data member)
                _bsContactDatas.DataSource = new ContactDataList(_selectedPerson.ContactData);
                _personBaseTypeGrandChildrenChangeState.SetPartnerData(initial, _selectedPerson);
                // The parents, children and siblings tabs show the lists their designer bindings name (Eltern, Kinder, Geschwister).
                _dataGridParents.DataSource = SortableBindingList<Relationship>.GetList(_selectedPerson.Eltern);
                _dataGridRelationen.DataSource = SortableBindingList<Relationship>.GetList(_selectedPerson.Vorfahren);
                _dataGridPartnerRelations.DataSource = SortableBindingList<Relationship>.GetList(_selectedPerson.Nachkommen);
                _dataGridPartner.DataSource = SortableBindingList<PartnerRelationship>.GetList(_selectedPerson.Partner);
                _dataGridSiblings.DataSource = SortableBindingList<Relationship>.GetList(_selectedPerson.AllSiblings);

                // Events are shown through a PersonDto wrapper and sorted by date ascending right
                // after binding, so the grid starts in date order whatever order the DTO lists
                // them in.
                _dataGridViewEvent.DataSource = SortableBindingList<IPersonEventDto>.GetList(new PersonDto(_selectedPerson).PersonEvents);
                _dataGridViewEvent.Sort(_colEventDate, ListSortDirection.Ascending);
                _dataGridKinder.DataSource = SortableBindingList<Relationship>.GetList(_selectedPerson.Kinder);

                _dataGridMedien.DataSource = SortableBindingList<IPersonAddressDto>.GetList(new PersonDto(_selectedPerson).Addresses);
                // The handler is detached while Checked is set from IsRootPerson, so loading the
                // person does not run onStammhalter_CheckedChanged as if the user had clicked. It
                // is attached again right after.
                _chkWriteDataToGedcom.CheckedChanged -= onStammhalter_CheckedChanged;
                _chkWriteDataToGedcom.Checked = _selectedPerson.IsRootPerson;
                _chkWriteDataToGedcom.CheckedChanged += onStammhalter_CheckedChanged;
                // Must come after the DataSource assignments, because it selects first rows and
                // votes on delete buttons from the grids' current rows.
                UpdateControlStates();

                // The relationship label describes the person relative to the service's
                // Stammhalter.
                _lblRelationshipInfo.Text = new RoleOfPerson(ResourceManager, _selectedPerson, _personService.Stammhalter).Describe();

                UpdateEventDateVisibility(true, _lblGeburtstag, _dtGeburtstag, false);
                UpdateEventDateVisibility(false, _lblTodestag, _dtTodestag, !initial);
            }
        }

        /// <summary>
        /// Selects the first row of a grid that has rows but no selection; a grid without rows, or
        /// with a row already selected, is left as it is. The loop either returns after selecting
        /// row 0 or skips every iteration because a selection exists.
        /// </summary>
        private static void SelectFirstRow(DataGridView grid)
        {
            var numberOfRows = grid.Rows.Count;
            for (var i = 0; i < numberOfRows; i++)
            {
                if (grid.SelectedRows.Count != 0) continue;
                grid.Rows[0].Selected = true;
                return;
            }
        }
        /// <summary>
        /// Renews visibility votes after the data changed. It reads _selectedPerson without a null
        /// check, so a person must be selected. Example: a partner grid with two rows gets row 0
        /// selected by SelectFirstRow, so the partner-relation delete button is voted visible; an
        /// empty grid hides it.
        /// </summary>
        private void UpdateControlStates()
        {
            OnAfterEventDisplayed();
            UpdateAddressState();
            // The call name label and the further first names label are shown only when an
            // explicit call name is set.
            if (string.IsNullOrEmpty(_selectedPerson.ExpliziterRufname))
            {
                Visibility.Vote("DlgPerson", _lblRufname, false);
                Visibility.Vote("DlgPerson", _lblWeiterVornamen, false);
            }
            else
            {
                Visibility.Vote("DlgPerson", _lblRufname, true);
                Visibility.Vote("DlgPerson", _lblWeiterVornamen, true);
            }
            SelectFirstRow(_dataGridSiblings);
            SelectFirstRow(_dataGridParents);
            SelectFirstRow(_dataGridPartner);
            SelectFirstRow(_dataGridViewEvent);
            SelectFirstRow(_dataGridKinder);
            SelectFirstRow(_dataGridMedien);
            SelectFirstRow(_dataGridContactdata);
            Visibility.Vote("DlgPerson", _btnDeletePartnerRelation, (_dataGridPartner.SelectedRows.Count > 0));
            Visibility.Vote("DlgPerson", _btnDeleteMiscRelationship, (_dataGridSiblings.SelectedRows.Count > 0));
            Visibility.Vote("DlgPerson", _btnDeleteEvent, (_dataGridViewEvent.SelectedRows.Count > 0));
            Visibility.Vote("DlgPerson", _btnDeleteRelation, (_dataGridKinder.SelectedRows.Count > 0));
            Visibility.Vote("DlgPerson", _btnDeleteMedia, (_dataGridMedien.SelectedRows.Count > 0));
            Visibility.Vote("DlgPerson", _btnDeleteContactdata, (_dataGridContactdata.SelectedRows.Count > 0));
        }
        /// <summary>
        /// Opens the person bound to the first selected row of _dataGridKinder, but only after
        /// DoLeave agrees to leave the current one. Rows not bound to a Person do nothing.
        /// </summary>
        private void OnFriendsDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {

                if (_dataGridKinder.SelectedRows.Count == 0)
                    return;

                var friend = _dataGridKinder.SelectedRows[0].DataBoundItem as Person;
                if (friend == null)
                    return;
                // The out value of DoLeave is discarded; only its return value decides whether the
                // selection changes.
                if (DoLeave(out _))
                    _personService.OnPersonSelected(friend);
            }
        }

        /// <summary>
        /// All relation grids share the one lazily built relations menu; the handlers differ only
        /// in the grid they pass.
        /// </summary>
        private void OnDirektRelationsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, _dataGridSiblings, _relationsContextMenu);
        }

        private void OnOpenRelationsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, _dataGridParents, _relationsContextMenu);
        }

        private void OnPartnerRelationsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, _dataGridPartner, _relationsContextMenu);
        }

        private void OnFriendsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, _dataGridKinder, _relationsContextMenu);
        }

        private void OnForeRelationsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, _dataGridRelationen, _relationsContextMenu);
        }

        private void OnChildRelationsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, _dataGridPartnerRelations, _relationsContextMenu);
        }

        /// <summary>
        /// Backing field of _relationsContextMenu; it stays null until the menu is first needed,
        /// and the item labels are read from ResourceManager at that moment.
        /// </summary>
        private ContextMenuStrip _relationsMenu;

        /// <summary>
        /// The menu of a relation row: open the relative or remove the relationship.
        /// </summary>
        private ContextMenuStrip _relationsContextMenu => _relationsMenu ?? (_relationsMenu = new ContextMenuStrip
        {
            Items =
            {
                new ToolStripMenuItem(ResourceManager.GetLabel("OpenRelative"), null, onPartner_Clicked),
                new ToolStripMenuItem(ResourceManager.GetLabel(ResourceKeys.Anwendungsdialog.DATA_REMOVE), null, OnDeleteRelative)
            }
        });

        /// <summary>
        /// On a right click over a data row, stores that row's relationship in _relationship and
        /// then opens the menu, so the stored value belongs to the row under the mouse.
        /// </summary>
        private void ShowRelationMenu(MouseEventArgs e, DataGridView dgv, ToolStripDropDown menuStrip)
        {
            using (LogManager.GetTracer(log))
            {
                if (e.Button != MouseButtons.Right)
                    return;

                var ptLocation = new Point(e.X, e.Y);

                // HitTest gives RowIndex -1 for headers and empty space, so clicks there open no
                // menu.
                var ri = dgv.HitTest(e.X, e.Y);
                var index = ri.RowIndex;

                if (index >= 0 && index < dgv.Rows.Count)
                {
                    var relationship = RelationshipHelper.Relationship(dgv.Rows[index]);
                    // A row without a relationship opens no menu and leaves _relationship
                    // unchanged.
                    if (relationship == null) return;

                    _relationship = relationship;
                    // The point is relative to the grid, so the menu opens at the mouse position.
                    menuStrip.Show(dgv, ptLocation);
                }
            }
        }

        /// <summary>
        /// Switches to the location dialog for the shown address, but only when that address is a
        /// Location and DoLeave allows leaving the person.
        /// </summary>
        private void OnShowAddressLocation(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                var address = AddressViews.DetailsAddress;
                var location = address != null ? address.Address as Location : null;

                if (location != null && DoLeave(out _))
                {
                    // The location is selected in the location service before the dialog switch
                    // and is also passed along as context.
                    _locationService.OnLocationSelected(location);
                    DialogwechselWithContext("location", location);
                }
            }
        }

        /// <summary>
        /// Each address command wraps AddressViews in a new SubDialog; no SubDialog is kept between
        /// calls.
        /// </summary>
        private void OnEditAddress(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                new SubDialog(AddressViews).ShowEditDetails();
            }
        }

        private void OnNextAddress(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                new SubDialog(AddressViews).NavigateNext();
            }
        }

        private void OnPreviousAddress(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                new SubDialog(AddressViews).NavigatePrev();
            }
        }

        /// <summary>
        /// Lets the user pick an address, redraws the person and the map commands, then moves to
        /// the last entry of AddressLocations. With three addresses, for example, that is
        /// Navigate(2).
        /// </summary>
        private void AddAddress()
        {
            using (LogManager.GetTracer(log))
            {
                AddressViews.SelectAddress();
                ShowPersonData(false);
                UpdateMapCommands();
                new SubDialog(AddressViews).Navigate(_selectedPerson.AddressLocations.Count - 1);
            }
        }

        private void DeleteAddress()
        {
            using (LogManager.GetTracer(log))
            {
                // The redisplay and the move to the first address happen only when DeletAddress
                // reports a deletion.
                if (AddressViews.DeletAddress())
                {
                    ShowPersonData(false);
                    UpdateMapCommands();
                    new SubDialog(AddressViews).Navigate(0);
                }
            }
        }

        /// <summary>
        /// Adds a contact of the type chosen in DlgAddContact, with an empty value. Cancelling the
        /// dialog yields null and adds nothing.
        /// </summary>
        private void AddContact()
        {
            using (LogManager.GetTracer(log))
            {
                TypeOfContact typeOfContact;
                var contact = DlgAddContact.GetTypeOfContact(out typeOfContact) ?
                    Contact.Create(typeOfContact, string.Empty) : null;

                if (contact != null)
                {
                    contact.Valid = true;
                    // The contact is added to the list directly rather than through the grid, so
                    // the grid is then told that its rows changed.
                    _selectedPerson.ContactData.Add(contact);
                    _dataGridContactdata.OnRowsAddedOrRemoved();
                }
            }
        }

        /// <summary>
        /// Saves the shown person as a vCard file (Kontakte tab, "VCARD Export"): names, gender, birthday,
        /// occupation, note, portrait, addresses, phones and e-mail addresses, as the vCard import reads them.
        /// </summary>
        private void OnVCardExportLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (_selectedPerson == null)
                    return;

                // The file name defaults to the person's Name plus .vcf; cancelling the save
                // dialog writes nothing.
                using (var fileDialog = new SaveFileDialog { DefaultExt = "vcf", FileName = _selectedPerson.Name + ".vcf" })
                {
                    if (fileDialog.ShowDialog() != DialogResult.OK)
                        return;

                    // Gender maps Female to da, Male to hr and any other value to unk; the
                    // birthday is taken from a PersonDto of the person.
                    var card = new BusinessCard
                    {
                        Rufname = _selectedPerson.Rufname,
                        Nachname = _selectedPerson.Nachname,
                        NamensVorsatz = _selectedPerson.NamensVorsatz,
                        NamensZusatz = _selectedPerson.NamensZusatz,
                        Spitzname = _selectedPerson.Spitzname,
                        Occupaton = _selectedPerson.OccupationOne,
                        Geschlecht = _selectedPerson.Geschlecht == Gender.Female ? VCardGender.da : _selectedPerson.Geschlecht == Gender.Male ? VCardGender.hr : VCardGender.unk,
                        Birtdate = new PersonDto(_selectedPerson).Geburtstag
                    };
                    if (!string.IsNullOrEmpty(_selectedPerson.Note))
                        card.Notes.Add(new BusinessCard.Note { Text = _selectedPerson.Note });
                    // the portrait is the first of the person's pictures
                    var portrait = _selectedPerson.PhotoPathes.Select(locator => _personService.PictureService.LookupImage(locator)).FirstOrDefault();
                    // Select is lazy, so only the first picture locator is looked up. No pictures,
                    // a null lookup result or a missing file leave the card without a photo.
                    if (portrait != null && File.Exists(portrait.FileName))
                        card.AddPhoto(File.ReadAllBytes(portrait.FileName));
                    // Address locations are resolved through the location service by their
                    // LocationId; ids with no location are skipped.
                    foreach (var address in _selectedPerson.AddressLocations.Select(a => _locationService.GetLocation(a.LocationId)).Where(l => l != null))
                        card.Addresses.Add(new BusinessCard.Address { Street = address.StreetHnr, PostalCode = address.PostCode, City = address.City, Country = address.Country });
                    // Email contacts become e-mail entries and websites are left out. Every other
                    // type becomes a phone, flagged cellular for MobilePhone and fax for Telefax;
                    // a Telefax entry, for example, gives IsFax true and IsCellular false.
                    foreach (var contact in _selectedPerson.ContactData)
                    {
                        if (contact.Type == TypeOfContact.Email)
                            card.Emails.Add(new BusinessCard.Email { Address = contact.Display });
                        else if (contact.Type != TypeOfContact.Website)
                            card.Phones.Add(new BusinessCard.Phone { FullNumber = contact.Display, IsCellular = contact.Type == TypeOfContact.MobilePhone, IsFax = contact.Type == TypeOfContact.Telefax });
                    }
                    card.Write(fileDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Adds the relatives picked in DlgAddRelative to the selected person. role is passed by
        /// ref so the dialog can set it: a null role adds the person as a friend, any other adds a
        /// relative with that role. The "Filtering" context and the disabled person events keep
        /// OnPersonChanged from redrawing after each addition. UpdatePerson then runs once, and
        /// only if at least one relative was added; an empty selection changes nothing.
        /// </summary>
        private void AddRelatives()
        {
            using (LogManager.GetTracer(log))
            {
                var changed = false;
                RoleOfRelationship role = null;
                using (SimpleContext.Define("Filtering"))
                {
                    using (Scope.KeepProperty(typeof(Person), "Settings.EventsEnabled"))
                    {
                        Person.Settings.EventsEnabled = false;
                        foreach (var relative in DlgAddRelative.SelectRelatives(_selectedPerson, ref role))
                        {
                            if (role == null)
                                _selectedPerson.AddFriend(relative);
                            else
                                _selectedPerson.AddRelative(relative, role);
                            changed = true;
                        }
                    }
                }
                if (changed)
                    _personService.UpdatePerson(_selectedPerson);
            }
        }

        /// <summary>
        /// Selects the sub panel named in the dialog switch context and renews the control states
        /// for it.
        /// </summary>
        private void OnShowCurrentPanel(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                SelectSubPanel(DialogSwitchContext.SubPanel);
                UpdateControlStates();
            }
        }

        /// <summary>
        /// Double-clicking a website contact opens its displayed address through
        /// DialogNavigationHelper; other contact types do nothing.
        /// </summary>
        private void OnContactDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                if (_dataGridContactdata.SelectedRows.Count == 0)
                    return;

                var contact = _dataGridContactdata.SelectedRows[0].DataBoundItem as IContact;
                if (contact == null)
                    return;
                if (contact.Type == TypeOfContact.Website)
                    DialogNavigationHelper.NavigateToUrl(contact.Display);
            }
        }

        /// <summary>
        /// The person picture commands that need a picture to act on.
        /// </summary>
        private static IEnumerable<string> PictureCommandIds()
        {
            return new[] { DallaNorCommandNames.RemovePersonImage, DallaNorCommandNames.CutPersonImage, DallaNorCommandNames.ResetPersonImage,
                DallaNorCommandNames.RotatePersonImageLeft, DallaNorCommandNames.RotatePersonImageRight };
        }

        private static PictureBox GetPictureBox(ToolStripItem menuItem)
        {
            using (LogManager.GetTracer(log))
            {
                // The picture box is found through the context menu that owns the item. If the
                // item or the menu is missing, or neither the menu's source nor the picture box
                // kept in its Tag is a PictureBox, the result is null.
                var strip = menuItem?.GetCurrentParent() as ContextMenuStrip;
                return strip?.SourceControl as PictureBox ?? strip?.Tag as PictureBox;
            }
        }

        /// <summary>
        /// Builds a new editor for the picture box on each call and passes it the change state of
        /// that box. The event and address editors need their detail view to hold an entry. In any
        /// other case, including any other box, NullEditor is returned instead of null, and the
        /// handlers below call it without a check.
        /// </summary>
        private PictureEditor GetPictureEditor(PictureBox pictureBox)
        {
            using (LogManager.GetTracer(log))
            {
                if (pictureBox == _pictureBoxPerson)
                {
                    return new PersonPictureEditor(_pictureChangeState, _selectedPerson, MessageService, ResourceManager);
                }
                if (pictureBox == _pbEventImage && EventViews.DetailsEvent.IsNotNull)
                {
                    return new EventPictureEditor(_eventPictureChangeState, EventViews.DetailsEvent.PersonEvent,
                        MessageService, ResourceManager);
                }
                if (pictureBox == _pbPersonMedia && AddressViews.DetailsAddress.IsNotNull)
                {
                    return new AddressPictureEditor(_addressPictureChangeState, AddressViews.DetailsAddress.Address,
                        MessageService, ResourceManager);
                }
                return PictureEditor.NullEditor();
            }
        }

        /// <summary>
        /// The command string names the container: "person" for the portrait, "address" for the
        /// media box, and "event" for any other box, null included. Senders other than the two
        /// rotate menu items do nothing.
        /// </summary>
        private void OnRotateImage(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                var command = pictureBox == _pictureBoxPerson
                    ? "person"
                    : pictureBox == _pbPersonMedia
                        ? "address"
                        : "event";
                if (sender == _rotateRightToolStripMenuItem)
                {
                    GetPictureEditor(pictureBox).RotateImageRight(command);
                }
                else if (sender == _rotateLeftToolStripMenuItem)
                {
                    GetPictureEditor(pictureBox).RotateImageLeft(command);
                }
            }
        }

        /// <summary>
        /// Returns the location a picture box belongs to: the shown address for the media box, or
        /// the event's location for the event box when the event has one. Otherwise it returns
        /// null, so the portrait box never has a location.
        /// </summary>
        private ILocation GetLocationOfPicture(PictureBox pictureBox)
        {
            if (pictureBox == _pbPersonMedia && AddressViews.DetailsAddress.IsNotNull) return AddressViews.DetailsAddress.Address;
            // DetailsEvent is checked both for null and with IsNotNull before its location is
            // used.
            if ((pictureBox == _pbEventImage) && (_viewEvents.DetailsEvent != null))
            {
                if (_viewEvents.DetailsEvent.IsNotNull && _viewEvents.DetailsEvent.WithLocation)
                    return _locationService.GetLocation(_viewEvents.DetailsEvent.PersonEvent.LocationId);
            }
            return null;
        }

        /// <summary>
        /// Collects the .jpg images the location service finds for the picture's location and adds
        /// the chosen one to the box's editor. A box without a location does nothing.
        /// </summary>
        private void OnPreselectPicture(object sender, EventArgs e)
        {
            var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
            var location = GetLocationOfPicture(pictureBox);
            if (location == null)
                return;
            var pictureEditor = GetPictureEditor(pictureBox);
            var inspectedImages = new List<string>();
            string selected = null;
            var added = false;
            try
            {
                // The sand timer shows only while the images are gathered; it is disposed before
                // any message box or light box opens.
                using (var suspender = Suspender.ShowSandTimer(this))
                {
                    inspectedImages.AddRange(_locationService.GetImagesForLocation(location)
                        .Where(pathname => pathname.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase))
                        .Distinct());
                }
                if (inspectedImages.Count == 0)
                {
                    DialogBase.MessageService.ShowInfoBoxPlain("Pictures",
                        "No pictures found for this location.");
                    return;
                }
                // A single image is taken without asking. With two or more, the light box lets the
                // user choose, and an empty choice ends without adding anything.
                selected = inspectedImages.Count == 1
                    ? inspectedImages[0]
                    : DlgLightBox.SelectSingleImage(inspectedImages.ToArray());
                if (string.IsNullOrEmpty(selected))
                    return;
                // added is set only after AddPicture returns, so a failure there leaves it false.
                pictureEditor.AddPicture(selected, true);
                added = true;
            }
            catch (Exception exc)
            {
                // Errors are logged with their message and reported in a plain error box; they are
                // not rethrown.
                log.Warn("At preselection of picture: " + exc.Message);
                DialogBase.MessageService.ShowErrorBoxPlain("Pictures",
                    "The picture could not be preselected.");
            }
            finally
            {
                // Runs on every exit path, including the early returns. Every gathered image is
                // deleted except the selected one, and that one is kept only if it was added; when
                // nothing was added, all are deleted. Files that cannot be deleted are skipped
                // without notice.
                foreach (var obsolet in inspectedImages.Where(image => image != selected || !added))
                {
                    try
                    {
                        File.Delete(obsolet);
                    }
                    catch (IOException) { }
                    catch (UnauthorizedAccessException) { }
                }
            }
        }

        /// <summary>
        /// Chooses how new images are looked up from the picture box: portrait, event or address
        /// lookup, each given the provider cast to its own type. An unknown box only logs a
        /// warning.
        /// </summary>
        private void OnChangePicture(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                Func<IImageProvider, IMessageService, ILookupImages> factory = null;
                if (pictureBox == _pictureBoxPerson)
                {
                    factory = (provider, service) => new LookupPortrait(provider as IPerson, service);
                }
                else if (pictureBox == _pbEventImage)
                {
                    factory = (provider, service) => new LookupEvent(provider as IPersonEvent, service);
                }
                else if (pictureBox == _pbPersonMedia)
                {
                    factory = (provider, service) => new LookupAddressImages(provider, service);
                }
                if (factory != null)
                {
                    GetPictureEditor(pictureBox).SelectNewImage(factory);
                    return;
                }
                log.Warn("Not implemented picture container in ChangePicture()");
            }
        }

        /// <summary>
        /// Like the other picture commands, this resolves the box and the editor on every click;
        /// without a matching box, the NullEditor receives the call.
        /// </summary>
        private void OnBringToFront(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).BringToFront();
            }
        }

        private void OnBringToBack(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).BringToBack();
            }
        }

        private void OnFirstImage(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).GotoImage("first", false);
            }
        }

        private void OnLastImage(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).GotoImage("last", true);
            }
        }

        private void OnShowLightBox(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                // The light box gets the person service's picture service, whichever box was
                // clicked.
                GetPictureEditor(pictureBox).ShowLightBox(_personService.PictureService);
            }
        }

        private void OnZoomImage(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).ImageZoom("RF Zoom 20");
            }
        }

        private void OnCutImageToSize(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                // Cut to size passes the box's JPEG identifier; any box other than the portrait or
                // the address box uses the general one.
                var command = pictureBox == _pictureBoxPerson
                    ? "Ident_Person_Jpeg"
                    : pictureBox == _pbPersonMedia
                        ? "Ident_Address_Jpeg"
                        : "Ident_General_Jpeg";
                GetPictureEditor(pictureBox).ImageCutToSize(command);
            }
        }
    }
}
