/*
 * Returns the German noun for a sibling. The feminine form ignores the genitive flag, and the
 * masculine becomes Bruders in the genitive.
 */
namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class SiblingDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;

        public SiblingDescription(bool maskulin, bool genitiv)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
        }

        public string Describe()
        {
            if (!_maskulin) return "Schwester";

            if (!_genitiv) return "Bruder";

            return "Bruders";
        }
    }
}
