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
using com.mivenia.family.enumerations;
using com.mivenia.family.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.authorization;
using com.mivenia.framework.common;
using com.mivenia.framework.common.collections;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.message.xmessagebox;
using dallaNorRessource.Grafiken.Bilder.Buttons;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        /// <summary>
        /// Wires drag and drop, selection, mouse, key, hover and plus/minus handlers for the
        /// dialog's grids and controls. The relative, partner, child and contact grids allow
        /// multi-select, so that several rows can be deleted at once. The two grandparent grids
        /// take one row at a time.
        /// </summary>
        private void RegisterControlEvents()
        {
            using (LogManager.GetTracer(brf))
            {
                bsk.AllowDrop = true;
                bsk.DragEnter += cgn;
                bsk.DragDrop += cgo;
                bzr.AllowDrop = true;
                bzr.DragEnter += cgn;
                bzr.DragDrop += cgo;
                cag.AllowDrop = true;
                cag.DragEnter += cgn;
                cag.DragDrop += cgo;
                bsu.AllowDrop = true;
                bsu.DragOver += ceh;
                bsu.DragLeave += cei;
                bsu.DragEnter += ceg;
                bsu.DragDrop += cek;
                bsw.AllowDrop = true;
                bsw.DragOver += ceb;
                bsw.DragLeave += cec;
                bsw.DragEnter += cea;
                bsw.DragDrop += cef;
                btn.AllowDrop = true;
                btn.DragEnter += cel;
                btn.DragDrop += cem;
                btn.DragOver += cen;
                btn.DragLeave += ceo;
                bsq.AllowDrop = true;
                bsq.DragEnter += ces;
                bsq.DragDrop += cet;
                // The partner grid also handles the shared relatives selection handler below, so
                // both handlers run on every selection change. The last one to run decides what
                // brz holds.
                bsq.SelectionChanged += OnPartnerGridSelectionChanged;
                buq.AllowDrop = true;
                buq.DragEnter += ceq;
                buq.DragDrop += cer;
                buq.SelectionChanged += OnChildrenGridSelectionChanged;
                btk.AllowDrop = true;
                btk.DragEnter += ces;
                btk.DragDrop += cet;
                bsr.AllowDrop = true;
                bsr.DragEnter += ceu;
                bsr.DragDrop += cev;
                bsr.MouseUp += cff;
                bsp.AllowDrop = true;
                bsp.DragEnter += ceu;
                bsp.DragDrop += cev;
                bsp.MouseUp += cfg;
                buq.MouseUp += cfi;
                bsq.MouseUp += cfh;
                bss.MouseUp += cfj;
                bst.MouseUp += cfk;
                bsh.MouseUp += cbq;
                bsh.DoubleClick += ccb;
                bsh.SelectionChanged += cdp;
                // Multi-select here matters for DeleteSelectedRows, because the confirmation text
                // reports the selected row count.
                buq.MultiSelect = true;
                bsr.MultiSelect = true;
                bsp.MultiSelect = true;
                bsq.MultiSelect = true;
                ((DataGridView)((Control)bza)).MultiSelect = true;
                bss.MultiSelect = false;
                bst.MultiSelect = false;
                btu.SelectedIndexChanged += cbw;
                btf.Enter += OnTabPageEnter;
                bsm.Enter += OnTabPageEnter;
                bso.Enter += OnTabPageEnter;
                bup.Enter += OnTabPageEnter;
                bsn.Enter += OnTabPageEnter;
                buc.Enter += OnTabPageEnter;
                btz.Enter += OnTabPageEnter;
                byz.Enter += OnTabPageEnter;
                bsr.KeyDown += cbs;
                bsp.KeyDown += cbs;
                bsq.KeyDown += cbs;
                ((Control)bza).KeyDown += cbs;
                bsr.SelectionChanged += OnRelativesGridSelectionChanged;
                bsp.SelectionChanged += OnRelativesGridSelectionChanged;
                bsq.SelectionChanged += OnRelativesGridSelectionChanged;
                bzi.SelectionChanged += OnSecondaryGridSelectionChanged;
                ((DataGridView)((Control)bza)).SelectionChanged += OnContactGridSelectionChanged;
                ((Control)bza).DoubleClick += cfv;
                // Leaving the first name field is where the gender is suggested.
                byh.Leave += cbx;
                _plusMinusParents.PlusClick += cgv;
                _plusMinusParents.MinusClick += cgu;
                _plusMinusParents.PlusHelpTextResourceId = "helptext0010_v2.0";
                _plusMinusParents.PlusHelpTextTipp = 25;
                _plusMinusParents.MinusHelpTextResourceId = "helptext02001_v2.0";
                _plusMinusPartner.PlusClick += cgz;
                _plusMinusPartner.MinusClick += cgw;
                _plusMinusPartner.PlusHelpTextResourceId = "helptext11001_v2.0";
                _plusMinusPartner.MinusHelpTextResourceId = "helptext0367_v2.0";
                _plusMinusPartner.PlusHelpTextTipp = 25;
                // cav shares its partner handlers and help texts with _plusMinusPartner, so both
                // controls act alike.
                cav.PlusClick += cgz;
                cav.MinusClick += cgw;
                cav.PlusHelpTextResourceId = "helptext11001_v2.0";
                cav.MinusHelpTextResourceId = "helptext0367_v2.0";
                cav.PlusHelpTextTipp = 25;
                _plusMinusSiblings.PlusClick += chb;
                _plusMinusSiblings.MinusClick += cha;
                _plusMinusSiblings.PlusHelpTextResourceId = "helptext0172_v2.0";
                _plusMinusSiblings.MinusHelpTextResourceId = "helptext0260_v2.0";
                _plusMinusSiblings.PlusHelpTextTipp = 25;
                _plusMinusChildren.PlusClick += che;
                _plusMinusChildren.MinusClick += chc;
                _plusMinusChildren.PlusHelpTextResourceId = "helptext0209_v2.0";
                _plusMinusChildren.MinusHelpTextResourceId = "helptext02001_v2.0";
                _plusMinusChildren.PlusHelpTextTipp = 25;
                cau.PlusClick += chf;
                cau.MinusClick += chd;
                cau.PlusHelpTextResourceId = "helptext01001_v2.0";
                cau.MinusHelpTextResourceId = "helptext02001_v2.0";
                cau.PlusHelpTextTipp = 25;
                // Each DelayedMouseHover is kept alive only by its event subscription. It is never
                // stored in a field.
                new DelayedMouseHover(btl).MouseHover += cdv;
                new DelayedMouseHover(llVater).MouseHover += cdw;
                new DelayedMouseHover(bsv).MouseHover += cdx;
                new DelayedMouseHover(bto).MouseHover += cdt;
                new DelayedMouseHover(btp).MouseHover += cdu;
                new DelayedMouseHover(bst).MouseHover += cdy;
                new DelayedMouseHover(bss).MouseHover += cdy;
                new DelayedMouseHover(bsp).MouseHover += cdy;
                new DelayedMouseHover(bsr).MouseHover += cdy;
                new DelayedMouseHover(bsq).MouseHover += cdy;
                new DelayedMouseHover(buq).MouseHover += cdz;
            }
        }

        /// <summary>
        /// Shows the info panel help text for the tab page being entered, picked by the page's
        /// Name. Renaming a page in the designer breaks this mapping silently. An unknown page only
        /// logs a warning and passes an empty help id to the panel. Nothing happens in the
        /// designer.
        /// </summary>
        private static void OnTabPageEnter(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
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
                        case "pageGeneralData":
                            hlp = "helptextDaten0001_v2.0";
                            break;
                        case "pageAddresses":
                            hlp = "helptextAdressen0001_v2.0";
                            break;
                        case "pageDocuments":
                            hlp = "helptextDokumente0001_v2.0";
                            break;
                        case "pagePictures":
                            hlp = "helptextBilder0001_v2.0";
                            break;
                        case "pageEvents":
                            hlp = "helptextEreignisse0001_v2.0";
                            break;
                        case "pageVeterinary":
                            hlp = "helptextVeterinär0001_v2.0";
                            break;
                        case "pagePublishings":
                            hlp = "helptextPublikationen0001_v2.0";
                            break;
                        case "pageContact":
                            hlp = "helptextKontakt0001_v2.0";
                            break;
                        default:
                            brf.Warn("unknown page: " + z_TabPage.Name);
                            break;
                    }

                    DialogBase.MessageService.InfoPanelStepDescription(hlp);
                }
            }
        }

        /// <summary>
        /// Handles the delete operation that GridFormatter raises for a grid. Which grid sent it
        /// decides how each selected item is cast and removed. Any operation other than "delete" is
        /// ignored. Items that fail their cast are logged and skipped, so one bad row does not stop
        /// the rest.
        /// </summary>
        private void OnGridBusinessOperation(object[] businessObjects, string operation, object sender)
        {
            using (LogManager.GetTracer(brf))
            {
                DataGridView gridView = sender as DataGridView;
                Assert.AssertNotNull(gridView, "sender cast failed");
                if (gridView == null)
                {
                    return;
                }

                if (operation != "delete")
                {
                    return;
                }

                bool updatePerson = false;
                List<IPerson> outFriends = new List<IPerson>();
                List<IPerson> outRelatives = new List<IPerson>();

                foreach (object item in businessObjects)
                {
                    // Child rows are Person objects themselves, while parent, sibling and
                    // grandparent rows are Relationship wrappers, so they are unwrapped through
                    // Relative.
                    if ((object)gridView == buq)
                    {
                        Person outPerson = item as Person;
                        if (outPerson == null)
                        {
                            brf.Error("cast failed");
                        }
                        else
                        {
                            brf.InfoFormat("Deletion: Removing child {0} from {1}", outPerson.Name, brn.Name);
                            outRelatives.Add(outPerson);
                        }
                    }

                    if ((object)gridView == bsq)
                    {
                        PartnerRelationship outPerson2 = item as PartnerRelationship;
                        if (outPerson2 == null)
                        {
                            brf.Error("cast failed");
                        }
                        else
                        {
                            brf.InfoFormat("Deletion: Removing partner {0} from {1}", outPerson2.Relative.Name, brn.Name);
                            // Partners are removed one at a time through cgx. The person is saved
                            // at the end only if at least one call reported a change.
                            if (cgx(outPerson2.Relative))
                            {
                                updatePerson = true;
                            }
                        }
                    }

                    if ((object)gridView == bsr)
                    {
                        Relationship outPerson3 = item as Relationship;
                        if (outPerson3 == null)
                        {
                            brf.Error("cast failed");
                        }
                        else
                        {
                            brf.InfoFormat("Deletion: Removing sibling {0} from {1}", outPerson3.Relative.Name, brn.Name);
                            outFriends.Add(outPerson3.Relative);
                        }
                    }

                    if ((object)gridView == bsp)
                    {
                        Relationship outPerson4 = item as Relationship;
                        if (outPerson4 == null)
                        {
                            brf.Error("cast failed");
                        }
                        else
                        {
                            brf.InfoFormat("Deletion: Removing parent {0} from {1}", outPerson4.Relative.Name, brn.Name);
                            outFriends.Add(outPerson4.Relative);
                        }
                    }

                    if ((object)gridView == bss)
                    {
                        Relationship outPerson5 = item as Relationship;
                        if (outPerson5 == null)
                        {
                            brf.Error("cast failed");
                        }
                        else
                        {
                            brf.InfoFormat("Deletion: Removing grand parent {0} from {1}", outPerson5.Relative.Name, brn.Name);
                            outFriends.Add(outPerson5.Relative);
                        }
                    }

                    if ((object)gridView == bst)
                    {
                        Relationship outPerson6 = item as Relationship;
                        if (outPerson6 == null)
                        {
                            brf.Error("cast failed");
                        }
                        else
                        {
                            brf.InfoFormat("Deletion: Removing greatgrand parent {0} from {1}", outPerson6.Relative.Name, brn.Name);
                            outFriends.Add(outPerson6.Relative);
                        }
                    }

                    // Contacts are taken straight out of the person's ContactData. They never
                    // reach RemoveRelationships, so no service update follows for them here.
                    if ((object)gridView == bza)
                    {
                        IContact outPerson7 = item as IContact;
                        if (outPerson7 == null)
                        {
                            brf.Error("cast failed");
                        }
                        else
                        {
                            brf.InfoFormat("Deletion: Removing contact {0} from {1}", outPerson7.Display, brn.Name);
                            brn.ContactData.Remove(outPerson7);
                        }
                    }
                }

                // The contact grid has to be told that its rows changed, because removal happened
                // on the underlying collection and not through the grid.
                if ((object)gridView == bza)
                {
                    bza.OnRowsAddedOrRemoved();
                }

                // The partner grid takes its own save path, so partner deletions never reach
                // RemoveRelationships. The counts check skips a needless save when every cast
                // failed.
                if ((object)gridView == bsq)
                {
                    if (updatePerson)
                    {
                        brj.UpdatePerson(brn);
                    }
                }
                else if (outFriends.Count > 0 || outRelatives.Count > 0)
                {
                    RemoveRelationships(brn, outFriends, outRelatives);
                }
            }
        }

        /// <summary>
        /// Runs with Person events switched off so that each single removal does not fire its own
        /// change notification. The KeepProperty scope puts EventsEnabled back to its earlier value
        /// when the block ends, even if a removal throws. The service update then runs once, after
        /// events are restored.
        /// </summary>
        private void RemoveRelationships(IPerson currentPerson, IEnumerable<IPerson> lstVerwandte, IEnumerable<IPerson> lstFreunde)
        {
            using (LogManager.GetTracer(brf))
            {
                using (var suspendEvents = Scope.KeepProperty(typeof(Person), nameof(Person.Settings.EventsEnabled)))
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

                brj.UpdatePerson(brn);
            }
        }

        /// <summary>
        /// Asks for confirmation before deleting the selected rows of a grid. The contact grid uses
        /// its own set of texts. The row count is passed into the message so the user sees how many
        /// rows will go. Any answer other than Yes cancels, including closing the box.
        /// </summary>
        private void DeleteSelectedRows(object sender)
        {
            using (LogManager.GetTracer(brf))
            {
                DataGridView gridView = sender as DataGridView;
                Assert.AssertNotNull(gridView, "sender cast failed");
                if (gridView == null)
                {
                    return;
                }

                int rowCount = gridView.SelectedRows.Count;
                bool cancel = false;
                if ((object)gridView == bza)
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
        /// Subscribes to PersonSelected on the person service, so the dialog reloads whenever
        /// another person is selected there.
        /// </summary>
        private void InitializeServices()
        {
            using (LogManager.GetTracer(brf))
            {
                brj = GetService<IPersonService>();
                brj.PersonSelected += OnPersonSelected;
                brk = GetService<IToolStripService>();
                brl = GetService<IMenuService>();
                brh = GetService<ILocationService>();
                bri = GetService<IMapService>();
            }
        }

        /// <summary>
        /// Returns true only when the user answers Yes. Any gender other than male is shown with
        /// the female label.
        /// </summary>
        private static bool ConfirmGenderChange(string name, Gender newGender)
        {
            using (LogManager.GetTracer(brf))
            {
                string genderName = (newGender == Gender.male) ? DialogBase.ResourceManager.GetLabel("helptext3005_v2.0") : DialogBase.ResourceManager.GetLabel("helptext0360_v2.0");
                return DialogBase.MessageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel("helptext3011_v2.0"), DialogBase.ResourceManager.GetMessage("helptext0043_v2.0", name, genderName)) == MessageResult.Yes;
            }
        }

        /// <summary>
        /// Suggests a gender from the first name. An empty name does nothing. If the current gender
        /// is the opposite one, the user is asked first, and a No keeps the current value. The
        /// "probable" and "5050" results lean toward the first gender in their name.
        /// </summary>
        private void DetermineGenderFromFirstName()
        {
            using (LogManager.GetTracer(brf))
            {
                if (string.IsNullOrEmpty(byh.Text))
                {
                    return;
                }

                NameMachine nameMachine = NameMachine.Instance;
                List<string> lstAlternativesUnisex;
                Gender currentGender = brn.Geschlecht;
                switch (nameMachine.QueryGender(byh.Text, out lstAlternativesUnisex))
                {
                    case NameMachine.Gender.male:
                    case NameMachine.Gender.femaleMaleProbable:
                    case NameMachine.Gender.femaleMale5050:
                        if (currentGender == Gender.female && !ConfirmGenderChange(byh.Text, Gender.male))
                        {
                            break;
                        }

                        btm.SelectedEnumWrapperValue = Converter.ConvertToString<Gender>(Gender.male);
                        break;
                    case NameMachine.Gender.female:
                    case NameMachine.Gender.maleFemaleProbable:
                    case NameMachine.Gender.maleFemale5050:
                        {
                            if (currentGender == Gender.male && !ConfirmGenderChange(byh.Text, Gender.female))
                            {
                                break;
                            }

                            btm.SelectedEnumWrapperValue = Converter.ConvertToString<Gender>(Gender.female);
                            break;
                        }
                    // An unknown name leaves the gender selector unchanged.
                    case NameMachine.Gender.unknown:
                        break;
                    case NameMachine.Gender.ambiguous:
                        {
                            // For an ambiguous name the user picks one of the unisex alternatives.
                            // The method then runs again on the chosen name. It recurses only as
                            // long as the user keeps confirming ambiguous picks, and Cancel ends
                            // it.
                            DlgUnknownName dlg = new DlgUnknownName(byh.Text, lstAlternativesUnisex);
                            if (dlg.ShowDialog() == DialogResult.OK)
                            {
                                byh.Text = dlg.SelectedName;
                                DetermineGenderFromFirstName();
                            }

                            break;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// Enables the online-only controls through the "BaseOnline" vote, then recalculates the
        /// map commands, which have their own conditions.
        /// </summary>
        private void UpdateOnlineState(bool bOnline)
        {
            using (LogManager.GetTracer(brf))
            {
                ControlState.Enablement.Vote("BaseOnline", bxu, bOnline);
                ControlState.Enablement.Vote("BaseOnline", bxv, bOnline);
                ControlState.Enablement.Vote("BaseOnline", buo, bOnline);
                UpdateMapCommands();
            }
        }

        /// <summary>
        /// Both map commands need the program online and a loaded person. Events also need at least
        /// one event that can be placed on a map, and addresses need geo data.
        /// </summary>
        private void UpdateMapCommands()
        {
            GetCommand(CommandEnum.ShowEventsOnMap).Status = (base.IsOnline && brn != null && EventViews.EventsOnMapAvailable) ? CommandStatus.Normal : CommandStatus.Disabled;
            GetCommand(CommandEnum.ShowAddressOnMap).Status = (base.IsOnline && brn != null && AddressViews.AddressesWithGeoDataAvailable) ? CommandStatus.Normal : CommandStatus.Disabled;
        }

        /// <summary>
        /// Loads the selected person while state watching is suspended, so filling the controls
        /// does not count as a user edit. If the dialog was opened with a target sub panel, that
        /// tab is selected. If a target address or event was also passed, its row is selected by
        /// position.
        /// </summary>
        private void OnPersonSelected(IPerson personSelected)
        {
            using (LogManager.GetTracer(brf))
            {
                using (StateWatchingContext.Suspend(this))
                {
                    cex(personSelected, executePanelCodeCheck: true, loadData: false);

                    string z_PalettenItem = DialogSwitchContext.SubPanel;
                    if (!string.IsNullOrEmpty(z_PalettenItem))
                    {
                        SelectSubPanel(z_PalettenItem);

                        Location address = DialogSwitchContext.SubItem as Location;
                        if (z_PalettenItem == "pageAddresses" && address != null)
                        {
                            // The address is matched by reference, not by value, so a different
                            // but equal Location object is not found and FindIndex gives -1.
                            new SubDialog(AddressViews).grz(personSelected.AddressLocations.ToList().FindIndex((PersonAddress a) => object.ReferenceEquals(a.AddressLocation, address)));
                        }

                        PersonEvent ev = DialogSwitchContext.SubItem as PersonEvent;
                        if (z_PalettenItem == "pageEvents" && ev != null)
                        {
                            // IndexOf returns -1 when the event is not in the person's list.
                            new SubDialog(EventViews).grz(personSelected.PersonEvents.IndexOf(ev));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches to the tab named by subPanel. Unknown names, where ToIndex is below 0, leave
        /// the tab unchanged. Only the events and addresses tabs also get gsf called on their sub
        /// dialog.
        /// </summary>
        private void SelectSubPanel(string subPanel)
        {
            using (LogManager.GetTracer(brf))
            {
                int index = DlgPersonTabs.ToIndex(subPanel);
                if (index < 0)
                {
                    return;
                }

                byd.SelectedIndex = index;
                if (!(subPanel == "pageEvents"))
                {
                    if (!(subPanel == "pageAddresses"))
                    {
                        return;
                    }
                }
                else
                {
                    new SubDialog(EventViews).gsf();
                    return;
                }

                new SubDialog(AddressViews).gsf();
            }
        }

        /// <summary>
        /// The date field is shown for birth always, and for other events only when the person is
        /// deceased. Focus moves to it only when it has just become visible on a dialog that is
        /// already shown. BeginInvoke defers the focus until the visibility change has been
        /// applied. Without the handle check, BeginInvoke would throw.
        /// </summary>
        private void UpdateEventDateVisibility(bool bGeburt, Control editLabel, DateControl dateControl, bool focusWhenShown = false)
        {
            using (LogManager.GetTracer(brf))
            {
                bool showEventDate = bGeburt || brn.IstVerstorben;
                bool focusDate = focusWhenShown && !bGeburt && showEventDate && !dateControl.Visible && base.IsShown && base.IsHandleCreated;

                ControlState.Visibility.Vote("EditPossible", editLabel, showEventDate);
                ControlState.Visibility.Vote("EditPossible", dateControl, showEventDate);

                if (focusDate)
                {
                    BeginInvoke(new MethodInvoker(delegate
                    {
                        dateControl.GetEditControl().Focus();
                    }));
                }
            }
        }

        /// <summary>
        /// Stores the sender as brz, the most recently selected grid. The action button is enabled
        /// only while at least one row is selected.
        /// </summary>
        private void UpdateSelectionButton(object sender, Control buttonToActivate)
        {
            using (LogManager.GetTracer(brf))
            {
                DataGridView gridView = sender as DataGridView;
                Assert.AssertNotNull(gridView, "sender cast failed");
                if (gridView != null)
                {
                    brz = gridView;
                    ControlState.Enablement.Vote("SelectionPosible", buttonToActivate, gridView.SelectedRows.Count > 0);
                }
            }
        }

        private void OnRelativesGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionButton(sender, bxk);
        }

        private void OnChildrenGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionButton(sender, bzd);
        }

        private void OnPartnerGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionButton(sender, bzc);
        }

        private void OnContactGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionButton(sender, bze);
        }

        private void OnSecondaryGridSelectionChanged(object sender, EventArgs e)
        {
            UpdateSelectionButton(sender, bzj);
        }
    }
}
