/*
 * Models the son-in-law or daughter-in-law relationship as a single registered role. It is not
 * consanguine, has degree 1 and is filed under RoleKeyOther. Objekt exposes the instance created
 * in the static constructor. For unknown gender, it returns a neutral term.
 */
using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.kinder.schwiegerkinder
{
	public class Schwiegerkind : RoleOfRelationship
	{
		public const string RoleId = "Schwiegerkind";
		private static readonly Schwiegerkind StaticObject;

		public Schwiegerkind() : base(RelationAttributes.None())
		{
		}

		/// <summary>
		/// Creates and registers the one shared instance. The public constructor produces
		/// unregistered objects.
		/// </summary>
		static Schwiegerkind()
		{
			StaticObject = new Schwiegerkind();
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
			// The tie comes through a child's partner, so Consanguine is false.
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
					return "Schwiegersohn";
				case Gender.Female:
					return "Schwiegertochter";
				case Gender.Unknown:
					// Unknown gender returns RoleId, "Schwiegerkind", instead of a combined form.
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
					return "des Schwiegersohns";
				case Gender.Female:
					return "der Schwiegertochter";
				case Gender.Unknown:
					// Unknown gender uses the neutral genitive "des Schwiegerkindes".
					return "des Schwiegerkindes";
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		// static Members
		public static Schwiegerkind Objekt
		{
			get { return StaticObject; }
		}
	}
}
