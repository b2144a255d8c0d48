/*
 * Models the child relationship in two registered variants, own child and stepchild, chosen by the
 * Step attribute. Consanguine and Step both derive from IstStiefKind. The name methods pick German
 * terms by gender and variant. SubstantiateGender infers a parent's unknown gender from the
 * child's recorded biological parents.
 */
using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.interfaces;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.kinder
{
	public class Kind : RoleOfRelationship
	{
		public const string RoleId = "Kind";
		private static readonly Kind StaticKindObjekt;
		private static readonly Kind StaticStiefKindObjekt;

		static Kind()
		{
			StaticKindObjekt = new Kind(false);
			StaticStiefKindObjekt = new Kind(true);
			Register(StaticKindObjekt);
			Register(StaticStiefKindObjekt);
		}

		/// <summary>
		/// true yields Step attributes and false yields None, so a child role is never Half.
		/// </summary>
		public Kind(bool stiefKind) : base(stiefKind ? RelationAttributes.Step() : RelationAttributes.None())
		{
		}

		// RoleOfRelation
		public override string Key
		{
			get { return RoleKeyChild; }
		}

		public override int Degree
		{
			get { return 1; }
		}

		public override bool Consanguine
		{
			get { return !IstStiefKind; }
		}

		public override bool Step
		{
			get { return IstStiefKind; }
		}

		public override bool Half
		{
			get { return false; }
		}

		public override bool Ex
		{
			get { return false; }
		}

		public override string Nominativ(Gender gender)
		{
			switch (gender)
			{
				case Gender.Male:
					return IstStiefKind ? "Stiefsohn" : "Sohn";
				case Gender.Female:
					return IstStiefKind ? "Stieftochter" : "Tochter";
				case Gender.Unknown:
					// An own child of unknown gender returns RoleId, "Kind".
					return IstStiefKind ? "Stiefkind" : RoleId;
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		public override string Genitiv(Gender gender)
		{
			switch (gender)
			{
				case Gender.Male:
					return IstStiefKind ? "des Stiefsohnes" : "des Sohnes";
				case Gender.Female:
					return IstStiefKind ? "der Stieftochter" : "der Tochter";
				case Gender.Unknown:
					return IstStiefKind ? "des Stiefkindes" : "des Kindes";
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		/// <summary>
		/// Acts only when ego, the parent, has unknown gender. If the child already has a
		/// biological mother other than ego, ego becomes Male. Otherwise, a biological father other
		/// than ego makes ego Female. If neither parent is set, or the only one set is ego, the
		/// gender stays Unknown.
		/// </summary>
		public override void SubstantiateGender(IPersonData ego, IPersonData relative)
		{
			if (ego.Geschlecht == Gender.Unknown)
			{
				if (relative.BiologicalMother != null && relative.BiologicalMother != ego)
					ego.Geschlecht = Gender.Male;
				else if (relative.BiologicalFather != null && relative.BiologicalFather != ego)
					ego.Geschlecht = Gender.Female;
			}
		}

		// static Members
		public static Kind Objekt
		{
			get { return StaticKindObjekt; }
		}

		public static Kind StiefKindObjekt
		{
			get { return StaticStiefKindObjekt; }
		}

		// public
		public bool IstStiefKind
		{
			get { return RoleAttributes.IsStep; }
		}
	}
}
