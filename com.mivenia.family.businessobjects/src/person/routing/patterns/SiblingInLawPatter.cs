/*
 * Collapses a two-edge path of a married partner and a sibling, in either order, into one
 * sibling-in-law edge.
 */
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.person.routing.patterns
{
    internal class SiblingInLawPatter : RelationPattern
    {
        public SiblingInLawPatter(IEnumerable<Edge> edges)
            : base(edges)
        {
        }

        public override bool Applies()
        {
            // The marriage test is always applied to whichever edge is the partner edge.
            return Count == 2 && (
                           (First().Type == TypeOfEdge.Partner && HasMarriage(First()) &&
                            Last().Type == TypeOfEdge.Sibling) ||
                           (First().Type == TypeOfEdge.Sibling && Last().Type == TypeOfEdge.Partner &&
                            HasMarriage(Last())));
        }

        public override Edge Apply()
        {
            // Ex from either edge carries over; other attributes such as step or half are dropped.
            return
                new Edge(First().FromPerson, Last().ToPerson, TypeOfEdge.SiblingInLaw,
                    First().Attributes.IsEx || Last().Attributes.IsEx ? RelationAttributes.Ex() : RelationAttributes.None(),
                    1, 1);
        }
    }
}
