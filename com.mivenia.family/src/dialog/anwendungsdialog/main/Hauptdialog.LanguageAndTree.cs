/*
 * Handles the main dialog's language switching and relabelling, a few status-bar and tree
 * handlers, and the level filters for the person grid. A language menu click goes to
 * ChangeLanguage. It checks whether the current dialog may be left, then sets
 * ResourceManager.Language and saves the persons while state watching is suspended.
 * LanguageChangedEventReaction rewrites every caption, tooltip and header from the resources of
 * the active language, stores the ISO code, reloads the thesaurus when needed, and calls the base
 * reaction last. The filter handlers share the filterLevel1/2/3/A flags: they set these flags
 * first, and then FilterPersonList turns them into control visibility votes and a service
 * criterion before refreshing the grid.
 */
#region Using directives

using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.thesaurus;
using com.mivenia.framework.gui.command;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.message.xmessagebox;
using com.mivenia.framework.gui.service;
using com.mivenia.family.application;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dialog.anwendungsdialog.person;
using com.mivenia.family.dialog.management;
using com.mivenia.family.files;
using com.mivenia.family.interfaces;
using com.mivenia.family.service.interfaces;
using com.mivenia.family.service.navigation;
using dallaNorRessource;
using Application = com.mivenia.framework.common.Application;

#endregion

namespace com.mivenia.family.dialog.anwendungsdialog.main;

/// <summary>
///     Depicts the main application dialog.
/// </summary>
public sealed partial class Hauptdialog
{
    /// <summary>
    /// Switches the UI language to newCode and shows newImage on picLngDe. Nothing happens if the
    /// current dialog is a CheckDirtyDialog whose DoLeave returns false.
    /// </summary>
    private void ChangeLanguage(IsoCode newCode, Image newImage)
    {
        using (LogManager.GetTracer(log))
        {
            // The as-cast gives null when the current dialog is not a CheckDirtyDialog, and then
            // both the leave check and the suspension are skipped.
            CheckDirtyDialog currentDialog = DialogManager.Instance.CurrentDialogCore as CheckDirtyDialog;

            // Only DoLeave's return value decides here; its out value is discarded.
            if ((currentDialog != null) && !currentDialog.DoLeave(out bool _))
            {
                return;
            }

            // The embedded "RPPerson" dialog is handled the same way: it is null when it is absent
            // or not a CheckDirtyDialog.
            CheckDirtyDialog embeddedDialog = DialogManager.Instance.GetEmbeddedDialog("RPPerson") as CheckDirtyDialog;
            // A log entry made during the change shows its notice once the
            // progress box is gone: under Mono the progress box, shown modally on its own thread, takes
            // every click from a notice shown by this thread meanwhile.
            LogManager.EventsDisabled = true;

            // A using statement on a null resource is legal in C# and simply disposes nothing. The
            // two suspensions are nested, so they end in reverse order when the block is left,
            // also on an exception.
            using (currentDialog != null ? StateWatchingContext.Suspend(currentDialog) : null)
            {
                using (embeddedDialog != null ? StateWatchingContext.Suspend(embeddedDialog) : null)
                {
                    // The flag image, the language switch and the save all happen while both
                    // dialogs are suspended, in this order.
                    picLngDe.Image = newImage;
                    ResourceManager.Language = newCode;
                    _personService.SaveToFile();
                }
            }
            // Log events are turned back on only after both suspensions have ended.
            LogManager.EventsDisabled = false;
        }
    }

    /// <summary>
    /// Each language handler passes its IsoCode together with the image of its own menu item, so
    /// picLngDe then shows that item's image.
    /// </summary>
    private void LngDeutsch_Click(
        object sender,
        EventArgs e)
    {
        ChangeLanguage(IsoCode.GERMAN, lngDeutsch.Image);
    }

    private void LngEnglisch_Click(
        object sender,
        EventArgs e)
    {
        ChangeLanguage(IsoCode.ENGLISH, lngEnglisch.Image);
    }

    private void LngUngarisch_Click(
        object sender,
        EventArgs e)
    {
        ChangeLanguage(IsoCode.HUNGARIAN, lngUngarisch.Image);
    }

