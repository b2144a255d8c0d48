namespace com.mivenia.family.dialog.anwendungsdialog.person
{
  /// <summary>
  /// Person commands the main window and the ribbon hand to the open person dialog.
  /// </summary>
  public interface IPersonCommand
  {
    void NewPerson();
    void SwitchToEvents();
    void SwitchToAddresses();
    void AddPersonImage();
    void RemovePersonImage();
    void CutPersonImage();
    void ResetPersonImageCut();
    void RotatePersonImageLeft();
    void RotatePersonImageRight();
    void AddAddressImage();
    void RemoveAddressImage();
    void CutAddressImage();
    void ResetAddressImageCut();
    void RotateAddressImageLeft();
    void RotateAddressImageRight();
    void AddEventImage();
    void RemoveEventImage();
    void CutEventImage();
    void ResetEventImageCut();
    void RotateEventImageLeft();
    void RotateEventImageRight();
  }
}
