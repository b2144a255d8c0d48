using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.dialog.anwendungsdialog.location
{
  /// <summary>
  /// Location commands the services and the main window hand to the open location dialog.
  /// </summary>
  public interface ILocationCommand
  {
    void UpdateBindingForLocation(ILocation location);
    void ShowAllPersonsLocationsOnMap();
    void ShowAllPersonsEventLocationsOnMap();
  }
}
