/*
 * Collects the failures of an import into a family database, shows them and a baptism conflict
 * choice in Windows Forms dialogs, prepares image files for that export and lets the user pick a
 * picture for a location. DatabaseImportReport.Attempt runs each step of the import; a failed step
 * is recorded through Add as a DatabaseImportIssue and the import goes on. ToText turns the report
 * into one text, which DatabaseImportReportDialog either only logs or displays for saving and
 * copying. DatabaseImageTransfer hands its Get method to the Core export calls and deletes its
 * temporary images when disposed. LookupLocation tries several address fields in turn, counts
 * matching pictures and shows a search-options dialog repeatedly until a picture is chosen or the
 * user stops.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
using com.mivenia.core;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.tools;
using com.mivenia.family.service.interfaces;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.service.interfaces;

namespace com.mivenia.family.service.picdb
{
	/// <summary>
	/// One record that could not be imported into the database.
	/// </summary>
	public sealed class DatabaseImportIssue
	{
		/// <summary>
		/// In ToText, Area becomes part of the numbered heading line of the issue and Context the
		/// line printed below it.
		/// </summary>
		public string Area;
		public string Context;
		/// <summary>
		/// Values holds one "column: value" line per value, as built by Add, and Details holds the
		/// full exception text including its stack trace.
		/// </summary>
		public string Values;
		public string Details;
	}

	/// <summary>
	/// Collects the problems that occur while a family is imported into a database. The
	/// import itself is not aborted for such a problem; the missing information is
	/// recorded here and shown to the user afterwards in a dialog.
	/// </summary>
	public sealed class DatabaseImportReport
	{
		/// <summary>
		/// Filled in the order in which Add is called; ToText numbers the issues from 1 in that
		/// same order.
		/// </summary>
		public readonly List<DatabaseImportIssue> Issues = new List<DatabaseImportIssue>();
		/// <summary>Persons selected for the export.</summary>
		public int SelectedPersons;
		/// <summary>Persons which were actually released to the database.</summary>
		public int ImportedPersons;
		/// <summary>The export was cancelled; the database is incomplete and must not be used.</summary>
		public bool Aborted;
		/// <summary>
		/// Set once when the report is created; ToText prints it and the report dialog puts its
		/// date into the proposed file name.
		/// </summary>
		public readonly DateTime Started = DateTime.Now;
		/// <summary>Reports the state of the import to the progress window of the user.</summary>
		public Action<string, int> Progress;
		/// <summary>
		/// The last accepted percent; it never decreases and never exceeds 100.
		/// </summary>
		private int percent;
		private string text;
		/// <summary>
		/// Percent last passed to Progress; starting at -1 makes the first call report even when
		/// its text equals the still unset text.
		/// </summary>
		private int reportPercent = -1;

		/// <summary>
		/// Progress is raised only when the text or the percent changed, so repeated calls with the
		/// same state do not flood the progress window. The percent only grows: with 40 stored, a
		/// call with 30 keeps 40, a call with 120 yields 100, and null keeps 40 while a new text is
		/// still reported.
		/// </summary>
		public void UpdateProgress(string text, int? percent = null)
		{
			this.percent = Math.Max(this.percent, Math.Min(100, percent ?? this.percent));
			if (text == this.text && this.percent == reportPercent)
				return;
			this.text = text;
			reportPercent = this.percent;
			Progress?.Invoke(text, this.percent);
		}

		/// <summary>
		/// Each value is paired with the column name at the same index, or with "Spalte n" where
		/// columns is shorter, and line breaks inside a value become the literal text \r and \n so
		/// that each value stays on one line. Example: columns {"ID","Name"} and values
		/// {"7","A\nB","x"} give "ID: 7", "Name: A\nB" and "Spalte 2: x". A null values array gives
		/// an empty listing; error must not be null, since its ToString is stored.
		/// </summary>
		public void Add(string area, string context, string[] columns, string[] values, Exception error)
		{
			var result = new StringBuilder();
			for (var index = 0; index < (values?.Length ?? 0); index++)
				result.AppendLine((index < columns.Length ? columns[index] : "Spalte " + index) + ": " +
					(values[index] ?? string.Empty).Replace("\r", "\\r").Replace("\n", "\\n"));
			Issues.Add(new DatabaseImportIssue
			{
				Area = area,
				Context = context,
				Values = result.ToString(),
				Details = error.ToString()
			});
		}

		/// <summary>True for those errors which are never caught, like a shortage of memory.</summary>
		internal static bool Fatal(Exception error)
		{
			// Every catch filter in this document uses this test, so these conditions propagate
			// instead of being recorded as an issue or shown in a message box.
			return error is OutOfMemoryException || error is StackOverflowException || error is AccessViolationException;
		}

		/// <summary>
		/// Runs one part of the import and records its problem. The part is skipped as a whole
		/// on failure, but the rest of the import continues.
		/// </summary>
		public bool Attempt(string area, string context, string[] columns, string[] values, Action action)
		{
			// True when the action finished; false tells the caller that the whole part was
			// skipped and its values are now in the report.
			try
			{
				action();
				return true;
			}
			catch (Exception error) when (!Fatal(error))
			{
				Add(area, context, columns, values, error);
				return false;
			}
		}

		/// <summary>
		/// Builds the text naming a person for the Context of an issue: first and last name with
		/// the id, e.g. "First Last [12]", when the id parses as an integer and is a key of
		/// database.Persons. Otherwise, also for a null database or null id, the text carries only
		/// the raw id.
		/// </summary>
		public static string Person(FamilyDatabase database, string id)
		{
			return database == null || !int.TryParse(id, out var identifier)
				|| !database.Persons.TryGetValue(identifier, out var person)
				? "unbekannte Person (ID " + (id ?? string.Empty)
				: person.FirstName + " " + person.LastName + " [" + id + "]";
		}

		/// <summary>
		/// The first two cells of row hold the ids of both persons; a missing cell is treated like
		/// an unknown id, so a short row still yields a text.
		/// </summary>
		public static string Relationship(FamilyDatabase database, string[] row)
		{
			return Person(database, row.Length > 0 ? row[0] : null) + " -> " +
				Person(database, row.Length > 1 ? row[1] : null);
		}

		/// <summary>
		/// The text is used by the dialog, the saved file, the clipboard and the log,
		/// so that all of them contain the same information.
		/// </summary>
		public string ToText()
		{
			// Header block: start time, the selected and transferred person counts and the number
			// of issues.
			var builder = new StringBuilder("DATENBANK-EXPORT PROTOKOLL" + Environment.NewLine);
			builder.AppendLine("Beginn: " + Started.ToString("dd.MM.yyyy HH:mm"));
			builder.AppendLine("Ausgewählte Personen: " + SelectedPersons);
			builder.AppendLine("Übertragene Personen: " + ImportedPersons);
			builder.Append("Hinweise: " + Issues.Count + Environment.NewLine);
			// Exactly one explanation follows; the abort notice takes precedence over the hint
			// about incomplete records, and the success line appears only without abort and
			// without issues.
			if (Aborted)
				builder.AppendLine("Der Export wurde abgebrochen; die Datenbank ist unvollständig und darf nicht verwendet werden.");
			else if (Issues.Count > 0)
			{
				builder.AppendLine("Nachfolgend finden Sie die Datensätze, deren Informationen unvollständig sind oder verloren gegangen sind.");
				builder.AppendLine("Am Ende jeder Zeile stehen die Werte in der gleichen Reihenfolge, wie sie der Export berechnet hat. Um zu sehen, auf welche Person oder Organisation sie sich beziehen, übertragen Sie die Werte in die Spalte „Schlafzimmer“ des entsprechenden Datensatzes in der Datenbank und exportieren Sie erneut.");
			}
			else
				builder.AppendLine("Alle ausgewählten Personen wurden ohne Ausfall übertragen.");
			// The issues are listed in every case, also after an abort. Each one is a blank line,
			// a numbered heading with its area, the context, the value lines, which already end
			// with line breaks, and the exception text.
			for (var index = 0; index < Issues.Count; index++)
			{
				var issue = Issues[index];
				builder.AppendLine();
				builder.AppendLine("--- Hinweis " + (index + 1) + ": " + issue.Area + " ---");
				builder.AppendLine(issue.Context);
				builder.Append(issue.Values);
				builder.AppendLine(issue.Details);
			}
			return builder.ToString();
		}
	}

	/// <summary>
	/// Asks the user whether both baptism entries of a person are kept when they carry
	/// a different note, or only one of them.
	/// </summary>
	internal sealed class DatabaseChristeningConflictDialog : Form
	{
		/// <summary>
		/// Returns true only when the user presses the button that keeps both entries; the
		/// single-entry button, Escape and closing the window give false, and Enter and Escape are
		/// bound to the single-entry button. existingInApplication switches all texts between a
		/// second entry already in the database and a new entry for an existing person.
		/// </summary>
		internal static bool Use(Form owner, string personName, PersonEvent existing, PersonEvent incoming, bool existingInApplication)
		{
			using (var dialog = new DatabaseChristeningConflictDialog())
			{
				dialog.Text = existingInApplication ? "Doppelte Taufeinträge" : "Neuer Taufeintrag";
				// The dialog shows the icon associated with the running assembly's file.
				dialog.Icon = Icon.ExtractAssociatedIcon(typeof(DatabaseChristeningConflictDialog).Assembly.Location);
				dialog.ClientSize = new Size(720, 440);
				dialog.StartPosition = FormStartPosition.CenterParent;
				dialog.MinimizeBox = false;
				dialog.MaximizeBox = false;

				var message = new TextBox
				{
					Multiline = true,
					ReadOnly = true,
					ScrollBars = ScrollBars.Vertical,
					Dock = DockStyle.Fill,
					Text = (existingInApplication
						? "Die Person „" + personName + "“ hat in der Datenbank bereits " +
							"einen Taufeintrag, der aber eine andere Bemerkung trägt."
						: "Die Person „" + personName + "“ trägt noch nicht den folgenden Taufeintrag:") + Environment.NewLine + Environment.NewLine +
						(existingInApplication ? "Bisher in der Datenbank" : "Vorhandene Person") + ":" + Environment.NewLine +
						Describe(existing) + Environment.NewLine + Environment.NewLine + "Wird übertragen:" + Environment.NewLine +
						Describe(incoming)
				};
				// The buttons are laid out left to right in the order added below.
				var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 50, Padding = new Padding(5) };
				var replaceExisting = new Button
				{
					Text = existingInApplication
						? "Jetzt nur die eine Taufe (aktueller Eintrag)"
						: "Jetzt nur diese eine Taufe (neuer Eintrag)",
					AutoSize = true,
					DialogResult = DialogResult.No
				};
				var keepBoth = new Button
				{
					Text = existingInApplication
						? "Jetzt sowohl die bisherige als auch die aktuelle Taufe"
						: "Neben der vorhandenen auch die neue Taufe eintragen",
					AutoSize = true,
					DialogResult = DialogResult.Yes
				};
				buttons.Controls.AddRange(new Control[] { replaceExisting, keepBoth });
				// The Fill-docked text box is added before the bottom panel, so docking places the
				// panel first and the text box takes only the remaining space instead of lying
				// under the buttons.
				dialog.Controls.Add(message);
				dialog.Controls.Add(buttons);
				dialog.AcceptButton = replaceExisting;
				dialog.CancelButton = replaceExisting;
				return dialog.ShowDialog(owner) == DialogResult.Yes;
			}
		}

		/// <summary>
		/// A blank date is shown as unknown; location and note are printed as they are.
		/// </summary>
		private static string Describe(PersonEvent value)
		{
			var dateText = value.EventTime.DateDisplay();
			return "- Datum: " + (string.IsNullOrWhiteSpace(dateText) ? "unbekannt" : dateText) +
				Environment.NewLine + "- Ort: " + value.LocationName +
				Environment.NewLine + "- Bemerkung: " + value.Bemerkung;
		}
	}

	/// <summary>
	/// Shows the protocol of the import. It can be written to a file and copied to
	/// the clipboard.
	/// </summary>
	internal sealed class DatabaseImportReportDialog : Form
	{
		/// <summary>
		/// Without issues and without an abort no dialog appears: the protocol only goes to the log
		/// and OK is returned, so owner may then be null. In every other case an owner is required
		/// and the result of the modal dialog is returned.
		/// </summary>
		internal static DialogResult Show(DatabaseImportReport report, Form owner)
		{
			if (report.Issues.Count == 0 && !report.Aborted)
			{
				LogManager.RecordInformation(typeof(DatabaseImportReport), report.ToText());
				return DialogResult.OK;
			}
			if (owner == null)
				throw new ArgumentNullException(nameof(owner));
			using (var dialog = new DatabaseImportReportDialog(report))
				return dialog.ShowDialog(owner);
		}

		internal DatabaseImportReportDialog(DatabaseImportReport report)
		{
			// The title shows the number of issues.
			Text = "Übertragung in die Datenbank: " + report.Issues.Count + " Hinweise";
			Icon = Icon.ExtractAssociatedIcon(typeof(DatabaseImportReportDialog).Assembly.Location);
			Width = 1050;
			Height = 650;
			StartPosition = FormStartPosition.CenterParent;
			// A monospace font without word wrap keeps each value line on one row, aligned and
			// scrollable both ways.
			var content = new TextBox
			{
				Multiline = true,
				ReadOnly = true,
				WordWrap = false,
				ScrollBars = ScrollBars.Both,
				Dock = DockStyle.Fill,
				Font = new Font(FontFamily.GenericMonospace, 10),
				Text = report.ToText()
			};
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 45 };
			var saveButton = new Button { Text = "Protokoll speichern", AutoSize = true };
			saveButton.Click += (sender, args) =>
			{
				// The proposed file name carries the start date of the import, e.g. a start on the
				// fifth of March gives "...-yyyy-05-03"-style text built with the pattern
				// yyyy-MM-dd.
				using (var dlg = new SaveFileDialog
				{
					Filter = "Protokolldatei|*.txt",
					DefaultExt = "txt",
					FileName = "PixGo-Datenbank-Export-" + report.Started.ToString("yyyy-MM-dd") + ".txt"
				})
				{
					if (dlg.ShowDialog(this) == DialogResult.OK)
					{
						try
						{
							// Writes exactly the displayed text, with a UTF-8 byte order mark; a
							// failed write only shows a message box and leaves the dialog open.
							File.WriteAllText(dlg.FileName, content.Text, new UTF8Encoding(true));
						}
						catch (Exception error) when (!DatabaseImportReport.Fatal(error))
						{
							MessageBox.Show(this, error.Message, "Protokoll nicht gespeichert");
						}
					}
				}
			};
			var copyButton = new Button { Text = "Protokoll in die Zwischenablage kopieren", AutoSize = true };
			copyButton.Click += (sender, args) =>
			{
				try
				{
					// A failing clipboard call is reported in a message box instead of closing the
					// dialog.
					Clipboard.SetText(content.Text);
				}
				catch (Exception error) when (!DatabaseImportReport.Fatal(error))
				{
					MessageBox.Show(this, error.Message, "Protokoll nicht kopiert");
				}
			};
			var closeButton = new Button { Text = "Schließen", AutoSize = true, DialogResult = DialogResult.OK };
			buttons.Controls.AddRange(new Control[] { saveButton, copyButton, closeButton });
			Controls.Add(content);
			Controls.Add(buttons);
			// Escape closes the dialog through the close button with the result OK.
			CancelButton = closeButton;
		}
	}

	/// <summary>
	/// Provides the image files of persons and locations while they are exported to the
	/// image database.
	/// </summary>
	internal sealed class DatabaseImageTransfer : System.IDisposable
	{
		/// <summary>
		/// The picture service resolves a locator to its origin file, frame and rotation.
		/// </summary>
		private readonly IPictureService pictures;
		/// <summary>
		/// Maps each locator to the file handed out for it, so an image asked for again within one
		/// transfer is prepared only once.
		/// </summary>
		private readonly Dictionary<string, string> files = new Dictionary<string, string>();
		/// <summary>
		/// Temporary image files created by Get; Dispose deletes them.
		/// </summary>
		private readonly List<string> temporary = new List<string>();

		internal DatabaseImageTransfer(IPictureService pictures)
		{
			this.pictures = pictures;
		}

		/// <summary>
		/// Returns the path of the image file. A framed or rotated image is first copied to a
		/// temporary file using the framing rectangle and the rotation. The original image is kept.
		/// </summary>
		internal string Get(string locator)
		{
			// A cached locator returns the earlier path without touching the picture service
			// again.
			if (files.TryGetValue(locator, out var cached))
				return cached;
			var origin = pictures.LookupImage(locator);
			// Both a locator without origin and an origin whose file is missing end in
			// FileNotFoundException; the message names the locator and the path, or "-" without
			// origin.
			if (origin == null || !File.Exists(origin.FileName))
				throw new FileNotFoundException("The picture " + locator + " is not present on this computer: " + (origin == null ? "-" : origin.FileName));
			var file = origin.FileName;
			// A copy is needed when a valid frame covers only part of the image or when a rotation
			// is set; otherwise the original path is returned unchanged. Because && binds before
			// ||, a rotation alone is enough, e.g. a full frame with RotationAngle 2 still
			// produces a copy.
			if (origin.Frame != null && origin.Frame.Valid && !origin.Frame.IsFull || origin.RotationAngle != 0)
			{
				// A GUID gives each copy a unique name in the temp folder; it is listed before
				// writing so that Dispose also removes it when Save fails midway.
				file = Path.Combine(Path.GetTempPath(), "PixGoDatabaseExport-" + Guid.NewGuid().ToString("N") + ".png");
				temporary.Add(file);
				using (var source = Image.FromFile(origin.FileName))
				{
					var image = source;
					try
					{
						// Cutting returns a new image, so the rotation and the save below work on
						// the cut copy while the source stays unchanged.
						if (origin.Frame != null && origin.Frame.Valid && !origin.Frame.IsFull)
							image = pictures.CutImageToFrame(source, origin.Frame);
						// RotationAngle counts clockwise quarter turns: 1, 2 and 3 give 90, 180
						// and 270 degrees, any other value keeps the orientation.
						image.RotateFlip(origin.RotationAngle == 1 ? RotateFlipType.Rotate90FlipNone :
							origin.RotationAngle == 2 ? RotateFlipType.Rotate180FlipNone :
							origin.RotationAngle == 3 ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone);
						image.Save(file, ImageFormat.Png);
					}
					finally
					{
						// Only the cut copy is disposed here; the source is released by the
						// enclosing using block.
						if (!ReferenceEquals(image, source))
							image.Dispose();
					}
				}
			}
			// Only a successful result is cached; a locator whose preparation threw is prepared
			// anew on the next call.
			files.Add(locator, file);
			return file;
		}

		/// <summary>
		/// The transfer exists only for one export call: Core receives Get as its way to obtain
		/// image files, and all temporary copies are deleted as soon as the export returns.
		/// </summary>
		internal static bool Export(IPerson person, Location address, List<IPerson> persons, IPictureService pictures)
		{
			using (var transfer = new DatabaseImageTransfer(pictures))
				return Core.ExportPersonToDatabase(person, address, persons, transfer.Get);
		}

		internal static bool Export(Location location, List<Location> blacklist, IPictureService pictures)
		{
			using (var transfer = new DatabaseImageTransfer(pictures))
				return Core.ExportLocationToDatabase(location, blacklist, transfer.Get);
		}

		/// <summary>Registers an image file at the picture service and returns its locator.</summary>
		internal static string Register(IPictureService pictures, string path)
		{
			// The file is registered as a new origin; a null or empty locator is turned into an
			// IOException naming the path.
			var locator = pictures.RegisterOrigin(new PictureOrigin { FileName = path }, false);
			if (string.IsNullOrEmpty(locator))
				throw new IOException("The image could not be registered: " + path);
			return locator;
		}

		/// <summary>
		/// Deletes every temporary copy made by Get; cached paths of original files are left alone.
		/// </summary>
		public void Dispose()
		{
			foreach (var file in temporary)
				File.Delete(file);
		}
	}

	public class LookupLocation : ILookupImages
	{
		/// <summary>
		/// Query templates: $1 is the location name. Without category, $2 to $4 are year, month and
		/// day; with category, $2 is the category and $3 to $5 are year, month and day. The AWO
		/// variants keep only pictures that have no person linked in bild_person.
		/// </summary>
		private const string SQLALLLOCATION = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1'";
		private const string SQLALLOCATIONYEAR = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2";
		private const string SQLALLOCATIONYEARMON = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2 AND xbild.mademon=$3";
		private const string SQLALLLOCATIONYEARMONDAY = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2 AND xbild.mademon=$3 AND xbild.madeday=$4";
		private const string SQLALLLOCATIONAWO = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND (SELECT COUNT(*) FROM bild_person bp WHERE bp.idbild=xbild.id)=0";
		private const string SQLALLLOCATIONYEARAWO = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2 AND (SELECT COUNT(*) FROM bild_person bp WHERE bp.idbild=xbild.id)=0";
		private const string SQLALLLOCATIONYEARMONAWO = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2 AND xbild.mademon=$3 AND (SELECT COUNT(*) FROM bild_person bp WHERE bp.idbild=xbild.id)=0";
		private const string SQLALLLOCATIONYEARMONDAYAWO = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2 AND xbild.mademon=$3 AND xbild.madeday=$4 AND (SELECT COUNT(*) FROM bild_person bp WHERE bp.idbild=xbild.id)=0";
		private const string SQLALLLOCATIONCAT = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id AND K.kat='$2')";
		private const string SQLALLLOCATIONYEARCAT = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$3 AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id AND K.kat='$2')";
		private const string SQLALLLOCATIONYEARMONCAT = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$3 AND xbild.mademon=$4 AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id AND K.kat='$2')";
		private const string SQLALLLOCATIONYEARMONDAYCAT = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$3 AND xbild.mademon=$4 AND xbild.madeday=$5 AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id AND K.kat='$2')";
		private static readonly ILog log = LogManager.GetLogger(typeof(LookupLocation));

		private readonly IMessageService iMessageService;
		private readonly ILocation iLocation;

		/// <summary>
		/// The following fields are shared between SelectImage and UpdateCountsDelegate: the
		/// options dialog calls the delegate, which rewrites location, category, queries and date
		/// parts, and SelectImage then passes them to the light box.
		/// </summary>
		private string categoryString;
		private string locationString;
		private string sqlCmd0;
		private string sqlCmd1;
		private string sqlCmd2;
		/// <summary>
		/// Date parts are either invariant-culture numbers or "****" when no date restriction is
		/// active.
		/// </summary>
		private string day;
		private string month;
		private string year;
		
		public LookupLocation(com.mivenia.family.businessobjects.location.ILocation location, IMessageService messageService)
		{
			using (LogManager.GetTracer(LookupLocation.log))
			{
				this.iLocation = location;
				this.iMessageService = messageService;
			}
		}

		/// <summary>
		/// Searches only for the part before the first comma, trimmed, so "Main Street 5, Town"
		/// searches "Main Street 5". searchFor is set even when nothing is found, letting the
		/// caller list what was tried; true only when the query ran and its result is not zero,
		/// with that number in result.
		/// </summary>
		private static bool TryLocation(string queryLocation, out string searchFor, out uint result)
		{
			using (LogManager.GetTracer(LookupLocation.log))
			{
				searchFor = queryLocation;
				result = 0U;
				if (!string.IsNullOrEmpty(queryLocation))
				{
					if (searchFor.Contains(","))
						searchFor = searchFor.Split(',')[0].Trim();
					if (Core.ExecuteQuery(out result, "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1'", (object)searchFor))
						return result != 0U;
				}
			}
			return false;
		}

		public string SelectImage()
		{
			uint categoryCount = 0;
			string searched = string.Empty;
			using (LogManager.GetTracer(LookupLocation.log))
			{
				// Starts without a date restriction, matching the unrestricted query set below.
				this.day = this.month = this.year = "****";
				this.sqlCmd2 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id AND K.kat='$2')";
				this.sqlCmd1 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND (SELECT COUNT(*) FROM bild_person bp WHERE bp.idbild=xbild.id)=0";
				this.sqlCmd0 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1'";
				categoryCount = 0U;
				// Tries street with house number, then city, then custom name, then country,
				// stopping at the first term with pictures; locationString then holds that term
				// and locationCount its number. searched collects each term that failed, for the
				// message below.
				if (!LookupLocation.TryLocation(this.iLocation.StreetHnr, out this.locationString, out uint locationCount))
				{
					searched = this.locationString;
					if (!LookupLocation.TryLocation(this.iLocation.City, out this.locationString, out locationCount))
					{
						searched = searched + "," + this.locationString;
						if (!LookupLocation.TryLocation(this.iLocation.CustomName, out this.locationString, out locationCount))
						{
							searched = searched + "," + this.locationString;
							if (!LookupLocation.TryLocation(this.iLocation.Country, out this.locationString, out locationCount))
							{
								searched = searched + "," + this.locationString;
								LookupLocation.log.Info((object)"Location found: Locked as null");
							}
						}
					}
				}
				// Nothing found for any field: the message lists the searched terms and no picture
				// is returned.
				if (locationCount == 0U)
				{
					this.iMessageService.ShowInfoBoxPlain(this.iMessageService.ResourceManager.GetLabel("LoopupLocationNoLocationCaption"), this.iMessageService.ResourceManager.GetLabel("LoopupLocationNoLocationInformation") + " " + searched);
					return string.Empty;
				}
				// The number of pictures for the chosen term is read again and passed to the
				// options dialog as the total.
				if (!Core.ExecuteQuery(out uint queryCount, "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1'", (object)this.locationString))
				{
					LookupLocation.log.Error((object)"Error in executing sql query");
					return string.Empty;
				}
				this.categoryString = string.Empty;
				// The first category whose name matches one of the person or family words,
				// ignoring case, is used to count the location's pictures in that category;
				// without such a category categoryCount stays 0.
				foreach (string category in Core.AllCategories)
				{
					if (category.Equals("PERSON", StringComparison.CurrentCultureIgnoreCase) || category.Equals("PERSONEN", StringComparison.CurrentCultureIgnoreCase) || category.Equals("FAMILIE", StringComparison.CurrentCultureIgnoreCase) || category.Equals("FAMILY", StringComparison.CurrentCultureIgnoreCase) || category.Equals("FAMILIA", StringComparison.CurrentCultureIgnoreCase))
					{
						this.categoryString = category;
						break;
					}
				}
				if (!string.IsNullOrEmpty(this.categoryString) && !Core.ExecuteQuery(out categoryCount, "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id AND K.kat='$2')", (object)this.locationString, (object)this.categoryString))
				{
					LookupLocation.log.Error((object)"Error in executing sql query");
					return string.Empty;
				}
				string resultPath = string.Empty;
				// With more than one picture the options dialog is shown until a picture is
				// picked: 0 and 4 leave without a result, 1 to 3 open the light box with the all,
				// no-person or category query as last set by UpdateCountsDelegate. An empty choice
				// in the light box, or any other return value, shows the dialog again.
				if (locationCount > 1U)
				{
					do
					{
						switch (com.mivenia.family.dialog.anwendungsdialog.common.ImageSearchOptions.SelectSearchOption(com.mivenia.family.dialog.anwendungsdialog.common.ImageSearchOptions.Mode.LookupLocation, this.iMessageService.ResourceManager, new com.mivenia.family.dialog.anwendungsdialog.common.UpdateCountsDelegate(this.UpdateCountsDelegate), this.locationString, this.categoryString, string.Empty, locationCount, queryCount, categoryCount, 0U))
						{
							case 0:
								return string.Empty;
							case 1:
								resultPath = com.mivenia.family.dialog.anwendungsdialog.lightbox.DlgLightBox.SelectSingleImage(this.sqlCmd0, (object)this.locationString, (object)this.year, (object)this.month, (object)this.day);
								break;
							case 2:
								resultPath = com.mivenia.family.dialog.anwendungsdialog.lightbox.DlgLightBox.SelectSingleImage(this.sqlCmd1, (object)this.locationString, (object)this.year, (object)this.month, (object)this.day);
								break;
							case 3:
								resultPath = com.mivenia.family.dialog.anwendungsdialog.lightbox.DlgLightBox.SelectSingleImage(this.sqlCmd2, (object)this.locationString, (object)this.categoryString, (object)this.year, (object)this.month, (object)this.day);
								break;
							case 4:
								return string.Empty;
						}
					}
					while (string.IsNullOrEmpty(resultPath));
				}
				else
					resultPath = com.mivenia.family.dialog.anwendungsdialog.lightbox.DlgLightBox.SelectSingleImage("SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1'", (object)this.locationString);
				if (string.IsNullOrEmpty(resultPath))
					return string.Empty;
				// The chosen picture id is translated into a path; a path that is empty or missing
				// on disk yields an empty result.
				string imagePath = Core.GetImagePath(resultPath);
				return string.IsNullOrEmpty(imagePath) || !File.Exists(imagePath) ? string.Empty : imagePath;
			}
		}

		/// <summary>
		/// Called by the options dialog when the user changes location, category or date. The query
		/// set follows how much of the date is given: year, month and day; year and month; or year
		/// only, e.g. year 1990 with month 0 picks the year queries. A restriction without a year
		/// leaves all three queries empty. Each count stays 0 unless its query succeeds, and
		/// numberOfImagesForDateOnly is always returned as 0.
		/// </summary>
		private void UpdateCountsDelegate(bool restrictDate, string parameter1, string parameter2, int day, int month, int year, out uint numberOfImagesForDateOnly, out uint numberOfImagesForLocation, out uint numberOfImagesForSingleLocation, out uint numberOfImagesForLocationWithCategory)
		{
			using (LogManager.GetTracer(LookupLocation.log))
			{
				this.sqlCmd0 = string.Empty;
				this.sqlCmd1 = string.Empty;
				this.sqlCmd2 = string.Empty;
				numberOfImagesForDateOnly = 0U;
				numberOfImagesForLocation = 0U;
				numberOfImagesForSingleLocation = 0U;
				numberOfImagesForLocationWithCategory = 0U;
				this.locationString = parameter1;
				this.categoryString = parameter2;
				if (restrictDate)
				{
					if (year > 0 && month > 0 && day > 0)
					{
						this.sqlCmd0 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2 AND xbild.mademon=$3 AND xbild.madeday=$4";
						this.sqlCmd1 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2 AND xbild.mademon=$3 AND xbild.madeday=$4 AND (SELECT COUNT(*) FROM bild_person bp WHERE bp.idbild=xbild.id)=0";
						this.sqlCmd2 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$3 AND xbild.mademon=$4 AND xbild.madeday=$5 AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id AND K.kat='$2')";
					}
					else if (year > 0 && month > 0)
					{
						this.sqlCmd0 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2 AND xbild.mademon=$3";
						this.sqlCmd1 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2 AND xbild.mademon=$3 AND (SELECT COUNT(*) FROM bild_person bp WHERE bp.idbild=xbild.id)=0";
						this.sqlCmd2 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$3 AND xbild.mademon=$4 AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id AND K.kat='$2')";
					}
					else if (year > 0)
					{
						this.sqlCmd0 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2";
						this.sqlCmd1 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$2 AND (SELECT COUNT(*) FROM bild_person bp WHERE bp.idbild=xbild.id)=0";
						this.sqlCmd2 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND xbild.madeyear=$3 AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id AND K.kat='$2')";
					}
					// Stored as invariant-culture text so the numbers placed into the queries
					// never use local digits or separators.
					this.day = day.ToString((IFormatProvider)CultureInfo.InvariantCulture);
					this.month = month.ToString((IFormatProvider)CultureInfo.InvariantCulture);
					this.year = year.ToString((IFormatProvider)CultureInfo.InvariantCulture);
				}
				else
				{
					// Without restriction the date parts return to "****" and the location-only
					// queries are used.
					this.day = this.month = this.year = "****";
					this.sqlCmd0 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1'";
					this.sqlCmd1 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND (SELECT COUNT(*) FROM bild_person bp WHERE bp.idbild=xbild.id)=0";
					this.sqlCmd2 = "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1' AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id AND K.kat='$2')";
				}
				uint count;
				if (Core.ExecuteQuery(out count, this.sqlCmd0, (object)this.locationString, (object)this.year, (object)this.month, (object)this.day))
					numberOfImagesForLocation = count;
				if (Core.ExecuteQuery(out count, this.sqlCmd1, (object)this.locationString, (object)this.year, (object)this.month, (object)this.day))
					numberOfImagesForSingleLocation = count;
				// The category query runs only when a category is set, with the category as its
				// second argument to match $2 in the category templates.
				if (!string.IsNullOrEmpty(this.categoryString) && Core.ExecuteQuery(out count, this.sqlCmd2, (object)this.locationString, (object)this.categoryString, (object)this.year, (object)this.month, (object)this.day))
					numberOfImagesForLocationWithCategory = count;
			}
		}

		/// <summary>
		/// Checks the custom name, or the city when the custom name is empty; unlike SelectImage
		/// there is no fallback to street or country and no cut at a comma.
		/// </summary>
		public bool Any()
		{
			using (LogManager.GetTracer(LookupLocation.log))
			{
				uint result;
				return Core.ExecuteQuery(out result, "SELECT BildID FROM bild_ort bo, ort o WHERE BildID=bo.idbild AND bo.idort=o.id AND o.ort='$1'", (object)(string.IsNullOrEmpty(this.iLocation.CustomName) ? this.iLocation.City : this.iLocation.CustomName)) && result != 0U;
			}
		}

		/// <summary>
		/// True when the location has a custom name or, failing that, a city, i.e. when Any has a
		/// term to search for.
		/// </summary>
		public bool Relevance()
		{
			using (LogManager.GetTracer(LookupLocation.log))
				return !string.IsNullOrEmpty(string.IsNullOrEmpty(this.iLocation.CustomName) ? this.iLocation.City : this.iLocation.CustomName);
		}
	}
}
