/*
 * Returns the German noun for a sibling-in-law. The genitive flag only changes the masculine form,
 * turning Schwager into Schwagers.
 */
namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class SiblingInLawDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;

        public SiblingInLawDescription(bool maskulin, bool genitiv)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
        }

        public string Describe()
        {
            if (!_maskulin) return "Schwaegerin";

            if (!_genitiv) return "Schwager";

            return "Schwagers";
        }
    }
}
