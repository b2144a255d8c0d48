/*
 * Reduces a path of edges between two persons to one composite edge by testing relation patterns
 * against the stored edge list. Each call builds fresh pattern objects over the same list, so the
 * list must not change between calls. Rank scores which pattern matches, and Shorten returns the
 * matching pattern's replacement edge.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.routing.patterns;

namespace com.mivenia.family.businessobjects.person.routing
{
    internal class Shortening
    {
        private readonly IEnumerable<Edge> _edges;

        public Shortening(IEnumerable<Edge> edges)
        {
            _edges = edges;
        }

        /// <summary>
        /// Scores run from 8 down to 1 in the order tested, and the first match wins; 0 means no
        /// pattern applies.
        /// </summary>
        public int Rank()
        {
            if (new GrandChildParentPattern(_edges).Applies()) return 8;
            if (new NephewPattern(_edges).Applies()) return 7;
            if (new UnclePattern(_edges).Applies()) return 6;
            if (new SiblingInLawPatter(_edges).Applies()) return 5;
            if (new ParentInLawPattern(_edges).Applies()) return 4;
            if (new ChildInLawPattern(_edges).Applies()) return 3;
            if (new CousinPattern(_edges).Applies()) return 2;
            if (new SchwippSchwagerPattern(_edges).Applies()) return 1;


            return 0;
        }

        /// <summary>
        /// Tests patterns in its own fixed order, which differs from Rank's, and returns the first
        /// match's edge.
        /// </summary>
        public Edge Shorten()
        {
            var pattern = new GrandChildParentPattern(_edges);
            if (pattern.Applies()) return pattern.Apply();

            var pattern2 = new SiblingInLawPatter(_edges);
            if (pattern2.Applies()) return pattern2.Apply();

            var pattern3 = new ParentInLawPattern(_edges);
            if (pattern3.Applies()) return pattern3.Apply();

            var pattern4 = new ChildInLawPattern(_edges);
            if (pattern4.Applies()) return pattern4.Apply();
            var pattern8 = new NephewPattern(_edges);
            if (pattern8.Applies()) return pattern8.Apply();

            var pattern7 = new UnclePattern(_edges);
            if (pattern7.Applies()) return pattern7.Apply();

            var pattern5 = new CousinPattern(_edges);
            if (pattern5.Applies()) return pattern5.Apply();

            var pattern6 = new SchwippSchwagerPattern(_edges);
            if (pattern6.Applies()) return pattern6.Apply();


            // Null when no pattern applies, so callers must check before using the result.
            return null;
        }
    }
}
