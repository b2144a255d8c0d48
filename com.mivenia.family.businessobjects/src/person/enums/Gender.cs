/*
 * Gender values, with conversion delegated to GenderTypeConverter through the TypeConverter
 * attribute.
 */
using System.ComponentModel;

namespace com.mivenia.family.businessobjects.person.enums
{
      [TypeConverter(typeof(GenderTypeConverter))]
    public enum Gender
    {
        Male,
        Female,
        Unknown
    }
}
