/*
 * Partner role, plain or ex, with German nominative and genitive forms for male, female and
 * unknown gender. The static constructor builds one shared plain instance and one shared ex
 * instance and registers them under "Partner / Partnerin" and "Ex-Partner / Ex-Partnerin", which
 * are their Gender.Unknown nominatives. Whether an instance is an ex partner depends only on its
 * RoleAttributes.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.partner
{
    public class PartnerBase : RoleOfRelationship
    {
        /// <summary>
        /// This id differs from the registered names; Relationship.CreateFor maps it, like
        /// "Partner" and "Partnerin", to a new plain partner.
        /// </summary>
        public const string RoleId = "PartnerBase";

        private static readonly PartnerBase StaticPartnerObject;
        private static readonly PartnerBase StaticExPartnerObject;

        /// <summary>
        /// exPartner only chooses the attributes, Ex() or None().
        /// </summary>
        public PartnerBase(bool exPartner) : base(exPartner ? RelationAttributes.Ex() : RelationAttributes.None()) { }

        static PartnerBase()
        {
            StaticPartnerObject = new PartnerBase(false);
            StaticExPartnerObject = new PartnerBase(true);

            Register(StaticPartnerObject);
            Register(StaticExPartnerObject);
        }

        public override string Key => RoleKeyPartner;
        public override int Degree => 1;
        public override bool Consanguine => false;
        public override bool Step => false;
        public override bool Half => false;
        public override bool Ex => IstExPartner;

        /// <summary>
        /// For example, Gender.Female with the ex flag gives "Ex-Partnerin"; any Gender value
        /// outside the three cases throws ArgumentOutOfRangeException.
        /// </summary>
        public override string Nominativ(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return IstExPartner ? "Ex-Partner" : "Partner";
                case Gender.Female:
                    return IstExPartner ? "Ex-Partnerin" : "Partnerin";
                case Gender.Unknown:
                    return IstExPartner ? "Ex-Partner / Ex-Partnerin" : "Partner / Partnerin";
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(gender));
            }
        }

        /// <summary>
        /// Same mapping in the genitive, including the article; for example, a male ex partner
        /// gives "des Ex-Partners".
        /// </summary>
        public override string Genitiv(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return IstExPartner ? "des Ex-Partners" : "des Partners";
                case Gender.Female:
                    return IstExPartner ? "der Ex-Partnerin" : "der Partnerin";
                case Gender.Unknown:
                    return IstExPartner ? "des Ex-Partners / der Ex-Partnerin" : "des Partners / der Partnerin";
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(gender));
            }
        }

        public static PartnerBase PartnerObjekt => StaticPartnerObject;

        public static PartnerBase ExPartnerObjekt => StaticExPartnerObject;

        /// <summary>
        /// Both Ex and IstExPartner rest on this attribute check.
        /// </summary>
        public bool IstExPartner => RoleAttributes.IsEx;
    }
}
