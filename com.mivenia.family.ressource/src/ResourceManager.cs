using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Collections.Generic;
using System.Resources;

using com.mivenia.framework.common;
using com.mivenia.framework.common.context;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.collections;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.ressource
{
	/// <summary>
	/// Zentrale Klasse für den Zugriff auf alle Ressourcen in diesem Projekt.
	/// Die Klasse ist als Singleton zu verwenden.
	/// </summary>
	public class ResourceManager : IResourceManager
	{
		private static readonly ILog Logger = LogManager.GetLogger ( typeof ( ResourceManager ));

		private Hashtable _resourceManagers;
		private IsoCode? _language;

		private const string LabelPackageKey   = "Labels"  ;
		private const string MessagePackageKey = "Messages";

		private const string ResourceLanguageEnglisch    = "en";
		private const string ResourceLanguageDeutsch     = "de";
		private const string ResourceLanguageFranzoesisch = "fr";
		private const string ResourceLanguageItalienisch  = "it";
		private const string ResourceLanguageSpanisch     = "es";

		public bool Debug { get; set; }

		///////////////////////////////////////////////////////////////////////
		//
		// Wenn sich die Sprache der Applikation geändert hat
		//
		///////////////////////////////////////////////////////////////////////
		public event LanguageChanged LanguageChangedEvent;
		private void OnLanguageChanged( )
		{ 
			// Both events are raised inside the "LanguageChange" context.
			using ( SimpleContext.Define ( "LanguageChange" ) ) 
			{
				if (LanguageChangedEvent != null)
				{
					// The finished event fires only when at least one LanguageChanged listener
					// exists, and only after all of them have returned.
					LanguageChangedEvent();
					OnLanguageChangeFinished();
				}
			}
		}

		///////////////////////////////////////////////////////////////////////
		//
		// Methode zum senden eines Sprach-Aenderung fertig Events .
		//
		///////////////////////////////////////////////////////////////////////
		public event LanguageChangeFinished LanguageChangeFinishedEvent;
		private void OnLanguageChangeFinished()
		{ 
			if (LanguageChangeFinishedEvent != null)
			{
				LanguageChangeFinishedEvent();
			}
		}

		private readonly Dictionary<string, string> _mapText2ResId = new Dictionary<string, string>();


		////////////////////////////////////////////////////////////////////////////////
		//
		// constructor im file erstellen load alle ressource file 
		//
		////////////////////////////////////////////////////////////////////////////////
		public ResourceManager ()
		{
			InitResources();
			// dates are shown and read in the culture of the loaded language (German), as ChangeLanguage sets it
			Converter.SetCulture( new CultureInfo("de-DE"));
		}

		////////////////////////////////////////////////////////////////////////////////
		//
		// get current language
		//
		////////////////////////////////////////////////////////////////////////////////
		public IsoCode Language {
			get { return _language ?? IsoCode.German; }

			set {
					// Before the first assignment the constructor has loaded German; only a value
					// different from the current language triggers ChangeLanguage.
					bool languagechanged = Language != value ;
					_language = value;
					if ( languagechanged )
						ChangeLanguage ( _language.Value );
				}
		}

		////////////////////////////////////////////////////////////////////////////////
		//
		// Konvertiert Sprach enum werte in string für die Res procedure und
		//
		////////////////////////////////////////////////////////////////////////////////
		public string IsoCode2String(IsoCode code)
		{
			switch (code)
			{
				case IsoCode.German  : 
					return ResourceLanguageDeutsch    ;
				case IsoCode.English : 
					return ResourceLanguageEnglisch    ;
				case IsoCode.Spanish : 
					return ResourceLanguageSpanisch    ;
				case IsoCode.Italian : 
					return ResourceLanguageItalienisch    ;
				case IsoCode.French : 
					return ResourceLanguageFranzoesisch    ;

				// Unknown values fall back to German, matching the default language.
				default: return ResourceLanguageDeutsch ;
			}
		}

		////////////////////////////////////////////////////////////////////////////////
		//
		// String werte in Sprach enum konvertieren für die Ressource Procedure
		//
		////////////////////////////////////////////////////////////////////////////////
		public IsoCode String2IsoCode(string languageCode)
		{
			// Only the first two characters count, e.g. "de-CH" gives German; a string shorter
			// than two characters throws, and unknown codes fall back to English, unlike
			// IsoCode2String, which falls back to German.
			string lc = languageCode.Substring(0,2);
			switch (lc)
			{
				case ResourceLanguageDeutsch    : 
					return IsoCode.German ;
				case ResourceLanguageEnglisch : 
					return IsoCode.English ;
				case ResourceLanguageSpanisch : 
					return IsoCode.Spanish ;
				case ResourceLanguageItalienisch : 
					return IsoCode.Italian ;
				case ResourceLanguageFranzoesisch : 
					return IsoCode.French ;

				default: return IsoCode.English ;
			}
		}

		////////////////////////////////////////////////////////////////////////////////
		//
		// get label string in current locale
		//
		////////////////////////////////////////////////////////////////////////////////
		public string GetLabel( string resourceKey)
		{
			using ( LogManager.GetTracer ( Logger ) )
			{
				// An empty key yields an empty string and is not recorded in the reverse map; a
				// null key throws.
				if (resourceKey.Length == 0)
				{
					return "";
				}
				string rc = GetResource(resourceKey, LabelPackageKey);
				rc = rc.Replace("\\n", Environment.NewLine);
				// Each shown label is mapped back to its key so GetRessourceId can resolve it; a
				// later key with the same text overwrites the earlier entry.
				_mapText2ResId[rc] = resourceKey;
				return rc;
			}
		}

		/// <summary>
		/// Die Methode löst eine Resource anhand des resourceKeys pack- und ersetzt
		/// die Format Zeichen {0,1,2,...} durch die entsprechenden
		/// Strings aus dem parameters Array auf. Das Formatting erfolgt "wie üblich" 
		/// über String.Format</summary>
		/// <param name="resourceKey">schlüssel anhand dessen die Resource ermittelt wird.</param>
		/// <param name="parameters">Parameter aus dem object-Array, mit denen die Format-Zeichen 
		/// im Text ersetzt werden..</param>
		/// <returns>Die Text-Nachricht mit ersetzten Format-Parametern, entsprechend der
		/// aktuellen Einstellung im Klienten. Alternativ wird der resourceKey ausgegeben.</returns>
		public string GetMessage ( string resourceKey, params object[] parameters )
		{
			using ( LogManager.GetTracer ( Logger ) )
			{
				if (resourceKey.Length == 0)
				{
					return "";
				}
				string rm = GetResource ( resourceKey, MessagePackageKey );
				rm = rm.Replace ( "\\n", Environment.NewLine );
				// A text whose placeholders do not match the parameters is returned wrapped in '#'
				// and is not recorded in the reverse map.
				try {
					rm = String.Format ( rm , parameters );
				}
				catch (Exception ex) {
					Logger.Error ( "Stringformat: " + rm + " liefert: " + ex.Message);
					return "#" + rm + "#" ;
				}
				// The formatted text is stored, so the reverse lookup only works for the exact
				// same parameter values.
				_mapText2ResId[rm] = resourceKey;
				return rm;
			}
		}

		public string GetRessourceId ( String label )
		{
			using ( LogManager.GetTracer ( Logger ) )
			{
				if ( _mapText2ResId.ContainsKey ( label ) )
					return _mapText2ResId[label];

				Logger.Warn ( "Unknown Ressource (GetRessourceID): '" + label + "' no id was returned." );
				return "";
			}
		}
		/// <summary>
		/// create resourceManager Hashtable for each language in ressoures
		/// </summary>
		private void InitResources()
		{
			using ( LogManager.GetTracer ( Logger ) )
			{
				var resourceProvider = new ResourceProvider();

				// A new table is created on each call because Add would throw on keys that are
				// already present.
				_resourceManagers = new Hashtable ();

				//find the single Ressource packages and evaluate for the current language
				CreateResourceManagersForType(LabelPackageKey  , InternalLanguage + "_" + LabelPackageKey  ,resourceProvider);
				// Package names follow "<code>_<type>", e.g. "fr_Messages" for French messages.
				CreateResourceManagersForType(MessagePackageKey, InternalLanguage + "_" + MessagePackageKey,resourceProvider);
			}
		}

		/// <summary>
		/// Changes/Sets the language which should be returned with ressource.
		/// </summary>
		/// <param name="language">The language to be set.</param>
		private void ChangeLanguage(IsoCode language)
		{
			// The managers are rebuilt before the culture switch and the events, so listeners
			// already read texts in the new language.
			InitResources();

			switch (IsoCode2String(language))
			{
				case ResourceLanguageEnglisch    : 
					Converter.SetCulture( new CultureInfo("en-US"));
					break;
				case ResourceLanguageFranzoesisch : 
					Converter.SetCulture( new CultureInfo("fr-FR"));
					break;
				case ResourceLanguageItalienisch : 
					Converter.SetCulture( new CultureInfo("it-IT"));
					break;
				case ResourceLanguageSpanisch : 
					Converter.SetCulture( new CultureInfo("es-ES"));
					break;
				default :
					Converter.SetCulture( new CultureInfo("de-DE"));
					break;
			}
			OnLanguageChanged();

			Logger.Info("Language Changed to " + language);
		}

		/// <summary>
		/// Get desired resource-value
		/// </summary>
		/// <param name="resKey">resourceKey of desired valuable.</param>
		/// <param name="packageKey">package in which the resource is located.</param>
		/// <returns>Desired resource-value</returns>
		private string GetResource(string resKey, string packageKey)
		{
			using ( LogManager.GetTracer ( Logger ) )
			{
				string res = FindStringResource(resKey, packageKey);
				// GetString returns null for a key absent from an existing package; both that case
				// and a missing package give "#key#".
				if (res == null)
				{
					res = "#" + resKey + "#";
					Logger.Warn("Resource-Error: ressource not found: '" + resKey);
				}
				return res;
			}
		}

		/// <summary>
		/// Build a ResourceManager for the specified package.
		/// </summary>
		/// <param name="packageKey">Internal Id of type</param>
		/// <param name="resourcePackageInfo">ResourceType-info</param>
		/// <param name="resourceProvider">ResourceProvider instance</param>
		private void CreateResourceManagersForType(string packageKey, string resourcePackageInfo, ResourceProvider resourceProvider)
		{
			using ( LogManager.GetTracer ( Logger ) )
			{
				System.Resources.ResourceManager rm = resourceProvider.GetResourceManagerForPackage("com.mivenia.SybeZo",resourcePackageInfo);
				_resourceManagers.Add(packageKey, rm); // PackageInfo
			}
		}

		/// <summary>
		/// Finds the string for a resource key in the selected package.
		/// </summary>
		/// <param name="resourceKey">The ResourceKey to Find.</param>
		/// <param name="packageKey">The hashtable Key for selecting a package Resource Manager</param>
		/// <returns>The resource string, null if the key is unknown.</returns>
		private string FindStringResource(string resourceKey, string packageKey)
		{
			using ( LogManager.GetTracer ( Logger ) )
			{
				// The cast assumes InitResources has filled both package keys.
				var resourceManager = (System.Resources.ResourceManager)_resourceManagers[packageKey];
				string res;
				try
				{
					res = resourceManager.GetString ( resourceKey);
				}
				catch (MissingManifestResourceException )
				{
					Logger.Error ( "Ressource error key not found: " + resourceKey + " not found in " + packageKey );
					res = "#" + resourceKey + "#";
				}

				return res;
			}
		}

		private string InternalLanguage
		{
			get { 
				using (LogManager.GetTracer(Logger))
				{
					// Without a set language the German packages are used, matching the Language
					// getter's default.
					return  _language == null ? 
						ResourceLanguageDeutsch :  
						_language == IsoCode.English ? 
						ResourceLanguageEnglisch    :  
						_language == IsoCode.German  ? 
						ResourceLanguageDeutsch     :  
						_language == IsoCode.French  ? 
						ResourceLanguageFranzoesisch :
						_language == IsoCode.Spanish ? 
						ResourceLanguageSpanisch :
						_language == IsoCode.Italian ? 
						ResourceLanguageItalienisch :
						ResourceLanguageDeutsch;
				}
			}
		}
	}
}
