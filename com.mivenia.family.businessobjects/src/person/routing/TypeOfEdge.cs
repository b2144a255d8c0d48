/*
 * Edge kinds: the first five mirror IPersonRouting's link collections, and the other seven are the
 * kinds the pattern classes create.
 */
namespace com.mivenia.family.businessobjects.person.routing
{
    internal enum TypeOfEdge
    {
        Sibling,
        Partner,
        Child,
        Parent,
        Friend,
        SiblingInLaw,
        ParentInLaw,
        ChildInLaw,
        Nephew,
        Uncle,
        Cousin,
        Schwippschwager
    }
}
