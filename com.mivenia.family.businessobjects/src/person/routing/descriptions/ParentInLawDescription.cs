/*
 * Returns the German noun for a parent-in-law. The genitive flag only changes the masculine form,
 * turning Schwiegervater into Schwiegervaters.
 */
namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class ParentInLawDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;

        public ParentInLawDescription(bool maskulin, bool genitiv)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
        }

        public string Describe()
        {
            if (!_maskulin) return "Schwiegermutter";

            if (!_genitiv) return "Schwiegervater";

            return "Schwiegervaters";
        }
    }
}
