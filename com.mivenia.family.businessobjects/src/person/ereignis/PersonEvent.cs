/*
 * Base class for a person's dated events. It holds the date as either an exact DateTime or a
 * technical date string, the place as a location id resolved through replaceable static delegates,
 * a remark, and joined photo lists, and it builds display texts from them. Subclasses override
 * EventType, remark handling and the partner hooks, which by default report no counterpart and
 * success. Date changes are announced through the internal DateChange event. Create, together with
 * Attributes, Nodes and CreateFor, drives serialization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.enumerations;
using com.mivenia.family.businessobjects.interfaces;
using com.mivenia.family.businessobjects.location;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common;
using com.mivenia.framework.common.dates;
using com.mivenia.framework.common.logging;
using com.mivenia.framework.common.serializing;
using com.mivenia.framework.common.services.interfaces;

namespace com.mivenia.family.businessobjects.person.ereignis
{
	public abstract class PersonEvent : SerializableObject, IPersonEvent, IImageProvider, INullable, IComparable
	{
		public static ILogAdapter				Logger = new LogAdapter(LogManager.GetLogger(typeof(PersonEvent)));
		/// <summary>
		/// The default lookup finds no location and the default creation returns Guid.Empty, until
		/// other code assigns these fields.
		/// </summary>
		public static Func<Guid, ILocation>		GetLocation = delegate{ return null; };
		public static Func<string,Guid >		CreateLocation = delegate { return Guid.Empty; };
		protected static IResourceManager		ResourceManager = Application.Instanz.GetRootService<IResourceManager>();
		
		private Guid			_locationId;
		private DateTime?		_preciseDate;
		private string			_technicalDate;
		private string			_remark;

		public abstract EventType EventType { get; } 

		protected PersonEvent()
		{
		}

		protected PersonEvent(IPersonEvent oppositeEvent, string remark)
		{
			// Copies the date and the location id from the counterpart event, so both sides start
			// with the same time and place.
			oppositeEvent.EventTime.Copy(out _preciseDate, out _technicalDate);
			_locationId = oppositeEvent.LocationId;
			_remark = remark;
		}

		protected PersonEvent(IEventTime eventTime, string location, string remark)
		{
			eventTime.Copy(out _preciseDate, out _technicalDate);
			_locationId = CreateLocation(location);
			_remark = remark;
		}

		/// <summary>
		/// Maps a serialized node name to an empty instance of the matching event class, to be
		/// filled during deserialization. An unknown name returns null.
		/// </summary>
		internal static PersonEvent Create(string nodeName)
		{
			switch (nodeName)
			{
				case "BirthOfChild":
					return new BirthOfChild();
				case "UserDefinedEvent":
					return new UserDefinedEvent();
				case "Death":
					return new Death();
				case "EducationDegree":
					return new EducationDegree();
				case "GeneralEvent":
					return new GeneralEvent();
				case "Marriage":
					return new Marriage();
				case "MoveToPlace":
					return new MoveToPlace();
				case "Partnership":
					return new Partnership();
				case "Engagement":
					return new Engagement();
			}

			return null;
		}

		public virtual string CustomTypeDisplay
		{
			get { return TypeDisplay; }
		}

		public IEnumerable<string> PhotoPathes
		{
			// Photo paths and descriptions are each stored as one comma-separated string, which is
			// what gets serialized.
			get { return CommaSeparated.SplitFromString(PhotoPathesJoined); }
			set { PhotoPathesJoined = CommaSeparated.JoinFromArray(value); }
		}

		public IEnumerable<string> PhotoDescriptions
		{
			get { return CommaSeparated.SplitFromString(PhotoDescriptionsJoined); }
			set { PhotoDescriptionsJoined = CommaSeparated.JoinFromArray(value); }
		}

		public Silhouette Silhouette
		{
			get { return Silhouette.NoEvent; }
		}

		public string ImageTitle
		{
			get
			{
				// Builds the type text, then " von " and the person's name, then the date and
				// location texts, adding each part only when it is non-empty.
				StringBuilder title = new StringBuilder(CustomTypeDisplay);
				IPerson person = GetPerson();
				if (person != null)
				{
					title.Append(" von ");
					title.Append(person.Name);
				}

				string dateDisplay = DateDisplay;
				if (!string.IsNullOrEmpty(dateDisplay))
				{
					title.Append(" ");
					title.Append(dateDisplay);
				}

				string locationDisplay = LocationDisplay;
				if (!string.IsNullOrEmpty(locationDisplay))
				{
					title.Append(" ");
					title.Append(locationDisplay);
				}

				return title.ToString();
			}
		}

		private string												PhotoPathesJoined { get; set; }
		private string												PhotoDescriptionsJoined { get; set; }

		public Func<IPerson> GetPerson { get; internal set; }

		public virtual string TitleDisplay
		{
			get { return TypeDisplay; }
		}

		private string LocationDisplay
		{
			get
			{
				if (!string.IsNullOrEmpty(LocationName))
					return "in " + LocationName;

				return string.Empty;
			}
		}

		private string DateDisplay
		{
			get
			{
				// An exact date wins. Otherwise the technical date is rendered and prefixed by how
				// many parts it has: one part stays bare, two get "im " and three get "am ". Any
				// other count gives an empty string.
				if (_preciseDate != null)
					return "am " + _preciseDate.Value.ToShortDateString();

				if (!string.IsNullOrEmpty(_technicalDate))
				{
					DateInformation dateInformation = new DateInformation(_technicalDate);
					string valueAsString = Converter.ConvertToString<DateInformation>(dateInformation);

					switch (dateInformation.NumberOfPartsAvailable)
					{
						case 1: return valueAsString;
						case 2: return "im " + valueAsString;
						case 3: return "am " + valueAsString;
					}
				}

				return string.Empty;
			}
		}

		public string TypeDisplay
		{
			get { return Converter.ConvertToString<EventType>(EventType); }
		}

		public virtual string ClassName { get; set; }

		public virtual bool CanBeDeleted
		{
			get { return true; }
		}

		public string TechnicalDate
		{
			get { return EventTime.TechnicalDate; }
			// Goes through the EventTime setter, so DateChange is raised here too.
			set { EventTime = new EventTime(value); }
		}

		public IEventTime EventTime
		{
			get
			{
				// The exact date takes precedence. A new EventTime is built on every read, so
				// callers never share an instance.
				if (_preciseDate == null)
					return new EventTime(_technicalDate);

				return new EventTime(_preciseDate);
			}
			set
			{
				// The old time is read before the fields are overwritten, so DateChange receives
				// the old value and the freshly built new one. It only fires when the two compare
				// unequal.
				IEventTime oldEventTime = EventTime;
				value.Copy(out _preciseDate, out _technicalDate);
				
				if (DateChange != null && oldEventTime.CompareTo(value) != 0)
				{
					DateChange(this, oldEventTime, EventTime);
				}
			}
		}

		public string EventTimeDisplay
		{
			get { return EventTime.DateDisplay(); }
		}

		public virtual string Bemerkung
		{
			get { return _remark; }
			set { _remark = value; }
		}

		public Guid LocationId
		{
			get { return _locationId; }
			set { _locationId = value; }
		}

		public ILocation Location
		{
			get { return GetLocation(_locationId); }
		}

		public string LocationName
		{
			get
			{
				Location location = GetLocation(_locationId) as Location;
				if (location != null)
					return location.Name;

				return string.Empty;
			}
			set
			{
				Location location = GetLocation(_locationId) as Location;
				// A new id is only assigned when the name differs from the current location's
				// name. An empty name clears the id to Guid.Empty instead of creating a location.
				if ((location == null ? string.Empty : location.Name) != value)
				{
					_locationId = string.IsNullOrEmpty(value) ? Guid.Empty : CreateLocation(value);
				}
			}
		}

		public virtual bool WithClassName
		{
			get { return false; }
		}

		public virtual IPerson OtherPerson(IPerson ego, out string role)
		{
			role = string.Empty;
			return null;
		}

		public virtual bool LookupOppositeEvent(IPerson ego, IEventTime date, out IPerson otherPerson, out IPersonEvent otherEvent)
		{
			otherPerson = null;
			otherEvent = null;
			return false;
		}

		public virtual IPersonEvent CreateOppositeEvent()
		{
			return null;
		}

		public virtual bool AfterAdd(IPerson ego)
		{
			return true;
		}

		public virtual bool AfterUpdate(IPerson ego, IEventTime fromDate)
		{
			return true;
		}

		public virtual bool AfterRemove(IPerson ego)
		{
			return true;
		}

		public virtual string Describe()
		{
			// With a remark, the "_0_als_1_" message template combines the type text and the
			// remark; otherwise only the type text is returned.
			if (!string.IsNullOrEmpty(Bemerkung))
				return ResourceManager.GetMessage("_0_als_1_", CustomTypeDisplay, Bemerkung);

			return CustomTypeDisplay;
		}

		internal event Action<PersonEvent,IEventTime,IEventTime>	DateChange;

		public override string ToString()
		{
			using (LogManager.GetTracer(Logger.Logger))
			{
				string displayStr = CustomTypeDisplay;
				// GetPerson is checked for null before being called, since only code inside the
				// assembly can set it.
				if (GetPerson != null && GetPerson() != null)
				{
					displayStr = string.Format("{0} von {1}", displayStr, GetPerson().Name);
				}

				List<string> list = new List<string>();
				list.Add(displayStr);
				if (!string.IsNullOrEmpty(Bemerkung))
				{
					list.Add(Bemerkung);
				}

				list.Add(DateDisplay);
				list.Add(LocationDisplay);

				// Empty parts, such as a missing date or location, are dropped before joining with
				// ", ".
				return string.Join(", ", list.Where(str => !string.IsNullOrEmpty(str)).ToArray());
			}
		}

		public static bool CanCompare(IPersonEvent a, IPersonEvent b)
		{
			// True only when both events exist and both times have a year.
			if (a != null && b != null)
				if (a.EventTime.Year.HasValue)
					if (b.EventTime.Year.HasValue)
						return true;

			return false;
		}

		public static bool operator >(PersonEvent a, PersonEvent b)
		{
			return a.EventTime.LaterThan(b.EventTime);
		}

		public static bool operator >=(PersonEvent a, PersonEvent b)
		{
			return a.EventTime.NotEarlierThan(b.EventTime);
		}

		public static bool operator <(PersonEvent a, PersonEvent b)
		{
			return a.EventTime.EarlierThan(b.EventTime);
		}

		public static bool operator <=(PersonEvent a, PersonEvent b)
		{
			return a.EventTime.NotLaterThan(b.EventTime);
		}

		/// <summary>
		/// Sums the hash codes of the remark, location name and technical date, leaving out empty
		/// ones, so equal texts give equal codes.
		/// </summary>
		public override int GetHashCode()
		{
			int code = 0;
			if (!string.IsNullOrEmpty(Bemerkung))
				code += Bemerkung.GetHashCode();

			if (!string.IsNullOrEmpty(LocationName))
				code += LocationName.GetHashCode();

			if (!string.IsNullOrEmpty(TechnicalDate))
				code += TechnicalDate.GetHashCode();

			return code;
		}

		public int CompareTo(object obj)
		{
			// Non-PersonEvent arguments compare as equal. An earlier event returns 1 and a later
			// one -1, so sorting with this ordering puts later events first.
			if (!(obj is PersonEvent)) return 0;

			PersonEvent otherEvent = obj as PersonEvent;
			if (this < otherEvent) return 1;
			if (this > otherEvent) return -1;
			
			return 0;
		}

		public override ObjectVersion Version
		{
			get { return new ObjectVersion("1.0.0"); }
		}

		public override IEnumerable<IAttribute> Attributes
		{
			get
			{
				// Each attribute carries its stored name, the current value, and a delegate that
				// writes the value read back into the field.
				yield return new GuidAttribute("locationId", false, _locationId, delegate(Guid g) { _locationId = g; });
				yield return new DateTimeAttribute("date", true, _preciseDate, delegate(DateTime? d){_preciseDate = d;});
				yield return new StringAttribute("technicalDate", true, _technicalDate,  delegate(string s){_technicalDate = s;});
				yield return new StringAttribute("remark", true, _remark, delegate(string s) { _remark = s; });
				yield return new StringAttribute("fotoPath", true, PhotoPathesJoined, delegate(string s) { PhotoPathesJoined = s; });
				yield return new StringAttribute("fotoDescr", true, PhotoDescriptionsJoined, delegate(string s) { PhotoDescriptionsJoined = s; });
			}
		}

		public override IEnumerable<ISerializable> Nodes
		{
			get
			{
				// There are no child nodes, and CreateFor below throws for every name. A subclass
				// that adds nodes, as Partnership does, must override both.
				return new ISerializable[0];
			}
		}

		public override ISerializable CreateFor(string nodeName)
		{
			throw new ArgumentException(string.Format("nodeName=<{0}> unknown for {1}",nodeName, GetType().Name));
		}

		public bool IsNotNull
		{
			get { return true; }
		}
	}
}
