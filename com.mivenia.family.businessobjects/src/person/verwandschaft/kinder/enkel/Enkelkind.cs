/*
 * Models the grandchild relationship as a single registered role. It is filed under the same child
 * key as Kind, has degree 2 and is consanguine. Objekt returns the shared instance. For unknown
 * gender, it returns a neutral term instead of combining the male and female forms.
 */
using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.kinder.enkel
{
	public class Enkelkind : RoleOfRelationship
	{
		public const string RoleId = "Enkelkind";
		private static readonly Enkelkind StaticObject;

		public Enkelkind() : base(RelationAttributes.None())
		{
		}

		/// <summary>
		/// Registers the only shared instance. Objects from the public constructor are not
		/// registered.
		/// </summary>
		static Enkelkind()
		{
			StaticObject = new Enkelkind();
			Register(StaticObject);
		}

		// RoleOfRelation
		public override string Key
		{
			// Uses the child key rather than RoleKeyOther, which groups grandchildren with
			// children. Degree 2 separates the two.
			get { return RoleKeyChild; }
		}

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

		public override string Nominativ(Gender gender)
		{
			switch (gender)
			{
				case Gender.Male:
					return "Enkel";
				case Gender.Female:
					return "Enkelin";
				case Gender.Unknown:
					// Unknown gender returns RoleId, "Enkelkind".
					return RoleId;
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		public override string Genitiv(Gender gender)
		{
			switch (gender)
			{
				case Gender.Male:
					return "des Enkels";
				case Gender.Female:
					return "der Enkelin";
				case Gender.Unknown:
					// The neutral genitive is "des Enkelkindes", not a combined male/female form.
					return "des Enkelkindes";
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		// static Members
		public static Enkelkind Objekt
		{
			get { return StaticObject; }
		}
	}
}
