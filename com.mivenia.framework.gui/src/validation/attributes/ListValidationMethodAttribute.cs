using System;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation.Rules;

namespace com.mivenia.framework.gui.validation.attributes
{
	/// <summary>
	/// Diese Attribute ist eine Erweiterung des ValidationMethodAttributes und ermöglicht es der Validierungsmethode,
	/// die Mitgliedseigenschaft der Liste zu kennen.
	/// <para> 
	/// Das Property-Attribut übernimmt die Aufgabe, die Liste bekannt zu machen, auf die sich
	/// die Regel bezieht.
	/// </para>
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public class ListValidationMethodAttribute : ValidationMethodAttribute
	{
		/// <summary>
		/// The list property is passed to the base as the single property to validate, and
		/// memberPropertyName selects the property read from each list element.
		/// </summary>
		public ListValidationMethodAttribute(Severity sev, string listPropertyName, string memberPropertyName)
			: base(sev, listPropertyName)
		{
			this.MemberPropertyName = memberPropertyName;
		}
	}
}
