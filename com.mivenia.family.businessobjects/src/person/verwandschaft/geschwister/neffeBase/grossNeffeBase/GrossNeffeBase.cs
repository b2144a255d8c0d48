/*
 * Models the grand-nephew or grand-niece relationship as a single registered role. It is
 * consanguine, has degree 2 and is filed under RoleKeyOther. Its static Objekt property returns
 * the registered instance. For unknown gender, the male and female terms are joined with " / ".
 */
using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.geschwister.neffeBase.grossNeffeBase
{
	public class GrossNeffeBase : RoleOfRelationship
	{
		public const string RoleId = "GrossNeffeBase";
		private static readonly GrossNeffeBase StaticObject;

		public GrossNeffeBase() : base(RelationAttributes.None())
		{
		}

		/// <summary>
		/// Creates and registers the one shared instance. Other instances built through the public
		/// constructor are not registered.
		/// </summary>
		static GrossNeffeBase()
		{
			StaticObject = new GrossNeffeBase();
			Register(StaticObject);
		}

		// RoleOfRelation
		public override string Key
		{
			get { return RoleKeyOther; }
		}

		public override int Degree
		{
			// Degree 2 places this role one step further out than NeffeBase, which has degree 1.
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
					return "Grossneffe";
				case Gender.Female:
					return "Grossnichte";
				case Gender.Unknown:
					// Unknown gender gives "Grossneffe / Grossnichte" through one recursive call
					// per gender.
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
					return "des Grossneffen";
				case Gender.Female:
					return "der Grossnichte";
				case Gender.Unknown:
					// Unknown gender gives "des Grossneffen / der Grossnichte".
					return Genitiv(Gender.Male) + " / " + Genitiv(Gender.Female);
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		// static Members
		public static GrossNeffeBase Objekt
		{
			get { return StaticObject; }
		}
	}
}
