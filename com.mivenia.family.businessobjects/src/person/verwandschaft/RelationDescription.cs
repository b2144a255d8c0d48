/*
 * Immutable value holding the short and detailed texts for one relation between persons and
 * whether that relation is consanguine; only the constructor sets the properties.
 */
namespace com.mivenia.family.businessobjects.person.verwandschaft
{
    /// <summary>
    /// Creates a description for a relation between persons.
    /// </summary>
    public class RelationDescription
    {
        public RelationDescription(string shortDescr, string detailedDescr, bool consanguine)
        {
            Consanguine = consanguine;
            Detailed = detailedDescr;
            Short = shortDescr;
        }

        public string Short { get;
            private set; }
        public string Detailed { get;
            private set; }
        public bool Consanguine { get;
            private set; }
    }
}
