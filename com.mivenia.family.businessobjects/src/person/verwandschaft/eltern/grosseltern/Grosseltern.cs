/*
 * Defines the grandparent role as one shared instance, which the static constructor creates and
 * hands to Register and Objekt returns. It has no step, half or ex attributes, counts as
 * consanguine at degree two, and uses the parent role key like Eltern. Its two label methods give
 * fixed German nominative and genitive forms for each gender.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.eltern.grosseltern
{
    public class Grosseltern : RoleOfRelationship
    {
        public const string RoleId = "Grosseltern";

        private static readonly Grosseltern StaticObject;

        public Grosseltern()
            : base(RelationAttributes.None())
        {
        }

        static Grosseltern()
        {
            StaticObject = new Grosseltern();
            Register(StaticObject);
        }

        public override string Key
        {
            get { return RoleKeyParent; }
        }

        /// <summary>
        /// Two generations from ego, one more than Eltern.
        /// </summary>
        public override int Degree
        {
            get { return 2; }
        }

        public override bool Consanguine
        {
            get { return true; }
        }

        public override bool Step
        {
            get { return false; }
        }

        public override bool Half
        {
            get { return false; }
        }

        public override bool Ex
        {
            get { return false; }
        }

        /// <summary>
        /// Male, female and unknown each map to one fixed label. Any other enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override string Nominativ(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "Grossvater";
                case Gender.Female:
                    return "Grossmutter";
                case Gender.Unknown:
                    return "Grosselternteil";
                default:
                    throw new System.ArgumentOutOfRangeException("gender");
            }
        }

        /// <summary>
        /// Genitive labels include their article. The unknown case has its own single word, unlike
        /// the joined labels that OnkelBase uses.
        /// </summary>
        public override string Genitiv(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "des Grossvaters";
                case Gender.Female:
                    return "der Grossmutter";
                case Gender.Unknown:
                    return "des Grosselternteils";
                default:
                    throw new System.ArgumentOutOfRangeException("gender");
            }
        }

        public static Grosseltern Objekt
        {
            get
            {
                return StaticObject;
            }
        }
    }
}
