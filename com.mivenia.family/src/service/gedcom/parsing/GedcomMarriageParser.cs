/*
 * Turns a family's MARRIED events into Marriage events on both spouses and builds a short label
 * for the couple. Each event takes its place, its notes (falling back to the cause when there are
 * none) and its parsed date. The label joins the two names with " an " when the events show a
 * marriage and no divorce, and with " von " otherwise. It stays empty unless both persons exist.
 */
#region

using System.Collections.Generic;
using System.Linq;
using com.mivenia.family.businessobjects.person.ereignis;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.gedcom.common;
using com.mivenia.gedcom.structures;

#endregion

namespace com.mivenia.family.service.gedcom.parsing
{
    internal class GedcomMarriageParser : GedcomParser
    {
        private readonly IPerson male;
        private readonly IPerson female;

        public GedcomMarriageParser(IPerson male, IPerson female, GedcomParser parent) : base(parent)
        {
            this.male = male;
            this.female = female;
        }

        public string Parse(IList<GedcomEventStructure> events)
        {
            foreach (var e in events.Where(e=>e.FamilyEventType == FamilyEventType.MARRIED))
            {
                var place = e.Place == null ? "" : e.Place.Place;
                var data = e.AdditionalData(this.Document);
                if (string.IsNullOrEmpty(data))
                    data = e.Cause ?? string.Empty;
                IEventTime time;
                GedcomHelper.TryParseDate(e.Date, out time);

                var marriage = new Marriage(time, place, data) {Husband = this.male, Wife = this.female};
                // The same Marriage instance is added to both spouses.
                this.male?.AddPersonEvent(marriage);
                this.female?.AddPersonEvent(marriage);
            }
            var result = string.Empty;
            if (this.male != null && this.female != null)
            {
                result = this.male.Name;
                // For example, a MARRIED event alone gives "Name1 an Name2", and MARRIED plus
                // DIVORCE gives "Name1 von Name2".
                result += events.Married() && !events.Divorced() ? " an " : " von ";
                result += this.female.Name;
            }
            return result;
        }
    }
}
