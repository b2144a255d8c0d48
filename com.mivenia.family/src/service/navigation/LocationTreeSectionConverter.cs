/*
 * Converts LocationTreeSection values to and from fixed German display strings for the component
 * model. For example, "Ortschaften" becomes Cities and Cities becomes "Ortschaften". fromString
 * and toString hold the same five pairs, so both must change together when a section is added. The
 * culture argument plays no part in either direction. Any source that is not a string, and any
 * target that is not a string, goes to the base TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace com.mivenia.family.service.navigation {

  public class LocationTreeSectionConverter : TypeConverter {

    /// <summary>
    /// Converts the given object to the type of this converter, using the specified context and culture information.
    /// </summary>
    /// <param name="context">
    /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.
    /// </param>
    /// <param name="culture">
    /// The <see cref="T:System.Globalization.CultureInfo" /> to use as the current culture.
    /// </param>
    /// <param name="value">The <see cref="T:System.Object" /> to convert.</param>
    /// <returns>
    /// An <see cref="T:System.Object" /> that represents the converted value.
    /// </returns>
    /// <exception cref="T:System.NotSupportedException">
    /// The conversion could not be performed.
    /// </exception>
    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
      // Only string input is handled here. Any other source type goes to the base class, which
      // raises NotSupportedException for conversions it does not know.
      var stringValue = value as string;
      if (stringValue != null) return fromString(stringValue);
      return base.ConvertFrom(context, culture, value);
    }

    private static LocationTreeSection fromString(string value) {
      // Matching is exact and case-sensitive, so "namen", or "Namen" with a surrounding space,
      // falls through to the FormatException.
      if (value == "Keiner") return LocationTreeSection.None;
      if (value == "Namen") return LocationTreeSection.Names;
      if (value == "Ortschaften") return LocationTreeSection.Cities;
      if (value == "Postleitzahlen") return LocationTreeSection.PostCodes;
      if (value == "Länder") return LocationTreeSection.Countries;
      throw new FormatException("Unbekannter Ort ‚" + value + "‘");
    }

    /// <summary>
    /// Converts the given value object to the specified type, using the specified context and culture information.
    /// </summary>
    /// <param name="context">
    /// An <see cref="T:System.ComponentModel.ITypeDescriptorContext" /> that provides a format context.
    /// </param>
    /// <param name="culture">
    /// A <see cref="T:System.Globalization.CultureInfo" />. If null is passed, the current culture is assumed.
    /// </param>
    /// <param name="value">The <see cref="T:System.Object" /> to convert.</param>
    /// <param name="destinationType">
    /// The <see cref="T:System.Type" /> to convert the <paramref name="value" /> parameter to.
    /// </param>
    /// <returns>
    /// An <see cref="T:System.Object" /> that represents the converted value.
    /// </returns>
    /// <exception cref="T:System.NotSupportedException">
    /// The conversion could not be performed.
    /// </exception>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
      // A value that is already of the target type is returned unchanged. This includes any value
      // when the target is object.
      if (destinationType.IsInstanceOfType(value)) return value;
      if (value is LocationTreeSection && destinationType == typeof(string))
        return toString((LocationTreeSection)value);
      return base.ConvertTo(context, culture, value, destinationType);
    }

    private static string toString(LocationTreeSection value) {
      switch (value) {
        case LocationTreeSection.None: return "Keiner";
        case LocationTreeSection.Names: return "Namen";
        case LocationTreeSection.Cities: return "Ortschaften";
        case LocationTreeSection.PostCodes: return "Postleitzahlen";
        case LocationTreeSection.Countries: return "Länder";
        // Enum values outside the five known sections, such as a cast integer, throw instead of
        // being mapped to a string.
        default: throw new ArgumentOutOfRangeException("value");
      }
    }
  }
}
