/*
 * Copies a GEDCOM submitter record into an Author: the name and address fields one to one, and
 * only the first phone, e-mail address and web site, each null when its list is empty.
 */
#region

using System.Linq;
using com.mivenia.family.businessobjects.common;
using com.mivenia.gedcom.records;

#endregion

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomSubmitterParser : GedcomParser
    {
        public GedcomSubmitterParser(GedcomParser parent) : base(parent)
        {
        }

        public Author Parse(GedcomSubmitterRecord record)
        {
            return new Author()
            {
                Name = record.Name,
                Address = record.StreetHnr,
                PostCode = record.PostCode,
                City = record.City,
                State = record.State,
                Country = record.Country,
                Phone =  record.Phones.FirstOrDefault(),
                Email = record.EmailAdresses.FirstOrDefault(),
                Internet = record.WebSites.FirstOrDefault()
            };
        }
    }
}
