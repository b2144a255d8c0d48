/*
 * Keeps application settings in four in-memory caches (plain strings, integers, encrypted strings
 * and encrypted integers). The typed Get methods fill these caches lazily from the application's
 * appSettings, and the Set methods change them only in memory. The constructor calls ReadFromDisk,
 * which invokes every public property getter so those getters seed the caches, then overlays
 * values from the per-profile config file. SaveToDisk writes all cached entries back into the
 * appSettings section of that profile file. Booleans and Severity values share the string cache as
 * text.
 */
namespace com.mivenia.family.application
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Configuration;
	using System.Globalization;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Xml;

	using framework.common;
	using framework.common.logging;
	using framework.common.validation;

	using framework.gui.service;
	using framework.gui.service.interfaces;

	public class ApplicationSettings: interfaces.IPersistentSettings, framework.common.services.interfaces.ITechnicalService, framework.common.services.interfaces.IApplicationService
	{
		public ApplicationSettings(string appname, string directory)
		{
			using (LogManager.GetTracer(Log))
			{
				this.ProfilDirectory = directory;
				this.ApplicationName = appname;
				this.ints = new Dictionary<string,int>();
				this.strings = new Dictionary<string, string>();
				this.encryptedStrings = new Dictionary<string, string>();
				this.encryptedIntegers = new Dictionary<string, string>();
				// The dictionaries must exist before ReadFromDisk, because the property getters it
				// invokes cache into them; num counts the properties handled without an exception.
				var num = this.ReadFromDisk();
				Log.Info("Application settings successfully initialized. " + num + " settings found.");
			}
		}

		public int GetInt(string key)
		{
			return this.GetInt(key, 0);
		}

		public int GetInt(string key, int defaultVal)
		{
			if (!this.ints.ContainsKey(key))
			{
				// A missing or empty appSettings entry yields defaultVal, and that default is
				// cached, so a later call with a different default still returns the first one
				// until SetInt or ReadFromDisk replaces it.
				int val = string.IsNullOrEmpty(ConfigurationManager.AppSettings[key]) ? defaultVal : (int) this.settingsReader.GetValue(key, typeof (int));
				this.ints[key] = val;
			}
			return this.ints[key];
		}

		public int GetIntCrypted(string key)
		{
			return this.GetIntCrypted(key, 0);
		}

		public int GetIntCrypted(string key, int defaultVal)
		{
			if (this.encryptedIntegers.ContainsKey(key))
			{
				return int.Parse(Encrypter.DecryptString(this.encryptedIntegers[key], CryptPass));
			}
			// If the key is not cached, the config value is read, encrypted from its invariant
			// text and cached, and the recursive call then takes the cached branch to decrypt and
			// parse it. Any exception, including a missing key, returns defaultVal without
			// caching, so the config is read again on the next call.
			try
			{
				int val = (int) this.settingsReader.GetValue(key, typeof(int));
				var encString = Encrypter.EncryptString(val.ToString(CultureInfo.InvariantCulture), CryptPass);
				this.encryptedIntegers[key] = encString;
				return this.GetIntCrypted(key, defaultVal);
			}
			catch(Exception)
			{
				return defaultVal;
			}

		}
		public string GetString(string key)
		{
			return this.GetString(key, "");
		}

		public string GetString(string key, string defaultVal)
		{
			if (!this.strings.ContainsKey(key))
			{
				var val = string.IsNullOrEmpty(ConfigurationManager.AppSettings[key]) ? defaultVal : (string) this.settingsReader.GetValue(key, typeof (string));
				this.strings[key] = val;
			}
			return this.strings[key];
		}

		public string GetStringCrypted(string key)
		{
			return this.GetStringCrypted(key, string.Empty);
		}

		public string GetStringCrypted(string key, string defaultVal)
		{
			if (this.encryptedStrings.ContainsKey(key))
			{
				return Encrypter.DecryptString(this.encryptedStrings[key], CryptPass);
			}
			try
			{
				// The config value is cached as read, without encrypting, and the recursive call
				// decrypts it, so the entry is taken to be in the encrypted form SaveToDisk
				// writes.
				var val = (string) this.settingsReader.GetValue(key, typeof (string));
				this.encryptedStrings[key] = val;
				return this.GetStringCrypted(key, defaultVal);
			}
			catch(Exception)
			{
				// On failure the encrypted default is cached, so later calls return this default
				// even when passed another one.
				this.encryptedStrings[key] = Encrypter.EncryptString(defaultVal, CryptPass);
				return defaultVal;
			}
		}

		public bool GetBool(string key)
		{
			return this.GetBool(key, false);
		}

		public bool GetBool(string key, bool defaultValue)
		{
			// Shares the strings cache with GetString and GetSeverity under the same key; the
			// default is stored as "True"/"False" text and parsed by StringToBool on every call.
			if (!this.strings.ContainsKey(key))
			{
				bool isValueEmpty = string.IsNullOrEmpty(ConfigurationManager.AppSettings[key]);
				var val = isValueEmpty ? defaultValue.ToString(CultureInfo.InvariantCulture) : (string) this.settingsReader.GetValue(key, typeof (string));
				this.strings[key] = val;
			}
			return StringToBool(this.strings[key]);
		}

		public Severity GetSeverity(string key)
		{
			return this.GetSeverity(key, Severity.None);
		}

		public Severity GetSeverity(string key, Severity defaultValue)
		{
			if (!this.strings.ContainsKey(key))
			{
				// The default is stored as its string form and converted back by StringToSeverity
				// on every call.
				var val = string.IsNullOrEmpty(ConfigurationManager.AppSettings[key]) ? SeverityToString(defaultValue) : (string) this.settingsReader.GetValue(key, typeof (string));
				this.strings[key] = val;
			}
			return StringToSeverity(this.strings[key]);
		}

		/// <summary>
		/// Like the other setters, this changes only the cache; nothing reaches the file until
		/// SaveToDisk.
		/// </summary>
		public void SetInt(string key, int n)
		{
			using(LogManager.GetTracer(Log))
			{
				this.ints[key] = n;
			}
		}

		/// <summary>
		/// This method saves the value of the setting in an encrypted form.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="uncrytedInt"></param>
		public void SetIntCrypted(string key, int uncrytedInt)
		{
			using(LogManager.GetTracer(Log))
			{
				// The invariant-culture text of the number is encrypted, so GetIntCrypted parses
				// it back the same way in any culture.
				var encString = Encrypter.EncryptString(uncrytedInt.ToString(CultureInfo.InvariantCulture), CryptPass);
				this.encryptedIntegers[key] = encString;
			}
		}
		/// <summary>
		/// This method saves the value of the setting in a normal form.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="n"></param>
		public void SetString(string key, string n)
		{
			using(LogManager.GetTracer(Log))
			{
				this.strings[key] = n;
			}
		}
		/// <summary>
		/// This method saves the value of the setting in an encrypted form.
		/// </summary>
		/// <param name="key"></param>
		/// <param name="uncryptedString"></param>
		public void SetStringCrypted(string key, string uncryptedString)
		{
			using(LogManager.GetTracer(Log))
			{
				this.encryptedStrings[key] = Encrypter.EncryptString(uncryptedString, CryptPass);
			}
		}

		public void SetBool(string key, bool b)
		{
			using(LogManager.GetTracer(Log))
			{
				this.strings[key] = BoolToString(b);
			}
		}

		public void SetSeverity(string key, Severity severity)
		{
			using(LogManager.GetTracer(Log))
			{
				this.strings[key] = SeverityToString(severity);
			}
		}
		public int SaveToDisk()
		{
			using(LogManager.GetTracer(Log))
			{
				int count = 0;
				var assemblyFileName = Path.Combine(Io.ApplicationPath, this.ApplicationName + ".exe.config");
				var fileName = Path.Combine(this.ProfilDirectory, this.ApplicationName + ".exe.config");
				// Reads the profile copy when it exists, otherwise the config beside the
				// executable, but saves to the profile path, so the first save creates the profile
				// copy.
				string readFileName = File.Exists(fileName) ? fileName : assemblyFileName;
				var doc = new XmlDocument();
				doc.Load(readFileName);

				if (doc.DocumentElement != null)
				{
					var appSettingsNode = doc.DocumentElement.SelectSingleNode("appSettings");
					if (appSettingsNode != null)
					{
						// RemoveAll drops every existing child and attribute of appSettings, so
						// the written file holds only keys present in the four caches.
						appSettingsNode.RemoveAll();
						foreach (string key in this.strings.Keys)
						{
							AppendToParentNode(doc, appSettingsNode, key, this.strings[key]);
							Log.Info("Write " + key + " = " + this.strings[key]);
							count++;
						}
						foreach (string key in this.encryptedStrings.Keys)
						{
							// Encrypted values are written as ciphertext and masked in the log.
							AppendToParentNode(doc, appSettingsNode, key, this.encryptedStrings[key]);
							Log.Info("Write " + key + " = xxxxx");
							count++;
						}

						foreach (string key in this.ints.Keys)
						{
							AppendToParentNode(doc, appSettingsNode, key, this.ints[key].ToString(CultureInfo.InvariantCulture));
							Log.Info("Write " + key + " = " + this.ints[key]);
							count++;
						}
						foreach (string key in this.encryptedIntegers.Keys)
						{
							AppendToParentNode(doc, appSettingsNode, key, this.encryptedIntegers[key]);
							Log.Info("Write " + key + " = xxxxx");
							count++;
						}
					}
				}
				// If the document has no appSettings element, nothing is added, but the loaded
				// document is still saved to the profile path and 0 is returned.
				doc.Save(fileName);
				return count;
			}
		}

		/// <summary>
		/// Scans every add element; elements without a key attribute are skipped, the first match
		/// wins, and null is returned when none matches.
		/// </summary>
		private static XmlNode GetXmlNodeWithKey(XmlDocument doc, string key)
		{
			foreach(XmlNode node in doc.SelectNodes("/configuration/appSettings/add"))
			{
				if (node.Attributes["key"] == null)
					continue;
				if (node.Attributes["key"].Value == key)
					return node;
			}
			return null;
		}

		private static void AppendToParentNode(XmlDocument doc, XmlNode node, string key, string value)
		{
			var newKeyElement = doc.CreateElement("add");
			newKeyElement.SetAttribute("key", key);
			newKeyElement.SetAttribute("value", value);
			node.AppendChild(newKeyElement);
		}

		/// <summary>
		/// Reading application settings from disk.
		/// </summary>
		/// <returns>the number of settings read.</returns>
		public int ReadFromDisk()
		{
			using(LogManager.GetTracer(Log))
			{
				// The current bool provider is kept so the finally block can restore it after
				// BoolTypeConverter is registered as the bool converter for the duration of the
				// read.
				var defaultBoolTyperesolver = TypeDescriptor.GetProvider(typeof(bool));
				var boolProvider = TypeDescriptor.AddAttributes(typeof(bool), new TypeConverterAttribute(typeof(BoolTypeConverter)));
				try
				{

					var fileName = Path.Combine(this.ProfilDirectory, this.ApplicationName + ".exe.config");
					XmlDocument doc = null;
					if (File.Exists(fileName))
					{
						doc = new XmlDocument();
						doc.Load(fileName);
					}

					// GetType gives the runtime type, so public properties of derived classes are
					// read as well.
					Type type = GetType();
					var count = 0;
					foreach (var prop in type.GetProperties())
					{
						string key = "(none)";
						string value = "(none)";
						try
						{
							// Invoking each getter is what seeds the caches: the
							// CheckForUpdatesAtStartup getter calls GetBool, which stores its text
							// in strings, so the list pass below can find that key.
							var oldval = prop.GetGetMethod().Invoke(this, null);
							if (this.encryptedStrings.ContainsKey(prop.Name) || this.encryptedIntegers.ContainsKey(prop.Name))
							{
								Log.Info("Setting "+prop.Name+" to new value.");	
							}
							else
							{
								Log.Info("Setting " + prop.Name + " from " + oldval + " to new value.");	
							}
							if (doc != null && doc.DocumentElement != null)
							{
								// The property name is the appSettings key; for an entry
								// key='CheckForUpdatesAtStartup' value='true' the setter receives
								// true and SetBool caches "True".
								var xpath = string.Format("/configuration/appSettings/add[@key='{0}']", prop.Name);
								var node = doc.DocumentElement.SelectSingleNode(xpath);
								if (node != null && node.Attributes != null)
								{
									var val = node.Attributes["value"].Value;
									// Keys already present in an encrypted cache hold ciphertext
									// in the file, so the text is decrypted before conversion.
									if (this.encryptedStrings.ContainsKey(prop.Name) || this.encryptedIntegers.ContainsKey(prop.Name))
									{
										val = Encrypter.DecryptString(val, CryptPass);
									}
									key = prop.Name;
									value = val;
									// Booleans go through Converter, enums such as Severity through their type
									// converter, other types through Convert.ChangeType.
									prop.SetValue(this, prop.PropertyType == typeof(bool) ? (object) Converter.ConvertFrom<bool>(val) : prop.PropertyType.IsEnum ? TypeDescriptor.GetConverter(prop.PropertyType).ConvertFromInvariantString(val) : Convert.ChangeType(val, prop.PropertyType), null);
								}
							}
							// count includes properties with no entry in the file; only properties
							// whose handling threw are left out.
							count++;
						}
						catch(Exception exception)
						{
							// A failure affects only this property: a warning goes through the
							// message service when one is registered, otherwise through a plain
							// MessageBox, and the loop continues. key and value stay "(none)" when
							// the failure came before the entry was found.
							if (DialogManagerBase.Instanz.HasService<IMessageService>())
							{
								var fullText = "com.mivenia.family.application.applicationsettings.warning.invaliderror" + Environment.NewLine +
								               "com.mivenia.family.application.applicationsettings.warning.errortext" + exception.Message +
								               "com.mivenia.family.application.applicationsettings.warning.affectedkey" + key +
								               "com.mivenia.family.application.applicationsettings.warning.valuetext" + value;
								DialogManagerBase.Instanz.GetService<IMessageService>().ShowWarningBoxPlain("com.mivenia.family.application.applicationsettings.warning.title", fullText);
							}
							else
							{
								MessageBox.Show("com.mivenia.family.application.applicationsettings.warning.invaliderror" + Environment.NewLine + "com.mivenia.family.application.applicationsettings.warning.errortext", "com.mivenia.family.application.applicationsettings.warning.errortext" + exception.Message + "com.mivenia.family.application.applicationsettings.warning.affectedkey" + key + "com.mivenia.family.application.applicationsettings.warning.valuetext" + value, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							}
						}

					}
					// Read lists
					if (doc != null)
					{
						// Keys are copied to a list because the loop writes to the dictionary it
						// walks; every cached key is updated, including keys not backed by a
						// property, and keys absent from the file keep their value.
						var keys = new List<string>(this.strings.Keys);
						foreach (var key in keys)
						{
							var node = GetXmlNodeWithKey(doc, key);
							if (node != null && node.Attributes["value"] != null)
							{
								this.strings[key] = node.Attributes["value"].Value;
							}
						}
						keys = new List<string>(this.ints.Keys);
						foreach (var key in keys)
						{
							var node = GetXmlNodeWithKey(doc, key);
							int val;
							// An int entry is replaced only when its text parses as an
							// invariant-culture integer; otherwise the cached value stays.
							if (node != null && node.Attributes["value"] != null && int.TryParse(node.Attributes["value"].Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out val))
							{
								this.ints[key] = val;
							}
						}
					}
					return count;
				}
				finally
				{
					// Runs even when reading throws, so the bool converter registration never
					// outlives this method.
					TypeDescriptor.RemoveProvider(boolProvider, typeof(bool));
					TypeDescriptor.AddProvider(defaultBoolTyperesolver, typeof(bool));
				}
			}
		}

		readonly string ProfilDirectory;

		/// <summary>
		/// Reads the appSettings of the running application's configuration; GetValue throws when a
		/// key is missing or not convertible, which the crypted getters rely on to fall back to
		/// their defaults.
		/// </summary>
		protected AppSettingsReader settingsReader = new AppSettingsReader();

		private readonly Dictionary<string, int> ints;

		private readonly Dictionary<string, string> strings;

		private readonly Dictionary<string, string> encryptedStrings;

		private readonly Dictionary<string, string> encryptedIntegers;
		
		private static readonly ILog Log = LogManager.GetLogger(typeof(ApplicationSettings));

		readonly string ApplicationName;

		private static string CryptPass
		{
			get { return com.mivenia.framework.common.Encrypter.StandardCryptPass; }
		}

		/// <summary>
		/// Each public property maps to the appSettings key of the same name, which ReadFromDisk
		/// relies on when matching file entries.
		/// </summary>
		public bool CheckForUpdatesAtStartup
		{
			get { return this.GetBool("CheckForUpdatesAtStartup"); }
			set { this.SetBool("CheckForUpdatesAtStartup",value);}
		}
		public string PersonListHiddenColumns
		{
			get { return this.GetString("PersonListHiddenColumns"); }
			set { this.SetString("PersonListHiddenColumns", value); }
		}

		/// <summary>
		/// Comparison is on the lowercased text: "True", "T", "1" and "X" give true, while anything
		/// else, such as "yes", null or empty, gives false.
		/// </summary>
		private static bool StringToBool(string val)
		{
			bool empty = String.IsNullOrEmpty(val);
			if (!empty)
			{
				var sval = val.ToLower();
				switch (sval)
				{
					case "true":
						return true;
					case "t":
						return true;
					case "1":
						return true;
					case "x":
						return true;
					default:
						return false;
				}	
			}
			return false;
		}

		/// <summary>
		/// Produces "True" or "False", which StringToBool reads back after lowercasing.
		/// </summary>
		private static string BoolToString(bool val)
		{
			return val ? bool.TrueString : bool.FalseString;
		}

		/// <summary>
		/// The text must not be null or empty; Converter turns it into a Severity.
		/// </summary>
		private static Severity StringToSeverity(string val)
		{
			Assert.AssertNotNullOrEmpty(val, "severity");
			return Converter.ConvertFrom<Severity>(val);
		}

		private static string SeverityToString(Severity val)
		{
			Assert.AssertNotNull(val, "severity");
			return Converter.ConvertToString<Severity>(val);
		}

	}
}
