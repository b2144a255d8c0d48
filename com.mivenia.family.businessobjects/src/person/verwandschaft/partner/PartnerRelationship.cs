/*
 * Wraps a Relationship and forwards its properties. IsActive looks up, among Ego's
 * PartnerInformation entries, the one whose Partner is this relationship's Relative, and reports
 * that entry's active state.
 */
using System.Linq;
using com.mivenia.family.businessobjects.person.interfaces;

namespace com.mivenia.family.businessobjects.person.verwandschaft.partner
{
	/// <summary>
	/// Wraps a partner Relationship with its active state
	/// </summary>
	public class PartnerRelationship
	{
		private readonly Relationship _relationship;

		public PartnerRelationship(Relationship relationship)
		{
			_relationship = relationship;
		}

		//public
		public Relationship Relationship{ get { return _relationship;}}
		//public
		public RoleOfRelationship Role { get { return _relationship.Role; } }
		//public
		public Person Relative { get { return _relationship.Relative; } }
		//public
		public IPerson Ego { get { return _relationship.Ego; } }
		//public
		public string RelativeAsString { get { return _relationship.RelativeAsString; } }
		//public
		public bool IsActive { get { PartnerInformation partnerInfo = GetPartnerInfo();
			// A relationship with no matching PartnerInformation counts as inactive.
			return partnerInfo != null && partnerInfo.IsActive; } }
		//public
		public int? Age{get { return _relationship.Age;}}

		private PartnerInformation GetPartnerInfo()
		{
			// A null Ego gives an empty sequence, so FirstOrDefault returns null. Otherwise, the
			// first entry whose Partner equals Relative under == is used.
			return (from p in _relationship.Ego == null ? new PartnerInformation[0] : _relationship.Ego.GetPartnerInformations()
			        where p.Partner == _relationship.Relative
			        select p).FirstOrDefault();
		}
	}
}
