/*
 * Lets the user pick one photo for a person's event from the picture database and returns the file
 * path of the chosen image, or an empty string. Any and Relevance are cheap checks for whether a
 * search is worthwhile. SelectImage counts matches by event keyword, date, location and person,
 * then opens a search-option dialog and a lightbox. The dialog calls UpdateCounts back whenever
 * the user changes criteria. Both methods share the query and parameter fields, so a date query
 * chosen by Any, or by the dialog, is still in place for later lightbox calls.
 */
using System;
using System.Globalization;
using System.IO;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.dates;
using com.mivenia.framework.common.logging;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.lightbox;
using com.mivenia.framework.gui.service.interfaces;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.core;

namespace com.mivenia.family.service.picdb
{
	/// <summary>
	/// Holds per-event search state in instance fields, so one instance serves one event, and Any,
	/// SelectImage and UpdateCounts all read and overwrite the same fields.
	/// </summary>
	public class LookupEvent : ILookupImages
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(LookupEvent));

		#region Konstanten

		/// <summary>
		/// In the suffix, the first digit picks the tables joined (0 keyword, 1 keyword plus
		/// location, 2 keyword, location and person) and the second digit the date precision (0
		/// day, 1 month, 2 year, 3 none); 05 to 07 match only the date. Placeholders run keyword,
		/// location, first name, surname, then year, month, day, so callers pass arguments in that
		/// order.
		/// </summary>
		private const string QUERY_HAS_RESULTS_07 = "SELECT BildID FROM bild WHERE BildID >= 1 AND xbild.madeyear=$1 ";
		private const string QUERY_HAS_RESULTS_06 = "SELECT BildID FROM bild WHERE BildID >= 1 AND xbild.madeyear=$1 AND xbild.mademon=$2 ";
		private const string QUERY_HAS_RESULTS_05 = "SELECT BildID FROM bild WHERE BildID >= 1 AND xbild.madeyear=$1 AND xbild.mademon=$2 AND xbild.madeday=$3 ";
		private const string QUERY_HAS_RESULTS_03 = "SELECT BildID FROM bild_wort bw, schlagwort w WHERE BildID = bw.idbild AND bw.idwort = w.id AND w.wort='$1' ";
		private const string QUERY_HAS_RESULTS_02 = "SELECT BildID FROM bild_wort bw, schlagwort w WHERE BildID = bw.idbild AND bw.idwort = w.id AND w.wort='$1' AND xbild.madeyear=$2";
		private const string QUERY_HAS_RESULTS_01 = "SELECT BildID FROM bild_wort bw, schlagwort w WHERE BildID = bw.idbild AND bw.idwort = w.id AND w.wort='$1' AND xbild.madeyear=$2 AND xbild.mademon=$3";
		private const string QUERY_HAS_RESULTS_00 = "SELECT BildID FROM bild_wort bw, schlagwort w WHERE BildID = bw.idbild AND bw.idwort = w.id AND w.wort='$1' AND xbild.madeyear=$2 AND xbild.mademon=$3 AND xbild.madeday=$4";
		private const string QUERY_HAS_RESULTS_13 = "SELECT BildID FROM bild_ort bo, ort o, bild_wort bw, schlagwort w WHERE BildID = bo.idbild AND bo.idort = o.id AND o.ort='$2<Ort>' AND bw.idbild=BildID AND bw.idwort = w.id AND w.wort='$1<Wort>' ";
		private const string QUERY_HAS_RESULTS_12 = "SELECT BildID FROM bild_ort bo, ort o, bild_wort bw, schlagwort w WHERE BildID = bo.idbild AND bo.idort = o.id AND o.ort='$2<Ort>' AND bw.idbild=BildID AND bw.idwort = w.id AND w.wort='$1<Wort>' AND xbild.madeyear=$3";
		private const string QUERY_HAS_RESULTS_11 = "SELECT BildID FROM bild_ort bo, ort o, bild_wort bw, schlagwort w WHERE BildID = bo.idbild AND bo.idort = o.id AND o.ort='$2<Ort>' AND bw.idbild=BildID AND bw.idwort = w.id AND w.wort='$1<Wort>' AND xbild.madeyear=$3 AND xbild.mademon=$4";
		private const string QUERY_HAS_RESULTS_10 = "SELECT BildID FROM bild_ort bo, ort o, bild_wort bw, schlagwort w WHERE BildID = bo.idbild AND bo.idort = o.id AND o.ort='$2<Ort>' AND bw.idbild=BildID AND bw.idwort = w.id AND w.wort='$1<Wort>' AND xbild.madeyear=$3 AND xbild.mademon=$4 AND xbild.madeday=$5";
		private const string QUERY_HAS_RESULTS_23 = "SELECT BildID FROM bild_ort bo, ort o, bild_wort bw, schlagwort w, bild_person bp, person p WHERE BildID = bo.idbild AND bo.idort = o.id AND o.ort='$2<Ort>' AND bw.idbild=BildID AND bw.idwort = w.id AND w.wort='$1<Wort>' AND bp.idbild=BildID AND bp.idpers = p.id AND p.vorname='$3<Vorname>' AND p.name='$4<Name>' ";
		private const string QUERY_HAS_RESULTS_22 = "SELECT BildID FROM bild_ort bo, ort o, bild_wort bw, schlagwort w, bild_person bp, person p WHERE BildID = bo.idbild AND bo.idort = o.id AND o.ort='$2<Ort>' AND bw.idbild=BildID AND bw.idwort = w.id AND w.wort='$1<Wort>' AND bp.idbild=BildID AND bp.idpers = p.id AND p.vorname='$3<Vorname>' AND p.name='$4<Name>' AND xbild.madeyear=$5";
		private const string QUERY_HAS_RESULTS_21 = "SELECT BildID FROM bild_ort bo, ort o, bild_wort bw, schlagwort w, bild_person bp, person p WHERE BildID = bo.idbild AND bo.idort = o.id AND o.ort='$2<Ort>' AND bw.idbild=BildID AND bw.idwort = w.id AND w.wort='$1<Wort>' AND bp.idbild=BildID AND bp.idpers = p.id AND p.vorname='$3<Vorname>' AND p.name='$4<Name>' AND xbild.madeyear=$5 AND xbild.mademon=$6";
		private const string QUERY_HAS_RESULTS_20 = "SELECT BildID FROM bild_ort bo, ort o, bild_wort bw, schlagwort w, bild_person bp, person p WHERE BildID = bo.idbild AND bo.idort = o.id AND o.ort='$2<Ort>' AND bw.idbild=BildID AND bw.idwort = w.id AND w.wort='$1<Wort>' AND bp.idbild=BildID AND bp.idpers = p.id AND p.vorname='$3<Vorname>' AND p.name='$4<Name>' AND xbild.madeyear=$5 AND xbild.mademon=$6 AND xbild.madeday=$7";

		#endregion Konstanten

		/// <summary>
		/// Label handed to ObjectContextHelper.DefineContext while the search dialog is open.
		/// </summary>
		public static string LookupEventDateContext = "Suche Familienbild mit Bezug zum Ereignis";
		/// <summary>
		/// Set by SelectImage when only the nickname query finds pictures; it then decides the name
		/// shown in the dialog and the name passed to the person query.
		/// </summary>
		private bool UsesNickname;
		private readonly IMessageService messageService;
		private readonly IPersonEvent personEvent;

		#region Variablen

		//Suchparameter
		private string searchlocation;
		/// <summary>
		/// Set by Any and by UpdateCounts; SelectImage falls back to the year-only query only when
		/// it is still null.
		/// </summary>
		private string queryDate;		// Query bei genauem Datum
		private string queryEvent;
		private string queryEventLocation;
		private string queryEventLocationPerson;
		private string parMon;	//Monat Zahl im Format 01, ..., 12
		private string parDay;	//Tag Zahl im Format 01, ..., 31
		private string parYear;	//Jahr Zahl im Format 19xx

		/// <summary>
		/// Keyword value for the queries; starts as the event type but UpdateCounts replaces it
		/// with whatever the dialog passes as parameter1.
		/// </summary>
		private string parOption4User;
		#endregion Variablen

		public LookupEvent(IPersonEvent personEvent, IMessageService messageService)
		{
			using (LogManager.GetTracer(logger))
			{
				this.personEvent = personEvent;
				this.messageService = messageService;
			}
		}

		/// <summary>
		/// Uses only the text before the first comma, trimmed, e.g. "Bonn, Zentrum" becomes "Bonn",
		/// and counts pictures having both the event keyword and that location. Returns true only
		/// when the query succeeds and finds at least one picture; on a successful query with zero
		/// hits result is 0, and on empty input searchFor stays the input unchanged.
		/// </summary>
		private bool GetSearchLocation(string queryLocation, out string searchFor, out uint result)
		{
			using (LogManager.GetTracer(logger))
			{
				searchFor = queryLocation;
				result = 0;
				if (!string.IsNullOrEmpty(queryLocation))
				{
					if (searchFor.Contains(","))
						searchFor = searchFor.Split(',')[0].Trim();

					uint numberOfImages;
					if (Core.ExecuteQuery(out numberOfImages, QUERY_HAS_RESULTS_13, personEvent.TypeDisplay, searchFor))
					{
						result = numberOfImages;
						return numberOfImages != 0;
					}
				}
				return false;
			}
		}

		#region public Methods

		public string SelectImage()
		{
			using (LogManager.GetTracer(logger))
			{
				uint numberOfImagesForDateOnly = 0;

				// Cleared on every call so a nickname chosen for an earlier search does not carry
				// over.
				UsesNickname = false;
				// Unset date parts become "0"; if Any ran first, its values are kept.
				if (parMon == null)
					parMon = "0";

				if (parDay == null)
					parDay = "0";

				if (parYear == null)
					parYear = "0";

				if (queryDate == null)
					queryDate = QUERY_HAS_RESULTS_07;

				// Always restart from the undated variants, because a previous dialog may have
				// switched them to dated ones through UpdateCounts.
				queryEvent = QUERY_HAS_RESULTS_03;
				queryEventLocation = QUERY_HAS_RESULTS_13;
				queryEventLocationPerson = QUERY_HAS_RESULTS_23;

				// Anzahl der Bilder in der DB ermitteln
				uint numberOfImagesInDb;
				// Counts pictures tagged with the event type as keyword; a failed query ends the
				// search with an empty result.
				if (!Core.ExecuteQuery(out numberOfImagesInDb, QUERY_HAS_RESULTS_03, personEvent.TypeDisplay))
				{
					logger.Error("Fehler beim Zugriff auf Datenbank - die Applikation wird beendet \r\n");
					return string.Empty;
				}

				// With no keyword match, the date alone must find pictures, otherwise the user is
				// told the event is unknown and nothing is opened.
				if (numberOfImagesInDb == 0)
				{
					if (!Core.ExecuteQuery(out numberOfImagesForDateOnly, queryDate, parYear, parMon, parDay))
					{
						logger.Error("Abfrage 2 = " + queryDate);
						return string.Empty;
					}

					if (numberOfImagesForDateOnly == 0)
					{
						messageService.ShowInfoBoxPlain(messageService.ResourceManager.GetLabel("FamilyApp.lblInformationHinweis"),
							messageService
									.ResourceManager
									.GetMessage("FamilyApp.msgEreignissNichtInDatenbankBekannt", new object[] { personEvent.TypeDisplay }));
						return string.Empty;
					}
				}

				uint numberOfImagesForEventLocation;
				// Tries custom name, city, street and country in that order and stops at the first
				// with matches; if none match, searchlocation and the count hold the values from
				// the country attempt.
				if (!GetSearchLocation(personEvent.Location.CustomName, out searchlocation, out numberOfImagesForEventLocation))
				{
					if (!GetSearchLocation(personEvent.Location.City, out searchlocation, out numberOfImagesForEventLocation))
					{
						if (!GetSearchLocation(personEvent.Location.StreetHnr, out searchlocation, out numberOfImagesForEventLocation))
						{
							if (!GetSearchLocation(personEvent.Location.Country, out searchlocation, out numberOfImagesForEventLocation))
							{
								logger.Info("Hier soll später die Ortseingabe aktiviert werden");
							}
						}
					}
				}
				uint numberOfImagesForEventLocationPerson;
				// Counts pictures matching keyword, location and the person's first name and
				// surname; a query failure aborts.
				if (!Core.ExecuteQuery(
					out numberOfImagesForEventLocationPerson, QUERY_HAS_RESULTS_23
					, personEvent.TypeDisplay, searchlocation, personEvent.GetPerson().Rufname, personEvent.GetPerson().Nachname))
				{
					logger.Error("Fehler bei der Suche nach Fotos");
					return string.Empty;
				}

				// Retries with the nickname only when the first-name search found nothing and a
				// nickname exists.
				if (numberOfImagesForEventLocationPerson == 0 && !string.IsNullOrEmpty(personEvent.GetPerson().Spitzname))
				{
					if (!Core.ExecuteQuery(
						out numberOfImagesForEventLocationPerson, QUERY_HAS_RESULTS_23
						, personEvent.TypeDisplay, searchlocation, personEvent.GetPerson().Spitzname, personEvent.GetPerson().Nachname))
					{
						logger.Error("Fehler bei der Suche nach Fotos");
						return string.Empty;
					}

					UsesNickname = numberOfImagesForEventLocationPerson != 0;
				}

				// Dialog nur aufmachen, wenn es was zu sehen gibt
				string result = string.Empty;
				// The dialog appears only with more than one keyword match or with date-only
				// matches; exactly one keyword match skips it and goes straight to the lightbox,
				// and zero keyword matches get here only when the date-only count is above zero.
				if (numberOfImagesInDb > 1 || numberOfImagesForDateOnly > 0)
				{
					using (ObjectContextHelper.DefineContext(ImageSearchOptions.Mode.LookupEvent, LookupEventDateContext, personEvent.EventTime.TechnicalDate))
					{
						// Repeats until the lightbox returns a selection; cancel (0) leaves the
						// method, and any other code or an empty lightbox result shows the dialog
						// again.
						do
						{
							// Reset each pass because UpdateCounts may have replaced it during the
							// previous dialog.
							parOption4User = personEvent.TypeDisplay;
							// The dialog receives UpdateCounts as callback, the location, a person
							// label and the initial counts, and returns which query the lightbox
							// should run.
							switch (ImageSearchOptions
									.SelectSearchOption(
										ImageSearchOptions.Mode.LookupEvent, messageService.ResourceManager, UpdateCounts, parOption4User, searchlocation,
										UsesNickname ? personEvent.GetPerson().Spitzname + " " + personEvent.GetPerson().Nachname + " (" + personEvent.TechnicalDate
														: personEvent.GetPerson().Rufname + " " + personEvent.GetPerson().Nachname + " (" + personEvent.TechnicalDate,
										numberOfImagesInDb, numberOfImagesForEventLocation, numberOfImagesForEventLocationPerson, 0))
							{
								case 0: //cancel
									return string.Empty;

								case 1: //queryEvent
									result = DlgLightBox.SelectSingleImage(queryEvent, parOption4User, parYear, parMon, parDay);
									break;

								case 2: //queryEventLocation
									result = DlgLightBox.SelectSingleImage(queryEventLocation, parOption4User, searchlocation, parYear, parMon, parDay);
									break;

								case 3: //queryEventLocationPerson
									// Uses the nickname when UsesNickname is set, so the lightbox
									// matches the count the dialog showed.
									result = DlgLightBox.SelectSingleImage(queryEventLocationPerson, parOption4User, searchlocation, UsesNickname ? personEvent.GetPerson().Spitzname : personEvent.GetPerson().Rufname, personEvent.GetPerson().Nachname, parYear, parMon, parDay);
									break;

								case 4: //queryDate
									result = DlgLightBox.SelectSingleImage(queryDate, parYear, parMon, parDay);
									break;
							}
						}
						while (string.IsNullOrEmpty(result));
					}
				}
				else
				{
					// Single keyword match: open the lightbox on the keyword query without asking
					// for options.
					result = DlgLightBox.SelectSingleImage(QUERY_HAS_RESULTS_03, personEvent.TypeDisplay);
				}

				if (string.IsNullOrEmpty(result))
					return string.Empty;

				// Pfad ermitteln, Ergebnis pruefen
				string path = Core.GetImagePath(result);
				if (string.IsNullOrEmpty(path) || !File.Exists(path))
					return string.Empty;
				else
					return path;
			}
		}

		/// <summary>
		/// Dialog callback: rebuilds the query choice and date parameters from the user's criteria,
		/// then recounts all four categories. Example: restrictDate with day 5, month 3, year 1987
		/// selects the 00, 05, 10 and 20 queries with parYear "1987", parMon "3", parDay "5".
		/// </summary>
		private void UpdateCounts(bool restrictDate, string parameter1, string parameter2, int day, int month, int year, out uint numberOfImagesForDateOnly, out uint numberOfImagesForEvent, out uint numberOfImagesForEventLocation, out uint numberOfImagesForEventLocationPerson)
		{
			using (LogManager.GetTracer(logger))
			{
				numberOfImagesForDateOnly = 0;
				numberOfImagesForEvent = 0;
				numberOfImagesForEventLocation = 0;
				numberOfImagesForEventLocationPerson = 0;

				parOption4User = parameter1;
				searchlocation = parameter2;

				// With year 0 or less none of the branches applies, so the previously chosen
				// queries stay while the parameters become the given numbers.
				if (restrictDate)
				{
					//Match by day
					if (year > 0 && month > 0 && day > 0)
					{
						queryEvent = QUERY_HAS_RESULTS_00;
						queryDate = QUERY_HAS_RESULTS_05;
						queryEventLocation = QUERY_HAS_RESULTS_10;
						queryEventLocationPerson = QUERY_HAS_RESULTS_20;
					}
					else
						//Match by month
						if (year > 0 && month > 0)
						{
							queryEvent = QUERY_HAS_RESULTS_01;
							queryDate = QUERY_HAS_RESULTS_06;
							queryEventLocation = QUERY_HAS_RESULTS_11;
							queryEventLocationPerson = QUERY_HAS_RESULTS_21;
						}
						else if (year > 0)
						{
							//Match by year
							queryEvent = QUERY_HAS_RESULTS_02;
							queryDate = QUERY_HAS_RESULTS_07;
							queryEventLocation = QUERY_HAS_RESULTS_12;
							queryEventLocationPerson = QUERY_HAS_RESULTS_22;
						}

					parMon = month.ToString(CultureInfo.InvariantCulture);

					parDay = day.ToString(CultureInfo.InvariantCulture);

					parYear = year.ToString(CultureInfo.InvariantCulture);
				}
				else
				{
					// Without a date restriction all date parameters are "0" and the undated
					// queries are used; queryDate is left as it was.
					parMon = parDay = parYear = "0";
					queryEvent = QUERY_HAS_RESULTS_03;
					queryEventLocation = QUERY_HAS_RESULTS_13;
					queryEventLocationPerson = QUERY_HAS_RESULTS_23;
				}

				//NOTE - Number of images for date only is only fetched if restrictDate=true
				uint numberOfImages;
				if (restrictDate && Core.ExecuteQuery(out numberOfImages, queryDate, parYear, parMon, parDay))
				{
					numberOfImagesForDateOnly = numberOfImages;
				}
				// Each count is independent: a failed query leaves only that count at 0 instead of
				// aborting.
				if (Core.ExecuteQuery(out numberOfImages, queryEvent, parOption4User, parYear, parMon, parDay))
				{
					numberOfImagesForEvent = numberOfImages;
				}
				if (Core.ExecuteQuery(out numberOfImages, queryEventLocation, parOption4User, searchlocation, parYear, parMon, parDay))
				{
					numberOfImagesForEventLocation = numberOfImages;
				}
				// The person count always uses the first name, not the nickname.
				if (Core.ExecuteQuery(out numberOfImages, queryEventLocationPerson, parOption4User, searchlocation, personEvent.GetPerson().Rufname, personEvent.GetPerson().Nachname, parYear, parMon, parDay))
				{
					numberOfImagesForEventLocationPerson = numberOfImages;
				}
			}
		}

		/// <summary>
		/// Prüfung, ob es Schlüsselwörter für dieses Ereignis gibt oder Datumsangaben
		/// </summary>
		/// <returns></returns>
		public bool Any()
		{
			using (LogManager.GetTracer(logger))
			{
				uint result;
				// False when the keyword query fails; a nonzero keyword count is returned as true
				// without looking at the date.
				if (!Core.ExecuteQuery(out result, QUERY_HAS_RESULTS_03, personEvent.TypeDisplay))
				{
					return false;
				}

				if (result == 0)
				{
					// Without keyword matches, falls back to the event date, using the most
					// precise query the known parts allow and storing it in queryDate and the
					// parameters for a later SelectImage.
					var dateInformation = new DateInformation(personEvent.EventTime.TechnicalDate);

					int? year = dateInformation.Year;
					int? month = dateInformation.Month;
					int? day = dateInformation.Day;

					// Parts not known stay "0", e.g. a month-only date leaves parDay at "0".
					parMon = parDay = parYear = "0";

					if (year.HasValue && month.HasValue && day.HasValue)
					{
						parMon = month.Value.ToString(CultureInfo.InvariantCulture);
						parDay = day.Value.ToString(CultureInfo.InvariantCulture);
						parYear = year.Value.ToString(CultureInfo.InvariantCulture);

						queryDate = QUERY_HAS_RESULTS_05;

						if (!Core.ExecuteQuery(out result, QUERY_HAS_RESULTS_05, parYear, parMon, parDay))
						{
							return false;
						}
					}
					else if (year.HasValue && month.HasValue)
					{
						parMon = month.Value.ToString(CultureInfo.InvariantCulture);
						parYear = year.Value.ToString(CultureInfo.InvariantCulture);
						queryDate = QUERY_HAS_RESULTS_06;

						if (!Core.ExecuteQuery(out result, QUERY_HAS_RESULTS_06, parYear, parMon))
						{
							return false;
						}
					}
					else if (year.HasValue)
					{
						parYear = year.Value.ToString(CultureInfo.InvariantCulture);
						queryDate = QUERY_HAS_RESULTS_07;

						if (!Core.ExecuteQuery(out result, QUERY_HAS_RESULTS_07, parYear))
						{
							return false;
						}
					}
				}

				// With no known year the date block does nothing and result is still the zero
				// keyword count, so the answer is false.
				return result != 0;
			}
		}

		/// <summary>
		/// Prüfung, ob Kriterien überhaupt da sind (Event-Typ und Datum)
		/// </summary>
		/// <returns></returns>
		public bool Relevance()
		{
			using (LogManager.GetTracer(logger))
			{
				// True if the event has a type text, or an event time with a non-empty technical
				// date; neither criterion alone is checked further.
				return (!string.IsNullOrEmpty(personEvent.TypeDisplay) ||
							(personEvent.EventTime.HasValue && !string.IsNullOrEmpty(personEvent.EventTime.TechnicalDate)));
			}
		}

		#endregion public Methods
	}
}
