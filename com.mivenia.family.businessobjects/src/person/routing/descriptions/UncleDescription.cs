/*
 * Builds the German noun for an uncle or aunt from sex, the genitive flag, generational distance
 * and degree.
 */
using System.Text;

namespace com.mivenia.family.businessobjects.person.routing.descriptions
{
    internal class UncleDescription : ITypeDescription
    {
        private readonly bool _maskulin;
        private readonly bool _genitiv;
        private readonly int _distance;
        private readonly int _degree;

        public UncleDescription(bool maskulin, bool genitiv, int distance, int degree)
        {
            _maskulin = maskulin;
            _genitiv = genitiv;
            _distance = distance;
            _degree = degree;
        }

        public string Describe()
        {
            var builder = new StringBuilder();

            // Only a distance of exactly 1 gives Onkel or Tante; other values, 0 included, take
            // the Gross- forms.
            if (_distance == 1)
            {
                builder.Append(_maskulin ? (_genitiv ? "Onkels" : "Onkel") : "Tante");
            }
            else
            {
                // Adds one Ur- per generation beyond 2: distance 3 yields Ur-Grossonkel.
                for (var i = 3; i <= _distance; i++)
                {
                    builder.Append("Ur-");
                }

                builder.Append(_maskulin ? (_genitiv ? "Grossonkels" : "Grossonkel") : "Grosstante");
            }

            // A degree above 1 appends a suffix such as Tante 2. Grades.
            if (_degree > 1) builder.Append($" {_degree}. Grades");

            return builder.ToString();
        }
    }
}
