/*
 * Base class for the GEDCOM parsers. It holds the map from cross-reference id to person and the
 * document being imported. Sub-parsers built from a parent share that same map and document, so
 * persons added through one parser are seen by the others.
 */
#region

using System.Collections.Generic;

using com.mivenia.gedcom;
using com.mivenia.gedcom.records;
using com.mivenia.family.businessobjects.person.interfaces;

#endregion

namespace com.mivenia.family.service.gedcom.parsing
{
    /// <summary>
    /// A abstract base class for parsing gedcom data.
    /// </summary>
    public abstract class GedcomParser
    {
        private readonly IDictionary<string, IPerson> persons;
        private readonly GedcomDocument document;

        protected GedcomParser(IDictionary<string, IPerson> persons, GedcomDocument document)
        {
            this.persons = persons;
            this.document = document;
        }

        protected GedcomParser(GedcomParser parent) : this(parent.Persons, parent.Document)
        {
        }

        protected IDictionary<string, IPerson> Persons {
            get {
                return persons;
            }
        }

        protected GedcomDocument Document => this.document;

        protected IPerson SelectPerson(string id)
        {
            IPerson person;
            // An unknown id gives null instead of an exception; callers check for null.
            return !this.persons.TryGetValue(id, out person) ? null : person;
        }

        protected GedcomIndividualRecord SelectIndividualRecord(string id) {
            return this.document.SelectIndividualRecord(id);
        }
    }
}
