using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.dto.interfaces
{
  /// <summary>
  /// One address of a person as the grids and detail fields bind it.
  /// </summary>
  public interface IPersonAddressDto
  {
    bool IsNotNull { get; }

    string DateMovedIn { get; }

    string DateMovedInDisplay { get; }

    ILocation Address { get; }

    string StreetHnr { get; }

    string PostCode { get; }

    string City { get; }

    string State { get; }

    string Country { get; }

    string GeoCoded { get; }
  }
}
