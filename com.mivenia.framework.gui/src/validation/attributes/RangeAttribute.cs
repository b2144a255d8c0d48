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
	[AttributeUsage(AttributeTargets.Property)]
	public class RangeAttribute : ValidationAttribute
	{
		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="rangeBegin">untere Schranke</param>
		/// <param name="rangeEnd">obere Schranke</param>
		/// <param name="allowBoundaries">Bereichsgrenzen zulässig</param>
		public RangeAttribute(object rangeBegin, object rangeEnd, bool allowBoundaries) : base("RangeValidationRule", "", Severity.Error)
		{
			// The template depends on Severity, which must already be set, so the base constructor
			// has to run first; the base is given an empty template that is replaced here.
			this.MessageTemplate = CreateErrorText(rangeBegin, rangeEnd, allowBoundaries, this.Severity);
			this.RangeBegin = rangeBegin;
			this.RangeEnd = rangeEnd;
			this.AllowBoundaries = allowBoundaries;
		}

		/// <summary>
		/// Der Message Template wird hierbei automatisch durch das Resource-Manager Modul übersetzt!
		/// 
		/// Konstruktor 2
		/// </summary>
		/// <param name="rangeBegin">untere Schranke</param>
		/// <param name="rangeEnd">obere Schranke</param>
		public RangeAttribute(object rangeBegin, object rangeEnd) : this(rangeBegin, rangeEnd, true)
		{
		}

		public object RangeBegin { get; private set; }

		public object RangeEnd { get; private set; }

		public bool AllowBoundaries { get; private set; }


		public override ValidationRule CreateValidationRule(object instance, PropertyInfo propertyInfo)
		{
			this.Instance = instance;
			this.PropertyInfo = propertyInfo;
			// The template is rebuilt with the current severity, so a Severity changed after
			// construction switches the "must" wording to "should".
			return new RangeValidationRule(propertyInfo.Name, this.MessageTemplate = CreateErrorText(this.RangeBegin, this.RangeEnd, this.AllowBoundaries, this.Severity), this.PropertyGetter,
			this.RangeBegin, this.RangeEnd, this.AllowBoundaries, this.Severity);
		}

		#region Private

		private static string CreateErrorText(object rangeBegin, object rangeEnd, bool allowBoundaries, Severity severity)
		{
            string ret = ValidationAttribute.ResourceManager.GetLabel("der_eingabewert_von") + " '{0}' ";
			// Any severity other than Error produces the softer "should lie in range" wording.
			if (severity == Severity.Error)
			{
                ret += ValidationAttribute.ResourceManager.GetLabel("muss_im_bereich_liegen") + " [{1}...{2}] ";
			}
			else
			{
                ret += ValidationAttribute.ResourceManager.GetLabel("sollte_im_bereich_liegen") + " [{1}...{2}] ";
			}
			if (allowBoundaries)
			{
				ret += " <" + ValidationAttribute.ResourceManager.GetLabel("bereichsgrenzen_erlaubt") + ">";
			}
			else
			{
				ret += " <" + ValidationAttribute.ResourceManager.GetLabel("bereichsgrenzen_nicht_erlaubt") + ">";
			}
			return ret;
		}
		#endregion
	}
}
