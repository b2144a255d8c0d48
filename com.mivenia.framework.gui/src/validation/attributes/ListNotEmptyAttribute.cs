using System.Reflection;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;

namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// Diese Attribus wird benutzt, um anzuzeigen, dass die Liste, welche über das Property
	/// angegeben wird, nicht leer, sondern mindestens ein Element enthalten sein muss.
	/// 
	/// Die Validierung wird für dieses Attribut automatisch durch die Framework-Architektur ausgeführt.
	/// </summary>
	public class ListNotEmptyAttribute : ValidationAttribute
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		public ListNotEmptyAttribute()
			: base("ListNotEmptyValidationRule", CreateErrorText(), Severity.Error)
		{
		}

		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			this.Instance = instance;
			this.PropertyInfo = propertyInfo;
			// The template is rebuilt here, so labels follow the language active at registration
			// time.
			return new ListNotEmptyValidationRule(propertyInfo.Name, this.MessageTemplate = CreateErrorText(),
				this.PropertyGetter, this.Severity);
		}

		#region private

		private static string CreateErrorText()
		{
			return ValidationAttribute.ResourceManager.GetLabel("die_liste") + " '{0}' " +
				   ValidationAttribute.ResourceManager.GetLabel("darf_nicht_leer_sein");
		}

		#endregion
	}
}
