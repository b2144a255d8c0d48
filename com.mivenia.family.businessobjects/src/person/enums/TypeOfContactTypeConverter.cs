/*
 * Renders TypeOfContact values as localized labels for TypeConverter-based display. Only
 * conversion to string is handled here; every other direction falls through to the base class.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.businessobjects.person.enums
{
	public class TypeOfContactTypeConverter : TypeConverter
	{
		static readonly IResourceManager RessourceManager;

		/// <summary>
		/// Any exception while fetching the service is swallowed and leaves RessourceManager null,
		/// which ConvertToStringInternal checks before using it.
		/// </summary>
		static TypeOfContactTypeConverter()
		{
			try
			{
				RessourceManager = Application.Instanz.GetRootService<IResourceManager>();
			}
			catch { }
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// A value already of the requested type is returned as is.
			if(destinationType.IsInstanceOfType(value))
			{
				return value;
			}

			if(value is TypeOfContact && destinationType == typeof(string))
			{
				return ConvertToStringInternal((TypeOfContact)value);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		static string ConvertToStringInternal(TypeOfContact value)
		{
			if( RessourceManager == null )
				return "webseite";

			// Each of the five known types maps to its own label key, and an enum value outside
			// these raises FormatException.
			switch (value)
			{

				case TypeOfContact.LandlinePhone:
					return RessourceManager.GetLabel("festnetzanschluss");
				case TypeOfContact.MobilePhone:
					return RessourceManager.GetLabel("mobiltelefon");
				case TypeOfContact.Telefax:
					return RessourceManager.GetLabel("faxanschluss");
				case TypeOfContact.Email:
					return RessourceManager.GetLabel("e_mail_adresse");
				case TypeOfContact.Website:
					return RessourceManager.GetLabel("webseite");
				default:
					throw new FormatException("The Type of Contact value '"+value.ToString()+"' is not supported.");
			}
		}
	}
}
