/*
 * Converts Severity values to and from their English names and the integers 0 to 3 for the
 * component-model type conversion system. Strings and Int32 values are matched exactly, unknown
 * ones throw FormatException, and all other source or target types are left to the TypeConverter
 * base class.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.common.validation
{
    /// <summary>
    /// Implements a TypeConverter for <see cref="Severity"/>.
    /// </summary>
    public class SeverityTypeConverter : TypeConverter
    {

        public override Object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, Object value)
        {
            // Only exact, case-sensitive names are accepted, so "warning" throws. Int32 is matched
            // by its boxed type, so a long or short holding 2 goes to the base class instead.
            if (value is String)
            {
                return ConvertFromStringInternal((String)value);
            }
            if (value is Int32)
            {
                return ConvertFromIntInternal((Int32)value);
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override Object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, Object value, Type destinationType)
        {
            // A value that already has the requested type, such as any value asked for as object,
            // is returned unchanged.
            if (destinationType.IsInstanceOfType(value))
            {
                return value;
            }
            if (value is Severity && destinationType == typeof(String))
            {
                return ConvertToStringInternal((Severity)value);
            }
            if (value is Severity && destinationType == typeof(int))
            {
                // The number comes from the switch below rather than from the enum's own numeric
                // values, so Warning always maps to 2 here.
                return ConvertToIntInternal((Severity)value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        private static Severity ConvertFromStringInternal(String value)
        {
            switch (value)
            {
                case "None":
                    return Severity.None;
                case "Information":
                    return Severity.Information;
                case "Warning":
                    return Severity.Warning;
                case "Error":
                    return Severity.Error;
            }
            throw new FormatException("'" + value + "' is no valid Severity value.");
        }

        private static Severity ConvertFromIntInternal(Int32 value)
        {
            switch (value)
            {
                case 0:
                    return Severity.None;
                case 1:
                    return Severity.Information;
                case 2:
                    return Severity.Warning;
                case 3:
                    return Severity.Error;
            }
            // Numbers outside 0 to 3, such as 4 or -1, throw FormatException rather than producing
            // an undefined Severity.
            throw new FormatException("'" + value + "' is no valid Severity value.");
        }

        private static String ConvertToStringInternal(Severity value)
        {
            switch (value)
            {
                case Severity.None:
                    return "None";
                case Severity.Information:
                    return "Information";
                case Severity.Warning:
                    return "Warning";
                case Severity.Error:
                    return "Error";
            }
            // Reached only for a Severity outside the four named cases, such as one cast from an
            // unlisted number.
            throw new FormatException("The Severity value '" + value + "' is not supported.");
        }

        private static Int32 ConvertToIntInternal(Severity value)
        {
            switch (value)
            {
                case Severity.None:
                    return 0;
                case Severity.Information:
                    return 1;
                case Severity.Warning:
                    return 2;
                case Severity.Error:
                    return 3;
            }
            throw new FormatException("The Severity value '" + value + "' is not supported.");
        }

    }
}
