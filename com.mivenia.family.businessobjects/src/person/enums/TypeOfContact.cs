/*
 * Kinds of contact entry, from phones and fax to email and website, converted through
 * TypeOfContactTypeConverter.
 */
using System.ComponentModel;

namespace com.mivenia.family.businessobjects.person.enums
{
   
    [TypeConverter(typeof(TypeOfContactTypeConverter))]
    public enum TypeOfContact
    {
        LandlinePhone,
        MobilePhone,
        Telefax,
        Email,
        Website
    }
}
