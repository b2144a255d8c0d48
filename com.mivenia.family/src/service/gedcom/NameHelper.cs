/*
 * Extension methods on a GEDCOM individual record read single parts of its name. Each accessor
 * returns the part only when the record's Name object exists and that part is non-empty; otherwise
 * it returns a fallback. The fallback for the given name is a resource text, for the last name it
 * is a resource text formatted with the record id, and for the other parts it is the empty string.
 * SkipIndividualRecord looks at the full name instead of a single part.
 */
namespace com.mivenia.family.service.gedcom
{
  using System;

  using com.mivenia.gedcom.records.nonstandard;
  using com.mivenia.gedcom.records;

  public static class NameHelper
  {
    /// <summary>
    /// True only when the full name begins with NonStandardIndividualRecord.NO_NAMES_TEXT; a null
    /// Name or an empty full name gives false.
    /// </summary>
    public static bool SkipIndividualRecord(this GedcomIndividualRecord record)
    {
      if (record.Name != null)
      {
        if (string.IsNullOrEmpty(record.Name.FullName) == false)
        {
          if (record.Name.FullName.StartsWith(NonStandardIndividualRecord.NO_NAMES_TEXT))
          {
            return true;
          }
        }
      }

      return false;
    }

    public static string GivenName(this GedcomIndividualRecord record)
    {
      if (record.Name != null)
      {
        if (string.IsNullOrEmpty(record.Name.GivenName) == false)
        {
          return record.Name.GivenName;
        }
      }

      // Unlike the optional parts below, a missing given name yields a resource text rather than
      // the empty string.
      return Resources.TEXT_MISSINING_STRING;
    }

    public static string LastName(this GedcomIndividualRecord record)
    {
      if (record.Name != null)
      {
        if (string.IsNullOrEmpty(record.Name.LastName) == false)
        {
          return record.Name.LastName;
        }
      }

      // record.Id is passed as the first format argument, so the fallback can differ from one
      // record to the next.
      return string.Format(Resources.FALLBACK_LASTNAME, record.Id);
    }

    /// <summary>
    /// Nick name, name at birth, prefix and suffix all fall back to string.Empty, so callers can
    /// join them without null checks.
    /// </summary>
    public static string NickName(this GedcomIndividualRecord record)
    {
      if (record.Name != null)
      {
        if (string.IsNullOrEmpty(record.Name.NickName) == false)
        {
          return record.Name.NickName;
        }
      }

      return string.Empty;
    }

    public static string NameAtBirth(this GedcomIndividualRecord record)
    {
      if (record.Name != null)
      {
        if (string.IsNullOrEmpty(record.Name.NameAtBirth) == false)
        {
          return record.Name.NameAtBirth;
        }
      }

      return string.Empty;
    }

    public static string NamePrefix(this GedcomIndividualRecord record)
    {
      if (record.Name != null)
      {
        if (string.IsNullOrEmpty(record.Name.Prefix) == false)
        {
          return record.Name.Prefix;
        }
      }

      return string.Empty;
    }

    public static string NameSuffix(this GedcomIndividualRecord record)
    {
      if (record.Name != null)
      {
        if (string.IsNullOrEmpty(record.Name.Suffix) == false)
        {
          return record.Name.Suffix;
        }
      }

      return string.Empty;
    }
  }
}
