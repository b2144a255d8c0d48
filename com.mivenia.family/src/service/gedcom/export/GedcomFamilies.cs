/*
 * Keeps the families of a GEDCOM export by numeric id and finds the family that holds a person as
 * a parent or as a child.
 */
using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.service.gedcom.export
{
    internal class GedcomFamilies
    {
        private readonly IDictionary<int, GedcomFamily> families = new Dictionary<int, GedcomFamily>();

        public GedcomFamily DefineFamily(int id)
        {
            // Defining an id again replaces the earlier family under that id with a new empty one.
            var family = new GedcomFamily();
            families[id] = family;
            return family;
        }

        public int WithParent(IPerson parent)
        {
            // Gives 0 when no family holds the person as a parent; WithChild does the same for
            // children.
            return families.Where(kvp => kvp.Value.HasParent(parent))
                           .Select(kvp => kvp.Key)
                           .FirstOrDefault();
        }

        public int WithChild(IPerson child)
        {
            return families.Where(kvp => kvp.Value.HasChild(child))
                           .Select(kvp => kvp.Key)
                           .FirstOrDefault();
        }
    }
}
