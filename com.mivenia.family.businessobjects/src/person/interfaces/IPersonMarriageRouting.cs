/*
 * Lets a person report whether they are married to a given partner.
 */
namespace com.mivenia.family.businessobjects.person.interfaces
{
    public interface IPersonMarriageRouting
    {
        bool HasMarriageWith(IPersonRouting partner);
    }
}
