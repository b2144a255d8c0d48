/*
 * Names the person tree sections; None is zero, so it is every unset value's default.
 */
using System.ComponentModel;

namespace com.mivenia.family.service.navigation
{
  [TypeConverter(typeof(PersonTreeSectionConverter))]
  public enum PersonTreeSection
  {
    None, //Default

    Names,
    
    Birthdays,

    Locations,

    Families,

    LastNames,

    StarSigns,
  }
}
