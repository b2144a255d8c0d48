/*
 * Contract for working out how one routed person is related to another, returned as an IRelation.
 */
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.interfaces
{
    public interface IRelationAnalyzer
    {
        IRelation Analyze(IPersonRouting fromPerson, IPersonRouting toPerson);
    }
}
