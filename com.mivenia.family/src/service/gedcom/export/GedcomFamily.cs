/*
 * Holds the parents and children of one exported family as sets, so each person is stored once per
 * role.
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.service.gedcom.export
{
    internal class GedcomFamily
    {
        private readonly ISet<IPerson> parents = new HashSet<IPerson>();
        private readonly ISet<IPerson> children = new HashSet<IPerson>();

        /// <summary>
        /// Both properties hand out the sets themselves, typed only as sequences.
        /// </summary>
        public IEnumerable<IPerson> Parents => parents;
        public IEnumerable<IPerson> Children => children;

        public bool AddParent(IPerson parent)
        {
            // Returns false when the person is already a parent, leaving the set unchanged.
            return parents.Add(parent);
        }

        public bool AddChild(IPerson child)
        {
            return children.Add(child);
        }

        public bool HasParent(IPerson candidate)
        {
            return parents.Contains(candidate);
        }

        public bool HasChild(IPerson candidate)
        {
            return children.Contains(candidate);
        }
    }
}
