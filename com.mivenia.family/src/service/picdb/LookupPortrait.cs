/*
 * Lets the user pick a portrait image for one person from the picture database. It counts matching
 * images with SQL templates and then opens a lightbox to choose one. SelectImage first matches by
 * call name and family name, falls back to the nickname, counts the latest, category-tagged and
 * single-person images, and then shows a search-options dialog. Whenever the user narrows by date,
 * the dialog calls back into UpdateCountNumbers, which swaps the query templates and date strings
 * held in fields. The chosen option then runs the lightbox with the current template. The result
 * is a full path when the image file exists, otherwise the value the lightbox returned.
 */
using com.mivenia.core;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.common;
using com.mivenia.family.dialog.anwendungsdialog.lightbox;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.gui.service.interfaces;
using System;
using System.Globalization;
using System.IO;

namespace com.mivenia.family.service.picdb {
  /// <summary>
  /// Allows searching for suitable portrait images for a person.
  /// </summary>
  public class LookupPortrait : ILookupImages {

    /// <summary>
    /// The $n markers match the arguments passed after the query, in order: $1 is the first name
    /// and $2 the family name. The templates below add the category and the date parts after these
    /// two.
    /// </summary>
    private const string cmdSinglePortraitFamilyName =
        "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id AND p.vorname='$1' AND p.name='$2'";

    /// <summary>
    /// Counts the person's images for which no other image of the same person has a later date.
    /// Dates are compared by year, then month, then day, with a missing month or day taken as 0.
    /// Images without a year never qualify.
    /// </summary>
    private const string cmdSinglePortraitFamilyNameLatest =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2' AND xbild.madeyear IS NOT NULL" +
      " AND NOT EXISTS (SELECT b.id FROM bild b, bild_person bp2, person p2" +
      " WHERE b.id=bp2.idbild AND bp2.idpers=p2.id AND p2.vorname='$1' AND p2.name='$2'" +
      " AND (b.madeyear > xbild.madeyear" +
      " OR (b.madeyear = xbild.madeyear AND COALESCE(b.mademon, 0) > COALESCE(xbild.mademon, 0))" +
      " OR (b.madeyear = xbild.madeyear AND COALESCE(b.mademon, 0) = " +
      "COALESCE(xbild.mademon, 0) AND COALESCE(b.madeday, 0) > COALESCE(xbild.madeday, 0))))";


    /// <summary>
    /// The date templates narrow by year alone, by year and month, or by full date, with $3 to $5
    /// holding the year, month and day strings.
    /// </summary>
    private const string cmdSinglePortraitFamilyNameYear =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2' AND xbild.madeyear=$3";

    private const string cmdSinglePortraitFamilyNameYearMonth =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2' AND xbild.madeyear=$3 AND xbild.mademon=$4";

    private const string cmdSinglePortraitFamilyNameYearMonthDay =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2' AND xbild.madeyear=$3 AND xbild.mademon=$4 AND xbild.madeday=$5";

    /// <summary>
    /// Keeps only images linked to exactly one person, that is, images where the person appears
    /// alone.
    /// </summary>
    private const string cmdSinglePortraitFamilyNameWithExactPicCount =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2'" +
      " AND (SELECT COUNT(*) FROM bild_person bp2 WHERE bp2.idbild=xbild.id )=1";

    private const string cmdSinglePortraitFamilyNameYearWithExactPicCount =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2' AND xbild.madeyear=$3" +
      " AND (SELECT COUNT(*) FROM bild_person bp2 WHERE bp2.idbild=xbild.id )=1";

    private const string cmdSinglePortraitFamilyNameYearMonthWithExactPicCount =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2' AND xbild.madeyear=$3 AND xbild.mademon=$4" +
      " AND (SELECT COUNT(*) FROM bild_person bp2 WHERE bp2.idbild=xbild.id )=1";

    private const string cmdSinglePortraitFamilyNameYearMonthDayWithExactPicCount =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2' AND xbild.madeyear=$3 AND xbild.mademon=$4 AND xbild.madeday=$5" +
      " AND (SELECT COUNT(*) FROM bild_person bp2 WHERE bp2.idbild=xbild.id )=1";

