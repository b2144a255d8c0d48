using com.mivenia.framework.common.logging;
using System.Security.AccessControl;
using com.mivenia.framework.common;
using com.mivenia.family.interfaces;
using System.Diagnostics;

namespace com.mivenia.family.service
{
	// Fournisseur de services pour gérer les paramètres persistants
	public class PersistentSettingsService : IPersistentSettings
	{
		private static readonly ILog Log = LogManager.GetLogger(typeof(PersistentSettingsService));

		// Enregistrer les paramètres sur le disque
		public int SaveToDisk()
		{
			// Forwards to the root service's IPersistentSettings; this class writes nothing
			// itself, so the status code comes entirely from there.
			int status = Application.Instanz.GetRootService<IPersistentSettings>().SaveToDisk();
			Log.Debug(string.Format(hg.hqn(12654), status));
			// The status is returned unchanged, and logging never alters it.
			return status;
		}

		// Lire les paramètres depuis le disque
		public int ReadFromDisk()
		{
			// Reading is delegated the same way, and its status is logged and returned as is.
			int status = Application.Instanz.GetRootService<IPersistentSettings>().ReadFromDisk();
			Log.Debug(string.Format(hg.hqn(14001), status));
			return status;
		}
	}
}
