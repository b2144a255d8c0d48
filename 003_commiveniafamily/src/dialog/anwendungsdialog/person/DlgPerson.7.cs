using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using com.mivenia.family.businessobjects.person.verwandschaft.kinder;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.person.events;
using com.mivenia.family.dialog.anwendungsdialog.history;
using com.mivenia.family.dialog.anwendungsdialog.person.addresses;
using com.mivenia.family.dialog.anwendungsdialog.trees;
using com.mivenia.family.dialog.anwendungsdialog.subscription;
using com.mivenia.family.dialog.anwendungsdialog.tools;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.person;
using dallaNorRessource.Controls.Dialogs.Person;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.dialog.anwendungsdialog.tier;
using com.mivenia.family.dto;
using com.mivenia.family.businessobjects.person.@event;
using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.controls.grid;
using com.mivenia.framework.gui.controls.shortcuts;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.message.xmessagebox;
using static dallaNorRessource.ControlHelper;
using Microsoft.Web.WebView2.WinForms;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
    public sealed partial class DlgPerson : CheckDirtyDialog, IPersonCommand
    {
        private void ShowEventViews(object sender, EventArgs e)
        {
            new SubDialog(EventViews).gsa();
        }

        private void ShowAddressViews(object sender, EventArgs e)
        {
            new SubDialog(AddressViews).gsa();
        }

        /// <summary>
        /// Relationships without a relative are skipped. If none remain, ShowPersonTip shows
        /// nothing.
        /// </summary>
        private void ShowRelationshipTip(IEnumerable<Relationship> list)
        {
            List<IPerson> list2 = new List<IPerson>();
            foreach (Relationship item in list)
            {
                if (item.Relative != null)
                {
                    list2.Add(item.Relative);
                }
            }
            ShowPersonTip(list2.ToArray());
        }

        /// <summary>
        /// A null or empty array shows no card.
        /// </summary>
        private void ShowPersonTip(params IPerson[] parameters)
        {
            // Each call opens a new card at the cursor. Earlier cards are not closed here.
            if (parameters != null && parameters.Length != 0)
            {
                DlgPersonTip dlgPersonTip = new DlgPersonTip(Cursor.Position, brj, brh, parameters);
                dlgPersonTip.Show();
            }
        }

        private void ShowSiblingsTip(object sender)
        {
            ShowRelationshipTip(brn.AllSiblings);
        }

        private void ShowChildrenTip(object sender)
        {
            ShowRelationshipTip(brn.Kinder);
        }

        private void ShowLinkedPersonTip(object sender)
        {
            // The person comes from the link via ccs. A link without one shows no card.
            IPerson iPerson = ccs((LinkLabel)sender);
            if (iPerson != null)
            {
                // The cast yields null for an IPerson that is not a Person. That call then passes
                // a single null element, not an empty array.
                ShowPersonTip(iPerson as Person);
            }
        }

        private void ShowFatherTip(object sender)
        {
            // No tip is shown when no biological father is set.
            if (brn.BiologicalFather != null)
            {
                ShowPersonTip(brn.BiologicalFather as Person);
            }
        }

        private void ShowMotherTip(object sender)
        {
            if (brn.BiologicalMother != null)
            {
                ShowPersonTip(brn.BiologicalMother as Person);
            }
        }

        private void ShowHoveredRelativeTip(object sender)
        {
            using (LogManager.GetTracer(brf))
            {
                // The hovered row may be empty or not a Relationship. In both cases no card is
                // shown.
                Relationship relationship = (sender as DataGridView).HoveredItem() as Relationship;
                IPerson relative = relationship != null ? relationship.Relative : null;
                if (relative == null)
                {
                    return;
                }
                DlgPersonTip dlgPersonTip = new DlgPersonTip(Cursor.Position, brj, brh, relative);
                dlgPersonTip.Show();
            }
        }

        private void ShowHoveredPersonTip(object sender)
        {
            using (LogManager.GetTracer(brf))
            {
                Person person = (sender as DataGridView).HoveredItem() as Person;
                if (person != null)
                {
                    DlgPersonTip dlgPersonTip = new DlgPersonTip(Cursor.Position, brj, brh, person);
                    dlgPersonTip.Show();
                }
            }
        }

        private void ChildrenDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    RelationCheckProblem relationCheckProblem = new RelationCheckProblem();
                    // The check runs inside this context so any reason it fails is written into
                    // relationCheckProblem, which gives the warning text.
                    using (RelationCheckProblemContextHelper.DefineContext(person, dallaNorRessource.SchluesselWoerter.Support.DefineContext.RelationCheckContext, relationCheckProblem))
                    {
                        // Only a person who passes the child check gets the Move effect and can be
                        // dropped.
                        if (person.CanBeChildOf(brn))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            DialogBase.MessageService.InfoPanelWarningFormat(relationCheckProblem.Message);
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        private void ChildrenDragOver(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                // The check repeats on every drag-over. The caption changes only for a valid
                // child.
                if (person != null && person.CanBeChildOf(brn))
                {
                    string text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Child) + ": " + person.Name;
                    // Comparing first avoids a Refresh on each mouse move while the text is
                    // unchanged.
                    if (bsw.Text != text)
                    {
                        bsw.Text = text;
                        bsw.Refresh();
                    }
                }
            }
        }

        private void ChildrenDragLeave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                // Leaving the area restores the caption and clears any warning left by the enter
                // check.
                ResetChildrenCaption();
                DialogBase.MessageService.InfoPanelWarningFormat(string.Empty);
            }
        }

        private void ResetChildrenCaption()
        {
            using (LogManager.GetTracer(brf))
            {
                // The default label is compared before assigning, so a repaint happens only when
                // the caption actually changes.
                if (bsw.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Child))
                {
                    bsw.Text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Child);
                    bsw.Refresh();
                }
            }
        }

        private void AskAddChildToPartner(IPerson child)
        {
            using (LogManager.GetTracer(brf))
            {
                // No current partner means there is nobody to offer the child to.
                IPerson currentPartner = brn.CurrentPartner;
                if (currentPartner == null)
                {
                    return;
                }
                // The partner may already list the child. Then the question is not asked, so no
                // duplicate relation is offered.
                bool flag = false;
                foreach (Relationship item in currentPartner.Kinder)
                {
                    if (item.Relative == child)
                    {
                        flag = true;
                    }
                }
                // The child is added to the current partner only if the user confirms.
                if (!flag && DialogBase.MessageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.CurrentLifePartner), DialogBase.ResourceManager.GetMessage(SchlüsselWörterRessource.GetMessage.CurrentLifePartnerSet, child.Name, currentPartner.Name)) == MessageResult.Yes)
                {
                    currentPartner.AddRelative(child, Kind.Objekt);
                }
            }
        }

        private void ChildrenDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                // The caption is restored before the drop is handled, because no DragLeave follows
                // a drop.
                ResetChildrenCaption();
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    // The child relation itself is not added here. Only the offer to add the child
                    // to the current partner runs inside the update.
                    UpdateRelationships(delegate
                    {
                        AskAddChildToPartner(person);
                    });
                }
            }
        }

        private void ParentsDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    // The parent check follows the same pattern as the child check: it sets Move
                    // on success, or shows the reason and sets None.
                    RelationCheckProblem relationCheckProblem = new RelationCheckProblem();
                    using (RelationCheckProblemContextHelper.DefineContext(person, dallaNorRessource.SchluesselWoerter.Support.DefineContext.RelationCheckContext, relationCheckProblem))
                    {
                        if (person.CanBeParentOf(brn))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            DialogBase.MessageService.InfoPanelWarningFormat(relationCheckProblem.Message);
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        private void ParentsDragOver(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null && person.CanBeParentOf(brn))
                {
                    string text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Parent) + ": " + person.Name;
                    if (bsu.Text != text)
                    {
                        bsu.Text = text;
                        bsu.Refresh();
                    }
                }
            }
        }

        private void ParentsDragLeave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                ResetParentsCaption();
            }
        }

        private void ResetParentsCaption()
        {
            using (LogManager.GetTracer(brf))
            {
                if (bsu.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Parent))
                {
                    bsu.Text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Parent);
                    bsu.Refresh();
                }
            }
        }

        private void ParentsDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                // As with children, the caption is reset first on drop.
                ResetParentsCaption();
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    UpdateRelationships(delegate
                    {
                        // Only one of the two calls acts, chosen by the dropped person's sex, so a
                        // person is never added as both father and mother.
                        person.getIfMale(() => addParent(person, brn, Elter.Vater));
                        person.getIfFemale(() => addParent(person, brn, Elter.Mutter));
                    });
                }
            }
        }

        private void SiblingsDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    RelationCheckProblem relationCheckProblem = new RelationCheckProblem();
                    using (RelationCheckProblemContextHelper.DefineContext(person, dallaNorRessource.SchluesselWoerter.Support.DefineContext.RelationCheckContext, relationCheckProblem))
                    {
                        if (person.CanBeSiblingOf(brn))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            DialogBase.MessageService.InfoPanelWarningFormat(relationCheckProblem.Message);
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        private void SiblingsDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                ResetSiblingsCaption();
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    UpdateRelationships(delegate
                    {
                        // The sibling role comes from the dropped person's sex, as with parents.
                        person.getIfMale(() => addSibling(person, brn, Geschwister.Bruder));
                        person.getIfFemale(() => addSibling(person, brn, Geschwister.Schwester));
                    });
                }
            }
        }

        private void SiblingsDragOver(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null && person.CanBeSiblingOf(brn))
                {
                    string text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Sibling) + ": " + person.Name;
                    if (btn.Text != text)
                    {
                        btn.Text = text;
                        btn.Refresh();
                    }
                }
            }
        }

        private void SiblingsDragLeave(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                ResetSiblingsCaption();
            }
        }

        private void ResetSiblingsCaption()
        {
            using (LogManager.GetTracer(brf))
            {
                if (btn.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Sibling))
                {
                    btn.Text = DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Sibling);
                    btn.Refresh();
                }
            }
        }

        private void FriendsDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    RelationCheckProblem relationCheckProblem = new RelationCheckProblem();
                    using (RelationCheckProblemContextHelper.DefineContext(person, dallaNorRessource.SchluesselWoerter.Support.DefineContext.RelationCheckContext, relationCheckProblem))
                    {
                        if (person.CanBeFriendOf(brn))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            DialogBase.MessageService.InfoPanelWarningFormat(relationCheckProblem.Message);
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        private void FriendsDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    UpdateRelationships(delegate
                    {
                        // The friend is added only if not already listed, so repeated drops do not
                        // duplicate it.
                        if (!brn.HasFriends(person))
                        {
                            RelativesHelper.AddFriend(person, brn);
                        }
                    });
                }
            }
        }

        private void PartnersDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    RelationCheckProblem relationCheckProblem = new RelationCheckProblem();
                    using (RelationCheckProblemContextHelper.DefineContext(person, dallaNorRessource.SchluesselWoerter.Support.DefineContext.RelationCheckContext, relationCheckProblem))
                    {
                        if (person.CanBePartnerOf(brn))
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            DialogBase.MessageService.InfoPanelWarningFormat(relationCheckProblem.Message);
                            e.Effect = DragDropEffects.None;
                        }
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        private void PartnersDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    UpdateRelationships(delegate
                    {
                        // The spouse role comes from the dropped person's sex.
                        person.getIfMale(() => setRelationship(person, brn, EhePartner.Gatte));
                        person.getIfFemale(() => setRelationship(person, brn, EhePartner.Gattin));
                    });
                }
            }
        }

        private void RelativesDragEnter(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    // The general relations area accepts only a person with no relationship to brn
                    // yet. It uses no RelationCheckProblem context, so its warning is built from
                    // the two names.
                    if (!brn.IsRelationshipDefined(person))
                    {
                        e.Effect = DragDropEffects.Move;
                    }
                    else
                    {
                        DialogBase.MessageService.InfoPanelWarning(DialogBase.ResourceManager.GetMessage(SchlüsselWörterRessource.GetMessage.RelationshipConflict, brn.Name, person.Name));
                        e.Effect = DragDropEffects.None;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }

        private void RelativesDragDrop(object sender, DragEventArgs e)
        {
            using (LogManager.GetTracer(brf))
            {
                IPerson person = DragHelper.GetPerson(e);
                if (person != null)
                {
                    // The role is chosen before any change is made. Cancelling the dialog leaves
                    // brn untouched and skips the refresh.
                    DlgSelectRelationRole dlg = new DlgSelectRelationRole(brj, brh, brn, person);
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    UpdateRelationships(delegate
                    {
                        // This nests inside the scope already opened by UpdateRelationships.
                        // Events stay off while the chosen role is added.
                        using (Scope.KeepProperty(typeof(Person), "CreationOwner"))
                        {
                            Person.Settings.EventsEnabled = false;
                            brn.AddRelative(person, dlg.Role);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Every relationship change from a drop runs through here, so the dialog refreshes the
        /// same way whatever the drop target. The finally block refreshes even when the change
        /// throws, so the view never keeps showing a half-applied edit.
        /// </summary>
        private void UpdateRelationships(Action updateRelationships)
        {
            try
            {
                // Person events stay disabled only while the change runs. The scope is disposed
                // before the refresh below, so that refresh sees the restored settings.
                using (Scope.KeepProperty(typeof(Person), "CreationOwner"))
                {
                    Person.Settings.EventsEnabled = false;
                    updateRelationships();
                }
            }
            finally
            {
                // brn is pushed back after every change because a drop can change relatives of brn
                // and of the dropped person.
                brj.UpdatePerson(brn);
                // An empty first name or last name makes cfa run again explicitly for brn.
                if (string.IsNullOrEmpty(brn.Vornamen) || string.IsNullOrEmpty(brn.Nachname))
                {
                    cfa(brn);
                }
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first, then the dialog starts on a new person.
            base.OnLoad(e);
            NewPerson();
        }

        private void SetPerson(IPerson person, bool setInitialState, bool force)
        {
            using (LogManager.GetTracer(brf))
            {
                // A non-short-circuit OR. Both sides are always evaluated, and force reloads even
                // when the same person is passed again.
                if ((person != brn) | force)
                {
                    brn = person;
                    Person person2 = person as Person;
                    if (person2 != null)
                    {
                        // The handler is added each time this branch runs, including forced
                        // reloads of the same Person.
                        person2.PersonChanged += cfa;
                    }
                    bsi.DataSource = new PersonDto(brn);
                    brj.ShowPersonInTrees(person);
                    brh.MergePerson(person);
                    EventViews.SelectPerson(person);
                    AddressViews.eac(person);
                    ControlState.Visibility.Vote("DesignTimeController", _btnCheckSpelling, false);
                }
                else if (!base.IsReloading)
                {
                    brm.Activate(false);
                    bsi.Update();
                }
                // These steps run on both paths, so captions, tooltip, link states and the Reload
                // command always match brn afterwards.
                cfb(setInitialState);
                cez();
                base.SetSpecialTooltip(btt, brn.GrundUnbekanntesAlter);
                UpdateLinkEnablement();
                base.GetCommand("Reload").Status = CommandStatus.Enabled;
            }
        }

        /// <summary>
        /// Each link is enabled only when its text differs from its plain default label. A link
        /// still showing just its label has no relative behind it.
        /// </summary>
        private void UpdateLinkEnablement()
        {
            using (LogManager.GetTracer(brf))
            {
                ControlState.Enablement.Vote("DesignTimeController", bsv, bsv.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Father));
                ControlState.Enablement.Vote("DesignTimeController", llVater, llVater.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Mother));
                ControlState.Enablement.Vote("DesignTimeController", btl, (btl.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Children)));
                ControlState.Enablement.Vote("DesignTimeController", bto, (bto.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Siblings)));
                ControlState.Enablement.Vote("DesignTimeController", btp, (btp.Text != DialogBase.ResourceManager.GetLabel(SchlüsselWörterRessource.GetLabel.Friend)));
            }
        }
    }
}
