/*
 * Wraps one IPerson as a row for reviewing imported persons. Its first name, surname, age, gender
 * flags, note and silhouette icon are exposed as simple properties that read and write straight
 * through to the person. A removal flag, an operation string and an optional database link are
 * kept beside it. Constructing with a comment stamps the current time into a static field shared
 * by every instance.
 */
using com.mivenia.framework.common.dates;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.dialog.anwendungsdialog.navigation;
using com.mivenia.family.dto;
using com.mivenia.core;
using System;
using System.Drawing;
using System.Globalization;

namespace com.mivenia.family.dialog.anwendungsdialog.person
{
   public class PersonReview
   {
      #region Properties

      private IPerson person;
      public IPerson Person
      {
         get => person;
         private set => person = value;
      }

      private FamilyDatabase database;
      public FamilyDatabase Database
      {
         get => database;
         set => database = value;
      }

      private FamilyDatabasePerson databasePerson;
      public FamilyDatabasePerson DatabasePerson
      {
         get => databasePerson;
         set => databasePerson = value;
      }

      /// <summary>
      /// False both when no database person is linked and when its Gender value is 0.
      /// </summary>
      public bool HasFamilyData => DatabasePerson != null && DatabasePerson.Gender != 0;

      public Image Icon => PersonTreeIcons.SihouetteIcon(Person.Silhouette);

      bool toRemove;
      public bool ToRemove
      {
         get => toRemove;
         set => toRemove = value;
      }

      public string Vorname => Person.Rufname;
      public string Nachname => Person.Nachname;

      string operation;
      public string Operation
      {
         get => operation;
         set => operation = value;
      }

      /// <summary>
      /// Static, so every PersonReview sees the stamp from the latest call to the two-argument
      /// constructor.
      /// </summary>
      static string latestImportTimeStamp;
      public static string LatestImportTimeStamp
      {
         get => latestImportTimeStamp;
         set => latestImportTimeStamp = value;
      }

      #endregion

      /// <summary>
      /// A null or empty note is replaced. Otherwise the comment goes on a new line, so notes 'a'
      /// then 'b' become 'a', a newline, then 'b'.
      /// </summary>
      public void AddComment(string comment)
      {
         if (string.IsNullOrEmpty(Person.Note))
         {
            Person.Note = comment;
         }
         else
         {
            Person.Note += Environment.NewLine + comment;
         }
      }

      public void ChangeComment(string comment)
      {
         Person.Note = comment;
      }

      public string Alter
      {
         // The age is truncated to a whole number and formatted without culture, giving an empty
         // string when it is unknown.
         get => Person.Age != null ? ((int)Person.Age.Value).ToString(CultureInfo.InvariantCulture) : string.Empty;
         set
         {
            // Non-numeric text is ignored. Otherwise the birth becomes only a year: age 30 yields
            // the current year minus 30, passed through DateInformation as a year-only string.
            if (int.TryParse(value, out int age))
            {
               int year = DateTime.Now.Year - age;
               if (DateInformation.TryParse(year.ToString(CultureInfo.InvariantCulture), out DateInformation info))
               {
                  PersonDto.SetBirth(Person, new EventTime(info.AsInformation));
               }
            }
         }
      }

      public bool IstMaennlich
      {
         get => Person.Geschlecht == Gender.Male;
         // Setting false assigns Female, so these two flags can never produce Unknown; IstWeiblich
         // mirrors this.
         set => Person.Geschlecht = value ? Gender.Male : Gender.Female;
      }

      public bool IstWeiblich
      {
         get => Person.Geschlecht == Gender.Female;
         set => Person.Geschlecht = value ? Gender.Female : Gender.Male;
      }

      public PersonReview(IPerson p, string comment)
      {
         // The stamp is refreshed even when comment is empty.
         LatestImportTimeStamp = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString();
         Person = p;

         if (!string.IsNullOrEmpty(comment))
         {
            // This replaces any existing note rather than appending to it.
            Comment = comment + "\n#Importiert " + LatestImportTimeStamp;
         }

         // Persons with unknown gender start out marked for removal.
         ToRemove = p.Geschlecht == Gender.Unknown;
      }

      public PersonReview(IPerson p)
      {
         Person = p;
         ToRemove = p.Geschlecht == Gender.Unknown;
      }

      public string Comment
      {
         get => Person.Note;
         set => Person.Note = value;
      }
   }
}
