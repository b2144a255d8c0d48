/*
 * Defines the role labelled Grossonkel or Grosstante as one shared instance, which the static
 * constructor creates and hands to Register and Objekt returns. Like OnkelBase it uses the
 * other-role key, counts as consanguine and has no step, half or ex variant, but it reports degree
 * two. Its labels are fixed German nouns chosen by gender.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase.grossOnkelBase
{
    public class GrossOnkelBase : RoleOfRelationship
    {
        public const string RoleId = "GrossOnkelBase";

        private static readonly GrossOnkelBase StaticObject;

        public GrossOnkelBase()
            : base(RelationAttributes.None())
        {
        }

        static GrossOnkelBase()
        {
            StaticObject = new GrossOnkelBase();
            Register(StaticObject);
        }

        public override string Key
        {
            get { return RoleKeyOther; }
        }

        /// <summary>
        /// Degree two, one more than OnkelBase.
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
        /// For an unknown gender both forms are joined with a slash, giving "Grossonkel /
        /// Grosstante". Any other enum value throws ArgumentOutOfRangeException.
        /// </summary>
        public override string Nominativ(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "Grossonkel";
                case Gender.Female:
                    return "Grosstante";
                case Gender.Unknown:
                    return "Grossonkel / Grosstante";
                default:
                    throw new System.ArgumentOutOfRangeException("gender");
            }
        }

        /// <summary>
        /// Follows the same rule for the genitive, with each half keeping its own article.
        /// </summary>
        public override string Genitiv(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "des Grossonkels";
                case Gender.Female:
                    return "der Grosstante";
                case Gender.Unknown:
                    return "des Grossonkels / der Grosstante";
                default:
                    throw new System.ArgumentOutOfRangeException("gender");
            }
        }

        public static GrossOnkelBase Objekt
        {
            get
            {
                return StaticObject;
            }
        }
    }
}
