namespace com.mivenia.gedcom.structures
{
    /// <summary>
    /// An ADDR: the free address lines and the parts ADR1, ADR2, ADR3, POST, CITY, STAE and CTRY.
    /// </summary>
    public class GedcomAddressStructure : GedcomStructure
    {
        public string Address => Value;

        public string AddressLine1 => ValueOf("ADR1");

        public string AddressLine2 => ValueOf("ADR2");

        public string AddressLine3 => ValueOf("ADR3");

        public string PostCode => ValueOf("POST");

        public string City => ValueOf("CITY");

        public string State => ValueOf("STAE");

        public string Country => ValueOf("CTRY");
    }
}