    /// <summary>
    /// The category templates take the category as $3, so the dates move to $4 to $6. This matches
    /// the argument order that SelectImage and UpdateCountNumbers use for them.
    /// </summary>
    private const string cmdSinglePortraitFamilyNameWithCategory =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2'" +
      " AND BildID IN ( SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id" +
      " AND K.kat='$3')";

    private const string cmdSinglePortraitFamilyNameYearWithCategory =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2' AND xbild.madeyear=$4" +
      " AND BildID IN (SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id" +
      " AND K.kat='$3')";

    private const string cmdSinglePortraitFamilyNameYearMonthWithCategory =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2' AND xbild.madeyear=$4 AND xbild.mademon=$5" +
      " AND BildID IN (SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id" +
      " AND K.kat='$3')";

    private const string cmdSinglePortraitFamilyNameYearMonthDayWithCategory =
      "SELECT BildID FROM bild_person bp, person p WHERE BildID=bp.idbild AND bp.idpers=p.id" +
      " AND p.vorname='$1' AND p.name='$2' AND xbild.madeyear=$4 AND xbild.mademon=$5 AND xbild.madeday=$6" +
      " AND BildID IN (SELECT B.id  FROM bild B, bild_kategorie BK, kategorie K WHERE BK.idbild = B.id AND BK.idkat = K.id" +
      " AND K.kat='$3')";

    /// <summary>
    /// _person and _messageService are fixed for each instance. The remaining fields are reset at
    /// the start of each SelectImage call and then changed by UpdateCountNumbers while the dialog
    /// is open.
    /// </summary>
    private readonly IPerson _person;
    private readonly IMessageService _messageService;

    private string _personCategory;
    private string _cmdSinglePortraitFamilyName;
    private string _cmdSinglePortraitFamilyNameMovieExt;
    private string _cmdSinglePortraitFamilyNameCategory;
    private string _day;
    private string _month;
    private string _year;
    /// <summary>
    /// True when only the nickname found images. Every later query then uses the nickname in place
    /// of the call name.
    /// </summary>
    private bool _onlyNicknameFamilyName;
    private static readonly ILog _log = LogManager.GetLogger(typeof(LookupPortrait));

    /// <summary>
    /// Initializes an instance of the LookupPortrait class.
    /// </summary>
    public LookupPortrait(IPerson person, IMessageService messageService) {
      // Each method wraps its work in a tracer, and disposing it at the end of the using block
      // also covers early returns.
      using (LogManager.GetTracer(_log)) {
        _person = person;
        _messageService = messageService;
      }
    }


    // -------
    // Methods
    // -------

