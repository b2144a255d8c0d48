/*
 * Kinds of life event a person can have, with conversion handled by EventTypeConverter through the
 * TypeConverter attribute.
 */
using System.ComponentModel;

namespace com.mivenia.family.businessobjects.person.ereignis
{

    [TypeConverter(typeof(EventTypeConverter))]
    public enum EventType
    {
        /// <summary>
        /// NotDefined is the first member, so it is the value 0 that an uninitialised EventType
        /// field holds.
        /// </summary>
        NotDefined,
        UserDefined,
        Birth,
        Christening,
        Communion,
        Confirmation,
        MoveToPlace,
        Partnership,
        Engagement,
        Marriage,
        Parting,
        Divorce,
        BirthOfChild,
        EducationDegree,
        StartOfOccupation,
        Immigration,
        Burial,
        Death,
        Emigration,
        BarMitzvah,
        BatMitzvah,
        Adoption,
        Cremation,
        Naturalization
    }
}
