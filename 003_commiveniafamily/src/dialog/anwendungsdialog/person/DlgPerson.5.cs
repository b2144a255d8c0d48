using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.part_2;
using com.mivenia.family.constants;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.businessobjects;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.orte_und_zeiten.ereignis;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.family.businessobjects.person.verwandschaft.geschwister;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.businessobjects.picture;
using com.mivenia.family.businessobjects.picture.motiv;
using com.mivenia.family.common.logging;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.picture;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dialog.anwendungsdialog.person.contactdata;
using com.mivenia.family.dialog.anwendungsdialog.person.events;
using com.mivenia.family.dialog.anwendungsdialog.person.relative;
using com.mivenia.family.dialog.anwendungsdialog.tools;
using com.mivenia.family.dialog.help.helpdocuments;
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.dto.lexikon.interfaces;
using com.mivenia.family.enumerations;
using com.mivenia.family.resources;
using com.mivenia.framework.authorization;
using com.mivenia.framework.common;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.serialization;
using com.mivenia.family.businessobjects.location;
using com.mivenia.framework.gui.dialog.bausteine;

namespace com.mivenia.family.dialog.anwendungsdialog.person {
   public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand {

      #region Methods

      #region Private

      private void UpdateAddressState() {
         using (LogManager.GetTracer(brf)) {
            var personAddressDto = AddressViews.DetailsAddress as PersonAddressDto;
            IPersonAddressDto personDto = AddressViews.DetailsAddress;
            // The primary-address hand-on button is enabled only when the shown address is the
            // person's primary one (same instance, not just equal) and there is at least one
            // active partner or a female relative in the Kind.Objekt role.
            bool b1 = personAddressDto != null && ReferenceEquals(brn.PrimaryAddress, personAddressDto.PersonAddress) && (brn.NumberOfActivePartners > 0 || brn.FindRelativesWithRole(Kind.Objekt, Gender.weiblich).Any());
            ControlState.Enablement.Vote(GetType(), buk, b1);
            // These two votes are cast again further down from the list index; both sets of votes
            // go to the same controls, so changing one pair without the other can leave the
            // buttons in an unexpected state.
            ControlState.Enablement.Vote(GetType(), buf, personAddressDto != null && brn.HasPrevAddress(personAddressDto.PersonAddress));
            ControlState.Enablement.Vote(GetType(), bue, personAddressDto != null && brn.HasNextAddress(personAddressDto.PersonAddress));
            ControlState.Enablement.Vote(GetType(), buo, personDto.IsNotNull);
            ControlState.Enablement.Vote(GetType(), bzo, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), byo, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), byq, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), byp, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), bys, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), byr, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), byu, personDto.IsNotNull);
            ControlState.Visibility.Vote(GetType(), bug, personDto.IsNotNull);
            // With three addresses, index 0 disables "previous" and index 2 disables "next"; index
            // 1 enables both.
            int i = AddressViews.CurrentIndex;
            ControlState.Enablement.Vote(GetType(), buf, i > 0);
            ControlState.Enablement.Vote(GetType(), bue, i < brn.AddressLocations.Count - 1);
            // The picture context menu is rebuilt on every state update, so the menu always
            // reflects the current address.
            ImageControl(cag).ConfigureContextMenu(CreatePictureContextMenu(), ResourceManager);
            GetCommand(CommandKeys.ShowImageDetails).Status = personDto.IsNotNull && IsShown ? CommandStatus.Enabled : CommandStatus.Disabled;
            // personDto is cast without a null check here, unlike the votes above that test
            // IsNotNull; the address must expose IImageProvider for this cast to succeed.
            bool b2 = ((IImageProvider) personDto.Address).PhotoPathes.Any() && IsShown;
            foreach (string key in PictureCommandKeys()) {
               GetCommand(key).Status = b2 ? CommandStatus.Enabled : CommandStatus.Disabled;
            }
         }
      }

      private void lvBookmarks_MouseClick(object sender, MouseEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            if (e.Button != MouseButtons.Right) {
               return;
            }
            // HitTest returns a negative row index when the click is outside any row, which is why
            // only rowIndex >= 0 shows a menu.
            int rowIndex = bsh.HitTest(e.X, e.Y).RowIndex;
            if (rowIndex >= 0) {
               // A row may have no menu item; in that case no context menu is shown at all.
               MenuItem menuItem = bro.ContextMenuItem(rowIndex);
               if (menuItem != null) {
                  new ContextMenu {MenuItems = {menuItem}}.Show(bsh, new System.Drawing.Point(e.X, e.Y));
               }
            }
         }
      }

      /// <summary>
      /// The change-tracking states are created before FillListViews, because filling the views can
      /// raise change events that these states handle.
      /// </summary>
      private void Initialize(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            RegisterCommands();
            brs = new RelationChangeState();
            brr = new PictureChangeState(bsk, brj.PictureService, true);
            brr.ImageChange += OnPersonImageChanged;
            brt = new EventLocationChangeState(brh, byw, bxu);
            bru = new PictureChangeState(bzr, brj.PictureService, true);
            bru.ImageChange += OnEventImageChanged;
            brv = new AddressesChangeState();
            brx = new PictureChangeState(cag, brj.PictureService, true);
            brx.ImageChange += OnAddressImageChanged;
            brw = new ContactDataChangeState(bza);
            bry = new PartnerChangeState(brj, bsq);
            // The lexicon service is passed as a method group, so it is resolved each time the
            // spell checker needs it, not once at set-up.
            brm = new SpellChecker(GetService<IDlgLexikonService>, byl);
            brm.SpellCheckComplete += OnSpellCheckComplete;
            byl.SetErrorProvider(() => Gui.DefaultErrorProvider);
            FillListViews();
            // Registering as IPersonCommand lets the parent dialog route person commands to this
            // dialog.
            ParentDialog.RegisterService((IPersonCommand) this);
            ControlState.Enablement.Vote(GetType(), bxu, IsOnline);
            ControlState.Enablement.Vote(GetType(), bxv, IsOnline);
            ControlState.Enablement.Vote(GetType(), buo, IsOnline);
            // Runs last so that labels are set on controls that already exist and already carry
            // their enablement votes.
            LanguageChangedEventReaction();
         }
      }

      private void Control_KeyDown(object sender, KeyEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            if (e.KeyCode != Keys.Delete) {
               return;
            }
            DeleteRelative(sender);
         }
      }

      private void OnDeleteNonPartnerRelative(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            DeleteRelative(brz);
         }
      }

      private void dataGridViewPartnerRelatives_DeletePressed(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            DeleteRelative(bsq);
         }
      }

      private void dgvPartnerBlock_DeletePressed(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            DeleteRelative(buq);
         }
      }

      private void contactControl_RowEnter(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            // The button is shown only when the selected tab (index 0 or 1) has a selected row in
            // the grid belonging to that tab.
            ControlState.Visibility.Vote(GetType(), bxk, (btu.SelectedIndex == 0 && bsr.SelectedRows.Count > 0) || (btu.SelectedIndex == 1 && bsp.SelectedRows.Count > 0));
         }
      }

      private void Control_Changed(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            // CollectChanges groups all changes raised by this control into one unit; brg
            // suppresses saving while values are being loaded into the controls, so loading does
            // not write back.
            using (CollectChanges.For(sender as Control)) {
               if (!brg) {
                  SaveValues();
               }
            }
         }
      }

      private void onStammhalter_CheckedChanged(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            // Unchecking clears the Stammhalter instead of leaving the previous person set.
            brj.Stammhalter = byk.Checked ? brn : null;
            NotifyChange(false);
         }
      }

      private void OnDeleteRelative(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            // The question names the relative held in brq; brq must not be null when this runs.
            string message = ResourceManager.GetMessage(ResourceKeys.Anwendungsdialog.DATA_REMOVE_FOR_PERSON, brq.Relative.Name);
            if (MessageService.ShowQuestionBox(ResourceKeys.Anwendungsdialog.DATA_REMOVE, message) == MessageResult.Yes) {
               brn.RemoveRelative(brq.Relative);
               NotifyChange(false);
            }
         }
      }

      private void dataGridViewRelatives_RowEnter(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            var view = sender as DataGridView;
            Relationship relationship = RelationshipHelper.Relationship(view != null && view.SelectedRows.Count > 0 ? view.SelectedRows[0] : null);
            bool canLeave;
            // DoLeave decides whether the current person may be left, for example after saving or
            // discarding changes; the navigation happens only when it returns true.
            if (relationship != null && DoLeave(out canLeave)) {
               brj.OnPersonSelected(relationship.Relative);
            }
         }
      }

      private void onBtnEvents_Click(object sender, EventArgs e) {
         new SubDialog(EventViews).gsb();
      }

      private void onBtnMap_Click(object sender, EventArgs e) {
         new SubDialog(AddressViews).gsb();
      }

      private void onMother_Clicked(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            bool CanLeave;
            // Only the biological parents are reachable from these links; the casts to Person give
            // null for any other IPerson type.
            if (brn != null && brn.BiologicalMother != null && DoLeave(out CanLeave)) {
               brj.OnPersonSelected(brn.BiologicalMother as Person);
            }
         }
      }

      private void onFather_Clicked(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            bool CanLeave;
            if (brn != null && brn.BiologicalFather != null && DoLeave(out CanLeave)) {
               brj.OnPersonSelected(brn.BiologicalFather as Person);
            }
         }
      }

      private void onPartner_Clicked(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            bool CanLeave;
            if (brq != null && DoLeave(out CanLeave)) {
               brj.OnPersonSelected(brq.Relative);
            }
         }
      }

      private void partner_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            IPerson partner = GetSelectedPartner((LinkLabel) sender);
            bool canLeave;
            if (partner != null && DoLeave(out canLeave)) {
               brj.OnPersonSelected(partner as Person);
            }
         }
      }

      private void sex_CheckedChanged(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            if (brn == null) {
               return;
            }
            var geschlecht = (GeschlechtType) btm.SelectedEnumWrapperValue;
            brn.Geschlecht = Converter.ConvertFrom<Gender>(geschlecht.Text);
         }
      }

      private void onSibling_Clicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            bool b;
            // Direct navigation happens only with exactly one sibling; with none or several, help
            // is shown instead.
            if (brn != null && brn.AllSiblings.Count == 1 && DoLeave(out b)) {
               Person p = brn.AllSiblings[0].Relative;
               brj.OnPersonSelected(p);
            } else {
               ShowHelp(ResourceKeys.Onlinehilfe.HTML.PERSON_SIBLING);
            }
         }
      }

      private void onChild_Clicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            bool b;
            // With exactly one child the link opens that child, otherwise it shows help.
            if (brn != null && brn.Kinder.Count == 1 && DoLeave(out b)) {
               Person p = brn.Kinder[0].Relative;
               brj.OnPersonSelected(p);
            } else {
               ShowHelp(ResourceKeys.Onlinehilfe.HTML.PERSON_SIBLING);
            }
         }
      }

      private void partnerblock_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            ShowHelp(ResourceKeys.Onlinehilfe.HTML.PERSON_PARTNER_BLOCK);
         }
      }

      /// <summary>
      /// Address hand-on: AssignAddressToFamily fills personDtos with the persons that received the
      /// address; each is saved and redisplayed, then the file is saved once.
      /// </summary>
      private void btnAssignAddress_Click(object sender, EventArgs e) {
         using (LogManager.GetTracer(brf)) {
            if (brn != null) {
               List<IPerson> personDtos = new List<IPerson>(); 
               bool b = false;
               // Only an adult is asked whether the address should also go to the children, and
               // only when at least one active, undeleted child is under age; otherwise b stays
               // false.
               if (!brn.IsUnderAge)
               {
                  if (brn.Kinder.Any(r => r.Relative.IsUnderAge && r.Relative.Aktiv == true && r.Relative.FileState != FileState.Deleted))
                  {
                     MessageResult UserQuestion = MessageService.ShowQuestionBoxPlain(ResourceManager.GetLabel("action.request"), ResourceKeys.Questions.ASSIGN_ADDRESS);
                     b = UserQuestion == MessageResult.Yes;
                  }
                  
               }
               brn.AssignAddressToFamily(personDtos, b);

               foreach (IPerson p in personDtos) {
                    brj.SavePerson(p);
                    brh.DisplayPersonAddresses(p);
               }
               // When nobody received the address, the file is not saved and the user is told it
               // was not possible.
               if (personDtos.Count> 0)
               {
                brj.SaveToFile();
                // Builds a separated list of names, for example "Anna" and "Karl" give "Anna" +
                // separator + "Karl", with no separator before the first name.
                string PersonName = string.Empty;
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
                  MessageService.ShowInfoBox("action.request", ResourceKeys.Anwendungsdialog.ASSIGN_ADDRESS_NOT_POSSIBLE);
               }
                   
            }
         }
      }

      private void detailsLocation_DragEnter(object sender, DragEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            // Drag data that holds no location Guid gives Guid.Empty, which yields a null location
            // and therefore no drop effect.
            Guid guid = LocationDrag.DragDataToGuid(e);
            var location = guid != Guid.Empty ? brh.GetLocation(guid) as Location : null;
            e.Effect = AddressViews.SetItem(location) ? DragDropEffects.Move : DragDropEffects.None;
         }
      }

      private void detailsLocation_DragDrop(object sender, DragEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            Guid guid = LocationDrag.DragDataToGuid(e);
            var location = guid != Guid.Empty ? brh.GetLocation(guid) as Location : null;
            // SetItem is asked again on drop because the drag-enter result is not kept between the
            // two events.
            if (AddressViews.SetItem(location)) {
               AddressViews.AddOrTakeListItem(location);
               NotifyChange(false);
               // Opens the address sub-dialog on the last address, where the dropped location is
               // expected to be appended.
               new SubDialog(AddressViews).grz(brn.AddressLocations.Count - 1);
            }
         }
      }

      private void dataGridView_CellContentClick(DataGridView view, DataGridViewRow row, DataGridViewCell cell, bool newValue) {
         using (LogManager.GetTracer(brf)) {
            if (view == bza) {
               var contact = row.DataBoundItem as IContact;
               if (contact != null) {
                  switch (cell.ColumnIndex) {
                     // Column 1 of the contact grid is the validity check box; clicks in other
                     // columns change nothing.
                     case 1: contact.Valid = newValue; break;
                  }
               }
            } else if (view == bsq && RelationshipHelper.ActivatePartnership(row, brn, newValue, view)) {
               // Partner data is refreshed only when ActivatePartnership reports that the
               // partnership was changed.
               bry.SetPartnerData(false, brn);
            }
         }
      }



      private void linkLabelTrauzeug_Clicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            ShowWitnessDetails();
         }
      }

      private void linkLabelAttestor_Clicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            ShowAttestorDetails();
         }
      }

      private void linkLabelManager_Clicked(object sender, LinkLabelLinkClickedEventArgs e) {
         using (LogManager.GetTracer(brf)) {
            ShowPresentorDetails();
         }
      }

      private IPerson GetSelectedPartner(LinkLabel linkLabel) {
         if (brn != null) {
            string linkText = linkLabel.Text.Trim();
            // Partners are matched by the trimmed link text against their name; with two partners
            // of the same name the first one wins.
            return brn.Partner.Where(r => r.Relative != null).Select(r => r.Relative).FirstOrDefault(p => p.Name == linkText);
         }
         return null;
      }

      private PictureContextMenu CreatePictureContextMenu() {
         return new PictureContextMenu(buu, but, buw, bux, buz, cah, caj, cak, cao, cam, can, cap, caw);
      }

      private void FillFirstNameAutoComplete() {
         using (LogManager.GetTracer(brf)) {
            // The busy flag guards against re-entry while the suggestions are being rebuilt; the
            // list is not filled before the dialog is shown.
            if (bsc || !IsShown) {
               return;
            }
            bsc = true;
            try {
               var names = new AutoCompleteStringCollection();
               foreach (string name in NameMachine.Instance.NamesFiltered) {
                  names.Add(name);
               }
               byh.AutoCompleteMode = AutoCompleteMode.Suggest;
               byh.AutoCompleteSource = AutoCompleteSource.CustomSource;
               byh.AutoCompleteCustomSource = names;
            } finally {
               bsc = false;
            }
         }
      }

      private void FillLastNameAutoComplete() {
         using (LogManager.GetTracer(brf)) {
            if (bsd || !IsShown) {
               return;
            }
            bsd = true;
            try {
               var names = new AutoCompleteStringCollection();
               foreach (string name in brj.AlleNachnamen) {
                  names.Add(name);
               }
               byg.AutoCompleteMode = AutoCompleteMode.Suggest;
               byg.AutoCompleteSource = AutoCompleteSource.CustomSource;
               // Both last-name boxes share one suggestion collection, so they always offer the
               // same names.
               byg.AutoCompleteCustomSource = names;
               byf.AutoCompleteMode = AutoCompleteMode.Suggest;
               byf.AutoCompleteSource = AutoCompleteSource.CustomSource;
               byf.AutoCompleteCustomSource = names;
            } finally {
               bsd = false;
            }
         }
      }

      #endregion

      #endregion
   }
}
