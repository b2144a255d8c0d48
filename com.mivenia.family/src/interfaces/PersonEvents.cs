/*
 * Declares handler types for a chosen person, a changed person list and each parsed person with a
 * total count.
 */
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.interfaces
{
  public delegate void PersonSelectedEvent(IPerson person);

  public delegate void PersonListChangedEvent();

  public delegate void PersonParsedEvent(IPerson person, int totalCount);
}
