/*
 * Lets the user pick one or several persons from a given collection in a grid that can be narrowed
 * by name prefixes, living state, gender and age group. The static Select methods wrap a new
 * instance in an InfoPanelPopup, show it modally and then read the static _selectedPersons list,
 * which the grid's SelectionChanged handler rebuilds on every selection change. On Load the dialog
 * fetches its services, sets its texts and fills the grid. After that, every filter checkbox or
 * text change calls RefreshList, which rebuilds the bound list from the unchanged input through
 * CreateList. The static constructor registers an age comparison so the grid can sort the age
 * column.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;

using com.mivenia.framework.common.collections;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.gui.grid;
using static com.mivenia.framework.gui.dialog.ControlState;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.controls;
using com.mivenia.family.businessobjects.person.enums;

namespace com.mivenia.family.dialog.anwendungsdialog.person.list
{
	/// <summary>
	/// Dialog, der eine Liste von Personen anzeigt.
	/// </summary>
	public class DlgSimplePersonList : SimpleDialog
	{
		#region Private Felder
		/// <summary>
		/// Der Service zum Administrieren der Personen.
		/// </summary>
		private IPersonService _personService;

        /// <summary>
        /// Fetched together with _personService on Load and passed on to the hover tip; both stay
        /// null until the dialog has loaded.
        /// </summary>
        private ILocationService _locationService;

        /// <summary>
        /// Alle Personen.
        /// </summary>
        readonly IEnumerable<IPerson> _persons;

		/// <summary>
		/// Liste der im Dialog ausgewählten Personen.
		/// </summary>
		private static readonly List<IPerson> _selectedPersons = new List<IPerson>();

		/// <summary>
		/// Der Logger.
		/// </summary>
		private static readonly ILog _log;
		#endregion

		#region Steuerelemente
		/// <summary>
		/// Holds the binding source created in InitializeComponent and is disposed in Dispose.
		/// </summary>
		private IContainer components;
		private BindingSource _bindingSource;
		private Label _lblHinweis;
		private Button _btnOk;
		private Button _btnAbbrechen;
		private Label _lblAusgewaehlt;
		private Label _lblAnzahlAusgewaehlt;
		private Label _lblAnzahlGesamt;
		private Label _lblGesamt;
		private SplitContainer _splitContainer;
		private GroupBox _grpFilter;
		private CheckBox _chkVerstorben;
		private CheckBox _chkAlterUnbekannt;
		private CheckBox _chkLebend;
		private Label _lblGeschlecht;
		private Label _lblAlter;
		private CheckBox _chkKinder;
		private CheckBox _chkWeiblich;
		private CheckBox _chkErwachsene;
		private CheckBox _chkMaennlich;
		private CheckBox _chkGeschlechtUnbekannt;
		private TextBox _txtNachname;
		private TextBox _txtRufname;
		private Label _lblNachname;
		private Label _lblRufname;
		private DataGridView _dataGridView;
		private DataGridViewImageColumn _colBild;
		private DataGridViewTextBoxColumn _colRufname;
		private DataGridViewTextBoxColumn Nachname;
		private DataGridViewTextBoxColumn _colAlter;
		private FramelessImageButton _btnFilterEinblenden;
		private FramelessImageButton _btnSelektionZuruecksetzen;
		/// <summary>
		/// Shares its position with _btnFilterEinblenden; the visibility votes in RefreshList keep
		/// one of the two shown.
		/// </summary>
		private FramelessImageButton _btnFilterAktiv;
		private FramelessImageButton _btnFilterZuruecksetzen;
		#endregion

		/// <summary>
		/// Runs once for the type: creates the logger and registers, for
		/// SortableBindingList&lt;PersonReview&gt; under the key Strings.Alter (also the age
		/// column's name and data property), a comparison that orders rows by the person's age.
		/// </summary>
		static DlgSimplePersonList()
		{
			_log = LogManager.GetLogger(typeof(DlgSimplePersonList));
			using (LogManager.GetTracer(_log))
			{
				GridFormatter.RegisterSortMethod(typeof(SortableBindingList<PersonReview>), Strings.Alter, delegate (object o1, object o2)
				{
					PersonReview pr1 = o1 as PersonReview;
					PersonReview pr2 = o2 as PersonReview;
                    // A missing age sorts before any known age, and two missing ages compare as
                    // equal. Rows without an age therefore keep a fixed place relative to the others.
                    if (pr1 == null || !pr1.Person.Age.HasValue) return (pr2 == null || !pr2.Person.Age.HasValue) ? 0 : -1;
					// Only the second age is missing here, so the first row sorts after it.
					if (pr2 == null || !pr2.Person.Age.HasValue) return 1;
                    // The difference gives the order: ages 30 and 12 yield 18, a positive value,
                    // so the 30-year-old sorts after the 12-year-old; equal ages yield 0.
                    return pr1.Person.Age.Value - pr2.Person.Age.Value;
				});
			}
		}

		/// <summary>
		/// Zeigt einen Dialog an in dem der Benutzer bestimmte Personen auswählen kann.
		/// </summary>
		/// <param name="persons">Die möglichen Personen.</param>
		/// <param name="header">Die Dialogüberschrift.</param>
		/// <param name="caption">Die Beschriftung des Dialogs.</param>
		/// <param name="description">
		/// Die nähere Beschreibung.
		/// </param>
		/// <param name="useResourceIds">
		/// true, wenn caption, description und labels in der DialogResources nachgeschlagen
		/// werden sollen.
		/// </param>
		/// <returns>
		/// Eine Enumeration der Personen. Leer, falls der Dialog abgebrochen wurde.
		/// </returns>
		public static IEnumerable<IPerson> SelectMultiplePersons(IEnumerable<IPerson> persons, string header, string caption, string description, bool useResourceIds)
		{
			using (LogManager.GetTracer(_log))
			{
				// With no candidates no dialog opens; the info box is shown, the shared list is
				// emptied and an empty array is returned.
				if (EnumeratorHelper.Count(persons) == 0)
				{
					DialogBase.MessageService.ShowInfoBox(Ressource.Str_InfoTitle, Ressource.Str_InfoNoPerson);
					_selectedPersons.Clear();
					return _selectedPersons.ToArray();
				}
				// Any result other than OK discards the selection the grid handler collected; on
				// OK the list holds the rows selected when OK was clicked.
				if (CreatePopUp(persons, header, caption, description, useResourceIds, true).ShowDialog() != DialogResult.OK)
				{
					_selectedPersons.Clear();
				}
				// ToArray hands the caller a copy, so later dialogs that rebuild the shared list
				// do not change the returned array.
				return _selectedPersons.ToArray();
			}
		}

		/// <summary>
		/// Zeigt einen Dialog an in dem der Benutzer bestimmte Personen auswählen kann.
		/// </summary>
		/// <param name="persons">Die möglichen Personen.</param>
		/// <param name="header">Die Dialogüberschrift.</param>
		/// <param name="caption">Die Beschriftung des Dialogs.</param>
		/// <param name="description">Die nähere Beschreibung.</param>
		/// <returns>
		/// Eine Enumeration der Personen. Leer, falls der Dialog abgebrochen wurde.
		/// </returns>
		public static IEnumerable<IPerson> SelectMultiplePersons(IEnumerable<IPerson> persons, string header, string caption, string description)
		{
			using (LogManager.GetTracer(_log))
			{
				// Unlike the five-parameter overload, this one opens the dialog without a count
				// check and always looks texts up as resource ids.
				if (CreatePopUp(persons, header, caption, description, true, true).ShowDialog() != DialogResult.OK)
				{
					_selectedPersons.Clear();
				}
				return _selectedPersons.ToArray();
			}
		}

		/// <summary>
		/// Zeigt einen Dialog an in dem der Benutzer bestimmte Personen auswählen kann.
		/// </summary>
		/// <param name="persons">Die möglichen Personen.</param>
		/// <param name="header">Die Dialogüberschrift.</param>
		/// <param name="caption">Die Beschriftung des Dialogs.</param>
		/// <param name="description">
		/// Die nähere Beschreibung.
		/// </param>
		/// <param name="useResourceIds">
		/// true, wenn caption, description und labels in der DialogResources nachgeschlagen
		/// werden sollen.
		/// </param>
		/// <returns>Die ausgewählte Person.</returns>
		public static IPerson SelectSinglePerson(IEnumerable<IPerson> persons, string header, string caption, string description, bool useResourceIds)
		{
			using (LogManager.GetTracer(_log))
			{
				// An empty collection only shows the info box and falls through to return null.
				if (EnumeratorHelper.Count(persons) == 0)
				{
					DialogBase.MessageService.ShowInfoBox(Ressource.Str_InfoTitle, Ressource.Str_InfoNoPerson);
				}
				else if (CreatePopUp(persons, header, caption, description, useResourceIds, false).ShowDialog() == DialogResult.OK && _selectedPersons.Count > 0)
				{
					// Single-selection mode leaves at most one selected row, so the first entry is
					// the chosen person.
					return _selectedPersons[0];
				}
				// Null covers three cases: no candidates, a result other than OK, or OK with an
				// empty selection.
				return null;
			}
		}

		/// <summary>
		/// Zeigt einen Dialog an in dem der Benutzer bestimmte Personen auswählen kann.
		/// </summary>
		/// <param name="persons">Die möglichen Personen.</param>
		/// <param name="header">Die Dialogüberschrift.</param>
		/// <param name="caption">Die Beschriftung des Dialogs.</param>
		/// <param name="description">Die nähere Beschreibung.</param>
		/// <returns>Die ausgewählte Person.</returns>
		public static IPerson SelectSinglePerson(IEnumerable<IPerson> persons, string header, string caption, string description)
		{
			using (LogManager.GetTracer(_log))
			{
				// Null is returned when the dialog ends without OK or with no row selected.
				if (CreatePopUp(persons, header, caption, description, true, false).ShowDialog() == DialogResult.OK && _selectedPersons.Count > 0)
				{
					return _selectedPersons[0];
				}
				return null;
			}
		}

		/// <summary>
		/// Erstellt das Fenster für die Dialogbox.
		/// </summary>
		/// <param name="persons">Die möglichen Personen.</param>
		/// <param name="header">Die Dialogüberschrift.</param>
		/// <param name="caption">Die Beschriftung des Dialogs.</param>
		/// <param name="description">Die nähere Beschreibung.</param>
		/// <param name="useResourceIds">
		/// true, wenn die Parameter caption, description und labels in der DialogResources nachgeschlagen
		/// werden sollen.
		/// </param>
		/// <param name="multiSelection">True,wenn eine Mehrfachselektion erwünscht ist.</param>
		/// <returns>Dieses erstellte Fenster</returns>
		private static InfoPanelPopup CreatePopUp(IEnumerable<IPerson> persons, string header, string caption, string description, bool useResourceIds, bool multiSelection)
		{
			using (LogManager.GetTracer(_log))
			{
				// The list control becomes the content of an InfoPanelPopup that receives the
				// texts and the resource-id flag; the Select methods show this popup modally.
				return new InfoPanelPopup(new DlgSimplePersonList(persons, multiSelection), header, caption, description, useResourceIds);
			}
		}

		/// <summary>
		/// Kontrucktor
		/// </summary>
		/// <param name="persons">Die Personen.</param>
		/// <param name="multiSelection">True, wenn Mehrfachselektion erwünscht ist.</param>
		private DlgSimplePersonList(IEnumerable<IPerson> persons, bool multiSelection)
		{
			using (LogManager.GetTracer(_log))
			{
				// Kept as given and filtered anew on every refresh; the dialog never changes this
				// collection.
				_persons = persons;

				InitializeComponent();
				// The filter panel starts hidden; ToggleFilterPanel opens it.
				_splitContainer.Panel1Collapsed = true;
				GridFormatter.ApplyDefaultGridStyle(_dataGridView);
				_dataGridView.SelectionChanged += DataGridView_SelectionChanged;
				_dataGridView.CellMouseDoubleClick += DataGrid_CellMouseDoubleClick;
				// Set after InitializeComponent, which sets MultiSelect to false, so this value
				// wins.
				_dataGridView.MultiSelect = multiSelection;

                // The grid is filled only on Load, once the services are fetched.
                this.Load += DlgSimplePersonList_Load;

				// Filter_Changed is attached only here, after the designer code has set every
				// checkbox, so the initial Checked values do not trigger a refresh.
				RegisterFilterHandlers();


                // The hover event passes the grid as sender, which DataGrid_MouseHover reads to
                // find the row under the pointer.
                new DelayedMouseHover(_dataGridView, -1).MouseHover += DataGrid_MouseHover;
			}
		}

         /// <summary>
        /// Enthält die Methoden zum Registrieren der Eventhandler für die Filtervariablen.
        /// </summary>
        private void RegisterFilterHandlers()
        {
            // Detaching first makes the method repeatable: removing a handler that is not attached
            // does nothing in C#, so each control keeps a single Filter_Changed subscription.
            UnregisterFilterHandlers();
            // Each of these controls also carries FilterVisibility_Changed from the designer code,
            // which runs first because it was attached earlier.
            _chkLebend.CheckedChanged += Filter_Changed;
            _chkVerstorben.CheckedChanged += Filter_Changed;
            _chkAlterUnbekannt.CheckedChanged += Filter_Changed;
            _chkKinder.CheckedChanged += Filter_Changed;
            _chkWeiblich.CheckedChanged += Filter_Changed;
            _chkErwachsene.CheckedChanged += Filter_Changed;
            _chkMaennlich.CheckedChanged += Filter_Changed;
            _chkGeschlechtUnbekannt.CheckedChanged += Filter_Changed;
            _txtNachname.TextChanged += Filter_Changed;
            _txtRufname.TextChanged += Filter_Changed;
        }

        /// <summary>
        /// Entfernt die Eventhandler für die Filtervariablen.
        /// </summary>
        private void UnregisterFilterHandlers()
        {
            // ResetFilter calls this before changing the ten controls so that the resets do not
            // each trigger a refresh.
            _chkLebend.CheckedChanged -= Filter_Changed;
            _chkVerstorben.CheckedChanged -= Filter_Changed;
            _chkAlterUnbekannt.CheckedChanged -= Filter_Changed;
            _chkKinder.CheckedChanged -= Filter_Changed;
            _chkWeiblich.CheckedChanged -= Filter_Changed;
            _chkErwachsene.CheckedChanged -= Filter_Changed;
            _chkMaennlich.CheckedChanged -= Filter_Changed;
            _chkGeschlechtUnbekannt.CheckedChanged -= Filter_Changed;
            _txtNachname.TextChanged -= Filter_Changed;
            _txtRufname.TextChanged -= Filter_Changed;
        }

		/// <summary>
		/// Handler for DataGridView.CellMouseDoubleClick.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DataGrid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			// Only left double clicks on data cells count; a RowIndex or ColumnIndex of -1 marks a
			// header.
			if (e.Button != MouseButtons.Left || e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}
			DataGridViewRow DataGridViewRow = _dataGridView.Rows[e.RowIndex];
			PersonReview prPerson = DataGridViewRow.DataBoundItem as PersonReview;
			// Rows without a bound PersonReview or person are ignored, so OK is never triggered
			// for them.
			if (prPerson == null || prPerson.Person == null) return;

			// Selecting the row raises SelectionChanged, which records the person in the shared
			// list before the click is performed.
			DataGridViewRow.Selected = true;
			// Runs OkButton_Click, which closes the dialog with OK.
			_btnOk.PerformClick();
		}

        /// <summary>
        /// Handler für load Ereignis.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
	    private void DlgSimplePersonList_Load(object sender, EventArgs e)
	    {
            using (LogManager.GetTracer(_log))
            {
                // The services come from the dialog manager singleton at load time; RefreshList
                // fills the grid only when the person service and its person list exist.
                _personService=com.mivenia.framework.gui.service.DialogManagerBase.Instanz.GetService<IPersonService>();
                _locationService=com.mivenia.framework.gui.service.DialogManagerBase.Instanz.GetService<ILocationService>();
                // Initial state: the plain filter button is shown, the active-filter and reset
                // buttons are hidden; RefreshList corrects the first two if a filter is set.
                ControlState.Visibility.Vote(Voter.Filter, _btnFilterEinblenden, true);
                ControlState.Visibility.Vote(Voter.Filter, _btnFilterAktiv, false);
                ControlState.Visibility.Vote(Voter.Filter, _btnFilterZuruecksetzen, false);
                // Texts are set before the list is built.
                LanguageChangedEventReaction();
                RefreshList();
            }
        }

	    /// <summary>
	    /// Prüft ob der Filter aktiv ist.
	    /// </summary>
        private bool IsFiltered
	    {
	        // With the designer defaults, where all boxes are checked and both texts are empty,
	        // this is false; clearing any box or typing any text makes it true.
	        get
	        {
                // Immer true wenn ein Filter aktiv ist.
	            return !string.IsNullOrEmpty(_txtNachname.Text) ||
	                   !string.IsNullOrEmpty(_txtRufname.Text) ||
                       !_chkLebend.Checked ||
                       !_chkVerstorben.Checked || !_chkWeiblich.Checked || !_chkMaennlich.Checked || !_chkGeschlechtUnbekannt.Checked ||
                       !_chkErwachsene.Checked || !_chkKinder.Checked ||
                       !_chkAlterUnbekannt.Checked;
	        }
	    }

        /// <summary>
        /// Aktualisiert die angezeigten Texte.
        /// </summary>
        protected sealed override void LanguageChangedEventReaction()
        {
            using (LogManager.GetTracer(_log))
            {
                // Labels and help texts come from the resource manager; the base class handling
                // runs last.
                _lblAlter.Text = DialogBase.ResourceManager.GetLabel(Strings.Geburtstag);
                _lblGeschlecht.Text = DialogBase.ResourceManager.GetLabel(Strings.Geschlecht);
                _chkWeiblich.Text = DialogBase.ResourceManager.GetLabel(Strings.weiblich);
                _chkMaennlich.Text = DialogBase.ResourceManager.GetLabel(Strings.maennlich);
                _chkGeschlechtUnbekannt.Text = DialogBase.ResourceManager.GetLabel(Strings.Unbekannt);
                _chkLebend.Text = DialogBase.ResourceManager.GetLabel(Strings.nurLebendePersonen);
                _chkVerstorben.Text = DialogBase.ResourceManager.GetLabel(Strings.verstorben);
                _chkErwachsene.Text = DialogBase.ResourceManager.GetLabel(Strings.erwachsen);
                _chkKinder.Text = DialogBase.ResourceManager.GetLabel(Strings.Kind);
                // The active-filter button gets the hide text here, while ToggleFilterPanel later
                // gives both buttons the text matching the panel state.
                _btnFilterZuruecksetzen.HelpText(DialogBase.ResourceManager.GetLabel(Strings.FilterZuruecksetzen));
                _btnFilterEinblenden.HelpText(DialogBase.ResourceManager.GetLabel(Strings.suchfilterEinblenden));
                _btnFilterAktiv.HelpText(DialogBase.ResourceManager.GetLabel(Strings.suchfilterAusblenden));
                _btnSelektionZuruecksetzen.HelpText(DialogBase.ResourceManager.GetLabel(Strings.selektionZuruecksetzen));
                _btnAbbrechen.HelpText(DialogBase.ResourceManager.GetLabel(Strings.abbrechenButtonHelp));
                _btnOk.HelpText(DialogBase.ResourceManager.GetLabel(Strings.uebernehmen));
                _txtRufname.HelpText(DialogBase.ResourceManager.GetLabel(Strings.vornameFilter));
                _txtNachname.HelpText(DialogBase.ResourceManager.GetLabel(Strings.nachnameFilter));
                _chkLebend.HelpText(DialogBase.ResourceManager.GetLabel(Strings.nurLebendePersonen));
                _chkVerstorben.HelpText(DialogBase.ResourceManager.GetLabel(Strings.verstorben));
                _chkAlterUnbekannt.HelpText(DialogBase.ResourceManager.GetLabel(Strings.unbekannt));
                _chkErwachsene.HelpText(DialogBase.ResourceManager.GetLabel(Strings.erwachsene));
                _chkKinder.HelpText(DialogBase.ResourceManager.GetLabel(Strings.kinder));
                _chkWeiblich.HelpText(DialogBase.ResourceManager.GetLabel(Strings.weibliche));
                _chkMaennlich.HelpText(DialogBase.ResourceManager.GetLabel(Strings.maennliche));
                _chkGeschlechtUnbekannt.HelpText(DialogBase.ResourceManager.GetLabel(Strings.unbekannteGeschlechter));
                base.LanguageChangedEventReaction();
            }
        }

        /// <summary>
        /// Aktualisiert die Filteranzeige und die Liste der Personen.
        /// </summary>
        private void RefreshList()
        {
            using (LogManager.GetTracer(_log))
            {
                // The two filter buttons sit at the same spot, so these votes decide which of them
                // shows: the active-filter icon while any criterion is set.
                if (IsFiltered)
                {
                    ControlState.Visibility.Vote(Voter.Filter, _btnFilterAktiv, true);
                    ControlState.Visibility.Vote(Voter.Filter, _btnFilterEinblenden, false);
                }
                else
                {
                    ControlState.Visibility.Vote(Voter.Filter, _btnFilterEinblenden, true);
                    ControlState.Visibility.Vote(Voter.Filter, _btnFilterAktiv, false);
                }

                // Without the person service or its person list the grid keeps its previous data
                // source; the list itself is built from _persons, not from the service.
                if (_personService != null && _personService.PersonList != null)
                {
                    // A fresh SortableBindingList is bound, the type the age comparison was
                    // registered for.
                    _dataGridView.DataSource = CreateList(_persons);
                    
                }
                // The column is looked up by the localized label for Rufname; if no column has
                // that name, the rows stay in list order.
                DataGridViewColumn column = _dataGridView.Columns[DialogBase.ResourceManager.GetLabel(Strings.Rufname)];
                if (column != null)
                {
                    _dataGridView.Sort(column, ListSortDirection.Ascending);
                }
                // No row stays selected after a rebuild, so any change of the filter drops the
                // previous selection.
                _dataGridView.ClearSelection();
            }
        }

		/// <summary>
		/// Übernimmt die Iterationen in eine Liste.
		/// </summary>
		/// <param name="iter">Iteration.</param>
		/// <returns>Liste.</returns>
		private SortableBindingList<PersonReview> CreateList(IEnumerable<IPerson> iter)
		{
			using (LogManager.GetTracer(_log))
			{
				// Each criterion below rejects a person with continue; only persons passing all of
				// them are wrapped in a PersonReview and added.
				var personen = new SortableBindingList<PersonReview>();
				// passt diese Person in den Filter?
				foreach (IPerson person in iter)
				{
                    // An unknown living state counts as deceased here: with Verstorben cleared,
                    // persons whose Lebt is null or false are dropped.
                    if (!_chkVerstorben.Checked && (!person.Lebt.HasValue || !person.Lebt.Value)) continue;
                    // Only Lebt equal to true is dropped here, so persons with an unknown state
                    // still show when only Lebend is cleared.
                    if (!_chkLebend.Checked && (person.Lebt.HasValue && person.Lebt.Value)) continue; // wenn lebende nicht erwünscht, diese in der Ansicht nicht anzeigen.
					// Each gender box removes just its own gender; a Geschlecht value outside
					// these three passes this check.
					if ( (!_chkWeiblich.Checked && person.Geschlecht == Gender.Female) 
                         || (!_chkMaennlich.Checked && person.Geschlecht == Gender.Male) 
                         || (!_chkGeschlechtUnbekannt.Checked && person.Geschlecht == Gender.Unknown))
					{
						continue;
                    }
					// Age 18 and above counts as adult, below 18 as child: with Erwachsene
					// cleared, a person of 18 is dropped and one of 17 kept.
					if (!_chkErwachsene.Checked && person.Age.HasValue)
					{
						if (person.Age.Value >= 18) continue;
					}
                    if (!_chkKinder.Checked && person.Age.HasValue)
					{
                        if (person.Age.Value < 18) continue;
					}
					// Persons without an age are judged only by this box; the adult and child
					// boxes never drop them.
					if (!_chkAlterUnbekannt.Checked)
                    {
                        if (!person.Age.HasValue) continue;
					}
					// Name filters match from the start and ignore case: "an" keeps a Rufname of
					// "Anna" but drops "Johanna".
					if (!string.IsNullOrEmpty(_txtRufname.Text) && !person.Rufname.StartsWith(_txtRufname.Text, StringComparison.OrdinalIgnoreCase)) continue;
					if (!string.IsNullOrEmpty(_txtNachname.Text) && !person.Nachname.StartsWith(_txtNachname.Text, StringComparison.OrdinalIgnoreCase)) continue;
					personen.Add(new PersonReview(person));
				}
				return personen;
			}
		}

        /// <summary>
        /// Für die aktuell gesetzten Filterkriterien wird die erneute Verarbeitung ausgelöst.
        /// </summary>
        private void Filter_Changed(object sender, EventArgs e)
        {
            // Wired to every filter control by RegisterFilterHandlers, so each keystroke in a name
            // box rebuilds the whole list.
            RefreshList();
        }

		/// <summary>
		/// Zeigt zur Person unter dem Mauszeiger einen Tipp an.
		/// </summary>
		/// <param name="sender">Das DataGridView.</param>
		private void DataGrid_MouseHover(object sender)
		{
			using (LogManager.GetTracer(_log))
			{
				// The grid passed as sender yields the bound item under the pointer; anything that
				// is not a PersonReview with a person shows no tip.
				PersonReview person = (sender as DataGridView).HoveredItem(2) as PersonReview;
				if (person == null) return;
				IPerson p = person.Person;
				if (p == null) return;

                // The tip opens at the screen cursor position and uses the services fetched on
                // Load.
                DlgPersonTip tip = new DlgPersonTip(Cursor.Position, _personService,_locationService, p);
				tip.Show();
			}
		}

		/// <summary>
		/// Handler für Klick auf OK-Button.
		/// </summary>
		/// <param name="sender">Unwichtig.</param>
		/// <param name="e">Unwichtig.</param>
		private void OkButton_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(_log))
			{
				// The chosen persons stay chosen: closing empties the grid, and its selection change would clear them.
				_dataGridView.SelectionChanged -= DataGridView_SelectionChanged;
				// Setting DialogResult before Close makes ShowDialog return OK to the Select
				// methods, which then read the shared list.
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Handler für Klick auf Cancel-Button.
		/// </summary>
		/// <param name="sender">Unwichtig.</param>
		/// <param name="e">Unwichtig.</param>
		private void CancelButton_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(_log))
			{
				// The shared list is left as is here; the Select methods ignore or empty it when
				// ShowDialog returns anything but OK.
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		/// <summary>
		/// Blendet den Suchfilter ein oder aus.
		/// </summary>
		private void ToggleFilterPanel()
		{
			using (LogManager.GetTracer(_log))
			{
				// Flips the collapsed state; both filter buttons get the same help text because
				// only one of them is visible at a time.
				_splitContainer.Panel1Collapsed = !_splitContainer.Panel1Collapsed;
				if (_splitContainer.Panel1Collapsed)
				{
					_btnFilterEinblenden.HelpText(DialogBase.ResourceManager.GetLabel(Strings.suchfilterEinblenden));
					_btnFilterAktiv.HelpText(DialogBase.ResourceManager.GetLabel(Strings.suchfilterEinblenden));
				}
				else
				{
					_btnFilterEinblenden.HelpText(DialogBase.ResourceManager.GetLabel(Strings.suchfilterAusblenden));
					_btnFilterAktiv.HelpText(DialogBase.ResourceManager.GetLabel(Strings.suchfilterAusblenden));
					// Opening the panel puts the cursor into the Rufname box.
					_txtRufname.Focus();
				}
			}
		}

		/// <summary>
		/// Setzt den letztn vorgenommenen Filter zurück.
		/// </summary>
		private void ResetFilter()
		{
			using (LogManager.GetTracer(_log))
			{
                // Alle Events entfernen
                UnregisterFilterHandlers();
                // FilterVisibility_Changed stays attached, so the reset button's visibility is
                // still updated while these values change.
                _txtRufname.Text = "";
                _txtNachname.Text = "";
                _chkAlterUnbekannt.Checked = true;
                _chkKinder.Checked = true;
                _chkErwachsene.Checked = true;
                _chkWeiblich.Checked = true;
                _chkGeschlechtUnbekannt.Checked = true;
                _chkVerstorben.Checked = true;
                _chkMaennlich.Checked = true;
                _chkLebend.Checked = true;

                // Reattach and refresh once, instead of once per changed control.
                RegisterFilterHandlers();

				RefreshList();
			}
        }

		/// <summary>
		/// Handler für Klick auf Suche-Button.
		/// </summary>
		/// <param name="sender">Unwichtig.</param>
		/// <param name="e">Unwichtig.</param>
		private void FilterEinblenden_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(_log))
			{
				// Both filter buttons toggle the panel; they differ only in their icon and in
				// which one RefreshList shows.
				ToggleFilterPanel();
			}
		}

		/// <summary>
		/// Handler für Klick auf den Button für den aktiven Filter.
		/// </summary>
		/// <param name="sender">Unwichtig.</param>
		/// <param name="e">Unwichtig.</param>
		private void FilterAktiv_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(_log))
			{
				ToggleFilterPanel();
			}
		}

		/// <summary>
		/// Handler für Klick auf Reset_Selection-Button.
		/// </summary>
		/// <param name="sender">Unwichtig.</param>
		/// <param name="e">Unwichtig.</param>
		private void ResetSelection_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(_log))
			{
				// Through the SelectionChanged handler this also empties the shared selected list
				// and updates the counts.
				_dataGridView.ClearSelection();
			}
		}

		/// <summary>
		/// Handler für Selektionsänderungen einer Spalte des DataGridView.
		/// </summary>
		/// <param name="sender">Unwichtig.</param>
		/// <param name="e">Unwichtig.</param>
		private void DataGridView_SelectionChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(_log))
			{
				// OK is enabled only while at least one row is selected; the reset-selection
				// button then follows OK's resulting Enabled state.
				ControlState.Enablement.Vote(Voter.Filter, _btnOk, _dataGridView.SelectedRows.Count > 0);
				ControlState.Enablement.Vote(Voter.Filter, _btnSelektionZuruecksetzen, _btnOk.Enabled);
				_lblAnzahlAusgewaehlt.Text = _dataGridView.SelectedRows.Count.ToString(CultureInfo.InvariantCulture);
				// The total is the number of rows after filtering, not the size of the input
				// collection.
				_lblAnzahlGesamt.Text = _dataGridView.Rows.Count.ToString(CultureInfo.InvariantCulture);

				// ausgewählte Personen aktualisieren
				_selectedPersons.Clear();
				// The shared list is rebuilt from scratch on each change, so it mirrors the
				// current grid selection.
				foreach (DataGridViewRow row in _dataGridView.SelectedRows)
				{
					PersonReview prPerson = row.DataBoundItem as PersonReview;
					if (prPerson != null)
					{
						_selectedPersons.Add(prPerson.Person);
					}
				}
			}
		}

		/// <summary>
		/// Setzt den Filter zurück, falls einer aktiv ist.
		/// </summary>
		/// <param name="sender">Unwichtig.</param>
		/// <param name="e">Unwichtig.</param>
		private void ResetFilter_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(_log))
			{
                // Clicking the reset button with no active filter does nothing.
                if (IsFiltered)
                {
                    ResetFilter();
                }
			}
		}

		/// <summary>
		/// Zeigt den Button zum Zurücksetzen des Filters an, wenn ein Filter aktiv ist.
		/// </summary>
		/// <param name="sender">Unwichtig.</param>
		/// <param name="e">Unwichtig.</param>
		private void FilterVisibility_Changed(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(_log))
			{
                // Attached in the designer code to every filter checkbox and text box; the reset
                // button shows only while IsFiltered is true.
                ControlState.Visibility.Vote(Voter.Filter, _btnFilterZuruecksetzen, IsFiltered);
			}
		}


		/// <summary>
		/// Räumt rechtzeitig auf.
		/// </summary>
		/// <param name="disposing">true if the components should be disposed, otherwise false. </param>
		protected override void Dispose(bool disposing)
		{
			// Only a managed dispose releases the components container; the base class then
			// finishes the cleanup.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Erstellt die Steuerelemente des Dialogs.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
			DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
			_lblHinweis = new Label();
			_btnOk = new Button();
			_btnAbbrechen = new Button();
			_lblAusgewaehlt = new Label();
			_lblAnzahlAusgewaehlt = new Label();
			_lblAnzahlGesamt = new Label();
			_lblGesamt = new Label();
			_splitContainer = new SplitContainer();
			_grpFilter = new GroupBox();
			_btnFilterZuruecksetzen = new FramelessImageButton();
			_chkVerstorben = new CheckBox();
			_chkAlterUnbekannt = new CheckBox();
			_chkLebend = new CheckBox();
			_lblGeschlecht = new Label();
			_lblAlter = new Label();
			_chkKinder = new CheckBox();
			_chkWeiblich = new CheckBox();
			_chkErwachsene = new CheckBox();
			_chkMaennlich = new CheckBox();
			_chkGeschlechtUnbekannt = new CheckBox();
			_txtNachname = new TextBox();
			_txtRufname = new TextBox();
			_lblNachname = new Label();
			_lblRufname = new Label();
			_dataGridView = new DataGridView();
			_colBild = new DataGridViewImageColumn();
			_colRufname = new DataGridViewTextBoxColumn();
			Nachname = new DataGridViewTextBoxColumn();
			_colAlter = new DataGridViewTextBoxColumn();
			_bindingSource = new BindingSource(components);
			_btnFilterEinblenden = new FramelessImageButton();
			_btnSelektionZuruecksetzen = new FramelessImageButton();
			_btnFilterAktiv = new FramelessImageButton();
			_splitContainer.Panel1.SuspendLayout();
			_splitContainer.Panel2.SuspendLayout();
			_splitContainer.SuspendLayout();
			_grpFilter.SuspendLayout();
			((ISupportInitialize)_dataGridView).BeginInit();
			((ISupportInitialize)_bindingSource).BeginInit();
			SuspendLayout();
			// 
			// _lblHinweis
			// 
			_lblHinweis.AutoSize = true;
			_lblHinweis.Location = new Point(27, 56);
			_lblHinweis.Name = Strings.lblHinweis;
			_lblHinweis.Size = new Size(35, 13);
			_lblHinweis.TabIndex = 89;
			_lblHinweis.Text = Strings.lblHinweis;
			// 
			// _btnOk
			// 
			_btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnOk.Location = new Point(316, 245);
			_btnOk.Name = Strings.btnOk;
			_btnOk.Size = new Size(91, 23);
			_btnOk.TabIndex = 92;
			_btnOk.Text = Strings.btnOkText;
			_btnOk.UseVisualStyleBackColor = true;
			_btnOk.Click += OkButton_Click;
			// 
			// _btnAbbrechen
			// 
			_btnAbbrechen.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			_btnAbbrechen.Location = new Point(413, 245);
			_btnAbbrechen.Name = Strings.btnAbbrechen;
			_btnAbbrechen.Size = new Size(91, 23);
			_btnAbbrechen.TabIndex = 93;
			_btnAbbrechen.Text = Strings.btnAbbrechenText;
			_btnAbbrechen.UseVisualStyleBackColor = true;
			_btnAbbrechen.Click += CancelButton_Click;
			// 
			// _lblAusgewaehlt
			// 
			_lblAusgewaehlt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_lblAusgewaehlt.AutoSize = true;
			_lblAusgewaehlt.Location = new Point(137, 250);
			_lblAusgewaehlt.Name = Strings.lblAusgewaehlt;
			_lblAusgewaehlt.Size = new Size(82, 13);
			_lblAusgewaehlt.TabIndex = 95;
			_lblAusgewaehlt.Text = Strings.lblAusgewaehltText;
			// 
			// _lblAnzahlAusgewaehlt
			// 
			_lblAnzahlAusgewaehlt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_lblAnzahlAusgewaehlt.AutoSize = true;
			_lblAnzahlAusgewaehlt.Location = new Point(225, 250);
			_lblAnzahlAusgewaehlt.Name = Strings.lblAnzahlAusgewaehlt;
			_lblAnzahlAusgewaehlt.Size = new Size(13, 13);
			_lblAnzahlAusgewaehlt.TabIndex = 96;
			_lblAnzahlAusgewaehlt.Text = Strings.AnzahlText;
			// 
			// _lblAnzahlGesamt
			// 
			_lblAnzahlGesamt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_lblAnzahlGesamt.AutoSize = true;
			_lblAnzahlGesamt.Location = new Point(101, 250);
			_lblAnzahlGesamt.Name = Strings.lblAnzahlGesamt;
			_lblAnzahlGesamt.Size = new Size(13, 13);
			_lblAnzahlGesamt.TabIndex = 98;
			_lblAnzahlGesamt.Text = Strings.AnzahlText;
			// 
			// _lblGesamt
			// 
			_lblGesamt.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_lblGesamt.AutoSize = true;
			_lblGesamt.Location = new Point(9, 250);
			_lblGesamt.Name = Strings.lblGesamt;
			_lblGesamt.Size = new Size(87, 13);
			_lblGesamt.TabIndex = 97;
			_lblGesamt.Text = Strings.lblGesamtText;
			// 
			// _splitContainer
			// 
			_splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			_splitContainer.FixedPanel = FixedPanel.Panel1;
			_splitContainer.IsSplitterFixed = true;
			_splitContainer.Location = new Point(12, 30);
			_splitContainer.Name = Strings.splitContainer;
			_splitContainer.Orientation = Orientation.Horizontal;
			_splitContainer.Panel1.Controls.Add(_grpFilter);
			_splitContainer.Panel2.Controls.Add(_dataGridView);
			_splitContainer.Size = new Size(496, 209);
			_splitContainer.SplitterDistance = 124;
			_splitContainer.TabIndex = 99;
			// 
			// _grpFilter
			// 
			_grpFilter.Controls.Add(_btnFilterZuruecksetzen);
			_grpFilter.Controls.Add(_chkVerstorben);
			_grpFilter.Controls.Add(_chkAlterUnbekannt);
			_grpFilter.Controls.Add(_chkLebend);
			_grpFilter.Controls.Add(_lblGeschlecht);
			_grpFilter.Controls.Add(_lblAlter);
			_grpFilter.Controls.Add(_chkKinder);
			_grpFilter.Controls.Add(_chkWeiblich);
			_grpFilter.Controls.Add(_chkErwachsene);
			_grpFilter.Controls.Add(_chkMaennlich);
			_grpFilter.Controls.Add(_chkGeschlechtUnbekannt);
			_grpFilter.Controls.Add(_txtNachname);
			_grpFilter.Controls.Add(_txtRufname);
			_grpFilter.Controls.Add(_lblNachname);
			_grpFilter.Controls.Add(_lblRufname);
			_grpFilter.Dock = DockStyle.Fill;
			_grpFilter.Location = new Point(0, 0);
			_grpFilter.Name = Strings.grpFilter;
			_grpFilter.Size = new Size(496, 124);
			_grpFilter.TabIndex = 91;
			_grpFilter.TabStop = false;
			_grpFilter.Text = Strings.grpFilterText;
			// 
			// _btnFilterZuruecksetzen
			// 
			_btnFilterZuruecksetzen.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnFilterZuruecksetzen.AutoSize = true;
			_btnFilterZuruecksetzen.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			_btnFilterZuruecksetzen.FlatAppearance.BorderSize = 0;
			_btnFilterZuruecksetzen.FlatStyle = FlatStyle.Flat;
			_btnFilterZuruecksetzen.Image = Properties.Resources.Delete;
			_btnFilterZuruecksetzen.Location = new Point(464, 17);
			_btnFilterZuruecksetzen.Name = Strings.btnFilterZuruecksetzen;
			_btnFilterZuruecksetzen.Size = new Size(22, 22);
			_btnFilterZuruecksetzen.TabIndex = 123;
			_btnFilterZuruecksetzen.UseVisualStyleBackColor = true;
			_btnFilterZuruecksetzen.Click += ResetFilter_Click;
			// 
			// _chkVerstorben
			// 
			_chkVerstorben.AutoSize = true;
			_chkVerstorben.Checked = true;
			_chkVerstorben.CheckState = CheckState.Checked;
			_chkVerstorben.Location = new Point(160, 71);
			_chkVerstorben.Name = Strings.chkVerstorben;
			_chkVerstorben.Size = new Size(76, 17);
			_chkVerstorben.TabIndex = 92;
			_chkVerstorben.Text = Strings.verstorben;
			_chkVerstorben.UseVisualStyleBackColor = true;
			_chkVerstorben.CheckedChanged += FilterVisibility_Changed;
			// 
			// _chkAlterUnbekannt
			// 
			_chkAlterUnbekannt.AutoSize = true;
			_chkAlterUnbekannt.Checked = true;
			_chkAlterUnbekannt.CheckState = CheckState.Checked;
			_chkAlterUnbekannt.Location = new Point(242, 71);
			_chkAlterUnbekannt.Name = Strings.chkAlterUnbekannt;
			_chkAlterUnbekannt.Size = new Size(77, 17);
			_chkAlterUnbekannt.TabIndex = 97;
			_chkAlterUnbekannt.Text = Strings.Unbekannt;
			_chkAlterUnbekannt.UseVisualStyleBackColor = true;
			_chkAlterUnbekannt.CheckedChanged += FilterVisibility_Changed;
			// 
			// _chkLebend
			// 
			_chkLebend.AutoSize = true;
			_chkLebend.Checked = true;
			_chkLebend.CheckState = CheckState.Checked;
			_chkLebend.Location = new Point(86, 71);
			_chkLebend.Name = Strings.chkLebend;
			_chkLebend.Size = new Size(58, 17);
			_chkLebend.TabIndex = 88;
			_chkLebend.Text = Strings.nurLebendePersonen;
			_chkLebend.UseVisualStyleBackColor = true;
			_chkLebend.CheckedChanged += FilterVisibility_Changed;
			// 
			// _lblGeschlecht
			// 
			_lblGeschlecht.AutoSize = true;
			_lblGeschlecht.Location = new Point(11, 94);
			_lblGeschlecht.Name = Strings.lblGeschlecht;
			_lblGeschlecht.Size = new Size(61, 13);
			_lblGeschlecht.TabIndex = 96;
			_lblGeschlecht.Text = Strings.lblGeschlechtText;
			// 
			// _lblAlter
			// 
			_lblAlter.AutoSize = true;
			_lblAlter.Location = new Point(11, 73);
			_lblAlter.Name = Strings.lblAlter;
			_lblAlter.Size = new Size(28, 13);
			_lblAlter.TabIndex = 95;
			_lblAlter.Text = Strings.Alter;
			// 
			// _chkKinder
			// 
			_chkKinder.AutoSize = true;
			_chkKinder.Checked = true;
			_chkKinder.CheckState = CheckState.Checked;
			_chkKinder.Location = new Point(413, 71);
			_chkKinder.Name = Strings.chkKinder;
			_chkKinder.Size = new Size(78, 17);
			_chkKinder.TabIndex = 94;
			_chkKinder.Text = Strings.chkKinderText;
			_chkKinder.UseVisualStyleBackColor = true;
			_chkKinder.CheckedChanged += FilterVisibility_Changed;
			// 
			// _chkWeiblich
			// 
			_chkWeiblich.AutoSize = true;
			_chkWeiblich.Checked = true;
			_chkWeiblich.CheckState = CheckState.Checked;
			_chkWeiblich.Location = new Point(86, 92);
			_chkWeiblich.Name = Strings.chkWeiblich;
			_chkWeiblich.Size = new Size(68, 17);
			_chkWeiblich.TabIndex = 89;
			_chkWeiblich.Text = Strings.chkWeiblichText;
			_chkWeiblich.UseVisualStyleBackColor = true;
			_chkWeiblich.CheckedChanged += FilterVisibility_Changed;
			// 
			// _chkErwachsene
			// 
			_chkErwachsene.AutoSize = true;
			_chkErwachsene.Checked = true;
			_chkErwachsene.CheckState = CheckState.Checked;
			_chkErwachsene.Location = new Point(325, 71);
			_chkErwachsene.Name = Strings.chkErwachsene;
			_chkErwachsene.Size = new Size(82, 17);
			_chkErwachsene.TabIndex = 93;
			_chkErwachsene.Text = Strings.chkErwachseneText;
			_chkErwachsene.UseVisualStyleBackColor = true;
			_chkErwachsene.CheckedChanged += FilterVisibility_Changed;
			// 
			// _chkMaennlich
			// 
			_chkMaennlich.AutoSize = true;
			_chkMaennlich.Checked = true;
			_chkMaennlich.CheckState = CheckState.Checked;
			_chkMaennlich.Location = new Point(160, 92);
			_chkMaennlich.Name = Strings.chkMaennlich;
			_chkMaennlich.Size = new Size(64, 17);
			_chkMaennlich.TabIndex = 90;
			_chkMaennlich.Text = Strings.maennlich;
			_chkMaennlich.UseVisualStyleBackColor = true;
			_chkMaennlich.CheckedChanged += FilterVisibility_Changed;
			// 
			// _chkGeschlechtUnbekannt
			// 
			_chkGeschlechtUnbekannt.AutoSize = true;
			_chkGeschlechtUnbekannt.Checked = true;
			_chkGeschlechtUnbekannt.CheckState = CheckState.Checked;
			_chkGeschlechtUnbekannt.Location = new Point(242, 92);
			_chkGeschlechtUnbekannt.Name = Strings.chkGeschlechtUnbekannt;
			_chkGeschlechtUnbekannt.Size = new Size(77, 17);
			_chkGeschlechtUnbekannt.TabIndex = 91;
			_chkGeschlechtUnbekannt.Text = Strings.Unbekannt;
			_chkGeschlechtUnbekannt.UseVisualStyleBackColor = true;
			_chkGeschlechtUnbekannt.CheckedChanged += FilterVisibility_Changed;
			// 
			// _txtNachname
			// 
			_txtNachname.BorderStyle = BorderStyle.None;
			_txtNachname.Location = new Point(84, 46);
			_txtNachname.Name = Strings.txtNachname;
			_txtNachname.Size = new Size(374, 13);
			_txtNachname.TabIndex = 3;
			_txtNachname.TextChanged += FilterVisibility_Changed;
			// 
			// _txtRufname
			// 
			_txtRufname.BorderStyle = BorderStyle.None;
			_txtRufname.Location = new Point(84, 22);
			_txtRufname.Name = Strings.txtRufname;
			_txtRufname.Size = new Size(374, 13);
			_txtRufname.TabIndex = 2;
			_txtRufname.TextChanged += FilterVisibility_Changed;
			// 
			// _lblNachname
			// 
			_lblNachname.AutoSize = true;
			_lblNachname.Location = new Point(11, 46);
			_lblNachname.Name = Strings.lblNachname;
			_lblNachname.Size = new Size(35, 13);
			_lblNachname.TabIndex = 1;
			_lblNachname.Text = Strings.lblNachnameText;
			// 
			// _lblRufname
			// 
			_lblRufname.AutoSize = true;
			_lblRufname.Location = new Point(11, 22);
			_lblRufname.Name = Strings.lblRufname;
			_lblRufname.Size = new Size(49, 13);
			_lblRufname.TabIndex = 0;
			_lblRufname.Text = Strings.colRufname;
			// 
			// _dataGridView
			// 
			_dataGridView.AllowUserToAddRows = false;
			_dataGridView.AllowUserToDeleteRows = false;
			_dataGridView.AllowUserToResizeRows = false;
			alternatingCellStyle.BackColor = Color.WhiteSmoke;
			_dataGridView.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
			_dataGridView.AutoGenerateColumns = false;
			_dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			_dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
			_dataGridView.BackgroundColor = SystemColors.Window;
			_dataGridView.BorderStyle = BorderStyle.None;
			_dataGridView.CausesValidation = false;
			_dataGridView.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
			_dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			_dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			_dataGridView.Columns.AddRange(new DataGridViewColumn[] { _colBild, _colRufname, Nachname, _colAlter });
			_dataGridView.DataSource = _bindingSource;
			defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			defaultCellStyle.BackColor = SystemColors.Window;
			defaultCellStyle.Font = new Font(Strings.GridFontName, 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
			defaultCellStyle.ForeColor = SystemColors.ControlText;
			defaultCellStyle.SelectionBackColor = Color.LightSteelBlue;
			defaultCellStyle.SelectionForeColor = SystemColors.ControlText;
			defaultCellStyle.WrapMode = DataGridViewTriState.True;
			_dataGridView.DefaultCellStyle = defaultCellStyle;
			_dataGridView.Dock = DockStyle.Fill;
			_dataGridView.EditMode = DataGridViewEditMode.EditProgrammatically;
			_dataGridView.Location = new Point(0, 0);
			_dataGridView.MultiSelect = false;
			_dataGridView.Name = Strings.dataGridView;
			_dataGridView.ReadOnly = true;
			_dataGridView.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
			_dataGridView.RowHeadersVisible = false;
			_dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			_dataGridView.ShowCellErrors = false;
			_dataGridView.ShowCellToolTips = false;
			_dataGridView.ShowEditingIcon = false;
			_dataGridView.ShowRowErrors = false;
			_dataGridView.Size = new Size(496, 81);
			_dataGridView.TabIndex = 92;
			// 
			// _colBild
			// 
			_colBild.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			_colBild.DataPropertyName = Strings.colBildProperty;
			_colBild.FillWeight = 102.5641F;
			_colBild.HeaderText = "";
			_colBild.MinimumWidth = 20;
			_colBild.Name = Strings.colBild;
			_colBild.ReadOnly = true;
			_colBild.Width = 20;
			// 
			// _colRufname
			// 
			_colRufname.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			_colRufname.DataPropertyName = Strings.colRufname;
			_colRufname.HeaderText = Strings.colRufname;
			_colRufname.Name = Strings.colRufname;
			_colRufname.ReadOnly = true;
			_colRufname.Width = 74;
			// 
			// Nachname
			// 
			Nachname.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			Nachname.DataPropertyName = Strings.colNachname;
			Nachname.HeaderText = Strings.colNachname;
			Nachname.Name = Strings.colNachname;
			Nachname.ReadOnly = true;
			Nachname.Width = 84;
			// 
			// _colAlter
			// 
			_colAlter.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			_colAlter.DataPropertyName = Strings.Alter;
			_colAlter.FillWeight = 97.4359F;
			_colAlter.HeaderText = Strings.Alter;
			_colAlter.Name = Strings.Alter;
			_colAlter.ReadOnly = true;
			// 
			// _bindingSource
			// 
			_bindingSource.DataSource = typeof(PersonReview);
			// 
			// _btnFilterEinblenden
			// 
			_btnFilterEinblenden.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnFilterEinblenden.AutoSize = true;
			_btnFilterEinblenden.BackColor = SystemColors.Control;
			_btnFilterEinblenden.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			_btnFilterEinblenden.FlatAppearance.BorderSize = 0;
			_btnFilterEinblenden.FlatStyle = FlatStyle.Flat;
			_btnFilterEinblenden.Image = Properties.Resources.Filter_16;
			_btnFilterEinblenden.Location = new Point(476, 2);
			_btnFilterEinblenden.Name = Strings.btnFilterEinblenden;
			_btnFilterEinblenden.Size = new Size(22, 22);
			_btnFilterEinblenden.TabIndex = 117;
			_btnFilterEinblenden.UseVisualStyleBackColor = false;
			_btnFilterEinblenden.Click += FilterEinblenden_Click;
			// 
			// _btnSelektionZuruecksetzen
			// 
			_btnSelektionZuruecksetzen.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			_btnSelektionZuruecksetzen.AutoSize = true;
			_btnSelektionZuruecksetzen.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			_btnSelektionZuruecksetzen.FlatAppearance.BorderSize = 0;
			_btnSelektionZuruecksetzen.FlatStyle = FlatStyle.Flat;
			_btnSelektionZuruecksetzen.Image = Properties.Resources.Undo_16;
			_btnSelektionZuruecksetzen.Location = new Point(254, 245);
			_btnSelektionZuruecksetzen.Name = Strings.btnSelektionZuruecksetzen;
			_btnSelektionZuruecksetzen.Size = new Size(22, 22);
			_btnSelektionZuruecksetzen.TabIndex = 119;
			_btnSelektionZuruecksetzen.UseVisualStyleBackColor = true;
			_btnSelektionZuruecksetzen.Click += ResetSelection_Click;
			// 
			// _btnFilterAktiv
			// 
			_btnFilterAktiv.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			_btnFilterAktiv.AutoSize = true;
			_btnFilterAktiv.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			_btnFilterAktiv.FlatAppearance.BorderSize = 0;
			_btnFilterAktiv.FlatStyle = FlatStyle.Flat;
			_btnFilterAktiv.Image = Properties.Resources.FilterAktiv_16;
			_btnFilterAktiv.Location = new Point(476, 2);
			_btnFilterAktiv.Name = Strings.btnFilterAktiv;
			_btnFilterAktiv.Size = new Size(22, 22);
			_btnFilterAktiv.TabIndex = 120;
			_btnFilterAktiv.UseVisualStyleBackColor = true;
			_btnFilterAktiv.Click += FilterAktiv_Click;
			// 
			// DlgSimplePersonList
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			BackColor = SystemColors.Control;
			ClientSize = new Size(520, 280);
			Controls.Add(_btnSelektionZuruecksetzen);
			Controls.Add(_splitContainer);
			Controls.Add(_lblAnzahlGesamt);
			Controls.Add(_lblGesamt);
			Controls.Add(_lblAnzahlAusgewaehlt);
			Controls.Add(_lblAusgewaehlt);
			Controls.Add(_btnAbbrechen);
			Controls.Add(_btnOk);
			Controls.Add(_lblHinweis);
			Controls.Add(_btnFilterEinblenden);
			Controls.Add(_btnFilterAktiv);
			Cursor = Cursors.Default;
			FormBorderStyle = FormBorderStyle.None;
			MinimumSize = new Size(520, 280);
			Name = Strings.DlgSimplePersonListName;
			Opacity = 0.95;
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			Text = Strings.DlgSimplePersonListText;
			_splitContainer.Panel1.ResumeLayout(false);
			_splitContainer.Panel2.ResumeLayout(false);
			_splitContainer.ResumeLayout(false);
			_grpFilter.ResumeLayout(false);
			_grpFilter.PerformLayout();
			((ISupportInitialize)_dataGridView).EndInit();
			((ISupportInitialize)_bindingSource).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
