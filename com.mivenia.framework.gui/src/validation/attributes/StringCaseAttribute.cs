using System;
using System.Reflection;
using com.mivenia.framework.common;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;

namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// This attribute can be used to annotate string properties. It is used to check that the string matches
	/// the upper or lower case rule, given in the attribute.
	/// 
	/// <para>
	/// Die Validierung wird für dieses Attribut automatisch durch die Framework-Architektur ausgeführt.
	/// </para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class StringCaseAttribute : ValidationAttribute
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="needsUppercase">Muss der String mit einem Großbuchstaben beginnen?</param>
		public StringCaseAttribute(bool needsUppercase)
			: base("StringCaseValidationRule", CreateErrorText(), Severity.Error)
		{
			this._needsUppercase = needsUppercase;
		}

		/// <summary>
		/// Muss der String mit einem Großbuchstaben beginnen?
		/// </summary>
		public bool NeedsUppercase
		{
			get { return this._needsUppercase; }
		}

		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			this.Instance = instance;
			this.PropertyInfo = propertyInfo;
			return new StringCaseValidationRule(propertyInfo.Name, this.MessageTemplate = CreateErrorText(),
				this.PropertyGetter, this._needsUppercase, this.Severity);
		}

		#region Private

		protected static bool IsRunningInDesigner
		{
			get
			{
				return DesignerEnvironment.IsRunningInDesigner;
			}
		}

		private static string CreateErrorText()
		{
			// Both case messages are joined with "~"; the rule picks one part depending on
			// NeedsUppercase, so neither label may contain "~".
			return ValidationAttribute.ResourceManager.GetLabel("die_eingegebene_zeichenkette") + " '{0}' " +
			ValidationAttribute.ResourceManager.GetLabel("sollte_mit_grossbuchstaben_beginnen") + "~" +
			ValidationAttribute.ResourceManager.GetLabel("die_eingegebene_zeichenkette") + " '{0}' " +
			ValidationAttribute.ResourceManager.GetLabel("sollte_mit_kleinbuchstaben_beginnen");
		}
		#endregion

		private readonly bool _needsUppercase;
	}
}
