/*
 * Converts between EventType enum values and German display text through the TypeConverter hooks.
 * ConvertFrom accepts only strings and passes them to a switch that maps each name to its member.
 * ConvertTo turns an EventType into a string through a second switch that is the inverse of the
 * first for every listed member. Any other source or target type is passed to the TypeConverter
 * base implementation.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace com.mivenia.family.businessobjects.person.ereignis
{
  /// <summary>
  /// Maps EventType values to German display names and back.
  /// </summary>
  public class EventTypeConverter : TypeConverter
  {
    #region overrides of TypeConverter

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      string stringValue = value as string;
      // A null value or a non-string value fails this cast, so neither reaches the switch and both
      // go to the base implementation.
      if (stringValue != null)
      {
        // A string that matches no name throws FormatException here and is never handed to the
        // base class, so the base class's own string handling is never used for this converter.
        return ConvertFromStringInternal(stringValue);
      }
      return base.ConvertFrom(context, culture, value);
    }
    
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      // Values already of the target type pass through unchanged.
      if (destinationType.IsInstanceOfType(value))
      {
        return value;
      }
      // Only string targets are converted here; an EventType asked for as int or any other type
      // goes to the base implementation.
      if (value is EventType && destinationType == typeof (string))
      {
        // A value outside the listed members, such as an integer cast to EventType, yields an
        // empty string here rather than an exception.
        return ConvertToStringInternal((EventType) value);
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    #endregion

    /// <summary>
    /// Unlisted enum values give an empty string, and the empty string does not convert back. A new
    /// EventType member must be added to both switches to round-trip.
    /// </summary>
    private static string ConvertToStringInternal(EventType value)
    {
      switch (value)
      {
        case EventType.UserDefined:
          return "Benutzerdefiniert";
        case EventType.Birth:
          return "Geburt";
        case EventType.Christening:
          return "Taufe";
        case EventType.Communion:
          return "Kommunion";
        case EventType.Confirmation:
          return "Konfirmation";
        case EventType.MoveToPlace:
          return "Wohnortwechsel";
        case EventType.Partnership:
          return "Partnerschaft";
        case EventType.Engagement:
          return "Verlobung";
        case EventType.Marriage:
          // The spelling uses "ss", and the reverse switch compares ordinally, so the text
          // "Eheschließung" would not convert back to Marriage.
          return "Eheschliessung";
        case EventType.Parting:
          return "Trennung";
        case EventType.Divorce:
          return "Scheidung";
        case EventType.BirthOfChild:
          return "Kindsgeburt";
        case EventType.EducationDegree:
          return "Ausbildungsabschluss";
        case EventType.StartOfOccupation:
          return "Berufseintritt";
        case EventType.Immigration:
          return "Einwanderung";
        case EventType.Burial:
          return "Beerdigung";
        case EventType.Death:
          return "Tod";
        case EventType.Emigration:
          return "Auswanderung";
        case EventType.Adoption:
          return "Adoption";
        case EventType.Cremation:
          // The umlaut must be the same character in both switches; a string that only looks the
          // same but is built from different code points fails the exact match and throws.
          return "Einäscherung";
        case EventType.Naturalization:
          return "Einbürgerung";
      }
      return string.Empty;
    }

    /// <summary>
    /// The match is exact and case-sensitive. Any unknown text throws a FormatException.
    /// </summary>
    private static EventType ConvertFromStringInternal(string value)
    {
      switch (value)
      {
        case "Benutzerdefiniert":
          return EventType.UserDefined;
        case "Geburt":
          return EventType.Birth;
        case "Taufe":
          return EventType.Christening;
        case "Kommunion":
          return EventType.Communion;
        case "Konfirmation":
          return EventType.Confirmation;
        case "Wohnortwechsel":
          return EventType.MoveToPlace;
        case "Partnerschaft":
          return EventType.Partnership;
        case "Verlobung":
          return EventType.Engagement;
        case "Eheschliessung":
          return EventType.Marriage;
        case "Trennung":
          return EventType.Parting;
        case "Scheidung":
          return EventType.Divorce;
        case "Kindsgeburt":
          return EventType.BirthOfChild;
        case "Ausbildungsabschluss":
          return EventType.EducationDegree;
        case "Berufseintritt":
          return EventType.StartOfOccupation;
        case "Einwanderung":
          return EventType.Immigration;
        case "Beerdigung":
          return EventType.Burial;
        case "Tod":
          return EventType.Death;
        case "Auswanderung":
          return EventType.Emigration;
        case "Adoption":
          return EventType.Adoption;
        case "Einäscherung":
          return EventType.Cremation;
        case "Einbürgerung":
          return EventType.Naturalization;
      }
      // The message quotes the rejected input between single quotes, so an empty string shows as
      // ''.
      throw new FormatException("'" + value + "' is no valid Severity value.");
    }
  }
}
