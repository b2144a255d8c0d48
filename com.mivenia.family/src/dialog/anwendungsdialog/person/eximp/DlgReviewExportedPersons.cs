/*
 * Lets the user split a list of person review entries, passed in by the caller, into selected and
 * not-selected persons, and hands the result back through static properties. Most actions change
 * reviewedPersons or a filter flag and then call ApplyFilter. ApplyFilter rebuilds both grids from
 * the full list and the selected list, then calls EnableDisableGridButtons to recompute the
 * counts, the blacklist and the button states, and finally EnableDisableFilterButton. The grids
 * are first filled in OnLoad, after the filter flags are set, so the static results exist once the
 * form has loaded. Closing goes through btnKeep_Click or the confirmation in btnCancel_Click, and
 * the caller then reads Blacklist and the counts.
 */
#pragma warning disable ELEGANT_SINGLELINE
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using static com.mivenia.framework.gui.dialog.ControlState;
using com.mivenia.framework.gui.grid;
using com.mivenia.framework.gui.message.xmessagebox;
using dallaNor;

namespace com.mivenia.family.dialog.anwendungsdialog.person.eximp
{
	/// <summary>
	///     lets the user choose which persons are exported; the persons not chosen are provided as blacklist
	/// </summary>
	public class DlgReviewExportedPersons : SimpleDialog
	{
		/// <summary>
		/// Full candidate list passed in by the caller; it is never modified here. The pending grid
		/// always shows this list minus reviewedPersons, so the two lists together are the whole
		/// picture.
		/// </summary>
		private readonly List<PersonReview> unreviewedPersons;
		/// <summary>
		/// Per-gender counts of the selected entries, recomputed in EnableDisableGridButtons and
		/// used only for the summary labels.
		/// </summary>
		private int countReviewedMale;
		private int countReviewedFemale;
		/// <summary>
		/// Compared to PersonReview.Operation with ordinal string equality, so they must equal
		/// exactly what the caller stores there. Until HelpTextProvider replaces them, they also
		/// serve as designer captions for the create and update checkbox and label.
		/// </summary>
		public const string OperationInsert = "Neuanlage";
		public const string OperationUpdate = "Ändeurng";
		/// <summary>
		/// Each is used both as the DataPropertyName and header of grid columns and as the key
		/// passed to RegisterSortMethod in the static constructor.
		/// </summary>
		private const string FirstNameColumn = "Vorname";
		private const string LastNameColumn = "Nachname";
		private const string AgeColumn = "Alter";
		/// <summary>
		/// Key under which every Visibility and Enablement vote of this dialog is cast.
		/// </summary>
		private const string VoteKey = "DlgReviewExportedPersons";
		private const string CaptionForbiddenInputQuestion = "CaptionForbiddenInputQuestion";

		/// <summary>
		/// Shared by all instances; each method opens a tracer on it for the length of its body.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof (DlgReviewExportedPersons));

		/// <summary>
		/// The name and year columns sort by the registered method instead of the default for every
		/// SortableBindingList of PersonReview.
		/// </summary>
		static DlgReviewExportedPersons()
		{
			using (LogManager.GetTracer(log))
			{
				GridFormatter.RegisterSortMethod(typeof (SortableBindingList<PersonReview>), FirstNameColumn,
					GridFormatter.CustomSortMethod.SortStrings);
				GridFormatter.RegisterSortMethod(typeof (SortableBindingList<PersonReview>), LastNameColumn,
					GridFormatter.CustomSortMethod.SortStrings);
				GridFormatter.RegisterSortMethod(typeof (SortableBindingList<PersonReview>), AgeColumn,
					GridFormatter.CustomSortMethod.SortIntegers);
			}
		}

		/// <summary>
		/// Persons the user has moved to the selected side. This list holds no duplicates only as
		/// long as the grid it is filled from never shows an entry that is already in it.
		/// </summary>
		private readonly List<PersonReview> reviewedPersons = new List<PersonReview>();

		/// <summary>
		/// Private, so instances come only from ReviewExportedPersons. No rows are bound here; the
		/// grids stay empty until Load runs OnLoad.
		/// </summary>
		private DlgReviewExportedPersons(List<PersonReview> lst)
		{
			using (LogManager.GetTracer(log))
			{
				// Must run first, because the lines below use the grids and buttons it creates.
				InitializeComponent();
				GridFormatter.ApplyDefaultGridStyle(dgUnreviewed);
				GridFormatter.ApplyDefaultGridStyle(dgReviewed);
				dgReviewed.KeyDown += dgReviewed_KeyDown;
				dgUnreviewed.SelectionChanged += dgUnreviewed_SelectionChanged;
				dgReviewed.SelectionChanged += dgReviewed_SelectionChanged;

				// The initial mode is anywhere, so only the button that switches to from-start
				// mode is shown. The two mode buttons share one spot, and each click swaps them.
				searchAnywhere = true;
				Visibility.Vote(VoteKey, btnSearchAnywhere, true);
				Visibility.Vote(VoteKey, btnSearchFromStart, false);
				// Multi-selection lets one click on > or <, or one Delete key press, move several
				// rows, since those handlers loop over SelectedItems.
				dgUnreviewed.MultiSelect = true;
				dgReviewed.MultiSelect = true;

				// Stored by reference, so changes the caller makes to this list while the dialog
				// is open appear at the next ApplyFilter.
				unreviewedPersons = lst;
				// Filling waits for Load because OnLoad first sets the show flags that
				// ConvertCollection reads. Before that the flags are false, and filtering would
				// drop inserts, updates, males and females.
				Load += OnLoad;
			}
		}

		/// <summary>
		///     overrides the online help display;
		/// </summary>
		/// <param name="simulation">if to just simulate it; if true, the help window is not displayed; used to determine if a control provides help</param>
		/// <returns>true if the help window did display; otherwise false</returns>
		public override bool RequestHelp(bool simulation)
		{
			using (LogManager.GetTracer(log))
			{
				// Always reports that help is available; it opens the help window only when the
				// call is not a simulation.
				if (simulation == false)
				{
					DialogBase.ShowOnlineHelp(HelpAddresses.EximPersonReview);
				}
				return true;
			}
		}

		#region properties

		/// <summary>
		/// Static, so the caller reads it after ShowDialog returns. It is overwritten on every
		/// ApplyFilter, so it reflects the last state of whichever instance ran most recently.
		/// </summary>
		public static List<IPerson> Blacklist { get; private set; }
		/// <summary>
		/// Counts over the selected list, written together with Blacklist in
		/// EnableDisableGridButtons; they stay 0, and Blacklist null, until some instance has run
		/// ApplyFilter.
		/// </summary>
		public static int CountTouchedPersons { get; private set; }
		public static int CountCreatedPersons { get; private set; }
		public static int CountUpdatedPersons { get; private set; }

		#endregion

		#region events

