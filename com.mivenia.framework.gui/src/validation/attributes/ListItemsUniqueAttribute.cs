using System.Reflection;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;

namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// Diese Attribus wird benutzt, um anzuzeigen, dass die Elemente der Liste,
	/// welche durch das annotierte Property angegeben wird, keine Duplikate enthalten dürfen.
	/// 
	/// Die Validierung wird für dieses Attribut automatisch durch die Framework-Architektur ausgeführt.
	/// </summary>
	public class ListItemsUniqueAttribute : ValidationAttribute
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		public ListItemsUniqueAttribute()
			: base("ListItemsUniqueValidationRule", CreateErrorText(), Severity.Error)
		{
		}

		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			this.Instance = instance;
			this.PropertyInfo = propertyInfo;
			// The template is rebuilt on each rule creation, so the current language of the
			// resource manager is used, not the one active when the attribute was constructed.
			return new ListItemsUniqueValidationRule(propertyInfo.Name, this.MessageTemplate = CreateErrorText(), this.PropertyGetter, this.Severity);
		}

		#region private

		/// <summary>
		/// {0} is the list and {1} lists the duplicated elements.
		/// </summary>
		private static string CreateErrorText()
		{
			return ValidationAttribute.ResourceManager.GetLabel("in_der_liste") + " '{0}' " +
                   ValidationAttribute.ResourceManager.GetLabel("sind_keine_duplikate_erlaubt") + ". " +
                   ValidationAttribute.ResourceManager.GetLabel("bitte_pruefen_sie_folgende_elemente") + " '{1}' ";
        }

		#endregion
	}
}
