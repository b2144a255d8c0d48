/*
 * Collapses exactly three edges, partner then sibling then partner, into one Schwippschwager edge
 * with no attributes.
 */
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.person.routing.patterns
{
    internal class SchwippSchwagerPattern : RelationPattern
    {
        public SchwippSchwagerPattern(IEnumerable<Edge> edges)
            : base(edges)
        {
        }

        public override bool Applies()
        {
            // Unlike the in-law patterns, no marriage is required on either partner edge.
            return Count == 3 && First().Type == TypeOfEdge.Partner && Second().Type == TypeOfEdge.Sibling &&
                   Last().Type == TypeOfEdge.Partner;
        }

        public override Edge Apply()
        {
            return new Edge(First().FromPerson, Last().ToPerson, TypeOfEdge.Schwippschwager, RelationAttributes.None(),
                1, 1);
        }
    }
}
