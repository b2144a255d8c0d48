/*
 * Base for enum wrappers that convert between an enum value, its name and a localized display name
 * fetched from the resource manager. The lookup tables are static, so all instances of the same T
 * share them. FillDisplayNames refreshes them for the current language on nearly every access.
 * Text accepts either form and returns the enum value's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.gui.databinding.interfaces;

namespace com.mivenia.framework.gui.databinding
{
	public abstract class EnumWrapper<T> : IEnumWrapper {
		protected static bool IsRunningInDesigner
		{
			get { return DesignerEnvironment.IsRunningInDesigner; }
		}

        /// <summary>
        /// Maps each language to a table of enum values and display names; each language gets its
        /// own table on first use.
        /// </summary>
        private static readonly Dictionary<IsoCode, IDictionary<T, string>> DisplayNamesField = new
             Dictionary<IsoCode, IDictionary<T, string>>();

        /// <summary>
        /// Maps display names to enum names with no language key, so it gathers the names of every
        /// language seen. Two members with the same display name map to whichever was written last.
        /// </summary>
        private static readonly Dictionary<String, String> EnumNamesField = new
             Dictionary<String, String>();
		

		public String[] DisplayNames
		{
		    get
		    {
                FillDisplayNames();
                return DisplayNamesField[Language()].Values.ToArray<String>();
		    }
		}

		public Object EnumValue
		{
			get
			{
				return Value; 
			}
			set
			{
				_enumValue = (T)value;  //cast on enum himself 
			}

		}


		private T _enumValue;
		
		public T Value
		{
			get
			{ return _enumValue; }
			set
			{    _enumValue = value;    }
		}

        public String DisplayName
		{
			get { return EnumString2DisplayName(_enumValue.ToString()); }
		}

		public String Text
		{
			get { return _enumValue.ToString(); }
			set
			{
				// Null or empty leaves the value unchanged. A string that is neither a recorded
				// enum name nor a known display name makes the dictionary lookup throw
				// KeyNotFoundException.
				if (!String.IsNullOrEmpty(value))	// if string not only blanks
				{
					FillDisplayNames();
					var eName = value;
					if (!IsEnumNameFormat(eName))
						eName = DisplayName2EnumString(eName);
					_enumValue = (T) Enum.Parse(typeof (T), eName);
				}
			}
		}

		public void ChangeLanguage()
		{
			FillDisplayNames();
		}

		public override String ToString()
		{
			return Text;
		}
		
		/// <summary>
		/// Checks against the enum names stored as values of the display-name map, which are the
		/// member names of T.
		/// </summary>
		public bool IsEnumNameFormat(String name)
		{
			FillDisplayNames();
			return EnumNamesField.Values.Any(n => n.Equals(name));
		}


        public String DisplayName2EnumString(String displayName)
		{
			if (String.IsNullOrEmpty(displayName))
				return String.Empty;

			FillDisplayNames();
		    return EnumNamesField[displayName];
		}


        public String EnumString2DisplayName(String enumString)
		{
			if (String.IsNullOrEmpty(enumString))
				return "";

			FillDisplayNames();
            return DisplayNamesField[Language()][(T) Enum.Parse(typeof(T), enumString)];
		}

		public Type EnumType
		{
			get { return typeof (T); }
		}

		private void FillDisplayNames()
		{
			foreach (var enumName in Enum.GetNames(typeof (T)))
			{
				var enumValue = (T)Enum.Parse(typeof(T), enumName);
				var displayName = GetDisplayNameFromEnum(enumValue);

				SetDisplayName(enumValue, displayName, enumName);
			}
		}

        /// <summary>
        /// In the designer the enum name itself serves as display name, so no resource manager is
        /// needed there.
        /// </summary>
        private String GetDisplayNameFromEnum(T enumName)
		{
			return IsRunningInDesigner 
                ? enumName.ToString()
				: Application.Instanz.GetRootService<IResourceManager>().GetLabel(enumName.ToString());
		}
        private IsoCode Language()
        {
            return Application.Instanz.GetRootService<IResourceManager>().Language;
        }

        private void SetDisplayName(T enumValue, String displayName, String enumName)
		{
            IsoCode key = Language();
            if (!DisplayNamesField.ContainsKey(key))
            {
                DisplayNamesField[key] = new Dictionary<T, string> ();
            }
            DisplayNamesField[key][enumValue] = displayName;
            EnumNamesField[displayName] = enumName;
		}
  }
}
