using System;
using System.Reflection;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;
namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// Diese Attribute bindet eine Validierungsmethode an die Schnittstelle eines Konfigurationselementes.
	/// <para>
	/// Die Validierung wird für dieses Attribut automatisch durch die Framework-Architektur ausgeführt.
	/// (Das ValidationRuleRegistration-Utility)
	/// </para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public class ValidationMethodAttribute : ValidationAttribute
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="severity">Schwere der Verletzung einer Regel</param>
		/// <param name="propertiesToValidate">Liste der nach einer Modifizierung zu prüfenden Eigenschaften</param>
		public ValidationMethodAttribute(Severity severity, params string[] propertiesToValidate) :
			base("Missing message template.",severity)
		{
			// The params array is kept as given; with no names it is empty, not null.
			this._propertiesToValidate = propertiesToValidate;
		}

		/// <summary>
		/// Veraltet: Benutzen Sie anderen Konstruktor
		/// 
		/// Die Eigenschaften, die geprüft werden sollen, sind kommasepariert.
		/// </summary>
		/// <param name="validationRuleName">Name der Validierungsregel</param>
		/// <param name="messageTemplate">Vorlage für Fehlermeldungen</param>
		/// <param name="propertiesToValidate">Liste der Eigenschaften, die zu prüfen sind, Trennelement: Komma.</param>
		/// <param name="severity">Schwere der Verletzung einer Regel</param>
		[Obsolete("Use other constructor for ValidationMethod attribute")]
		public ValidationMethodAttribute(string validationRuleName, string messageTemplate, string propertiesToValidate, Severity severity) :
			base(validationRuleName, messageTemplate, severity)
		{
			// Splitting and trimming turn "A, B" into {"A","B"}; an empty string gives a single
			// empty entry.
			this._propertiesToValidate = propertiesToValidate.Split(',');
			for (int i = 0; i < this._propertiesToValidate.Length; i++)
			{
				this._propertiesToValidate[i] = this._propertiesToValidate[i].Trim();
			}
		}

		/// <summary>
		/// Die Eigenschaften, die überprüft werden sollen.
		/// </summary>
		public string[] PropertiesToValidate
		{
			get { return this._propertiesToValidate; }
		}

		/// <summary>
		/// Definiert, ob das Property verpflichtend ist.
		/// </summary>
		public bool Mandatory
		{
			get; set;
		}

		/// <summary>
		/// Wird dieses Attribut in Verbindung mit dem ListValidationMethod-Attribut
		/// benutzt, dann wird die Eigenschaft in membersPropertyName eines Elementes in der 
		/// Liste verwendet, um das Wert für den Validierungsprozess bereitzustellen.
		/// </summary>
		/// <example>
		/// [ListValidationMethod(Severity.Error, "MultipleAlertConfigurations", "Message")]
		/// public bool ValidateAlertConfigs(AlertConfigurations alertConfigurations) ...
		/// </example>
		public string MemberPropertyName { 
			get { return this._memberPropertyName; } 
			protected set {
				this._memberPropertyName = value; } 
		}

		/// <summary>
		/// Validierungsmethoden erzeugen keine Regel über ein Property.
		/// </summary>
		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			// Method attributes are turned into rules elsewhere; calling this always throws.
			throw new NotSupportedException();
		}
		readonly string[] _propertiesToValidate;
		/// <summary>
		/// Empty by default, meaning no list member; only ListValidationMethodAttribute sets it.
		/// </summary>
		string _memberPropertyName = string.Empty;
	}
}
