/*
 * Decides which project file opens at startup from two per-user registry settings. A static file
 * name, when set, replaces the last recent file, and the DoStartEmpty flag overrides both.
 */
using Microsoft.Win32;

using com.mivenia.framework.common;

namespace com.mivenia.family.files
{
	public class StartWithFile
	{
		private const string KEY = @"SOFTWARE\mivenia\dallaNor";

		private readonly string lastRecentFile;

		public StartWithFile(string lastRecentFile)
		{
			this.lastRecentFile = lastRecentFile;
		}

		public bool StartEmpty
		{
			get
			{
				// Also true when neither a static file nor a last recent file is available,
				// because FileName would then be null or empty.
				return (DoStartEmpty || string.IsNullOrEmpty(FileToStartWith));
			}
		}

		public string FileName
		{
			get
			{
				if (DoStartEmpty) return string.Empty;

				return FileToStartWith;
			}
		}

		public bool DoStartEmpty
		{
			get
			{
				return RegistryAccessor.HKCUReadBool(KEY, @"DoStartEmpty");
			}
			set
			{
				RegistryAccessor.HKCUWrite(KEY, @"DoStartEmpty", value);
			}
		}

		public string DoStartWithStaticFile
		{
			get
			{
				return RegistryAccessor.HKCUReadString(KEY, @"DoStartWithStaticFile");
			}
			set
			{
				RegistryAccessor.HKCUWrite(KEY, @"DoStartWithStaticFile", value);
			}
		}

		private string FileToStartWith
		{
			get
			{
				while (true)
				{
					string overriding = DoStartWithStaticFile;
					if (string.IsNullOrEmpty(overriding))
					{
						return lastRecentFile;
					}

					return overriding;
				}
			}
		}
	}
}
