/*
 * Declares a property attribute that, going by its labels, requires the value to be less than (or,
 * with equality allowed, at most) either a fixed upper bound or another property of the same
 * object. CreateValidationRule first stores the target object and property on the attribute. It
 * then chooses by GreaterValuePropertyName: a set name gives a comparison rule fed by two
 * reflection getters, and a null name gives a range rule whose lower bound is null. The message
 * template is rebuilt while the rule is created and stored back into MessageTemplate.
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
	public class LesserThanAttribute : ValidationAttribute
	{
		/// <summary>
		/// Ungebundener Konstruktor.
		/// </summary>
		/// <param name="upperBound">obere Schranke für den Wert</param>
		/// <param name="allowEquality">Gleichheit zulässig</param>
		public LesserThanAttribute(object upperBound, bool allowEquality)
			: base("RangeValidationRule", CreateErrorText(upperBound, allowEquality), Severity.Error)
		{
			// Unbound mode: the null name sends CreateValidationRule to the range rule with only
			// an upper bound.
			this.UpperBound = upperBound;
			this.AllowEquality = allowEquality;
			this.GreaterValuePropertyName = null;
		}

		/// <summary>
		/// Gebundener Konstruktor.
		/// </summary>
		/// <param name="allowEquality">Gleichheit zulässig</param>
		/// <param name="greaterValuePropertyName">Der Eigenschaftsname mit der Information, welche zu überprüfen ist.</param>
		public LesserThanAttribute(bool allowEquality, string greaterValuePropertyName)
			: base("LesserThanValidationRule", CreateErrorText(allowEquality, greaterValuePropertyName),
				   Severity.Error)
		{
			// Bound mode: UpperBound stays null; the non-null name selects comparison against that
			// property.
			this.GreaterValuePropertyName = greaterValuePropertyName;
			this.AllowEquality = allowEquality;
		}

		public object UpperBound
		{
			get { return this._upperBound; }
			private set { this._upperBound = value; }
		}

		public string GreaterValuePropertyName
		{
			get { return this._greaterValuePropertyName; }
			private set { this._greaterValuePropertyName = value; }
		}

		public bool AllowEquality
		{
			get { return this._allowEquality; }
			private set { this._allowEquality = value; }
		}

		/// <summary>
		/// Evaluated at each call, so the rule compares against the other property's current value;
		/// PropertyInfoForGreaterValue must already be resolved.
		/// </summary>
		protected object PropertyGetterForGreaterValue()
		{
			return this.PropertyInfoForGreaterValue.GetValue(this.Instance, null);
		}

		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			// These fields are read lazily by the getters, so a later call on the same attribute
			// object redirects rules it created earlier.
			this.Instance = instance;
			this.PropertyInfo = propertyInfo;
			// Range-Attribute gebunden
			if (this.GreaterValuePropertyName != null)
			{
				// If no public property has this name, GetProperty yields null and the
				// greater-value getter fails at validation time.
				this.PropertyInfoForGreaterValue = instance.GetType().GetProperty(this.GreaterValuePropertyName);
				return new LesserThanValidationRule(propertyInfo.Name,
					this.MessageTemplate = CreateErrorText(this.AllowEquality, this.GreaterValuePropertyName),
					this.PropertyGetter,
					this.PropertyGetterForGreaterValue,
					this.AllowEquality, this.Severity);
			}
			// Range-Attribute ungebunden
			return new RangeValidationRule(propertyInfo.Name,
				this.MessageTemplate = CreateErrorText(this.UpperBound, this.AllowEquality),
				this.PropertyGetter, null, this.UpperBound, this.AllowEquality, this.Severity);
		}

		#region private

		/// <summary>
		/// Stays null in unbound mode and until the bound branch resolves it.
		/// </summary>
		protected PropertyInfo PropertyInfoForGreaterValue;

		private object _upperBound;

		private string _greaterValuePropertyName;

		private bool _allowEquality;

		/// <summary>
		/// Leaves slots {0} and {1} in the text; with allowEquality false it reads
		/// "&lt;der_eingabewert_von&gt; '{0}' &lt;muss_kleiner_sein_als&gt; '{1}' ".
		/// </summary>
		private static string CreateErrorText(object upperBound, bool allowEquality)
		{
            string ret = ValidationAttribute.ResourceManager.GetLabel("der_eingabewert_von") + " '{0}' ";
			if (allowEquality)
			{
                ret += ValidationAttribute.ResourceManager.GetLabel("muss_kleiner_oder_gleich_sein_als") + " '{1}' ";
			}
			else
			{
                ret += ValidationAttribute.ResourceManager.GetLabel("muss_kleiner_sein_als") + " '{1}' ";
			}
			return ret;
		}

		/// <summary>
		/// Bound text puts the checked date in slot {2} and the comparison value in slot {1}, after
		/// the date-check failure label.
		/// </summary>
		private static string CreateErrorText(bool allowEquality, string greaterValuePropertyName)
		{
            string ret = ValidationAttribute.ResourceManager.GetLabel("datumspruefung_schlug_fehl") +
						 " : " + ValidationAttribute.ResourceManager.GetLabel("das_datum") + " '{2}' ";
			if (allowEquality)
			{
				ret += ValidationAttribute.ResourceManager.GetLabel("muss_kleiner_oder_gleich_sein_als") + " '{1}' ";
			}
			else
			{
				ret += ValidationAttribute.ResourceManager.GetLabel("muss_kleiner_sein_als") + " '{1}' ";
			}

			return ret;
		}
		#endregion
	}
}
