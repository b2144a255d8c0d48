/*
 * Connects the person dialog's controls to their handlers and holds the handlers that delete
 * relationships and contacts, guess the gender from a first name, jump to a requested tab and item
 * when a person is selected, and enable buttons and map commands. RegisterControlEvents subscribes
 * drag-and-drop, selection, mouse, key, tab-enter, plus/minus and hover events, and
 * InitializeServices fetches the services and subscribes OnPersonSelected. DeleteSelectedRows asks
 * the user to confirm and then runs the grid's "delete" operation, the only operation
 * OnGridBusinessOperation acts on. OnGridBusinessOperation sorts the deleted items by the sending
 * grid and removes each one directly, through RemovePartner, or in one batch through
 * RemoveRelationships. Most methods read _selectedPerson and save it through _personService, and
 * the selection handlers record the last selected grid in _dgvLocations1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.person.addresses;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.partner;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.application;
using com.mivenia.framework.common;
using com.mivenia.framework.common.collections;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.message.xmessagebox;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        /// <summary>
        /// Subscribes every handler the dialog needs and sets drop, multi-select and help-text
        /// options on its controls. Each call adds the handlers again, so running it twice makes
        /// each one fire twice per event.
        /// </summary>
        private void RegisterControlEvents()
        {
            using (LogManager.GetTracer(log))
            {
                // The person, event and media picture boxes all share OnPictureDragEnter and
                // OnPictureDragDrop, so a drop is told apart only by its sender.
                _pictureBoxPerson.AllowDrop = true;
                _pictureBoxPerson.DragEnter += OnPictureDragEnter;
                _pictureBoxPerson.DragDrop += OnPictureDragDrop;
                _pbEventImage.AllowDrop = true;
                _pbEventImage.DragEnter += OnPictureDragEnter;
                _pbEventImage.DragDrop += OnPictureDragDrop;
                _pbPersonMedia.AllowDrop = true;
                _pbPersonMedia.DragEnter += OnPictureDragEnter;
                _pbPersonMedia.DragDrop += OnPictureDragDrop;
                // The parents, children and siblings group boxes get all four drag events (enter,
                // over, leave, drop), while the partner grid and partner group box get only enter
                // and drop.
                _groupBoxParents.AllowDrop = true;
                _groupBoxParents.DragOver += ParentsDragOver;
                _groupBoxParents.DragLeave += ParentsDragLeave;
                _groupBoxParents.DragEnter += ParentsDragEnter;
                _groupBoxParents.DragDrop += ParentsDragDrop;
                _groupBoxChildren.AllowDrop = true;
                _groupBoxChildren.DragOver += ChildrenDragOver;
                _groupBoxChildren.DragLeave += ChildrenDragLeave;
                _groupBoxChildren.DragEnter += ChildrenDragEnter;
                _groupBoxChildren.DragDrop += ChildrenDragDrop;
                _groupBoxSiblings.AllowDrop = true;
                _groupBoxSiblings.DragEnter += SiblingsDragEnter;
                _groupBoxSiblings.DragDrop += SiblingsDragDrop;
                _groupBoxSiblings.DragOver += SiblingsDragOver;
                _groupBoxSiblings.DragLeave += SiblingsDragLeave;
                _dataGridPartner.AllowDrop = true;
                _dataGridPartner.DragEnter += PartnersDragEnter;
                _dataGridPartner.DragDrop += PartnersDragDrop;
                // The partner grid also handles the shared relatives selection handler below, so
                // both handlers run on every selection change. The last one to run decides what
                // _dgvLocations1 holds.
                _dataGridPartner.SelectionChanged += OnPartnerGridSelectionChanged;
                // The children grid uses the Friends drag handlers, and further down
                // OnFriendsMouseClick and ShowHoveredPersonTip, unlike the other relationship
                // grids.
                _dataGridKinder.AllowDrop = true;
                _dataGridKinder.DragEnter += FriendsDragEnter;
                _dataGridKinder.DragDrop += FriendsDragDrop;
                _dataGridKinder.SelectionChanged += OnChildrenGridSelectionChanged;
                _groupBoxPartner.AllowDrop = true;
                _groupBoxPartner.DragEnter += PartnersDragEnter;
                _groupBoxPartner.DragDrop += PartnersDragDrop;
                // The siblings and parents grids share RelativesDragEnter and RelativesDragDrop,
                // but each has its own MouseUp handler.
                _dataGridSiblings.AllowDrop = true;
                _dataGridSiblings.DragEnter += RelativesDragEnter;
                _dataGridSiblings.DragDrop += RelativesDragDrop;
                _dataGridSiblings.MouseUp += OnDirektRelationsMouseClick;
                _dataGridParents.AllowDrop = true;
                _dataGridParents.DragEnter += RelativesDragEnter;
                _dataGridParents.DragDrop += RelativesDragDrop;
                _dataGridParents.MouseUp += OnOpenRelationsMouseClick;
                _dataGridKinder.MouseUp += OnFriendsMouseClick;
                _dataGridPartner.MouseUp += OnPartnerRelationsMouseClick;
                _dataGridRelationen.MouseUp += OnForeRelationsMouseClick;
                _dataGridPartnerRelations.MouseUp += OnChildRelationsMouseClick;
                // In the event grid a double click runs the same handler as the events button, and
                // each selection change calls ShowEventViews.
                _dataGridViewEvent.MouseUp += lvBookmarks_MouseClick;
                _dataGridViewEvent.DoubleClick += onBtnEvents_Click;
                _dataGridViewEvent.SelectionChanged += ShowEventViews;
                // Four relationship grids and the contact grid allow several selected rows, which
                // DeleteSelectedRows counts in its question. The two relation grids are limited to
                // a single row.
                _dataGridKinder.MultiSelect = true;
                _dataGridSiblings.MultiSelect = true;
                _dataGridParents.MultiSelect = true;
                _dataGridPartner.MultiSelect = true;
                ((DataGridView)((Control)_dataGridContactdata)).MultiSelect = true;
                _dataGridRelationen.MultiSelect = false;
                _dataGridPartnerRelations.MultiSelect = false;
                // Switching tabs inside the partner/child/parent tab control runs
                // contactControl_RowEnter, with the tab control as sender.
                _tabControlPartnerKindEltern.SelectedIndexChanged += contactControl_RowEnter;
                // Eight tab pages share OnTabPageEnter, which picks a help text from the page's
                // Name property.
                _tabPgRelations.Enter += OnTabPageEnter;
                _tabPgPerson.Enter += OnTabPageEnter;
                _tabPgPartnerKindEltern.Enter += OnTabPageEnter;
                _tabPgAusbildungBeruf.Enter += OnTabPageEnter;
                _tabPgEreignisse.Enter += OnTabPageEnter;
                _tabPgMedia.Enter += OnTabPageEnter;
                _tabPgPartnerRelations.Enter += OnTabPageEnter;
                _tabPgKontakt.Enter += OnTabPageEnter;
                // Key presses in the siblings, parents, partner and contact grids all go to
                // Control_KeyDown.
                _dataGridSiblings.KeyDown += Control_KeyDown;
                _dataGridParents.KeyDown += Control_KeyDown;
                _dataGridPartner.KeyDown += Control_KeyDown;
                ((Control)_dataGridContactdata).KeyDown += Control_KeyDown;
                // Selection changes in the siblings, parents and partner grids all drive
                // _btnDeleteMiscRelationship through one handler. The media and contact grids each
                // drive their own delete button.
                _dataGridSiblings.SelectionChanged += OnRelativesGridSelectionChanged;
                _dataGridParents.SelectionChanged += OnRelativesGridSelectionChanged;
                _dataGridPartner.SelectionChanged += OnRelativesGridSelectionChanged;
                _dataGridMedien.SelectionChanged += OnSecondaryGridSelectionChanged;
                ((DataGridView)((Control)_dataGridContactdata)).SelectionChanged += OnContactGridSelectionChanged;
                ((Control)_dataGridContactdata).DoubleClick += OnContactDoubleClick;
                // The first name is handled on Leave rather than on each keystroke, so
                // Control_Changed runs once the field loses focus.
                _txtFirstName.Leave += Control_Changed;
                // Each plus/minus control gets add and remove handlers plus help-text resource ids
                // for both buttons. Every plus button gets the same PlusHelpTextTipp value of 25.
                _plusMinusParents.PlusClick += OnAddParentsClick;
                _plusMinusParents.MinusClick += OnRemoveParentsClick;
                _plusMinusParents.PlusHelpTextResourceId = "helptext0010_v2.0";
                _plusMinusParents.PlusHelpTextTipp = 25;
                _plusMinusParents.MinusHelpTextResourceId = "helptext02001_v2.0";
                _plusMinusPartner.PlusClick += OnAddPartnerClick;
                _plusMinusPartner.MinusClick += OnRemovePartnersClick;
                _plusMinusPartner.PlusHelpTextResourceId = "helptext11001_v2.0";
                _plusMinusPartner.MinusHelpTextResourceId = "helptext0367_v2.0";
                _plusMinusPartner.PlusHelpTextTipp = 25;
                // _plusMinusPartnerRelations shares its partner handlers and help texts with _plusMinusPartner, so both
                // controls act alike.
                _plusMinusPartnerRelations.PlusClick += OnAddPartnerClick;
                _plusMinusPartnerRelations.MinusClick += OnRemovePartnersClick;
                _plusMinusPartnerRelations.PlusHelpTextResourceId = "helptext11001_v2.0";
                _plusMinusPartnerRelations.MinusHelpTextResourceId = "helptext0367_v2.0";
                _plusMinusPartnerRelations.PlusHelpTextTipp = 25;
                _plusMinusSiblings.PlusClick += OnAddSiblingsClick;
                _plusMinusSiblings.MinusClick += OnRemoveSiblingsClick;
                _plusMinusSiblings.PlusHelpTextResourceId = "helptext0172_v2.0";
                _plusMinusSiblings.MinusHelpTextResourceId = "helptext0260_v2.0";
                _plusMinusSiblings.PlusHelpTextTipp = 25;
                _plusMinusChildren.PlusClick += OnAddChildrenClick;
                _plusMinusChildren.MinusClick += OnRemoveChildrenClick;
                _plusMinusChildren.PlusHelpTextResourceId = "helptext0209_v2.0";
                _plusMinusChildren.MinusHelpTextResourceId = "helptext02001_v2.0";
                _plusMinusChildren.PlusHelpTextTipp = 25;
                _plusMinusRelations.PlusClick += OnAddFriendsClick;
                _plusMinusRelations.MinusClick += OnRemoveFriendsClick;
                _plusMinusRelations.PlusHelpTextResourceId = "helptext01001_v2.0";
                _plusMinusRelations.MinusHelpTextResourceId = "helptext02001_v2.0";
                _plusMinusRelations.PlusHelpTextTipp = 25;
                // Each DelayedMouseHover wraps one control, and its MouseHover event drives a tip
                // handler. The five relationship grids share ShowHoveredRelativeTip, while the
                // children grid uses ShowHoveredPersonTip.
                new DelayedMouseHover(_linkChildren).MouseHover += ShowLinkedPersonTip;
                new DelayedMouseHover(llVater).MouseHover += ShowFatherTip;
                new DelayedMouseHover(_linkMotherCount).MouseHover += ShowMotherTip;
                new DelayedMouseHover(_linkSiblings).MouseHover += ShowSiblingsTip;
                new DelayedMouseHover(_linkPartner).MouseHover += ShowChildrenTip;
                new DelayedMouseHover(_dataGridPartnerRelations).MouseHover += ShowHoveredRelativeTip;
                new DelayedMouseHover(_dataGridRelationen).MouseHover += ShowHoveredRelativeTip;
                new DelayedMouseHover(_dataGridParents).MouseHover += ShowHoveredRelativeTip;
                new DelayedMouseHover(_dataGridSiblings).MouseHover += ShowHoveredRelativeTip;
                new DelayedMouseHover(_dataGridPartner).MouseHover += ShowHoveredRelativeTip;
                new DelayedMouseHover(_dataGridKinder).MouseHover += ShowHoveredPersonTip;
            }
        }

        /// <summary>
        /// Puts the help text for the entered tab page into the info panel. It is static and uses
        /// only the sender, so the page is identified by its Name string; renaming a page control
        /// without updating these cases sends it to the default branch.
        /// </summary>
        private static void OnTabPageEnter(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(log))
            {
                // Nothing runs while the dialog is hosted in the designer.
                if (!DialogBase.IsRunningInDesigner)
                {
                    TabPage z_TabPage = sender as TabPage;
                    if (z_TabPage == null)
                    {
                        return;
                    }

                    string hlp = "";
                    switch (z_TabPage.Name)
                    {
                        case "_tabPgPerson":
                            hlp = "helptextDaten0001_v2.0";
                            break;
                        case "pageAddresses":
                            hlp = "helptextAdressen0001_v2.0";
                            break;
                        case "pageDocuments":
                            hlp = "helptextDokumente0001_v2.0";
                            break;
                        case "_tabPgFotosVideosPdfBriefe":
                            hlp = "helptextBilder0001_v2.0";
                            break;
                        case "_tabPgEreignisse":
                            hlp = "helptextEreignisse0001_v2.0";
                            break;
                        case "pageVeterinary":
                            hlp = "helptextVeterinär0001_v2.0";
                            break;
                        case "pagePublishings":
                            hlp = "helptextPublikationen0001_v2.0";
                            break;
                        case "_tabPgKontakt":
                            hlp = "helptextKontakt0001_v2.0";
                            break;
                        // An unlisted name is logged as a warning. hlp keeps its initial value and
                        // is still passed to the info panel.
                        default:
                            log.Warn("unknown page: " + z_TabPage.Name);
                            break;
                    }

                    DialogBase.MessageService.InfoPanelStepDescription(hlp);
                }
            }
        }

        /// <summary>
        /// Handles a grid operation reported for a set of business objects. Only "delete" is acted
        /// on, and the sending grid decides how each item is removed and whether the person is
        /// saved.
        /// </summary>
        private void OnGridBusinessOperation(object[] businessObjects, string operation, object sender)
        {
            using (LogManager.GetTracer(log))
            {
                DataGridView gridView = sender as DataGridView;
                // The assert reports a sender that is not a DataGridView, and the null check still
                // returns so nothing runs on such a sender.
                Assert.AssertNotNull(gridView, "sender cast failed");
                if (gridView == null)
                {
                    return;
                }

                if (operation != "delete")
                {
                    return;
                }

                // updatePerson records whether any partner removal changed something. outFriends
                // collects the Relative from the sibling, parent and both relation grids, and
                // outRelatives collects Person items from the children grid.
                bool updatePerson = false;
                List<IPerson> outFriends = new List<IPerson>();
                List<IPerson> outRelatives = new List<IPerson>();

                // Each item is compared with every grid by reference, so only the branch of the
                // sending grid runs. An item of the wrong type is logged and skipped, and the
                // remaining items are still processed.
                foreach (object item in businessObjects)
                {
                    // For the children grid each item is expected to be a Person itself. The other
                    // relationship grids pass Relationship or PartnerRelationship objects whose
                    // Relative is the person.
                    if ((object)gridView == _dataGridKinder)
                    {
                        Person outPerson = item as Person;
                        if (outPerson == null)
                        {
                            log.Error("cast failed");
                        }
                        else
                        {
                            log.InfoFormat("Deletion: Removing child {0} from {1}", outPerson.Name, _selectedPerson.Name);
                            outRelatives.Add(outPerson);
                        }
                    }

                    if ((object)gridView == _dataGridPartner)
                    {
                        PartnerRelationship outPerson2 = item as PartnerRelationship;
                        if (outPerson2 == null)
                        {
                            log.Error("cast failed");
                        }
                        else
                        {
                            log.InfoFormat("Deletion: Removing partner {0} from {1}", outPerson2.Relative.Name, _selectedPerson.Name);
                            // Partners are removed one at a time through RemovePartner. The person is saved
                            // at the end only if at least one call reported a change.
                            if (RemovePartner(outPerson2.Relative))
                            {
                                updatePerson = true;
                            }
                        }
                    }

                    if ((object)gridView == _dataGridSiblings)
                    {
                        Relationship outPerson3 = item as Relationship;
                        if (outPerson3 == null)
                        {
                            log.Error("cast failed");
                        }
                        else
                        {
                            log.InfoFormat("Deletion: Removing sibling {0} from {1}", outPerson3.Relative.Name, _selectedPerson.Name);
                            outFriends.Add(outPerson3.Relative);
                        }
                    }

                    if ((object)gridView == _dataGridParents)
                    {
                        Relationship outPerson4 = item as Relationship;
                        if (outPerson4 == null)
                        {
                            log.Error("cast failed");
                        }
                        else
                        {
                            log.InfoFormat("Deletion: Removing parent {0} from {1}", outPerson4.Relative.Name, _selectedPerson.Name);
                            outFriends.Add(outPerson4.Relative);
                        }
                    }

                    if ((object)gridView == _dataGridRelationen)
                    {
                        Relationship outPerson5 = item as Relationship;
                        if (outPerson5 == null)
                        {
                            log.Error("cast failed");
                        }
                        else
                        {
                            log.InfoFormat("Deletion: Removing grand parent {0} from {1}", outPerson5.Relative.Name, _selectedPerson.Name);
                            outFriends.Add(outPerson5.Relative);
                        }
                    }

                    if ((object)gridView == _dataGridPartnerRelations)
                    {
                        Relationship outPerson6 = item as Relationship;
                        if (outPerson6 == null)
                        {
                            log.Error("cast failed");
                        }
                        else
                        {
                            log.InfoFormat("Deletion: Removing greatgrand parent {0} from {1}", outPerson6.Relative.Name, _selectedPerson.Name);
                            outFriends.Add(outPerson6.Relative);
                        }
                    }

                    // Contacts are removed from _selectedPerson.ContactData right away, item by
                    // item, and this method makes no UpdatePerson call for them.
                    if ((object)gridView == _dataGridContactdata)
                    {
                        IContact outPerson7 = item as IContact;
                        if (outPerson7 == null)
                        {
                            log.Error("cast failed");
                        }
                        else
                        {
                            log.InfoFormat("Deletion: Removing contact {0} from {1}", outPerson7.Display, _selectedPerson.Name);
                            _selectedPerson.ContactData.Remove(outPerson7);
                        }
                    }
                }

                // After the loop the contact grid is told its rows changed, because the items were
                // removed from the underlying list directly.
                if ((object)gridView == _dataGridContactdata)
                {
                    _dataGridContactdata.OnRowsAddedOrRemoved();
                }

                // Only one save path runs. The partner grid saves only if some RemovePartner call
                // returned true, while other grids send their collected lists to
                // RemoveRelationships in one call. For the contact grid both lists are empty, so
                // nothing more happens. Example: deleting two siblings gives two entries in
                // outFriends and one RemoveRelationships call.
                if ((object)gridView == _dataGridPartner)
                {
                    if (updatePerson)
                    {
                        _personService.UpdatePerson(_selectedPerson);
                    }
                }
                else if (outFriends.Count > 0 || outRelatives.Count > 0)
                {
                    // outFriends is passed as lstVerwandte and outRelatives as lstFreunde, so
                    // sibling, parent and relation entries go through RemoveRelative and children
                    // go through RemoveFriend.
                    RemoveRelationships(_selectedPerson, outFriends, outRelatives);
                }
            }
        }

        /// <summary>
        /// Removes each listed person from currentPerson, then saves _selectedPerson once through
        /// the person service.
        /// </summary>
        private void RemoveRelationships(IPerson currentPerson, IEnumerable<IPerson> lstVerwandte, IEnumerable<IPerson> lstFreunde)
        {
            using (LogManager.GetTracer(log))
            {
                // Person.Settings.EventsEnabled is switched off inside a Scope.KeepProperty scope
                // for that same property. The removals run while it is off, and the save after the
                // using block runs once the scope has ended.
                using (var suspendEvents = Scope.KeepProperty(typeof(Person), "Settings.EventsEnabled"))
                {
                    Person.Settings.EventsEnabled = false;
                    {
                        foreach (IPerson verwandter in lstVerwandte)
                        {
                            currentPerson.RemoveRelative(verwandter);
                        }

                        foreach (IPerson freund in lstFreunde)
                        {
                            currentPerson.RemoveFriend(freund);
                        }
                    }
                }

                // OnGridBusinessOperation passes _selectedPerson as currentPerson, so the person
                // saved here is the one just changed.
                _personService.UpdatePerson(_selectedPerson);
            }
        }

        /// <summary>
        /// Asks the user to confirm deleting the selected rows of the sender grid. Only on Yes does
        /// it run the grid's "delete" operation, the operation name OnGridBusinessOperation acts
        /// on.
        /// </summary>
        private void DeleteSelectedRows(object sender)
        {
            using (LogManager.GetTracer(log))
            {
                DataGridView gridView = sender as DataGridView;
                Assert.AssertNotNull(gridView, "sender cast failed");
                if (gridView == null)
                {
                    return;
                }

                // The selected row count goes into the question text. The contact grid uses its
                // own title and message keys, and every other grid shares one set.
                int rowCount = gridView.SelectedRows.Count;
                bool cancel = false;
                if ((object)gridView == _dataGridContactdata)
                {
                    if (DialogBase.MessageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel("helptext0084_v2.0"), DialogBase.ResourceManager.GetLabel("helptext0092_v2.0") + Environment.NewLine + DialogBase.ResourceManager.GetMessage("helptext0092_v2.0", rowCount) + Environment.NewLine + Environment.NewLine + DialogBase.ResourceManager.GetLabel("helptext0092_v2.0")) != MessageResult.Yes)
                    {
                        cancel = true;
                    }
                }
                else if (DialogBase.MessageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel("helptext0001_v2.0"), DialogBase.ResourceManager.GetLabel("helptext3101_v2.0") + Environment.NewLine + DialogBase.ResourceManager.GetMessage("helptext3117_v2.0", rowCount) + Environment.NewLine + Environment.NewLine + DialogBase.ResourceManager.GetLabel("helptext3101_v2.0")) != MessageResult.Yes)
                {
                    cancel = true;
                }

                if (!cancel)
                {
                    GridFormatter.ExecuteOperation(gridView, "delete");
                }
            }
        }

        /// <summary>
        /// Fetches the services the dialog uses. _personService is assigned before PersonSelected
        /// is subscribed, so OnPersonSelected and the delete paths can rely on it.
        /// </summary>
        private void InitializeServices()
        {
            using (LogManager.GetTracer(log))
            {
                _personService = GetService<IPersonService>();
                _personService.PersonSelected += OnPersonSelected;
                _toolstripService = GetService<IToolStripService>();
                _menuService = GetService<IMenuService>();
                _locationService = GetService<ILocationService>();
                _mapService = GetService<IMapService>();
            }
        }

        /// <summary>
        /// Asks whether to switch the gender to the one the first name suggested. Male picks one
        /// label and any other value picks the other, and only a Yes answer returns true.
        /// </summary>
        private static bool ConfirmGenderChange(string name, Gender newGender)
        {
            using (LogManager.GetTracer(log))
            {
                string genderName = (newGender == Gender.Male) ? DialogBase.ResourceManager.GetLabel("helptext3005_v2.0") : DialogBase.ResourceManager.GetLabel("helptext0360_v2.0");
                return DialogBase.MessageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel("helptext3011_v2.0"), DialogBase.ResourceManager.GetMessage("helptext0043_v2.0", name, genderName)) == MessageResult.Yes;
            }
        }

        /// <summary>
        /// Sets the gender selector from NameMachine's verdict on the first name. A verdict
        /// opposite to the stored gender is applied only if the user confirms, and any other stored
        /// value takes the verdict without a question.
        /// </summary>
        private void DetermineGenderFromFirstName()
        {
            using (LogManager.GetTracer(log))
            {
                if (string.IsNullOrEmpty(_txtFirstName.Text))
                {
                    return;
                }

                NameMachine nameMachine = NameMachine.Instance;
                List<string> lstAlternativesUnisex;
                // The comparison uses the person's Geschlecht, not the value currently shown in
                // the combo box.
                Gender currentGender = _selectedPerson.Geschlecht;
                switch (nameMachine.QueryGender(_txtFirstName.Text, out lstAlternativesUnisex))
                {
                    case NameMachine.Gender.Male:
                    case NameMachine.Gender.MostlyMale:
                    case NameMachine.Gender.MaleIfFirstPart:
                        // Example: stored Female, name reported as Male, user answers No; the
                        // break leaves the selector as it was. With stored Male or any non-Female
                        // value, Male is set without asking.
                        if (currentGender == Gender.Female && !ConfirmGenderChange(_txtFirstName.Text, Gender.Male))
                        {
                            break;
                        }

                        _comboBoxSex.SelectedEnumWrapperValue = Converter.ConvertToString<Gender>(Gender.Male);
                        break;
                    case NameMachine.Gender.Female:
                    case NameMachine.Gender.MostlyFemale:
                    case NameMachine.Gender.FemaleIfFirstPart:
                        {
                            if (currentGender == Gender.Male && !ConfirmGenderChange(_txtFirstName.Text, Gender.Female))
                            {
                                break;
                            }

                            _comboBoxSex.SelectedEnumWrapperValue = Converter.ConvertToString<Gender>(Gender.Female);
                            break;
                        }
                    // A unisex name leaves the gender selector unchanged.
                    case NameMachine.Gender.UniSex:
                        break;
                    case NameMachine.Gender.Unknown:
                        {
                            // For an unknown name the user picks one of the suggested alternatives.
                            // The method then runs again on the chosen name. It recurses only as
                            // long as the user keeps confirming unknown picks, and Cancel ends
                            // it.
                            DlgUnknownName dlg = new DlgUnknownName(_txtFirstName.Text, lstAlternativesUnisex);
                            if (dlg.ShowDialog() == DialogResult.OK)
                            {
                                _txtFirstName.Text = dlg.SelectedName;
                                DetermineGenderFromFirstName();
                            }

                            break;
                        }
                    // Any result outside the listed values throws ArgumentOutOfRangeException.
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Votes the event place box and the remove-location and remove-media buttons enabled or
        /// disabled under the "BaseOnline" key. It then refreshes the map commands, which also
        /// depend on the online state.
        /// </summary>
        private void UpdateOnlineState(bool bOnline)
        {
            using (LogManager.GetTracer(log))
            {
                ControlState.Enablement.Vote("BaseOnline", _txtEventPlace, bOnline);
                ControlState.Enablement.Vote("BaseOnline", _btnRemoveLocation, bOnline);
                ControlState.Enablement.Vote("BaseOnline", _btnRemoveSelectedMedia, bOnline);
                UpdateMapCommands();
            }
        }

        /// <summary>
        /// Each map command is enabled only when the dialog is online, a person is selected and the
        /// view reports usable data. For example, online with a person but no event on the map
        /// leaves ShowAllEventlocationsOnMap disabled. The null check comes before the view
        /// property, because &amp;&amp; stops at the first false.
        /// </summary>
        private void UpdateMapCommands()
        {
            GetCommand(DallaNorCommandNames.ShowAllEventlocationsOnMap).Status = (base.IsOnline && _selectedPerson != null && EventViews.EventsOnMapAvailable) ? CommandStatus.Enabled : CommandStatus.Disabled;
            GetCommand(DallaNorCommandNames.ShowAllAddressesOnMap).Status = (base.IsOnline && _selectedPerson != null && AddressViews.AddressesWithGeoDataAvailable) ? CommandStatus.Enabled : CommandStatus.Disabled;
        }

        /// <summary>
        /// Handles PersonSelected from the person service. It loads the person with state watching
        /// suspended, then, if DialogSwitchContext names a sub panel, switches to it and navigates
        /// to the requested address or event.
        /// </summary>
        private void OnPersonSelected(IPerson personSelected)
        {
            using (LogManager.GetTracer(log))
            {
                using (StateWatchingContext.Suspend(this))
                {
                    // SetPerson runs inside the Suspend scope together with the navigation below,
                    // with setInitialState true and force false.
                    SetPerson(personSelected, setInitialState: true, force: false);

                    string z_PalettenItem = DialogSwitchContext.SubPanel;
                    if (!string.IsNullOrEmpty(z_PalettenItem))
                    {
                        SelectSubPanel(z_PalettenItem);

                        // SubItem is tried both as a Location and as a PersonEvent, and each
                        // navigation runs only when the sub panel matches and its cast succeeds.
                        Location address = DialogSwitchContext.SubItem as Location;
                        if (z_PalettenItem == DlgPersonTabs.Addresses && address != null)
                        {
                            // The address index is found by comparing, by reference, the Location
                            // looked up from each PersonAddress's LocationId with the requested
                            // one. FindIndex gives -1 when none matches, and that value is passed
                            // to Navigate as is. SelectSubPanel has already called ShowEditDetails
                            // on a SubDialog for this tab.
                            new SubDialog(AddressViews).Navigate(personSelected.AddressLocations.ToList().FindIndex((PersonAddress a) => object.ReferenceEquals(PersonAddress.GetLocation(a.LocationId), address)));
                        }

                        PersonEvent ev = DialogSwitchContext.SubItem as PersonEvent;
                        if (z_PalettenItem == DlgPersonTabs.Events && ev != null)
                        {
                            // IndexOf likewise gives -1 for an event that is not in PersonEvents.
                            new SubDialog(EventViews).Navigate(personSelected.PersonEvents.IndexOf(ev));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches to the tab named by subPanel. Unknown names, where ToIndex is below 0, leave
        /// the tab unchanged. Only the events and addresses tabs also get ShowEditDetails called on their sub
        /// dialog.
        /// </summary>
        private void SelectSubPanel(string subPanel)
        {
            using (LogManager.GetTracer(log))
            {
                int index = DlgPersonTabs.ToIndex(subPanel);
                if (index < 0)
                {
                    return;
                }

                _tabControl.SelectedIndex = index;
                // The nested checks send events to the else branch and addresses to the call after
                // the if block. Other known tabs return here after only the tab switch.
                if (!(subPanel == DlgPersonTabs.Events))
                {
                    if (!(subPanel == DlgPersonTabs.Addresses))
                    {
                        return;
                    }
                }
                else
                {
                    new SubDialog(EventViews).ShowEditDetails();
                    return;
                }

                new SubDialog(AddressViews).ShowEditDetails();
            }
        }

        /// <summary>
        /// Shows editLabel and dateControl when bGeburt is true or the person is deceased, and
        /// hides them otherwise. With focusWhenShown set, it focuses the date only when a non-birth
        /// date turns from hidden to shown.
        /// </summary>
        private void UpdateEventDateVisibility(bool bGeburt, Control editLabel, DateControl dateControl, bool focusWhenShown = false)
        {
            using (LogManager.GetTracer(log))
            {
                bool showEventDate = bGeburt || _selectedPerson.IstVerstorben;
                // Visible is read before the votes below change it, so focus happens only on that
                // transition. Example: a person just marked deceased, bGeburt false, date hidden
                // gives focusDate true; on the next call the date is visible and focusDate is
                // false. IsShown and IsHandleCreated are required because BeginInvoke needs a
                // window handle.
                bool focusDate = focusWhenShown && !bGeburt && showEventDate && !dateControl.Visible && base.IsShown && base.IsHandleCreated;

                ControlState.Visibility.Vote("EditPossible", editLabel, showEventDate);
                ControlState.Visibility.Vote("EditPossible", dateControl, showEventDate);

                if (focusDate)
                {
                    // BeginInvoke defers FocusInput until the queued call runs, after the current
                    // handler has returned.
                    BeginInvoke(new MethodInvoker(delegate
                    {
                        dateControl.FocusInput();
                    }));
                }
            }
        }

        /// <summary>
        /// Stores the sender as _dgvLocations1, the most recently selected grid. The action button is enabled
        /// only while at least one row is selected.
        /// </summary>
        private void UpdateSelectionButton(object sender, Control buttonToActivate)
        {
            using (LogManager.GetTracer(log))
            {
                DataGridView gridView = sender as DataGridView;
                Assert.AssertNotNull(gridView, "sender cast failed");
                if (gridView != null)
                {
                    _dgvLocations1 = gridView;
                    ControlState.Enablement.Vote("SelectionPosible", buttonToActivate, gridView.SelectedRows.Count > 0);
                }
            }
        }

        /// <summary>
        /// Shared by the siblings, parents and partner grids, which all drive
        /// _btnDeleteMiscRelationship.
        /// </summary>
        private void OnRelativesGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionButton(sender, _btnDeleteMiscRelationship);
        }

        /// <summary>
        /// Used by the children grid for _btnDeleteRelation.
        /// </summary>
        private void OnChildrenGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionButton(sender, _btnDeleteRelation);
        }

        private void OnPartnerGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionButton(sender, _btnDeletePartnerRelation);
        }

        private void OnContactGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionButton(sender, _btnDeleteContactdata);
        }

        /// <summary>
        /// Used by the media grid for _btnDeleteMedia.
        /// </summary>
        private void OnSecondaryGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionButton(sender, _btnDeleteMedia);
        }
    }
}