    private void LngPolnisch_Click(
        object sender,
        EventArgs e)
    {
        ChangeLanguage(IsoCode.POLISH, lngPolnisch.Image);
    }

    private void LngHebraeisch_Click(
        object sender,
        EventArgs e)
    {
        ChangeLanguage(IsoCode.HEBREW, lngHebraeisch.Image);
    }

    /// <summary>
    /// Relabels all controls of the main dialog from the resources of ResourceManager.Language,
    /// stores the language code, and picks the thesaurus for that language.
    /// </summary>
    protected override void LanguageChangedEventReaction()
    {
        using (LogManager.GetTracer(log))
        {
            // Settings are written and the progress box is shown only when the application state
            // exists and is loaded and the ISettings root service is available.
            ISettings settings = Application.Instanz.GetRootService<ISettings>();

            if ((_applicationState != null) && _applicationState.IsLoaded && (settings != null))
            {
                MessageService.ShowProgress(RE.APPLICATION_LANGUAGE_WILL_BE_CHANGED, RE.OVERALL, false);
                // The language is stored as the string from IsoCode2String, and Touch is then
                // called on the settings.
                settings.IsoCode = ResourceManager.IsoCode2String(ResourceManager.Language);
                settings.Touch();
            }

            // The ribbon captions are translated as a group first; the following lines set the
            // texts of the single ribbon items.
            m_RibbonCaptions.Translate();

            mapgedcom.Text = ResourceManager.GetLabel(RE.TOOLSUBSHOWTREE);
            findPerson.Text = ResourceManager.GetLabel(RE.RIBBONFIND);
            editPerson.Text = ResourceManager.GetLabel(RE.EDIT);
            searchOnPeople2.Text = ResourceManager.GetLabel(RE.RIBBONEINSTELLUNGENSUCHE);
            editPerson2.Text = ResourceManager.GetLabel(RE.EDIT);
            ribbonButtonSearchOnPeople.Text = ResourceManager.GetLabel(RE.RIBBONEINSTELLUNGENSUCHE);
            ribbonButtonExtras.Text = ResourceManager.GetLabel(RE.RIBBONEXTRAS);
            ribbonButtonExtras.ScreenTip.Caption = ResourceManager.GetLabel(RE.HAUPTEXTRAS);
            ribbonButtonExtras.ScreenTip.Text = ResourceManager.GetLabel(RE.RIBBONEXTRASTIP);

            ribbonButtonFile.Text = ResourceManager.GetLabel(RE.HAUPTDATEI);
            ribbonButtonPrevious.Text = ResourceManager.GetLabel(RE.HAUPTFILTERF);
            ribbonButtonPreviousPerson.Text = ResourceManager.GetLabel(RE.HAUPTFILTERV);
            ribbonButtonFirstPerson.Text = ResourceManager.GetLabel(RE.HAUPTERSTEPERSON);
            ribbonButtonLastPerson.Text = ResourceManager.GetLabel(RE.HAUPTLETZTEPERSON);
            ribbonButtonLoadPeople.Text = ResourceManager.GetLabel(RE.HAUPTACHPE);
            ribbonButtonNextPerson.Text = ResourceManager.GetLabel(RE.HAUPTFILTERA);
            ribbonButtonNext.Text = ResourceManager.GetLabel(RE.HAUPTFILTER1);
            ribbonButtonPrev.Text = ResourceManager.GetLabel(RE.HAUPTFILTER2);
            ribbonButtonLevel3.Text = ResourceManager.GetLabel(RE.HAUPTFILTER3);
            ribbonButtonShowAll.Text = ResourceManager.GetLabel(RE.HAUPTANZALL);
            ribbonButtonFavorites.Text = ResourceManager.GetLabel(RE.HAUPTFAVORITEN);
            ribbonButtonDeceased.Text = ResourceManager.GetLabel(RE.HAUPTVERSTORBENE);
            ribbonButtonEmployees.Text = ResourceManager.GetLabel(RE.HAUPTANGESTELLTE);
            ribbonButtonCurrentPerson.Text = ResourceManager.GetLabel(RE.HAUPTAKTUELLEPERSON);
            ribbonButtonErrors.Text = ResourceManager.GetLabel(RE.HAUPTFEHLERLISTE);
            ribbonButtonWarnings.Text = ResourceManager.GetLabel(RE.HAUPTWARNUNGSLISTE);
            ribbonButtonInfos.Text = ResourceManager.GetLabel(RE.HAUPTHINWEISLISTE);
            ribbonButtonLog.Text = ResourceManager.GetLabel(RE.HAUPTPROTOKOLL);
            ribbonButtonChangedPersons.Text = ResourceManager.GetLabel(RE.HAUPTPERSONENVER);
            ribbonButtonOnline.Text = ResourceManager.GetLabel(RE.HAUPTON);
            ribbonButtonOffline.Text = ResourceManager.GetLabel(RE.HAUPTOFF);
            ribbonButtonLanguage.Text = ResourceManager.GetLabel(RE.HAUPTSPRACHE);
            // Each toolbar and menu item gets the same resource for Text and ToolTipText, and it
            // matches its ribbon twin: btnPrevious and ribbonButtonPrevious, for example, both use
            // RE.HAUPTFILTERF.
            btnPrevious.ToolTipText = ResourceManager.GetLabel(RE.HAUPTFILTERF);
            btnPrevious.Text = ResourceManager.GetLabel(RE.HAUPTFILTERF);
            previousPerson.ToolTipText = ResourceManager.GetLabel(RE.HAUPTFILTERV);
            previousPerson.Text = ResourceManager.GetLabel(RE.HAUPTFILTERV);
            loadPeopleIntoDG.ToolTipText = ResourceManager.GetLabel(RE.HAUPTACHPE);
            loadPeopleIntoDG.Text = ResourceManager.GetLabel(RE.HAUPTACHPE);
            nextPerson.ToolTipText = ResourceManager.GetLabel(RE.HAUPTFILTERA);
            nextPerson.Text = ResourceManager.GetLabel(RE.HAUPTFILTERA);
            nextBtn.ToolTipText = ResourceManager.GetLabel(RE.HAUPTFILTER1);
            nextBtn.Text = ResourceManager.GetLabel(RE.HAUPTFILTER1);
            prevBtn.ToolTipText = ResourceManager.GetLabel(RE.HAUPTFILTER2);
            prevBtn.Text = ResourceManager.GetLabel(RE.HAUPTFILTER2);
            menuItemLevel3.ToolTipText = ResourceManager.GetLabel(RE.HAUPTFILTER3);
            menuItemLevel3.Text = ResourceManager.GetLabel(RE.HAUPTFILTER3);
            menuItemFavorites.ToolTipText = ResourceManager.GetLabel(RE.HAUPTFAVORITEN);
            menuItemFavorites.Text = ResourceManager.GetLabel(RE.HAUPTFAVORITEN);
            menuItemEmployees.ToolTipText = ResourceManager.GetLabel(RE.HAUPTANGESTELLTE);
            menuItemEmployees.Text = ResourceManager.GetLabel(RE.HAUPTANGESTELLTE);
            menuItemDeceased.ToolTipText = ResourceManager.GetLabel(RE.HAUPTVERSTORBENE);
            menuItemDeceased.Text = ResourceManager.GetLabel(RE.HAUPTVERSTORBENE);
            menuItemCurrentPerson.ToolTipText = ResourceManager.GetLabel(RE.HAUPTAKTUELLEPERSON);
            menuItemCurrentPerson.Text = ResourceManager.GetLabel(RE.HAUPTAKTUELLEPERSON);
            menuItemErrors.ToolTipText = ResourceManager.GetLabel(RE.HAUPTFEHLERLISTE);
            menuItemErrors.Text = ResourceManager.GetLabel(RE.HAUPTFEHLERLISTE);
            menuItemWarnings.ToolTipText = ResourceManager.GetLabel(RE.HAUPTWARNUNGSLISTE);
            menuItemWarnings.Text = ResourceManager.GetLabel(RE.HAUPTWARNUNGSLISTE);
            menuItemLanguage.ToolTipText = ResourceManager.GetLabel(RE.HAUPTSPRACHEN);
            menuItemLanguage.Text = ResourceManager.GetLabel(RE.HAUPTSPRACHEN);
            lngDeutsch.Text = ResourceManager.GetLabel(RE.HAUPT);
            lngEnglisch.Text = ResourceManager.GetLabel(RE.HAUPTENGL);
            lngUngarisch.Text = ResourceManager.GetLabel(RE.HAUPTUNGA);
            lngPolnisch.Text = ResourceManager.GetLabel(RE.HAUPTPOLN);
            lngHebraeisch.Text = ResourceManager.GetLabel(RE.HAUPTHEBR);
            picLngDe.ToolTipText = ResourceManager.GetLabel(RE.HAUPTUEBERSCHDEUT);
            cmdForPicError.Text = ResourceManager.GetLabel(RE.HAUPTFHLER);
            cmdForPicWarning.Text = ResourceManager.GetLabel(RE.HAUPTFFARNUNG);
            cmdForPicError2.Text = ResourceManager.GetLabel(RE.HAUPTFHLER);
            cmdForPicWarning2.Text = ResourceManager.GetLabel(RE.HAUPTFFARNUNG);
            lblOnlineStatus.Text = ResourceManager.GetLabel(RE.HAUPTOFF);
            // The current online flag is handed to OnIsOnlineChanged right after the status label
            // text has been reset.
            OnIsOnlineChanged(Application.Instanz.NetworkConnectionAvailability.IsOnline);
            picError.ToolTipText = ResourceManager.GetLabel(RE.HAUPTTOOLFEHLER);
            picWarning.ToolTipText = ResourceManager.GetLabel(RE.HAUPTTOOLWARNUNG);
            picInfo.ToolTipText = ResourceManager.GetLabel(RE.HAUPTTOOLHINWEIS);
            lblChangedPersons.ToolTipText = ResourceManager.GetLabel(RE.HAUPTTOOLPERSONENVER);
            picConnection.ToolTipText = ResourceManager.GetLabel(RE.HAUPTTOOLVERBINDUNG);
            // This tooltip is a formatted message with the current file name, so it uses
            // GetMessage instead of GetLabel.
            lblFileInfo.ToolTipText = ResourceManager.GetMessage(RE.HAUPTTOOLDATEI, FileNames.CurrentFileName);
            btnNew.Text = ResourceManager.GetLabel(RE.NEU);
            btnNew.ToolTipText = ResourceManager.GetLabel(RE.HAUPTTOOLNEU);
            btnFavorites.Text = ResourceManager.GetLabel(RE.HAUPTFAVORITEN);
            btnFavorites.ToolTipText = ResourceManager.GetLabel(RE.HAUPTTOOLFAVORITEN);
            btnSearch.Text = ResourceManager.GetLabel(RE.HAUPTSUCHE);
            btnSearch.ToolTipText = ResourceManager.GetLabel(RE.HAUPTTOOLSUCHE);
            lblOnlineStatus.Text = ResourceManager.GetLabel(RE.HAUPTSTATUS);
            lblOnlineStatus.ToolTipText = ResourceManager.GetLabel(RE.HAUPTSTATUSTIP);
            // Tab pages and grid column headers are relabelled here as well. Their texts are not
            // covered by the ribbon translation above.
            _personTabPage.Text = ResourceManager.GetLabel(RE.PERSONEN);
            tabFamily.Text = ResourceManager.GetLabel(RE.FAMILIE);
            tabTree.Text = ResourceManager.GetLabel(RE.HAUPTBAUM);
            tabExtras.Text = ResourceManager.GetLabel(RE.HAUPTEXTRAS);
            tabMedia.Text = ResourceManager.GetLabel(RE.MEDIEN);
            tabNames.Text = ResourceManager.GetLabel(RE.NAME);
            lblEvents.Text = ResourceManager.GetLabel(RE.EREIGNISSE);
            columnPerson.HeaderText = ResourceManager.GetLabel(RE.HAUPTPERSON);
            columnName.HeaderText = ResourceManager.GetLabel(RE.NAME);
            LebensDaten.HeaderText = ResourceManager.GetLabel(RE.LEBENSDATEN);
            chOnfavorites.Text = ResourceManager.GetLabel(RE.HAUPTBEZIEHUNGSFILTER);
            lblFilter.Text = ResourceManager.GetLabel(RE.FILTER);

            // Unlike the settings write above, this runs whenever the application state exists,
            // even if it is not loaded or ISettings is missing.
            if (_applicationState != null)
            {
                _applicationState.ToSettings.IsoCode = ResourceManager.IsoCode2String(ResourceManager.Language);
            }

            // The quick-access shortcut commands get their tooltips through SetTooltip instead of
            // a direct property assignment.
            SetTooltip(picSettings, RE.HAUPTTOOLEINST);
            SetTooltip(cmdShortcutOpenFile, RE.HAUPTTOOLSCHNELLZUGRIFFCMDOEFFNEN);
            SetTooltip(cmdShortcutSave, RE.HAUPTTOOLSCHNELLZUGRIFFCMDSPEICHERN);
            SetTooltip(cmdShortcutNewPerson, RE.HAUPTTOOLSCHNELLZUGRIFFCMDNEUEPERSON);
            SetTooltip(cmdShortcutEditPerson, RE.HAUPTTOOLSCHNELLZUGRIFFCMDPERSONENDATEN);
            SetTooltip(cmdShortcutDeletePerson, RE.HAUPTTOOLSCHNELLZUGRIFFCMDPERSONLOESCHEN);
            SetTooltip(cmdShortcutUndo, RE.HAUPTTOOLSCHNELLZUGRIFFCMDUNDO);
            SetTooltip(cmdShortcutRedo, RE.HAUPTTOOLSCHNELLZUGRIFFCMDREDO);
            SetTooltip(cmdShortcutShowMedia, RE.HAUPTTOOLSCHNELLZUGRIFFCMDPERSONENMEDIEN);
            SetTooltip(cmdShortcutSearchOnPeople, RE.HAUPTTOOLSCHNELLZUGRIFFCMDPERSONENSUCHE);
            // The thesaurus is optional; without that root service, the whole selection is
            // skipped.
            IThesaurus thesaurus = Application.Instanz.GetRootService<IThesaurus>();

            if (thesaurus != null)
            {
                // "Englisch.thes" is the fallback. For a language outside the five cases, the
                // default branch logs a warning and this value stays.
                string thesaurusFile = "Englisch.thes";

                switch (ResourceManager.Language)
                {
                    case IsoCode.GERMAN:
                        // German is the only case that uses a name without the .thes suffix.
                        thesaurusFile = "de_DE";

                        break;
                    case IsoCode.ENGLISH:
                        thesaurusFile = "Englisch.thes";

                        break;
                    case IsoCode.HEBREW:
                        thesaurusFile = "Hebräisch.thes";

                        break;
                    case IsoCode.HUNGARIAN:
                        thesaurusFile = "Ungarisch.thes";

                        break;
                    case IsoCode.POLISH:
                        thesaurusFile = "Polnisch.thes";

                        break;
                    default:
                        log.WarnFormat(RE.LANGUAGE_IS_UNSUPPORTT_FOR_LABELLING_THE_STANDARD_THESAURUS_OF_WINDOWS, ResourceManager.Language);

                        break;
                }

                // The language check compares the first two characters case-sensitively. For
                // German, "de_DE" gives "de"; for English, "Englisch.thes" gives "En". A thesaurus
                // already reporting the same string is not reinitialised. Init also gets the user
                // dictionary folder.
                try
                {
                    // The thesaurus is only reloaded when its language differs from that of the
                    // file, which avoids rereading the file on every relabelling.
                    if (thesaurus.Language != thesaurusFile.Substring(0, 2))
                        thesaurus.Init(thesaurusFile, FileNames.UserDictionaryFolder);
                }
                catch (Exception e)
                {
                    // A failed thesaurus load is only logged, with the exception message appended,
                    // so the relabelling still reaches the base call.
                    log.Error(RE.ERROR_WHILE_CREATING_THESAURUS + e.Message);
                }
            }

            // The base reaction runs after all of this dialog's own labels and the thesaurus.
            base.LanguageChangedEventReaction();
        }
    }

