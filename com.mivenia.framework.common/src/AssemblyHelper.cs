/*
 * Reads assembly metadata and the .NET Framework installation state. The Assembly* properties read
 * attributes from Assembly.GetExecutingAssembly(), which is the assembly containing this class,
 * and return an empty string when an attribute is absent; the title falls back to the file name
 * instead. IsNet35RNewer first checks the Release value under the v4\Full registry key. If that
 * shows no accepted release, it falls back to GetIfNet4IsInstalled and GetIfNet35IsInstalled,
 * which scan the version subkeys below NDP.
 */
using System;
using System.IO;
using System.Reflection;
using com.mivenia.framework.common.logging;
using Microsoft.Win32;

namespace com.mivenia.framework.common
{
	public static class AssemblyHelper
	{
		public static string AssemblyTitle
		{
			get
			{
				using (LogManager.GetTracer (Logger))
				{
					var asmAttrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
					if (asmAttrs.Length > 0)
					{
						var asmTitleAttr = asmAttrs[0] as AssemblyTitleAttribute;
						// An empty title counts as missing, so the file name is used instead.
						if (asmTitleAttr != null && asmTitleAttr.Title != "")
						{
							return asmTitleAttr.Title;
						}
					}
					return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
				}
			}
		}

		public static string AssemblyVersion
		{
			get
			{
				Version v = Assembly.GetExecutingAssembly().GetName().Version;
				// AssemblyName.Version carries all four components, so ToString gives text such as
				// 1.2.0.0.
				return v.ToString();
			}
		}

		public static string AssemblyDescription
		{
			get
			{
				using (LogManager.GetTracer(Logger))
				{
					object[] asmAttrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
					return asmAttrs.Length < 1 ? "" : ((AssemblyDescriptionAttribute)asmAttrs[0]).Description;
				}
			}
		}

		public static string AssemblyProduct
		{
			get
			{
				using (LogManager.GetTracer (Logger))
				{
					object[] asmAttrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
					return asmAttrs.Length < 1 ? "" : ((AssemblyProductAttribute)asmAttrs[0]).Product;
				}
			}
		}

		public static string AssemblyCopyright
		{
			get
			{
				using (LogManager.GetTracer (Logger))
				{
					object[] asmAttrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
					return asmAttrs.Length < 1 ? "" : ((AssemblyCopyrightAttribute)asmAttrs[0]).Copyright;
				}
			}
		}

		public static string AssemblyCompany
		{
			get
			{
				using (LogManager.GetTracer (Logger))
				{
					object[] asmAttrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
					return asmAttrs.Length < 1 ? "" : ((AssemblyCompanyAttribute)asmAttrs[0]).Company;
				}
			}
		}

		public static bool GetIfNet4IsInstalled()
		{
			// An empty machine name makes OpenRemoteBaseKey open the local registry; a missing NDP
			// key means no version was found.
			using (RegistryKey dotNetRegKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "").OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
			{
				if (dotNetRegKey == null)
				{
					return false;
				}

				foreach (string versionKeyName in dotNetRegKey.GetSubKeyNames())
				{
					if (versionKeyName.StartsWith("v"))
					{
						RegistryKey versionKey = dotNetRegKey.OpenSubKey(versionKeyName);
						if (versionKey == null)
						{
							// A version key that cannot be opened ends the whole scan with false,
							// even if a later key would match.
							return false;
						}

						string version = (string)versionKey.GetValue("Version", "");
						// Only the key named exactly v4 can produce true here. It does so when
						// that key has no Install value or an empty one, since GetValue then
						// yields the default empty string.
						if (versionKey.GetValue("Install", "").ToString() == "" && versionKeyName == "v4")
						{
							return true;
						}

						// When the version key has no Version value, its subkeys are checked the
						// same way. For v4, a subkey without an Install value returns true; for
						// other keys this loop can only return false, on a subkey that fails to
						// open.
						if (version == "")
						{
							foreach (string subKeyName in versionKey.GetSubKeyNames())
							{
								RegistryKey subKey = versionKey.OpenSubKey(subKeyName);
								if (subKey == null)
								{
									return false;
								}

								if (subKey.GetValue("Install", "").ToString() == "" && versionKeyName == "v4")
								{
									return true;
								}
							}
						}
					}
				}
			}
			return false;
		}

