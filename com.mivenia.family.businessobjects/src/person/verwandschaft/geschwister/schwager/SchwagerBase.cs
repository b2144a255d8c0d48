/*
 * Models the brother-in-law or sister-in-law relationship as a single registered role. It is not
 * consanguine, has degree 1 and is filed under RoleKeyOther. Objekt returns the instance created
 * in the static constructor. For unknown gender, the name methods join the male and female forms.
 */
using System;
using com.mivenia.family.businessobjects.person.enums;
using com.mivenia.family.businessobjects.person.routing;

namespace com.mivenia.family.businessobjects.person.verwandschaft.geschwister.schwager
{
	public class SchwagerBase : RoleOfRelationship
	{
		public const string RoleId = "SchwagerBase";
		private static readonly SchwagerBase StaticObject;

		public SchwagerBase() : base(RelationAttributes.None())
		{
		}

		/// <summary>
		/// Registers the single shared instance. Instances made through the public constructor are
		/// not registered.
		/// </summary>
		static SchwagerBase()
		{
			StaticObject = new SchwagerBase();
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
			// The relationship comes through marriage, not blood, so Consanguine is false even
			// though Degree is 1.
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
					return "Schwager";
				case Gender.Female:
					return "Schwägerin";
				case Gender.Unknown:
					// Unknown gender yields "Schwager / Schwägerin".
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
					return "des Schwagers";
				case Gender.Female:
					return "der Schwägerin";
				case Gender.Unknown:
					// Unknown gender yields "des Schwagers / der Schwägerin".
					return Genitiv(Gender.Male) + " / " + Genitiv(Gender.Female);
				default:
					throw new ArgumentOutOfRangeException("gender");
			}
		}

		// static Members
		public static SchwagerBase Objekt
		{
			get { return StaticObject; }
		}
	}
}
