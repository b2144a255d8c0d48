/*
 * A placeholder person event for views that need an event DTO when no event exists. Its display
 * properties are fixed to empty strings or false. ClassName, TechnicalDate and Remark are plain
 * settable fields that start out null.
 */
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.ereignis.validation;
using com.mivenia.framework.common.validation;
using com.mivenia.framework.gui.validation;

namespace com.mivenia.family.dto
{
	public class EmptyPersonEventDto : dto.interfaces.IPersonEventDto
	{
		public IPersonEvent PersonEvent
		{
			// Each read builds a new EmptyPersonEvent, so two reads never return the same
			// instance.
			get { return new EmptyPersonEvent(); }
		}

		public bool IsNotNull
		{
			get { return false; }
		}

		public bool WithClassName
		{
			get { return false; }
		}

		public bool WithLocation
		{
			get { return false; }
		}

		public string TitleDisplay
		{
			get { return string.Empty; }
		}

		public string TypeDisplay
		{
			get { return string.Empty; }
		}

		public string EventTimeDisplay
		{
			get { return string.Empty; }
		}

		public string LocationName
		{
			get { return string.Empty; }
		}

		public string RemarkDisplay
		{
			get { return string.Empty; }
		}

		private string _className;

		public string ClassName
		{
			get
			{
				return _className;
			}
			set
			{
				_className = value;
			}
		}

		private string _technicalDate;

		public string TechnicalDate
		{
			get
			{
				return _technicalDate;
			}
			set
			{
				_technicalDate = value;
			}
		}

		private string _remark;

		public string Remark
		{
			get
			{
				return _remark;
			}
			set
			{
				_remark = value;
			}
		}

		/// <summary>
		/// Carries the birth-date validation attribute for TechnicalDate with warning severity. The
		/// method body itself always returns Ok.
		/// </summary>
		[MustNotBeEarlierThanBirth(Severity.Warning, new string[] { "TechnicalDate" })]
		public ValidationMethodResult MustNotBeEarlierThanBirth()
		{
			return ValidationMethodResult.Ok;
		}
	}
}
