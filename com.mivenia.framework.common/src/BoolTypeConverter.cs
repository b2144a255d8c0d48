/*
 * Type converter for bool that reads several yes-words from strings and writes True or False.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace com.mivenia.framework.common
{
	public class BoolTypeConverter : TypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
	        // Only strings are handled here; other source types go to the base class.
	        if (value is string type)
	        {
		        return ConvertFromStringInternal(type);
	        }
	        else
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A value that is already of the target type is returned unchanged.
            if (destinationType.IsInstanceOfType(value))
            {
                return value;
            }
            if ((value is bool) && (destinationType == typeof(string)))
            {
                return ConvertToStringInternal((bool)value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        private static bool ConvertFromStringInternal(string value)
        {
            // The comparison is case-insensitive through ToLower. ja, true, yes and 1 give true;
            // every other string, such as nein, 0 or the empty string, gives false, and this never
            // throws.
            string lower = value.ToLower();
            if (lower == "ja" // Deutsch
                || lower == "true" //Englisch
                || lower == "yes"
                || lower == "1"
                )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The output round-trips: True lowercases to true, which ConvertFromStringInternal reads
        /// back as true.
        /// </summary>
        private static string ConvertToStringInternal(bool value)
        {
            if (value)
            {
                return "True";
            }
            return "False";
        }
    }
}
