/*
 * Translates PersonTreeSection values to and from fixed German text labels for the TypeConverter
 * infrastructure. Strings are parsed by ConvertToPersonTreeSection, enum values headed for string
 * go through ConvertToString, and other inputs fall back to the base converter. The two switch
 * statements form one mapping and must stay mirror images, so that a value survives a round trip.
 */
using System;
using System.ComponentModel;

namespace com.mivenia.family.service.navigation
{
    public class PersonTreeSectionConverter : TypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value)
        {
            // Only strings are parsed here; any other source type goes to the base class, which
            // throws NotSupportedException for types it cannot handle.
            if (value is string stringValue)
            {
                return ConvertToPersonTreeSection(stringValue);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context,
            System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // A value that already has the requested type is returned as it is, without
            // conversion.
            if (destinationType.IsInstanceOfType(value))
            {
                return value;
            }

            if (value is PersonTreeSection section && destinationType == typeof(string))
            {
                return ConvertToString(section);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        private static string ConvertToString(PersonTreeSection value)
        {
            // An undefined numeric value cast to the enum reaches the default branch and throws
            // instead of producing a label.
            switch (value)
            {
                case PersonTreeSection.None:
                    return "Keine";
                case PersonTreeSection.Names:
                    return "Namen";
                case PersonTreeSection.Birthdays:
                    return "Geburtstage";
                case PersonTreeSection.Locations:
                    return "Wohnorte";
                case PersonTreeSection.Families:
                    return "Familien";
                case PersonTreeSection.LastNames:
                    return "Zusammengesetzte-Nachnamen";
                case PersonTreeSection.StarSigns:
                    return "Sternzeichen";
                default:
                    throw new ArgumentOutOfRangeException(nameof(value));
            }
        }

        private static PersonTreeSection ConvertToPersonTreeSection(string value)
        {
            // Matching is exact and case-sensitive, so a label in different case or with
            // surrounding spaces ends in a FormatException.
            switch (value)
            {
                case "Keine":
                    return PersonTreeSection.None;
                case "Namen":
                    return PersonTreeSection.Names;
                case "Geburtstage":
                    return PersonTreeSection.Birthdays;
                case "Wohnorte":
                    return PersonTreeSection.Locations;
                case "Familien":
                    return PersonTreeSection.Families;
                case "Zusammengesetzte-Nachnamen":
                    return PersonTreeSection.LastNames;
                case "Sternzeichen":
                    return PersonTreeSection.StarSigns;
                default:
                    throw new FormatException($"{value} konnte nicht aufgelöst werden");
            }
        }
    }
}
