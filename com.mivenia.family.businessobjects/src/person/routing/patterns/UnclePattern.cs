/*
 * Recognises parents, then exactly one sibling, then fewer child generations than parent
 * generations. It folds the path into one uncle edge.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.person.routing.patterns
{
    internal class UnclePattern : RelationPattern
    {
        public UnclePattern(IEnumerable<Edge> edges)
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
            // True when an edge of any type follows the parent, sibling and child runs; such paths
            // are rejected.
            var containsParentAfter =
                Edges
                    .SkipWhile(e => e.Type == TypeOfEdge.Parent)
                    .SkipWhile(e => e.Type == TypeOfEdge.Sibling)
                    .SkipWhile(e => e.Type == TypeOfEdge.Child)
                    .Any();

            return countSibling == 1 && childDistance < parentDistance && !containsParentAfter;
        }

        public override Edge Apply()
        {
            var parentDistance = ParentDistance();

            var childDistance = ChildDistance();

            // The first integer is the excess of parent generations over child generations, and
            // the second is the child distance plus one. For example, Parent(1), Parent(1),
            // Sibling gives 2 and 1.
            return new Edge(First().FromPerson, Last().ToPerson, TypeOfEdge.Uncle, MergeRelationAttributes(),
                parentDistance - childDistance,
                childDistance + 1);
        }
    }
}
