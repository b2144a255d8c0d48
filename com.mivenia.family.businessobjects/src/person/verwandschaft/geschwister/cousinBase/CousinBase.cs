/*
 * Defines the role labelled Cousin or Cousine as one shared instance, which the static constructor
 * creates and hands to Register and Objekt returns. It uses the sibling role key, counts as
 * consanguine at degree two, and has no step, half or ex variant. For an unknown gender, its label
 * methods build the result by calling themselves for male and female.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.geschwister.cousinBase
{
    public class CousinBase : RoleOfRelationship
    {
        public const string RoleId = "CousinBase";
        private static readonly CousinBase StaticObject;

        public CousinBase()
            : base(RelationAttributes.None())
        {
        }

        static CousinBase()
        {
            StaticObject = new CousinBase();
            Register(StaticObject);
        }

        public override string Key
        {
            get { return RoleKeySibling; }
        }

        /// <summary>
        /// Reports degree two, the same value that Grosseltern and GrossOnkelBase report.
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
        /// The unknown case calls this method twice, for Male and then Female, and joins the
        /// results into "Cousin / Cousine". Changing either single label therefore also changes the
        /// joined one. Other enum values throw ArgumentOutOfRangeException.
        /// </summary>
        public override string Nominativ(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "Cousin";
                case Gender.Female:
                    return "Cousine";
                case Gender.Unknown:
                    return Nominativ(Gender.Male) + " / " + Nominativ(Gender.Female);
                default:
                    throw new System.ArgumentOutOfRangeException("gender");
            }
        }

        /// <summary>
        /// Builds the unknown case the same way, giving "des Cousins / der Cousine".
        /// </summary>
        public override string Genitiv(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "des Cousins";
                case Gender.Female:
                    return "der Cousine";
                case Gender.Unknown:
                    return Genitiv(Gender.Male) + " / " + Genitiv(Gender.Female);
                default:
                    throw new System.ArgumentOutOfRangeException("gender");
            }
        }

        public static CousinBase Objekt
        {
            get
            {
                return StaticObject;
            }
        }
    }
}
