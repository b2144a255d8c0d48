/*
 * Builds the German noun for a parent or ancestor from sex, the genitive flag and generational
 * distance.
 */
using System.Text;

namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class ParentDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;
        private readonly int _distance;

        public ParentDescription(bool maskulin, bool genitiv, int distance)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
            _distance = distance;
        }

        public string Describe()
        {
            // A distance of 1 or less gives the direct parent word; only the masculine form has a
            // genitive variant.
            if (_distance <= 1)
            {
                if (!_maskulin) return "Mutter";

                if (!_genitiv) return "Vater";

                return "Vaters";
            }

            var builder = new StringBuilder();

            // Adds one Ur- per generation beyond 2: distance 2 is Grossmutter, and distance 3 is
            // Ur-Grossmutter.
            for (var i = 3; i <= _distance; i++)
            {
                builder.Append("Ur-");
            }

            builder.Append(_maskulin ? (_genitiv ? "Grossvaters" : "Grossvater") : "Grossmutter");

            return builder.ToString();
        }
    }
}
