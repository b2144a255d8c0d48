/*
 * Lets the user count and browse pictures that lie in a square around a fixed center, optionally
 * narrowed by up to three filter lists. Perform builds the dialog, shows it through an
 * InfoPanelPopup, and returns the last statement, its arguments, the count and the radius. Each
 * refresh runs one report per filter list, counting pictures per value under the other two
 * filters, then rebuilds the count statement from the current selections. The combo boxes, the
 * four lookup dictionaries, _radius and the cached _query/_arguments/_countImages are state shared
 * by all of these steps. The combo change handlers are detached while lists are rebuilt, so that
 * filling a list does not start a refresh.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using com.mivenia.core;
using com.mivenia.framework.gui.controls;
using com.mivenia.framework.gui.controls.helper;
using com.mivenia.framework.gui.dialog;
using com.mivenia.framework.gui.dialog.bausteine;
using com.mivenia.framework.common.logging;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.dialog.anwendungsdialog.lightbox;

namespace com.mivenia.family.dialog.anwendungsdialog.location
{
	/// <summary>
	/// A modal dialog driven only through the static Perform method. Its private constructor needs
	/// the center, and the object initializer in Perform supplies the radius and labels before the
	/// Load event runs the first queries.
	/// </summary>
	public class DlgRadiusSearch : SimpleDialog
	{
		#region Member

		/// <summary>
		/// Radius in kilometers used when the passed location has no Range, so the first search
		/// spans 50 km around the center.
		/// </summary>
		private const double _DEFAULT_EXTENSION = 50.0;

		public const int MaximumNumberOfResults = 500;

		private const string _NO_VALUE = "---";

		private const char _SEPARATOR = '|';

		/// <summary>
		/// Put in front of a negative coordinate without its minus sign, so the value does not look
		/// like a switch of the query tool and still reads as the negative number in the statement.
		/// </summary>
		private const string _NOT_NUMERIC_PREFIX = "0-";

		/// <summary>
		/// Client key passed with every ControlState vote this dialog casts, for button enablement,
		/// visibility and the filter boxes.
		/// </summary>
		private const string _STATE_CLIENT_STARTUP = "DlgRadiusSearch";

		#region Resource keys
		/// <summary>
		/// Keys looked up through ResourceManager.GetLabel in _OnLoad, Perform and
		/// _UpdateResultState. The MESSAGE_RADIUSSEARCH pair and INFOPANEL_RADIUSSEARCH go to
		/// InfoPanelPopup, and HELPTOPIC_RADIUSSEARCH to ShowOnlineHelp.
		/// </summary>
		private const string DLG_RESULT_PERFORM = "DLG_RESULT_PERFORM";
		private const string DLG_RESULT_PERFORM_HELP = "DLG_RESULT_PERFORM_HELP";
		private const string DLG_RADIUSSEARCH_VALUE_HELP = "DLG_RADIUSSEARCH_VALUE_HELP";
		private const string BUTTON_PERFORM = "BUTTON_PERFORM";
		private const string BUTTON_PERFORM_HELP = "BUTTON_PERFORM_HELP";
		private const string BUTTON_CANCEL = "BUTTON_CANCEL";
		private const string BUTTON_CANCEL_HELP = "BUTTON_CANCEL_HELP";
		private const string MESSAGE_RESULTS_INITIAL = "MESSAGE_RESULTS_INITIAL";
		private const string MESSAGE_RESULTS = "MESSAGE_RESULTS";
		private const string MESSAGE_NORESULT = "MESSAGE_NORESULT";
		private const string MESSAGE_RADIUSSEARCH = "MESSAGE_RADIUSSEARCH";
		private const string MESSAGE_RADIUSSARCH_HELP = "MESSAGE_RADIUSSARCH_HELP";
		private const string INFOPANEL_RADIUSSEARCH = "INFOPANEL_RADIUSSEARCH";
		private const string HELPTOPIC_RADIUSSEARCH = "RadiusSearch";
		#endregion

		#region Report statements for the filter lists
		/// <summary>
		/// Each report lists the values of one filter list with the number of pictures in the area
		/// ($1 latitude, $2 longitude, $3 radius in degrees) under the other filters from $4 on.
		/// The keyword list holds categories, the person list keywords and the period list the
		/// first name and name of persons, as in the search statements above.
		/// </summary>
		private const string _AREA = " AND bo.idort = og.idort AND (og.center_lat >= $1-$3 AND og.center_lat <= $1+$3) AND (og.center_lng >= $2-$3 AND og.center_lng <= $2+$3)";
		/// <summary>
		/// Join fragments that tie a picture to its categories, keywords or persons. Each begins
		/// with AND so it can follow a WHERE clause directly.
		/// </summary>
		private const string _JOIN_KATEGORIE = " AND bo.idbild = bk.idbild AND bk.idkat = k.id";
		private const string _JOIN_WORT = " AND bo.idbild = bw.idbild AND bw.idwort = w.id";
		private const string _JOIN_PERSON = " AND bo.idbild = bp.idbild AND bp.idpers = p.id";
		/// <summary>
		/// Shared head of the three category reports. It yields one row per category with the count
		/// of distinct pictures, which becomes column 0 and column 1 of the report result.
		/// </summary>
		private const string _KEYWORD_SELECT = "SELECT k.kat, COUNT(DISTINCT bo.idbild) FROM bild_ort bo, ort_geo og, bild_kategorie bk, kategorie k";
		/// <summary>
		/// "WHERE 1=1" lets the AND-prefixed joins and area test follow with no filter of their
		/// own. The arguments are only $1 to $3.
		/// </summary>
		private const string _KEYWORD_UNFILTERED = _KEYWORD_SELECT + " WHERE 1=1" + _JOIN_KATEGORIE + _AREA + " GROUP BY k.kat";
		/// <summary>
		/// Used when only the keyword list (_personBox) is set: $4 is that keyword.
		/// </summary>
		private const string _KEYWORD_FROM_PERSON = _KEYWORD_SELECT + ", bild_wort bw, schlagwort w WHERE w.wort = '$4'" + _JOIN_WORT + _JOIN_KATEGORIE + _AREA + " GROUP BY k.kat";
		/// <summary>
		/// Used when only the person list (_yearRangeBox) is set: $4 and $5 are the first name and
		/// name split from the stored pair.
		/// </summary>
		private const string _KEYWORD_FROM_RANGE = _KEYWORD_SELECT + ", bild_person bp, person p WHERE p.vorname = '$4' AND p.name = '$5'" + _JOIN_PERSON + _JOIN_KATEGORIE + _AREA + " GROUP BY k.kat";
		/// <summary>
		/// Both other filters set: $4 is the keyword, $5 and $6 the person's first name and name.
		/// This order matches the arguments added in _UpdateKeywordCombo.
		/// </summary>
		private const string _KEYWORD_FROM_RANGE_AND_PERSON = _KEYWORD_SELECT + ", bild_wort bw, schlagwort w, bild_person bp, person p WHERE w.wort = '$4' AND p.vorname = '$5' AND p.name = '$6'" + _JOIN_WORT + _JOIN_PERSON + _JOIN_KATEGORIE + _AREA + " GROUP BY k.kat";
		/// <summary>
		/// Head of the keyword reports, which fill _personBox. The filter variants below follow the
		/// same pattern as the category reports, with the category in place of the keyword.
		/// </summary>
		private const string _PERSON_SELECT = "SELECT w.wort, COUNT(DISTINCT bo.idbild) FROM bild_ort bo, ort_geo og, bild_wort bw, schlagwort w";
		private const string _PERSON_UNFILTERED = _PERSON_SELECT + " WHERE 1=1" + _JOIN_WORT + _AREA + " GROUP BY w.wort";
		private const string _PERSON_FROM_KEYWORD = _PERSON_SELECT + ", bild_kategorie bk, kategorie k WHERE k.kat = '$4'" + _JOIN_KATEGORIE + _JOIN_WORT + _AREA + " GROUP BY w.wort";
		private const string _PERSON_FROM_RANGE = _PERSON_SELECT + ", bild_person bp, person p WHERE p.vorname = '$4' AND p.name = '$5'" + _JOIN_PERSON + _JOIN_WORT + _AREA + " GROUP BY w.wort";
		private const string _PERSON_FROM_RANGE_AND_KEYWORD = _PERSON_SELECT + ", bild_kategorie bk, kategorie k, bild_person bp, person p WHERE k.kat = '$4' AND p.vorname = '$5' AND p.name = '$6'" + _JOIN_KATEGORIE + _JOIN_PERSON + _JOIN_WORT + _AREA + " GROUP BY w.wort";
		/// <summary>
		/// Head of the person reports, which fill _yearRangeBox. They have three columns (first
		/// name, name, count), so ExecuteQueryReport is asked for 3 columns there.
		/// </summary>
		private const string _YEARRANGE_SELECT = "SELECT p.vorname, p.name, COUNT(DISTINCT bo.idbild) FROM bild_ort bo, ort_geo og, bild_person bp, person p";
		private const string _YEARRANGE_UNFILTERED = _YEARRANGE_SELECT + " WHERE 1=1" + _JOIN_PERSON + _AREA + " GROUP BY p.vorname, p.name";
		private const string _YEARRANGE_FROM_KEYWORD = _YEARRANGE_SELECT + ", bild_kategorie bk, kategorie k WHERE k.kat = '$4'" + _JOIN_KATEGORIE + _JOIN_PERSON + _AREA + " GROUP BY p.vorname, p.name";
		private const string _YEARRANGE_FROM_PERSON = _YEARRANGE_SELECT + ", bild_wort bw, schlagwort w WHERE w.wort = '$4'" + _JOIN_WORT + _JOIN_PERSON + _AREA + " GROUP BY p.vorname, p.name";
		/// <summary>
		/// Here $4 is the keyword and $5 the category, which is why _UpdateRangeCombo adds
		/// _personBox.Text before _keywordBox.Text.
		/// </summary>
		private const string _YEARRANGE_FROM_KEYWORD_AND_PERSON = _YEARRANGE_SELECT + ", bild_wort bw, schlagwort w, bild_kategorie bk, kategorie k WHERE w.wort = '$4' AND k.kat = '$5'" + _JOIN_WORT + _JOIN_KATEGORIE + _JOIN_PERSON + _AREA + " GROUP BY p.vorname, p.name";
		#endregion

		/// <summary>
		/// Center of the search, fixed at construction and read by the latitude and longitude
		/// strings on every query.
		/// </summary>
		readonly GeoCoordinate _center;
		/// <summary>
		/// Search radius. Perform sets it, and _OnRadiusValidating replaces it whenever the text
		/// box parses. Queries use it in degrees and the text box shows it in kilometers.
		/// </summary>
		Distance _radius;
		/// <summary>
		/// Arguments and statement of the last count, written by CountImages. Perform hands them
		/// back, so they reflect the last refresh rather than any later change that did not trigger
		/// one.
		/// </summary>
		object[] _arguments;
		string _query;
		/// <summary>
		/// Picture count of the last CountImages run, returned by Perform.
		/// </summary>
		uint _countImages;

		/// <summary>
		/// Set by the Perform and Cancel button handlers before Close, so that _OnClosing keeps
		/// their DialogResult. Any other way of closing forces Cancel.
		/// </summary>
		bool _immediateClose = false;

		#region Cached Query Results mapping box entries to actual key values 

		/// <summary>
		/// Counts per entry of _keywordBox (categories), filled by _UpdateKeywordCombo and read to
		/// show _keywordNum.
		/// </summary>
		readonly Dictionary<string, int> _id2KeywordCombiDictionary = new Dictionary<string, int>();

		/// <summary>
		/// Counts per entry of _yearRangeBox (the "first name name" display text), filled by
		/// _UpdateRangeCombo and shown in _yearRangeNum.
		/// </summary>
		readonly Dictionary<string, int> _id2CategoryCombiDictionary = new Dictionary<string, int>();

		/// <summary>
		/// Counts per entry of _personBox (keywords), filled by _UpdatePersonCombo and shown in
		/// _personNum.
		/// </summary>
		readonly Dictionary<string, int> _id2YearRangeCombiDictionary = new Dictionary<string, int>();

		/// <summary>
		/// Maps each person entry's display text "first name name" to "first name|name". Every
		/// statement builder splits this value at '|' to get the two name arguments, so a name
		/// containing a space still splits correctly.
		/// </summary>
		readonly Dictionary<string, string> _yearRange2StartEndCombiDictionary = new Dictionary<string, string>();

		#endregion

		#region SQL Statements

		/// <summary>
		/// Picture ids whose place center lies within $3 degrees of ($1, $2), combined by UNION
		/// with pictures whose own coordinates fall in the same square. The area is a square in
		/// degrees, not a circle.
		/// </summary>
		private const string _RADIUSSEARCH_NOFILTER = @"SELECT BildID FROM bild_ort bo, ort_geo og WHERE BildID = bo.idbild AND bo.idort = og.idort AND (og.center_lat >= $1-$3 AND og.center_lat <= $1+$3) AND (og.center_lng >= $2-$3 AND og.center_lng <= $2+$3) UNION SELECT u.id, z.id,0 FROM USER u, bild z, bild_geo bg WHERE u.login = user AND z.id = bg.idbild AND (bg.lat >= $1-$3 AND bg.lat <= $1+$3) AND (bg.lng >= $2-$3 AND bg.lng <= $2+$3)";
		/// <summary>
		/// Adds the person filter to both halves of the UNION: $4 is the first name and $5 the
		/// name.
		/// </summary>
		private const string _RADIUSSEARCH_PERSON = @"SELECT BildID FROM bild_ort bo, ort_geo og, bild_person bp, person p WHERE BildID = bo.idbild AND bo.idort = og.idort AND bp.idbild = BildID AND bp.idpers = p.id AND p.vorname = '$4' AND p.name = '$5' AND (og.center_lat >= $1-$3 AND og.center_lat <= $1+$3) AND (og.center_lng >= $2-$3 AND og.center_lng <= $2+$3) UNION SELECT u.id, z.id,0 FROM USER u, bild z, bild_geo bg, bild_person bp2, person p2 WHERE u.login = user AND z.id = bg.idbild AND (bg.lat >= $1-$3 AND bg.lat <= $1+$3) AND (bg.lng >= $2-$3 AND bg.lng <= $2+$3) AND bp2.idbild = z.id AND bp2.idpers = p2.id AND p2.vorname = '$4' AND p2.name = '$5'";
		private const string _RADIUSSEARCH_KEYWORD = @"SELECT BildID FROM bild_ort bo, ort_geo og, bild_wort bw, schlagwort w WHERE BildID = bo.idbild AND bo.idort = og.idort AND BildID = bw.idbild AND bw.idwort = w.id AND w.wort = '$4' AND (og.center_lat >= $1-$3 AND og.center_lat <= $1+$3) AND (og.center_lng >= $2-$3 AND og.center_lng <= $2+$3) UNION SELECT u.id, z.id,0 FROM USER u, bild z, bild_geo bg, bild_wort bw2, schlagwort w2 WHERE u.login = user AND z.id = bg.idbild AND (bg.lat >= $1-$3 AND bg.lat <= $1+$3) AND (bg.lng >= $2-$3 AND bg.lng <= $2+$3) AND z.id = bw2.idbild AND bw2.idwort = w2.id AND w2.wort = '$4'";
		/// <summary>
		/// Keyword in $4, person first name and name in $5 and $6. The argument order in
		/// _BuildQuery must follow this numbering.
		/// </summary>
		private const string _RADIUSSEARCH_KEYWORD_PERSON = @"SELECT BildID FROM bild_ort bo, ort_geo og, bild_wort bw, schlagwort w, bild_person bp, person p WHERE BildID = bo.idbild AND bo.idort = og.idort AND BildID = bw.idbild AND bw.idwort = w.id AND w.wort = '$4' AND BildID = bp.idbild AND bp.idpers = p.id AND p.vorname = '$5' AND p.name = '$6' AND (og.center_lat >= $1-$3 AND og.center_lat <= $1+$3) AND (og.center_lng >= $2-$3 AND og.center_lng <= $2+$3) UNION SELECT u.id, z.id,0 FROM USER u, bild z, bild_geo bg, bild_wort bw2, schlagwort w2, bild_person bp2, person p2 WHERE u.login = user AND z.id = bg.idbild AND (bg.lat >= $1-$3 AND bg.lat <= $1+$3) AND (bg.lng >= $2-$3 AND bg.lng <= $2+$3) AND z.id = bw2.idbild AND bw2.idwort = w2.id AND w2.wort = '$4' AND z.id = bp2.idbild AND bp2.idpers = p2.id AND p2.vorname = '$5' AND p2.name = '$6'";
		private const string _RADIUSSEARCH_KATEGORIE = @"SELECT BildID FROM bild_ort bo, ort_geo og, bild_kategorie bk, kategorie k WHERE BildID = bo.idbild AND bo.idort = og.idort AND BildID = bk.idbild AND bk.idkat = k.id AND k.kat = '$4' AND (og.center_lat >= $1-$3 AND og.center_lat <= $1+$3) AND (og.center_lng >= $2-$3 AND og.center_lng <= $2+$3) UNION SELECT u.id, z.id,0 FROM USER u, bild z, bild_geo bg, bild_kategorie bk2, kategorie k2 WHERE u.login = user AND z.id = bg.idbild AND (bg.lat >= $1-$3 AND bg.lat <= $1+$3) AND (bg.lng >= $2-$3 AND bg.lng <= $2+$3) AND z.id = bk2.idbild AND bk2.idkat = k2.id AND k2.kat = '$4'";
		private const string _RADIUSSEARCH_KATEGORIE_PERSON = @"SELECT BildID FROM bild_ort bo, ort_geo og, bild_kategorie bk, kategorie k, bild_person bp, person p WHERE BildID = bo.idbild AND bo.idort = og.idort AND BildID = bk.idbild AND bk.idkat = k.id AND k.kat = '$4' AND BildID = bp.idbild AND bp.idpers = p.id AND p.vorname = '$5' AND p.name = '$6' AND (og.center_lat >= $1-$3 AND og.center_lat <= $1+$3) AND (og.center_lng >= $2-$3 AND og.center_lng <= $2+$3) UNION SELECT u.id, z.id,0 FROM USER u, bild z, bild_geo bg, bild_kategorie bk2, kategorie k2, bild_person bp2, person p2 WHERE u.login = user AND z.id = bg.idbild AND (bg.lat >= $1-$3 AND bg.lat <= $1+$3) AND (bg.lng >= $2-$3 AND bg.lng <= $2+$3) AND z.id = bk2.idbild AND bk2.idkat = k2.id AND k2.kat = '$4' AND z.id = bp2.idbild AND bp2.idpers = p2.id AND p2.vorname = '$5' AND p2.name = '$6'";
		private const string _RADIUSSEARCH_KATEGORIE_KEYWORD = @"SELECT BildID FROM bild_ort bo, ort_geo og, bild_kategorie bk, kategorie k, bild_wort bw, schlagwort w WHERE BildID = bo.idbild AND bo.idort = og.idort AND BildID = bk.idbild AND bk.idkat = k.id AND k.kat = '$4' AND BildID = bw.idbild AND bw.idwort = w.id AND w.wort = '$5' AND (og.center_lat >= $1-$3 AND og.center_lat <= $1+$3) AND (og.center_lng >= $2-$3 AND og.center_lng <= $2+$3) UNION SELECT u.id, z.id,0 FROM USER u, bild z, bild_geo bg, bild_kategorie bk2, kategorie k2, bild_wort bw2, schlagwort w2 WHERE u.login = user AND z.id = bg.idbild AND (bg.lat >= $1-$3 AND bg.lat <= $1+$3) AND (bg.lng >= $2-$3 AND bg.lng <= $2+$3) AND z.id = bk2.idbild AND bk2.idkat = k2.id AND k2.kat = '$4' AND z.id = bw2.idbild AND bw2.idwort = w2.id AND w2.wort = '$5'";
		/// <summary>
		/// All three filters: category $4, keyword $5, first name $6, name $7. This is the longest
		/// argument list _BuildQuery produces, at seven entries.
		/// </summary>
		private const string _RADIUSSEARCH_KATEGORIE_KEYWORD_PERSON = @"SELECT BildID FROM bild_ort bo, ort_geo og, bild_kategorie bk, kategorie k, bild_wort bw, schlagwort w, bild_person bp, person p WHERE BildID = bo.idbild AND bo.idort = og.idort AND BildID = bk.idbild AND bk.idkat = k.id AND k.kat = '$4' AND BildID = bw.idbild AND bw.idwort = w.id AND w.wort = '$5' AND BildID = bp.idbild AND bp.idpers = p.id AND p.vorname = '$6' AND p.name = '$7' AND (og.center_lat >= $1-$3 AND og.center_lat <= $1+$3) AND (og.center_lng >= $2-$3 AND og.center_lng <= $2+$3) UNION SELECT u.id, z.id,0 FROM USER u, bild z, bild_geo bg, bild_kategorie bk2, kategorie k2, bild_wort bw2, schlagwort w2, bild_person bp2, person p2 WHERE u.login = user AND z.id = bg.idbild AND (bg.lat >= $1-$3 AND bg.lat <= $1+$3) AND (bg.lng >= $2-$3 AND bg.lng <= $2+$3) AND z.id = bk2.idbild AND bk2.idkat = k2.id AND k2.kat = '$4' AND z.id = bw2.idbild AND bw2.idwort = w2.id AND w2.wort = '$5' AND z.id = bp2.idbild AND bp2.idpers = p2.id AND p2.vorname = '$6' AND p2.name = '$7'";

		#endregion

		#endregion

		#region Construction and Destruction

		#region Construction
		/// <summary>
		/// Builds the controls and leaves the result buttons in their no-result state. Queries wait
		/// for Load, because the radius is only set afterwards by the object initializer in
		/// Perform.
		/// </summary>
		DlgRadiusSearch(GeoCoordinate centerCoordinate)
		{
			using ( LogManager.GetTracer( _log ) )
			{
				// Stored first, since the property getters used by every query read it.
				_center = centerCoordinate;

				// Controls must exist before _InitializeUIValues votes on _performButton and
				// _resultsButton.
				_InitializeComponents();
				_InitializeUIValues( false );

				// Both handlers are attached once per dialog instance.
				Closing += _OnClosing;
				Load += _OnLoad;
			}
		}
		#endregion

		#region Event Handler

		#region _OnClosing
		/// <summary>
		/// Any close that did not come from the Perform or Cancel buttons, such as the window's
		/// close box, ends with DialogResult.Cancel.
		/// </summary>
		void _OnClosing( object sender, System.ComponentModel.CancelEventArgs e )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				// The flag is only set by the two button handlers, so their result stays as they
				// set it.
				if ( ! _immediateClose )
				{
					DialogResult = DialogResult.Cancel;
				}
			}
		}
		#endregion

		#region _OnLoad
		/// <summary>
		/// Runs after Perform's initializer, so _radius and the center labels are already set when
		/// the first queries run.
		/// </summary>
		void _OnLoad( object sender, EventArgs e )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				_centerCoordinateValue.Text = _center.ToString();
				_performButton.Text = ResourceManager.GetLabel( DLG_RESULT_PERFORM );
				_resultsButton.Text = ResourceManager.GetLabel( BUTTON_PERFORM );
				_cancelButton.Text = ResourceManager.GetLabel( BUTTON_CANCEL );

				ControlHelper.HelpText( _performButton, ResourceManager.GetLabel( DLG_RESULT_PERFORM_HELP ) );
				ControlHelper.HelpText( _cancelButton, ResourceManager.GetLabel( BUTTON_CANCEL_HELP ) );
				ControlHelper.HelpText( _radiusValue, ResourceManager.GetLabel( DLG_RADIUSSEARCH_VALUE_HELP ) );
				ControlHelper.HelpText( _resultsButton, ResourceManager.GetLabel( BUTTON_PERFORM_HELP ) );

				// Fills all three filter lists and the first count for the initial radius with
				// every filter cleared.
				_UpdateAllResultCombos();

				// Once typing in the radius box stops, _OnFinishedTyping parses the radius and
				// refreshes everything. Activating it only after the first refresh keeps that
				// refresh from running twice.
				var typingIndicator = new FinishedTypingIndicator( _radiusValue );
				typingIndicator.FinishedTyping += _OnFinishedTyping;
				typingIndicator.Active = true;
			}
		}
		#endregion

		#endregion

		#endregion

		#region Extension Helper

		/// <summary>
		/// Builds the dialog for the location's center and shows it inside an InfoPanelPopup. It
		/// returns Cancel unless the popup reports OK, and otherwise returns the cached statement,
		/// arguments, count and radius.
		/// </summary>
		public static RadiusSearch Perform( Location center )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				// The object initializer runs after the constructor but before Load. The radius is
				// half the location's range extension: for example, a 20 km extension gives a 10
				// km radius. Without a range it is _DEFAULT_EXTENSION kilometers.
				var dlg = new DlgRadiusSearch( center.CenterCoordinate )
				          {
										_centerLocationValue = { Text = center.GeocodedName },
										_centerAddressValue = { Text = center.Name },
					          _resultText = { Text = ResourceManager.GetLabel( MESSAGE_RESULTS_INITIAL ) },
					          _radius = center.Range == null ? Distance.FromKilometers( _DEFAULT_EXTENSION ) : center.Range.Extension / 2,
				          };

				// Writes the chosen radius into the text box before showing, so the first parse in
				// _OnFinishedTyping or Validating sees a valid number.
				dlg._UpdateRadiusUI();

				// The dialog is shown as the content of this popup, and the popup's ShowDialog
				// result decides the outcome.
				var infopanel = new InfoPanelPopup( dlg, MESSAGE_RADIUSSEARCH, MESSAGE_RADIUSSARCH_HELP, INFOPANEL_RADIUSSEARCH );

				// A cancelled popup returns only the result, without statement, count or radius.
				if ( infopanel.ShowDialog() != DialogResult.OK )
				{
					return new RadiusSearch { Result = DialogResult.Cancel };
				}

				// Values come from the last _UpdateResultState refresh, which has run at least
				// once during Load.
				return new RadiusSearch
				       {
					       Result = DialogResult.OK,
					       CountImages = dlg._countImages,
					       Arguments = dlg._arguments,
					       Query = dlg._query,
								 Radius = dlg._radius
				       };
			}
		}

		#endregion
		/// <summary>
		/// A getter with side effects: it rebuilds _query and _arguments from the current
		/// selections, runs the count through Core and caches the count in _countImages.
		/// </summary>
		private uint CountImages
		{
			get
			{
				var queryarguments = new List<object>();
				// The list is cleared and filled by _BuildQuery, whose return value picks the
				// statement that fits the filters.
				_query = _BuildQuery( queryarguments );
				_arguments = queryarguments.ToArray();

				uint count;
				// Only the out count is used here. The cached statement and arguments are what
				// Perform later returns.
				Core.RadiusImageSearch( true, out count, _query, _arguments );
				_countImages = count;

				return _countImages;
			}
		}

		#region Query Arguments as String

		/// <summary>
		/// Latitude as the statement text for $1. A negative value is written as "0-" plus its
		/// digits. For example, if LatitudeAsString gives "-33.5", the result is "0-33.5", which
		/// the statement still evaluates as -33.5.
		/// </summary>
		string LatitudeAsString
		{
			get
			{
				if ( _center.Latitude < 0 )
				{
					// Replace turns the minus into a space and Trim removes it, leaving only the
					// digits after the prefix.
					return _NOT_NUMERIC_PREFIX + _center.LatitudeAsString.Replace( '-', ' ' ).Trim();
				}

				return _center.LatitudeAsString;
			}
		}

		string LongitudeAsString
		{
			get
			{
				if ( _center.Longitude < 0 )
				{
					return _NOT_NUMERIC_PREFIX + _center.LongitudeAsString.Replace( '-', ' ' ).Trim();
				}

				return _center.LongitudeAsString;
			}
		}

		/// <summary>
		/// The radius in degrees, substituted for $3, so the square spans center ±radius on both
		/// axes.
		/// </summary>
		string RadiusAsString { get { return _radius.DegreesAsString; } }

		#endregion

		/// <summary>
		/// Switches the result buttons on or off. With results, the show-results button becomes
		/// visible and the default button, and perform is enabled. Without results, Enter falls
		/// back to cancel.
		/// </summary>
		void _InitializeUIValues( bool resultsAvailable )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				// Votes rather than direct Enabled/Visible assignments, so ControlState combines
				// them with other votes under the same client key.
				ControlState.Enablement.Vote( _STATE_CLIENT_STARTUP, _performButton, resultsAvailable );
				ControlState.Visibility.Vote( _STATE_CLIENT_STARTUP, _resultsButton, resultsAvailable );

				// The cast to IButtonControl gives both branches of the conditional a common type.
				AcceptButton = resultsAvailable ? (IButtonControl) _resultsButton : (IButtonControl) _cancelButton;

				if ( resultsAvailable )
					_resultsButton.Focus();
			}
		}

		/// <summary>
		/// Shows the radius in kilometers with two decimals in the current culture. For example, 50
		/// km appears as "50.00" under an English culture.
		/// </summary>
		void _UpdateRadiusUI()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				_radiusValue.Text = string.Format( "{0:n2}", _radius.Kilometers );
			}
		}

		#region Help

		/// <summary>
		/// Help is always available. In simulation mode it only reports that, without opening the
		/// topic.
		/// </summary>
		public override bool RequestHelp( bool simulation )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				if ( ! simulation )
					ShowOnlineHelp( HELPTOPIC_RADIUSSEARCH );

				return true;
			}
		}

		#endregion

		#region Query Generation

		/// <summary>
		/// Clears the arguments, adds latitude, longitude and radius as $1 to $3, then picks one of
		/// eight statements by which of the three boxes are clear. The filter values are then
		/// appended in the order category, keyword, first name, name to match $4 onward. For
		/// example, with category and person set, the list is [lat, lng, radius, category, first
		/// name, name] for _RADIUSSEARCH_KATEGORIE_PERSON.
		/// </summary>
		string _BuildQuery( ICollection<object> arguments )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				// Both callers pass a fresh list, but clearing keeps the first three positions
				// correct for any reused list.
				arguments.Clear(); // Ensure the argument container is empty;
				arguments.Add( LatitudeAsString );
				arguments.Add( LongitudeAsString );
				arguments.Add( RadiusAsString );

				// No filters: only the area test applies.
				if ( _IsClear( _keywordBox ) && _IsClear( _personBox ) && _IsClear( _yearRangeBox ) )
				{
					return _RADIUSSEARCH_NOFILTER;
				}

				// Only a person is chosen. The box text is a display string, so the two name parts
				// come from the stored "first name|name" value. The lookup needs the box text to
				// be a dictionary key, which holds because _UpdateRangeCombo adds an item only
				// after storing its pair.
				if ( _IsClear( _keywordBox ) && _IsClear( _personBox ) && ! _IsClear( _yearRangeBox ) )
				{
					string[] namevaluestrings = _yearRange2StartEndCombiDictionary[ _yearRangeBox.Text ].Split( new[] { '|' } );

					arguments.Add( namevaluestrings[ 0 ] ); // p.vorname
					arguments.Add( namevaluestrings[ 1 ] ); // p.name
					return _RADIUSSEARCH_PERSON;
				}

				if ( _IsClear( _keywordBox ) && ! _IsClear( _personBox ) && _IsClear( _yearRangeBox ) )
				{
					arguments.Add( _personBox.Text ); // w.wort
					return _RADIUSSEARCH_KEYWORD;
				}

				if ( _IsClear( _keywordBox ) && ! _IsClear( _personBox ) && ! _IsClear( _yearRangeBox ) )
				{
					arguments.Add( _personBox.Text ); // w.wort

					string[] namevaluestrings = _yearRange2StartEndCombiDictionary[ _yearRangeBox.Text ].Split( new[] { '|' } );
					arguments.Add( namevaluestrings[ 0 ] ); // p.vorname
					arguments.Add( namevaluestrings[ 1 ] ); // p.name
					return _RADIUSSEARCH_KEYWORD_PERSON;
				}

				if ( ! _IsClear( _keywordBox ) && _IsClear( _personBox ) && _IsClear( _yearRangeBox ) )
				{
					arguments.Add( _keywordBox.Text ); // k.kat
					return _RADIUSSEARCH_KATEGORIE;
				}

				if ( ! _IsClear( _keywordBox ) && _IsClear( _personBox ) && ! _IsClear( _yearRangeBox ) )
				{
					arguments.Add( _keywordBox.Text ); // k.kat

					string[] namevaluestrings = _yearRange2StartEndCombiDictionary[ _yearRangeBox.Text ].Split( new[] { '|' } );
					arguments.Add( namevaluestrings[ 0 ] ); // p.vorname
					arguments.Add( namevaluestrings[ 1 ] ); // p.name
					return _RADIUSSEARCH_KATEGORIE_PERSON;
				}

				if ( ! _IsClear( _keywordBox ) && ! _IsClear( _personBox ) && _IsClear( _yearRangeBox ) )
				{
					arguments.Add( _keywordBox.Text ); // k.kat
					arguments.Add( _personBox.Text ); // w.wort
					return _RADIUSSEARCH_KATEGORIE_KEYWORD;
				}

				// All three filters set: the arguments grow to seven entries for $1 to $7.
				if ( ! _IsClear( _keywordBox ) && ! _IsClear( _personBox ) && ! _IsClear( _yearRangeBox ) )
				{
					arguments.Add( _keywordBox.Text ); // k.kat
					arguments.Add( _personBox.Text ); // w.wort

					string[] namevaluestrings = _yearRange2StartEndCombiDictionary[ _yearRangeBox.Text ].Split( new[] { '|' } );
					arguments.Add( namevaluestrings[ 0 ] ); // p.vorname
					arguments.Add( namevaluestrings[ 1 ] ); // p.name
					return _RADIUSSEARCH_KATEGORIE_KEYWORD_PERSON;
				}

				_log.Error( "Unexprected combination of query arguments for radius search" );
				return _RADIUSSEARCH_NOFILTER;
			}
		}

		/// <summary>
		/// Leaves the box holding only "---", selected, which _IsClear treats as no filter.
		/// </summary>
		static void _ResetComboBox( ComboBox box )
		{
			box.Items.Clear();
			box.Items.Add( _NO_VALUE );
			box.Text = _NO_VALUE;
		}

		/// <summary>
		/// A box counts as unset when it is empty or shows "---".
		/// </summary>
		static bool _IsClear( Control box )
		{
			return string.IsNullOrEmpty( box.Text ) || box.Text == _NO_VALUE;
		}

		#endregion

		#region _UpdateKeywordCombo
		/// <summary>
		/// Refreshes the category list (_keywordBox) with counts under the keyword and person
		/// filters. The current choice is kept if it is still offered, and otherwise the box falls
		/// back to "---".
		/// </summary>
		void _UpdateKeywordCombo()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				// The unfiltered report is the default, and the three ifs below are mutually
				// exclusive, so at most one replaces it.
				string query = _KEYWORD_UNFILTERED;

				var queryargs = new List<object> { LatitudeAsString, LongitudeAsString, RadiusAsString };

				// Only the keyword set: the report counts categories among pictures with that
				// keyword.
				if ( ! _IsClear( _personBox ) && _IsClear( _yearRangeBox ) )
				{
					query = _KEYWORD_FROM_PERSON;
					queryargs.Add( _personBox.Text );
				}

				if ( _IsClear( _personBox ) && ! _IsClear( _yearRangeBox ) )
				{
					query = _KEYWORD_FROM_RANGE;
					string[] namevaluestrings = _yearRange2StartEndCombiDictionary[ _yearRangeBox.Text ].Split( new[] { '|' } );
					queryargs.Add( namevaluestrings[ 0 ] );
					queryargs.Add( namevaluestrings[ 1 ] );
				}

				// Keyword and person both set: $4 is the keyword and $5/$6 the name parts,
				// matching _KEYWORD_FROM_RANGE_AND_PERSON.
				if ( ! _IsClear( _personBox ) && ! _IsClear( _yearRangeBox ) )
				{
					query = _KEYWORD_FROM_RANGE_AND_PERSON;
					queryargs.Add( _personBox.Text );
					string[] namevaluestrings = _yearRange2StartEndCombiDictionary[ _yearRangeBox.Text ].Split( new[] { '|' } );
					queryargs.Add( namevaluestrings[ 0 ] );
					queryargs.Add( namevaluestrings[ 1 ] );
				}

				// Read before the reset below overwrites the text with "---".
				string preselection = _keywordBox.Text;

				// Detached so that clearing items and setting Text do not raise
				// SelectedIndexChanged and start a nested refresh.
				_UnrefAllComboChanged();

				_ResetComboBox( _keywordBox );
				_id2KeywordCombiDictionary.Clear();

				// The result is a list per column: results[0] holds the texts and results[1] the
				// counts as strings. A null or differently shaped result leaves only "---" in the
				// box.
				List<List<string>> results = Core.ExecuteQueryReport( 2, query, queryargs.ToArray() );

				// Both columns are indexed by the length of column 0, so every row is expected to
				// have a count.
				if ( results != null && results.Count == 2 )
				{
					int length = results[ 0 ].Count();

					for ( int index = 0; index < length; index++ )
					{
						string text = results[ 0 ][ index ];
						int value;

						// Rows whose count is not an integer are skipped entirely, so their text
						// is neither mapped nor offered.
						if ( ! int.TryParse( results[ 1 ][ index ], out value ) )
							continue;

						// A repeated text overwrites the earlier count, and the Contains check
						// below keeps the box free of duplicates.
						_id2KeywordCombiDictionary[ text ] = value;

						if ( ! _keywordBox.Items.Contains( text ) )
							_keywordBox.Items.Add( text );
					}
				}

				// Restores the choice only if it is still offered. If the new filters remove it,
				// the box stays at "---" and that filter is dropped. A restored entry shows its
				// count in _keywordNum.
				if ( _keywordBox.Items.Contains( preselection ) )
				{
					_keywordBox.Text = preselection;

					if ( ! _IsClear( _keywordBox ) )
						_keywordNum.Text = _id2KeywordCombiDictionary[ _keywordBox.Text ].ToString(CultureInfo.InvariantCulture);
				}

				ControlState.Enablement.Vote( _STATE_CLIENT_STARTUP, _keywordBox, _keywordBox.Items.Count > 0 );

				_RefAllComboChanged();
			}
		}
		#endregion

		#region _UpdatePersonCombo
		/// <summary>
		/// Same steps as _UpdateKeywordCombo, for the keyword list in _personBox, filtered by
		/// category and person. Counts go to _id2YearRangeCombiDictionary and _personNum.
		/// </summary>
		void _UpdatePersonCombo()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				string query = _PERSON_UNFILTERED;

				var queryargs = new List<object> { LatitudeAsString, LongitudeAsString, RadiusAsString };

				if ( ! _IsClear( _keywordBox ) && _IsClear( _yearRangeBox ) )
				{
					query = _PERSON_FROM_KEYWORD;
					queryargs.Add( _keywordBox.Text );
				}

				if ( _IsClear( _keywordBox ) && ! _IsClear( _yearRangeBox ) )
				{
					query = _PERSON_FROM_RANGE;
					string[] namevaluestrings = _yearRange2StartEndCombiDictionary[ _yearRangeBox.Text ].Split( new[] { '|' } );
					queryargs.Add( namevaluestrings[ 0 ] );
					queryargs.Add( namevaluestrings[ 1 ] );
				}

				if ( ! _IsClear( _keywordBox ) && ! _IsClear( _yearRangeBox ) )
				{
					query = _PERSON_FROM_RANGE_AND_KEYWORD;
					queryargs.Add( _keywordBox.Text );
					string[] namevaluestrings = _yearRange2StartEndCombiDictionary[ _yearRangeBox.Text ].Split( new[] { '|' } );
					queryargs.Add( namevaluestrings[ 0 ] );
					queryargs.Add( namevaluestrings[ 1 ] );
				}

				string preselection = _personBox.Text;

				_UnrefAllComboChanged();

				_ResetComboBox( _personBox );
				_id2YearRangeCombiDictionary.Clear();

				// Two columns: keyword text and picture count.
				List<List<string>> results = Core.ExecuteQueryReport( 2, query, queryargs.ToArray() );

				if ( results != null && results.Count == 2 )
				{
					int length = results[ 0 ].Count();

					for ( int index = 0; index < length; index++ )
					{
						string text = results[ 0 ][ index ];
						int value;

						if ( ! int.TryParse( results[ 1 ][ index ], out value ) )
							continue;

						_id2YearRangeCombiDictionary[ text ] = value;

						if ( ! _personBox.Items.Contains( text ) )
							_personBox.Items.Add( text );
					}
				}

				if ( _personBox.Items.Contains( preselection ) )
				{
					_personBox.Text = preselection;

					if ( ! _IsClear( _personBox ) )
						_personNum.Text = _id2YearRangeCombiDictionary[ _personBox.Text ].ToString(CultureInfo.InvariantCulture);
				}

				ControlState.Enablement.Vote( _STATE_CLIENT_STARTUP, _personBox, _personBox.Items.Count > 0 );

				_RefAllComboChanged();
			}
		}
		#endregion

		#region _UpdateRangeCombo
		/// <summary>
		/// Same steps for the person list in _yearRangeBox, filtered by category and keyword. Its
		/// report has three columns, and each entry is shown as "first name name" while the two
		/// parts are kept separately for later statements.
		/// </summary>
		void _UpdateRangeCombo()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				string query = _YEARRANGE_UNFILTERED;

				var queryargs = new List<object> { LatitudeAsString, LongitudeAsString, RadiusAsString };

				if ( ! _IsClear( _keywordBox ) && _IsClear( _personBox ) )
				{
					query = _YEARRANGE_FROM_KEYWORD;
					queryargs.Add( _keywordBox.Text );
				}
				
				if ( _IsClear( _keywordBox ) && ! _IsClear( _personBox ) )
				{
					query = _YEARRANGE_FROM_PERSON;
					queryargs.Add( _personBox.Text );
				}

				// Both set: the keyword is added before the category because the report uses $4
				// for the keyword and $5 for the category.
				if ( ! _IsClear( _keywordBox ) && ! _IsClear( _personBox ) )
				{
					query = _YEARRANGE_FROM_KEYWORD_AND_PERSON;
					queryargs.Add( _personBox.Text );
					queryargs.Add( _keywordBox.Text );
				}

				string preselection = _yearRangeBox.Text;

				_UnrefAllComboChanged();

				// Both dictionaries for this box are cleared with it, so stale names cannot be
				// looked up by a later _BuildQuery.
				_ResetComboBox( _yearRangeBox );
				_id2CategoryCombiDictionary.Clear();
				_yearRange2StartEndCombiDictionary.Clear();

				// Three columns: first name, name and count.
				List<List<string>> results = Core.ExecuteQueryReport( 3, query, queryargs.ToArray() );

				if ( results != null && results.Count == 3 )
				{
					int length = results[ 0 ].Count();

					for ( int index = 0; index < length; index++ )
					{
						string startText = results[ 0 ][ index ];
						string endText = results[ 1 ][ index ];
						// Display text with the parts joined by a space. For example, first name
						// "Anna" and name "Berg" give "Anna Berg", stored as "Anna|Berg".
						string combiText = startText + ' ' + endText;

						// Stored before the count check, so a row with an unparsable count still
						// has a pair but no box item.
						_yearRange2StartEndCombiDictionary[ combiText ] = startText + '|' + endText;

						int value;

						// Skipped rows are not added to the box, so the box can only show texts
						// that have both a pair and a count.
						if ( ! int.TryParse( results[ 2 ][ index ], out value ) )
							continue;

						_id2CategoryCombiDictionary[ combiText ] = value;

						if ( ! _yearRangeBox.Items.Contains( combiText ) )
							_yearRangeBox.Items.Add( combiText );
					}
				}

				if ( _yearRangeBox.Items.Contains( preselection ) )
				{
					_yearRangeBox.Text = preselection;

					if ( ! _IsClear( _yearRangeBox ) )
						_yearRangeNum.Text = _id2CategoryCombiDictionary[ _yearRangeBox.Text ].ToString(CultureInfo.InvariantCulture);
				}

				ControlState.Enablement.Vote( _STATE_CLIENT_STARTUP, _yearRangeBox, _yearRangeBox.Items.Count > 0 );

				_RefAllComboChanged();
			}
		}
		#endregion

		#region _UnrefComboChangedEventHandler
		/// <summary>
		/// Removing a handler that is not attached has no effect, so this may run any number of
		/// times.
		/// </summary>
		void _UnrefAllComboChanged()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				_keywordBox.SelectedIndexChanged -= _OnComboIndexChanged;
				_personBox.SelectedIndexChanged -= _OnComboIndexChanged;
				_yearRangeBox.SelectedIndexChanged -= _OnComboIndexChanged;
			}
		}
		#endregion

		#region _RefComboChangedEventHandler
		/// <summary>
		/// Removes first, so each box holds the handler exactly once even after repeated calls.
		/// </summary>
		void _RefAllComboChanged()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				// Guards against a second subscription, which would run every refresh twice per
				// selection change.
				_UnrefAllComboChanged();
				_keywordBox.SelectedIndexChanged += _OnComboIndexChanged;
				_personBox.SelectedIndexChanged += _OnComboIndexChanged;
				_yearRangeBox.SelectedIndexChanged += _OnComboIndexChanged;
			}
		}
		#endregion

		#region _UpdateReset
		/// <summary>
		/// Shows the reset button while any filter is set. Clicking it runs _OnRadiusReset, which
		/// clears all three filters.
		/// </summary>
		void _UpdateReset()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				ControlState.Visibility.Vote( _STATE_CLIENT_STARTUP, _reset,
							!_IsClear( _keywordBox ) || !_IsClear( _personBox ) || !_IsClear( _yearRangeBox ) );
			}
		}
		#endregion

		#region Query Handling

		#region _UpdateResultState
		/// <summary>
		/// Counts pictures for the current selections and updates the result text and buttons. It
		/// then blanks the three per-list counts, which the combo refreshes and
		/// _OnComboIndexChanged set again as needed.
		/// </summary>
		void _UpdateResultState()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				// Reading the property also refreshes _query, _arguments and _countImages.
				uint count = CountImages;

				_resultText.Text = count > 0 ? string.Format( ResourceManager.GetLabel( MESSAGE_RESULTS ), count ) : ResourceManager.GetLabel( MESSAGE_NORESULT );

				// Any result enables perform and shows the results button. Zero results disable
				// them again.
				_InitializeUIValues( count != 0 );

				// The reference comparison matches only when _BuildQuery returned the no-filter
				// constant, so _countImagesValue keeps showing the unfiltered total for the area
				// while filters are active.
				if ( _query == _RADIUSSEARCH_NOFILTER )
				{
					_countImagesValue.Text = count.ToString(CultureInfo.InvariantCulture);
				}

				// Cleared here. When this runs before the combo refreshes, those refreshes restore
				// the count of each set box.
				_keywordNum.Text = "";
				_personNum.Text = "";
				_yearRangeNum.Text = "";
			}
		}
		#endregion

		#region _UpdateResultsForAllCombos
		/// <summary>
		/// Full refresh after the radius changes or on reset. Clearing all three boxes first means
		/// every preselection is "---", so all filters are dropped before the lists are requeried.
		/// </summary>
		void _UpdateAllResultCombos()
		{
			using ( LogManager.GetTracer( _log ) )
			{
				using ( Suspender.ShowSandTimer( this ) )
				{
					// Kept detached across the whole sequence, because each _UpdateXCombo
					// reattaches at its end and the resets here must not fire the handler.
					_UnrefAllComboChanged();
					_ResetComboBox( _keywordBox );
					_ResetComboBox( _personBox );
					_ResetComboBox( _yearRangeBox );
					_UpdateKeywordCombo();
					_UpdatePersonCombo();
					_UpdateRangeCombo();
					_UpdateReset();
					// Runs after the lists are rebuilt, so the count uses the cleared filters and
					// blanks the per-list counts.
					_UpdateResultState();
					_RefAllComboChanged();
				}
			}
		}
		#endregion

		#endregion
		
		#region Events

		/// <summary>
		/// After any filter choice, it recounts, refreshes the three lists under the new filters
		/// and updates the reset button. Only the count of the list that changed stays visible.
		/// </summary>
		void _OnComboIndexChanged( object sender, EventArgs e )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				using ( Suspender.ShowSandTimer( this ) )
				{
					// Counts first with the selection as chosen, then refreshes the lists, which
					// restore each set box's count label.
					_UpdateResultState();
					_UpdateKeywordCombo();
					_UpdatePersonCombo();
					_UpdateRangeCombo();
					_UpdateReset();

					// For example, choosing a category with 12 pictures leaves 12 in _keywordNum
					// and blanks the keyword and person counts. Clearing a box to "---" blanks
					// nothing extra.
					if ( sender == _keywordBox && !_IsClear( _keywordBox ) )
					{
						_personNum.Text = "";
						_yearRangeNum.Text = "";
					}

					if ( sender == _personBox && !_IsClear( _personBox ) )
					{
						_keywordNum.Text = "";
						_yearRangeNum.Text = "";
					}

					if ( sender == _yearRangeBox && !_IsClear( _yearRangeBox ) )
					{
						_keywordNum.Text = "";
						_personNum.Text = "";
					}
				}
			}
		}

		/// <summary>
		/// Sets the flag first, so _OnClosing does not replace OK with Cancel.
		/// </summary>
		void _OnPerformClicked( object sender, EventArgs e )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				// Must come before Close, which raises Closing synchronously.
				_immediateClose = true;
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Ends with Cancel through the same flagged path as the perform button.
		/// </summary>
		void _OnCancelClicked( object sender, EventArgs e )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				_immediateClose = true;
				DialogResult = DialogResult.Cancel;
				Close();
			}
		}

		/// <summary>
		/// Builds a fresh statement and argument list from the current selections, without touching
		/// the cached ones, and shows the matching pictures in the light box.
		/// </summary>
		void _OnResultsClicked( object sender, EventArgs e )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				var queryResultArguments = new List<object>();
				// The local list is separate from _arguments, so showing results does not change
				// what Perform returns.
				string queryResult = _BuildQuery( queryResultArguments );

				DlgLightBox.ShowQueryResultInLightBox( queryResult, queryResultArguments.ToArray() );
			}
		}

		/// <summary>
		/// Parses the radius text as kilometers in the current culture. A parsable value replaces
		/// _radius, and anything else keeps the old radius. The text box is then rewritten from
		/// _radius, so invalid input reverts. For example, "abc" after 50 km shows "50.00" again.
		/// </summary>
		void _OnRadiusValidating(CancelEventArgs e)
		{
			using (LogManager.GetTracer(_log))
			{
				double radiusValue;

				// Only a successful parse changes _radius. Zero and negative values are accepted
				// as they stand.
				if (double.TryParse(_radiusValue.Text, out radiusValue))
				{
					_radius = Distance.FromKilometers(radiusValue);
				}
				else
				{
					// Cancelling the Validating event keeps focus in the text box. The typing
					// indicator passes null, so there is nothing to cancel in that case.
					if (e != null) e.Cancel = true;
				}

				// Also normalizes valid input to two decimals, for example "12.5" becomes "12.50".
				_UpdateRadiusUI();
			}
		}

		/// <summary>
		/// Validating event of the radius box, passed on to the shared parser.
		/// </summary>
		void _OnRadiusValidating( object sender, CancelEventArgs e )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				_OnRadiusValidating( e );
			}
		}

		/// <summary>
		/// Click of the reset button: drops every filter and requeries for the current radius.
		/// </summary>
		void _OnRadiusReset( object sender, EventArgs e )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				_UpdateAllResultCombos();
			}
		}

		/// <summary>
		/// Fires after the user stops typing in the radius box. It parses the radius, then rebuilds
		/// all lists and the count, which also drops every filter.
		/// </summary>
		void _OnFinishedTyping( object sender, EventArgs e )
		{
			using ( LogManager.GetTracer( _log ) )
			{
				// A null argument marks the call as coming from outside a Validating event.
				_OnRadiusValidating( null );
				_UpdateAllResultCombos();
			}
		}
		#endregion

		#region Cleanup
		/// <summary>
		/// Disposes the components container when disposing is set and the container exists, then
		/// hands on to the base dialog.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Form/Controller Component Management

		#region _InitializeComponents
		/// <summary>
		/// Creates and places all controls and wires the button, reset and radius Validating
		/// handlers. The combo change handlers are left to _RefAllComboChanged.
		/// </summary>
		void _InitializeComponents()
		{
			var resources = new com.mivenia.framework.gui.Properties.PlaceholderResourceManager( typeof(DlgRadiusSearch) );
			this._centerAddress = new System.Windows.Forms.Label();
			this._centerName = new System.Windows.Forms.Label();
			this._centerLocation = new System.Windows.Forms.Label();
			this._centerLocationValue = new System.Windows.Forms.Label();
			this._centerAddressValue = new System.Windows.Forms.Label();
			this._centerCoordinateValue = new System.Windows.Forms.Label();
			this._group = new System.Windows.Forms.GroupBox();
			this._centerSection = new System.Windows.Forms.GroupBox();
			this._countImagesValue = new System.Windows.Forms.Label();
			this._countImagesLabel = new System.Windows.Forms.Label();
			this._reset = new FramelessImageButton();
			this._yearRangeStart = new System.Windows.Forms.Label();
			this._yearRangeNum = new System.Windows.Forms.Label();
			this._personNum = new System.Windows.Forms.Label();
			this._keywordNum = new System.Windows.Forms.Label();
			this._yearRangeBox = new System.Windows.Forms.ComboBox();
			this._yearRangeLabel = new System.Windows.Forms.Label();
			this._personBox = new System.Windows.Forms.ComboBox();
			this._keywordBox = new System.Windows.Forms.ComboBox();
			this._keywordLabel = new System.Windows.Forms.Label();
			this._radiusValue = new System.Windows.Forms.TextBox();
			this._radiusLabel = new System.Windows.Forms.Label();
			this._personLabel = new System.Windows.Forms.Label();
			this._performButton = new System.Windows.Forms.Button();
			this._cancelButton = new System.Windows.Forms.Button();
			this._resultSection = new System.Windows.Forms.GroupBox();
			this._resultText = new System.Windows.Forms.Label();
			this._resultsButton = new System.Windows.Forms.Button();
			// Layout is suspended while children are added and resumed at the end, so the form
			// lays out once.
			this._group.SuspendLayout();
			this._centerSection.SuspendLayout();
			this._resultSection.SuspendLayout();
			this.SuspendLayout();
			// 
			// _centerAddress
			// 
			this._centerAddress.AutoSize = true;
			this._centerAddress.Location = new System.Drawing.Point(11, 48);
			this._centerAddress.Name = "_centerAddress";
			this._centerAddress.Size = new System.Drawing.Size(63, 13);
			this._centerAddress.TabIndex = 28;
			this._centerAddress.Text = "_centerAddress";
			// 
			// _centerName
			// 
			this._centerName.AutoSize = true;
			this._centerName.Location = new System.Drawing.Point(11, 22);
			this._centerName.Name = "_centerName";
			this._centerName.Size = new System.Drawing.Size(35, 13);
			this._centerName.TabIndex = 27;
			this._centerName.Text = "Name";
			// 
			// _centerLocation
			// 
			this._centerLocation.AutoSize = true;
			this._centerLocation.Location = new System.Drawing.Point(11, 35);
			this._centerLocation.Name = "_centerLocation";
			this._centerLocation.Size = new System.Drawing.Size(64, 13);
			this._centerLocation.TabIndex = 26;
			this._centerLocation.Text = "_centerLocation";
			// 
			// _centerLocationValue
			// 
			this._centerLocationValue.AutoSize = true;
			this._centerLocationValue.Location = new System.Drawing.Point(88, 48);
			this._centerLocationValue.Name = "_centerLocationValue";
			this._centerLocationValue.Size = new System.Drawing.Size(16, 13);
			this._centerLocationValue.TabIndex = 25;
			this._centerLocationValue.Text = "---";
			// 
			// _centerAddressValue
			// 
			this._centerAddressValue.AutoSize = true;
			this._centerAddressValue.Location = new System.Drawing.Point(88, 22);
			this._centerAddressValue.Name = "_centerAddressValue";
			this._centerAddressValue.Size = new System.Drawing.Size(16, 13);
			this._centerAddressValue.TabIndex = 24;
			this._centerAddressValue.Text = "---";
			// 
			// _centerCoordinateValue
			// 
			this._centerCoordinateValue.AutoSize = true;
			this._centerCoordinateValue.Location = new System.Drawing.Point(88, 35);
			this._centerCoordinateValue.Name = "_centerCoordinateValue";
			this._centerCoordinateValue.Size = new System.Drawing.Size(16, 13);
			this._centerCoordinateValue.TabIndex = 23;
			this._centerCoordinateValue.Text = "---";
			// 
			// _group
			// 
			this._group.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._group.Controls.Add(this._centerLocationValue);
			this._group.Controls.Add(this._centerAddress);
			this._group.Controls.Add(this._centerCoordinateValue);
			this._group.Controls.Add(this._centerName);
			this._group.Controls.Add(this._centerAddressValue);
			this._group.Controls.Add(this._centerLocation);
			this._group.Location = new System.Drawing.Point(10, 12);
			this._group.Name = "_group";
			this._group.Size = new System.Drawing.Size(449, 72);
			this._group.TabIndex = 29;
			this._group.TabStop = false;
			this._group.Text = "Search for images around center of location";
			// 
			// _centerSection
			// 
			this._centerSection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._centerSection.Controls.Add(this._countImagesValue);
			this._centerSection.Controls.Add(this._countImagesLabel);
			this._centerSection.Controls.Add(this._reset);
			this._centerSection.Controls.Add(this._yearRangeStart);
			this._centerSection.Controls.Add(this._yearRangeNum);
			this._centerSection.Controls.Add(this._personNum);
			this._centerSection.Controls.Add(this._keywordNum);
			this._centerSection.Controls.Add(this._yearRangeBox);
			this._centerSection.Controls.Add(this._yearRangeLabel);
			this._centerSection.Controls.Add(this._personBox);
			this._centerSection.Controls.Add(this._keywordBox);
			this._centerSection.Controls.Add(this._keywordLabel);
			this._centerSection.Controls.Add(this._radiusValue);
			this._centerSection.Controls.Add(this._radiusLabel);
			this._centerSection.Controls.Add(this._personLabel);
			this._centerSection.Location = new System.Drawing.Point(10, 90);
			this._centerSection.Name = "_centerSection";
			this._centerSection.Size = new System.Drawing.Size(449, 149);
			this._centerSection.TabIndex = 30;
			this._centerSection.TabStop = false;
			this._centerSection.Text = "Uncheck or leave blank to skip criteria";
			// 
			// _countImagesValue
			// 
			this._countImagesValue.AutoSize = true;
			this._countImagesValue.Location = new System.Drawing.Point(372, 40);
			this._countImagesValue.Name = "_countImagesValue";
			this._countImagesValue.Size = new System.Drawing.Size(16, 13);
			this._countImagesValue.TabIndex = 120;
			this._countImagesValue.Text = "---";
			this._countImagesValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _countImagesLabel
			// 
			this._countImagesLabel.AutoSize = true;
			this._countImagesLabel.Location = new System.Drawing.Point(219, 40);
			this._countImagesLabel.Name = "_countImagesLabel";
			this._countImagesLabel.Size = new System.Drawing.Size(21, 13);
			this._countImagesLabel.TabIndex = 119;
			this._countImagesLabel.Text = "# 0";
			// 
			// _reset
			// 
			this._reset.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._reset.AutoSize = true;
			this._reset.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this._reset.FlatAppearance.BorderSize = 0;
			this._reset.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._reset.Image = global::com.mivenia.family.Properties.Resources.Undo_16;
			this._reset.Location = new System.Drawing.Point(421, 13);
			this._reset.Name = "_reset";
			this._reset.Size = new System.Drawing.Size(22, 22);
			this._reset.TabIndex = 118;
			this._reset.UseVisualStyleBackColor = true;
			// Hidden until _UpdateReset votes it visible because a filter is set.
			this._reset.Visible = false;
			this._reset.Click += new System.EventHandler(this._OnRadiusReset);
			// 
			// _yearRangeStart
			// 
			this._yearRangeStart.AutoSize = true;
			this._yearRangeStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._yearRangeStart.Location = new System.Drawing.Point(346, 18);
			this._yearRangeStart.Name = "_yearRangeStart";
			this._yearRangeStart.Size = new System.Drawing.Size(68, 13);
			this._yearRangeStart.TabIndex = 45;
			this._yearRangeStart.Text = "Only Results:";
			// 
			// _yearRangeNum
			// 
			this._yearRangeNum.AutoSize = true;
			this._yearRangeNum.Location = new System.Drawing.Point(372, 120);
			this._yearRangeNum.Name = "_yearRangeNum";
			this._yearRangeNum.Size = new System.Drawing.Size(16, 13);
			this._yearRangeNum.TabIndex = 44;
			this._yearRangeNum.Text = "---";
			this._yearRangeNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _personNum
			// 
			this._personNum.AutoSize = true;
			this._personNum.Location = new System.Drawing.Point(372, 93);
			this._personNum.Name = "_personNum";
			this._personNum.Size = new System.Drawing.Size(16, 13);
			this._personNum.TabIndex = 43;
			this._personNum.Text = "---";
			this._personNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _keywordNum
			// 
			this._keywordNum.AutoSize = true;
			this._keywordNum.Location = new System.Drawing.Point(372, 66);
			this._keywordNum.Name = "_keywordNum";
			this._keywordNum.Size = new System.Drawing.Size(16, 13);
			this._keywordNum.TabIndex = 42;
			this._keywordNum.Text = "---";
			this._keywordNum.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// _yearRangeBox
			// 
			this._yearRangeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._yearRangeBox.FormattingEnabled = true;
			this._yearRangeBox.Location = new System.Drawing.Point(88, 116);
			this._yearRangeBox.Name = "_yearRangeBox";
			this._yearRangeBox.Size = new System.Drawing.Size(245, 21);
			this._yearRangeBox.TabIndex = 41;
			// 
			// _yearRangeLabel
			// 
			this._yearRangeLabel.AutoSize = true;
			this._yearRangeLabel.Location = new System.Drawing.Point(11, 120);
			this._yearRangeLabel.Name = "_yearRangeLabel";
			this._yearRangeLabel.Size = new System.Drawing.Size(40, 13);
			this._yearRangeLabel.TabIndex = 40;
			this._yearRangeLabel.Text = "Period";
			// 
			// _personBox
			// 
			this._personBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._personBox.FormattingEnabled = true;
			this._personBox.Location = new System.Drawing.Point(88, 89);
			this._personBox.Name = "_personBox";
			this._personBox.Size = new System.Drawing.Size(245, 21);
			this._personBox.TabIndex = 39;
			// 
			// _keywordBox
			// 
			this._keywordBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._keywordBox.FormattingEnabled = true;
			this._keywordBox.Location = new System.Drawing.Point(88, 62);
			this._keywordBox.Name = "_keywordBox";
			this._keywordBox.Size = new System.Drawing.Size(245, 21);
			this._keywordBox.TabIndex = 32;
			// 
			// _keywordLabel
			// 
			this._keywordLabel.AutoSize = true;
			this._keywordLabel.Location = new System.Drawing.Point(11, 93);
			this._keywordLabel.Name = "_keywordLabel";
			this._keywordLabel.Size = new System.Drawing.Size(60, 13);
			this._keywordLabel.TabIndex = 38;
			this._keywordLabel.Text = "Keyword";
			// 
			// _radiusValue
			// 
			this._radiusValue.Location = new System.Drawing.Point(88, 36);
			this._radiusValue.Name = "_radiusValue";
			this._radiusValue.Size = new System.Drawing.Size(125, 20);
			this._radiusValue.TabIndex = 29;
			// Validating fires when the box loses focus, in addition to the typing indicator
			// attached in _OnLoad.
			this._radiusValue.Validating += this._OnRadiusValidating;
			// 
			// _radiusLabel
			// 
			this._radiusLabel.AutoSize = true;
			this._radiusLabel.Location = new System.Drawing.Point(11, 40);
			this._radiusLabel.Name = "_radiusLabel";
			this._radiusLabel.Size = new System.Drawing.Size(40, 13);
			this._radiusLabel.TabIndex = 28;
			this._radiusLabel.Text = "Radius";
			// 
			// _personLabel
			// 
			this._personLabel.AutoSize = true;
			this._personLabel.Location = new System.Drawing.Point(11, 66);
			this._personLabel.Name = "_personLabel";
			this._personLabel.Size = new System.Drawing.Size(52, 13);
			this._personLabel.TabIndex = 36;
			this._personLabel.Text = "Person";
			// 
			// _performButton
			// 
			this._performButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._performButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			// Disabled until _InitializeUIValues votes it enabled after a count above zero.
			this._performButton.Enabled = false;
			this._performButton.Location = new System.Drawing.Point(142, 296);
			this._performButton.Name = "_performButton";
			this._performButton.Size = new System.Drawing.Size(126, 23);
			this._performButton.TabIndex = 32;
			this._performButton.Text = "apply Filter and search";
			this._performButton.UseVisualStyleBackColor = true;
			this._performButton.Click += this._OnPerformClicked;
			// 
			// _cancelButton
			// 
			this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._cancelButton.Location = new System.Drawing.Point(335, 296);
			this._cancelButton.Name = "_cancelButton";
			this._cancelButton.Size = new System.Drawing.Size(126, 23);
			this._cancelButton.TabIndex = 33;
			this._cancelButton.Text = "cancel";
			this._cancelButton.UseVisualStyleBackColor = true;
			this._cancelButton.Click += this._OnCancelClicked;
			// 
			// _resultSection
			// 
			this._resultSection.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this._resultSection.Controls.Add(this._resultText);
			this._resultSection.Location = new System.Drawing.Point(10, 245);
			this._resultSection.Name = "_resultSection";
			this._resultSection.Size = new System.Drawing.Size(449, 45);
			this._resultSection.TabIndex = 34;
			this._resultSection.TabStop = false;
			this._resultSection.Text = "Results";
			// 
			// _resultText
			// 
			this._resultText.AutoSize = true;
			this._resultText.Location = new System.Drawing.Point(11, 21);
			this._resultText.Name = "_resultText";
			this._resultText.Size = new System.Drawing.Size(16, 13);
			this._resultText.TabIndex = 25;
			this._resultText.Text = "---";
			// 
			// _resultsButton
			// 
			this._resultsButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			// DialogResult.None keeps the dialog open when results are shown in the light box.
			this._resultsButton.DialogResult = System.Windows.Forms.DialogResult.None;
			this._resultsButton.Location = new System.Drawing.Point(10, 296);
			this._resultsButton.Name = "_resultsButton";
			this._resultsButton.Size = new System.Drawing.Size(126, 23);
			this._resultsButton.TabIndex = 35;
			this._resultsButton.Text = "show results";
			this._resultsButton.UseVisualStyleBackColor = true;
			this._resultsButton.Click += this._OnResultsClicked;
			// 
			// DlgRadiusSearch
			// 
			this.AcceptButton = this._cancelButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._cancelButton;
			this.ClientSize = new System.Drawing.Size(473, 328);
			this.Controls.Add(this._resultsButton);
			this.Controls.Add(this._resultSection);
			this.Controls.Add(this._cancelButton);
			this.Controls.Add(this._performButton);
			this.Controls.Add(this._centerSection);
			this.Controls.Add(this._group);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DlgRadiusSearch";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Search images by local radius";
			this._group.ResumeLayout(false);
			this._group.PerformLayout();
			this._centerSection.ResumeLayout(false);
			this._centerSection.PerformLayout();
			this._resultSection.ResumeLayout(false);
			this._resultSection.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Disposed in Dispose when not null. This class never assigns it.
		/// </summary>
		System.ComponentModel.IContainer components;
		System.Windows.Forms.Label _centerAddress;
		System.Windows.Forms.Label _centerName;
		System.Windows.Forms.Label _centerLocation;
		System.Windows.Forms.Label _centerLocationValue;
		System.Windows.Forms.Label _centerAddressValue;
		System.Windows.Forms.Label _centerCoordinateValue;
		System.Windows.Forms.GroupBox _group;
		System.Windows.Forms.GroupBox _centerSection;
		System.Windows.Forms.Label _radiusLabel;
		System.Windows.Forms.Label _yearRangeLabel;
		System.Windows.Forms.ComboBox _yearRangeBox;
		System.Windows.Forms.Label _keywordLabel;
		System.Windows.Forms.Label _personLabel;
		System.Windows.Forms.Label _keywordNum;
		System.Windows.Forms.Label _personNum;
		System.Windows.Forms.Label _yearRangeNum;
		System.Windows.Forms.Label _yearRangeStart;
		System.Windows.Forms.ComboBox _keywordBox;
		System.Windows.Forms.TextBox _radiusValue;
		System.Windows.Forms.ComboBox _personBox;
		System.Windows.Forms.Button _performButton;
		System.Windows.Forms.Button _cancelButton;
		System.Windows.Forms.GroupBox _resultSection;
		System.Windows.Forms.Label _resultText;
		FramelessImageButton _reset;
		System.Windows.Forms.Label _countImagesValue;
		System.Windows.Forms.Label _countImagesLabel;
		System.Windows.Forms.Button _resultsButton;

		#endregion

		#region Class Member
		/// <summary>
		/// Logger shared by all instances and passed to LogManager.GetTracer in each method.
		/// </summary>
		readonly static ILog _log = LogManager.GetLogger( typeof( DlgRadiusSearch ) );
		#endregion
	}
}
