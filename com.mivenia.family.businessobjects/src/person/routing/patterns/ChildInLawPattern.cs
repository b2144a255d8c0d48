/*
 * Collapses a two-edge path into one child-in-law edge: a direct child edge followed by a married
 * partner edge.
 */
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.person.routing.patterns
{
    internal class ChildInLawPattern : RelationPattern
    {
        public ChildInLawPattern(IEnumerable<Edge> edges)
            : base(edges)
        {
        }

        public override bool Applies()
        {
            // Count is checked first so that First and Last are two distinct edges. Step children,
            // distances other than 1 and unmarried partners do not qualify.
            return Count == 2 && First().Type == TypeOfEdge.Child && First().Attributes.IsStep == false &&
                   Last().Type == TypeOfEdge.Partner && First().Distance == 1 && HasMarriage(Last());
        }

        public override Edge Apply()
        {
            return new Edge(First().FromPerson, Last().ToPerson, TypeOfEdge.ChildInLaw, RelationAttributes.None(), 1,
                1);
        }
    }
}
