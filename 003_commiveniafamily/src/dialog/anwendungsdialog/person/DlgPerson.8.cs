using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.core;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.location.service.interfaces;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.@event;
using com.mivenia.family.businessobjects.person.@event.legacy;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.service.interfaces;
using com.mivenia.family.businessobjects.person.settings;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.service.interfaces;
using com.mivenia.family.businessobjects.settings;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.@event;
using com.mivenia.family.dialog.anwendungsdialog.lightbox;
using com.mivenia.family.dialog.anwendungsdialog.mergeduplicates.relative;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dialog.anwendungsdialog.person.address;
using com.mivenia.family.dialog.anwendungsdialog.person.association;
using com.mivenia.family.dialog.anwendungsdialog.person.content;
using com.mivenia.family.dialog.anwendungsdialog.person.contactdata;
using com.mivenia.family.dialog.anwendungsdialog.person.partner;
using com.mivenia.family.dialog.anwendungsdialog.person.partner.relationship;
using com.mivenia.family.dialog.anwendungsdialog.person.relative;
using com.mivenia.family.dialog.anwendungsdialog.person.relative.positioning;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dialog.command;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.dto.utility;
using com.mivenia.family.Enumerations;
using com.mivenia.family.primaries;
using com.mivenia.family.repository.person.interfaces;
using com.mivenia.family.service.picdb;
using com.mivenia.framework.authorization;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.diagnostic;
using com.mivenia.framework.common.errors;
using com.mivenia.framework.common.extensions;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.anmeldung;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.dialog.bausteine.dp;
using com.mivenia.framework.gui.dialog.ControlState;
using com.mivenia.framework.gui.dialog.request;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.MessageService.Plain;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.framework.serialization;
using com.mivenia.framework.serialization.interfaces;
using com.mivenia.framework.services;
using com.mivenia.framework.states.interfaces;
using com.mivenia.Family.Enumerations;
using com.mivenia.flow.client;
using com.mivenia.flow.client.dependency;
using com.mivenia.flow.client.representation;
using com.mivenia.gedcom;
using com.mivenia.resources.svg;
using Lassalle.Flow;
using Lassalle.Flow.Layout.Tree;
using mivenia.framework.compression;
using miveniaGedcom;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        private void UpdateRelationButtons()
        {

            using (LogManager.GetTracer(_tracer))
            {
                // Relationship
                if (_person == null)
                {
                    Enablement.Vote("DlgPerson", _plusMinusParents.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusParents.MinusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusPartner.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusPartner.MinusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusPartnerRelationship.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusPartnerRelationship.MinusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusSiblings.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusSiblings.MinusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusChildren.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusChildren.MinusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusFriends.PlusButton, false);
                    Enablement.Vote("DlgPerson", _plusMinusFriends.MinusButton, false);
                }
                else
                {
                    // Apart from friends, no plus button is enabled when the service holds no
                    // persons. Adding a friend is always allowed once a person is loaded.
                    var hasAnyPerson = (_personService.PersonList.Any());

                    // Adding parents is allowed only while at least one biological parent is
                    // missing, and removing them only while at least one is set. Both buttons can
                    // therefore be enabled when exactly one parent is known.
                    var parentEnable = hasAnyPerson && (_person.BiologicalMother == null || _person.BiologicalFather == null);
                    var parentDisable = (_person.BiologicalMother != null || _person.BiologicalFather != null);

                    // The partner buttons and the partner-relationship buttons share the same
                    // votes, and both depend only on CurrentPartner.
                    var partnerEnable = hasAnyPerson && (_person.CurrentPartner == null);
                    var partnerDisable = (_person.CurrentPartner != null);

                    var sibilingsEnable = hasAnyPerson;
                    var sibilingsDisable = _person.AllSiblings.Count > 0;

                    var childrenEnable = hasAnyPerson;
                    var childrenDisable = (_person.Kinder.Count > 0);

                    var friendDisable = (_person.Freunde.Any());

                    // Relationship
                    Enablement.Vote("DlgPerson", _plusMinusParents.PlusButton, parentEnable);
                    Enablement.Vote("DlgPerson", _plusMinusParents.MinusButton, parentDisable);
                    Enablement.Vote("DlgPerson", _plusMinusPartner.PlusButton, partnerEnable);
                    Enablement.Vote("DlgPerson", _plusMinusPartner.MinusButton, partnerDisable);
                    Enablement.Vote("DlgPerson", _plusMinusPartnerRelationship.PlusButton, partnerEnable);
                    Enablement.Vote("DlgPerson", _plusMinusPartnerRelationship.MinusButton, partnerDisable);
                    Enablement.Vote("DlgPerson", _plusMinusSiblings.PlusButton, sibilingsEnable);
                    Enablement.Vote("DlgPerson", _plusMinusSiblings.MinusButton, sibilingsDisable);
                    Enablement.Vote("DlgPerson", _plusMinusChildren.PlusButton, childrenEnable);
                    Enablement.Vote("DlgPerson", _plusMinusChildren.MinusButton, childrenDisable);
                    Enablement.Vote("DlgPerson", _plusMinusFriends.PlusButton, true);
                    Enablement.Vote("DlgPerson", _plusMinusFriends.MinusButton, friendDisable);
                }
            }
        }

        // IPersonCommand members
        public void Rebind()
        {
            using (LogManager.GetTracer(_tracer))
            {
                // The rebind is only flagged here; the actual rebinding happens elsewhere when the
                // flag is checked.
                _rebindPending = true;
            }
        }


        private void OnPersonChanged(IPerson person)
        {
            // Changes raised while AddRelatives runs inside the "Filtering" context are ignored
            // here, so the dialog does not refresh once for every relative that is added.
            if (SimpleContext.InContextOf("Filtering")) return;
            using (LogManager.GetTracer(_tracer))
            {
                // Person events are switched off for the duration of the refresh, and the handler
                // is detached from this person, so that changes made while refreshing cannot call
                // back into this method recursively. The previous value of EventsEnabled is
                // restored when the scope ends.
                using (Scope.KeepProperty(typeof(Person), "EventsEnabled"))
                {
                    Person.Settings.EventsEnabled = false;
                    Person p = person as Person;
                    if (p != null)
                    {
                        p.PersonChanged -= OnPersonChanged;
                        RefreshPerson(p, false, false);
                        p.PersonChanged += OnPersonChanged;
                    }
                }
            }
        }

        private void ShowPersonData(bool initial)
        {
            using (LogManager.GetTracer(_tracer))
            {
                if (_person == null)
                    return;

                if (initial)
                {
                    _personImage.SetProvider(_person);
                }
                else
                {
                    _personImage.RefreshImage();
                }
                // The context menu is rebuilt on every refresh, and the picture commands are
                // enabled only when the person has at least one photo path. With no photos, all of
                // the commands returned by PictureCommandIds are disabled.
                GetPictureEditor(_personPictureBox).ConfigureContextMenu(PictureContextMenu(), ResourceManager);
                var onePictureExists = _person.PhotoPathes.Any();
                foreach (var commandId in PictureCommandIds())
                {
                    GetCommand(commandId).Status = onePictureExists ? CommandStatus.Enabled : CommandStatus.Disabled;
                }
                _relationshipPanel.SetRelationship(initial, _person, _personService);
                _addressPanel.SetAddresses(initial, _person);
                _contactDataPanel.SetContactData(initial, _person);
                _partnerDataPanel.SetPartnerData(initial, _person);
                OpenRelationsDataGridView.DataSource = SortableBindingList<Relationship>.GetList(_person.NaheVerwandte);
                ForeRelationsDataGridView.DataSource = SortableBindingList<Relationship>.GetList(_person.Vorfahren);
                ChildRelationsDataGridView.DataSource = SortableBindingList<Relationship>.GetList(_person.Nachkommen);
                PartnerRelationsDataGridView.DataSource = SortableBindingList<PartnerRelationship>.GetList(_person.Partner);
                DirektRelationsDataGridView.DataSource = SortableBindingList<Relationship>.GetList(_person.DirekteVerwandte);

                EventGridView.DataSource = SortableBindingList<IPersonEventDto>.GetList(new PersonDto(_person).PersonEvents);
                // Events are always shown sorted by start date in ascending order, whatever sort
                // the grid had before.
                EventGridView.Sort(StartDateColumn, ListSortDirection.Ascending);
                FriendsDataGridView.DataSource = SortableBindingList<Person>.GetList(_person.Freunde.ConvertAll(p => p as Person));

                AddressGridview.DataSource = SortableBindingList<IPersonAddressDto>.GetList(new PersonDto(_person).Addresses);
                // The handler is detached while Checked is set from the model, so loading the
                // root-person flag is not treated as a change made by the user.
                GedcomRoot.CheckedChanged -= OnGedcomRootCheckedChanged;
                GedcomRoot.Checked = _person.IsRootPerson;
                GedcomRoot.CheckedChanged += OnGedcomRootCheckedChanged;
                UpdateControlStates();

                // The description of the relation is recalculated relative to the service's
                // Stammhalter every time the data is shown.
                _lblPresumtiveRelation.Text = new RoleOfPerson(ResourceManager, _person, _personService.Stammhalter).Describe();

                ShowDate(true, _lblGeburtstag, _dtGeburtstag, false);
                // On the first display the death date is passed false and on later refreshes true,
                // while the birth date always gets false.
                ShowDate(false, _lblTodestag, _dtTodestag, !initial);
            }
        }

        /// <summary>
        /// Selects the first row only when the grid has rows and none is selected yet. An existing
        /// selection is kept, and an empty grid is left alone.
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
        private void UpdateControlStates()
        {
            UpdateEventControlStates();
            UpdateAddressControlStates();
            // The call-name labels are shown only when an explicit call name is set.
            if (string.IsNullOrEmpty(_person.ExpliziterRufname))
            {
                Visibility.Vote("DlgPerson", _lblRufname, false);
                Visibility.Vote("DlgPerson", _lblWeiterVornamen, false);
            }
            else
            {
                Visibility.Vote("DlgPerson", _lblRufname, true);
                Visibility.Vote("DlgPerson", _lblWeiterVornamen, true);
            }
            SelectFirstRow(DirektRelationsDataGridView);
            SelectFirstRow(OpenRelationsDataGridView);
            SelectFirstRow(PartnerRelationsDataGridView);
            SelectFirstRow(EventGridView);
            SelectFirstRow(FriendsDataGridView);
            SelectFirstRow(AddressGridview);
            SelectFirstRow(EditContactDataGridView);
            // The edit and delete buttons are visible only when their grid has a selected row
            // after SelectFirstRow has run, which in practice means the grid is not empty.
            Visibility.Vote("DlgPerson", _btnPartnerEdit, (PartnerRelationsDataGridView.SelectedRows.Count > 0));
            Visibility.Vote("DlgPerson", _btnDirektRelationsEdit, (DirektRelationsDataGridView.SelectedRows.Count > 0));
            Visibility.Vote("DlgPerson", _btnEventEdit, (EventGridView.SelectedRows.Count > 0));
            Visibility.Vote("DlgPerson", _btnFriendsEdit, (FriendsDataGridView.SelectedRows.Count > 0));
            Visibility.Vote("DlgPerson", _btnAddressEdit, (AddressGridview.SelectedRows.Count > 0));
            Visibility.Vote("DlgPerson", _btnContactDelete, (EditContactDataGridView.SelectedRows.Count > 0));
        }
        private void OnFriendsDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {

                if (FriendsDataGridView.SelectedRows.Count == 0)
                    return;

                var friend = FriendsDataGridView.SelectedRows[0].DataBoundItem as Person;
                if (friend == null)
                    return;
                // The friend is opened only if leaving the current person is allowed, for example
                // after the user has dealt with unsaved changes.
                if (DoLeave(out _))
                    _personService.OnPersonSelected(friend);
            }
        }

        private void OnDirektRelationsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, DirektRelationsDataGridView, _relationsContextMenu);
        }

        private void OnOpenRelationsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, OpenRelationsDataGridView, _relationsContextMenu);
        }

        private void OnPartnerRelationsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, PartnerRelationsDataGridView, _relationsContextMenu);
        }

        private void OnFriendsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, FriendsDataGridView, _relationsContextMenu);
        }

        private void OnForeRelationsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, ForeRelationsDataGridView, _relationsContextMenu);
        }

        private void OnChildRelationsMouseClick(object sender, MouseEventArgs e)
        {
            ShowRelationMenu(e, ChildRelationsDataGridView, _relationsContextMenu);
        }

        /// <summary>
        /// The menu opens only on a right click over an actual row that carries a relationship. The
        /// remembered relationship is updated only in that case, so clicks on the header or on
        /// empty space keep the previous one.
        /// </summary>
        private void ShowRelationMenu(MouseEventArgs e, DataGridView dgv, ToolStripDropDown menuStrip)
        {
            using (LogManager.GetTracer(_tracer))
            {
                if (e.Button != MouseButtons.Right)
                    return;

                var ptLocation = new Point(e.X, e.Y);

                var ri = dgv.HitTest(e.X, e.Y);
                var index = ri.RowIndex;

                if (index >= 0 && index < dgv.Rows.Count)
                {
                    var relationship = RelationshipHelper.Relationship(dgv.Rows[index]);
                    if (relationship == null) return;

                    _selectedRelationship = relationship;
                    menuStrip.Show(dgv, ptLocation);
                }
            }
        }

        private void OnShowAddressLocation(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                var address = AddressViews.DetailsAddress;
                var location = address != null ? address.Address as Location : null;

                if (location != null && DoLeave(out _))
                {
                    _locationService.OnLocationSelected(location);
                    DialogwechselWithContext("location", location);
                }
            }
        }

        private void OnEditAddress(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                AddressViews.EditDetails();
            }
        }

        private void OnNextAddress(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                new SubDialog(AddressViews).Next();
            }
        }

        private void OnPreviousAddress(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                new SubDialog(AddressViews).Previous();
            }
        }

        private void AddAddress()
        {
            using (LogManager.GetTracer(_tracer))
            {
                AddressViews.AddAddress();
                ShowPersonData(false);
                // After a refresh the new address is expected at the end of AddressLocations, so
                // the last index is selected. After a deletion the first entry is selected
                // instead.
                new SubDialog(AddressViews).Select(_person.AddressLocations.Count - 1);
            }
        }

        private void DeleteAddress()
        {
            using (LogManager.GetTracer(_tracer))
            {
                if (AddressViews.DeleteAddress())
                {
                    ShowPersonData(false);
                    new SubDialog(AddressViews).Select(0);
                }
            }
        }

        private void AddContact()
        {
            using (LogManager.GetTracer(_tracer))
            {
                TypeOfContact typeOfContact;
                // A contact is created with empty content only when the type dialog confirms. It
                // is marked valid right away so that it shows up in the grid.
                var contact = DlgAddContact.GetTypeOfContact(out typeOfContact) ?
                    Contact.Create(typeOfContact, string.Empty) : null;

                if (contact != null)
                {
                    contact.Valid = true;
                    _person.ContactData.Add(contact);
                    EditContactDataGridView.OnRowsAddedOrRemoved();
                }
            }
        }

        private void AddRelatives()
        {
            using (LogManager.GetTracer(_tracer))
            {
                var changed = false;
                RoleOfRelationship role = null;
                // The "Filtering" context makes OnPersonChanged ignore change notifications, and
                // events are switched off as well. Many relatives can be added in one pass this
                // way, and the person service is told only once at the end. If nothing was
                // selected, no update is sent.
                using (SimpleContext.Define("Filtering"))
                {
                    using (Scope.KeepProperty(typeof(Person), "EventsEnabled"))
                    {
                        Person.Settings.EventsEnabled = false;
                        foreach (var relative in DlgAddRelative.SelectRelatives(_person, ref role))
                        {
                            // A null role after selection means the chosen people are added as
                            // friends rather than as relatives. The role is passed by ref, so the
                            // dialog decides it.
                            if (role == null)
                                _person.AddFriend(relative);
                            else
                                _person.AddRelative(relative, role);
                            changed = true;
                        }
                    }
                }
                if (changed)
                    _personService.UpdatePerson(_person);
            }
        }

        private void OnShowCurrentPanel(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                ShowPanel(_currentPanel);
                UpdateControlStates();
            }
        }

        private void OnContactDoubleClick(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                if (EditContactDataGridView.SelectedRows.Count == 0)
                    return;

                var contact = EditContactDataGridView.SelectedRows[0].DataBoundItem as IContact;
                if (contact == null)
                    return;
                // Only URL contacts react to a double click; all other contact types are ignored.
                if (contact.Type == TypeOfContact.URL)
                    DialogNavigationHelper.NavigateToUrl(contact.Display);
            }
        }

        private static PictureBox GetPictureBox(ToolStripItem menuItem)
        {
            using (LogManager.GetTracer(_tracer))
            {
                // The picture box is found through the context menu that owns the item. If the
                // item or the menu is missing, or the menu's source is not a PictureBox, the
                // result is null.
                var strip = menuItem?.GetCurrentParent() as ContextMenuStrip;
                return strip?.SourceControl as PictureBox;
            }
        }

        /// <summary>
        /// Returns a new editor on every call. An event or address picture box without details, or
        /// any other control, gets the null editor, so menu actions on it have no effect.
        /// </summary>
        private PictureEditor GetPictureEditor(PictureBox pictureBox)
        {
            using (LogManager.GetTracer(_tracer))
            {
                if (pictureBox == _personPictureBox)
                {
                    return new PersonPictureEditor(_personImage, _person, MessageService, ResourceManager);
                }
                if (pictureBox == EditEventPicture && EventViews.DetailsEvent.IsNotNull)
                {
                    return new EventPictureEditor(_eventImage, EventViews.DetailsEvent.PersonEvent,
                        MessageService, ResourceManager);
                }
                if (pictureBox == EditAddressPicture && AddressViews.DetailsAddress.IsNotNull)
                {
                    return new AddressPictureEditor(_addressImage, AddressViews.DetailsAddress.Address,
                        MessageService, ResourceManager);
                }
                return PictureEditor.NullEditor();
            }
        }

        private void OnRotateImage(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                // Any picture box other than the person or address box, including null, is treated
                // as "event".
                var command = pictureBox == _personPictureBox
                    ? "person"
                    : pictureBox == EditAddressPicture
                        ? "address"
                        : "event";
                if (sender == _mnuRotateRight)
                {
                    GetPictureEditor(pictureBox).RotateImageRight(command);
                }
                else if (sender == _mnuRotateLeft)
                {
                    GetPictureEditor(pictureBox).RotateImageLeft(command);
                }
            }
        }

        private ILocation GetLocationOfPicture(PictureBox pictureBox)
        {
            // For an event picture, the location is looked up through the event's LocationId, and
            // only when the event has a location.
            if (pictureBox == EditAddressPicture && AddressViews.DetailsAddress.IsNotNull) return AddressViews.DetailsAddress.Address;
            if ((pictureBox == EditEventPicture) && (_eventViews.DetailsEvent != null))
            {
                if (_eventViews.DetailsEvent.IsNotNull && _eventViews.DetailsEvent.WithLocation)
                    return _locationService.GetLocation(_eventViews.DetailsEvent.PersonEvent.LocationId);
            }
            return null;
        }

        private void OnPreselectPicture(object sender, EventArgs e)
        {
            var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
            var location = GetLocationOfPicture(pictureBox);
            // Preselection works only for an address picture or an event picture that has a
            // location. For the person picture, or for an event without a location, nothing
            // happens.
            if (location == null)
                return;
            var pictureEditor = GetPictureEditor(pictureBox);
            var inspectedImages = new List<string>();
            string selected = null;
            var added = false;
            try
            {
                using (var suspender = Suspender.ShowSandTimer(this))
                {
                    // Only ".jpg" paths are kept, compared without regard to case, and duplicates
                    // are dropped. Because of this, Distinct makes sure each file is deleted only
                    // once in the finally block. The hourglass is shown only while the location
                    // service gathers the images, not while the user picks one.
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
                // With exactly one candidate the light box is skipped and that file is taken
                // directly. A null or empty result from the light box counts as a cancel and
                // leaves "added" false, so the finally block removes all candidates.
                selected = inspectedImages.Count == 1
                    ? inspectedImages[0]
                    : DlgLightBox.SelectSingleImage(inspectedImages.ToArray());
                if (string.IsNullOrEmpty(selected))
                    return;
                pictureEditor.AddPicture(selected, true);
                added = true;
            }
            catch (Exception exc)
            {
                _tracer.Warn("At preselection of picture: " + exc.Message);
                DialogBase.MessageService.ShowErrorBoxPlain("Pictures",
                    "The picture could not be preselected.");
            }
            finally
            {
                // Cleans up every inspected image file except the one that was actually added.
                // When nothing was added, because of an early return, a cancelled selection or an
                // exception, the condition "!added" holds for every path, so all inspected files
                // are deleted. Deletion failures from locked or protected files are swallowed so
                // that cleanup never masks the outcome or the error shown above.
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

        private void OnChangePicture(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                Func<IImageProvider, IMessageService, ILookupImages> factory = null;
                if (pictureBox == _personPictureBox)
                {
                    factory = (provider, service) => new LookupPersonImages(provider, service);
                }
                else if (pictureBox == EditEventPicture)
                {
                    factory = (provider, service) => new LookupEventImages(provider, service);
                }
                else if (pictureBox == EditAddressPicture)
                {
                    factory = (provider, service) => new LookupAddressImages(provider, service);
                }
                if (factory != null)
                {
                    GetPictureEditor(pictureBox).SelectNewImage(factory);
                    return;
                }
                // Reached only when the source control is none of the three known picture boxes.
                _tracer.Warn("Not implemented picture container in ChangePicture()");
            }
        }

        private void OnBringToFront(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).BringToFront();
            }
        }

        private void OnBringToBack(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).BringToBack();
            }
        }

        private void OnFirstImage(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).GotoImage("first", false);
            }
        }

        private void OnLastImage(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).GotoImage("last", true);
            }
        }

        private void OnShowLightBox(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).ShowLightBox(_personService.PictureService);
            }
        }

        private void OnZoomImage(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                GetPictureEditor(pictureBox).ImageZoom("RF Zoom 20");
            }
        }

        private void OnCutImageToSize(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(_tracer))
            {
                var pictureBox = GetPictureBox(sender as ToolStripMenuItem);
                // Any box other than the person or address box falls back to the general
                // identifier.
                var command = pictureBox == _personPictureBox
                    ? "Ident_Person_Jpeg"
                    : pictureBox == EditAddressPicture
                        ? "Ident_Address_Jpeg"
                        : "Ident_General_Jpeg";
                GetPictureEditor(pictureBox).ImageCutToSize(command);
            }
        }
    }
}
