using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.service.validation
{
  internal class DuplicatePerson
  {
    // --- Constructors ---

    public DuplicatePerson(IPerson person, IPersonService personService)
    {
      _person = person;
      _personService = personService;
    }

    public bool Validate(out string message)
    {
      // Look for a person with at least the same name
      // The name check considers only listed persons whose id differs from the checked one.
      IPerson existing = _personService.PersonList.Where(IsOtherPerson).FirstOrDefault(HasSameName);

      if (existing != null)
      {
        // Look for other name parts
        if (string.IsNullOrEmpty(_person.NamensZusatz) || _person.NamensZusatz == existing.NamensZusatz)
        {
          // The message names the existing person so the user can tell which entry conflicts.
          message = _personService.MessageService.ResourceManager.GetMessage("SavePerson-ConflictingNamesMsg", existing.Name);
          return false;
        }
      }

      message = string.Empty;
      return true;
    }

    // --- Private interface ---

    private bool IsOtherPerson(IPerson p)
    {
      return p.Id != _person.Id;
    }

    private bool HasSameName(IPerson p)
    {
      return p.Rufname == _person.Rufname && p.Nachname == _person.Nachname;
    }

    // --- Fields ---

    private readonly IPerson _person;
    private readonly IPersonService _personService;
  }
}
