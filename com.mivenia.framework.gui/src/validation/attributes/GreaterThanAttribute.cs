/*
 * Declares a property attribute that, going by its labels, requires the value to be greater than
 * (or, with equality allowed, at least) either a fixed lower bound or another property of the same
 * object. CreateValidationRule first stores the target object and property on the attribute. It
 * then picks the rule type from LesserValuePropertyName: a set name yields a comparison rule that
 * reads both properties through getters, and a null name yields a range rule with only a lower
 * bound. The message template is rebuilt during rule creation and written back into
 * MessageTemplate.
 */
using System;
using System.Reflection;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;

namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// Diese Attribute wird benutzt, um ein Property mit einem gültigen Bereich zu annotieren.
	/// <para>
	/// Die Validierung wird für dieses Attribut automatisch durch die Framework-Architektur ausgeführt.
	/// Wählen Sie als Property entweder einen numerischen Wert oder einen Datumswert.
	/// </para>
	/// </summary>
	public class GreaterThanAttribute : ValidationAttribute
	{
		/// <summary>
		/// Ungebundener Konstruktor.
		/// </summary>
		/// <param name="lowerBound">untere Schranke</param>
		/// <param name="allowEquality">Gleichheit zulässig</param>
		public GreaterThanAttribute(object lowerBound, bool allowEquality)
			: base("RangeValidationRule", CreateErrorText(lowerBound, allowEquality), Severity.Error)
		{
			// Unbound mode: the null property name is what makes CreateValidationRule return the
			// range rule.
			this.LowerBound = lowerBound;
			this.AllowEquality = allowEquality;
			this.LesserValuePropertyName = null;
		}

		/// <summary>
		/// Gebundener Konstruktor.
		/// </summary>
		/// <param name="allowEquality">Gleichheit zulässig</param>
		/// <param name="lesserValuePropertyName">Die Eigenschaft mit dem kleineren Wert</param>
		public GreaterThanAttribute(bool allowEquality, string lesserValuePropertyName)
			: base("GreaterThanValidationRule", CreateErrorText(allowEquality, lesserValuePropertyName),
				   Severity.Error)
		{
			// Bound mode: LowerBound stays null, and the non-null name selects the comparison with
			// another property.
			this.LesserValuePropertyName = lesserValuePropertyName;
			this.AllowEquality = allowEquality;
		}

		public object LowerBound
		{
			get { return this._lowerBound; }
			private set { this._lowerBound = value; }
		}

		public string LesserValuePropertyName
		{
			get { return this._lesserValuePropertyName; }
			private set { this._lesserValuePropertyName = value; }
		}

		public bool AllowEquality
		{
			get { return this._allowEquality; }
			private set { this._allowEquality = value; }
		}

		/// <summary>
		/// Reads the other property from the stored instance at call time, so each validation sees
		/// its current value; PropertyInfoForLesserValue must be resolved by CreateValidationRule
		/// first.
		/// </summary>
		protected object PropertyGetterForLesserValue()
		{
			return this.PropertyInfoForLesserValue.GetValue(this.Instance, null);
		}


		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			// The getters read these fields later, when the rule runs, so a later call on this
			// same attribute object changes what rules created earlier read.
			this.Instance = instance;
			this.PropertyInfo = propertyInfo;
			// Range-Attribute gebunden
			if (this.LesserValuePropertyName != null)
			{
				// A name that matches no public property leaves this null, and the lesser-value
				// getter then fails when the rule runs.
				this.PropertyInfoForLesserValue = instance.GetType().GetProperty(this.LesserValuePropertyName);
				return new GreaterThanValidationRule(propertyInfo.Name,
					this.MessageTemplate = CreateErrorText(this.AllowEquality, this.LesserValuePropertyName),
					this.PropertyGetter,
					this.PropertyGetterForLesserValue,
					this.AllowEquality, this.Severity);
			}
			// Range-Attribute ungebunden
			return new RangeValidationRule(propertyInfo.Name, this.MessageTemplate = CreateErrorText(this.LowerBound, this.AllowEquality),
				this.PropertyGetter, this.LowerBound, null, this.AllowEquality, this.Severity);
		}


		#region private

		/// <summary>
		/// Null until CreateValidationRule resolves it in bound mode.
		/// </summary>
		protected PropertyInfo PropertyInfoForLesserValue;

		private object _lowerBound;

		private string _lesserValuePropertyName;

		private bool _allowEquality;

		/// <summary>
		/// The text keeps slots {0} and {1}, and the flag only picks the label before {1}; with
		/// allowEquality true it reads "&lt;der_eingabewert_von&gt; '{0}'
		/// &lt;muss_groesser_oder_gleich_sein_als&gt; '{1}' ".
		/// </summary>
		private static string CreateErrorText(object lowerBound, bool allowEquality)
		{
            string ret = ValidationAttribute.ResourceManager.GetLabel("der_eingabewert_von") + " '{0}' ";
			if (allowEquality)
			{
                ret += ValidationAttribute.ResourceManager.GetLabel("muss_groesser_oder_gleich_sein_als") + " '{1}' ";
			}
			else
			{
                ret += ValidationAttribute.ResourceManager.GetLabel("muss_groesser_sein_als") + " '{1}' ";
			}

			return ret;
		}

		/// <summary>
		/// Bound text uses slots {2} and {1}; with allowEquality false it reads
		/// "&lt;datumspruefung_schlug_fehl&gt; : &lt;das_datum&gt; '{2}'
		/// &lt;muss_groesser_sein_als&gt; '{1}' ".
		/// </summary>
		private static string CreateErrorText(bool allowEquality, string lesserValuePropertyName)
		{
            string ret = ValidationAttribute.ResourceManager.GetLabel("datumspruefung_schlug_fehl") +
						 " : " + ValidationAttribute.ResourceManager.GetLabel("das_datum") + " '{2}' ";
			if (allowEquality)
			{
				ret += ValidationAttribute.ResourceManager.GetLabel("muss_groesser_oder_gleich_sein_als") + " '{1}' ";
			}
			else
			{
				ret += ValidationAttribute.ResourceManager.GetLabel("muss_groesser_sein_als") + " '{1}' ";
			}

			return ret;
		}
		#endregion
	}
}