    /// <summary>
    /// Shows a dialog box that allows the user to select a portrait image for the populated person.
    /// </summary>
    public string SelectImage() {
      using (LogManager.GetTracer(_log)) {

        // These fields are reset so that a second call on the same instance starts undated. "##"
        // marks the date parts as unset, and the undated templates contain no date markers for
        // them to fill.
        _onlyNicknameFamilyName = false;
        _year = _month = _day = "##";

        // Queries for person's images without date restriction.
        _cmdSinglePortraitFamilyName = cmdSinglePortraitFamilyName;
        // These are the same templates as in the undated branch of UpdateCountNumbers, so options
        // chosen before any date is set run undated queries. Option 2 starts with the latest-image
        // query.
        _cmdSinglePortraitFamilyNameMovieExt = cmdSinglePortraitFamilyNameLatest;
        _cmdSinglePortraitFamilyNameCategory = cmdSinglePortraitFamilyNameWithCategory;

        uint picCountWithCategory = 0;

        uint numberOfImagesForPerson;
        // Any query failure is logged and ends the search with an empty result; no message is
        // shown to the user in that case.
        if (!Core.ExecuteQuery(out numberOfImagesForPerson, cmdSinglePortraitFamilyName, _person.Rufname, _person.Nachname)) {
          _log.Error("Error in ExecuteQuery");
          return string.Empty;
        }

        // Person doesn't exist.
        if (numberOfImagesForPerson == 0) {

          // Check again with nickname.
          if (!string.IsNullOrEmpty(_person.Spitzname) && !Core.ExecuteQuery(out numberOfImagesForPerson, cmdSinglePortraitFamilyName, _person.Spitzname, _person.Nachname)) {
            _log.Error("Error in ExecuteQuery");
            return string.Empty;
          }

          // If nickname doesn't exist either, or this is the case anyway,
          // stop search
          if (numberOfImagesForPerson == 0) {
            // Reached when neither the call name nor a non-empty nickname finds any image. The
            // user is told, and nothing is selected.
            _messageService.ShowInfoBoxPlain(_messageService.ResourceManager.GetLabel("LookupPortraitHeaderTextNoResults"),
                                            _messageService.ResourceManager.GetLabel("LookupPortraitMessageTextNoGpiFound")
                                            + " " + _person.Name);
            return string.Empty;
          }

          // From here on, all queries and the dialog title use the nickname. The nickname query
          // also overwrote numberOfImagesForPerson, so its count drives the branching below.
          _onlyNicknameFamilyName = true;
        }

        // Person's number of latest images.
        uint picCount;
        // The latest count uses whichever name produced images, so a person found only by nickname
        // is counted under the nickname.
        if (!Core.ExecuteQuery(out picCount, cmdSinglePortraitFamilyNameLatest, _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname, _person.Nachname)) {
          _log.Error("Error in ExecuteQuery");
          return string.Empty;
        }

        // Person's number of images with a suitable category.
        _personCategory = string.Empty;
        // The first category in Core.AllCategories that equals one of the listed words, ignoring
        // case, becomes the portrait category. If none matches, the category count stays 0 and the
        // category query is skipped.
        foreach (var category in Core.AllCategories) {
          if (category.Equals("Portrait", StringComparison.CurrentCultureIgnoreCase)
           || category.Equals("Profile", StringComparison.CurrentCultureIgnoreCase)
           || category.Equals("Face", StringComparison.CurrentCultureIgnoreCase)
           || category.Equals("Gesicht", StringComparison.CurrentCultureIgnoreCase)
           || category.Equals("Portrait", StringComparison.CurrentCultureIgnoreCase)) {
            _personCategory = category;
            break;
          }
        }

        if (!string.IsNullOrEmpty(_personCategory)) {
          if (!Core.ExecuteQuery(out picCountWithCategory, cmdSinglePortraitFamilyNameWithCategory, _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname, _person.Nachname, _personCategory)) {
            _log.Error("Error in ExecuteQuery");
            return string.Empty;
          }
        }

        // Person's number of images for a single person.
        uint picCountPersonAlone = 0;
        // This count is needed only when there is a choice to make; with exactly one image the
        // dialog is skipped below. A failure here is only logged, and the count stays 0.
        if (numberOfImagesForPerson > 1) {
          if (!Core.ExecuteQuery(out picCountPersonAlone, cmdSinglePortraitFamilyNameWithExactPicCount, _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname, _person.Nachname)) {
            _log.Error("Error in ExecuteQuery");
          }
        }

        var image = string.Empty;
        // The options dialog returns a code. Codes 0 and 4 end without a result, 5 shows images
        // where the person is alone, and 1 shows all images. Code 2 runs the template in
        // _cmdSinglePortraitFamilyNameMovieExt, and 3 shows the category images. For codes 1 to 3,
        // the templates and dates are read from the fields as last set by UpdateCountNumbers.
        if (numberOfImagesForPerson > 1) {
          // The dialog reopens as long as no image is chosen. Closing the lightbox without a pick
          // returns to the options rather than ending, and an unknown code also loops.
          do {
            switch (ImageSearchOptions.SelectSearchOption(ImageSearchOptions.Mode.LookupPerson,
                                                          _messageService.ResourceManager        ,
                                                          UpdateCountNumbers                     ,
                                                          _onlyNicknameFamilyName ? _person.Spitzname + " " + _person.Nachname : _person.Name   ,
                                                          _personCategory                        ,
                                                          string.Empty                           ,
                                                          numberOfImagesForPerson                ,
                                                          picCount                               ,
                                                          picCountWithCategory                   ,
                                                          picCountPersonAlone)) {
              case 0:
              case 4:
                return string.Empty;
              case 5:
                image = DlgLightBox.SelectSingleImage(cmdSinglePortraitFamilyNameWithExactPicCount,
                                                      _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname, 
                                                      _person.Nachname);
                break;
              case 1:
                image = DlgLightBox.SelectSingleImage(_cmdSinglePortraitFamilyName,
                                                      _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname,
                                                      _person.Nachname,
                                                      _year,
                                                      _month,
                                                      _day);
                break;
              case 2:
                image = DlgLightBox.SelectSingleImage(_cmdSinglePortraitFamilyNameMovieExt,
                                                      _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname,
                                                      _person.Nachname,
                                                      _year,
                                                      _month,
                                                      _day);
                break;
              case 3:
                image = DlgLightBox.SelectSingleImage(_cmdSinglePortraitFamilyNameCategory,
                                                      _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname,
                                                      _person.Nachname,
                                                      _personCategory,
                                                      _year,
                                                      _month,
                                                      _day);
                break;
            }
          } while (string.IsNullOrEmpty(image));
        } else {
          // With a single image, the lightbox opens directly on the undated query.
          image = DlgLightBox.SelectSingleImage(cmdSinglePortraitFamilyName,
                                                _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname, 
                                                _person.Nachname);
        }

        if (string.IsNullOrEmpty(image)) {
          return string.Empty;
        }

        // The value from Core.GetImagePath replaces the selected value only if it is non-empty and
        // names an existing file. Otherwise the lightbox value is returned as it is.
        var imageFolder = Core.GetImagePath(image);
        if (!string.IsNullOrEmpty(imageFolder)) {
          if (File.Exists(imageFolder)) {
            image = imageFolder;
          }
        }

        return image;
      }
    }

