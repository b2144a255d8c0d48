#region

using System.Collections.Generic;
using System.Linq;
using com.mivenia.gedcom.structures;

#endregion

namespace com.mivenia.gedcom.records
{
    /// <summary>
    /// A SUBM record: name, address and contact data of the one who made the file.
    /// </summary>
    public class GedcomSubmitterRecord : GedcomRecord
    {
        public string Name => ValueOf("NAME");

        /// <summary>
        /// ADR1, or else the first line of the address.
        /// </summary>
        public string StreetHnr => string.IsNullOrEmpty(Address.AddressLine1) ? Address.Address.Split('\n')[0] : Address.AddressLine1;

        public string PostCode => Address.PostCode;

        public string City => Address.City;

        public string State => Address.State;

        public string Country => Address.Country;

        public IEnumerable<string> Phones => ValuesOf("PHON");

        public IEnumerable<string> EmailAdresses => ValuesOf("EMAIL");

        public IEnumerable<string> WebSites => ValuesOf("WWW");

        private GedcomAddressStructure Address => ChildRecords.OfType<GedcomAddressStructure>().FirstOrDefault() ?? new GedcomAddressStructure();
    }
}
