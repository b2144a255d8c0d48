using System;
using com.mivenia.framework.common.validation;

namespace com.mivenia.framework.gui.validation.Rules
{
	/// <summary>
	/// Diese Klasse ist nur ein Datencontainer mit entsprechender Verwaltungslogik.
	/// </summary>
	public class ValidationRule
	{
		/// <summary>
		/// Der Konstruktor
		/// </summary>
		/// <param name="ruleName">Name der Validierungsregel</param>
		/// <param name="property">Name der zu validierenden (Schnittstellen-)Member-Eigenschaft.
		/// Dies wird in dem ValidationService für die Verwaltung der Regeln genutzt.</param>
		/// <param name="messageTemplate">Vorlage für Fehlermeldungen</param>
		/// <param name="validationMethod">Die Validierungsmethode (Delegate)</param>
		/// <param name="severity">Die Schwere des Fehlers</param>
		public ValidationRule(string ruleName, string property, string messageTemplate, ValidationMethodDelegate validationMethod, Severity severity)
			: this (ruleName, property, messageTemplate, validationMethod, severity, false)
		{
		}


		/// <summary>
		/// Der Konstruktor
		/// </summary>
		/// <param name="ruleName">Name der Validierungsregel</param>
		/// <param name="property">Name der zu validierenden (Schnittstellen-)Member-Eigenschaft.
		/// Dies wird in dem ValidationService für die Verwaltung der Regeln genutzt.</param>
		/// <param name="messageTemplate">Vorlage für Fehlermeldungen</param>
		/// <param name="validationMethod">Die Validierungsmethode (Delegate)</param>
		/// <param name="severity">Die Schwere des Fehlers</param>
		/// <param name="mandatory">das Feld ist verpflichtend: true, sonst false</param>
		public ValidationRule(string ruleName, string property, string messageTemplate, ValidationMethodDelegate validationMethod, Severity severity, bool mandatory)
			: this(ruleName, property, messageTemplate, severity)
		{
			// Validate invokes ValidationMethod without a null check, so a rule built through this
			// constructor needs a non-null delegate before Validate is called.
			this.ValidationMethod = validationMethod;
			this.Mandatory = mandatory;
		}

		/// <summary>
		/// For subclasses that supply their own validation logic; it leaves ValidationMethod null
		/// and Mandatory false, so such a subclass must override Validate or set ValidationMethod.
		/// </summary>
		protected ValidationRule(string ruleName, string property, string messageTemplate, Severity severity)
		{
			this.RuleName = ruleName;
			this.Property = property;
			this.MessageTemplate = messageTemplate;
			this.Severity = severity;
			// MemberProperty starts as an empty string rather than null, so callers can compare it
			// without a null check.
			this.MemberProperty = string.Empty;
		}
		
		/// <summary>
		/// Zugriff: RuleName
		/// </summary>
		public string RuleName
		{
			get { return this._ruleName; }
			set { this._ruleName = value; }
		}

		/// <summary>
		/// Zugriff: Property
		/// </summary>
		public string Property
		{
			get { return this._property; }
			set { this._property = value; }
		}

		/// <summary>
		/// Zugriff: MemberProperty
		/// </summary>
		public string MemberProperty
		{
			get { return this._memberProperty; }
			set { this._memberProperty = value; }
		}

		/// <summary>
		/// Zugriff: MessageTemplate
		/// </summary>
		public string MessageTemplate
		{
			get { return this._messageTemplate; }
			set { this._messageTemplate = value; }
		}

		/// <summary>
		/// Zugriff: ValidationMethod
		/// </summary>
		public ValidationMethodDelegate ValidationMethod
		{
			get { return this._validationMethod; }
			set { this._validationMethod = value; }
		}

		/// <summary>
		/// Zugriff: Severity
		/// </summary>
		public Severity Severity
		{
			get { return this._severity; }
			set { this._severity = value; }
		}

		/// <summary>
		/// Zugriff: IsMandatory
		/// </summary>
		public bool Mandatory
		{
			get { return this._mandatory; }
			set { this._mandatory = value; }
		}

		/// <summary>
		/// Diese Methode validiert anhand der ValidationRule und generiert ein ValidationReport
		/// </summary>
		/// <returns>Das Ergebnis der Prüfung</returns>
		public virtual ValidationResult Validate()
		{
			// The delegate is called on every Validate, so the result always reflects the current
			// value, not a value captured when the rule was built.
			return ValidationResult.Create(ValidationMethod(), RuleName, Property, MessageTemplate, Severity, Mandatory);
		}

		// *
		// private fields
		// *
		private string _ruleName;
		private string _property;
		private string _memberProperty;
		private string _messageTemplate;
		private ValidationMethodDelegate _validationMethod;
		private Severity _severity;
		private bool _mandatory;
	}
}
