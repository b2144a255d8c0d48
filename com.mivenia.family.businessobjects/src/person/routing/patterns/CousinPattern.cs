/*
 * Recognises a path of parent edges, then exactly one sibling, then as many child generations as
 * parent generations. It folds that path into one cousin edge whose second integer is the parent
 * distance.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.person.routing.patterns
{
    internal class CousinPattern : RelationPattern
    {
        public CousinPattern(IEnumerable<Edge> edges)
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
            // True if any edge follows the parent, sibling and child runs; such paths are
            // rejected.
            var containsChildAfter =
                Edges
                    .SkipWhile(e => e.Type == TypeOfEdge.Parent)
                    .SkipWhile(e => e.Type == TypeOfEdge.Sibling)
                    .SkipWhile(e => e.Type == TypeOfEdge.Child)
                    .Any();

            // childDistance > 0 rules out plain sibling paths, where both sums are 0.
            return countSibling == 1 && childDistance == parentDistance && childDistance > 0 && !containsChildAfter;
        }

        public override Edge Apply()
        {
            var parentDistance = ParentDistance();

            // Example: Parent(1), Parent(1), Sibling, Child(1), Child(1) sums to 2 on both sides,
            // so the new edge gets the integers 1 and 2.
            return new Edge(First().FromPerson, Last().ToPerson, TypeOfEdge.Cousin, MergeRelationAttributes(), 1,
                parentDistance);
        }
    }
}
