/*
 * Base class for the path patterns. It holds an edge sequence and offers positional accessors,
 * sums over the leading Parent, Sibling and Child runs, a marriage test and attribute merging.
 * Subclasses test the sequence in Applies and build the replacement edge in Apply, which assumes
 * Applies returned true. Every helper enumerates the sequence again, so it must yield the same
 * edges in the same order each time.
 */
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.routing.patterns
{
    internal abstract class RelationPattern
    {
        private readonly IEnumerable<Edge> _edges;

        protected RelationPattern(IEnumerable<Edge> edges)
        {
            _edges = edges;
        }


        protected IEnumerable<Edge> Edges => _edges;

        protected int Count => _edges.Count();

        /// <summary>
        /// True if either endpoint implements IPersonMarriageRouting and reports a marriage with
        /// the other; false when neither does.
        /// </summary>
        internal static bool HasMarriage(Edge partnership)
        {
            var marriage = partnership.FromPerson as IPersonMarriageRouting;
            var marriage2 = partnership.ToPerson as IPersonMarriageRouting;
            return (marriage != null && marriage.HasMarriageWith(partnership.ToPerson)) ||
                   (marriage2 != null && marriage2.HasMarriageWith(partnership.FromPerson));
        }

        protected Edge First()
        {
            return _edges.First();
        }

        /// <summary>
        /// Throws when the sequence has fewer than two edges, so callers check Count first.
        /// </summary>
        protected Edge Second()
        {
            return _edges.ElementAt(1);
        }

        protected Edge Last()
        {
            return _edges.Last();
        }

        /// <summary>
        /// Sums the Distance of the leading Parent edges; 0 when the path does not start with one.
        /// </summary>
        protected int ParentDistance()
        {
            return _edges.TakeWhile(e => e.Type == TypeOfEdge.Parent).Sum(e => e.Distance);
        }

        /// <summary>
        /// Skips the leading Parent and Sibling runs, then sums the Child run that follows.
        /// </summary>
        protected int ChildDistance()
        {
            return
                _edges.SkipWhile(e => e.Type == TypeOfEdge.Parent)
                    .SkipWhile(e => e.Type == TypeOfEdge.Sibling)
                    .TakeWhile(e => e.Type == TypeOfEdge.Child).Sum(e => e.Distance);
        }

        /// <summary>
        /// Step outranks half: a single step edge anywhere makes the result Step, even alongside
        /// half edges.
        /// </summary>
        protected RelationAttributes MergeRelationAttributes()
        {
            var list = _edges.ToArray();
            if (list.Any(e => e.Attributes.IsStep)) return RelationAttributes.Step();

            if (list.Any(e => e.Attributes.IsHalf)) return RelationAttributes.Half();

            return RelationAttributes.None();
        }

        public abstract bool Applies();
        public abstract Edge Apply();
    }
}
