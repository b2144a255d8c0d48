/*
 * Links each child of a GEDCOM family record to the family's father and mother as parents.
 * Children are looked up by cross-reference id in the persons map shared through the parent
 * parser. Ids with no mapped person are skipped, and a missing father or mother simply adds one
 * parent or none.
 */
#region

using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.verwandschaft.eltern;
using com.mivenia.gedcom.records;

#endregion

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomChildrenParser : GedcomParser
    {
        private readonly IPerson male;
        private readonly IPerson female;

        public GedcomChildrenParser(IPerson male, IPerson female, GedcomParser parent) : base(parent)
        {
            this.male = male;
            this.female = female;
        }

        public void Parse(GedcomFamilyRecord record)
        {
            foreach (var xRefId in record.Children)
            {
                var child = this.SelectPerson(xRefId);
                if (this.male != null)
                    child?.AddRelative(this.male, Eltern.Objekt);
                if (this.female != null)
                    child?.AddRelative(this.female, Eltern.Objekt);
            }
        }
    }
}
