using System;
using System.Reflection;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;

namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// Diese Attribute wird benutzt, um ein Property zu annotieren, dessen Verzeichnis existieren muss.
	/// <para> Die Validierung wird für dieses Attribut automatisch durch die Framework-Architektur ausgeführt.</para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class DirectoryMustExistAttribute : ValidationAttribute
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		public DirectoryMustExistAttribute()
			: base("DirectoryExistenceValidationRule", CreateErrorText(), Severity.Error)
		{
		}

		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			Instance = instance;
			PropertyInfo = propertyInfo;
			// The template is rebuilt here, so labels follow the language active at registration
			// time.
			return new DirectoryMustExistValidationRule(propertyInfo.Name, this.MessageTemplate = CreateErrorText(), PropertyGetter, Severity);
		}

		#region private		
		private static string CreateErrorText()
		{
			return ValidationAttribute.ResourceManager.GetLabel("das_verzeichnis") + " '{0}' " +
				   ValidationAttribute.ResourceManager.GetLabel("existiert_nicht");
		}
		#endregion
	}
}
