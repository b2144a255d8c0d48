/*
 * Models the nephew or niece relationship as a single shared role: consanguine, degree 1, filed
 * under the generic RoleKeyOther key. The static constructor registers one instance, and Objekt
 * returns it. For unknown gender, both name methods combine the male and female terms.
 */
using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase
{
	public class NeffeBase : RoleOfRelationship
	{
		public const string RoleId = "NeffeBase";
		private static readonly NeffeBase StaticObject;

		/// <summary>
		/// The constructor is public, but only the instance created in the static constructor is
		/// registered.
		/// </summary>
		public NeffeBase() : base(RelationAttributes.None())
		{
		}

		static NeffeBase()
		{
			StaticObject = new NeffeBase();
			Register(StaticObject);
		}

		// RoleOfRelation
		public override string Key
		{
			// This role has no dedicated key and uses the shared "other" key.
			get { return RoleKeyOther; }
		}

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

		public override string Nominativ(Gender gender)
		{
			switch (gender)
			{
				case Gender.Male:
					return "Neffe";
				case Gender.Female:
					return "Nichte";
				case Gender.Unknown:
					// Recurses once per gender. For example, Gender.Unknown yields "Neffe /
					// Nichte".
					return Nominativ(Gender.Male) + " / " + Nominativ(Gender.Female);
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		public override string Genitiv(Gender gender)
		{
			switch (gender)
			{
				case Gender.Male:
					return "des Neffen";
				case Gender.Female:
					return "der Nichte";
				case Gender.Unknown:
					// Gives "des Neffen / der Nichte" for unknown gender.
					return Genitiv(Gender.Male) + " / " + Genitiv(Gender.Female);
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		// static Members
		public static NeffeBase Objekt
		{
			get { return StaticObject; }
		}
	}
}
