/*
 * Stands in for a missing person address. IsNotNull reports false and every text property returns
 * an empty string. Address creates a new NullLocation on each read, so callers can bind to it
 * without checking for null.
 */
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.dto
{
	public class EmptyPersonAddressDto : dto.interfaces.IPersonAddressDto, com.mivenia.family.businessobjects.common.INullable
	{
		public bool IsNotNull { get { return false; } }

		public string DateMovedIn { get { return string.Empty; } }

		public string DateMovedInDisplay { get { return string.Empty; } }

		public ILocation Address { get { return new NullLocation(); } }

		public string StreetHnr { get { return string.Empty; } }

		public string PostCode { get { return string.Empty; } }

		public string City { get { return string.Empty; } }

		public string State { get { return string.Empty; } }

		public string Country { get { return string.Empty; } }

		public string GeoCoded { get { return string.Empty; } }
	}
}
