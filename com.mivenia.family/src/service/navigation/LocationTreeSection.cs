/*
 * Names the groupings a location tree offers, converted through LocationTreeSectionConverter.
 */
using System.ComponentModel;

namespace com.mivenia.family.service.navigation
{
  [TypeConverter(typeof (LocationTreeSectionConverter))]
  public enum LocationTreeSection
  {
    None, //Default

    Names,
    Cities,
    PostCodes,
    Countries,
  }
}
