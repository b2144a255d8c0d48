/*
 * The result of an analysis: short and detailed texts, a consanguinity flag, and shortening.
 */
namespace com.mivenia.family.businessobjects.person.interfaces
{
    public interface IRelation
    {
        string Short { get; }

        string Detailed { get; }

        bool Consanguine { get; }

        IRelation Shorten();
    }
}
