/*
 * Returns the German noun for a child-in-law. The genitive flag only changes the masculine form;
 * the feminine word has a single form.
 */
namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class ChildInLawDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;

        public ChildInLawDescription(bool maskulin, bool genitiv)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
        }

        public string Describe()
        {
            if (!_maskulin) return "Schwiegertochter";

            if (!_genitiv) return "Schwiegersohn";

            return "Schwiegersohnes";
        }
    }
}
