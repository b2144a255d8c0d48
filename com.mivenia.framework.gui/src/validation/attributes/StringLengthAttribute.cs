using System;
using System.Reflection;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;

namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// Diese Attribute dient der Annotation von string-Eigenschaften.
	/// 
	/// Diese Attribus wird benutzt, um anzuzeigen, dass die Länge eines Strings, welcher
	/// durch das annotierte Property angegeben wird, nicht größer als ein von diesem Attribut festgelegter
	/// Wert sein darf.
	/// 
	/// <para> Die Validierung wird für dieses Attribut automatisch durch die Framework-Architektur ausgeführt.</para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class StringLengthAttribute : ValidationAttribute
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="maxStringLength">maximale Länge des Strings</param>
		public StringLengthAttribute(int maxStringLength)
			: base("StringLengthValidationRule", CreateErrorText(), Severity.Error)
		{
			// No check is made here, so zero or a negative limit is accepted as given.
			this._maxStringLength = maxStringLength;
		}

		public int MaxStringLength
		{
			get { return this._maxStringLength; }
		}

		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			this.Instance = instance;
			this.PropertyInfo = propertyInfo;
			return new StringLengthValidationRule(propertyInfo.Name, this.MessageTemplate = CreateErrorText(), 
				this.PropertyGetter, this.MaxStringLength, this.Severity);
        }

        #region Private

        private readonly int _maxStringLength;

        private static string CreateErrorText()
        {
            // {1} is the maximum, {2} the current length and {3} the entered text.
            return ValidationAttribute.ResourceManager.GetLabel("der_eingabewert_von") + " '{0}' " +
                    ValidationAttribute.ResourceManager.GetLabel("muss_kuerzer_sein_als") + " '{1}' " +
                    ValidationAttribute.ResourceManager.GetLabel("aktuelle_laenge") + " {2} (\"{3}\")";
        }
        #endregion
    }
}
