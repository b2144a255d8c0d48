/*
 * Returns the German noun for a partner. The feminine form ignores the genitive flag, and the
 * masculine becomes Partners in the genitive.
 */
namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class PartnerDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;

        public PartnerDescription(bool maskulin, bool genitiv)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
        }

        public string Describe()
        {
            if (!_maskulin) return "Partnerin";

            if (!_genitiv) return "Partner";

            return "Partners";
        }
    }
}
