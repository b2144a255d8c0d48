/*
 * Builds the German noun for a cousin of a given degree, in masculine, masculine genitive or
 * feminine form.
 */
using System.Text;

namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class CousinDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;
        private readonly int _degree;

        public CousinDescription(bool maskulin, bool genitiv, int degree)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
            _degree = degree;
        }

        public string Describe()
        {
            // Degree 2 has its own word instead of a numbered suffix.
            if (_degree == 2)
            {
                if (!_maskulin) return "Grosscousine";

                if (!_genitiv) return "Grosscousin";

                return "Grosscousins";
            }

            var builder = new StringBuilder();
            builder.Append(_maskulin ? (_genitiv ? "Cousins" : "Cousin") : "Cousine");

            // Degrees of 1 and below stay bare; degree 3 yields, for example, Cousin 3. Grades.
            if (_degree > 1) builder.Append($" {_degree}. Grades");

            return builder.ToString();
        }
    }
}
