/*
 * Collaborator that is handed children through Announce and has a separate Display step.
 */
using System.Collections.Generic;

namespace com.mivenia.family.businessobjects.person.interfaces
{
    public interface ICommonChildren
    {
        void Announce(IEnumerable<IPerson> children);

        void Display();
    }
}
