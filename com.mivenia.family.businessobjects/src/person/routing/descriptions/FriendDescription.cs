/*
 * Returns the German noun for a friend. The feminine form ignores the genitive flag, while the
 * masculine switches between Freund and Freundes.
 */
namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class FriendDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;

        public FriendDescription(bool maskulin, bool genitiv)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
        }

        public string Describe()
        {
            if (!_maskulin) return "Freundin";

            if (!_genitiv) return "Freund";

            return "Freundes";
        }
    }
}
