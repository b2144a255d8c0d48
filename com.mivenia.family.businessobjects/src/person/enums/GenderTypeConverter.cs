/*
 * Converts between Gender and display strings for TypeConverter-based binding, reading labels from
 * the root IResourceManager. Strings are matched by key name first and by localized label second.
 * Gender values are rendered as the label of their key.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using com.mivenia.framework.common;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.businessobjects.person.enums
{
	public class GenderTypeConverter : TypeConverter
	{
		/// <summary>
		/// Filled lazily on first access through ResourceManager, so the service is only looked up
		/// when a conversion first needs it.
		/// </summary>
		static IResourceManager _resourceManager;
		static IResourceManager ResourceManager
		{
			get { return _resourceManager ?? ( _resourceManager = Application.Instanz.GetRootService<IResourceManager>()); }
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string stringValue = value as string;
			if (stringValue != null)
			{
				return ConvertFromStringInternal(stringValue);
			}

			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
		{
			// A value already of the requested type is returned unchanged, before any label
			// lookup.
			if(destinationType.IsInstanceOfType(value))
			{
				return value;
			}

			if(value is Gender && destinationType == typeof(string))
			{
				return ConvertToStringInternal((Gender)value);
			}

			return base.ConvertTo(context, culture, value, destinationType);
		}

		/// <summary>
		/// Accepts either the key itself or its label, so "GeschlechtWeiblich" and the label
		/// GetLabel returns for it both yield Female. All three labels are fetched before the key
		/// switch, and anything matching neither form raises FormatException.
		/// </summary>
		static Gender ConvertFromStringInternal(string value)
		{
			string maennlich = ResourceManager.GetLabel("GeschlechtMaennlich");
			string weiblich = ResourceManager.GetLabel("GeschlechtWeiblich");
			string unbekannt = ResourceManager.GetLabel("GeschlechtUnbekannt");

			switch(value)
			{
				case "GeschlechtMaennlich":
					return Gender.Male;
				case "GeschlechtWeiblich":
					return Gender.Female;
				case "GeschlechtUnbekannt":
					return Gender.Unknown;
			}

			if (value == maennlich)
			{
				return Gender.Male;
			}

			if (value == weiblich)
			{
				return Gender.Female;
			}
			
			if (value == unbekannt)
			{
				return Gender.Unknown;
			}

			throw new FormatException("'"+value+"' is no valid Gender value.");
		}

		static string ConvertToStringInternal(Gender value)
		{
			switch(value)
			{
				case Gender.Unknown:
					return ResourceManager.GetLabel("GeschlechtUnbekannt");
				case Gender.Male:
					return ResourceManager.GetLabel("GeschlechtMaennlich");
				case Gender.Female:
					return ResourceManager.GetLabel("GeschlechtWeiblich");
				default:
					throw new FormatException("The Gender value '"+value.ToString()+"' is not supported.");

			}
		}
	}
}
