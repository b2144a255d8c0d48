using System;
using System.Reflection;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;
using com.mivenia.framework.gui.validation.rules;
namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// Diese Attribute wird benutzt, um ein Property so zu annotieren, dass es
	/// nicht in der Zukunft liegen darf.
	/// <para> Dies ist nützlich für z.B. Geburtsdaten einer Person. </para>
	/// <para>
	/// Die Validierung wird für dieses Attribut automatisch durch die Framework-Architektur ausgeführt.
	/// </para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NoFutureDateAttribute : ValidationAttribute
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="severity">Eine Angabe über die Severität</param>
		public NoFutureDateAttribute(Severity severity)
			: base("NoFutureDateValidationRule",CreateErrorText(),severity)
		{
		}

		/// <summary>
		/// Unlike most attributes here, the severity comes from the caller, so a future date can be
		/// reported as a warning instead of an error.
		/// </summary>
		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			Instance = instance;
			PropertyInfo = propertyInfo;
			// The template is rebuilt here, so labels follow the language active at registration
			// time.
			return new NoFutureDateValidationRule(propertyInfo.Name, this.MessageTemplate = CreateErrorText(), PropertyGetter, Severity);
		}

		#region Privat
		
		private static string CreateErrorText()
		{
			return ValidationAttribute.ResourceManager.GetLabel("das_eingegebene_datum_sollte_nicht_in_der_zukunft_liegen");
		}

		#endregion
	}
}
