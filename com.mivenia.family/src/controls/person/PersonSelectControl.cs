/*
 * Lets the user pick one person either by typing a name into the text box, which suggests the
 * names of the selectable persons and selects on an exact match, or by choosing from a list dialog
 * behind the button. InitControl rebuilds the selectable and excluded lists, sets the preselected
 * person and stores the caption, order and description handed to the list dialog. Both the typed
 * path and the dialog path go through the SelectedPerson setter, which mirrors the person's name
 * into the text box and raises SelectedPersonChanged only when the reference changes. The
 * updatingText flag keeps that mirrored write from being read back as typing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.person.list;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.controls.helper;

namespace com.mivenia.family.controls.person;

/// <summary>
/// Control, um eine Person über einen Listenansatz oder Freitext auszuwählen
/// </summary>
public partial class PersonSelectControl : UserControl
{
    private static readonly ILog Log = LogManager.GetLogger(typeof(PersonSelectControl));

    /// <summary>
    /// Write this only through SelectedPerson, so that the text box and the change event stay in
    /// step with it.
    /// </summary>
    private IPerson selectedPerson;
    /// <summary>
    /// This is true only while the setter writes the selected name into TxtName, so that
    /// TxtName_TextChanged ignores that change instead of running the name match again.
    /// </summary>
    private bool updatingText;
    /// <summary>
    /// The service is needed only when InitControl receives a null include list, where its
    /// PersonList supplies every candidate.
    /// </summary>
    private IPersonService personService;
    /// <summary>
    /// The caption, order and description are stored by InitControl and only passed on to the list
    /// dialog.
    /// </summary>
    private string selectListCaption;
    private string selectListOrder;
    private string selectListDescription;
    /// <summary>
    /// These persons are held back from the choice. When no include list is given, AddInclPersons
    /// skips them while copying the service's person list.
    /// </summary>
    private readonly List<IPerson> noSelectablePersons = new List<IPerson>();
    /// <summary>
    /// This list is the source for both the autocomplete names and the list dialog, and a typed
    /// name can match only persons in it.
    /// </summary>
    private readonly List<IPerson> selectablePersons = new List<IPerson>();

    public PersonSelectControl()
    {
        using (LogManager.GetTracer(Log))
        {
            InitLayout();
            // The TextChanged handler is attached only on Load, so text set before the control
            // loads, including by InitControl, triggers no name matching.
            Load += PersonSelectControl_Load;
        }
    }

    public event Action<IPerson> SelectedPersonChanged;
    /// <summary>
    /// Raises the event with the current SelectedPerson, which is null when the selection has just
    /// been cleared.
    /// </summary>
    private void SelectedPersonChangedFire()
    {
        using (LogManager.GetTracer(Log))
        {
            if (SelectedPersonChanged != null) SelectedPersonChanged(SelectedPerson);
        }
    }
    #region SelectedPerson

    public IPerson SelectedPerson
    {
        get
        {
            return selectedPerson;
        }
        // Assigning null clears the selection but leaves TxtName untouched, so typed text stays
        // visible, while a non-null person overwrites the text with its Name. The event fires on
        // reference inequality, so assigning the same person again rewrites the text but raises
        // nothing.
        private set
        {
            IPerson oldPerson = selectedPerson;
            selectedPerson = value;
            if (selectedPerson != null)
            {
                updatingText = true;
                // The finally block resets the flag even if setting Text throws. Without it, all
                // later typing would be ignored.
                try
                {
                    TxtName.Text = selectedPerson.Name;
                }
                finally
                {
                    updatingText = false;
                }
            }
            if (selectedPerson != oldPerson)
            {
                SelectedPersonChangedFire();
            }
        }
    }

    #endregion SelectedPerson

    #region PersonService

    public IPersonService PersonService
    {
        get
        {
            return personService;

        }
        set
        {
            personService = value;
        }
    }

    #endregion PersonService

    #region SelectListCaption

    private string SelectListCaption
    {
        get
        {
            return selectListCaption;
        }

        set
        {
            selectListCaption = value;
        }
    }

    #endregion SelectListCaption

    #region SelectListOrder

    private string SelectListOrder
    {
        get
        {
            return selectListOrder;
        }

        set
        {
            selectListOrder = value;
        }
    }

    #endregion SelectListOrder

    #region SelectListDescription

    private string SelectListDescription
    {
        get
        {
            return selectListDescription;
        }

        set
        {
            selectListDescription = value;
        }
    }

    #endregion SelectListDescription

    /// <summary>
    /// Exclusions are applied before inclusions, so a person passed in both lists ends up
    /// selectable. For example, excluded {A} and included {A, B} give selectable {A, B} and no
    /// exclusions. With includedPersons null, every person from PersonService.PersonList that is
    /// not excluded is offered, so PersonService must be set first.
    /// </summary>
    public void InitControl(string selectListCaption, string selectListOrder,
        string selectListDescription, IEnumerable<IPerson> excludedPersons, IEnumerable<IPerson> includedPersons,
        IPerson preselectedPerson)
    {
        using (LogManager.GetTracer(Log))
        {
            noSelectablePersons.Clear();
            selectablePersons.Clear();
            AddExclPersons(excludedPersons);
            AddInclPersons(includedPersons);
            // Clearing the text first matters when preselectedPerson is null, because the setter
            // leaves the text alone for null and the previous name would otherwise remain.
            TxtName.Text = string.Empty;
            // The preselection is not checked against selectablePersons, so it can name a person
            // outside the offered set.
            SelectedPerson = preselectedPerson;
            SetTextAutocomplete();
            SelectListCaption = selectListCaption;
            SelectListOrder = selectListOrder;
            SelectListDescription = selectListDescription;

        }
    }

    #region SetTextAutocomplete

    /// <summary>
    /// Rebuilds the suggestion source from the names in selectablePersons. The list button is
    /// enabled only when at least one name exists, so an empty set disables the dialog path.
    /// </summary>
    private void SetTextAutocomplete()
    {
        using (LogManager.GetTracer(Log))
        {
            var col = new AutoCompleteStringCollection();
            foreach (IPerson per in selectablePersons)
            {
                col.Add(per.Name);
            }
            TxtName.AutoCompleteMode = AutoCompleteMode.Suggest;
            TxtName.AutoCompleteSource = AutoCompleteSource.CustomSource;
            TxtName.AutoCompleteCustomSource = col;
            BtnPersonFromList.Enabled = col.Count > 0;
        }
    }

    #endregion SetTextAutocomplete

    #region AddExclPersons

    /// <summary>
    /// Moves each given person out of the selectable list into the excluded list, adding it there
    /// at most once. A null argument excludes nothing.
    /// </summary>
    private void AddExclPersons(IEnumerable<IPerson> persons)
    {
        using (LogManager.GetTracer(Log))
        {
            if (persons == null) { return; }
            foreach (IPerson per in persons)
            {
                if (this.selectablePersons.Contains(per))
                {
                    this.selectablePersons.Remove(per);
                }
                if (!this.noSelectablePersons.Contains(per))
                {
                    this.noSelectablePersons.Add(per);
                }
            }
        }
    }

    #endregion AddExclPersons

    #region AddInclPersons

    /// <summary>
    /// A null argument means all persons of the service except the excluded ones. A given list
    /// instead overrides exclusion for its members, because each of them is first removed from
    /// noSelectablePersons.
    /// </summary>
    private void AddInclPersons(IEnumerable<IPerson> persons)
    {
        using (LogManager.GetTracer(Log))
        {
            if (persons == null)
            {
                foreach (IPerson per in this.PersonService.PersonList)
                {
                    if (!this.noSelectablePersons.Contains(per))
                    {
                        this.selectablePersons.Add(per);
                    }
                }
            }
            else
            {
                foreach (IPerson per in persons)
                {
                    if (this.noSelectablePersons.Contains(per))
                    {
                        this.noSelectablePersons.Remove(per);
                    }
                    if (!this.noSelectablePersons.Contains(per))
                    {
                        this.selectablePersons.Add(per);
                    }
                }
            }
        }
    }

    #endregion AddInclPersons

    #region PersonSelectControl_Load

    private void PersonSelectControl_Load(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(Log))
        {
            ControlHelper.HelpText(this.BtnPersonFromList, HString.Get("CtlPersonSelect.ToolTips.SelectFromList"));
            SetTextAutocomplete();
            // The handler is attached only here, after the suggestions exist.
            TxtName.TextChanged += TxtName_TextChanged;
        }
    }

    #endregion PersonSelectControl_Load

    /// <summary>
    /// Compares the text with each Name in list order, exactly and case sensitively. The first
    /// match becomes selected and ends the loop, so with duplicate names the earlier person wins. A
    /// mismatch before the match sets the selection to null. Example: with P selected and the list
    /// [A, B], typing B's name raises the event twice, first for P to null, then for null to B. An
    /// empty list changes nothing.
    /// </summary>
    private void TxtName_TextChanged(object sender, EventArgs e)
    {
        using (LogManager.GetTracer(Log))
        {
            if (updatingText) { return; }
            foreach (IPerson per in selectablePersons)
            {
                if (TxtName.Text != per.Name)
                {
                    SelectedPerson = null;
                }
                else
                {
                    SelectedPerson = per;
                    return;
                }
            }
        }
    }

    #region BtnPersonUseFromList_Click

    private void BtnPersonUseFromList_Click(object sender, EventArgs e)
    {
        using (SimpleContext.Define(HString.Get("DlgSimplePersonList.UseCaseSelectWithinPersonSelectControl")))
        {
            // The dialog result replaces the selection directly, inside a SimpleContext scope that
            // ends when the dialog returns. If the dialog returns null, the selection is cleared
            // but the typed text stays.
            SelectedPerson = DlgSimplePersonList.SelectSinglePerson(selectablePersons, SelectListCaption, SelectListOrder, SelectListDescription, false);
        }
    }

    #endregion BtnPersonUseFromList_Click

    #region Disposed

    /// <summary>
    /// The components container is disposed only when disposing is true. The base call then lets
    /// the control release its child controls and window handle.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion Disposed
}