    /// <summary>
    /// Despite its name, this only passes the key "C1PipWarningunten" to Dialogwechsel. It is
    /// static, so it can use only static members.
    /// </summary>
    private static void RegisterPictureBoxAsWarning()
    {
        using (LogManager.GetTracer(log))
        {
            m_DialogWechselService.Dialogwechsel("C1PipWarningunten");
        }
    }

    /// <summary>
    /// The mouse-enter handlers of PicInfo, PicError, CmdForPicInfo and CmdForPicError all make the
    /// same call, so hovering any of them has the same effect.
    /// </summary>
    private void PicInfo_MouseEnter(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            RegisterPictureBoxAsWarning();
        }
    }

    private void PicError_MouseEnter(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            RegisterPictureBoxAsWarning();
        }
    }

    private void CmdForPicInfo_MouseEnter(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            RegisterPictureBoxAsWarning();
        }
    }

    private void CmdForPicError_MouseEnter(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            RegisterPictureBoxAsWarning();
        }
    }

    /// <summary>
    /// Errors and warnings are cleared in LogManager, but infos are not.
    /// OnMessageProcessingProgress therefore gets the unchanged info count followed by two zeros.
    /// </summary>
    private void ClearTheInformationPanel()
    {
        using (LogManager.GetTracer(log))
        {
            LogManager.ClearError();
            LogManager.ClearWarning();
            OnMessageProcessingProgress(LogManager.CountInfos, 0, 0);
        }
    }

    /// <summary>
    /// Clicking the info picture or its command item empties the information panel through the same
    /// helper.
    /// </summary>
    private void PicInfo_Click(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            ClearTheInformationPanel();
        }
    }

    private void CmdForPicInfo_Click(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            ClearTheInformationPanel();
        }
    }

    /// <summary>
    /// The assertion reports a tree view that has not been created yet before Collapse is called on
    /// it.
    /// </summary>
    private void CollapseTreeThatShowsPersons(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            Assert.AssertNotNull(personTreeView, RE.PERSON_TREE_VIEW_HAS_NOT_BEEN_ACTIVATED_UNTIL_NOW);
            personTreeView.Collapse();
        }
    }

    private void ExpandTreeThatShowsPersons(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            // Same guard as for collapsing, here before ExpandAll.
            Assert.AssertNotNull(personTreeView, RE.PERSON_TREE_VIEW_HAS_NOT_BEEN_ACTIVATED_UNTIL_NOW);
            personTreeView.ExpandAll();
        }
    }

    /// <summary>
    /// Needs a selected person, checked by assertion, and hands it to the person service as the
    /// selection.
    /// </summary>
    private void RadFollowCurrentPerson_Click(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            Assert.AssertNotNull(selectedPerson, RE.PERSON_IS_NOT_SELECTED_FOR_ADDRESS_INPUT);
            _personService.OnPersonSelected(selectedPerson);
        }
    }

    private void RadFollowCurrentPerson_MouseHover(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            ShowViewForPerson();
        }
    }

    /// <summary>
    /// Despite being a mouse-move handler, this asks whether to delete the selected person, or the
    /// current one when none is selected. The dialog joins two texts with a blank line between
    /// them.
    /// </summary>
    private void RadFollowCurrentPerson_MouseMove(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            IPerson person = selectedPerson ?? currentPerson;
            Assert.AssertNotNull(person, RE.PERSON_IS_NOT_SELECTED_FOR_ADDRESS_INPUT);

            string caption = ResourceManager.GetLabel(LabelIdentifier.APPLICATION_WINDOW_TITLE);
            string[] message =
                {
                    ResourceManager.GetLabel(LabelIdentifier.MESSAGE_ABOUT_IMPORTING_ADDRESS),
                    ResourceManager.GetMessage(
                        MessageIdentifier.ARE_THE_DATA_OF_PERSON_TO_CONFIRM_DELETION,
                        person.Name)
                };

            // Any answer other than Yes leaves the person and the grid unchanged.
            MessageResult result =
                MessageService.ShowQuestionBoxPlain(caption, message[0] + Environment.NewLine + Environment.NewLine + message[1]);

            if (result != MessageResult.Yes)
            {
                return;
            }

            // After deletion, the grid is rebuilt first. Then the "deletePerson" command is set to
            // Disabled and executed, in that order.
            _personService.DeletePerson(person);
            UpdateTreeView();
            GetCommand("deletePerson").Status = CommandStatus.Disabled;
            GetCommand("deletePerson").Execute();
        }
    }

    /// <summary>
    /// Same effect as the click handler, except that with no selected person it returns quietly
    /// instead of asserting.
    /// </summary>
    private void RadFollowCurrentPerson_GiveFeedback(
        object sender,
        EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            if (selectedPerson == null)
            {
                return;
            }

            _personService.OnPersonSelected(selectedPerson);
        }
    }

    /// <summary>
    /// A layout pass shows the diagram view, as hovering does.
    /// </summary>
    private void RadFollowCurrentPerson_Layout(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            ShowViewForPerson();
        }
    }

    /// <summary>
    /// Hosts a NavTreeForm as a borderless child inside the left split panel, with the panel's
    /// size, dock and anchor. TopLevel must be false before Parent is set, because Windows Forms
    /// rejects adding a top-level form to a control. The object initializer assigns them in that
    /// order.
    /// </summary>
    private void CreateTreeView()
    {
        using (LogManager.GetTracer(log))
        {
            _navigationTreeDialog = new NavTreeForm
            {
                AutoScroll = true,
                Dock = _leftPanelSplitContainer.Panel1.Dock,
                Anchor = _leftPanelSplitContainer.Panel1.Anchor,
                AutoScaleMode = AutoScaleMode.Inherit,
                FormBorderStyle = FormBorderStyle.None,
                Size = _leftPanelSplitContainer.Panel1.Size,
                TopLevel = false,
                Parent = _leftPanelSplitContainer.Panel1,
                Enabled = true
            };

            // The form is shown first. After that, its dialog selection is routed to
            // ShowSelectedDialog, it follows enabling changes from DialogManagerBase, and its
            // image list is shared with DialogManager.
            _navigationTreeDialog.Show();
            _navigationTreeDialog.DialogSelected += ShowSelectedDialog;
            DialogManagerBase.Instanz.DialogEnablingChanged += _navigationTreeDialog.ChangeDialogEnabling;
            DialogManager.Instance.LstImages = _navigationTreeDialog.ListImages;
        }
    }

    /// <summary>
    /// The event overload refreshes only when _personService exists, because the parameterless
    /// overload uses it without a check.
    /// </summary>
    private void UpdateTreeView(object sender, EventArgs e)
    {
        if (_personService != null)
        {
            UpdateTreeView();
        }
    }

    /// <summary>
    /// The grid gets a new sortable list built from the service's filtered persons, keeping only
    /// those for which PersonHasName holds.
    /// </summary>
    private void UpdateTreeView()
    {
        using (LogManager.GetTracer(log))
        {
            dgvEgonomy.DataSource = SortableBindingList<IPersonData>.GetList(
                _personService.FilteredPersons(false).Where(PersonHasName));
        }
    }

    /// <summary>
    /// Toggles the current person's display in a section. If it is already shown there, the section
    /// is reset to None. If showing it fails, a warning with the person's name from warningResource
    /// is logged, and the section is also reset to None.
    /// </summary>
    private void ShowPersonInSection(PersonTreeSection section, string warningResource)
    {
        using (LogManager.GetTracer(log))
        {
            if (_personService.IsPersonShownInSection(section))
            {
                _personService.ShowPersonInSection(PersonTreeSection.None);
            }
            else
            {
                if (!_personService.ShowPersonInSection(section))
                {
                    log.WarnFormat(
                        ResourceManager.GetMessage(warningResource, _personService.CurrentPerson.Name));

                    _personService.ShowPersonInSection(PersonTreeSection.None);
                }
            }
        }
    }

    /// <summary>
    /// Shows the selected person, or the current one as fallback, in the diagram service, then
    /// switches to the graphics dialog. The person must be set before the dialog change.
    /// </summary>
    private void ShowViewForPerson()
    {
        using (LogManager.GetTracer(log))
        {
            IPerson person = selectedPerson ?? currentPerson;
            Assert.AssertNotNull(person, RE.PERSON_IS_NOT_SELECTED_FOR_ADDRESS_INPUT);
            GetService<IDiagramService>().ShowPerson(person);
            m_DialogWechselService.Dialogwechsel(DallaNorApplication.DialogConstants.Graphics);
        }
    }

    /// <summary>
    /// Fixed layout: the media shortcut is hidden, redo is shown, and the navigation splitter is
    /// set to 22 pixels.
    /// </summary>
    private void SetLayoutForTreeOrGrid()
    {
        cmdShortcutShowMedia.Visible = false;
        cmdShortcutRedo.Visible = true;

        splitContainerNavigation.SplitterDistance = 22;
    }

    /// <summary>
    /// Expects the filterLevel flags to be set already, because GetThemesForFilter reads them
    /// first. The favourites checkbox and the criterion are then passed to the service. The grid is
    /// rebuilt only when there is at least one person; with zero persons it keeps its old content.
    /// </summary>
    private void FilterPersonList(int criterium)
    {
        using (LogManager.GetTracer(log))
        {
            GetThemesForFilter();

            _personService.FilterRelationToCurrentPerson = chOnfavorites.Checked;

            _personService.FilterCriteriumForRelationToCurrentPerson = criterium;

            if (_personService.CountPersons > 0)
            {
                UpdateTreeView();
            }
        }
    }

    /// <summary>
    /// The four level handlers each set exactly one flag and map it to a criterion: Level1 gives 2,
    /// Level2 gives 3, Level3 gives 4 and LevelA gives 1.
    /// </summary>
    private void ShowOnlyPeopleWithCategoryLevel1(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            filterLevel1 = true;
            filterLevel2 = false;
            filterLevel3 = false;
            filterLevelA = false;
            FilterPersonList(2);
        }
    }

    private void ShowOnlyPeopleWithCategoryLevel2(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            filterLevel1 = false;
            filterLevel2 = true;
            filterLevel3 = false;
            filterLevelA = false;
            FilterPersonList(3);
        }
    }

    private void ShowOnlyPeopleWithCategoryLevel3(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            filterLevel1 = false;
            filterLevel2 = false;
            filterLevel3 = true;
            filterLevelA = false;
            FilterPersonList(4);
        }
    }

    private void ShowOnlyPeopleWithCategoryLevelA(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            filterLevel1 = false;
            filterLevel2 = false;
            filterLevel3 = false;
            filterLevelA = true;
            FilterPersonList(1);
        }
    }

    /// <summary>
    /// Each filter checkbox votes under "LevelFilter" with one flag: chNotFavorites with A,
    /// chOnemployee with 1, chOndeceased with 2, and chNotDeceased with 3. With Level2 chosen, for
    /// example, only chOndeceased votes true.
    /// </summary>
    private void GetThemesForFilter()
    {
        using (LogManager.GetTracer(log))
        {
            ControlState.Visibility.Vote("LevelFilter", chNotFavorites, filterLevelA);

            ControlState.Visibility.Vote("LevelFilter", chOnemployee, filterLevel1);

            ControlState.Visibility.Vote("LevelFilter", chOndeceased, filterLevel2);

            ControlState.Visibility.Vote("LevelFilter", chNotDeceased, filterLevel3);
        }
    }

    /// <summary>
    /// Without a current person that has both Rufname and Nachname, the box is unchecked and
    /// nothing is filtered. Unchecking raises CheckedChanged again, but that call finds the same
    /// state, assigns false without a change, and returns.
    /// </summary>
    private void ButtonToFilterAll_CheckedChanged(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(log))
        {
            // The explicit casts assume CurrentPerson implements IPersonData; otherwise they throw
            // InvalidCastException.
            if ((_personService.CurrentPerson == null) ||
                string.IsNullOrEmpty(((IPersonData)_personService.CurrentPerson).Rufname) ||
                string.IsNullOrEmpty(((IPersonData)_personService.CurrentPerson).Nachname))
            {
                chOnfavorites.Checked = false;

                return;
            }

            // Otherwise filterLevelA follows the checkbox, the other levels are cleared, and
            // criterion 1 is applied.
            filterLevelA = chOnfavorites.Checked;
            filterLevel1 = false;
            filterLevel2 = false;
            filterLevel3 = false;

            FilterPersonList(1);
        }
    }

    /// <summary>
    /// The components container is disposed only on explicit disposal and when it exists; the base
    /// disposal always runs.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
}
