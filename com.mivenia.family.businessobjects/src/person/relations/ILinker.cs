/*
 * Link takes one relative and returns bool; Lookup returns a sequence of persons.
 */
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.person.relations
{
    public interface ILinker
    {
        bool Link(interfaces.IPerson relative);

        IEnumerable<interfaces.IPerson> Lookup();
    }
}
