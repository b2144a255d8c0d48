/*
 * Models the sibling relationship in three variants: full, step and half. The static constructor
 * builds one instance of each and passes it to the base class's Register, and the static
 * properties return those same instances. The RelationAttributes handed to the base constructor
 * decide the variant. IstStiefGeschwister and IstHalbGeschwister read them back, and the overrides
 * turn these two flags into Consanguine, Step and Half and into German nominative and genitive
 * terms for each gender.
 */
using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;
using com.mivenia.framework.common;

namespace com.mivenia.family.businessobjects.person.verwandschaft.geschwister
{
	public class Geschwister : RoleOfRelationship
	{
		public const string RoleId = "Geschwister";
		private static readonly Geschwister StaticGeschwisterObjekt;
		private static readonly Geschwister StaticStiefGeschwisterObjekt;
		private static readonly Geschwister StaticHalbGeschwisterObjekt;

		/// <summary>
		/// All three shared instances exist and are registered before any static member of the
		/// class is read.
		/// </summary>
		static Geschwister()
		{
			StaticGeschwisterObjekt = new Geschwister(false);
			StaticStiefGeschwisterObjekt = new Geschwister(true);
			// The half variant can only be built through the protected two-flag constructor,
			// because the public one yields either Step or None attributes.
			StaticHalbGeschwisterObjekt = new Geschwister(false, true);
			Register(StaticGeschwisterObjekt);
			Register(StaticStiefGeschwisterObjekt);
			Register(StaticHalbGeschwisterObjekt);
		}

		public Geschwister(bool stiefGeschwister) : base(stiefGeschwister ? RelationAttributes.Step() : RelationAttributes.None())
		{
		}

		/// <summary>
		/// Step takes precedence over Half in the conditional: (true, false) gives Step, (false,
		/// true) gives Half and (false, false) gives None. The base constructor runs before the
		/// check below, so it has already received Step attributes when both flags are true.
		/// </summary>
		protected Geschwister(bool stiefGeschwister, bool halbGeschwister) : base(stiefGeschwister ? RelationAttributes.Step() : halbGeschwister ? RelationAttributes.Half() : RelationAttributes.None())
		{
			Assert.AssertFalse(stiefGeschwister & halbGeschwister, "stief und halb darf bei Geschwister nicht gemeinsam verwendet werden.");
		}

		// static Members
		public static Geschwister GeschwisterObjekt
		{
			get { return StaticGeschwisterObjekt; }
		}

		public static Geschwister StiefGeschwisterObjekt
		{
			get { return StaticStiefGeschwisterObjekt; }
		}

		public static Geschwister HalbGeschwisterObjekt
		{
			get { return StaticHalbGeschwisterObjekt; }
		}

		// public
		public bool IstStiefGeschwister
		{
			get { return RoleAttributes.IsStep; }
		}

		public bool IstHalbGeschwister
		{
			get { return RoleAttributes.IsHalf; }
		}

		// RoleOfRelation
		public override string Key
		{
			// All three variants share the sibling key, so the key alone does not tell full, half
			// and step siblings apart.
			get { return RoleKeySibling; }
		}

		public override int Degree
		{
			get { return 1; }
		}

		public override bool Consanguine
		{
			// Half siblings count as consanguine and only step siblings do not.
			get { return !IstStiefGeschwister; }
		}

		public override bool Step
		{
			get { return IstStiefGeschwister; }
		}

		public override bool Half
		{
			get { return IstHalbGeschwister; }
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
					// The step flag is tested before the half flag. For example, a half sibling
					// with Gender.Male yields "Halbbruder".
					return IstStiefGeschwister ? "Stiefbruder" : IstHalbGeschwister ? "Halbbruder" : "Bruder";
				case Gender.Female:
					return IstStiefGeschwister ? "Stiefschwester" : IstHalbGeschwister ? "Halbschwester" : "Schwester";
				case Gender.Unknown:
					// A full sibling of unknown gender returns RoleId, "Geschwister".
					return IstStiefGeschwister ? "Stiefgeschwister" : IstHalbGeschwister ? "HalbGeschwister" : RoleId;
				default:
					// Any Gender value outside the three handled cases throws.
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		public override string Genitiv(Gender gender)
		{
			switch (gender)
			{
				case Gender.Male:
					return IstStiefGeschwister ? "des Stiefbruders" : IstHalbGeschwister ? "des Halbbruders" : "des Bruders";
				case Gender.Female:
					return IstStiefGeschwister ? "der Stiefschwester" : IstHalbGeschwister ? "der Halbschwester" : "der Schwester";
				case Gender.Unknown:
					return IstStiefGeschwister ? "des Stiefgeschwisters" : IstHalbGeschwister ? "des Halbgeschwisters" : "des Geschwisters";
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}
	}
}
