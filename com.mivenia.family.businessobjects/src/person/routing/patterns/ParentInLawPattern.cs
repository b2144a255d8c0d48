/*
 * Collapses a married partner edge followed by that partner's direct, non-step parent into one
 * parent-in-law edge.
 */
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.person.routing.patterns
{
    internal class ParentInLawPattern : RelationPattern
    {
        public ParentInLawPattern(IEnumerable<Edge> edges)
            : base(edges)
        {
        }

        public override bool Applies()
        {
            // Count is tested first so that First and Last are the two distinct edges. The
            // marriage check only runs after the cheaper type tests pass.
            return Count == 2 && First().Type == TypeOfEdge.Partner && Last().Type == TypeOfEdge.Parent &&
                   Last().Attributes.IsStep == false && Last().Distance == 1 && HasMarriage(First());
        }

        public override Edge Apply()
        {
            return new Edge(First().FromPerson, Last().ToPerson, TypeOfEdge.ParentInLaw, RelationAttributes.None(), 1,
                1);
        }
    }
}
