/*
 * Extension that maps a sequence of relationships to their relatives. It is evaluated lazily
 * through LINQ and gives one person per relationship, in the same order.
 */
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft;
using System.Collections.Generic;
using System.Linq;

namespace com.mivenia.family.businessobjects.person.relations
{
    public static class RelationHelper
    {
        public static IEnumerable<IPerson> Persons(this IEnumerable<Relationship> relationships)
        {
            return relationships.Select(r => r.Relative);
        }
    }
}