		public static bool GetIfNet35IsInstalled()
		{
			using (RegistryKey dotNetRegKey = RegistryKey.OpenRemoteBaseKey(RegistryHive.LocalMachine, "").OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\"))
			{
				if (dotNetRegKey == null)
				{
					return false;
				}

				foreach (string versionKeyName in dotNetRegKey.GetSubKeyNames())
				{
					if (versionKeyName.StartsWith("v"))
					{
						RegistryKey versionKey = dotNetRegKey.OpenSubKey(versionKeyName);
						if (versionKey == null)
						{
							return false;
						}
						// The first v3.5 key that opens returns true; none of its values are read.
						if (versionKeyName == "v3.5")
						{
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// This code checks if .Net 4.5 or higher is installed, falling back to a check for .Net 4 or .Net 3.5
		/// </summary>
		public static bool IsNet35RNewer()
		{
			using (LogManager.GetTracer(Logger))
			{
				bool ret = false;
				// This start value matches no case and does not parse as a number, so a missing
				// key leads to the default branch and then to the fallback scans.
				string releaseKey = "xxx";
				try
				{
					// Opens the registry key for the .NET Framework entry.
					using (var ndpKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full", false))
					{
						if (ndpKey != null)
						{
							// If the Release value is absent, GetValue returns null and ToString
							// throws; the catch below turns that, like any registry error, into a
							// log entry.
							releaseKey = ndpKey.GetValue("Release").ToString();
						}
					}
				}
				catch (Exception)
				{
					Logger.Info("Failed to read registry HKLM\\SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full");
				}


				// Known release numbers are matched as strings first, and each logs its own
				// message.
				switch (releaseKey)
				{
					case "378389":
						Logger.Info(".NET 4.5 is installed.");
						ret = true;
						break;
					case "378675":
						Logger.Info(".NET Framework 4.5.1 installed with Windows 8.1 or Windows Server 2012 R2");
						ret = true;
						break;
					case "378758":
						Logger.Info(".NET Framework 4.5.1 installed on Windows 8, Windows 7 SP1, or Windows Vista SP2");
						ret = true;
						break;
					case "379893":
						Logger.Info(".NET Framework 4.5.2");
						ret = true;
						break;
					case "393295":
						Logger.Info(".NET Framework 4.6 on Windows 10");
						ret = true;
						break;
					case "393297":
						Logger.Info(".NET Framework 4.6 on all other OS versions than Windows 10");
						ret = true;
						break;
					case "394254":
						Logger.Info(".NET Framework 4.6.1 on Windows 10 November Update systems");
						ret = true;
						break;
					case "394271":
						Logger.Info(".NET Framework 4.6.1 on all other OS versions than Windows 10 November Update systems");
						ret = true;
						break;
					default:

						long result;
						// Any other numeric value above the highest listed one is accepted. For
						// example, 460798 is greater than 394271 and gives true, while 300000 or a
						// non-numeric value stays false.
						if (long.TryParse(releaseKey, out result))
						{
							if (result > 394271)
							{
								Logger.Info(".NET Framework > 4.6.1");
								ret = true;
							}
						}

						if (!ret)
						{
							Logger.Info(".NET 4.5, 4.5.1, 4.5.2, 4.6 or 4.6.1 or neweer Version is NOT installed: " + releaseKey);
						}
						break;
				}

				if (!ret)
				{
					// Without an accepted release the older registry scans decide, so a machine
					// with only a v3.5 key still yields true.
					ret = GetIfNet4IsInstalled() || GetIfNet35IsInstalled();
				}

				return ret;
			}
		}
		private static readonly ILog Logger = LogManager.GetLogger (typeof (Assembly));
	}
}
