/*
 * Validation that warns when a date entered in a DateControl lies before the person's birth. The
 * attribute supplies the message template, and MustNotBeEarlierThanBirth checks the entered date
 * against the birth event's time.
 */
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.services.interfaces;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.databinding.interfaces;
using com.mivenia.framework.gui.date;
using com.mivenia.framework.gui.validation.attributes;

namespace com.mivenia.family.businessobjects.person.ereignis.validation
{
	public class MustNotBeEarlierThanBirthAttribute : ValidationMethodAttribute
	{
		public MustNotBeEarlierThanBirthAttribute(Severity severity, params string[] propertiesToValidate): base(severity, propertiesToValidate)
		{
			MessageTemplate = ResourceManager.GetLabel("event_must_not_be_earlier_than_birth");
		}
	}

	public class MustNotBeEarlierThanBirth
	{
		private static readonly IResourceManager	ResourceManager = Application.Instanz.GetRootService<IResourceManager>();
		private readonly IPerson					_person;

		public MustNotBeEarlierThanBirth(IPerson person)
		{
			_person = person;
		}

		public bool Validate(IMiveniaErrorProvider errorProvider, DateControl dateControl)
		{
			// Passes when there is no birth event or when the control's text does not parse.
			// Otherwise the text becomes an EventTime, and a birth time later than it shows a
			// warning and returns false.
			IPersonEvent birthEvent = _person.Birth;
			if (birthEvent == null) return true;
			if (dateControl.HasSyntaxError) return true;

			EventTime entered = new EventTime(dateControl.Description);
			if (birthEvent.EventTime.LaterThan(entered))
			{
				errorProvider.ShowValidationWarning(dateControl, "event_must_not_be_earlier_than_birth");
				return false;
			}
			return true;
		}
	}
}
