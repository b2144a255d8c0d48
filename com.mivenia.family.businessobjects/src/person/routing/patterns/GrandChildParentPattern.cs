/*
 * Merges a path whose edges are all Parent or all Child into one edge of that type, adding up
 * their distances.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.person.routing.patterns
{
    internal class GrandChildParentPattern : RelationPattern
    {
        public GrandChildParentPattern(IEnumerable<Edge> edges)
            : base(edges)
        {
        }

        public override bool Applies()
        {
            // First throws on an empty list, and a single Parent or Child edge already matches.
            var sameType = First();

            var hasAdjunct = Edges.All(e => e.Type == sameType.Type) &&
                             (sameType.Type == TypeOfEdge.Parent || sameType.Type == TypeOfEdge.Child);

            return hasAdjunct;
        }

        public override Edge Apply()
        {
            // Three Parent edges of distance 1 become one Parent edge carrying 3 and 1.
            return new Edge(First().FromPerson, Last().ToPerson, First().Type, MergeRelationAttributes(),
                Edges.Sum(e => e.Distance), 1);
        }
    }
}
