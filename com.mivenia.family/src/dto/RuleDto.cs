using System.Drawing;
using com.mivenia.family.businessobjects.person;
using com.mivenia.family.businessobjects.rules.interfaces;
using com.mivenia.family.dto.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.service.Interfaces;

namespace com.mivenia.family.dto
{
	/// <summary>
	/// Binding wrapper over a checking rule; severity and enabled state are written straight into
	/// the rule.
	/// </summary>
	public class RuleDto<T> :IRuleDto<T>
	{
		private readonly IRule<T> rule;

		public RuleDto(IRule<T> rule)
		{
			this.rule = rule;
		}

		public IRule<T> EncapsulatedRule => rule;

		/// <summary>
		/// The icon follows the current severity and is fetched from the root image service on
		/// every read.
		/// </summary>
		public Image Icon =>Application.Instanz.GetRootService<IImageService>().GetImage(rule.Severity);

		public Severity Severity
		{
			get => rule.Severity;
			set => rule.Severity = value;
		}

		public bool Enabled
		{
			get => rule.Enabled;
			set => rule.Enabled = value;
		}

		public string Description => rule.ValidationDescr;

		public string Name => rule.Name;

		public object Referenzvalue
		{
			get => rule.GetIntLimit();
			// Only int values are applied, or text that reads as one (Mono's grid hands on the typed
			// text); any other value, null included, is silently ignored.
			set
			{
				if (value is int anInt || value is string text && int.TryParse(text, out anInt))
				{
					rule.SetIntLimit(anInt);
				}
			}
		}
	}

	/// <summary>
	/// Closed generic type for person rules, so it can be used where an open generic is not
	/// accepted.
	/// </summary>
	public class RuleDtoPerson:RuleDto<Person>
	{
		public RuleDtoPerson(IRule<Person> rule) : base(rule)
		{
		}
	}
}
