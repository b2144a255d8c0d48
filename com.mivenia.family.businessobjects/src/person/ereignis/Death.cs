/*
 * Death event that carries a cause of death next to the common event data and cannot be deleted.
 * The cause is serialized as its own attribute. It is also folded into the remark text and split
 * back out of it through RemarkHelper, under the label "Todesursache".
 */
using System.Collections.Generic;
using com.mivenia.family.businessobjects.common;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.framework.common.serializing;

namespace com.mivenia.family.businessobjects.person.ereignis
{
	public class Death : PersonEvent
	{
		private string						_todesUrsache;

		public Death(IEventTime eventTime, string location, string remark, string todesUrsache):base(eventTime, location, remark)
		{
			_todesUrsache = todesUrsache;
		}

		public Death()
		{
		}

		public override bool CanBeDeleted
		{
			get { return false; }
		}

		public string TodesUrsache
		{
			get { return _todesUrsache; }
		}

		public override EventType EventType
		{
			get { return EventType.Death; }
		}

		public override string Bemerkung
		{
			get
			{
				if (!string.IsNullOrEmpty(_todesUrsache))
				{ 
					return RemarkHelper.CombineLabelValueRemark(base.Bemerkung, "Todesursache", _todesUrsache);
				}

				return base.Bemerkung;
			}
			set
			{
				// Splits the incoming text into a cause and the remaining remark. A non-empty
				// cause replaces the stored one, while an empty cause leaves the previous cause
				// untouched and only the remark is stored.
				string causeOfDeath;
				string remark;
				RemarkHelper.SplitValueAndRemark(value, "Todesursache", out causeOfDeath, out remark);
				if (!string.IsNullOrEmpty(causeOfDeath))
				{ 
					_todesUrsache = causeOfDeath;
				}
				base.Bemerkung = remark;
			}
		}

		#region Serialization
		public override IEnumerable<IAttribute> Attributes
		{
			get
			{
				foreach (IAttribute attribute in base.Attributes)
				{
					yield return attribute;
				}

				yield return new StringAttribute("_todesUrsache", true, _todesUrsache, delegate(string s)
				{
					_todesUrsache = s;
				});
			}
		}
		#endregion

	}
}
