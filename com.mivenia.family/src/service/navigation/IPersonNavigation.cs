using System;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.service.interfaces;

namespace com.mivenia.family.service.navigation
{
  /// <summary>
  /// Tree navigation for persons, extended by upkeep of addresses, families, birthdays and last
  /// names.
  /// </summary>
  public interface IPersonNavigation : ITreeNavigation<IPerson, PersonTreeSection>
  {
    void AssignPersonToAddress(Location address, IPerson person);

    void DeassignPersonFromAddress(Location address, IPerson person);

    /// <summary>
    /// Receives both the changed and the original location, so entries filed under the old values
    /// can be found.
    /// </summary>
    void AfterAddressChanged(Location changed, Location original);

    /// <summary>
    /// Families are identified by a string name.
    /// </summary>
    void AddPersonToFamily(string family, IPerson person);

    void RemovePersonFromFamily(string family, IPerson person);

    /// <summary>
    /// Fügt dem Porträt eine Zeitliste für die Personen hinzu, die an entsprechenden Tage Geburtstag haben
    /// </summary>
    void AddBirthday(DateTime? birthday, IPerson person);

    void AddLastName(IPerson person);

    /// <summary>
    /// Greift auf die interne PersonenService zu
    /// </summary>
    IPersonService PersonService
    {
      get;
      set;
    }
  }
}
