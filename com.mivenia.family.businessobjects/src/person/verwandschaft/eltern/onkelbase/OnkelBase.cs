/*
 * Defines the role labelled Onkel or Tante as one shared instance, which the static constructor
 * creates and hands to Register and Objekt returns. It uses the other-role key rather than the
 * parent or sibling key, counts as consanguine, and has no step, half or ex variant. Its labels
 * are fixed German nouns chosen by gender.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.eltern.onkelbase
{
    public class OnkelBase : RoleOfRelationship
    {
        public const string RoleId = "OnkelBase";

        private static readonly OnkelBase StaticObject;

        public OnkelBase()
            : base(RelationAttributes.None())
        {
        }

        static OnkelBase()
        {
            StaticObject = new OnkelBase();
            Register(StaticObject);
        }

        public override string Key
        {
            get { return RoleKeyOther; }
        }

        /// <summary>
        /// Reports degree one, the same value that Eltern reports.
        /// </summary>
        public override int Degree
        {
            get { return 1; }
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
        /// For an unknown gender the label joins both forms with a slash, giving "Onkel / Tante".
        /// Values outside the three handled genders throw ArgumentOutOfRangeException.
        /// </summary>
        public override string Nominativ(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "Onkel";
                case Gender.Female:
                    return "Tante";
                case Gender.Unknown:
                    return "Onkel / Tante";
                default:
                    throw new System.ArgumentOutOfRangeException("gender");
            }
        }

        /// <summary>
        /// Follows the same rule for the genitive, with each half keeping its own article, as in
        /// "des Onkels / der Tante".
        /// </summary>
        public override string Genitiv(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return "des Onkels";
                case Gender.Female:
                    return "der Tante";
                case Gender.Unknown:
                    return "des Onkels / der Tante";
                default:
                    throw new System.ArgumentOutOfRangeException("gender");
            }
        }

        public static OnkelBase Objekt
        {
            get
            {
                return StaticObject;
            }
        }
    }
}
