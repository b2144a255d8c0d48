/*
 * Recognises parents, then exactly one sibling, then more child generations than parent
 * generations. It folds the path into one nephew edge.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.person.routing.patterns
{
    internal class NephewPattern : RelationPattern
    {
        public NephewPattern(IEnumerable<Edge> edges)
            : base(edges)
        {
        }

        public override bool Applies()
        {
            var parentDistance = ParentDistance();
            var countSibling =
                Edges
                    .SkipWhile(e => e.Type == TypeOfEdge.Parent)
                    .TakeWhile(e => e.Type == TypeOfEdge.Sibling).Count();

            var childDistance = ChildDistance();

            // Any edge left after the parent, sibling and child runs rejects the match.
            var containsChildAfter =
                Edges
                    .SkipWhile(e => e.Type == TypeOfEdge.Parent)
                    .SkipWhile(e => e.Type == TypeOfEdge.Sibling)
                    .SkipWhile(e => e.Type == TypeOfEdge.Child)
                    .Any();

            return countSibling == 1 && childDistance > parentDistance && !containsChildAfter;
        }

        public override Edge Apply()
        {
            var parentDistance = ParentDistance();

            var childDistance = ChildDistance();

            // The first integer is the excess of child generations over parent generations, and
            // the second is the parent distance plus one. For example, Sibling, Child(1), Child(1)
            // gives 2 and 1.
            return new Edge(First().FromPerson, Last().ToPerson, TypeOfEdge.Nephew, MergeRelationAttributes(),
                childDistance - parentDistance,
                parentDistance + 1);
        }
    }
}
