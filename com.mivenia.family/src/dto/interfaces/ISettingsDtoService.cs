using com.mivenia.family.interfaces;

namespace com.mivenia.family.dto.interfaces
{
  /// <summary>
  /// The settings as a DTO for the dialogs, loaded from and saved through the persisted settings.
  /// </summary>
  public interface ISettingsDtoService : IPersistentSettings, com.mivenia.framework.common.services.interfaces.IBusinessService
  {
    SettingsDto ToSettings { get; }

    bool IsLoaded { get; set; }
  }
}
