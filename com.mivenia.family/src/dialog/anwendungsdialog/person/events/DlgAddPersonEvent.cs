/*
 * Lets the user add one event to a given person. The user picks an event type from radio buttons
 * spread over three tabs, fills in date, place and extra text, and for partner events chooses a
 * second person in a picker. ShowModal builds the dialog, passes in the person and the person
 * service, and returns the event that the OK handler stored in a static field, or null. Every
 * change to the type, a text, the date or the chosen person reruns CheckState, which rebuilds the
 * validation markers and votes on whether OK is enabled. On OK, the burial rule and two
 * confirmable checks must pass before CreateEvent turns the current type and inputs into an event
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.validation;
using com.mivenia.framework.gui.validation.interfaces;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.ereignis.validation;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.controls.person;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.databinding;
using com.mivenia.framework.gui.databinding.interfaces;

namespace com.mivenia.family.dialog.anwendungsdialog.person.events
{
    public class DlgAddPersonEvent : SimpleDialog
    {
        private static readonly ILog TRACE = LogManager.GetLogger(typeof(DlgAddPersonEvent));
        /// <summary>
        /// For each tab, maps each radio button to the EventType named by its Tag.
        /// LoadControlToEventType fills it once, and it is read only through GetCurrentEventType,
        /// which indexes it by the selected tab, so every tab page must be a key.
        /// </summary>
        private IDictionary<TabPage,Dictionary<RadioButton, EventType>> controlToEventType;

        /// <summary>
        /// Static, so the value is shared by every instance. ShowModal reads it after the popup
        /// closes; it is set on OK and cleared on Cancel.
        /// </summary>
        private static PersonEvent result;
        /// <summary>
        /// Label, hint and caption for the person picker. They are set only when a partner-tab
        /// button is chosen; otherwise they keep their last values (null before any partner choice)
        /// and are still passed to InitControl.
        /// </summary>
        private string pickerLabel;
        private string hintMessage;
        private string pickerCaption;
        /// <summary>
        /// Person the picker starts with. It is reset to null on every button choice and set again
        /// only for separation or divorce when a service is present.
        /// </summary>
        private IPerson preselectedPerson = null;
        /// <summary>
        /// The same list instance is cleared and refilled on each button choice and then handed to
        /// InitControl.
        /// </summary>
        private readonly List<IPerson> partnerCandidates = new List<IPerson>();
        /// <summary>
        /// Person the event is added to. ShowModal sets it once, and the picker setup, CheckState's
        /// birth-date check, the burial rule and CreateEvent all read it.
        /// </summary>
        private IPerson egoPerson = null;
        /// <summary>
        /// Partner chosen in the picker. It keeps its last value when the type changes and is
        /// stored only into partnership, engagement and marriage events.
        /// </summary>
        private IPerson relatedPerson = null;

        private IContainer components = null;
        private Button m_btnOK;
        private Button m_btnCancel;
        private GroupBox m_grpLocation;
        private TextBox m_txtLocation;
        private GroupBox m_grpAdditionalText;
        private TextBox m_txtAdditionalText;
        private GroupBox m_grpDate;
        private DateControl m_dateEvent;
        private GroupBox m_grpEventType;
        private TabControl m_eventTypeTabCtrl;
        private TabPage m_eventTypeGeneralEventTab;
        private RadioButton m_rdoReadMove;
        private RadioButton m_rdoEducationDegree;
        private RadioButton m_rdoStayAbroad;
        private TabPage m_otherMarriageEventTabPage;
        private RadioButton m_rdoChangeOfLocation;
        private RadioButton m_rdoChangeOfPermanentSecondaryAbode;
        private RadioButton m_rdoUserEvent;
        private RadioButton m_rdoMarriage;
        private RadioButton m_rdoBetrothal;
        private RadioButton m_rdoPartnership;
        private TabPage m_burialEventTabPage;
        private RadioButton m_rdoExhumation;
        private RadioButton m_rdoCremation;
        private RadioButton m_rdoBurial;
        private TextBox m_txtUserEvent;
        private Label m_lblStufe;
        private TextBox m_txtStufe;
        private RadioButton m_rdoSeparation;
        private RadioButton m_rdoDivorce;
        private PersonSelectControl m_personSelectControl;
        private MiveniaErrorProvider m_errorProvider;


        /// <summary>
        /// Private, so instances come only from ShowModal, whose object initializer sets the person
        /// and the service after construction.
        /// </summary>
        private DlgAddPersonEvent()
        {
            using (LogManager.GetTracer(TRACE))
            {
                InitializeComponent();
                // Wide enough for the popup's title, the prompt for event, date and place
                Width += 152;
                // The handlers are wired on Load rather than in the constructor, so that changes
                // made while the dialog is being set up do not start validation early.
                this.Load += DlgPersonEventAnzeigenBearbeiten_Load;
                // Must follow InitializeComponent, because the map is read from the tab pages and
                // from the Tag values that the designer code assigns.
                LoadControlToEventType();
            }
        }

        /// <summary>
        /// Runs once when the form loads. It wires the remaining change handlers, applies the
        /// localized texts, then hides the picker and disables OK.
        /// </summary>
        private void DlgPersonEventAnzeigenBearbeiten_Load(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(TRACE))
            {
                m_personSelectControl.SelectedPersonChanged += m_personSelectControl_SelectedPersonChanged;
                m_eventTypeTabCtrl.SelectedIndexChanged += m_eventTypeTabCtrl_SelectedIndexChanged;
                m_txtStufe.TextChanged += m_eventDateOrTimeTextChanged;
                m_txtUserEvent.TextChanged += m_eventDateOrTimeTextChanged;
                m_dateEvent.ContentChanged += m_eventDateOrTimeTextChanged;

                // Overwrites the German designer captions with resource labels before the dialog
                // is shown.
                LanguageChangedEventReaction();

                // The picker starts hidden and OK starts disabled, until a type is chosen and
                // CheckState approves the input.
                ControlState.Visibility.Vote("State", m_personSelectControl, false);
                ControlState.Enablement.Vote("State", m_btnOK, false);
            }
        }


        /// <summary>
        /// Returns the event built on OK, or null for any other popup result.
        /// </summary>
        public static PersonEvent ShowModal(IPersonService personService, IPerson egoPerson)
        {
            using (LogManager.GetTracer(TRACE))
            {
                // PersonService forwards to the picker. Setting it here is what lets
                // UpdateRelatedPersonPicker query the service; with a null service, no candidates
                // or preselection come from it.
                var dlg = new DlgAddPersonEvent
                {
                    StartPosition = FormStartPosition.CenterParent,
                    EgoPerson = egoPerson,
                    PersonService = personService
                };

                // The dialog is hosted by an InfoPanelPopup and shown through that popup's
                // ShowDialog, not its own.
                var anwendungsDialog = new InfoPanelPopup(dlg, Key.BESONDERES_EREIGNIS, Key.BEI, Key.BESONDERES_EREIGNIS_HINZUFUEGEN);
                // The created event is returned only when the popup reports OK; any other result
                // yields null.
                return anwendungsDialog.ShowDialog() == DialogResult.OK ? result : null;
            }
        }


        /// <summary>
        /// Has no backing field of its own; get and set go straight to the picker control.
        /// </summary>
        public IPersonService PersonService { get { return m_personSelectControl.PersonService; } set { m_personSelectControl.PersonService = value; } }
        public IPerson EgoPerson { get { return egoPerson; } private set { egoPerson = value; } }
        public IPerson RelatedPerson { get { return relatedPerson; } private set { relatedPerson = value; } }

        /// <summary>
        /// The single error provider that holds CheckState's markers and whose highest severity
        /// feeds the warnings checked on OK.
        /// </summary>
        public override IMiveniaErrorProvider Validation
        {
            get { return m_errorProvider; }
        }


        /// <summary>
        /// Sets every visible caption and help text from resources, then calls the base reaction
        /// last. The level label is looked up by the literal string "Stufe" rather than a Key
        /// member.
        /// </summary>
        protected sealed override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(TRACE))
            {
                m_grpEventType.Text = ResourceManager.GetLabel(Key.EREIGNIS);
                m_grpDate.Text = ResourceManager.GetLabel(Key.DATUM);
                m_grpLocation.Text = ResourceManager.GetLabel(Key.ORT);
                m_grpAdditionalText.Text = ResourceManager.GetLabel(Key.ZUSATZTEXT);

                m_eventTypeGeneralEventTab.Text = ResourceManager.GetLabel(Key.ALLGEMEINES_EREIGNIS);

                m_lblStufe.Text = ResourceManager.GetLabel("Stufe");
                m_rdoEducationDegree.Text = ResourceManager.GetLabel(Key.BILDUNGSABSCHLUSS);
                m_rdoChangeOfLocation.Text = ResourceManager.GetLabel(Key.WOHNORT_UMZUG);
                m_rdoChangeOfPermanentSecondaryAbode.Text = ResourceManager.GetLabel(Key.HAUPT_NEBENWOHNSITZ_UMZUG);
                m_rdoReadMove.Text = ResourceManager.GetLabel(Key.WEITERZUG);
                m_rdoStayAbroad.Text = ResourceManager.GetLabel(Key.AUSLANDSAUFENTHALT);
                m_rdoUserEvent.Text = ResourceManager.GetLabel(Key.BENUTZERDEFINIERTESEREIGNIS);

                m_otherMarriageEventTabPage.Text = ResourceManager.GetLabel(Key.PARTNER_EREIGNISSE);
                m_rdoPartnership.Text = ResourceManager.GetLabel(Key.PARTNERSCHAFT);
                m_rdoBetrothal.Text = ResourceManager.GetLabel(Key.VERLOBUNG);
                m_rdoMarriage.Text = ResourceManager.GetLabel(Key.HEIRAT);
                m_rdoSeparation.Text = ResourceManager.GetLabel(Key.TRENNUNG);
                m_rdoDivorce.Text = ResourceManager.GetLabel(Key.SCHEIDUNG);

                m_burialEventTabPage.Text = ResourceManager.GetLabel(Key.BESTATTUNG);
                m_rdoBurial.Text = ResourceManager.GetLabel(Key.BEIDIGUNG);
                m_rdoCremation.Text = ResourceManager.GetLabel(Key.EINAESCHERUNG);
                m_rdoExhumation.Text = ResourceManager.GetLabel(Key.EXHUMIERUNG);

                m_btnOK.Text = ResourceManager.GetLabel(Key.OK);
                m_btnCancel.Text = ResourceManager.GetLabel(Key.ABBRECHEN);

                // Of the event buttons, only these two get a help text, and both use the same key.
                ControlHelper.HelpText(m_rdoChangeOfPermanentSecondaryAbode, ResourceManager.GetLabel(Key.HTDESC_EREIGNIS));
                ControlHelper.HelpText(m_rdoReadMove, ResourceManager.GetLabel(Key.HTDESC_EREIGNIS));
                ControlHelper.HelpText(m_personSelectControl, ResourceManager.GetLabel(Key.HTDESC_BETREFFENDERMENSCH));
                ControlHelper.HelpText(m_grpEventType, ResourceManager.GetLabel(Key.HTDESC_EREIGNISTYP));
                ControlHelper.HelpText(m_dateEvent, ResourceManager.GetLabel(Key.HTDESC_EREIGNISDATUM));
                ControlHelper.HelpText(m_txtLocation, ResourceManager.GetLabel(Key.HTDESC_ORT));
                ControlHelper.HelpText(m_txtAdditionalText, ResourceManager.GetLabel(Key.HTDESC_ZUSATZTEXT));
                ControlHelper.HelpText(m_btnOK, ResourceManager.GetLabel(Key.HTDESC_EREIGNIS_HINZUFUEGEN));
                ControlHelper.HelpText(m_btnCancel, ResourceManager.GetLabel(Key.HTDESC_ABBRUCH));

                base.LanguageChangedEventReaction();
            }
        }

        /// <summary>
        /// Switching tabs clears every event radio button, on all three tabs, and hides the person
        /// picker. The user must choose a type again, and OK is disabled until CheckState finds a
        /// valid choice.
        /// </summary>
        private void m_eventTypeTabCtrl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing each button raises CheckedChanged, but the radio handler ignores unchecked
            // buttons, so only the CheckState at the end updates OK. The level and name boxes keep
            // their visibility until another button is checked.
            using (LogManager.GetTracer(TRACE))
            {
                m_rdoEducationDegree.Checked = false;
                m_rdoChangeOfLocation.Checked = false;
                m_rdoChangeOfPermanentSecondaryAbode.Checked = false;
                m_rdoReadMove.Checked = false;
                m_rdoStayAbroad.Checked = false;
                m_rdoUserEvent.Checked = false;

                m_rdoPartnership.Checked = false;
                m_rdoBetrothal.Checked = false;
                m_rdoMarriage.Checked = false;
                m_rdoSeparation.Checked = false;
                m_rdoDivorce.Checked = false;

                m_rdoBurial.Checked = false;
                m_rdoCremation.Checked = false;
                m_rdoExhumation.Checked = false;

                // The picker is hidden on any tab switch, even a switch back to the partner tab.
                // It reappears only when a partner-tab button is checked.
                ControlState.Visibility.Vote("State", m_personSelectControl, false);
                CheckState();
            }
        }

        /// <summary>
        /// Shared by the date control and the level, name, place and extra-text boxes; each edit
        /// just reruns CheckState.
        /// </summary>
        private void m_eventDateOrTimeTextChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(TRACE))
            {
                CheckState();
            }
        }

        /// <summary>
        /// One handler serves every event-type button on all three tabs. It toggles the level and
        /// name boxes, prepares and initialises the picker, and then validates.
        /// </summary>
        private void m_eventTypeRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(TRACE))
            {
                var button = sender as RadioButton;
                // Every button's CheckedChanged fires twice per change, once for the button losing
                // its check and once for the one gaining it. Only the newly checked button is
                // handled.
                if (button == null || !button.Checked) return;

                // The level field is shown only for an education degree, and the free-text name
                // field only for a user-defined event.
                m_lblStufe.Visible = m_txtStufe.Visible = m_rdoEducationDegree.Checked;
                // Focus moves only when the clicked button is the one that owns the box, not when
                // the box merely stays visible.
                if (button == m_rdoEducationDegree)
                    m_txtStufe.Focus();

                m_txtUserEvent.Visible = m_rdoUserEvent.Checked;
                if (button == m_rdoUserEvent)
                    m_txtUserEvent.Focus();

                // This must run before InitControl, because it fills the label, hint, caption,
                // candidate list and preselection that InitControl receives.
                UpdateRelatedPersonPicker(button);

                // InitControl runs for every button on every tab, even when the picker stays
                // hidden, and always passes null as its fourth argument.
                m_personSelectControl.InitControl(pickerLabel, hintMessage, pickerCaption, null, partnerCandidates, preselectedPerson);

                CheckState();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(TRACE))
            {
                // Clears the shared static so that an event from an earlier OK does not linger;
                // ShowModal already returns null for Cancel.
                result = null;
                this.DialogResult = DialogResult.Cancel;
                this.Close();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            using (LogManager.GetTracer(TRACE))
            {
                // A burial may be recorded only once per person. A second one is refused with an
                // info box and the dialog stays open.
                if(GetCurrentEventType() == EventType.Burial && EgoPerson.PersonEvents.Any(ev => ev.EventType == EventType.Burial))
                {
                    // Example: the person already has a Burial event and Burial is chosen again.
                    // The info box names the person and the burial label, and nothing is stored.
                    DialogBase.MessageService.ShowInfoBoxPlain(ResourceManager.GetLabel(Key.BESONDERES_EREIGNIS), ResourceManager.GetMessage(Key.PERSON_EREIGNIS_NUR_EINMALIG, EgoPerson.Name, ResourceManager.GetLabel(Key.BEIDIGUNG)));
                    return;
                }

                // Both checks run through ConfirmEach; if any of them is declined, OK is abandoned
                // and no event is created.
                var issues = new ValidationIssues(new IValidationIssue[]
                {
                    new BuriedAliveValidation(
                        PersonService, 
                        PersonEventHelper.GetEventTime(m_dateEvent), GetCurrentEventType(),
                        EgoPerson)
                    ,
                    new EventWarnings( Validation.MaxSeverity() )
                });

                if( ! issues.ConfirmEach())
                    return;
                // The event is built only after validation succeeds, so `result` never holds a
                // half-validated event.
                result = CreateEvent();
                // result is assigned before DialogResult, so the new event is already in place
                // when ShowModal reads it after the popup reports OK.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Example: the partner tab holds five buttons and the picker. OfType drops the picker, and
        /// the separation button's Tag "Parting" yields EventType.Parting. Both move buttons on the
        /// general tab carry "MoveToPlace", so two keys map to the same value.
        /// </summary>
        private void LoadControlToEventType()
        {
            using (LogManager.GetTracer(TRACE))
            {
                // Each tab maps its radio buttons to an EventType parsed from the button's Tag
                // string. A button whose Tag is not a defined EventType name is left out of the
                // map, so it can never be returned as the current type. Renaming an enum member
                // without changing the Tag silently drops that choice.
                controlToEventType =
                    m_eventTypeTabCtrl.TabPages.Cast<TabPage>()
                    .ToDictionary(p => p, p => p.Controls.OfType<RadioButton>()
                    .Where(r => Enum.IsDefined(typeof(EventType), r.Tag))
                    .ToDictionary(r => r, r => (EventType)Enum.Parse(typeof(EventType), r.Tag.ToString()))
                    );
            }
        }

        private void m_personSelectControl_SelectedPersonChanged(IPerson person)
        {
            using (LogManager.GetTracer(TRACE))
            {
                // Every picker change reruns CheckState. For the five partner types, CheckState
                // marks the picker while RelatedPerson is unassigned.
                RelatedPerson = person;
                CheckState();
            }
        }

        /// <summary>
        /// Recomputes every validation marker from scratch and decides whether OK is enabled. It
        /// runs after any change to the type, the texts, the date or the selected person.
        /// </summary>
        private void CheckState()
        {
            using (LogManager.GetTracer(TRACE))
            {
                // Clearing first makes a marker from a previously chosen type, such as a missing
                // level, disappear when the type changes.
                Validation.ClearAllValidations();
                var valid = true;
                switch (GetCurrentEventType())
                {
                    // With no button checked, OK stays disabled, but the date checks below still
                    // run and may mark the date.
                    case EventType.NotDefined:
                        valid = false;
                        break;
                    // Example: place "Rome" with an empty date passes this case and leaves the
                    // date check to decide.
                    case EventType.Emigration:
                        // A stay abroad needs a place or a date; one of the two is enough. When
                        // both are empty, both fields are marked.
                        if (string.IsNullOrEmpty(m_txtLocation.Text) && string.IsNullOrEmpty(m_dateEvent.Content))
                        {
                            Validation.ShowValidationWarning(m_txtLocation, Key.ORT_ODER_DATUM_ANGEBEN);
                            Validation.ShowValidationWarning(m_dateEvent, Key.ORT_ODER_DATUM_ANGEBEN);
                            valid = false;
                        }
                        break;
                    case EventType.EducationDegree:
                        // Because valid is combined with &=, a false from any check stays false; a
                        // helper's result can only lower it.
                        valid &= ValidationHelper.ValidateMandatory(Validation, m_txtStufe, c => c.Text, Key.STUFE_ANGEBEN);
                        break;
                    case EventType.MoveToPlace:
                        // Both MoveToPlace buttons require a place. The message shown is the
                        // help-text key, not a dedicated one.
                        valid &= ValidationHelper.ValidateMandatory(Validation, m_txtLocation, c => c.Text, Key.HTDESC_EREIGNIS);
                        break;
                    case EventType.UserDefined:
                        valid &= ValidationHelper.ValidateMandatory(Validation, m_txtUserEvent, c => c.Text, Key.EREIGNISBEZEICHNUNG_ANGEBEN);
                        break;
                    case EventType.Partnership:
                    case EventType.Engagement:
                    case EventType.Marriage:
                    case EventType.Parting:
                    case EventType.Divorce:
                        // All five partner events need a related person chosen in the picker.
                        valid &= ValidationHelper.ValidateAssigned(Validation, m_personSelectControl, RelatedPerson, Key.PERSON_AUSWAEHLEN);
                        break;
                }
                // The date check applies to every event type, including None.
                valid &= ValidationHelper.ValidateDateControl(Validation, m_dateEvent, Key.DATUM_UNGUELTIG);
                // Its outcome does not feed into `valid`, so it can show a marker without
                // disabling OK.
                new MustNotBeEarlierThanBirth(EgoPerson).Validate(Validation, m_dateEvent);
                // Uses the same "State" voter name as the Load handler. OK is enabled only when
                // valid survived every check above.
                ControlState.Enablement.Vote("State", m_btnOK, valid);
            }
        }

        private EventType GetCurrentEventType()
        {
            using (LogManager.GetTracer(TRACE))
            {
                // Only the selected tab's buttons are consulted, so a button left checked on
                // another tab cannot leak into the result. Returns None when nothing on the
                // current tab is checked.
                foreach (var pair in controlToEventType[m_eventTypeTabCtrl.SelectedTab])
                {
                    // Radio buttons that share a tab page uncheck each other, so at most one entry
                    // matches and the first match is the only one.
                    if (pair.Key.Checked)
                        return pair.Value;
                }
                // CheckState and CreateEvent both treat NotDefined as no choice.
                return EventType.NotDefined;
            }
        }

        /// <summary>
        /// Returns null for None. Types without a case of their own, such as a stay abroad, a
        /// burial or a change of permanent or secondary abode, fall through to GeneralEvent with
        /// their EventType.
        /// </summary>
        private PersonEvent CreateEvent()
        {
            using (LogManager.GetTracer(TRACE))
            {
                // Read again here rather than passed in, so it reflects the buttons at the moment
                // OK succeeds.
                var eventType = GetCurrentEventType();
                switch (eventType)
                {
                    case EventType.NotDefined:
                        return null;
                    case EventType.EducationDegree:
                        return new EducationDegree(PersonEventHelper.GetEventTime(m_dateEvent), m_txtLocation.Text, m_txtAdditionalText.Text, m_txtStufe.Text);
                    // The location-change and abode-change buttons both carry Tag MoveToPlace, so
                    // either one ends up here.
                    case EventType.MoveToPlace:
                        return new MoveToPlace(PersonEventHelper.GetEventTime(m_dateEvent), m_txtLocation.Text, m_txtAdditionalText.Text);
                    case EventType.UserDefined:
                        return new UserDefinedEvent(m_txtUserEvent.Text, PersonEventHelper.GetEventTime(m_dateEvent), m_txtLocation.Text, m_txtAdditionalText.Text);
                    case EventType.Partnership:
                        // Partnership takes the ego person first and the chosen partner second,
                        // regardless of gender.
                        return new Partnership(EgoPerson, RelatedPerson, PersonEventHelper.GetEventTime(m_dateEvent), m_txtLocation.Text, m_txtAdditionalText.Text);
                    case EventType.Engagement:
                        var engagement = new Engagement(PersonEventHelper.GetEventTime(m_dateEvent), m_txtLocation.Text, m_txtAdditionalText.Text);
                        // The roles are assigned by the ego person's gender. If the ego person is
                        // male, he is the male partner and the related person the female partner;
                        // for any other gender the roles are swapped.
                        engagement.MalePartner = EgoPerson.Geschlecht == Gender.Male ? EgoPerson : RelatedPerson;
                        engagement.FemalePartner = EgoPerson.Geschlecht == Gender.Male ? RelatedPerson : EgoPerson;
                        return engagement;
                    case EventType.Marriage:
                        // Husband and Wife follow the same gender rule as the engagement. A male
                        // ego person becomes Husband and the chosen person Wife; otherwise the
                        // roles are reversed.
                        return new Marriage(PersonEventHelper.GetEventTime(m_dateEvent), m_txtLocation.Text, m_txtAdditionalText.Text)
                        {
                            Husband = EgoPerson.Geschlecht == Gender.Male ? EgoPerson : RelatedPerson,
                            Wife = EgoPerson.Geschlecht == Gender.Male ? RelatedPerson : EgoPerson
                        };
                    default:
                        // Reached by every mapped type without its own case, for example
                        // Emigration, Burial, Parting and Divorce. Only the type, time, place and
                        // text are stored, not the chosen partner.
                        return new GeneralEvent(eventType, PersonEventHelper.GetEventTime(m_dateEvent), m_txtLocation.Text, m_txtAdditionalText.Text);
                }
            }
        }

        /// <summary>
        /// Sets up the person picker for the checked button. The picker is shown and moved level
        /// with the button only on the partner tab. The candidate list and the preselection are
        /// reset on every call, so no candidates from a previous choice remain.
        /// </summary>
        private void UpdateRelatedPersonPicker(Control button)
        {
            using (LogManager.GetTracer(TRACE))
            {
                if (m_eventTypeTabCtrl.SelectedTab == m_otherMarriageEventTabPage)
                {
                    // Example: checking Marriage, whose Top is 58, moves the picker to Top 58 so
                    // that it sits on the marriage row.
                    m_personSelectControl.Top = button.Top;
                    // The picker is only ever shown here; the tab-switch handler is what hides it
                    // again.
                    ControlState.Visibility.Vote("State", m_personSelectControl, true);
                    m_personSelectControl.Focus();
                }

                this.partnerCandidates.Clear();
                this.preselectedPerson = null;

                // For partnership, engagement and marriage, the candidates start with the
                // service's partner candidates when a service is set.
                if( button == m_rdoPartnership || button == m_rdoBetrothal || button == m_rdoMarriage)
                {
                    pickerLabel = ResourceManager.GetLabel(Key.PARTNER);
                    hintMessage = ResourceManager.GetMessage(Key.NEUEN_PARTNER_AUSWAEHLEN, EgoPerson.Name);
                    pickerCaption = ResourceManager.GetLabel(Key.LEDIGE);

                    // Without a service, partnership, engagement and marriage start from an empty
                    // list.
                    if (PersonService != null)
                    {
                        foreach (var pd in PersonService.PartnerCandidates(EgoPerson))
                        {
                            partnerCandidates.Add(pd);
                        }
                    }

                    // For a partnership, existing partners are added too, each at most once.
                    if (button == m_rdoPartnership)
                    {
                        foreach (var pr in EgoPerson.Partner)
                        {
                            // Contains keeps a partner that the service already listed from being
                            // added twice.
                            if (!partnerCandidates.Contains(pr.Relative))
                                partnerCandidates.Add(pr.Relative);
                        }
                    }

                    // For engagement or marriage, a partner is added unless one of the ego
                    // person's marriages has that partner relation as FemalePartner. Duplicates
                    // are not filtered here.
                    if (button == m_rdoBetrothal || button == m_rdoMarriage)
                    {
                        foreach (var pr in EgoPerson.Partner)
                        {
                            var bMarried = true;
                            foreach (var marriage in EgoPerson.Marriages)
                            {
                                if (marriage.FemalePartner == pr)
                                {
                                    bMarried = false;
                                    break;
                                }
                            }
                            // Example: with partners A and B and one marriage whose FemalePartner
                            // is A's relation, only B's Relative is added.
                            if(bMarried)
                                partnerCandidates.Add(pr.Relative);
                        }
                    }
                }

                // For separation or divorce, the candidates are the existing partners. The person
                // preselected is the other party of the last marriage (for divorce) or of the last
                // partnership or engagement (for separation). With no such event, nothing is
                // preselected.
                if (button == m_rdoSeparation || button == m_rdoDivorce)
                {
                    pickerLabel = ResourceManager.GetLabel(Key.PARTNER2);
                    hintMessage = ResourceManager.GetMessage(Key.NEUER_PARTNER, EgoPerson.Name);
                    pickerCaption = ResourceManager.GetLabel(Key.BISHERIGE_PARTNER);

                    // Unlike the other partner choices, this one does not consult the service's
                    // candidates; only existing partners are listed.
                    foreach (var pr in EgoPerson.Partner)
                    {
                        partnerCandidates.Add(pr.Relative);
                    }

                    if (PersonService != null)
                    {
                        // m_rdoDivorce.Checked is already true when divorce was clicked, because
                        // this runs only for the newly checked button.
                        var lastEvent = PersonService.LastEventOfTypes(EgoPerson, m_rdoDivorce.Checked ? new []{EventType.Marriage} : new []{EventType.Partnership, EventType.Engagement});

                        string pName = null;
                        // If lastEvent is null, the ?. yields null and nothing is preselected. The
                        // name written to pName is not used.
                        var otherPartner = lastEvent?.OtherPerson(EgoPerson, out pName);
                        preselectedPerson = otherPartner;
                    }
                }
            }
        }

        /// <summary>
        /// Frees the components container when present, then defers to the base, which disposes the
        /// form's controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The three tab pages hold the event buttons, whose Tag strings drive
        /// the event-type map. OK starts disabled. The place and extra-text boxes and every event
        /// button are wired to their handlers here, and Cancel is also the form's CancelButton, so
        /// Escape triggers it. The picker's service starts as null until ShowModal sets it.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager(typeof(DlgAddPersonEvent));
            this.m_btnOK = new Button();
            this.m_btnCancel = new Button();
            this.m_grpLocation = new GroupBox();
            this.m_txtLocation = new TextBox();
            this.m_grpAdditionalText = new GroupBox();
            this.m_txtAdditionalText = new TextBox();
            this.m_grpDate = new GroupBox();
            this.m_dateEvent = new DateControl();
            this.m_grpEventType = new GroupBox();
            this.m_eventTypeTabCtrl = new TabControl();
            this.m_eventTypeGeneralEventTab = new TabPage();
            this.m_lblStufe = new Label();
            this.m_txtStufe = new TextBox();
            this.m_txtUserEvent = new TextBox();
            this.m_rdoUserEvent = new RadioButton();
            this.m_rdoChangeOfPermanentSecondaryAbode = new RadioButton();
            this.m_rdoChangeOfLocation = new RadioButton();
            this.m_rdoReadMove = new RadioButton();
            this.m_rdoEducationDegree = new RadioButton();
            this.m_rdoStayAbroad = new RadioButton();
            this.m_otherMarriageEventTabPage = new TabPage();
            this.m_personSelectControl = new PersonSelectControl();
            this.m_rdoDivorce = new RadioButton();
            this.m_rdoSeparation = new RadioButton();
            this.m_rdoMarriage = new RadioButton();
            this.m_rdoBetrothal = new RadioButton();
            this.m_rdoPartnership = new RadioButton();
            this.m_burialEventTabPage = new TabPage();
            this.m_rdoExhumation = new RadioButton();
            this.m_rdoCremation = new RadioButton();
            this.m_rdoBurial = new RadioButton();
            this.m_errorProvider = new MiveniaErrorProvider();
            this.m_grpLocation.SuspendLayout();
            this.m_grpAdditionalText.SuspendLayout();
            this.m_grpDate.SuspendLayout();
            this.m_grpEventType.SuspendLayout();
            this.m_eventTypeTabCtrl.SuspendLayout();
            this.m_eventTypeGeneralEventTab.SuspendLayout();
            this.m_otherMarriageEventTabPage.SuspendLayout();
            this.m_burialEventTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnOK.DialogResult = DialogResult.OK;
            this.m_btnOK.Enabled = false;
            this.m_btnOK.Location = new Point(280, 386);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new Size(75, 23);
            this.m_btnOK.TabIndex = 5;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.UseVisualStyleBackColor = true;
            this.m_btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnCancel.DialogResult = DialogResult.Cancel;
            this.m_btnCancel.Location = new Point(361, 386);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new Size(75, 23);
            this.m_btnCancel.TabIndex = 6;
            this.m_btnCancel.Text = "Abbrechen";
            this.m_btnCancel.UseVisualStyleBackColor = true;
            this.m_btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // m_grpLocation
            // 
            this.m_grpLocation.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grpLocation.Controls.Add(this.m_txtLocation);
            this.m_grpLocation.Location = new Point(12, 273);
            this.m_grpLocation.Name = "m_grpLocation";
            this.m_grpLocation.Size = new Size(424, 48);
            this.m_grpLocation.TabIndex = 3;
            this.m_grpLocation.TabStop = false;
            this.m_grpLocation.Text = "Ort";
            // 
            // m_txtLocation
            // 
            this.m_txtLocation.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_txtLocation.Location = new Point(8, 19);
            this.m_txtLocation.Name = "m_txtLocation";
            this.m_txtLocation.Size = new Size(385, 20);
            this.m_txtLocation.TabIndex = 0;
            this.m_txtLocation.TextChanged += new EventHandler(this.m_eventDateOrTimeTextChanged);
            // 
            // m_grpAdditionalText
            // 
            this.m_grpAdditionalText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grpAdditionalText.Controls.Add(this.m_txtAdditionalText);
            this.m_grpAdditionalText.Location = new Point(12, 328);
            this.m_grpAdditionalText.Name = "m_grpAdditionalText";
            this.m_grpAdditionalText.Size = new Size(424, 50);
            this.m_grpAdditionalText.TabIndex = 4;
            this.m_grpAdditionalText.TabStop = false;
            this.m_grpAdditionalText.Text = "Zusatztext";
            // 
            // m_txtAdditionalText
            // 
            this.m_txtAdditionalText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_txtAdditionalText.Location = new Point(8, 19);
            this.m_txtAdditionalText.Name = "m_txtAdditionalText";
            this.m_txtAdditionalText.Size = new Size(385, 20);
            this.m_txtAdditionalText.TabIndex = 0;
            this.m_txtAdditionalText.TextChanged += new EventHandler(this.m_eventDateOrTimeTextChanged);
            // 
            // m_grpDate
            // 
            this.m_grpDate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grpDate.Controls.Add(this.m_dateEvent);
            this.m_grpDate.Location = new Point(12, 220);
            this.m_grpDate.Name = "m_grpDate";
            this.m_grpDate.Size = new Size(424, 46);
            this.m_grpDate.TabIndex = 2;
            this.m_grpDate.TabStop = false;
            this.m_grpDate.Text = "Datum";
            // 
            // m_dateEvent
            // 
            this.m_dateEvent.Location = new Point(8, 19);
            this.m_dateEvent.MinimumSize = new Size(120, 20);
            this.m_dateEvent.Name = "m_dateEvent";
            this.m_dateEvent.Size = new Size(120, 20);
            this.m_dateEvent.TabIndex = 0;
            // 
            // m_grpEventType
            // 
            this.m_grpEventType.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_grpEventType.Controls.Add(this.m_eventTypeTabCtrl);
            this.m_grpEventType.Location = new Point(12, 3);
            this.m_grpEventType.Name = "m_grpEventType";
            this.m_grpEventType.Size = new Size(424, 210);
            this.m_grpEventType.TabIndex = 1;
            this.m_grpEventType.TabStop = false;
            this.m_grpEventType.Text = "Ereignis";
            // 
            // m_eventTypeTabCtrl
            // 
            this.m_eventTypeTabCtrl.Controls.Add(this.m_eventTypeGeneralEventTab);
            this.m_eventTypeTabCtrl.Controls.Add(this.m_otherMarriageEventTabPage);
            this.m_eventTypeTabCtrl.Controls.Add(this.m_burialEventTabPage);
            this.m_eventTypeTabCtrl.Dock = DockStyle.Fill;
            this.m_eventTypeTabCtrl.Location = new Point(3, 16);
            this.m_eventTypeTabCtrl.Name = "m_eventTypeTabCtrl";
            this.m_eventTypeTabCtrl.SelectedIndex = 0;
            this.m_eventTypeTabCtrl.Size = new Size(418, 191);
            this.m_eventTypeTabCtrl.TabIndex = 1;
            // 
            // m_eventTypeGeneralEventTab
            // 
            this.m_eventTypeGeneralEventTab.Controls.Add(this.m_lblStufe);
            this.m_eventTypeGeneralEventTab.Controls.Add(this.m_txtStufe);
            this.m_eventTypeGeneralEventTab.Controls.Add(this.m_txtUserEvent);
            this.m_eventTypeGeneralEventTab.Controls.Add(this.m_rdoUserEvent);
            this.m_eventTypeGeneralEventTab.Controls.Add(this.m_rdoChangeOfPermanentSecondaryAbode);
            this.m_eventTypeGeneralEventTab.Controls.Add(this.m_rdoChangeOfLocation);
            this.m_eventTypeGeneralEventTab.Controls.Add(this.m_rdoReadMove);
            this.m_eventTypeGeneralEventTab.Controls.Add(this.m_rdoEducationDegree);
            this.m_eventTypeGeneralEventTab.Controls.Add(this.m_rdoStayAbroad);
            this.m_eventTypeGeneralEventTab.Location = new Point(4, 22);
            this.m_eventTypeGeneralEventTab.Name = "m_eventTypeGeneralEventTab";
            this.m_eventTypeGeneralEventTab.Padding = new Padding(3);
            this.m_eventTypeGeneralEventTab.Size = new Size(410, 165);
            this.m_eventTypeGeneralEventTab.TabIndex = 0;
            this.m_eventTypeGeneralEventTab.Text = "Allgemein";
            this.m_eventTypeGeneralEventTab.UseVisualStyleBackColor = true;
            // 
            // m_lblStufe
            // 
            this.m_lblStufe.AutoSize = true;
            this.m_lblStufe.Location = new Point(146, 10);
            this.m_lblStufe.Name = "m_lblStufe";
            this.m_lblStufe.Size = new Size(20, 13);
            this.m_lblStufe.TabIndex = 8;
            this.m_lblStufe.Text = "Stufe";
            this.m_lblStufe.Visible = false;
            // 
            // m_txtStufe
            // 
            this.m_txtStufe.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_txtStufe.Location = new Point(173, 6);
            this.m_txtStufe.Name = "m_txtStufe";
            this.m_txtStufe.Size = new Size(204, 20);
            this.m_txtStufe.TabIndex = 7;
            this.m_txtStufe.Visible = false;
            // 
            // m_txtUserEvent
            // 
            this.m_txtUserEvent.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_txtUserEvent.Location = new Point(120, 131);
            this.m_txtUserEvent.Name = "m_txtUserEvent";
            this.m_txtUserEvent.Size = new Size(257, 20);
            this.m_txtUserEvent.TabIndex = 6;
            this.m_txtUserEvent.Visible = false;
            // 
            // m_rdoUserEvent
            // 
            this.m_rdoUserEvent.AutoSize = true;
            this.m_rdoUserEvent.Location = new Point(10, 133);
            this.m_rdoUserEvent.Name = "m_rdoUserEvent";
            this.m_rdoUserEvent.Size = new Size(104, 17);
            this.m_rdoUserEvent.TabIndex = 5;
            this.m_rdoUserEvent.TabStop = true;
            this.m_rdoUserEvent.Tag = "UserDefined";
            this.m_rdoUserEvent.Text = "Benutzerdefiniert";
            this.m_rdoUserEvent.UseVisualStyleBackColor = true;
            this.m_rdoUserEvent.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoChangeOfPermanentSecondaryAbode
            // 
            this.m_rdoChangeOfPermanentSecondaryAbode.AutoSize = true;
            this.m_rdoChangeOfPermanentSecondaryAbode.Location = new Point(10, 58);
            this.m_rdoChangeOfPermanentSecondaryAbode.Name = "m_rdoChangeOfPermanentSecondaryAbode";
            this.m_rdoChangeOfPermanentSecondaryAbode.Size = new Size(105, 17);
            this.m_rdoChangeOfPermanentSecondaryAbode.TabIndex = 4;
            this.m_rdoChangeOfPermanentSecondaryAbode.TabStop = true;
            this.m_rdoChangeOfPermanentSecondaryAbode.Tag = "MoveToPlace";
            this.m_rdoChangeOfPermanentSecondaryAbode.Text = "Wohnsitzwechsel";
            this.m_rdoChangeOfPermanentSecondaryAbode.UseVisualStyleBackColor = true;
            this.m_rdoChangeOfPermanentSecondaryAbode.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoChangeOfLocation
            // 
            this.m_rdoChangeOfLocation.AutoSize = true;
            this.m_rdoChangeOfLocation.Location = new Point(10, 33);
            this.m_rdoChangeOfLocation.Name = "m_rdoChangeOfLocation";
            this.m_rdoChangeOfLocation.Size = new Size(83, 17);
            this.m_rdoChangeOfLocation.TabIndex = 3;
            this.m_rdoChangeOfLocation.TabStop = true;
            this.m_rdoChangeOfLocation.Tag = "MoveToPlace";
            this.m_rdoChangeOfLocation.Text = "Umzug";
            this.m_rdoChangeOfLocation.UseVisualStyleBackColor = true;
            this.m_rdoChangeOfLocation.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoReadMove
            // 
            this.m_rdoReadMove.AutoSize = true;
            this.m_rdoReadMove.Location = new Point(10, 83);
            this.m_rdoReadMove.Name = "m_rdoReadMove";
            this.m_rdoReadMove.Size = new Size(93, 17);
            this.m_rdoReadMove.TabIndex = 2;
            this.m_rdoReadMove.TabStop = true;
            this.m_rdoReadMove.Tag = "ReadMove";
            this.m_rdoReadMove.Text = "Weiterzug";
            this.m_rdoReadMove.UseVisualStyleBackColor = true;
            this.m_rdoReadMove.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoEducationDegree
            // 
            this.m_rdoEducationDegree.AutoSize = true;
            this.m_rdoEducationDegree.Location = new Point(10, 8);
            this.m_rdoEducationDegree.Name = "m_rdoEducationDegree";
            this.m_rdoEducationDegree.Size = new Size(129, 17);
            this.m_rdoEducationDegree.TabIndex = 1;
            this.m_rdoEducationDegree.TabStop = true;
            this.m_rdoEducationDegree.Tag = "EducationDegree";
            this.m_rdoEducationDegree.Text = "Bildungsabschluss";
            this.m_rdoEducationDegree.UseVisualStyleBackColor = true;
            this.m_rdoEducationDegree.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoStayAbroad
            // 
            this.m_rdoStayAbroad.AutoSize = true;
            this.m_rdoStayAbroad.Location = new Point(10, 108);
            this.m_rdoStayAbroad.Name = "m_rdoStayAbroad";
            this.m_rdoStayAbroad.Size = new Size(79, 17);
            this.m_rdoStayAbroad.TabIndex = 0;
            this.m_rdoStayAbroad.TabStop = true;
            this.m_rdoStayAbroad.Tag = "Emigration";
            this.m_rdoStayAbroad.Text = "Ausland";
            this.m_rdoStayAbroad.UseVisualStyleBackColor = true;
            this.m_rdoStayAbroad.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_otherMarriageEventTabPage
            // 
            this.m_otherMarriageEventTabPage.Controls.Add(this.m_personSelectControl);
            this.m_otherMarriageEventTabPage.Controls.Add(this.m_rdoDivorce);
            this.m_otherMarriageEventTabPage.Controls.Add(this.m_rdoSeparation);
            this.m_otherMarriageEventTabPage.Controls.Add(this.m_rdoMarriage);
            this.m_otherMarriageEventTabPage.Controls.Add(this.m_rdoBetrothal);
            this.m_otherMarriageEventTabPage.Controls.Add(this.m_rdoPartnership);
            this.m_otherMarriageEventTabPage.Location = new Point(4, 22);
            this.m_otherMarriageEventTabPage.Name = "m_otherMarriageEventTabPage";
            this.m_otherMarriageEventTabPage.Padding = new Padding(3);
            this.m_otherMarriageEventTabPage.Size = new Size(410, 165);
            this.m_otherMarriageEventTabPage.TabIndex = 1;
            this.m_otherMarriageEventTabPage.Text = "Partner";
            this.m_otherMarriageEventTabPage.UseVisualStyleBackColor = true;
            // 
            // m_personSelectControl
            // 
            this.m_personSelectControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_personSelectControl.Location = new Point(104, 2);
            this.m_personSelectControl.Name = "m_personSelectControl";
            this.m_personSelectControl.PersonService = null;
            this.m_personSelectControl.Size = new Size(273, 28);
            this.m_personSelectControl.TabIndex = 6;
            // 
            // m_rdoDivorce
            // 
            this.m_rdoDivorce.AutoSize = true;
            this.m_rdoDivorce.Location = new Point(10, 108);
            this.m_rdoDivorce.Name = "m_rdoDivorce";
            this.m_rdoDivorce.Size = new Size(76, 17);
            this.m_rdoDivorce.TabIndex = 5;
            this.m_rdoDivorce.Tag = "Divorce";
            this.m_rdoDivorce.Text = "Scheidung";
            this.m_rdoDivorce.UseVisualStyleBackColor = true;
            this.m_rdoDivorce.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoSeparation
            // 
            this.m_rdoSeparation.AutoSize = true;
            this.m_rdoSeparation.Location = new Point(10, 83);
            this.m_rdoSeparation.Name = "m_rdoSeparation";
            this.m_rdoSeparation.Size = new Size(71, 17);
            this.m_rdoSeparation.TabIndex = 4;
            this.m_rdoSeparation.Tag = "Parting";
            this.m_rdoSeparation.Text = "Trennung";
            this.m_rdoSeparation.UseVisualStyleBackColor = true;
            this.m_rdoSeparation.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoMarriage
            // 
            this.m_rdoMarriage.AutoSize = true;
            this.m_rdoMarriage.Location = new Point(10, 58);
            this.m_rdoMarriage.Name = "m_rdoMarriage";
            this.m_rdoMarriage.Size = new Size(67, 17);
            this.m_rdoMarriage.TabIndex = 2;
            this.m_rdoMarriage.Tag = "Marriage";
            this.m_rdoMarriage.Text = "Heirat";
            this.m_rdoMarriage.UseVisualStyleBackColor = true;
            this.m_rdoMarriage.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoBetrothal
            // 
            this.m_rdoBetrothal.AutoSize = true;
            this.m_rdoBetrothal.Location = new Point(10, 33);
            this.m_rdoBetrothal.Name = "m_rdoBetrothal";
            this.m_rdoBetrothal.Size = new Size(73, 17);
            this.m_rdoBetrothal.TabIndex = 1;
            this.m_rdoBetrothal.Tag = "Engagement";
            this.m_rdoBetrothal.Text = "Verlobung";
            this.m_rdoBetrothal.UseVisualStyleBackColor = true;
            this.m_rdoBetrothal.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoPartnership
            // 
            this.m_rdoPartnership.AutoSize = true;
            this.m_rdoPartnership.Location = new Point(10, 8);
            this.m_rdoPartnership.Name = "m_rdoPartnership";
            this.m_rdoPartnership.Size = new Size(88, 17);
            this.m_rdoPartnership.TabIndex = 0;
            this.m_rdoPartnership.Tag = "Partnership";
            this.m_rdoPartnership.Text = "Partnerschaft";
            this.m_rdoPartnership.UseVisualStyleBackColor = true;
            this.m_rdoPartnership.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_burialEventTabPage
            // 
            this.m_burialEventTabPage.Controls.Add(this.m_rdoExhumation);
            this.m_burialEventTabPage.Controls.Add(this.m_rdoCremation);
            this.m_burialEventTabPage.Controls.Add(this.m_rdoBurial);
            this.m_burialEventTabPage.Location = new Point(4, 22);
            this.m_burialEventTabPage.Name = "m_burialEventTabPage";
            this.m_burialEventTabPage.Padding = new Padding(3);
            this.m_burialEventTabPage.Size = new Size(410, 165);
            this.m_burialEventTabPage.TabIndex = 2;
            this.m_burialEventTabPage.Text = "Bestattung";
            this.m_burialEventTabPage.UseVisualStyleBackColor = true;
            // 
            // m_rdoExhumation
            // 
            this.m_rdoExhumation.AutoSize = true;
            this.m_rdoExhumation.Location = new Point(10, 58);
            this.m_rdoExhumation.Name = "m_rdoExhumation";
            this.m_rdoExhumation.Size = new Size(83, 17);
            this.m_rdoExhumation.TabIndex = 2;
            this.m_rdoExhumation.TabStop = true;
            this.m_rdoExhumation.Tag = "Exhumation";
            this.m_rdoExhumation.Text = "Exhumierung";
            this.m_rdoExhumation.UseVisualStyleBackColor = true;
            this.m_rdoExhumation.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoCremation
            // 
            this.m_rdoCremation.AutoSize = true;
            this.m_rdoCremation.Location = new Point(10, 33);
            this.m_rdoCremation.Name = "m_rdoCremation";
            this.m_rdoCremation.Size = new Size(80, 17);
            this.m_rdoCremation.TabIndex = 1;
            this.m_rdoCremation.TabStop = true;
            this.m_rdoCremation.Tag = "Cremation";
            this.m_rdoCremation.Text = "Einäscherung";
            this.m_rdoCremation.UseVisualStyleBackColor = true;
            this.m_rdoCremation.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_rdoBurial
            // 
            this.m_rdoBurial.AutoSize = true;
            this.m_rdoBurial.Location = new Point(10, 8);
            this.m_rdoBurial.Name = "m_rdoBurial";
            this.m_rdoBurial.Size = new Size(53, 17);
            this.m_rdoBurial.TabIndex = 0;
            this.m_rdoBurial.TabStop = true;
            this.m_rdoBurial.Tag = "Burial";
            this.m_rdoBurial.Text = "Beerdigung";
            this.m_rdoBurial.UseVisualStyleBackColor = true;
            this.m_rdoBurial.CheckedChanged += new EventHandler(this.m_eventTypeRadioButton_CheckedChanged);
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.MarkControlDelegate = null;
            // 
            // DlgAddPersonEvent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.m_btnCancel;
            this.ClientSize = new Size(448, 421);
            this.Controls.Add(this.m_grpEventType);
            this.Controls.Add(this.m_grpDate);
            this.Controls.Add(this.m_grpAdditionalText);
            this.Controls.Add(this.m_grpLocation);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_btnOK);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(377, 317);
            this.Name = "DlgAddPersonEvent";
            this.Text = "Ereignis hinzufügen";
            this.m_grpLocation.ResumeLayout(false);
            this.m_grpLocation.PerformLayout();
            this.m_grpAdditionalText.ResumeLayout(false);
            this.m_grpAdditionalText.PerformLayout();
            this.m_grpDate.ResumeLayout(false);
            this.m_grpEventType.ResumeLayout(false);
            this.m_eventTypeTabCtrl.ResumeLayout(false);
            this.m_eventTypeGeneralEventTab.ResumeLayout(false);
            this.m_eventTypeGeneralEventTab.PerformLayout();
            this.m_otherMarriageEventTabPage.ResumeLayout(false);
            this.m_otherMarriageEventTabPage.PerformLayout();
            this.m_burialEventTabPage.ResumeLayout(false);
            this.m_burialEventTabPage.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
