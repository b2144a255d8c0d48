/*
 * Shows the persons of the person service in a grid that the user can filter by text, by living
 * status, age and gender, and by relationship to the root person. From the grid, persons can be
 * created, opened, deleted and exported to CSV. Filter changes end in LookupListChanged, which
 * waits briefly, copies the service's person list, lets GetPersonDtoAsync build and filter the
 * DTOs in slices that yield to the UI, and binds the result sorted by surname. A version counter
 * is bumped on each rebuild and when the dialog hides, so runs that are out of date drop their
 * results. Deletion goes from the confirmation in DeleteCurrentRows through a GridFormatter
 * operation into GridFormatter_BOOperationExecuted, which deletes through the service and saves.
 * Hidden columns are persisted by name, and column widths are recomputed after each binding,
 * language change and column choice.
 */
namespace com.mivenia.family.dialog.anwendungsdialog.person.list
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Globalization;
  using System.IO;
  using System.Linq;
  using System.Text;
  using System.Windows.Forms;
  using System.Threading.Tasks;

  using com.mivenia.family.application;
  using com.mivenia.family.businessobjects.person.enums;
  using com.mivenia.family.businessobjects.person.interfaces;
  using com.mivenia.family.dialog.anwendungsdialog.common;
  using com.mivenia.family.dto.interfaces;
  using com.mivenia.family.dto;
  using com.mivenia.family.interfaces;
  using com.mivenia.family.service.interfaces;

  using com.mivenia.framework.common;
  using com.mivenia.framework.common.collections;
  using com.mivenia.framework.common.logging;
  using com.mivenia.framework.gui.command;
  using com.mivenia.framework.gui.controls;
  using com.mivenia.framework.gui.controls.helper;
  using com.mivenia.framework.gui.dialog;
  using com.mivenia.framework.gui.dialog.bausteine;
  using com.mivenia.framework.gui.grid;
  using com.mivenia.framework.gui.message.xmessagebox;
  using com.mivenia.framework.gui.service;

  /// <summary>
  /// Liste aller Personen mit Filtern, Spaltenauswahl und Export.
  /// </summary>
  public class DlgPersonList : SimpleDialog
  {
    /// <summary>
    /// Every method below wraps its body in a tracer from this logger, so entry and exit show up in
    /// the log.
    /// </summary>
    private static readonly ILog logger = LogManager.GetLogger(typeof(DlgPersonList));

    /// <summary>
    /// The registration is keyed by the list type SortableBindingList&lt;IPersonDto&gt;, which is
    /// the type LookupListChanged binds, so it applies to every grid bound to such a list.
    /// </summary>
    static DlgPersonList()
    {
      using (LogManager.GetTracer(logger))
      {
        // Registers per-column sort kinds once for all instances, since it runs in the static
        // constructor before any grid is shown.
        GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonDto>), @"Alter", GridFormatter.CustomSortMethod.SortIntegers);
        // Familienstand and TodesJahr use the same integer sort as Alter.
        GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonDto>), @"Familienstand", GridFormatter.CustomSortMethod.SortIntegers);
        GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonDto>), @"TodesJahr", GridFormatter.CustomSortMethod.SortIntegers);
        // GeburtsJahr and KinderAngabe are registered with the date sort, not the integer sort.
        GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonDto>), @"GeburtsJahr", GridFormatter.CustomSortMethod.SortDates);
        GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonDto>), @"KinderAngabe", GridFormatter.CustomSortMethod.SortDates);
        // Wohnort, Bemerkungen, Beruf and Geburtsname use string sorting.
        GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonDto>), @"Wohnort", GridFormatter.CustomSortMethod.SortStrings);
        GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonDto>), @"Bemerkungen", GridFormatter.CustomSortMethod.SortStrings);
        GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonDto>), @"Beruf", GridFormatter.CustomSortMethod.SortStrings);
        GridFormatter.RegisterSortMethod(typeof(SortableBindingList<IPersonDto>), @"Geburtsname", GridFormatter.CustomSortMethod.SortStrings);
      }
    }

    #region " Felder "

    /// <summary>
    /// Created in ConfigureButtons, not by the designer, and given its texts in
    /// LanguageChangedEventReaction.
    /// </summary>
    private Button configureButton;
    /// <summary>
    /// Stays null until Dialog_Load fetches it; LookupListChanged checks for null, so a rebuild
    /// before load only updates the filter icons.
    /// </summary>
    private IPersonService personService;
    /// <summary>
    /// Used only to open the details tip in ShowPersonDetails.
    /// </summary>
    private ILocationService locationService;

    /// <summary>
    /// Zählen der Anzahl Personen in der Liste.
    /// </summary>
    private int count;

    /// <summary>
    /// Strenger Filter eingeschaltet.
    /// </summary>
    private bool removeFilter;

    /// <summary>
    /// Version der Personenliste. Wird verwendet um bei lang laufenden Abfragen zu prüfen,
    /// ob vor Abschluss der Abfrage nicht bereits eine weitere beauftragt wurde.
    /// </summary>
    private int version;

    /// <summary>
    /// Zustand der Filter
    /// </summary>
    private bool filteredByIndirect;

    /// <summary>
    /// Zustand der Filter
    /// </summary>
    private bool filteredByDirect;

    /// <summary>
    /// Zustand der Filter
    /// </summary>
    private bool filteredByConsanguineand;

    /// <summary>
    /// Zustand der Filter
    /// </summary>
    private bool filteredByFriend;

    /// <summary>
    /// Zustand der Filter
    /// </summary>
    private bool filteredByConnection;

    /// <summary>
    /// Name key for the delete dialog.
    /// </summary>
    private const string DeletePersonDialog = @"delete";
    #endregion

    #region " Constructors / Dispose "

    /// <summary>
    /// 
    /// </summary>
    public DlgPersonList()
    {
      // InitializeComponent must run first, because every later step reads controls it creates,
      // such as the export button position and the filter combos.
      using (LogManager.GetTracer(logger))
      {
        this.InitializeComponent();
        // Places the configure button relative to buttonExport, so it needs the designer layout to
        // exist.
        this.ConfigureButtons();
        // The designer already attaches UpdateLabel to the text box; FilterValueChanged calls
        // UpdateLabel too and then starts a rebuild.
        this.ReregisterListeners();
        GridFormatter.ApplyDefaultGridStyle(this.dataGridViewPersonList);
        // Export stays disabled until the first data binding reports rows.
        ControlState.Enablement.Vote(@"Login", this.buttonExport, false);

        // Fires after each new DataSource from LookupListChanged, which updates the export button
        // and column widths.
        this.dataGridViewPersonList.DataBindingComplete += this.DataGridViewDataBindingComplete;

        // Overrides the designer setting so that auto-sizing ignores header cells.
        this.dataGridViewPersonList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
        // Replaces the designer's AllCells mode and width of 20, so the icon column stays at a
        // fixed 24 px.
        this.ColumnIKon.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
        this.ColumnIKon.Width = 24;

        // Load fetches services and sets the filter defaults; Shown and HiddenOrClosed attach and
        // detach the grid operation handler and start or stop rebuilds.
        this.Load += this.Dialog_Load;
        this.DialogShown += this.Dialog_Shown;
        this.DialogHiddenOrClosed += this.Dialog_HiddenOrClosed;
        // Overrides the designer's MultiSelect = false, so several persons can be deleted in one
        // go.
        this.dataGridViewPersonList.MultiSelect = true;
        // Each selection change refreshes the enabled state of the plus and minus buttons.
        this.dataGridViewPersonList.SelectionChanged += this.DataGridView_SelectionChanged;
        // The hover handler opens a details tip for the row under the mouse after a delay.
        new DelayedMouseHover(this.dataGridViewPersonList, -1).MouseHover += this.ShowPersonDetails;
        // The Delete key goes through the same confirmation as the minus button.
        this.dataGridViewPersonList.KeyDown += this.DataGridView_KeyDown;
      }
    }

    /// <summary>
    /// Verwendete Ressourcen bereinigen.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Standard dispose pattern: components holds the designer's BindingSource.
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }
    #endregion

    #region " Neuaufbau der Spalten "

    /// <summary>
    /// Builds the column configuration button in code and places it to the right of the export
    /// button.
    /// </summary>
    private void ConfigureButtons()
    {
      var configureButton = new Button();
      configureButton.Name = @"configureButton";
      configureButton.Text = @"";
      configureButton.Image = Properties.Resources.Configure_16;
      configureButton.Anchor = AnchorStyles.Right | AnchorStyles.Top;
      configureButton.FlatStyle = FlatStyle.Flat;
      // Same 22 x 22 size as the export button, so the two icons line up.
      configureButton.Size = new Size(22, 22);
      // beside the export button as the designer's controls stand after their scaling (843, 9 unscaled)
      configureButton.Location = new Point(this.buttonExport.Right + 6, this.buttonExport.Top);
      // Follows the export button's tab index of 138.
      configureButton.TabIndex = 139;
      configureButton.FlatAppearance.BorderSize = 0;
      // Opens the column selection popup.
      configureButton.Click += this.OnClickConfigureColumns;
      this.Controls.Add(configureButton);
      this.configureButton = configureButton;
    }

    /// <summary>
    /// The settings service is cast to ApplicationSettings, so a different implementation would
    /// raise InvalidCastException here.
    /// </summary>
    private void RestoreColumnsVisibilty()
    {
      // Runs on load before the services are fetched; only the persisted settings are needed here.
      var prefs = ((ApplicationSettings)com.mivenia.framework.common.Application.Instanz.GetRootService<IPersistentSettings>()).GetString(@"personListVisibleColumns");
      // A missing setting is turned into an empty string before splitting.
      if (prefs == null)
      {
        prefs = @"";
      }

      // The setting stores the names of hidden columns, separated by ';'. A missing setting
      // becomes "", which splits into one empty name that matches no column, so every column is
      // shown.
      var columnNames = new HashSet<string>(prefs.Split(';'));

      // Matching is by column Name, not header text; the number column, for example, is stored as
      // "LfdNr", the Name the designer gives it.
      foreach (DataGridViewColumn column in this.dataGridViewPersonList.Columns)
      {
        // A column is visible unless its name is in the stored set.
        column.Visible = !columnNames.Contains(column.Name);
      }

      // but make sure at least one is rendered
      if (!this.dataGridViewPersonList.Columns.Cast<DataGridViewColumn>().Any(column => column.Visible))
      {
        // Nachname is the fallback column when the stored setting hides every column.
        this.Nachname.Visible = true;
      }
    }

    /// <summary>
    /// Shows a modal popup with one checkbox per column, then persists and applies the choice only
    /// if the user confirms and the save succeeds.
    /// </summary>
    private void OnClickConfigureColumns(object sender, EventArgs e)
    {
      using (var popup = new Form())
      {
        popup.Text = @"Spalten einblenden";
        popup.StartPosition = FormStartPosition.CenterParent;
        popup.FormBorderStyle = FormBorderStyle.FixedDialog;
        popup.MinimizeBox = false;
        popup.MaximizeBox = false;
        popup.ShowInTaskbar = false;
        popup.ClientSize = new Size(330, 365);

        var helpText = new Label { Text = @"Wählen Sie die Spalten, die sichtbar sein sollen.", AutoSize = true, Location = new Point(12, 14) };

        var choices = new CheckedListBox { CheckOnClick = true, Location = new Point(12, 38), Size = new Size(306, 275) };
        // The array fixes the order for both the list box and the later read-back, so list index i
        // always refers to columns[i].
        var columns = this.dataGridViewPersonList.Columns.Cast<DataGridViewColumn>().OrderBy(column => column.DisplayIndex).ToArray();
        foreach (var column in columns)
        {
          // The second argument sets the initial check state from the current visibility. The icon
          // column has an empty header and is listed as "(Schlüssel)".
          choices.Items.Add(string.IsNullOrEmpty(column.HeaderText) ? @"(Schlüssel)" : column.HeaderText, column.Visible);
        }

        // The Ok button has no DialogResult of its own; its click handler decides whether the
        // popup may close.
        var okButton = new Button { Text = @"Ok", Location = new Point(156, 328) };
        // Setting DialogResult on the cancel button makes a click close the popup with Cancel and
        // no changes.
        var cancelButton = new Button { Text = @"Abbrechen", Location = new Point(243, 328), DialogResult = DialogResult.Cancel };

        okButton.Click += (a, b) =>
          {
            // Refuses to close with nothing checked, so the grid always keeps at least one visible
            // column.
            if (choices.CheckedItems.Count == 0)
            {
              MessageBox.Show(popup, @"Wählen Sie bitte mindestens eine Spalte aus!", @"Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
              // Setting the form's DialogResult closes the modal popup and ends ShowDialog with
              // OK.
              popup.DialogResult = DialogResult.OK;
            }
          };

        popup.Controls.AddRange(new Control[] { helpText, choices, okButton, cancelButton });
        // Enter triggers the same check as clicking Ok, and Escape acts as Cancel.
        popup.AcceptButton = okButton;
        popup.CancelButton = cancelButton;

        // Any result but OK, including closing the window, leaves the settings and the grid
        // unchanged.
        if (popup.ShowDialog(this) != DialogResult.OK)
        {
          return;
        }

        // Spaltensichtbarkeit in die Einstellungen übertragen.
        var persistent = (ApplicationSettings)com.mivenia.framework.common.Application.Instanz.GetRootService<IPersistentSettings>();
        // Kept so the in-memory setting can be put back if writing to disk fails; it may be null
        // when nothing was stored yet.
        var oldValue = persistent.GetString(@"personListVisibleColumns");
        // Stores the names of the columns that are not checked, indexed by the same DisplayIndex
        // order used to fill the list box. This keeps it the inverse of what
        // RestoreColumnsVisibilty reads.
        persistent.SetString(@"personListVisibleColumns", string.Join(@";", columns.Where((_, index) => !choices.GetItemChecked(index)).Select(column => column.Name)));
        try
        {
          // Writes all persistent settings, not just this key.
          com.mivenia.framework.common.Application.Instanz.GetRootService<IPersistentSettings>().SaveToDisk();
        }
        catch (Exception saveException)
        {
          // If saving fails, the in-memory setting is restored and the grid keeps its current
          // columns, so the memory, the disk and the display stay consistent.
          persistent.SetString(@"personListVisibleColumns", oldValue);
          // The failure is logged and shown to the user, and the method returns before any column
          // visibility changes.
          logger.Error(@"Failed to presist settings", saveException);
          MessageBox.Show(this, @"Einstellungen konnten nicht gespeichert werden!", @"Eigenschaft kann nicht gesetzt werden!", MessageBoxButtons.OK, MessageBoxIcon.Error);
          return;
        }

        // Visibility is applied only after the save succeeded, using the same index order as the
        // list box.
        for (var i = 0; i < columns.Length; ++i)
        {
          columns[i].Visible = choices.GetItemChecked(i);
        }

        // The set of visible columns changed, so the fill and minimum widths are recomputed.
        this.ReReadColumnsWidths();
      }
    }

    /// <summary>
    /// Runs after each data binding, after a language change and after the column choice. It sets a
    /// minimum width per column and chooses between fill and fixed width from the bound data.
    /// </summary>
    private void ReReadColumnsWidths()
    {
      // Runs over every column, but the first check skips image and hidden columns.
      foreach (DataGridViewColumn column in this.dataGridViewPersonList.Columns)
      {
        // Image columns and hidden columns keep the widths set in the constructor and designer.
        if (column is DataGridViewImageColumn || !column.Visible)
        {
          continue;
        }

        // The header width becomes the minimum width. Columns that have text in at least one row
        // fill the free space, with Rufname weighted double (200 vs 100). Empty columns and Alter
        // keep a fixed width.
        var w = column.GetPreferredWidth(DataGridViewAutoSizeColumnMode.ColumnHeader, true);
        // Mono measures no header text here: the header is measured, with room for the sort glyph.
        w = Math.Max(w, TextRenderer.MeasureText(column.HeaderText, this.dataGridViewPersonList.ColumnHeadersDefaultCellStyle.Font ?? this.dataGridViewPersonList.Font).Width + 20);
        // Null while the grid is still bound to the designer's BindingSource, before the first
        // rebuild; then no column counts as having text, and each gets a fixed width.
        var list = this.dataGridViewPersonList.DataSource as SortableBindingList<IPersonDto>;
        // Looks the column's property up on IPersonDto; it is null when the interface has no
        // property with that DataPropertyName, and the column then counts as empty.
        var property = TypeDescriptor.GetProperties(typeof(IPersonDto))[column.DataPropertyName];
        // Scans every bound row for each visible column, so the cost grows with rows times
        // columns.
        var maxText = list != null &&
          property != null &&
          list.Any(person => !string.IsNullOrWhiteSpace(Convert.ToString(property.GetValue(person), CultureInfo.CurrentCulture)));
        // The minimum width is set before the mode, so a fill column cannot shrink below its
        // header.
        column.MinimumWidth = w;

        // Alter is kept at a fixed width even when it has values.
        if (maxText && column != this.ColumnAlter)
        {
          // Fill weights are relative: with one Rufname column and two other fill columns, Rufname
          // gets 200 of 400 parts, half of the free width.
          column.FillWeight = column == this.ColumnRufname ? 200 : 100;
          column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        }
        else
        {
          // Fixed columns no longer auto-size, so the width set below stays.
          column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
          // Alter and other fixed columns get at least the width of two digits plus 12 px padding,
          // so short numbers and the sort glyph still fit.
          const string mindigitssortedsample = @"55";
          // The sample is measured in the grid's cell font, plus 12 px.
          var mindigitswidth = TextRenderer.MeasureText(mindigitssortedsample, this.dataGridViewPersonList.Font).Width + 12;
          // Example: if the header needs 40 px and the sample 26 px, a column with text gets 40
          // px. An empty column always gets the header width, even when that is smaller than the
          // sample.
          column.Width = maxText ? Math.Max(w, mindigitswidth) : w;
        }
      }
    }

    /// <summary>
    /// Builds the filtered row list for one query run. Returns null when a newer query has started
    /// (the version passed in no longer matches this.version) or the dialog is being disposed, so
    /// the caller must treat null as "discard" and not as "empty".
    /// </summary>
    private async Task<SortableBindingList<IPersonDto>> GetPersonDtoAsync(IEnumerable<IPerson> persons, int version)
    {
      // Pulls the filter inputs from the controls and tests each person against the combos, the
      // relationship mode and the text filter, in that order.
      using (LogManager.GetTracer(logger))
      {
        // An empty list is a valid result and means nothing matched, unlike null, which means the
        // run was dropped.
        var result = new SortableBindingList<IPersonDto>();
        // The root person is read once per run, and each relationship test in the loop compares
        // against this same object.
        var start = this.personService.Stammhalter;
        var watch = System.Diagnostics.Stopwatch.StartNew();
        // The text is read once; typing during the run starts a new run through the listeners.
        var filter = this.textBoxFilter.Text;

        // While removeFilter is set, a non-empty text filter gets the "*" prefix, so it matches
        // anywhere in a field rather than only at its start. The check on the existing prefix
        // keeps it from being added twice when the user typed it already.
        // An empty filter stays empty and still matches every row.
        if (this.removeFilter && !string.IsNullOrEmpty(filter) && !filter.StartsWith(@"*"))
        {
          // Example: with strict mode on, "mei" becomes "*mei"; with strict mode off, the text is
          // passed unchanged.
          filter = @"*" + filter;
        }

        // Runs over the snapshot array from LookupListChanged, not over the live service list.
        foreach (var pm in persons)
        {
          // Yields to the UI thread about every 12 ms so typing stays responsive on large lists.
          // After each pause the version and disposal state are checked again, because the UI may
          // have started a newer query or closed the dialog in the meantime.
          if (watch.ElapsedMilliseconds >= 12)
          {
            // The await resumes on the UI thread, so the controls read later in the loop are still
            // accessed from that thread.
            await Task.Delay(1);
            if (version != this.version || this.IsDisposed || this.Disposing)
            {
              return null;
            }

            // The budget of 12 ms starts again after each pause.
            watch.Restart();
          }

          // The combo indexes are read on each pass; a combo change also bumps the version, so any
          // rows built with mixed settings are dropped.
          if (!DepreciatingSelected(this.comboBoxfilterlebt.SelectedIndex, this.comboBoxfilterAlter.SelectedIndex, this.comboBoxfilterGender.SelectedIndex, pm.Lebt, pm.Age, pm.Geschlecht))
          {
            continue;
          }

          // Relationship filter against the root person. It passes everyone when there is no root
          // person or when filteredByIndirect is off. Otherwise the root person is excluded, and
          // each enabled flag adds one more condition. For example, with only
          // filteredByConsanguineand set, a person is kept only if
          // IsIndirectRelationshipDefined(start) is true.
          if (!(null == start
            || !this.filteredByIndirect
            || (!ReferenceEquals(pm, start)
              && (!this.filteredByDirect || pm.IsConsanguineRelationshipDefined(start))
              && (!this.filteredByConsanguineand || pm.IsIndirectRelationshipDefined(start))
              && (!this.filteredByFriend || pm.IsFriendOf(start))
              && (!this.filteredByConnection || (!pm.IsRelationshipDefined(start) && !pm.IsFriendOf(start))))))
          {
            continue;
          }

          // The DTO is built before the text test because it provides the derived fields the test
          // compares against.
          var dto = new PersonDto(pm);
          if (string.IsNullOrEmpty(filter))
          {
            // With no text filter, every person that passed the earlier checks is added.
            result.Add(dto);
          }
          else
          {
            // Nullable values become empty strings so that an unknown age or year matches nothing
            // except an empty search term. Years and age use the invariant culture; the birthday
            // uses the current culture's short date format, so it matches the date as the user
            // would type it.
            var strAge = pm.Age.HasValue ? pm.Age.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
            var strGeburtsJahr = dto.GeburtsJahr.HasValue ? dto.GeburtsJahr.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;
            // Example: a birthday shown as 03.05.1970 in a German culture matches a search for
            // that same text.
            var strGeburtsTag = dto.Geburtstag.HasValue ? dto.Geburtstag.Value.ToShortDateString() : string.Empty;
            var strTodesJahr = dto.TodesJahr.HasValue ? dto.TodesJahr.Value.ToString(CultureInfo.InvariantCulture) : string.Empty;

            // Eleven values are compared with the filter, covering names, age, address, birth
            // year, birthday, children, occupation, death year and birth name.
            if (StringManipulation.Matches(
              new[]
                {
                  pm.Rufname, pm.Name, pm.Nachname, strAge, dto.AddressShort, strGeburtsJahr, strGeburtsTag,
                  dto.KinderAngabe, dto.OccupationOne, strTodesJahr, dto.Geburtsname
                },
              filter))
            {
              result.Add(dto);
            }
          }
        }

        // The caller re-checks the version before binding this list.
        return result;
      }
    }
    #endregion

    #region " Methoden überschrieben "

    /// <summary>
    /// 
    /// </summary>
    protected sealed override void LanguageChangedEventReaction()
    {
      // Refreshes every text that depends on the current language: tooltips, labels, column
      // headers and the plus/minus help texts.
      using (LogManager.GetTracer(logger))
      {
        // Depends on personService, so it only has an effect once Dialog_Load has fetched the
        // service and a root person exists.
        this.UpdateStrammhalterHints();

        ControlHelper.HelpText(this.buttonRemoveGenderFilter, DialogBase.ResourceManager.GetLabel(@"Delete"));
        ControlHelper.HelpText(this.buttonSetStrictGenderFilter, DialogBase.ResourceManager.GetLabel(@"Joker"));
        ControlHelper.HelpText(this.buttonRemoveFilter, DialogBase.ResourceManager.GetLabel(@"StornoFilter"));
        ControlHelper.HelpText(this.filterRemovedButton, DialogBase.ResourceManager.GetLabel(@"Filter-Entfernen-Hover"), 8);
        ControlHelper.HelpText(this.filterButton, DialogBase.ResourceManager.GetLabel(@"Filter-Hover"), 8);
        ControlHelper.HelpText(this.textBoxFilter, DialogBase.ResourceManager.GetLabel(@"Filter-Hint"));

        // The checkbox caption, the count caption and all text column headers come from the
        // resource manager; the icon column keeps its empty header.
        this.checkboxDescendeant.Text = DialogBase.ResourceManager.GetLabel(@"Einstellnung-Anzeigen");
        this.labelCountCaption.Text = DialogBase.ResourceManager.GetLabel(@"GruppenBox");
        this.ColumnLfdNr.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenListePersonNr");
        this.Nachname.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenListeNurFamilienName");
        this.ColumnRufname.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenListeRufname");
        this.ColumnAlter.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenListeAlter");
        this.ColumnWohnort.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenListePostleitzahlUndWohnort");
        this.ColumnGeburtsjahr.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenlisteGeburtsJahr");
        this.ColumnFamilienstand.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenListeFamilienstand");
        this.ColumnKinder.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenliseAnzahlKinder");
        this.ColumnTodesjahr.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenlisteTodesJahr");
        this.ColumnGeburtsname.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenListeGeburtsname");
        this.ColumnBemerkung.HeaderText = DialogBase.ResourceManager.GetLabel(@"PersonenListeBemerkungen");
        // Header texts have just changed, and the minimum widths depend on them, so the widths are
        // measured again.
        this.ReReadColumnsWidths();

        // The export button shows only its image; its tooltip and AccessibleName carry the
        // localized label.
        this.buttonExport.Text = string.Empty;
        var tooltipConfigure = DialogBase.ResourceManager.GetLabel(@"configurecolumns");
        var tooltipExport = DialogBase.ResourceManager.GetLabel(@"export");
        ControlHelper.HelpText(this.configureButton, tooltipConfigure);
        ControlHelper.HelpText(this.buttonExport, tooltipExport);
        // The same localized text is used as tooltip and as the accessibility name of the
        // icon-only buttons.
        this.configureButton.AccessibleName = tooltipConfigure;
        this.buttonExport.AccessibleName = tooltipExport;

        // The resource ids are set first, and UpdateResources then loads their texts into the
        // control.
        this.plusMinusControl.MinusHelpTextResourceId = @"Delete.Text";
        this.plusMinusControl.PlusHelpTextResourceId = @"PersonenListPersonHinzufügen";
        this.plusMinusControl.UpdateResources();

        // The base reaction runs last, after all dialog-specific texts are set.
        base.LanguageChangedEventReaction();
      }
    }

    /// <summary>
    /// Benutzerspezifische Einstellungen laden und den Dialog konfigurieren.
    /// </summary>
    private void Dialog_Load(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        // Column visibility is restored before the first binding, so width calculation sees the
        // final set of visible columns.
        this.RestoreColumnsVisibilty();
        // Both services must be set before any handler below can trigger a rebuild.
        this.personService = this.GetService<IPersonService>();
        this.locationService = this.GetService<ILocationService>();

        // The filter panel starts hidden; the filter icon buttons toggle it.
        this.splitContainer1.Panel1Collapsed = true;

        // Setzt Abfrageeinstellungen auf Grundeinstellung
        this.filteredByIndirect = false;
        this.filteredByConsanguineand = true;
        this.filteredByDirect = false;
        this.filteredByFriend = false;
        this.filteredByConnection = false;
        // The designer checks the box, so unchecking it here raises CheckedChanged; its handler
        // resets all relationship flags and starts a list rebuild.
        this.checkboxDescendeant.Checked = false;
        // Minus deletes the selected rows after confirmation; plus runs the person dialog's
        // command that creates a new person.
        this.plusMinusControl.MinusButton.Click += this.DialogButton_Loeschen_Click;
        this.plusMinusControl.PlusButton.Click += this.DialogButton_Neu_Click;

        // The grid is still empty here, so the minus button is disabled at first.
        this.SetButtonState(this.dataGridViewPersonList);

        // At load, the unfiltered filter icon is shown and the active one and the clear button are
        // hidden; updateColumns and UpdateLabel keep them in step later.
        ControlState.Visibility.Vote(@"Login", this.filterRemovedButton, true);
        ControlState.Visibility.Vote(@"Login", this.filterButton, false);
        ControlState.Visibility.Vote(@"Login", this.buttonRemoveFilter, false);

        // Strict text filtering starts switched on each time the dialog is loaded.
        this.removeFilter = true;
        // In strict mode buttonSetStrictGenderFilter is shown; clicking it turns strict mode off
        // and swaps in buttonRemoveGenderFilter.
        ControlState.Visibility.Vote(@"Login", this.buttonSetStrictGenderFilter, true);
        ControlState.Visibility.Vote(@"Login", this.buttonRemoveGenderFilter, false);

        // Sets all localized texts once the services are available.
        this.LanguageChangedEventReaction();
      }
    }

    /// <summary>
    /// Runs each time the dialog is shown: it sets the theme, updates the relationship controls and
    /// tooltips, subscribes to grid operations and starts a rebuild.
    /// </summary>
    private void Dialog_Shown()
    {
      using (LogManager.GetTracer(logger))
      {
        Themes.Raise(Theme.Person);
        // The relationship checkbox makes sense only when a root person exists, so it is hidden
        // otherwise.
        ControlState.Visibility.Vote(@"Login", this.checkboxDescendeant, this.personService.Stammhalter != null);
        // Shows the relationship button that matches the current mode; with the checkbox off, all
        // four stay hidden.
        this.updateFilterDisplayState();
        // Subscribed while shown and removed again in Dialog_HiddenOrClosed, so a hidden dialog
        // does not react to deletions made elsewhere.
        GridFormatter.BusinessObjectOperationExcuted += this.GridFormatter_BOOperationExecuted;

        // Column indexes follow the AddRange order in InitializeComponent; reordering that list
        // would attach these tooltips to the wrong columns.
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[0], DialogBase.ResourceManager.GetLabel(@"PersonenListeIkon-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[1], DialogBase.ResourceManager.GetLabel(@"PersonenListePersonNr-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[2], DialogBase.ResourceManager.GetLabel(@"PersonenListeNachname-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[3], DialogBase.ResourceManager.GetLabel(@"PersonenListeAlter-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[4], DialogBase.ResourceManager.GetLabel(@"PersonenListeRufname-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[5], DialogBase.ResourceManager.GetLabel(@"PersonenListeWohnort-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[6], DialogBase.ResourceManager.GetLabel(@"PersonenListeBemerkungen-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[7], DialogBase.ResourceManager.GetLabel(@"PersonenListeGeburtsJahr-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[8], DialogBase.ResourceManager.GetLabel(@"PersonenListeFamilienstand-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[9], DialogBase.ResourceManager.GetLabel(@"PersonenListeKinder-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[10], DialogBase.ResourceManager.GetLabel(@"PersonenListeTodesJahr-tt"));
        DataGridViewColumnHelper.HelpText(this.dataGridViewPersonList.Columns[11], DialogBase.ResourceManager.GetLabel(@"PersonenListeGeburtsname-tt"));

        // The root person may have changed while the dialog was hidden, so its name in the
        // tooltips is refreshed.
        this.UpdateStrammhalterHints();
        // Fills the grid with the current persons each time the dialog is shown.
        this.LookupListChanged();
      }
    }

    /// <summary>
    /// Undoes what Dialog_Shown set up, so a hidden dialog neither binds results nor deletes
    /// persons.
    /// </summary>
    private void Dialog_HiddenOrClosed()
    {
      // Bumping the version makes any query still running stop at its next check instead of
      // binding rows to a hidden or closed dialog.
      ++this.version;
      using (LogManager.GetTracer(logger))
      {
        // Unsubscribing a handler that is not attached has no effect, so repeated hides cause no
        // error.
        GridFormatter.BusinessObjectOperationExcuted -= this.GridFormatter_BOOperationExecuted;
      }
    }

    /// <summary>
    /// Löschen der Person mit ALLEN damit verbundenen Daten!
    /// </summary>
    private void DialogButton_Loeschen_Click(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        // Shares the confirmation and deletion path with the Delete key.
        this.DeleteCurrentRows();
      }
    }

    /// <summary>
    /// The new person is created by the person dialog's command, not by this list.
    /// </summary>
    private void DialogButton_Neu_Click(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        // Kommando auf DlgPerson aufrufen.
        var dialogId = DialogManagerBase.Instanz.GetIdForDialogName(DallaNorApplication.DialogConstants.Person);
        // The command is looked up by name on the person dialog's id each time the button is
        // clicked.
        var command = this.GetCommandOfDialog(DallaNorCommandNames.CreateNewPerson, dialogId);
        // Executes without checking the status here; SetButtonState disables the plus button
        // whenever the command is not enabled.
        command.Execute();
      }
    }

    /// <summary>
    /// Anzeigen der Filter
    /// </summary>
    private void FilterButton_Click(object sender, EventArgs e)
    {
      // Toggles the filter panel and moves focus to the text box when the panel opens, so the user
      // can type at once.
      this.splitContainer1.Panel1Collapsed = !this.splitContainer1.Panel1Collapsed;
      // Opening the panel moves focus to the text box; closing it leaves focus where it was.
      if (this.splitContainer1.Panel1Collapsed == false)
      {
        this.textBoxFilter.Focus();
      }
    }

    /// <summary>
    /// Anzeigen der Filter
    /// </summary>
    private void FilterRemovedButton_Click(object sender, EventArgs e)
    {
      // Does the same as FilterButton_Click; the two buttons sit at the same place and only one is
      // visible, so either icon toggles the panel.
      this.splitContainer1.Panel1Collapsed = !this.splitContainer1.Panel1Collapsed;
      if (this.splitContainer1.Panel1Collapsed == false)
      {
        this.textBoxFilter.Focus();
      }
    }

    /// <summary>
    /// Runs at load and on each selection change. It updates the plus and minus buttons and swaps
    /// the filter icon.
    /// </summary>
    private void SetButtonState(DataGridView grid)
    {
      using (LogManager.GetTracer(logger))
      {
        // Delete is enabled only when the grid has rows and at least one is selected.
        ControlState.Enablement.Vote(@"Login", this.plusMinusControl.MinusButton, grid.Rows.Count > 0 && grid.SelectedRows.Count > 0);

        var dialogId = DialogManagerBase.Instanz.GetIdForDialogName(DallaNorApplication.DialogConstants.Person);
        var command = this.GetCommandOfDialog(DallaNorCommandNames.CreateNewPerson, dialogId);
        // Add follows the status of the person dialog's command that creates a person, so it is
        // disabled whenever that command cannot run.
        ControlState.Enablement.Vote(@"Login", this.plusMinusControl.PlusButton, command.Status == CommandStatus.Enabled);

        // Keeps the filter icon in step with IsFiltered whenever the buttons are refreshed.
        this.updateColumns();
      }
    }

    /// <summary>
    /// Swaps the two filter icons that share one position: the active icon while any filter is set,
    /// the plain one otherwise.
    /// </summary>
    private void updateColumns()
    {
      using (LogManager.GetTracer(logger))
      {
        // Reads the text box, the relationship flag and the three combos through IsFiltered.
        if (this.IsFiltered)
        {
          ControlState.Visibility.Vote(@"Login", this.filterButton, true);
          ControlState.Visibility.Vote(@"Login", this.filterRemovedButton, false);
        }
        else
        {
          ControlState.Visibility.Vote(@"Login", this.filterRemovedButton, true);
          ControlState.Visibility.Vote(@"Login", this.filterButton, false);
        }
      }
    }

    /// <summary>
    /// Receives operations from every grid that uses GridFormatter, so it first checks that this
    /// grid sent the remove.
    /// </summary>
    private void GridFormatter_BOOperationExecuted(object[] businessObjects, string operation, object sender)
    {
      using (LogManager.GetTracer(logger))
      {
        if (ReferenceEquals(sender, this.dataGridViewPersonList) && operation == @"Remove")
        {
          // Only deletes rows removed from this grid. Persons no longer found by id are skipped,
          // and the file is saved only if at least one person was actually deleted.
          var persons = businessObjects.OfType<IPersonDto>().Select(dto => this.personService.GetPerson(dto.Id)).WhereNotNull().ToList();
          // Each person is deleted through the service; the grid is then rebuilt from the
          // service's list.
          persons.ForEach(p => this.personService.DeletePerson(p));
          // The rebuild runs even when no person was found, so the grid matches the service again.
          this.LookupListChanged();
          if (persons.Any())
          {
            // One save after all deletions, rather than one per person.
            this.personService.SaveToFile();
          }
        }
      }
    }

    /// <summary>
    /// Löschen der ausgewählten Personen nach Bestätigung.
    /// </summary>
    private void DeleteCurrentRows()
    {
      using (LogManager.GetTracer(logger))
      {
        // The number of selected rows is inserted into the confirmation text.
        var rowsSelected = this.dataGridViewPersonList.SelectedRows.Count;
        // The count is formatted with the invariant culture, so it has no culture-specific digit
        // grouping.
        var primaer = DialogBase.ResourceManager.GetMessage(@"PersonenListLoeschKnopfZeitZeile", new object[] { rowsSelected.ToString(CultureInfo.InvariantCulture) });

        // Wird die Frage bestätigt, müssen die ausgewählten Zeilen gelöscht werden.
        var sekundaer = DialogBase.ResourceManager.GetLabel(@"PersonenListsCommitText");
        var letzte = DialogBase.ResourceManager.GetLabel(@"PersonenListFehlerDatenGehenVerloren");
        // Nothing is deleted unless the user answers Yes. Any other answer, including closing the
        // box, leaves the data unchanged.
        var result = DialogBase.MessageService.ShowQuestionBoxPlain(DialogBase.ResourceManager.GetLabel(@"confirm-delete-caption"), primaer + Environment.NewLine + Environment.NewLine + sekundaer + Environment.NewLine + Environment.NewLine + letzte);
        // Returns without deleting anything unless the answer is Yes.
        if (result != MessageResult.Yes)
        {
          return;
        }

        // Deletion runs through the GridFormatter operation, which then calls back
        // GridFormatter_BOOperationExecuted; that handler does the actual delete and save.
        GridFormatter.ExecuteOperation(this.dataGridViewPersonList, @"Remove");
      }
    }

    /// <summary>
    /// True if any user-visible filter is set: text, the relationship checkbox or a combo other
    /// than index 0. The strict text mode alone does not count.
    /// </summary>
    private bool IsFiltered
    {
      get
      {
        // A non-empty search text counts as a filter even when it consists only of blanks.
        if (!string.IsNullOrEmpty(this.textBoxFilter.Text))
        {
          return true;
        }

        // Only the relationship checkbox flag counts; the mode flags alone do not.
        if (this.filteredByIndirect)
        {
          return true;
        }

        // Index 0 is the empty entry in each combo, so any greater index is an active filter.
        if (this.comboBoxfilterlebt.SelectedIndex > 0)
        {
          return true;
        }

        if (this.comboBoxfilterAlter.SelectedIndex > 0)
        {
          return true;
        }

        return this.comboBoxfilterGender.SelectedIndex > 0;
      }
    }
    #endregion

    #region " Methoden Filter "
    /// <summary>
    /// Handler for the three combos and the text box: it updates the clear button and starts a
    /// rebuild.
    /// </summary>
    private void FilterValueChanged(object sender, EventArgs e)
    {
      this.UpdateLabel(sender, e);
      this.LookupListChanged();
    }

    /// <summary>
    /// Prüft, ob eine Person den gewählten Filtern für Lebensstatus, Alter und Geschlecht entspricht.
    /// </summary>
    internal static bool DepreciatingSelected(int life, int age, int gender, bool? alive, int? years, Gender sex)
    {
      // Each combo index maps to one test; index 0 or below means "no restriction". Life: 1 =
      // alive, 2 = dead, 3 = unknown (null). Age: 1 = under 18, 2 = 18 or older, 3 = unknown, so
      // an age of exactly 18 counts as index 2. Gender: 1 = Gender.Unknown, 2 = Female, 3 =
      // Male. These indexes must stay in the same order as the combo items set up in
      // InitializeComponent.
      var isSelected = life <= 0 || (life == 1 && alive == true) || (life == 2 && alive == false) || (life == 3 && !alive.HasValue);
      // Example: with the age index 1, an age of 17 passes and 18 fails; with index 3, only a
      // person without an age passes.
      var isOldEnough = age <= 0 || (age == 1 && years.HasValue && years.Value < 18) || (age == 2 && years.HasValue && years.Value >= 18) || (age == 3 && !years.HasValue);
      // Example: with the gender index 2, only Gender.Female passes; Gender.Unknown passes only
      // with index 1.
      var matchesGender = gender <= 0 || (gender == 1 && sex == Gender.Unknown) || (gender == 2 && sex == Gender.Female) || (gender == 3 && sex == Gender.Male);
      // All three tests must pass; for example, life index 0 and age index 1 with an unknown age
      // still rejects the person.
      return isSelected && isOldEnough && matchesGender;
    }

    /// <summary>
    /// Detaches FilterValueChanged from all four filter inputs; removing a handler that is not
    /// attached has no effect.
    /// </summary>
    private void UnregisterListeners()
    {
      this.comboBoxfilterlebt.SelectedIndexChanged -= this.FilterValueChanged;
      this.comboBoxfilterAlter.SelectedIndexChanged -= this.FilterValueChanged;
      this.comboBoxfilterGender.SelectedIndexChanged -= this.FilterValueChanged;
      this.textBoxFilter.TextChanged -= this.FilterValueChanged;
    }

    /// <summary>
    /// Detaches first so that a repeated call never registers a handler twice, which would run each
    /// filter refresh twice.
    /// </summary>
    private void ReregisterListeners()
    {
      // Attaches each input exactly once, whatever state the listeners were in before.
      this.UnregisterListeners();
      this.comboBoxfilterlebt.SelectedIndexChanged += this.FilterValueChanged;
      this.comboBoxfilterAlter.SelectedIndexChanged += this.FilterValueChanged;
      this.comboBoxfilterGender.SelectedIndexChanged += this.FilterValueChanged;
      this.textBoxFilter.TextChanged += this.FilterValueChanged;
    }

    /// <summary>
    /// Resets the text, the relationship checkbox and the three combos, and rebuilds the list.
    /// </summary>
    private void ClearFilter()
    {
      using (LogManager.GetTracer(logger))
      {
        // Listeners stay detached while the text is cleared, so only the single LookupListChanged
        // call in FilterShowAll runs instead of one per change. FilterShowAll reattaches them.
        this.UnregisterListeners();
        // With FilterValueChanged detached, this change still raises UpdateLabel, which the
        // designer attached.
        this.textBoxFilter.Text = @"";
        // CheckedChanged is not among the detached listeners, so unchecking a checked box starts a
        // rebuild of its own.
        this.checkboxDescendeant.Checked = false;
        // Resets the combos and reattaches the listeners.
        this.FilterShowAll();
      }
    }

    private void ClearFilterEvent(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        // Does nothing when no filter is set.
        if (this.IsFiltered)
        {
          this.ClearFilter();
        }
      }
    }
    #endregion

    private void UpdateLabel(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        // The clear button is visible only while IsFiltered is true.
        ControlState.Visibility.Vote(@"Login", this.buttonRemoveFilter, this.IsFiltered);
      }
    }

    /// <summary>
    /// Schaltet alle Filter aus.
    /// </summary>
    private void FilterShowAll()
    {
      // Listeners are detached so that the three index changes below do not start three rebuilds.
      this.UnregisterListeners();

      // Gender auf Alle setzen
      this.comboBoxfilterlebt.SelectedIndex = 0;
      this.comboBoxfilterAlter.SelectedIndex = 0;
      this.comboBoxfilterGender.SelectedIndex = 0;

      // Listeners are reattached before the single rebuild at the end.
      this.ReregisterListeners();

      // reset filter button
      this.UpdateLabel(this, EventArgs.Empty);
      // One rebuild covers all the changes made above.
      this.LookupListChanged();
    }

    /// <summary>
    /// Leaves strict mode: the text filter is used as typed, and the two strict-mode buttons swap
    /// places.
    /// </summary>
    private void DialogButton_Strenger_Filter_Aus_Click(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        // With strict mode off, GetPersonDtoAsync no longer adds the "*" prefix.
        this.removeFilter = false;
        ControlState.Visibility.Vote(@"Login", this.buttonSetStrictGenderFilter, false);
        ControlState.Visibility.Vote(@"Login", this.buttonRemoveGenderFilter, true);
        this.LookupListChanged();
      }
    }

    /// <summary>
    /// Turns strict mode back on, which adds the "*" prefix again on the next rebuild.
    /// </summary>
    private void DialogButton_Strenger_Filter_An_Click(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        this.removeFilter = true;
        ControlState.Visibility.Vote(@"Login", this.buttonSetStrictGenderFilter, true);
        ControlState.Visibility.Vote(@"Login", this.buttonRemoveGenderFilter, false);
        this.LookupListChanged();
      }
    }

    /// <summary>
    /// Schaltet die Filterung nach Beziehung zum Stammhalter ein bzw. aus.
    /// </summary>
    private void CheckboxDescendeant_CheckedChanged(object sender, EventArgs e)
    {
      // Any change of the checkbox resets the relationship mode and starts a rebuild.
      using (LogManager.GetTracer(logger))
      {
        // Turning the checkbox on selects the consanguine mode by default. Turning it off clears
        // every relationship mode together with the master flag.
        this.filteredByIndirect = this.checkboxDescendeant.Checked;
        this.filteredByConsanguineand = this.filteredByIndirect;
        this.filteredByDirect = false;
        this.filteredByFriend = false;
        this.filteredByConnection = false;

        this.updateFilterDisplayState();
        this.LookupListChanged();
      }
    }

    /// <summary>
    /// The four relationship buttons share one position; each is shown while its own flag is set,
    /// and all are hidden when none is set.
    /// </summary>
    private void updateFilterDisplayState()
    {
      using (LogManager.GetTracer(logger))
      {
        // Each relationship button is visible only while its mode is active, so exactly one of
        // them shows at a time while a mode is set.
        ControlState.Visibility.Vote(@"Login", this.ButtonSetFilterIsDirect, this.filteredByConsanguineand);
        // ButtonSetFilterIndirect shows while filteredByDirect is set, and ButtonSetFilterIsDirect
        // while filteredByConsanguineand is set.
        ControlState.Visibility.Vote(@"Login", this.ButtonSetFilterIndirect, this.filteredByDirect);
        ControlState.Visibility.Vote(@"Login", this.ButtonSetFilterFriends, this.filteredByFriend);
        ControlState.Visibility.Vote(@"Login", this.ButtonSetFilterNotRelated, this.filteredByConnection);
      }
    }

    /// <summary>
    /// Together with the next three handlers this forms a cycle of four modes: consanguine, then
    /// direct, then friends, then connection, then back to consanguine. Each visible button's click
    /// moves to the next mode.
    /// </summary>
    private void DialogButton_extraFilterParents(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        // Each handler sets exactly one of the four mode flags and clears the other three.
        this.filteredByDirect = true;
        this.filteredByFriend = false;
        this.filteredByConnection = false;
        this.filteredByConsanguineand = false;

        // Shows the button for the new mode before the rebuild starts.
        this.updateFilterDisplayState();
        this.LookupListChanged();
      }
    }

    /// <summary>
    /// Reached from ButtonSetFilterIndirect, which is visible in direct mode; it switches to the
    /// friends mode.
    /// </summary>
    private void DialogButton_extraFilterFriends(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        this.filteredByDirect = false;
        this.filteredByFriend = true;
        this.filteredByConnection = false;
        this.filteredByConsanguineand = false;

        this.updateFilterDisplayState();
        this.LookupListChanged();
      }
    }

    /// <summary>
    /// Reached from ButtonSetFilterFriends; it switches to the mode that keeps persons neither
    /// related to nor friends of the root person.
    /// </summary>
    private void DialogButton_extraFilterConntections(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        this.filteredByDirect = false;
        this.filteredByFriend = false;
        this.filteredByConnection = true;
        this.filteredByConsanguineand = false;

        this.updateFilterDisplayState();
        this.LookupListChanged();
      }
    }

    /// <summary>
    /// Reached from ButtonSetFilterNotRelated; it switches back to the consanguine mode, which the
    /// checkbox also starts in.
    /// </summary>
    private void DialogButton_extraFilterChildren(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        this.filteredByDirect = false;
        this.filteredByFriend = false;
        this.filteredByConnection = false;
        this.filteredByConsanguineand = true;

        this.updateFilterDisplayState();
        this.LookupListChanged();
      }
    }

    #region " Filterung und Sortierung "
    /// <summary>
    /// Rebuilds the grid after any filter or data change. The version counter makes the last call
    /// win: every call bumps it, and a run that finds a different value after any await drops its
    /// result. This keeps an older, slower run from overwriting a newer list.
    /// </summary>
    private async void LookupListChanged()
    {
      // As an async void handler, several calls can run at the same time; only the one holding the
      // current version binds its list.
      using (LogManager.GetTracer(logger))
      {
        // The filter icon is updated at once, before the delay, so it reacts to each input change.
        this.updateColumns();
        // The increment comes before the copy, so this call's own number is the newest version.
        ++this.version;
        var localVersion = this.version;
        // Before Dialog_Load, or without a person list, only the icon update and the version bump
        // take place.
        if (this.personService != null && this.personService.PersonList != null)
        {
          // hack: while showing output when a filter e.g. did input change we debit some milliseconds of input delay in case more input is about to follow
          await Task.Delay(30);
          // After the 30 ms pause, a newer call or a closed dialog ends this one before any
          // filtering work is done.
          if (localVersion != this.version || this.IsDisposed || this.Disposing)
          {
            return;
          }

          // Takes a snapshot of the list so that changes to the service's list during the awaited
          // filtering do not affect this enumeration.
          var unfilteredPersons = this.personService.PersonList.ToArray();
          // localVersion is passed so the filter loop can stop early when a newer call starts.
          var someresult = await this.GetPersonDtoAsync(unfilteredPersons, localVersion);

          // Checked again because the filter loop may finish its last slice without pausing, and
          // the version or dialog state may have changed since its last check.
          if (someresult != null && localVersion == this.version && !this.IsDisposed && !this.Disposing)
          {
            ((IBindingList)someresult).ApplySort(TypeDescriptor.GetProperties(typeof(IPersonDto))[@"Nachname"], ListSortDirection.Ascending);
            // The count reflects the filtered rows, not all persons of the service.
            this.count = someresult.Count;
            // Replaces the designer's BindingSource with the new list, which raises
            // DataBindingComplete.
            this.dataGridViewPersonList.DataSource = someresult;
            // The list was sorted directly, so the glyph is set by hand to match.
            this.Nachname.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
            // The invariant culture keeps the count free of digit grouping.
            this.labelCount.Text = this.count.ToString(CultureInfo.InvariantCulture);
          }
        }
      }
    }

    /// <summary>
    /// Puts the root person's name into the tooltips of the relationship checkbox and the four mode
    /// buttons.
    /// </summary>
    private void UpdateStrammhalterHints()
    {
      using (LogManager.GetTracer(logger))
      {
        // Without a root person the tooltips keep their previous text.
        if (personService.Stammhalter == null)
        {
          return;
        }

        // The root person is cast to IPersonData to reach its Name; each tooltip gets that name as
        // its message argument.
        ControlHelper.HelpText(this.checkboxDescendeant, DialogBase.ResourceManager.GetMessage(@"zeige-an-tt", ((IPersonData)personService.Stammhalter).Name));
        ControlHelper.HelpText(this.ButtonSetFilterIndirect, DialogBase.ResourceManager.GetMessage(@"zeige-verbunden-mit-tt", ((IPersonData)personService.Stammhalter).Name));
        ControlHelper.HelpText(this.ButtonSetFilterIsDirect, DialogBase.ResourceManager.GetMessage(@"zeige-familie-tt", ((IPersonData)personService.Stammhalter).Name));
        ControlHelper.HelpText(this.ButtonSetFilterFriends, DialogBase.ResourceManager.GetMessage(@"zeige-freunde-tt", ((IPersonData)personService.Stammhalter).Name));
        ControlHelper.HelpText(this.ButtonSetFilterNotRelated, DialogBase.ResourceManager.GetMessage(@"zeige-haushalt-tt", ((IPersonData)personService.Stammhalter).Name));
      }
    }

    /// <summary>
    /// Lets the user pick a file and writes the grid as semicolon-separated CSV with every field
    /// quoted.
    /// </summary>
    private void exportGrid(object sender, EventArgs e)
    {
      using (var saveMsg = new SaveFileDialog())
      {
        saveMsg.Title = DialogBase.ResourceManager.GetLabel(@"exportieren");
        // Offers CSV first; the all-files entry allows other extensions.
        saveMsg.Filter = @"CSV (*.csv)|*.csv|All files (*.*)|*.*";
        saveMsg.DefaultExt = @"csv";
        // AddExtension with DefaultExt appends ".csv" when the user types a name without an
        // extension.
        saveMsg.AddExtension = true;
        saveMsg.FileName = @"Personal";
        // The save dialog asks before overwriting, which is why the writer can open the file in
        // overwrite mode.
        saveMsg.OverwritePrompt = true;
        saveMsg.RestoreDirectory = true;

        // Cancel leaves no file behind.
        if (saveMsg.ShowDialog(this) != DialogResult.OK)
        {
          return;
        }

        try
        {
          // Image columns are left out because their values have no text form; the order follows
          // what the user sees.
          var visibleColumns = this.dataGridViewPersonList.Columns
            .Cast<DataGridViewColumn>()
            .Where(column => column.Visible && !(column is DataGridViewImageColumn))
            .OrderBy(column => column.DisplayIndex)
            .ToArray();

          // Writes UTF-8 with a byte order mark, so spreadsheet programs detect the encoding of
          // umlauts. The false flag overwrites an existing file.
          using (var stream = new StreamWriter(saveMsg.FileName, false, new UTF8Encoding(true)))
          {
            // Exports the visible non-image columns in their on-screen order, using the formatted
            // cell values, so the file matches what the user sees.
            stream.WriteLine(string.Join(@";", visibleColumns.Select(column => StringifyEscapeField(column.HeaderText))));
            // Rows are written in the grid's current order, so the export keeps the on-screen sort
            // and filter.
            foreach (DataGridViewRow row in this.dataGridViewPersonList.Rows)
            {
              // Skips the placeholder row for new entries, should the grid show one.
              if (!row.IsNewRow)
              {
                // FormattedValue is converted with the current culture, matching the text in the
                // cells.
                stream.WriteLine(string.Join(@";", visibleColumns.Select(column => StringifyEscapeField(Convert.ToString(row.Cells[column.Index].FormattedValue, CultureInfo.CurrentCulture)))));
              }
            }
          }
        }
        catch (Exception exc)
        {
          // Any failure while opening or writing the file is logged and its message shown; the
          // method then returns normally.
          logger.Error(@"Personal konnten nicht exportiert werden.", exc);
          MessageBox.Show(this, exc.Message, DialogBase.ResourceManager.GetLabel(@"exportieren"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    /// <summary>
    /// Quotes one CSV field; a null value becomes an empty quoted field.
    /// </summary>
    private static string StringifyEscapeField(string value)
    {
      // Every field is quoted and inner quotes are doubled. For example, a"b becomes "a""b", so
      // ';' and quotes inside values do not break the columns.
      var escapedValue = (value ?? string.Empty).Replace(@"""", @"""""");
      return @"""" + escapedValue + @"""";
    }

    /// <summary>
    /// Export is enabled only when the new binding has rows, and the widths follow the new data.
    /// </summary>
    private void DataGridViewDataBindingComplete(object a, DataGridViewBindingCompleteEventArgs b)
    {
      ControlState.Enablement.Vote(@"Login", this.buttonExport, this.dataGridViewPersonList.Rows.Count > 0);
      this.ReReadColumnsWidths();
    }

    /// <summary>
    /// Double-clicking hands the first selected person to the service's selection handling.
    /// </summary>
    private void DataGridViewPersonList_DoubleClick(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        // A double-click on the header or on empty space selects no row and is ignored.
        if (this.dataGridViewPersonList.SelectedRows.Count == 0)
        {
          return;
        }

        // Only the first selected row is opened when several rows are selected.
        var dto = this.dataGridViewPersonList.SelectedRows[0].DataBoundItem as IPersonDto;
        // Rows whose item is not an IPersonDto are ignored.
        if (dto == null)
        {
          return;
        }

        // The service gets the wrapped business object, not the DTO.
        this.personService.OnPersonSelected(dto.EncapsulatedPerson);
      }
    }

    /// <summary>
    /// Opens a details tip for the hovered person at the mouse position.
    /// </summary>
    private void ShowPersonDetails(object sender)
    {
      using (LogManager.GetTracer(logger))
      {
        // Reads the hovered row's item. Rows without a bound IPersonDto, or persons removed since
        // the list was built, show no tip.
        var dto = (sender as DataGridView).HoveredItem(2) as IPersonDto;
        if (dto == null)
        {
          return;
        }

        // The person is looked up again by id, so the tip shows the service's current object.
        var person = this.personService.GetPerson(dto.Id);
        if (person == null)
        {
          return;
        }

        // Each hover creates and shows a new non-modal tip window.
        var dialog = new DlgPersonTip(Cursor.Position, this.personService, this.locationService, person);
        dialog.Show();
      }
    }

    private void DataGridView_SelectionChanged(object sender, EventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        var grid = sender as DataGridView;
        // The explicit check below keeps a null sender from reaching SetButtonState, whatever the
        // assertion does.
        Assert.AssertNotNull(grid, @"Sender darf niemals null sein!");
        if (grid == null)
        {
          return;
        }

        // Only the button states depend on the selection.
        this.SetButtonState(grid);
      }
    }

    private void DataGridView_KeyDown(object sender, KeyEventArgs e)
    {
      using (LogManager.GetTracer(logger))
      {
        // Other keys keep the grid's default behavior.
        if (e.KeyCode == Keys.Delete)
        {
          this.DeleteCurrentRows();
        }
      }
    }
    #endregion

    #region " Designer "

    /// <summary> 
    /// Erforderliche Designervariable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private Button buttonExport;
    private DataGridView dataGridViewPersonList;
    /// <summary>
    /// Initial data source of the grid; LookupListChanged replaces it with a SortableBindingList on
    /// the first rebuild.
    /// </summary>
    private BindingSource personDtoBindingSource;
    private Label labelCountCaption;
    private Label labelCount;
    private SplitContainer splitContainer1;
    /// <summary>
    /// Shares its position with filterButton; updateColumns keeps only one of the two visible.
    /// </summary>
    private FramelessImageButton filterRemovedButton;
    /// <summary>
    /// Image column with an empty header; it is excluded from width calculation and export.
    /// </summary>
    private DataGridViewImageColumn ColumnIKon;
    private DataGridViewTextBoxColumn ColumnLfdNr;
    /// <summary>
    /// Named without the Column prefix; it is the fallback visible column and carries the sort
    /// glyph after each rebuild.
    /// </summary>
    private DataGridViewTextBoxColumn Nachname;
    private DataGridViewTextBoxColumn ColumnAlter;
    private DataGridViewTextBoxColumn ColumnRufname;
    private DataGridViewTextBoxColumn ColumnWohnort;
    private DataGridViewTextBoxColumn ColumnBemerkung;
    private DataGridViewTextBoxColumn ColumnGeburtsjahr;
    private DataGridViewTextBoxColumn ColumnFamilienstand;
    private DataGridViewTextBoxColumn ColumnKinder;
    private DataGridViewTextBoxColumn ColumnTodesjahr;
    private DataGridViewTextBoxColumn ColumnGeburtsname;
    private PlusMinusControl plusMinusControl;
    private FramelessImageButton filterButton;
    private FramelessImageButton buttonRemoveFilter;
    /// <summary>
    /// Source of the text filter; its TextChanged drives both UpdateLabel and a rebuild.
    /// </summary>
    private TextBox textBoxFilter;
    private GroupBox groupBoxfilterpersonList;
    private FramelessImageButton buttonRemoveGenderFilter;
    private FramelessImageButton buttonSetStrictGenderFilter;
    /// <summary>
    /// Item order must match the life indexes in DepreciatingSelected: empty, alive, dead, unknown.
    /// </summary>
    private ComboBox comboBoxfilterlebt;
    private Label labelFilterLebt;
    /// <summary>
    /// Item order must match the age indexes: empty, under 18, 18 or older, unknown.
    /// </summary>
    private ComboBox comboBoxfilterAlter;
    private Label labelFilterAlter;
    /// <summary>
    /// Item order must match the gender indexes: empty, unknown, female, male.
    /// </summary>
    private ComboBox comboBoxfilterGender;
    private Label labelFilterGender;
    /// <summary>
    /// Turns the relationship filter on and off; Dialog_Shown hides it when there is no root
    /// person.
    /// </summary>
    private CheckBox checkboxDescendeant;
    /// <summary>
    /// The four relationship buttons share one location, and updateFilterDisplayState shows at most
    /// the one matching the active mode.
    /// </summary>
    private FramelessImageButton ButtonSetFilterIndirect;
    private FramelessImageButton ButtonSetFilterIsDirect;
    private FramelessImageButton ButtonSetFilterFriends;
    private FramelessImageButton ButtonSetFilterNotRelated;

    /// <summary>
    /// Builds all controls and wires the designer event handlers. The order of the column AddRange
    /// fixes the column indexes that Dialog_Shown uses for tooltips, and the combo item order must
    /// match DepreciatingSelected. The constructor overrides some values set here, such as
    /// MultiSelect, the row auto-size mode and the icon column width. Dialog_Load resets the
    /// checked relationship checkbox, so the dialog starts without that filter.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      var dataGridViewCellStyle1 = new DataGridViewCellStyle();
      var dataGridViewCellStyle2 = new DataGridViewCellStyle();
      var dataGridViewCellStyle3 = new DataGridViewCellStyle();
      var dataGridViewCellStyle4 = new DataGridViewCellStyle();
      var dataGridViewCellStyle5 = new DataGridViewCellStyle();
      var dataGridViewCellStyle6 = new DataGridViewCellStyle();
      var dataGridViewCellStyle7 = new DataGridViewCellStyle();
      var dataGridViewCellStyle8 = new DataGridViewCellStyle();
      this.dataGridViewPersonList = new DataGridView();
      this.ColumnIKon = new DataGridViewImageColumn();
      this.ColumnLfdNr = new DataGridViewTextBoxColumn();
      this.Nachname = new DataGridViewTextBoxColumn();
      this.ColumnAlter = new DataGridViewTextBoxColumn();
      this.ColumnRufname = new DataGridViewTextBoxColumn();
      this.ColumnWohnort = new DataGridViewTextBoxColumn();
      this.ColumnBemerkung = new DataGridViewTextBoxColumn();
      this.ColumnGeburtsjahr = new DataGridViewTextBoxColumn();
      this.ColumnFamilienstand = new DataGridViewTextBoxColumn();
      this.ColumnKinder = new DataGridViewTextBoxColumn();
      this.ColumnTodesjahr = new DataGridViewTextBoxColumn();
      this.ColumnGeburtsname = new DataGridViewTextBoxColumn();
      this.personDtoBindingSource = new BindingSource(this.components);
      this.labelCountCaption = new Label();
      this.labelCount = new Label();
      this.buttonExport = new Button();
      this.splitContainer1 = new SplitContainer();
      this.groupBoxfilterpersonList = new GroupBox();
      this.textBoxFilter = new TextBox();
      this.buttonRemoveFilter = new FramelessImageButton();
      this.buttonSetStrictGenderFilter = new FramelessImageButton();
      this.buttonRemoveGenderFilter = new FramelessImageButton();
      this.filterRemovedButton = new FramelessImageButton();
      this.plusMinusControl = new PlusMinusControl();
      this.filterButton = new FramelessImageButton();
      this.checkboxDescendeant = new CheckBox();
      this.ButtonSetFilterIndirect = new FramelessImageButton();
      this.ButtonSetFilterIsDirect = new FramelessImageButton();
      this.ButtonSetFilterFriends = new FramelessImageButton();
      this.ButtonSetFilterNotRelated = new FramelessImageButton();
      ((ISupportInitialize)this.dataGridViewPersonList).BeginInit();
      ((ISupportInitialize)this.personDtoBindingSource).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.groupBoxfilterpersonList.SuspendLayout();
      this.SuspendLayout();
      // 
      // dataGridViewPersonList
      // 
      this.dataGridViewPersonList.AllowUserToAddRows = false;
      this.dataGridViewPersonList.AllowUserToDeleteRows = false;
      this.dataGridViewPersonList.AllowUserToResizeRows = false;
      dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
      this.dataGridViewPersonList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
      this.dataGridViewPersonList.AutoGenerateColumns = false;
      this.dataGridViewPersonList.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      this.dataGridViewPersonList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
      this.dataGridViewPersonList.BackgroundColor = SystemColors.Window;
      this.dataGridViewPersonList.BorderStyle = BorderStyle.None;
      this.dataGridViewPersonList.CausesValidation = false;
      this.dataGridViewPersonList.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
      this.dataGridViewPersonList.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
      this.dataGridViewPersonList.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dataGridViewPersonList.Columns.AddRange(new DataGridViewColumn[]
        {
          this.ColumnIKon, this.ColumnLfdNr, this.Nachname, this.ColumnAlter, this.ColumnRufname, this.ColumnWohnort,
          this.ColumnBemerkung, this.ColumnGeburtsjahr, this.ColumnFamilienstand, this.ColumnKinder, this.ColumnTodesjahr, this.ColumnGeburtsname
        });
      this.dataGridViewPersonList.DataSource = this.personDtoBindingSource;
      dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      dataGridViewCellStyle2.BackColor = SystemColors.Window;
      dataGridViewCellStyle2.Font = new Font(@"Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
      dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.SelectionBackColor = Color.LightSteelBlue;
      dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
      dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
      this.dataGridViewPersonList.DefaultCellStyle = dataGridViewCellStyle2;
      this.dataGridViewPersonList.Dock = DockStyle.Fill;
      this.dataGridViewPersonList.EditMode = DataGridViewEditMode.EditProgrammatically;
      this.dataGridViewPersonList.Location = new Point(0, 0);
      this.dataGridViewPersonList.MultiSelect = false;
      this.dataGridViewPersonList.Name = @"dataGridViewPersonList";
      this.dataGridViewPersonList.ReadOnly = true;
      this.dataGridViewPersonList.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
      this.dataGridViewPersonList.RowHeadersVisible = false;
      this.dataGridViewPersonList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
      this.dataGridViewPersonList.ShowCellErrors = false;
      this.dataGridViewPersonList.ShowCellToolTips = false;
      this.dataGridViewPersonList.ShowEditingIcon = false;
      this.dataGridViewPersonList.ShowRowErrors = false;
      this.dataGridViewPersonList.Size = new Size(862, 262);
      this.dataGridViewPersonList.TabIndex = 75;
      this.dataGridViewPersonList.DoubleClick += this.DataGridViewPersonList_DoubleClick;
      // 
      // ColumnIKon
      // 
      this.ColumnIKon.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
      this.ColumnIKon.DataPropertyName = @"Icon";
      this.ColumnIKon.FillWeight = 335.0254F;
      this.ColumnIKon.HeaderText = @"";
      this.ColumnIKon.MinimumWidth = 20;
      this.ColumnIKon.Name = @"ColumnIKon";
      this.ColumnIKon.ReadOnly = true;
      this.ColumnIKon.Width = 20;
      // 
      // ColumnLfdNr
      // 
      this.ColumnLfdNr.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
      this.ColumnLfdNr.DataPropertyName = @"LfdNr";
      this.ColumnLfdNr.HeaderText = @"Nr.";
      this.ColumnLfdNr.Name = @"LfdNr";
      this.ColumnLfdNr.ReadOnly = true;
      this.ColumnLfdNr.Width = 74;
      // 
      // Nachname
      // 
      this.Nachname.DataPropertyName = @"Nachname";
      this.Nachname.HeaderText = @"Nachname";
      this.Nachname.Name = @"Nachname";
      this.Nachname.ReadOnly = true;
      // 
      // ColumnAlter
      // 
      this.ColumnAlter.DataPropertyName = @"Alter";
      dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
      this.ColumnAlter.DefaultCellStyle = dataGridViewCellStyle3;
      this.ColumnAlter.FillWeight = 92.65546F;
      this.ColumnAlter.HeaderText = @"Alter";
      this.ColumnAlter.Name = @"ColumnAlter";
      this.ColumnAlter.ReadOnly = true;
      // 
      // ColumnRufname
      // 
      this.ColumnRufname.DataPropertyName = @"Rufname";
      dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
      this.ColumnRufname.DefaultCellStyle = dataGridViewCellStyle4;
      this.ColumnRufname.FillWeight = 92.65546F;
      this.ColumnRufname.HeaderText = @"Rufname";
      this.ColumnRufname.Name = @"ColumnRufname";
      this.ColumnRufname.ReadOnly = true;
      // 
      // ColumnWohnort
      // 
      this.ColumnWohnort.DataPropertyName = @"AddressShort";
      this.ColumnWohnort.FillWeight = 92.65546F;
      this.ColumnWohnort.HeaderText = @"Wohnort";
      this.ColumnWohnort.Name = @"ColumnWohnort";
      this.ColumnWohnort.ReadOnly = true;
      // 
      // ColumnBemerkung
      // 
      this.ColumnBemerkung.DataPropertyName = @"NotizenAlsString";
      this.ColumnBemerkung.HeaderText = @"Bemerkungen";
      this.ColumnBemerkung.Name = @"ColumnBemerkung";
      this.ColumnBemerkung.ReadOnly = true;
      // 
      // ColumnGeburtsjahr
      // 
      this.ColumnGeburtsjahr.DataPropertyName = @"GeburtsJahr";
      dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
      this.ColumnGeburtsjahr.DefaultCellStyle = dataGridViewCellStyle5;
      this.ColumnGeburtsjahr.FillWeight = 92.65546F;
      this.ColumnGeburtsjahr.HeaderText = @"GeburtsJahr";
      this.ColumnGeburtsjahr.Name = @"ColumnGeburtsjahr";
      this.ColumnGeburtsjahr.ReadOnly = true;
      // 
      // ColumnFamilienstand
      // 
      this.ColumnFamilienstand.DataPropertyName = @"Familienstand";
      dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
      this.ColumnFamilienstand.DefaultCellStyle = dataGridViewCellStyle6;
      this.ColumnFamilienstand.FillWeight = 92.65546F;
      this.ColumnFamilienstand.HeaderText = @"Familienstand";
      this.ColumnFamilienstand.Name = @"ColumnFamilienstand";
      this.ColumnFamilienstand.ReadOnly = true;
      // 
      // ColumnKinder
      // 
      this.ColumnKinder.DataPropertyName = @"KinderAngabe";
      dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
      this.ColumnKinder.DefaultCellStyle = dataGridViewCellStyle7;
      this.ColumnKinder.FillWeight = 92.65546F;
      this.ColumnKinder.HeaderText = @"KinderAngabe";
      this.ColumnKinder.Name = @"ColumnKinder";
      this.ColumnKinder.ReadOnly = true;
      // 
      // ColumnTodesjahr
      // 
      this.ColumnTodesjahr.DataPropertyName = @"TodesJahr";
      dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
      this.ColumnTodesjahr.DefaultCellStyle = dataGridViewCellStyle8;
      this.ColumnTodesjahr.FillWeight = 92.65546F;
      this.ColumnTodesjahr.HeaderText = @"TodesJahr";
      this.ColumnTodesjahr.Name = @"ColumnTodesjahr";
      this.ColumnTodesjahr.ReadOnly = true;
      // 
      // ColumnGeburtsname
      // 
      this.ColumnGeburtsname.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      this.ColumnGeburtsname.DataPropertyName = @"Geburtsname";
      this.ColumnGeburtsname.FillWeight = 92.65546F;
      this.ColumnGeburtsname.HeaderText = @"Geburtsname";
      this.ColumnGeburtsname.Name = @"ColumnGeburtsname";
      this.ColumnGeburtsname.ReadOnly = true;
      // 
      // personDtoBindingSource
      // 
      this.personDtoBindingSource.DataSource = typeof(IPersonDto);
      // 
      // buttonExport
      // 
      this.buttonExport.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.buttonExport.FlatStyle = FlatStyle.Flat;
      this.buttonExport.FlatAppearance.BorderSize = 0;
      this.buttonExport.Image = Properties.Resources.Export_16;
      this.buttonExport.Location = new Point(815, 9);
      this.buttonExport.Name = @"buttonExport";
      this.buttonExport.Size = new Size(22, 22);
      this.buttonExport.TabIndex = 138;
      this.buttonExport.Text = @"";
      this.buttonExport.UseVisualStyleBackColor = true;
      this.buttonExport.Click += this.exportGrid;
      // 
      // labelCountCaption
      // 
      this.labelCountCaption.AutoSize = true;
      this.labelCountCaption.Location = new Point(93, 14);
      this.labelCountCaption.Name = @"labelCountCaption";
      this.labelCountCaption.Size = new Size(90, 13);
      this.labelCountCaption.TabIndex = 77;
      this.labelCountCaption.Text = @"Anzahl Personen:";
      // 
      // labelCount
      // 
      this.labelCount.AutoSize = true;
      this.labelCount.Location = new Point(189, 14);
      this.labelCount.Name = @"labelCount";
      this.labelCount.Size = new Size(19, 13);
      this.labelCount.TabIndex = 78;
      this.labelCount.Text = @"0";
      // 
      // splitContainer1
      // 
      this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this.splitContainer1.FixedPanel = FixedPanel.Panel1;
      this.splitContainer1.IsSplitterFixed = true;
      this.splitContainer1.Location = new Point(12, 37);
      this.splitContainer1.Name = @"splitContainer1";
      this.splitContainer1.Orientation = Orientation.Horizontal;
      this.splitContainer1.Panel1.Controls.Add(this.groupBoxfilterpersonList);
      this.splitContainer1.Panel2.Controls.Add(this.dataGridViewPersonList);
      this.splitContainer1.Size = new Size(862, 345);
      this.splitContainer1.SplitterDistance = 79;
      this.splitContainer1.TabIndex = 88;
      // 
      // groupBoxfilterpersonList
      // 
      this.groupBoxfilterpersonList.Controls.Add(this.textBoxFilter);
      this.groupBoxfilterpersonList.Controls.Add(this.buttonRemoveFilter);
      this.groupBoxfilterpersonList.Controls.Add(this.buttonSetStrictGenderFilter);
      this.groupBoxfilterpersonList.Controls.Add(this.buttonRemoveGenderFilter);
      this.comboBoxfilterlebt = new ComboBox();
      this.labelFilterLebt = new Label();
      this.labelFilterLebt.Text = @"Lebt:";
      this.labelFilterLebt.AutoSize = true;
      this.labelFilterLebt.Location = new Point(6, 45);
      this.comboBoxfilterlebt.Name = @"comboBoxfilterlebt";
      this.comboBoxfilterlebt.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBoxfilterlebt.Location = new Point(92, 41);
      this.comboBoxfilterlebt.Size = new Size(160, 21);
      this.comboBoxfilterlebt.TabIndex = 76;
      this.comboBoxfilterlebt.Items.AddRange(new object[] { "", @"lebend", @"verstorben", @"unbekannt" });
      this.comboBoxfilterlebt.SelectedIndex = 0;
      this.groupBoxfilterpersonList.Controls.Add(this.labelFilterLebt);
      this.groupBoxfilterpersonList.Controls.Add(this.comboBoxfilterlebt);
      this.comboBoxfilterAlter = new ComboBox();
      this.labelFilterAlter = new Label();
      this.labelFilterAlter.Text = @"Alter";
      this.labelFilterAlter.AutoSize = true;
      this.labelFilterAlter.Location = new Point(274, 45);
      this.comboBoxfilterAlter.Name = @"comboBoxfilterAlter";
      this.comboBoxfilterAlter.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBoxfilterAlter.Location = new Point(315, 41);
      this.comboBoxfilterAlter.Size = new Size(160, 21);
      this.comboBoxfilterAlter.TabIndex = 77;
      this.comboBoxfilterAlter.Items.AddRange(new object[] { "", @"unter 18", @"ab 18", @"unbekannt" });
      this.comboBoxfilterAlter.SelectedIndex = 0;
      this.groupBoxfilterpersonList.Controls.Add(this.labelFilterAlter);
      this.groupBoxfilterpersonList.Controls.Add(this.comboBoxfilterAlter);
      this.comboBoxfilterGender = new ComboBox();
      this.labelFilterGender = new Label();
      this.labelFilterGender.Text = @"Geschlecht:";
      this.labelFilterGender.AutoSize = true;
      this.labelFilterGender.Location = new Point(521, 45);
      this.comboBoxfilterGender.Name = @"comboBoxfilterGender";
      this.comboBoxfilterGender.DropDownStyle = ComboBoxStyle.DropDownList;
      this.comboBoxfilterGender.Location = new Point(590, 41);
      this.comboBoxfilterGender.Size = new Size(160, 21);
      this.comboBoxfilterGender.TabIndex = 78;
      this.comboBoxfilterGender.Items.AddRange(new object[] { "", @"unbekannt", @"weiblich", @"männlich" });
      this.comboBoxfilterGender.SelectedIndex = 0;
      this.groupBoxfilterpersonList.Controls.Add(this.labelFilterGender);
      this.groupBoxfilterpersonList.Controls.Add(this.comboBoxfilterGender);
      this.groupBoxfilterpersonList.Dock = DockStyle.Fill;
      this.groupBoxfilterpersonList.Location = new Point(0, 0);
      this.groupBoxfilterpersonList.Name = @"groupBoxfilterpersonList";
      this.groupBoxfilterpersonList.Size = new Size(862, 79);
      this.groupBoxfilterpersonList.TabIndex = 126;
      this.groupBoxfilterpersonList.TabStop = false;
      this.groupBoxfilterpersonList.Text = @"Filter";
      // 
      // textBoxFilter
      // 
      this.textBoxFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.textBoxFilter.BorderStyle = BorderStyle.None;
      this.textBoxFilter.Location = new Point(6, 21);
      this.textBoxFilter.Name = @"textBoxFilter";
      this.textBoxFilter.Size = new Size(794, 13);
      this.textBoxFilter.TabIndex = 125;
      this.textBoxFilter.TextChanged += this.UpdateLabel;
      // 
      // buttonRemoveFilter
      // 
      this.buttonRemoveFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.buttonRemoveFilter.AutoSize = true;
      this.buttonRemoveFilter.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
      this.buttonRemoveFilter.FlatAppearance.BorderSize = 0;
      this.buttonRemoveFilter.FlatStyle = FlatStyle.Flat;
      this.buttonRemoveFilter.Image = Properties.Resources.Delete;
      this.buttonRemoveFilter.Location = new Point(834, 16);
      this.buttonRemoveFilter.Name = @"buttonRemoveFilter";
      this.buttonRemoveFilter.Size = new Size(22, 22);
      this.buttonRemoveFilter.TabIndex = 124;
      this.buttonRemoveFilter.UseVisualStyleBackColor = true;
      this.buttonRemoveFilter.Click += this.ClearFilterEvent;
      // 
      // buttonSetStrictGenderFilter
      // 
      this.buttonSetStrictGenderFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.buttonSetStrictGenderFilter.AutoSize = true;
      this.buttonSetStrictGenderFilter.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
      this.buttonSetStrictGenderFilter.FlatAppearance.BorderSize = 0;
      this.buttonSetStrictGenderFilter.FlatStyle = FlatStyle.Flat;
      this.buttonSetStrictGenderFilter.Image = Properties.Resources.Joker_16;
      this.buttonSetStrictGenderFilter.Location = new Point(806, 16);
      this.buttonSetStrictGenderFilter.Name = @"buttonSetStrictGenderFilter";
      this.buttonSetStrictGenderFilter.Size = new Size(22, 22);
      this.buttonSetStrictGenderFilter.TabIndex = 128;
      this.buttonSetStrictGenderFilter.UseVisualStyleBackColor = true;
      this.buttonSetStrictGenderFilter.Click += this.DialogButton_Strenger_Filter_Aus_Click;
      // 
      // buttonRemoveGenderFilter
      // 
      this.buttonRemoveGenderFilter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.buttonRemoveGenderFilter.AutoSize = true;
      this.buttonRemoveGenderFilter.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
      this.buttonRemoveGenderFilter.FlatAppearance.BorderSize = 0;
      this.buttonRemoveGenderFilter.FlatStyle = FlatStyle.Flat;
      this.buttonRemoveGenderFilter.Image = Properties.Resources.FirstPos_16;
      this.buttonRemoveGenderFilter.Location = new Point(806, 16);
      this.buttonRemoveGenderFilter.Name = @"buttonRemoveGenderFilter";
      this.buttonRemoveGenderFilter.Size = new Size(22, 22);
      this.buttonRemoveGenderFilter.TabIndex = 129;
      this.buttonRemoveGenderFilter.UseVisualStyleBackColor = true;
      this.buttonRemoveGenderFilter.Click += this.DialogButton_Strenger_Filter_An_Click;
      // 
      // filterRemovedButton
      // 
      this.filterRemovedButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.filterRemovedButton.AutoSize = true;
      this.filterRemovedButton.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
      this.filterRemovedButton.FlatAppearance.BorderSize = 0;
      this.filterRemovedButton.FlatStyle = FlatStyle.Flat;
      this.filterRemovedButton.Image = Properties.Resources.Filter_16;
      this.filterRemovedButton.Location = new Point(787, 9);
      this.filterRemovedButton.Name = @"filterRemovedButton";
      this.filterRemovedButton.Size = new Size(22, 22);
      this.filterRemovedButton.TabIndex = 116;
      this.filterRemovedButton.UseVisualStyleBackColor = true;
      this.filterRemovedButton.Click += this.FilterRemovedButton_Click;
      // 
      // plusMinusControl
      // 
      this.plusMinusControl.Location = new Point(12, 12);
      this.plusMinusControl.MaximumSize = new Size(32, 16);
      this.plusMinusControl.MinimumSize = new Size(32, 16);
      this.plusMinusControl.MinusEnabled = true;
      this.plusMinusControl.MinusHelpTextResourceId = null;
      this.plusMinusControl.MinusHelpTextTipp = 0;
      this.plusMinusControl.MinusVisible = true;
      this.plusMinusControl.Name = @"plusMinusControl";
      this.plusMinusControl.PlusEnabled = true;
      this.plusMinusControl.PlusHelpTextResourceId = null;
      this.plusMinusControl.PlusHelpTextTipp = 0;
      this.plusMinusControl.PlusVisible = true;
      this.plusMinusControl.RightToLeft = RightToLeft.No;
      this.plusMinusControl.Size = new Size(32, 16);
      this.plusMinusControl.TabIndex = 121;
      // 
      // filterButton
      // 
      this.filterButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.filterButton.AutoSize = true;
      this.filterButton.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
      this.filterButton.FlatAppearance.BorderSize = 0;
      this.filterButton.FlatStyle = FlatStyle.Flat;
      this.filterButton.Image = Properties.Resources.FilterAktiv_16;
      this.filterButton.Location = new Point(787, 9);
      this.filterButton.Name = @"filterButton";
      this.filterButton.Size = new Size(22, 22);
      this.filterButton.TabIndex = 122;
      this.filterButton.UseVisualStyleBackColor = true;
      this.filterButton.Click += this.FilterButton_Click;
      // 
      // checkboxDescendeant
      // 
      this.checkboxDescendeant.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.checkboxDescendeant.AutoSize = true;
      this.checkboxDescendeant.Checked = true;
      this.checkboxDescendeant.CheckState = CheckState.Checked;
      this.checkboxDescendeant.Location = new Point(603, 11);
      this.checkboxDescendeant.Name = @"checkboxDescendeant";
      this.checkboxDescendeant.Size = new Size(139, 17);
      this.checkboxDescendeant.TabIndex = 131;
      this.checkboxDescendeant.Text = @"Nur Verwandte anzeigen";
      this.checkboxDescendeant.UseVisualStyleBackColor = true;
      this.checkboxDescendeant.CheckedChanged += this.CheckboxDescendeant_CheckedChanged;
      // 
      // ButtonSetFilterIndirect
      // 
      this.ButtonSetFilterIndirect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ButtonSetFilterIndirect.AutoSize = true;
      this.ButtonSetFilterIndirect.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
      this.ButtonSetFilterIndirect.FlatAppearance.BorderSize = 0;
      this.ButtonSetFilterIndirect.FlatStyle = FlatStyle.Flat;
      this.ButtonSetFilterIndirect.Image = Properties.Resources.Heart_16;
      this.ButtonSetFilterIndirect.Location = new Point(756, 9);
      this.ButtonSetFilterIndirect.Name = @"ButtonSetFilterIndirect";
      this.ButtonSetFilterIndirect.Size = new Size(25, 22);
      this.ButtonSetFilterIndirect.TabIndex = 134;
      this.ButtonSetFilterIndirect.UseVisualStyleBackColor = true;
      this.ButtonSetFilterIndirect.Click += this.DialogButton_extraFilterFriends;
      // 
      // ButtonSetFilterIsDirect
      // 
      this.ButtonSetFilterIsDirect.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ButtonSetFilterIsDirect.AutoSize = true;
      this.ButtonSetFilterIsDirect.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
      this.ButtonSetFilterIsDirect.FlatAppearance.BorderSize = 0;
      this.ButtonSetFilterIsDirect.FlatStyle = FlatStyle.Flat;
      this.ButtonSetFilterIsDirect.Image = Properties.Resources.Heart_Grey_16;
      this.ButtonSetFilterIsDirect.Location = new Point(756, 9);
      this.ButtonSetFilterIsDirect.Name = @"ButtonSetFilterIsDirect";
      this.ButtonSetFilterIsDirect.Size = new Size(25, 22);
      this.ButtonSetFilterIsDirect.TabIndex = 135;
      this.ButtonSetFilterIsDirect.UseVisualStyleBackColor = true;
      this.ButtonSetFilterIsDirect.Click += this.DialogButton_extraFilterParents;
      // 
      // ButtonSetFilterFriends
      // 
      this.ButtonSetFilterFriends.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ButtonSetFilterFriends.AutoSize = true;
      this.ButtonSetFilterFriends.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
      this.ButtonSetFilterFriends.FlatAppearance.BorderSize = 0;
      this.ButtonSetFilterFriends.FlatStyle = FlatStyle.Flat;
      this.ButtonSetFilterFriends.Image = Properties.Resources.Friend_16;
      this.ButtonSetFilterFriends.Location = new Point(756, 9);
      this.ButtonSetFilterFriends.Name = @"ButtonSetFilterFriends";
      this.ButtonSetFilterFriends.Size = new Size(25, 22);
      this.ButtonSetFilterFriends.TabIndex = 136;
      this.ButtonSetFilterFriends.UseVisualStyleBackColor = true;
      this.ButtonSetFilterFriends.Click += this.DialogButton_extraFilterConntections;
      // 
      // ButtonSetFilterNotRelated
      // 
      this.ButtonSetFilterNotRelated.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      this.ButtonSetFilterNotRelated.AutoSize = true;
      this.ButtonSetFilterNotRelated.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
      this.ButtonSetFilterNotRelated.FlatAppearance.BorderSize = 0;
      this.ButtonSetFilterNotRelated.FlatStyle = FlatStyle.Flat;
      this.ButtonSetFilterNotRelated.Image = Properties.Resources.NotRelated_16;
      this.ButtonSetFilterNotRelated.Location = new Point(756, 9);
      this.ButtonSetFilterNotRelated.Name = @"ButtonSetFilterNotRelated";
      this.ButtonSetFilterNotRelated.Size = new Size(25, 22);
      this.ButtonSetFilterNotRelated.TabIndex = 137;
      this.ButtonSetFilterNotRelated.UseVisualStyleBackColor = true;
      this.ButtonSetFilterNotRelated.Click += this.DialogButton_extraFilterChildren;
      // 
      // DlgPersonList
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = SystemColors.Control;
      this.ClientSize = new Size(886, 394);
      this.Controls.Add(this.checkboxDescendeant);
      this.Controls.Add(this.plusMinusControl);
      this.Controls.Add(this.buttonExport);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.labelCountCaption);
      this.Controls.Add(this.labelCount);
      this.Controls.Add(this.filterButton);
      this.Controls.Add(this.filterRemovedButton);
      this.Controls.Add(this.ButtonSetFilterFriends);
      this.Controls.Add(this.ButtonSetFilterIsDirect);
      this.Controls.Add(this.ButtonSetFilterIndirect);
      this.Controls.Add(this.ButtonSetFilterNotRelated);
      this.Cursor = Cursors.Default;
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = @"DlgPersonList";
      this.Opacity = 0.95D;
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = @"Personenliste";
      ((ISupportInitialize)this.dataGridViewPersonList).EndInit();
      ((ISupportInitialize)this.personDtoBindingSource).EndInit();
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.ResumeLayout(false);
      this.groupBoxfilterpersonList.ResumeLayout(false);
      this.groupBoxfilterpersonList.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
    #endregion
  }
}