		private void bttnReviewAll_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// AllItems is taken from the grid, so "select all" moves only the rows the filters
				// currently show, not every pending person.
				foreach (PersonReview r in dgUnreviewed.AllItems())
				{
					reviewedPersons.Add(r);
				}
				// ApplyFilter rebuilds the pending grid without the rows just added and refreshes
				// the counts and the blacklist.
				ApplyFilter();
			}
		}

		/// <summary>
		/// Returns every candidate to the pending side, still subject to the filters; afterwards
		/// the blacklist holds every distinct candidate.
		/// </summary>
		private void bttnReviewNone_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				reviewedPersons.Clear();
				ApplyFilter();
			}
		}

		private void bttnReview_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// Adds exactly the highlighted pending rows. Because that grid is rebuilt without
				// already-selected people, the same person cannot be added twice this way.
				foreach (PersonReview r in dgUnreviewed.SelectedItems())
				{
					reviewedPersons.Add(r);
				}
				ApplyFilter();
			}
		}

		/// <summary>
		/// Same path as the Delete key in the selected grid.
		/// </summary>
		private void bttnUnreview_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				Unreview();
			}
		}

		/// <summary>
		/// Only Delete is handled; other keys keep the grid's default behaviour.
		/// </summary>
		private void dgReviewed_KeyDown(object sender, KeyEventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				if (e.KeyCode == Keys.Delete)
				{
					Unreview();
				}
			}
		}

		/// <summary>
		/// For example, an empty selected list disables Remove all, and a pending grid emptied by
		/// the filters disables Select all even while filtered-out candidates remain.
		/// </summary>
		private void EnableButtons()
		{
			using (LogManager.GetTracer(log))
			{
				// Runs on every grid selection change so the bulk buttons follow the list
				// contents.
				btnReviewNone.Enabled = reviewedPersons.Any();
				btnSelectAll.Enabled = dgUnreviewed.AllItems().Any();
			}
		}

		/// <summary>
		/// Closes without setting DialogResult. The static results keep whatever the last
		/// ApplyFilter wrote, so closing this way does not reset them.
		/// </summary>
		private void btnKeep_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				Close();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				var message = dallaNor.DlgReviewExportedPersons.btnCancelConfirmation;
				MessageResult response = DialogBase.MessageService.ShowCancelQuestionBox(message,
					CaptionForbiddenInputQuestion);

				// Cancel from the question box leaves the dialog open. Yes maps to
				// DialogResult.Yes; any other answer closes the dialog with Cancel.
				if (response == MessageResult.Cancel)
				{
					return;
				}

				// The caller tells accept from abort only through this result, because Close alone
				// leaves the result at its default.
				DialogResult = response == MessageResult.Yes ? DialogResult.Yes : DialogResult.Cancel;
				Close();
			}
		}

		private void btnShowPositive_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// The handler names are swapped relative to their effect: this one is wired to
				// btnSearchAnywhere and switches to from-start matching.
				searchAnywhere = false;
				Visibility.Vote(VoteKey, btnSearchAnywhere, false);
				Visibility.Vote(VoteKey, btnSearchFromStart, true);
				// ApplyFilter reruns the name match in the new mode.
				ApplyFilter();
			}
		}

		/// <summary>
		/// Wired to btnSearchFromStart; returns to anywhere mode, the same state the constructor
		/// sets up.
		/// </summary>
		private void btnShowNegative_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				searchAnywhere = true;
				Visibility.Vote(VoteKey, btnSearchAnywhere, true);
				Visibility.Vote(VoteKey, btnSearchFromStart, false);
				ApplyFilter();
			}
		}

		private void btnClearFilter_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// Clearing the text raises TextChanged, which refreshes the lists, so no explicit
				// refresh is needed here.
				txFilter.Text = "";
			}
		}


		/// <summary>
		/// Wraps the dialog in an info panel popup and shows it modally. Results are returned
		/// through the static properties plus this DialogResult.
		/// </summary>
		public static DialogResult ReviewExportedPersons(List<PersonReview> lst)
		{
			using (LogManager.GetTracer(log))
			{
				// Each call builds a new dialog from the given list; the popup also gets a caption
				// and two description texts from resource properties.
				InfoPanelPopup dlg = new InfoPanelPopup(new DlgReviewExportedPersons(lst),
					dallaNor.DlgReviewExportedPersons.caption,
					dallaNor.DlgReviewExportedPersons.description,
					dallaNor.DlgReviewExportedPersons.description2);
				return dlg.ShowDialog();
			}
		}

		private void Unreview()
		{
			using (LogManager.GetTracer(log))
			{
				// Selected rows are removed from the list; ApplyFilter then rebuilds the pending
				// grid so they reappear there, subject to the filters.
				foreach (PersonReview sel in dgReviewed.SelectedItems())
				{
					// List.Remove drops the first equal entry. The selected list holds each person
					// once, because the pending grid it is filled from excludes selected entries,
					// so this removes the person entirely.
					reviewedPersons.Remove(sel);
				}
				ApplyFilter();
			}
		}

		/// <summary>
		/// Central refresh for the two lists. For example, with candidates A, B, C and D, with B
		/// selected and the Male box cleared, where only A is male, the pending grid shows C and D
		/// and the selected grid shows B.
		/// </summary>
		private void ApplyFilter()
		{
			using (LogManager.GetTracer(log))
			{
				// Setting the source to null first forces the binding to reset even when the new
				// list has the same contents.
				bsUnreviewed.DataSource = null;
				// Except yields distinct candidates not in the selected list, using PersonReview's
				// default equality; only this side is built with applyFilters true.
				bsUnreviewed.DataSource =
					ConvertCollection(unreviewedPersons.Except(reviewedPersons), true);
				bsReviewed.DataSource = null;
				bsReviewed.DataSource = ConvertCollection(reviewedPersons, false);

				// These votes get corrected straight away by EnableDisableFilterButton, which is
				// called at the end of this method and also takes the panel state into account.
				if (string.IsNullOrEmpty(txFilter.Text))
				{
					Visibility.Vote(VoteKey, btnShowFilter, true);
					Visibility.Vote(VoteKey, btnClearFilter, false);
					Visibility.Vote(VoteKey, btnShowFilterActive, false);
				}
				else
				{
					Visibility.Vote(VoteKey, btnClearFilter, true);
					Visibility.Vote(VoteKey, btnShowFilterActive, true);
					Visibility.Vote(VoteKey, btnShowFilter, false);
				}
				// This call also publishes the static results, so every refresh keeps Blacklist
				// and the counts in step with the two lists.
				EnableDisableGridButtons();
				EnableDisableFilterButton();
			}
		}

		/// <summary>
		/// Besides the button and checkbox states, computes every value the caller reads after the
		/// dialog closes.
		/// </summary>
		private void EnableDisableGridButtons()
		{
			using (LogManager.GetTracer(log))
			{
				CountTouchedPersons = reviewedPersons.Count;
				// For example, five selected entries, three with OperationInsert and two with
				// OperationUpdate, give touched 5, created 3 and updated 2. An entry with any
				// other Operation counts only toward the total.
				CountUpdatedPersons = reviewedPersons.Count(p => p.Operation == OperationUpdate);
				CountCreatedPersons = reviewedPersons.Count(p => p.Operation == OperationInsert);

				// Everything still not selected becomes the blacklist, even entries currently
				// hidden by a filter. For example, with 10 candidates and 3 selected, the
				// blacklist holds 7 persons, whatever the pending grid shows.
				Blacklist = unreviewedPersons.Except(reviewedPersons).Select(r => r.Person).ToList();

				// The gender counts compare Person.Geschlecht, while ConvertCollection filters on
				// the IstMaennlich and IstWeiblich properties of the review entry.
				countReviewedMale = reviewedPersons.Count(p => p.Person.Geschlecht == Gender.Male);
				countReviewedFemale = reviewedPersons.Count(p => p.Person.Geschlecht == Gender.Female);
				// InvariantCulture keeps the numbers free of culture-specific formatting.
				lblCountTotal.Text = CountTouchedPersons.ToString(CultureInfo.InvariantCulture);
				lblCountMale.Text = countReviewedMale.ToString(CultureInfo.InvariantCulture);
				lblCountFemale.Text = countReviewedFemale.ToString(CultureInfo.InvariantCulture);
				lblCountCreated.Text = CountCreatedPersons.ToString(CultureInfo.InvariantCulture);
				lblCountUpdated.Text = CountUpdatedPersons.ToString(CultureInfo.InvariantCulture);
				// A filter checkbox is enabled only when at least one candidate of that kind
				// exists at all, counted over the full list rather than the visible rows.
				chbReviewedMale.Enabled = unreviewedPersons.Count(p => p.Person.Geschlecht == Gender.Male) > 0;
				chbReviewedFemale.Enabled = unreviewedPersons.Count(p => p.Person.Geschlecht == Gender.Female) > 0;
				chbReviewedUpdate.Enabled = unreviewedPersons.Count(p => p.Operation == OperationUpdate) > 0;
				chbReviewedCreate.Enabled = unreviewedPersons.Count(p => p.Operation == OperationInsert) > 0;
				// Accept stays disabled until at least one person is selected.
				Enablement.Vote(VoteKey, btnCancel, CountTouchedPersons > 0);

				// Repaints at once so the labels and grids show the new values before the handler
				// returns.
				Refresh();
			}
		}

		/// <summary>
		/// Wired to all four filter toggle buttons. It only shows or hides the panel; the filter
		/// values stay in force while it is collapsed, so hidden filters can still drop rows.
		/// </summary>
		private void btnFilter_Click(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				splitContainer.Panel1Collapsed = !splitContainer.Panel1Collapsed;
				EnableDisableFilterButton();
			}
		}

		/// <summary>
		/// Each category box copies its state into a show flag and refreshes. ConvertCollection
		/// reads the flags, not the checkboxes.
		/// </summary>
		private void chbReviewedUpdate_CheckedChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				showReviewedUpdate = chbReviewedUpdate.Checked;
				ApplyFilter();
			}
		}

		private void chbReviewedCreate_CheckedChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				showReviewedCreate = chbReviewedCreate.Checked;
				ApplyFilter();
			}
		}

		private void chbReviewedFemale_CheckedChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				showReviewedFemale = chbReviewedFemale.Checked;
				ApplyFilter();
			}
		}

		private void chbReviewedMale_CheckedChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				showReviewedMale = chbReviewedMale.Checked;
				ApplyFilter();
			}
		}

		/// <summary>
		///     Shows the filter button that fits the state of the filter panel and whether any filter is set.
		/// </summary>
		private void EnableDisableFilterButton()
		{
			using (LogManager.GetTracer(log))
			{
				// A filter counts as active when any category box is cleared or any name text is
				// entered, so the active-looking icon is shown.
				bool res = !chbReviewedCreate.Checked
				           || !chbReviewedUpdate.Checked
				           || !chbReviewedMale.Checked
				           || !chbReviewedFemale.Checked
				           || !string.IsNullOrEmpty(txFilter.Text);
				// Exactly one of four toggle buttons stays visible. The show variants sit in the
				// summary box for when the panel is collapsed; the hide variants sit inside the
				// filter panel.
				if (splitContainer.Panel1Collapsed)
				{
					// For example, a collapsed panel with only the Male box cleared ends with both
					// hide buttons voted off and btnShowFilterActive voted on.
					Visibility.Vote(VoteKey, btnHideFilterActive, false);
					Visibility.Vote(VoteKey, btnHideFilter, false);
					if (res)
					{
						Visibility.Vote(VoteKey, btnShowFilterActive, true);
						Visibility.Vote(VoteKey, btnShowFilter, false);
					}
					else
					{
						Visibility.Vote(VoteKey, btnShowFilter, true);
						Visibility.Vote(VoteKey, btnShowFilterActive, false);
					}
				}
				else
				{
					// With the panel open, both show buttons in the summary box are voted off and
					// one hide button inside the panel is voted on.
					Visibility.Vote(VoteKey, btnShowFilterActive, false);
					Visibility.Vote(VoteKey, btnShowFilter, false);
					if (res)
					{
						Visibility.Vote(VoteKey, btnHideFilterActive, true);
						Visibility.Vote(VoteKey, btnHideFilter, false);
					}
					else
					{
						Visibility.Vote(VoteKey, btnHideFilter, true);
						Visibility.Vote(VoteKey, btnHideFilterActive, false);
					}
				}
			}
		}

		#endregion

		#region handling

		private void OnLoad(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				// The filter panel starts hidden; the show flags match the designer's checked
				// boxes so the first fill shows everyone.
				splitContainer.Panel1Collapsed = true;

				showReviewedMale = true;
				showReviewedFemale = true;
				showReviewedCreate = true;
				showReviewedUpdate = true;

				// Captions and help texts are replaced before the first fill, so the designer
				// texts are not what the user sees.
				HelpTextProvider();
				// First fill of both grids and first write of the static results for this
				// instance.
				ApplyFilter();
			}
		}

		/// <summary>
		/// Replaces designer texts and help tips with labels looked up by key in
		/// DialogBase.ResourceManager; runs once per load.
		/// </summary>
		private void HelpTextProvider()
		{
			using (LogManager.GetTracer(log))
			{
				btnSearchFromStart.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33177"));
				btnSearchAnywhere.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33175"));
				btnSelectAll.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33173"));
				btnShowFilter.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33169"));
				btnShowFilterActive.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33171"));
				btnHideFilter.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33169"));
				btnHideFilterActive.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33171"));
				btnKeep.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33173"));
				btnReviewNone.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33173"));
				btnSelectAll.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33181"));
				btnCancel.HelpText(DialogBase.ResourceManager.GetLabel("xHlp33181"));

				// Column help is set by index, so it follows the order given to Columns.AddRange:
				// first name, last name, age.
				dgUnreviewed.Columns[0].HelpText(DialogBase.ResourceManager.GetLabel("xHlp33123"));
				dgUnreviewed.Columns[1].HelpText(DialogBase.ResourceManager.GetLabel("xHlp33139"));
				dgUnreviewed.Columns[2].HelpText(DialogBase.ResourceManager.GetLabel("xHlp33147"));

				Text = DialogBase.ResourceManager.GetLabel("ReviewExportedPersons.Title");
				lblNameFilter.Text = DialogBase.ResourceManager.GetLabel("ReviewExportedPersons.NameFilter");
				gbFilter.Text = DialogBase.ResourceManager.GetLabel("ReviewExportedPersons.Filter");
				chbReviewedFemale.Text = DialogBase.ResourceManager.GetLabel("Female");
				chbReviewedMale.Text = DialogBase.ResourceManager.GetLabel("ReviewExportedPersons.Male");
				chbReviewedCreate.Text = DialogBase.ResourceManager.GetLabel("xQue33649");
				chbReviewedUpdate.Text = DialogBase.ResourceManager.GetLabel("xQue33825");
				gbReviewed.Text = DialogBase.ResourceManager.GetLabel("ReviewExportedPersons.Reviewed");
				gbSummary.Text = DialogBase.ResourceManager.GetLabel("ReviewExportedPersons.Summary");
				lblSelected.Text = DialogBase.ResourceManager.GetLabel("ReviewExportedPersons.Selected");
				lblFemale.Text = DialogBase.ResourceManager.GetLabel("Female");
				lblMale.Text = DialogBase.ResourceManager.GetLabel("ReviewExportedPersons.Male");
				lblCreated.Text = DialogBase.ResourceManager.GetLabel("xQue33649");
				lblUpdated.Text = DialogBase.ResourceManager.GetLabel("xQue33825");
				gbUnreviewed.Text = DialogBase.ResourceManager.GetLabel("ReviewExportedPersons.Unreviewed");

				cnrUnreviewedFirstname.HeaderText = DialogBase.ResourceManager.GetLabel("vFirstname35575");
				cnrUnreviewedLastname.HeaderText = DialogBase.ResourceManager.GetLabel("vLastName35484");
				cnfAge.HeaderText = DialogBase.ResourceManager.GetLabel("gceGender33441");
				cnrUnreviewedAge.HeaderText = DialogBase.ResourceManager.GetLabel("gceGender33441");
				cnfFirstname.HeaderText = DialogBase.ResourceManager.GetLabel("vFirstname35575");
				cnfLastname.HeaderText = DialogBase.ResourceManager.GetLabel("vLastName35484");
				cnrReviewedFirstname.HeaderText = DialogBase.ResourceManager.GetLabel("vFirstname35575");
				cnrReviewedLastname.HeaderText = DialogBase.ResourceManager.GetLabel("vLastName35484");

				btnSelectAll.Text = DialogBase.ResourceManager.GetLabel("xCob33243");
				btnReviewNone.Text = DialogBase.ResourceManager.GetLabel("xBtn33244");
				btnCancel.Text = DialogBase.ResourceManager.GetLabel("amq19458");
				btnKeep.Text = DialogBase.ResourceManager.GetLabel("xBtn33248");
			}
		}

		/// <summary>
		/// Runs on every keystroke and also when btnClearFilter empties the text.
		/// </summary>
		private void tbFilter_TextChanged(object sender, EventArgs e)
		{
			using (LogManager.GetTracer(log))
			{
				ApplyFilter();
			}
		}

		/// <summary>
		/// Selection changes in either grid only update the bulk buttons; the lists are not
		/// touched.
		/// </summary>
		private void dgUnreviewed_SelectionChanged(object sender, EventArgs args)
		{
			EnableButtons();
		}

		private void dgReviewed_SelectionChanged(object sender, EventArgs args)
		{
			EnableButtons();
		}

		#endregion

		#region filters

		/// <summary>
		/// Copies of the category checkboxes; false drops entries of that kind from the pending
		/// grid. They start false and OnLoad sets them to true.
		/// </summary>
		private bool showReviewedMale;
		private bool showReviewedFemale;
		private bool showReviewedCreate;
		private bool showReviewedUpdate;

		/// <summary>
		///     if true, the name filter matches anywhere in the name; otherwise only at its start
		/// </summary>
		private bool searchAnywhere;

		/// <summary>
		/// Builds a new sortable list from the given entries. When applyFilters is true, an entry
		/// is kept only if it passes every active check: kind, gender, and
		/// StringManipulation.Matches on first and last name against the pattern. For example, with
		/// the Create box cleared, an entry whose Operation is OperationInsert is skipped even if
		/// its name matches.
		/// </summary>
		private SortableBindingList<PersonReview> ConvertCollection(IEnumerable<PersonReview> unfiltered, bool applyFilters)
		{
			using (LogManager.GetTracer(log))
			{
				SortableBindingList<PersonReview> res = new SortableBindingList<PersonReview>();
				string s;
				if (searchAnywhere)
				{
					// In anywhere mode the pattern gets a leading "*" unless it already starts
					// with one. For example, "mann" becomes "*mann", while "*mann" stays as it is.
					// In from-start mode the text is used unchanged.
					var isWildcardSearch = txFilter.Text.StartsWith("*");
					if (isWildcardSearch)
					{
						s = txFilter.Text;
					}
					else if (!string.IsNullOrEmpty(txFilter.Text))
					{
						s = "*" + txFilter.Text;
					}
					else
					{
						// An empty filter stays empty so the name check below is skipped and every
						// name matches.
						s = txFilter.Text;
					}
				}
				else
				{
					// In from-start mode the text is passed as typed, so a leading * the user
					// enters still reaches Matches.
					s = txFilter.Text;
				}
				string pattern = s;
				foreach (var p in unfiltered)
				{
					// Filters apply only to the pending side; the selected grid always lists every
					// selected person. A person who is neither male nor female still passes when
					// both gender boxes are cleared.
					if (applyFilters && !showReviewedCreate && p.Operation == OperationInsert ||
					    applyFilters && !showReviewedUpdate && p.Operation == OperationUpdate ||
					    applyFilters && !showReviewedMale && p.IstMaennlich ||
					    applyFilters && !showReviewedFemale && p.IstWeiblich ||
					    applyFilters && !string.IsNullOrEmpty(pattern) &&
					    !StringManipulation.Matches(new[] {p.Vorname, p.Nachname}, pattern)
					)
					{
						continue;
					}
					res.Add(p);
				}
				return res;
			}
		}

		#endregion

		#region designer

		/// <summary>
		/// Owns both binding sources, which are created with it, so Dispose releases them through
		/// this container.
		/// </summary>
		private IContainer components;
		private Button btnCancel;
		private BindingSource bsUnreviewed;
		private BindingSource bsReviewed;
		private DataGridViewTextBoxColumn cnfEvent;
		private DataGridViewCheckBoxColumn cnfMale;
		private DataGridViewTextBoxColumn cnfFirstname;
		private DataGridViewTextBoxColumn cnfLastname;
		private DataGridViewTextBoxColumn cnfAge;
		private DataGridViewCheckBoxColumn cnfFemale;
		private SplitContainer splitContainer;
		private GroupBox gbSummary;
		private Label lblCountMale;
		private Label lblCountFemale;
		private Label lblCountTotal;
		private Label lblMale;
		private Label lblFemale;
		private Label lblSelected;
		private GroupBox gbUnreviewed;
		private DataGridView dgUnreviewed;
		private GroupBox gbFilter;
		private FramelessImageButton btnShowFilter;
		private CheckBox chbReviewedMale;
		private CheckBox chbReviewedFemale;
		private Button btnReviewNone;
		private Button btnKeep;
		private CheckBox chbReviewedUpdate;
		private CheckBox chbReviewedCreate;
		private Label lblCountUpdated;
		private Label lblUpdated;
		private Label lblCountCreated;
		private Label lblCreated;
		private Button btnSelectAll;
		private Button btnHideFilter;
		private Button btnHideFilterActive;
		private FramelessImageButton btnShowFilterActive;
		private DataGridViewTextBoxColumn cnrUnreviewedFirstname;
		private DataGridViewTextBoxColumn cnrUnreviewedLastname;
		private DataGridViewTextBoxColumn cnrUnreviewedAge;
		private Label lblNameFilter;
		private TextBox txFilter;
		private FramelessImageButton btnClearFilter;
		private FramelessImageButton btnSearchAnywhere;
		private FramelessImageButton btnSearchFromStart;
		private GroupBox gbReviewed;
		private Button btnUnreview;
		private Button btnReview;
		private DataGridView dgReviewed;
		private DataGridViewTextBoxColumn cnrReviewedFirstname;
		private DataGridViewTextBoxColumn cnrReviewedLastname;

		/// <summary>
		/// Disposes the container, and with it both binding sources, only on an explicit dispose,
		/// then defers to the base class.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: creates and places all controls and wires most Click, CheckedChanged
		/// and TextChanged handlers. The checkboxes start checked and the hide buttons start
		/// invisible, which OnLoad and EnableDisableFilterButton build on.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof (DlgReviewExportedPersons));
			btnCancel = new Button();
			cnfEvent = new DataGridViewTextBoxColumn();
			cnfMale = new DataGridViewCheckBoxColumn();
			cnfFirstname = new DataGridViewTextBoxColumn();
			cnfLastname = new DataGridViewTextBoxColumn();
			cnfAge = new DataGridViewTextBoxColumn();
			cnfFemale = new DataGridViewCheckBoxColumn();
			splitContainer = new SplitContainer();
			gbFilter = new GroupBox();
			btnClearFilter = new FramelessImageButton();
			btnSearchAnywhere = new FramelessImageButton();
			lblNameFilter = new Label();
			txFilter = new TextBox();
			chbReviewedUpdate = new CheckBox();
			chbReviewedCreate = new CheckBox();
			chbReviewedMale = new CheckBox();
			chbReviewedFemale = new CheckBox();
			btnHideFilter = new Button();
			btnHideFilterActive = new Button();
			btnSearchFromStart = new FramelessImageButton();
			btnUnreview = new Button();
			btnReview = new Button();
			gbReviewed = new GroupBox();
			gbSummary = new GroupBox();
			lblCountUpdated = new Label();
			lblUpdated = new Label();
			lblCountCreated = new Label();
			btnShowFilter = new FramelessImageButton();
			lblCreated = new Label();
			lblCountMale = new Label();
			lblCountFemale = new Label();
			lblCountTotal = new Label();
			lblMale = new Label();
			lblFemale = new Label();
			lblSelected = new Label();
			btnShowFilterActive = new FramelessImageButton();
			gbUnreviewed = new GroupBox();
			dgUnreviewed = new DataGridView();
			cnrUnreviewedFirstname = new DataGridViewTextBoxColumn();
			cnrUnreviewedLastname = new DataGridViewTextBoxColumn();
			cnrUnreviewedAge = new DataGridViewTextBoxColumn();
			bsUnreviewed = new BindingSource(components);
			bsReviewed = new BindingSource(components);
			btnReviewNone = new Button();
			btnKeep = new Button();
			btnSelectAll = new Button();
			dgReviewed = new DataGridView();
			cnrReviewedFirstname = new DataGridViewTextBoxColumn();
			cnrReviewedLastname = new DataGridViewTextBoxColumn();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			gbFilter.SuspendLayout();
			gbReviewed.SuspendLayout();
			gbSummary.SuspendLayout();
			gbUnreviewed.SuspendLayout();
			((ISupportInitialize) dgUnreviewed).BeginInit();
			((ISupportInitialize) bsUnreviewed).BeginInit();
			((ISupportInitialize) bsReviewed).BeginInit();
			((ISupportInitialize) dgReviewed).BeginInit();
			SuspendLayout();
			// 
			// btnCancel
			// 
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnCancel.Location = new Point(551, 281);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(109, 23);
			btnCancel.TabIndex = 5;
			btnCancel.Text = "Accept";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += btnCancel_Click;
			// 
			// cnfEvent
			// 
			cnfEvent.DataPropertyName = "Operation";
			cnfEvent.HeaderText = "Operation";
			cnfEvent.Name = "cnfEvent";
			cnfEvent.ReadOnly = true;
			// 
			// cnfMale
			// 
			cnfMale.DataPropertyName = "IstMaennlich";
			cnfMale.HeaderText = "IstMaennlich";
			cnfMale.Name = "cnfMale";
			// 
			// cnfFirstname
			// 
			cnfFirstname.DataPropertyName = FirstNameColumn;
			cnfFirstname.HeaderText = FirstNameColumn;
			cnfFirstname.Name = "cnfFirstname";
			cnfFirstname.ReadOnly = true;
			// 
			// cnfLastname
			// 
			cnfLastname.DataPropertyName = LastNameColumn;
			cnfLastname.HeaderText = LastNameColumn;
			cnfLastname.Name = "cnfLastname";
			cnfLastname.ReadOnly = true;
			// 
			// cnfAge
			// 
			cnfAge.DataPropertyName = "Geburtsjahr";
			cnfAge.HeaderText = AgeColumn;
			cnfAge.Name = "cnfAge";
			// 
			// cnfFemale
			// 
			cnfFemale.DataPropertyName = "IstWeiblich";
			cnfFemale.HeaderText = "IstWeiblich";
			cnfFemale.Name = "cnfFemale";
			// 
			// splitContainer
			// 
			splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			splitContainer.IsSplitterFixed = true;
			splitContainer.Location = new Point(12, 12);
			splitContainer.Name = "splitContainer";
			splitContainer.Orientation = Orientation.Horizontal;
			splitContainer.Panel1.Controls.Add(gbFilter);
			splitContainer.Panel2.Controls.Add(btnUnreview);
			splitContainer.Panel2.Controls.Add(btnReview);
			splitContainer.Panel2.Controls.Add(gbReviewed);
			splitContainer.Panel2.Controls.Add(gbSummary);
			splitContainer.Panel2.Controls.Add(gbUnreviewed);
			splitContainer.Size = new Size(651, 259);
			splitContainer.SplitterDistance = 36;
			splitContainer.TabIndex = 8;
			// 
			// gbFilter
			// 
			gbFilter.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gbFilter.Controls.Add(btnClearFilter);
			gbFilter.Controls.Add(btnSearchAnywhere);
			gbFilter.Controls.Add(lblNameFilter);
			gbFilter.Controls.Add(txFilter);
			gbFilter.Controls.Add(chbReviewedUpdate);
			gbFilter.Controls.Add(chbReviewedCreate);
			gbFilter.Controls.Add(chbReviewedMale);
			gbFilter.Controls.Add(chbReviewedFemale);
			gbFilter.Controls.Add(btnHideFilter);
			gbFilter.Controls.Add(btnHideFilterActive);
			gbFilter.Controls.Add(btnSearchFromStart);
			gbFilter.Location = new Point(3, 0);
			gbFilter.Name = "gbFilter";
			gbFilter.Size = new Size(645, 33);
			gbFilter.TabIndex = 4;
			gbFilter.TabStop = false;
			gbFilter.Text = "Filter";
			// 
			// btnClearFilter
			// 
			btnClearFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnClearFilter.AutoSize = true;
			btnClearFilter.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			btnClearFilter.FlatAppearance.BorderSize = 0;
			btnClearFilter.FlatStyle = FlatStyle.Flat;
			btnClearFilter.Image = Properties.Resources.Delete;
			btnClearFilter.Location = new Point(248, 15);
			btnClearFilter.Name = "btnClearFilter";
			btnClearFilter.Size = new Size(22, 22);
			btnClearFilter.TabIndex = 132;
			btnClearFilter.UseVisualStyleBackColor = true;
			btnClearFilter.Click += btnClearFilter_Click;
			// 
			// btnSearchAnywhere
			// 
			btnSearchAnywhere.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnSearchAnywhere.AutoSize = true;
			btnSearchAnywhere.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			btnSearchAnywhere.FlatAppearance.BorderSize = 0;
			btnSearchAnywhere.FlatStyle = FlatStyle.Flat;
			btnSearchAnywhere.Image = Properties.Resources.Joker_16;
			btnSearchAnywhere.Location = new Point(222, 15);
			btnSearchAnywhere.Name = "btnSearchAnywhere";
			btnSearchAnywhere.Size = new Size(22, 22);
			btnSearchAnywhere.TabIndex = 133;
			btnSearchAnywhere.UseVisualStyleBackColor = true;
			btnSearchAnywhere.Click += btnShowPositive_Click;
			// 
			// lblNameFilter
			// 
			lblNameFilter.AutoSize = true;
			lblNameFilter.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblNameFilter.Location = new Point(6, 20);
			lblNameFilter.Name = "lblNameFilter";
			lblNameFilter.Size = new Size(35, 13);
			lblNameFilter.TabIndex = 123;
			lblNameFilter.Text = "Name:";
			// 
			// txFilter
			// 
			txFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			txFilter.BorderStyle = BorderStyle.None;
			txFilter.Location = new Point(58, 20);
			txFilter.Name = "txFilter";
			txFilter.Size = new Size(159, 13);
			txFilter.TabIndex = 122;
			txFilter.TextChanged += tbFilter_TextChanged;
			// 
			// chbReviewedUpdate
			// 
			chbReviewedUpdate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			chbReviewedUpdate.AutoSize = true;
			chbReviewedUpdate.Checked = true;
			chbReviewedUpdate.CheckState = CheckState.Checked;
			chbReviewedUpdate.Location = new Point(518, 19);
			chbReviewedUpdate.Name = "chbReviewedUpdate";
			chbReviewedUpdate.RightToLeft = RightToLeft.Yes;
			chbReviewedUpdate.Size = new Size(72, 17);
			chbReviewedUpdate.TabIndex = 91;
			chbReviewedUpdate.Text = OperationUpdate;
			chbReviewedUpdate.UseVisualStyleBackColor = true;
			chbReviewedUpdate.CheckedChanged += chbReviewedUpdate_CheckedChanged;
			// 
			// chbReviewedCreate
			// 
			chbReviewedCreate.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			chbReviewedCreate.AutoSize = true;
			chbReviewedCreate.Checked = true;
			chbReviewedCreate.CheckState = CheckState.Checked;
			chbReviewedCreate.Location = new Point(432, 19);
			chbReviewedCreate.Name = "chbReviewedCreate";
			chbReviewedCreate.RightToLeft = RightToLeft.Yes;
			chbReviewedCreate.Size = new Size(78, 17);
			chbReviewedCreate.TabIndex = 90;
			chbReviewedCreate.Text = OperationInsert;
			chbReviewedCreate.UseVisualStyleBackColor = true;
			chbReviewedCreate.CheckedChanged += chbReviewedCreate_CheckedChanged;
			// 
			// chbReviewedMale
			// 
			chbReviewedMale.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			chbReviewedMale.AutoSize = true;
			chbReviewedMale.Checked = true;
			chbReviewedMale.CheckState = CheckState.Checked;
			chbReviewedMale.Location = new Point(356, 19);
			chbReviewedMale.Name = "chbReviewedMale";
			chbReviewedMale.RightToLeft = RightToLeft.Yes;
			chbReviewedMale.Size = new Size(68, 17);
			chbReviewedMale.TabIndex = 87;
			chbReviewedMale.Text = "Male";
			chbReviewedMale.UseVisualStyleBackColor = true;
			chbReviewedMale.CheckedChanged += chbReviewedMale_CheckedChanged;
			// 
			// chbReviewedFemale
			// 
			chbReviewedFemale.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			chbReviewedFemale.AutoSize = true;
			chbReviewedFemale.Checked = true;
			chbReviewedFemale.CheckState = CheckState.Checked;
			chbReviewedFemale.Location = new Point(284, 19);
			chbReviewedFemale.Name = "chbReviewedFemale";
			chbReviewedFemale.RightToLeft = RightToLeft.Yes;
			chbReviewedFemale.Size = new Size(64, 17);
			chbReviewedFemale.TabIndex = 88;
			chbReviewedFemale.Text = "Female";
			chbReviewedFemale.UseVisualStyleBackColor = true;
			chbReviewedFemale.CheckedChanged += chbReviewedFemale_CheckedChanged;
			// 
			// btnHideFilter
			// 
			btnHideFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnHideFilter.AutoSize = true;
			btnHideFilter.FlatAppearance.BorderColor = SystemColors.ControlLight;
			btnHideFilter.FlatAppearance.BorderSize = 0;
			btnHideFilter.FlatStyle = FlatStyle.Flat;
			btnHideFilter.Image = Properties.Resources.Filter_16;
			btnHideFilter.Location = new Point(607, 15);
			btnHideFilter.Name = "btnHideFilter";
			btnHideFilter.Size = new Size(22, 22);
			btnHideFilter.TabIndex = 118;
			btnHideFilter.UseVisualStyleBackColor = true;
			btnHideFilter.Visible = false;
			btnHideFilter.Click += btnFilter_Click;
			// 
			// btnHideFilterActive
			// 
			btnHideFilterActive.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnHideFilterActive.AutoSize = true;
			btnHideFilterActive.FlatAppearance.BorderColor = SystemColors.ControlLight;
			btnHideFilterActive.FlatAppearance.BorderSize = 0;
			btnHideFilterActive.FlatStyle = FlatStyle.Flat;
			btnHideFilterActive.Image = Properties.Resources.FilterAktiv_16;
			btnHideFilterActive.Location = new Point(607, 15);
			btnHideFilterActive.Name = "btnHideFilterActive";
			btnHideFilterActive.Size = new Size(22, 22);
			btnHideFilterActive.TabIndex = 119;
			btnHideFilterActive.UseVisualStyleBackColor = true;
			btnHideFilterActive.Visible = false;
			btnHideFilterActive.Click += btnFilter_Click;
			// 
			// btnSearchFromStart
			// 
			btnSearchFromStart.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnSearchFromStart.AutoSize = true;
			btnSearchFromStart.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			btnSearchFromStart.FlatAppearance.BorderSize = 0;
			btnSearchFromStart.FlatStyle = FlatStyle.Flat;
			btnSearchFromStart.Image = Properties.Resources.FirstPos_16;
			btnSearchFromStart.Location = new Point(222, 15);
			btnSearchFromStart.Name = "btnSearchFromStart";
			btnSearchFromStart.Size = new Size(22, 22);
			btnSearchFromStart.TabIndex = 134;
			btnSearchFromStart.UseVisualStyleBackColor = true;
			btnSearchFromStart.Click += btnShowNegative_Click;
			// 
			// btnUnreview
			// 
			btnUnreview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnUnreview.Location = new Point(343, 134);
			btnUnreview.Name = "btnUnreview";
			btnUnreview.Size = new Size(35, 23);
			btnUnreview.TabIndex = 6;
			btnUnreview.Text = "<";
			btnUnreview.UseVisualStyleBackColor = true;
			btnUnreview.Click += bttnUnreview_Click;
			// 
			// btnReview
			// 
			btnReview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnReview.Location = new Point(343, 105);
			btnReview.Name = "btnReview";
			btnReview.Size = new Size(35, 23);
			btnReview.TabIndex = 5;
			btnReview.Text = ">";
			btnReview.UseVisualStyleBackColor = true;
			btnReview.Click += bttnReview_Click;
			// 
			// gbReviewed
			// 
			gbReviewed.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			gbReviewed.Controls.Add(dgReviewed);
			gbReviewed.Location = new Point(384, 64);
			gbReviewed.Name = "gbReviewed";
			gbReviewed.Size = new Size(264, 152);
			gbReviewed.TabIndex = 4;
			gbReviewed.TabStop = false;
			gbReviewed.Text = "Selected persons";
			// 
			// gbSummary
			// 
			gbSummary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			gbSummary.Controls.Add(lblCountUpdated);
			gbSummary.Controls.Add(lblUpdated);
			gbSummary.Controls.Add(lblCountCreated);
			gbSummary.Controls.Add(btnShowFilter);
			gbSummary.Controls.Add(lblCreated);
			gbSummary.Controls.Add(lblCountMale);
			gbSummary.Controls.Add(lblCountFemale);
			gbSummary.Controls.Add(lblCountTotal);
			gbSummary.Controls.Add(lblMale);
			gbSummary.Controls.Add(lblFemale);
			gbSummary.Controls.Add(lblSelected);
			gbSummary.Controls.Add(btnShowFilterActive);
			gbSummary.Location = new Point(3, 3);
			gbSummary.Name = "gbSummary";
			gbSummary.Size = new Size(645, 55);
			gbSummary.TabIndex = 3;
			gbSummary.TabStop = false;
			gbSummary.Text = "Summary";
			// 
			// lblCountUpdated
			// 
			lblCountUpdated.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblCountUpdated.AutoSize = true;
			lblCountUpdated.Location = new Point(560, 26);
			lblCountUpdated.Name = "lblCountUpdated";
			lblCountUpdated.Size = new Size(13, 13);
			lblCountUpdated.TabIndex = 12;
			lblCountUpdated.Text = "0";
			// 
			// lblUpdated
			// 
			lblUpdated.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblUpdated.AutoSize = true;
			lblUpdated.Location = new Point(501, 26);
			lblUpdated.Name = "lblUpdated";
			lblUpdated.Size = new Size(53, 13);
			lblUpdated.TabIndex = 11;
			lblUpdated.Text = OperationUpdate;
			// 
			// lblCountCreated
			// 
			lblCountCreated.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblCountCreated.AutoSize = true;
			lblCountCreated.Location = new Point(467, 26);
			lblCountCreated.Name = "lblCountCreated";
			lblCountCreated.Size = new Size(13, 13);
			lblCountCreated.TabIndex = 10;
			lblCountCreated.Text = "0";
			// 
			// btnShowFilter
			// 
			btnShowFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnShowFilter.AutoSize = true;
			btnShowFilter.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			btnShowFilter.FlatAppearance.BorderSize = 0;
			btnShowFilter.FlatStyle = FlatStyle.Flat;
			btnShowFilter.Image = Properties.Resources.Filter_16;
			btnShowFilter.Location = new Point(607, 21);
			btnShowFilter.Name = "btnShowFilter";
			btnShowFilter.Size = new Size(22, 22);
			btnShowFilter.TabIndex = 117;
			btnShowFilter.UseVisualStyleBackColor = true;
			btnShowFilter.Click += btnFilter_Click;
			// 
			// lblCreated
			// 
			lblCreated.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblCreated.AutoSize = true;
			lblCreated.Location = new Point(403, 26);
			lblCreated.Name = "lblCreated";
			lblCreated.Size = new Size(59, 13);
			lblCreated.TabIndex = 9;
			lblCreated.Text = OperationInsert;
			// 
			// lblCountMale
			// 
			lblCountMale.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblCountMale.AutoSize = true;
			lblCountMale.Location = new Point(367, 26);
			lblCountMale.Name = "lblCountMale";
			lblCountMale.Size = new Size(13, 13);
			lblCountMale.TabIndex = 7;
			lblCountMale.Text = "0";
			// 
			// lblCountFemale
			// 
			lblCountFemale.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblCountFemale.AutoSize = true;
			lblCountFemale.Location = new Point(280, 26);
			lblCountFemale.Name = "lblCountFemale";
			lblCountFemale.Size = new Size(13, 13);
			lblCountFemale.TabIndex = 6;
			lblCountFemale.Text = "0";
			// 
			// lblCountTotal
			// 
			lblCountTotal.AutoSize = true;
			lblCountTotal.Location = new Point(138, 26);
			lblCountTotal.Name = "lblCountTotal";
			lblCountTotal.Size = new Size(13, 13);
			lblCountTotal.TabIndex = 5;
			lblCountTotal.Text = "0";
			// 
			// lblMale
			// 
			lblMale.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblMale.AutoSize = true;
			lblMale.Location = new Point(315, 26);
			lblMale.Name = "lblMale";
			lblMale.Size = new Size(49, 13);
			lblMale.TabIndex = 2;
			lblMale.Text = "Male";
			// 
			// lblFemale
			// 
			lblFemale.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			lblFemale.AutoSize = true;
			lblFemale.Location = new Point(231, 26);
			lblFemale.Name = "lblFemale";
			lblFemale.Size = new Size(45, 13);
			lblFemale.TabIndex = 1;
			lblFemale.Text = "Female";
			// 
			// lblSelected
			// 
			lblSelected.AutoSize = true;
			lblSelected.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblSelected.Location = new Point(3, 26);
			lblSelected.Name = "lblSelected";
			lblSelected.Size = new Size(125, 13);
			lblSelected.TabIndex = 0;
			lblSelected.Text = "Selected persons:";
			// 
			// btnShowFilterActive
			// 
			btnShowFilterActive.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnShowFilterActive.AutoSize = true;
			btnShowFilterActive.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
			btnShowFilterActive.FlatAppearance.BorderSize = 0;
			btnShowFilterActive.FlatStyle = FlatStyle.Flat;
			btnShowFilterActive.Image = Properties.Resources.FilterAktiv_16;
			btnShowFilterActive.Location = new Point(607, 21);
			btnShowFilterActive.Name = "btnShowFilterActive";
			btnShowFilterActive.Size = new Size(22, 22);
			btnShowFilterActive.TabIndex = 118;
			btnShowFilterActive.UseVisualStyleBackColor = true;
			btnShowFilterActive.Click += btnFilter_Click;
			// 
			// gbUnreviewed
			// 
			gbUnreviewed.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gbUnreviewed.Controls.Add(dgUnreviewed);
			gbUnreviewed.Location = new Point(3, 64);
			gbUnreviewed.Name = "gbUnreviewed";
			gbUnreviewed.Size = new Size(333, 152);
			gbUnreviewed.TabIndex = 2;
			gbUnreviewed.TabStop = false;
			gbUnreviewed.Text = "Persons";
			// 
			// dgUnreviewed
			// 
			dgUnreviewed.AllowUserToAddRows = false;
			dgUnreviewed.AllowUserToDeleteRows = false;
			dgUnreviewed.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dgUnreviewed.AutoGenerateColumns = false;
			dgUnreviewed.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgUnreviewed.Columns.AddRange(new DataGridViewColumn[] {cnrUnreviewedFirstname, cnrUnreviewedLastname, cnrUnreviewedAge});
			dgUnreviewed.DataSource = bsUnreviewed;
			dgUnreviewed.Location = new Point(9, 19);
			dgUnreviewed.Name = "dgUnreviewed";
			dgUnreviewed.Size = new Size(318, 127);
			dgUnreviewed.TabIndex = 1;
			// 
			// cnrUnreviewedFirstname
			// 
			cnrUnreviewedFirstname.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			cnrUnreviewedFirstname.DataPropertyName = FirstNameColumn;
			cnrUnreviewedFirstname.HeaderText = FirstNameColumn;
			cnrUnreviewedFirstname.Name = "cnrUnreviewedFirstname";
			cnrUnreviewedFirstname.ReadOnly = true;
			cnrUnreviewedFirstname.Width = 74;
			// 
			// cnrUnreviewedLastname
			// 
			cnrUnreviewedLastname.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			cnrUnreviewedLastname.DataPropertyName = LastNameColumn;
			cnrUnreviewedLastname.HeaderText = LastNameColumn;
			cnrUnreviewedLastname.Name = "cnrUnreviewedLastname";
			cnrUnreviewedLastname.ReadOnly = true;
			// 
			// cnrUnreviewedAge
			// 
			cnrUnreviewedAge.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			cnrUnreviewedAge.DataPropertyName = AgeColumn;
			cnrUnreviewedAge.HeaderText = AgeColumn;
			cnrUnreviewedAge.Name = AgeColumn;
			cnrUnreviewedAge.Width = 53;
			// 
			// bsUnreviewed
			// 
			bsUnreviewed.DataSource = typeof (PersonReview);
			// 
			// bsReviewed
			// 
			bsReviewed.DataSource = typeof (PersonReview);
			// 
			// btnReviewNone
			// 
			btnReviewNone.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnReviewNone.Location = new Point(403, 281);
			btnReviewNone.Name = "btnReviewNone";
			btnReviewNone.Size = new Size(142, 23);
			btnReviewNone.TabIndex = 118;
			btnReviewNone.Text = "Remove all";
			btnReviewNone.UseVisualStyleBackColor = true;
			btnReviewNone.Click += bttnReviewNone_Click;
			// 
			// btnKeep
			// 
			btnKeep.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnKeep.Location = new Point(15, 281);
			btnKeep.Name = "btnKeep";
			btnKeep.Size = new Size(109, 23);
			btnKeep.TabIndex = 119;
			btnKeep.Text = "Close";
			btnKeep.UseVisualStyleBackColor = true;
			btnKeep.Click += btnKeep_Click;
			// 
			// btnSelectAll
			// 
			btnSelectAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnSelectAll.Location = new Point(255, 281);
			btnSelectAll.Name = "btnSelectAll";
			btnSelectAll.Size = new Size(142, 23);
			btnSelectAll.TabIndex = 120;
			btnSelectAll.Text = "Select all";
			btnSelectAll.UseVisualStyleBackColor = true;
			btnSelectAll.Click += bttnReviewAll_Click;
			// 
			// dgReviewed
			// 
			dgReviewed.AllowUserToAddRows = false;
			dgReviewed.AllowUserToDeleteRows = false;
			dgReviewed.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dgReviewed.AutoGenerateColumns = false;
			dgReviewed.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgReviewed.Columns.AddRange(new DataGridViewColumn[] {cnrReviewedFirstname, cnrReviewedLastname});
			dgReviewed.DataSource = bsReviewed;
			dgReviewed.Location = new Point(7, 19);
			dgReviewed.Name = "dgReviewed";
			dgReviewed.Size = new Size(251, 127);
			dgReviewed.TabIndex = 2;
			// 
			// cnrReviewedFirstname
			// 
			cnrReviewedFirstname.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			cnrReviewedFirstname.DataPropertyName = FirstNameColumn;
			cnrReviewedFirstname.HeaderText = FirstNameColumn;
			cnrReviewedFirstname.Name = "cnrReviewedFirstname";
			cnrReviewedFirstname.ReadOnly = true;
			cnrReviewedFirstname.Width = 74;
			// 
			// cnrReviewedLastname
			// 
			cnrReviewedLastname.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			cnrReviewedLastname.DataPropertyName = LastNameColumn;
			cnrReviewedLastname.HeaderText = LastNameColumn;
			cnrReviewedLastname.Name = "cnrReviewedLastname";
			cnrReviewedLastname.ReadOnly = true;
			// 
			// DlgReviewExportedPersons
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(675, 312);
			Controls.Add(btnSelectAll);
			Controls.Add(btnKeep);
			Controls.Add(btnReviewNone);
			Controls.Add(splitContainer);
			Controls.Add(btnCancel);
			Icon = (Icon) resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "DlgReviewExportedPersons";
			StartPosition = FormStartPosition.CenterParent;
			Text = "Review exported persons";
			splitContainer.Panel1.ResumeLayout(false);
			splitContainer.Panel2.ResumeLayout(false);
			splitContainer.ResumeLayout(false);
			gbFilter.ResumeLayout(false);
			gbFilter.PerformLayout();
			gbReviewed.ResumeLayout(false);
			gbSummary.ResumeLayout(false);
			gbSummary.PerformLayout();
			gbUnreviewed.ResumeLayout(false);
			((ISupportInitialize) dgUnreviewed).EndInit();
			((ISupportInitialize) bsUnreviewed).EndInit();
			((ISupportInitialize) bsReviewed).EndInit();
			((ISupportInitialize) dgReviewed).EndInit();
			ResumeLayout(false);
		}

		#endregion
	}
}

#pragma warning restore ELEGANT_SINGLELINE
