/*
 * Defines the parent role in a plain variant and a step variant. The static constructor creates
 * each once and hands it to Register, and Objekt and StiefElternObjekt return them. The step flag
 * given to the constructor sets the relation attributes, and Consanguine, Step and the labels all
 * derive from it. SubstantiateGender infers a parent's unknown gender from the other parent who is
 * already known.
 */
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing;
using System;

namespace com.mivenia.family.businessobjects.person.verwandschaft.eltern
{
    public class Eltern : RoleOfRelationship
    {
        public const string RoleId = "Eltern";

        private static readonly Eltern StaticElternObjekt;
        private static readonly Eltern StaticStiefElternObjekt;

        /// <summary>
        /// True gives step attributes and false gives none; IstStiefEltern reads the result back.
        /// </summary>
        public Eltern(bool stiefEltern) : 
            base(stiefEltern ? RelationAttributes.Step( ) : RelationAttributes.None())
        {
        }

        static Eltern()
        {
            StaticElternObjekt = new Eltern(false);
            StaticStiefElternObjekt = new Eltern(true);
            Register(StaticElternObjekt);
            Register(StaticStiefElternObjekt);
        }

        public static Eltern Objekt
        {
            get
            {
                return StaticElternObjekt;
            }
        }

        public static Eltern StiefElternObjekt
        {
            get
            {
                return StaticStiefElternObjekt;
            }
        }

        public bool IstStiefEltern
        {
            get
            {
                return RoleAttributes.IsStep;
            }
        }

        public override string Key
        {
            get { return RoleKeyParent; }
        }

        /// <summary>
        /// Parents are one generation from ego; Grosseltern reports two.
        /// </summary>
        public override int Degree
        {
            get { return 1; }
        }

        public override bool Consanguine
        {
            get { return !IstStiefEltern; }
        }

        public override bool Step
        {
            get { return IstStiefEltern; }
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
        /// Returns the German label for the given gender, using the Stief form in the step variant.
        /// Values outside the three handled genders throw ArgumentOutOfRangeException.
        /// </summary>
        public override string Nominativ(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return IstStiefEltern ? "Stiefvater" : "Vater";
                case Gender.Female:
                    return IstStiefEltern ? "Stiefmutter" : "Mutter";
                case Gender.Unknown:
                    return IstStiefEltern ? "Stiefelternteil" : "Elternteil";
                default:
                    throw new System.ArgumentOutOfRangeException("gender");
            }
        }

        /// <summary>
        /// Same mapping as Nominativ, with each label carrying its genitive article.
        /// </summary>
        public override string Genitiv(Gender gender)
        {
            switch (gender)
            {
                case Gender.Male:
                    return IstStiefEltern ? "des Stiefvaters" : "des Vaters";
                case Gender.Female:
                    return IstStiefEltern ? "der Stiefmutter" : "der Mutter";
                case Gender.Unknown:
                    return IstStiefEltern ? "des Stiefelternteils" : "des Elternteils";
                default:
                    throw new System.ArgumentOutOfRangeException("gender");
            }
        }
        
        /// <summary>
        /// Only an unknown gender is changed. If ego's biological mother is set and is someone
        /// else, the relative is taken as the father and set to male. Otherwise, a biological
        /// father who is someone else makes the relative female. If both parents are missing, or
        /// the only known one is the relative itself, the gender stays unknown. The comparison is
        /// by reference on the interface.
        /// </summary>
        public override void SubstantiateGender(IPersonData ego, IPersonData relative)
        {
            if (relative.Geschlecht == Gender.Unknown)
            {
                if (ego.BiologicalMother != null && ego.BiologicalMother != relative)
                    relative.Geschlecht = Gender.Male;
                else if (ego.BiologicalFather != null && ego.BiologicalFather != relative)
                    relative.Geschlecht = Gender.Female;
            }
        }
    }
}
