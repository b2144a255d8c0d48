/*
 * Wraps one person and one of their events as a display row whose string properties read the
 * wrapped objects on each access, so later changes to either show through.
 */
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.dto
{
	/// <summary>
	/// One event of one person at a location, as a row for display.
	/// </summary>
	public class EventAtLocationDto
	{
		private readonly IPerson person;
		private readonly PersonEvent personEvent;

		public EventAtLocationDto(IPerson person, PersonEvent personEvent)
		{
			this.person = person;
			this.personEvent = personEvent;
		}

		public IPerson Person
		{
			get { return person; }
		}

		public string PersonName
		{
			// The constructor checks nothing, so a null person makes this getter throw.
			get { return person.ToString(); }
		}

		public string EventType
		{
			get { return personEvent.CustomTypeDisplay; }
		}

		public string EventDate
		{
			get { return personEvent.EventTimeDisplay; }
		}

		public string EventRemark
		{
			get { return personEvent.Bemerkung; }
		}
	}
}
