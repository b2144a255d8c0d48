/*
 * Converts the DialogName enum to and from strings, for example for designers and property grids.
 * Only Diagnose is mapped in either direction, and any other string or enum value throws
 * FormatException. Values that are neither strings nor enums fall through to the base
 * TypeConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace com.mivenia.framework.gui.dialog {
    /// <summary>
    /// Converts DialogNames to string and string to DialogNames
    /// </summary>
    public class DialogNamesTypeConverter : TypeConverter {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
            if (value is string) {
                return ConvertFromStringInternal((string) value);
            }

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value,
            Type destinationType) {
            // A value that already has the destination type is returned unchanged, for example a
            // DialogName requested as DialogName.
            if (destinationType.IsInstanceOfType(value)) {
                return value;
            }

            if (value is DialogNames.DialogName && destinationType == typeof(string)) {
                return ConvertToStringInternal((DialogNames.DialogName) value);
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        private static DialogNames.DialogName ConvertFromStringInternal(string value) {
            // The comparison is exact and case-sensitive, so "diagnose" or "Person" throws.
            if (value == DialogNames.Diagnose) {
                return DialogNames.DialogName.Diagnose;
            }

            throw new FormatException($"'{value}' is no valid Dialog value.");
        }

        private static string ConvertToStringInternal(DialogNames.DialogName value) {
            // DialogName.Person has no mapping here and throws.
            if (value == DialogNames.DialogName.Diagnose) {
                return DialogNames.Diagnose;
            }

            throw new FormatException($"The Dialog value '{value}' is not supported.");
        }
    }
}
