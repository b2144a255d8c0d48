/*
 * Returns the German noun for a Schwippschwager relation. Only the masculine form has a genitive
 * variant; the feminine form ignores the flag.
 */
namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class SchwippSchwagerDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;

        public SchwippSchwagerDescription(bool maskulin, bool genitiv)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
        }

        public string Describe()
        {
            if (!_maskulin) return "Schwippschwaegerin";

            if (!_genitiv) return "Schwippschwager";

            return "Schwippschwagers";
        }
    }
}
