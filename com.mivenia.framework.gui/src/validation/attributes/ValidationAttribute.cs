/*
 * Base for the validation attributes: a subclass's CreateValidationRule stores the target object
 * and PropertyInfo in the shared protected fields, and PropertyGetter reads the property by
 * reflection whenever a rule calls it. Message templates are built from resource-manager labels,
 * fetched once from the application's root services when the class is initialized.
 */
using System;
using System.Reflection;
using com.mivenia.framework.common;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// Eine ValidationAttribute ist eine annotierbare Eigenschaft und sollte nicht weiter implementiert werden
	/// </summary>
	public abstract class ValidationAttribute : Attribute
	{
		/// <summary>Filled in by Reflection-based Validation Rule Registration Service</summary>
		protected object Instance;
		/// <summary>Filled in by Reflection-based Validation Rule Registration Service</summary>
		protected PropertyInfo PropertyInfo;

		public abstract ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo);

		/// <summary>
		/// Reads at call time, so it returns the current value; it needs Instance and PropertyInfo
		/// set first.
		/// </summary>
		protected object PropertyGetter()
		{
			return PropertyInfo.GetValue(Instance, null);
		}

		protected ValidationAttribute(string validationRuleName, string messageTemplate, Severity severity)
		{
			this._ruleName = validationRuleName;
			this.MessageTemplate = messageTemplate;
			this.Severity = severity;
		}

		/// <summary>
		/// This constructor leaves the rule name null.
		/// </summary>
		protected ValidationAttribute(string messageTemplate, Severity severity)
		{
			this.MessageTemplate = messageTemplate;
			this.Severity = severity;
		}

		public string MessageTemplate
		{
			get{return this._messageTemplate;}
			set
			{
				this._messageTemplate = value;
			}
		}

		public string ResourceMessageTemplate
		{
			get
			{
				return this._messageTemplate;
			}
			set
			{
                // The value is treated as a label key and the translated text is stored, so
                // getting returns the translation, shared with MessageTemplate.
                this._messageTemplate = ValidationAttribute.ResourceManager.GetLabel(value);
			}
		}

		public Severity Severity
		{
			get{return this._severity;}
			set
			{
				this._severity = value;
			}
		}

		public string ValidationRuleName
		{
			get { return this._ruleName; }
		}

		protected static IResourceManager ResourceManager = Application.Instanz.GetRootService<IResourceManager>();

		private readonly string _ruleName;
		private string _messageTemplate;
		private Severity _severity;
	}
}
