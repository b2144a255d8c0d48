using System;
using System.Reflection;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;

namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// Diese Attribute wird benutzt, um ein Property als nicht optional zu annotieren.
	/// Für Strings heißt dies, daß der String nicht null und nicht die Empty-String sein darf.
	/// <para> Die Validierung wird für dieses Attribut automatisch durch die Framework-Architektur ausgeführt.</para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class MandatoryAttribute : ValidationAttribute
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		public MandatoryAttribute()
			: base("MandatoryValidationRule", CreateErrorText(), Severity.Error)
		{
		}

		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			this.Instance = instance;
			this.PropertyInfo = propertyInfo;
			// The template is rebuilt here, so labels follow the language active at registration
			// time.
			return new MandatoryValidationRule(propertyInfo.Name, this.MessageTemplate = CreateErrorText(), this.PropertyGetter, this.Severity);
		}

		#region private

		private static string CreateErrorText()
		{
			// {0} receives the field name; the rest is one localized label.
			return "'{0}' " + ValidationAttribute.ResourceManager.GetLabel("ist_ein_pflichtfeld");
		}
		#endregion
	}
}
