/*
 * Builds the German noun for a child or descendant from sex, the genitive flag and generational
 * distance.
 */
using System.Text;

namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class ChildDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;
        private readonly int _distance;

        public ChildDescription(bool maskulin, bool genitiv, int distance)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
            _distance = distance;
        }

        public string Describe()
        {
            // A distance of 1 or anything below it gives the direct child word; the genitive flag
            // only changes the masculine form.
            if (_distance <= 1)
            {
                if (!_maskulin) return "Tochter";

                if (!_genitiv) return "Sohn";

                return "Sohnes";
            }

            var builder = new StringBuilder();

            // Adds one Ur- per generation beyond 2: distance 2 gives Enkel, and distance 4 gives
            // Ur-Ur-Enkel.
            for (var i = 3; i <= _distance; i++)
            {
                builder.Append("Ur-");
            }

            builder.Append(_maskulin ? (_genitiv ? "Enkels" : "Enkel") : "Enkelin");

            return builder.ToString();
        }
    }
}