    /// <summary>
    /// Update the number of images for the Person, selecting a day, month and year.
    /// </summary>
    private void UpdateCountNumbers(
        bool restrictDate,
        string parameter1,
        string parameter2,
        int day   ,
        int month ,
        int year  ,
        out uint numberOfImagesForDateOnly,
        out uint numberOfImagesForPerson,
        out uint numberOfImagesForSinglePerson,
        out uint numberOfImagesForPersonWithCategory) {
      using (LogManager.GetTracer(_log)) {
        // Called from the options dialog each time its date filter changes. All templates and
        // counts are cleared first. When restrictDate is set but the year is not positive, no
        // branch below sets the templates, so they stay empty while the date strings are still
        // updated.
        _cmdSinglePortraitFamilyName = _cmdSinglePortraitFamilyNameMovieExt = _cmdSinglePortraitFamilyNameCategory = string.Empty;

        numberOfImagesForDateOnly = numberOfImagesForPerson = numberOfImagesForSinglePerson = numberOfImagesForPersonWithCategory = 0;

        if (restrictDate) {
          // Sets the fields with correct values.
          if (year > 0 && month > 0 && day > 0) {
            _cmdSinglePortraitFamilyName = cmdSinglePortraitFamilyNameYearMonthDay;
            // With a date, the template behind option 2 becomes the single-person query for that
            // date. Without a date, it is the latest-image query.
            _cmdSinglePortraitFamilyNameMovieExt = cmdSinglePortraitFamilyNameYearMonthDayWithExactPicCount;
            _cmdSinglePortraitFamilyNameCategory = cmdSinglePortraitFamilyNameYearMonthDayWithCategory;
          } else if (year > 0 && month > 0) {
            _cmdSinglePortraitFamilyName = cmdSinglePortraitFamilyNameYearMonth;
            _cmdSinglePortraitFamilyNameMovieExt = cmdSinglePortraitFamilyNameYearMonthWithExactPicCount;
            _cmdSinglePortraitFamilyNameCategory = cmdSinglePortraitFamilyNameYearMonthWithCategory;
          } else if (year > 0) {
            _cmdSinglePortraitFamilyName = cmdSinglePortraitFamilyNameYear;
            _cmdSinglePortraitFamilyNameMovieExt = cmdSinglePortraitFamilyNameYearWithExactPicCount;
            _cmdSinglePortraitFamilyNameCategory = cmdSinglePortraitFamilyNameYearWithCategory;
          }
          // Invariant culture keeps culture-specific formatting out of the numbers that are placed
          // into the SQL text.
          _day   = day.ToString(CultureInfo.InvariantCulture);
          _month = month.ToString(CultureInfo.InvariantCulture);
          _year  = year.ToString(CultureInfo.InvariantCulture);
        } else {
          // Sets the fields with correct values.
          _day = _month = _year = "##";
          // These are the undated templates again, matching the state set at the start of
          // SelectImage.
          _cmdSinglePortraitFamilyName = cmdSinglePortraitFamilyName;
          _cmdSinglePortraitFamilyNameMovieExt = cmdSinglePortraitFamilyNameLatest;
          _cmdSinglePortraitFamilyNameCategory = cmdSinglePortraitFamilyNameWithCategory;
        }

        // Person's number of images for selecting.
        uint picCount;
        // A failed query leaves its count at 0 instead of ending the method, so the dialog still
        // receives all values.
        if (Core.ExecuteQuery(out picCount,
                              _cmdSinglePortraitFamilyName                                   ,
                              _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname  ,
                              _person.Nachname                                               ,
                              _year                                                          ,
                              _month                                                         ,
                              _day                                                           )) {
          numberOfImagesForPerson = picCount;
        }

        // Person's number of images for a single person.
        uint picCountPersonAlone;
        // Without a date, this counts the latest images; with a date, it counts the single-person
        // images for that date. Either result is reported as the single-person count.
        if (Core.ExecuteQuery(out picCountPersonAlone,
                              _cmdSinglePortraitFamilyNameMovieExt                           ,
                              _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname  ,
                              _person.Nachname                                               ,
                              _year                                                          ,
                              _month                                                         ,
                              _day                                                           )) {
          numberOfImagesForSinglePerson = picCountPersonAlone;
        }

        // Person's number of images with a suitable category.
        uint picCountWithCategory;
        // Skipped when SelectImage found no portrait category, which leaves the category count at
        // 0.
        if (!string.IsNullOrEmpty(_personCategory)) {
          if (Core.ExecuteQuery(out picCountWithCategory,
                                _cmdSinglePortraitFamilyNameCategory                           ,
                                _onlyNicknameFamilyName ? _person.Spitzname : _person.Rufname  ,
                                _person.Nachname                                               ,
                                _personCategory                                                ,
                                _year                                                          ,
                                _month                                                         ,
                                _day)) {
            numberOfImagesForPersonWithCategory = picCountWithCategory;
          }
        }
      }
    }

