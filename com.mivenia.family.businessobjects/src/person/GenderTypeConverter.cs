/*
 * Converts between Gender values and their text forms for the TypeConverter framework. Reading
 * upper-cases the text and accepts German and English words and short codes, so "male", "Männlich"
 * and "m" all yield Gender.Male. Writing to a string always gives the short code, so reading
 * "Female" and writing it back gives "F". Text that matches no case, and Gender values without a
 * code, raise FormatException instead of falling back to a default.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using static com.mivenia.family.businessobjects.person.NameMachine;

namespace com.mivenia.family.businessobjects.person
{
    public class GenderTypeConverter : TypeConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Only strings are parsed here; any other input, including null, is handed to the base
            // converter.
            string svalue = value as string;
            if (svalue == null)
                return base.ConvertFrom(context, culture, value);

            return ConvertFromStringInternal(svalue);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // A value that is already of the requested type is returned unchanged, so asking for
            // Gender or object gives the enum back without formatting.
            if (destinationType.IsInstanceOfType(value))
                return value;

            if (value is Gender && destinationType == typeof (string))
                return ConvertToStringInternal((Gender) value);

            return base.ConvertTo(context, culture, value, destinationType);
        }

        private static Gender ConvertFromStringInternal(string value)
        {
            // Matching is done on the upper-cased text, so case does not matter, but leading or
            // trailing spaces are not trimmed and make the input fail.
            switch (value.ToUpper())
            {
                case "MÄNNLICH":
                case "MALE":
                case "M":
                    return Gender.Male;

                case "1M":
                    return Gender.MaleIfFirstPart;

                case "?M":
                    return Gender.MostlyMale;

                case "WEIBLICH":
                case "FEMALE":
                case "F":
                    return Gender.Female;

                case "1F":
                    return Gender.FemaleIfFirstPart;

                case "?F":
                    return Gender.MostlyFemale;
                case "?":
                    return Gender.UniSex;
                case "=":
                    return Gender.Unknown;
            }

            throw new FormatException(
                "'" + value + "' is no valid Gender value.");
        }

        private static string ConvertToStringInternal(Gender value)
        {
            switch (value)
            {
                case Gender.Male:
                    return "M";
                case Gender.MaleIfFirstPart:
                    return "1M";
                case Gender.MostlyMale:
                    return "?M";
                case Gender.Female:
                    return "F";
                case Gender.FemaleIfFirstPart:
                    return "1F";
                case Gender.MostlyFemale:
                    return "?F";
                case Gender.UniSex:
                    return "?";
                case Gender.Unknown:
                    return "=";
            }

            throw new FormatException(
                "The Gender value '" + value.ToString() + "' is not supported.");
        }
    }
}
