/*
 * Exposes application settings to the UI as a lazily built SettingsDto and passes save and load
 * calls to the IPersistentSettings root service, returning its integer results unchanged.
 */
using com.mivenia.family.dto;
using com.mivenia.family.dto.interfaces;
using com.mivenia.family.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;

namespace com.mivenia.family.service
{
    public class SettingsDtoService : ISettingsDtoService
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SettingsDtoService));
        
        
        private SettingsDto settingsDto = null;
        /// <summary>
        /// Resolved when the object is constructed, so the root service must already be registered
        /// at that point.
        /// </summary>
        readonly IPersistentSettings persistence= Application.Instanz.GetRootService <IPersistentSettings>();
        public SettingsDto ToSettings //document object Model Used in UI
        {
            get 
            {
                using (log.GetTracer())
                {
                    // Built once from the ISettings root service and cached; a later ReadFromDisk
                    // does not rebuild it.
                    if (settingsDto == null)
                    {
                        settingsDto = new SettingsDto();
                        settingsDto.TransferToDto(Application.Instanz.GetRootService<ISettings>());
                    }
                    return settingsDto;
                }
            }
        }

        /// <summary>
        /// Only stored here; callers set and read the flag.
        /// </summary>
        private bool _isLoaded = false;

        public bool IsLoaded
        {
            get
            {
                return _isLoaded;
            }

            set
            {
                _isLoaded = value;
            }
        }

        public int SaveToDisk()
        {
            return persistence.SaveToDisk(); ;
        }

        public int ReadFromDisk()
        {
            return persistence.ReadFromDisk(); ;
        }
    }
}
