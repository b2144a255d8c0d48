/*
 * Models the parent-in-law relationship as a single registered role. It is not consanguine, has
 * degree 1 and is filed under RoleKeyOther. Objekt returns the instance registered in the static
 * constructor. For unknown gender, the name methods return a neutral singular term.
 */
using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.partner.schwiegereltern
{
	public class Schwiegereltern : RoleOfRelationship
	{
		public const string RoleId = "Schwiegereltern";
		private static readonly Schwiegereltern StaticObject;

		public Schwiegereltern() : base(RelationAttributes.None())
		{
		}

		/// <summary>
		/// Registers the one shared instance. Instances created through the public constructor are
		/// not registered.
		/// </summary>
		static Schwiegereltern()
		{
			StaticObject = new Schwiegereltern();
			Register(StaticObject);
		}

		// RoleOfRelation
		public override string Key
		{
			get { return RoleKeyOther; }
		}

		public override int Degree
		{
			get { return 1; }
		}

		public override bool Consanguine
		{
			// The tie comes through a partner, so it is not blood kinship.
			get { return false; }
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

		public override string Nominativ(Gender gender)
		{
			switch (gender)
			{
				case Gender.Male:
					return "Schwiegervater";
				case Gender.Female:
					return "Schwiegermutter";
				case Gender.Unknown:
					// Unknown gender yields the neutral singular "Schwiegerelternteil" rather than
					// the plural RoleId.
					return "Schwiegerelternteil";
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		public override string Genitiv(Gender gender)
		{
			switch (gender)
			{
				case Gender.Male:
					return "des Schwiegervaters";
				case Gender.Female:
					return "der Schwiegermutter";
				case Gender.Unknown:
					// The neutral genitive is "des Schwiegerelternteils".
					return "des Schwiegerelternteils";
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		// static Members
		public static Schwiegereltern Objekt
		{
			get { return StaticObject; }
		}
	}
}