    /// <summary>
    /// Returns a value indicating whether the populated instance can be queried for images.
    /// </summary>
    public bool Any() {
      // Uses the same name fallback as SelectImage but shows no dialogs. It returns true when the
      // call name, or otherwise a non-empty nickname, has at least one image, and any query
      // failure gives false.
      using (LogManager.GetTracer(_log)) {
        // Query for images of person.
        uint picCount;
        if (!Core.ExecuteQuery(out picCount, cmdSinglePortraitFamilyName, _person.Rufname, _person.Nachname)) {
          return false;
        }

        // Person doesn't exist.
        if (picCount == 0 && !string.IsNullOrEmpty(_person.Spitzname) && !Core.ExecuteQuery(out picCount, cmdSinglePortraitFamilyName, _person.Spitzname, _person.Nachname)) {
          return false;
        }

        // If the nickname is empty, picCount here still holds the 0 from the call-name query.
        return picCount != 0;
      }
    }

    /// <summary>
    /// Returns a value indicating whether the person has both a call name and a family name.
    /// </summary>
    public bool Relevance() {
      using (LogManager.GetTracer(_log)) {
        // Only the call name and the family name are checked, even though the nickname can stand
        // in for the call name in the searches.
        return !string.IsNullOrEmpty(_person.Rufname) && !string.IsNullOrEmpty(_person.Nachname);
      }
    }
  }
}
